using System;
using System.IO;
using Xunit;

namespace FlexUnitTool.Tests
{
    /// <summary>
    /// Start-up's connection: DZClientManager.CreateProject over the file the host writes.
    /// </summary>
    [Collection("DZClientManager")]
    public class DZClientManagerTests
    {
        private const string ConnectionFile = "ConnectionData.xml";

        [Fact]
        public void CreateProjectTakesTheHostsConnectionFileAndDeletesIt()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stubs", ConnectionFile), ConnectionFile, true);
            using (var client = DZClientManager.GetInstance(ApplicationMode.APP_MODE_IQ_R))
            {
                Assert.Equal(DZClientManager.Success, client.CreateProject());
                Assert.False(File.Exists(ConnectionFile));
            }
        }

        [Fact]
        public void CreateProjectWithoutConnectionFileFails()
        {
            File.Delete(ConnectionFile);
            using (var client = DZClientManager.GetInstance(ApplicationMode.APP_MODE_IQ_R))
            {
                Exception e = Assert.Throws<Exception>(() => client.CreateProject());
                Assert.Equal(Properties.Resources.DZClientlib_ConnectionData_Failed, e.Message);
            }
        }
    }
}
