using Stubs.Module;
using Xunit;

namespace FlexUnitTool.Tests
{
    /// <summary>
    /// Debug jobs (logic analyzer, simulation settings, sequence logging) and the print image,
    /// through the program's own classes against the simulated module.
    /// </summary>
    public class DebugJobsTests
    {
        [Fact]
        public void TriggerSettingsWrittenAreReadBack()
        {
            SimulatedModule.Mount(0x300);
            LogicAnalyzerMng mng = new LogicAnalyzerMng(ApplicationMode.APP_MODE_IQ_R, 0x300, null);
            ST_LOGIANA_DATA_VIEW written = new ST_LOGIANA_DATA_VIEW();
            written.bTrigaOnOff = true;
            written.BlockNo = 3;
            written.EventSignalNo = 0x12345;
            written.SamplingInterval = (LOGIC_ANALYZER_SAMPLING_INTERVAL)2;
            written.uiSamplingPoints = 100000;
            written.BeforeTrigaPoints = 40;
            written.AfterTrigaPoints = 60;
            uint[] res = new uint[3];
            Assert.Equal(LOGIC_ANALYZER_COMM_RESULT.LOGIC_ANALYZER_COMM_RESULT_SUCCESS, mng.WriteTrigaData(written, false, res));

            ST_LOGIANA_DATA_VIEW read = new ST_LOGIANA_DATA_VIEW();
            Assert.Equal(LOGIC_ANALYZER_COMM_RESULT.LOGIC_ANALYZER_COMM_RESULT_SUCCESS, mng.ReadTrigaData(ref read, res));
            Assert.Equal(written, read);
        }
    }
}
