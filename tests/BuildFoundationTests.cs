using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using FlexUnitTool;
using FlexUnitTool.ExtensionMethods;
using Xunit;

namespace FlexUnitTool.Tests
{
    /// <summary>
    /// The rules of the stand-alone 002 files (start I/O number, language, registry, settings, undo, resources).
    /// </summary>
    [Collection("MainFrame")]
    public class BuildFoundationTests : UiTest
    {
        // user.xml and MyConfig.config are read from UserDataPath (tests/App.config), which points here.
        static readonly string UserDataDir = Path.Combine(Path.GetTempPath(), "FlexUnitToolTests-" + Guid.NewGuid().ToString("N"));

        static BuildFoundationTests()
        {
            Directory.CreateDirectory(UserDataDir);
            string binDir = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(binDir, "user.xml"), Path.Combine(UserDataDir, "user.xml"), true);
            // MyConfig copies its file from the folder of the program's assembly (shadow-copied by the runner)
            string programDir = Path.GetDirectoryName(typeof(MyConfig).Assembly.Location);
            if (!File.Exists(Path.Combine(programDir, "MyConfig.config")))
            {
                File.Copy(Path.Combine(binDir, "MyConfig.config"), Path.Combine(programDir, "MyConfig.config"));
            }
            Environment.SetEnvironmentVariable("FLEXUNITTOOL_TEST_USERDATA", UserDataDir);
        }

        [Fact]
        public void StartIONumber_IsParsedToFourHexDigits_AndOtherTextIsLeftForTheStartCheck()
        {
            Assert.Equal("0010", IONumberCheckUtility.TryParseStrToIONumber("10"));
            Assert.Equal("0FE0", IONumberCheckUtility.TryParseStrToIONumber("fe0"));
            Assert.Equal("0000", IONumberCheckUtility.TryParseStrToIONumber(((ushort)0).ToString("X4")));
            Assert.Equal("12G0", IONumberCheckUtility.TryParseStrToIONumber("12G0"));
        }

        [Fact]
        public void ABadStartIONumberInTheRegistryEndsTheStartAtItsMessage()
        {
            Assert.True(new RegistryOperation().SetRegStartIoNum("0FF0"));
            string message = null;
            UiThread.Run(() =>
            {
                MainFrame frame = new MainFrame(UiThread.StartArguments());
                try
                {
                    frame.Show();
                }
                catch (ObjectDisposedException)
                {
                    // Mono's Show goes on with the window that its Load closed (Application.Run does the same at the program's start)
                }
                Assert.True(frame.IsDisposed);
                // nothing after the refusal ran: the side views were never laid out
                Assert.Equal(WeifenLuo.WinFormsUI.Docking.DockState.Unknown, UiThread.Field<CustomDockContent>(frame, "navigationWinBase").DockState);
            }, form =>
            {
                message = UiThread.MessageText(form);
                UiThread.Press(form);
            });
            Assert.Equal(Properties.Resources.AppStarupError, message);
        }

        [Fact]
        public void RegistryOperation_StartIONumber_RoundTrip()
        {
            var registry = new RegistryOperation();
            string before = "";
            bool had = registry.GetRegStartIoNum(ref before);
            Assert.True(registry.SetRegStartIoNum("0020"));

            string read = "";
            Assert.True(registry.GetRegStartIoNum(ref read));
            // Program.Main turns the stored value into the start argument this way
            Assert.Equal("0020", IONumberCheckUtility.TryParseStrToIONumber(read));
            // the program's next start keeps its own start I/O number (the simulated module sits at 0000)
            Assert.True(registry.SetRegStartIoNum(had ? before : "0000"));
        }

        [Fact]
        public void RegistryOperation_WindowPlacement_RoundTrip_AndStateOnlyKeepsPlacement()
        {
            var registry = new RegistryOperation();
            Assert.True(registry.SetWindowReg(2, new Point(40, 30), new Size(800, 600), false));
            Assert.True(registry.SetWindowReg(0, new Point(1, 1), new Size(1, 1), true));

            int state = -1;
            Point point = Point.Empty;
            Size size = Size.Empty;
            Assert.True(registry.GetWindowReg(ref state, ref point, ref size));
            Assert.Equal(0, state);
            Assert.Equal(new Point(40, 30), point);
            Assert.Equal(new Size(800, 600), size);
        }

        [Fact]
        public void UserSetting_TakesTheArgumentLanguage_OrFallsBack()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // a language of user.xml given as argument is used
                UserSetting.SetLanguage("ja-JP");
                Assert.Equal("ja-JP", Thread.CurrentThread.CurrentUICulture.Name);

                // no argument: the current culture of user.xml
                UserSetting.SetLanguage(null);
                Assert.Equal("en-US", Thread.CurrentThread.CurrentUICulture.Name);

                // an unknown argument: the system language if user.xml offers it, else en-US
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
                UserSetting.SetLanguage("xx-XX");
                Assert.Equal("ja-JP", Thread.CurrentThread.CurrentUICulture.Name);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                UserSetting.SetLanguage("xx-XX");
                Assert.Equal("en-US", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = saved;
            }
        }

        [Fact]
        public void MyConfig_KeepsAValue_InTheUserCopyOfItsFile()
        {
            MyConfig.SetString("InitialDirectory", "/projects/flex");

            Assert.Equal("/projects/flex", MyConfig.GetString("InitialDirectory"));
            Assert.True(File.Exists(Path.Combine(UserDataDir, "MyConfig.config")));
            Assert.Equal("", MyConfig.GetString("InitialDirectoryForUserLib"));
        }

        [Fact]
        public void UndoRedoManager_KeepsTwentySteps_AndANewChangeDropsRedo()
        {
            var manager = new UndoRedoManager();
            for (byte i = 0; i < 21; i++)
            {
                Assert.True(manager.setUndo(new byte[] { i }, "unit", 0, "block", 0));
                manager.setRedo(new byte[] { (byte)(i + 100) });
            }

            int undoCount = 0;
            byte[] last = null;
            while (manager.canUndo())
            {
                last = manager.getUndo();
                undoCount++;
            }
            Assert.Equal(UndoRedoManager.LIMIT_NUMBER_UNDO, undoCount);
            Assert.Equal(1, last[0]);   // the oldest step was dropped

            Assert.Equal(new byte[] { 101 }, manager.getRedo());
            manager.setUndo(new byte[] { 50 }, "unit", 0, "block", 0);
            manager.setRedo(new byte[] { 51 });
            Assert.False(manager.canRedo());
        }
    }
}
