using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Stubs.Module;
using Xunit;

// DZClientManager is one instance for the process and its connection file one file in the working
// directory: the test classes that use them must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FlexUnitTool.Tests
{
    /// <summary>
    /// Debug menu jobs against the simulated module: logic analyzer trigger settings, simulation
    /// settings and run, sequence logging start/stop.
    /// </summary>
    public class DebugJobsTests : IDisposable
    {
        private readonly DZClientManager mManager;

        public DebugJobsTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stubs", "ConnectionData.xml"), "ConnectionData.xml", true);
            mManager = DZClientManager.GetInstance(ApplicationMode.APP_MODE_IQ_R);
            Assert.Equal(DZClientManager.Success, mManager.CreateProject());
        }

        public void Dispose()
        {
            mManager.Dispose();
        }

        /// <summary>Runs body on its own UI thread; message boxes it opens are answered with their first button (Yes/OK).</summary>
        private static void RunUi(Action body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                        {
                            box.Controls.OfType<Button>().First().PerformClick();
                        }
                    };
                    timer.Start();
                    try { body(); } catch (Exception e) { error = e; }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) throw new Exception("UI thread failed", error);
        }

        [Fact]
        public void TriggerSettingsWrittenAreReadBack()
        {
            SimulatedModule.Mount(0x200);
            var logicAnalyzer = new LogicAnalyzerMng(ApplicationMode.APP_MODE_IQ_R, 0x200, null);
            var written = new ST_LOGIANA_DATA_VIEW
            {
                TrigaKind = (LOGIC_ANALYZER_TRIGA_KIND)2, bTrigaOnOff = true, BlockNo = 0x12345, EventSignalNo = 7,
                SamplingInterval = (LOGIC_ANALYZER_SAMPLING_INTERVAL)3, uiSamplingPoints = 70000,
                BeforeTrigaPoints = 100, AfterTrigaPoints = 200, bAutoTriga = true,
            };
            var res = new uint[3];

            Assert.Equal(LOGIC_ANALYZER_COMM_RESULT.LOGIC_ANALYZER_COMM_RESULT_SUCCESS, logicAnalyzer.WriteTrigaData(written, true, res));
            var read = new ST_LOGIANA_DATA_VIEW();
            Assert.Equal(LOGIC_ANALYZER_COMM_RESULT.LOGIC_ANALYZER_COMM_RESULT_SUCCESS, logicAnalyzer.ReadTrigaData(ref read, res));
            Assert.Equal(written, read);
        }

        [Fact]
        public void StartAndStopChangeTheLogicAnalyzerStatus()
        {
            SimulatedModule module = SimulatedModule.Mount(0x210);
            var logicAnalyzer = new LogicAnalyzerMng(ApplicationMode.APP_MODE_IQ_R, 0x210, null);
            var res = new uint[3];

            Assert.Equal(LOGIC_ANALYZER_COMM_RESULT.LOGIC_ANALYZER_COMM_RESULT_SUCCESS, logicAnalyzer.StartTriga(res));
            Assert.Equal(1, logicAnalyzer.GetTrigaStatus());
            Assert.Equal(LOGIC_ANALYZER_COMM_RESULT.LOGIC_ANALYZER_COMM_RESULT_SUCCESS, logicAnalyzer.StopTriga(res));
            Assert.Equal(0, logicAnalyzer.GetTrigaStatus());
        }

        [Fact]
        public void StartedFromAUnitTheTriggerTakesItsKindAndNumberIntoTheProject()
        {
            var logicAnalyzer = new LogicAnalyzerMng(ApplicationMode.APP_MODE_IQ_R, 0, null);
            logicAnalyzer.Initialize(LOGIC_ANALYZER_START_ID.START_ID_CONTEXTMENU_YES, (uint)UnitsKind.Counter, 3);

            LogicAnalyzerDataInfo saved;
            DataManage.GetInstance().GetLogicAnalyzer_ForProjectFormat(out saved);
            Assert.Equal((uint)UnitsKind.Counter, saved.blockNo);
            Assert.Equal(3u, saved.eventSignalNo);
        }

        [Fact]
        public void SimulationSettingsReachTheModuleAndTheRunIsShownInTheLoggingData()
        {
            SimulatedModule module = SimulatedModule.Mount(0x220);
            RunUi(() =>
            {
                using (var form = new SimulationSettingForm(0x220))
                {
                    form.CreateControl();
                    DataGridView[] grids = form.Controls.OfType<DataGridView>().ToArray();
                    grids[0].Rows[0].Cells[0].Value = "1234";
                    grids[0].Rows[1].Cells[0].Value = "abcd";

                    Assert.True(form.WriteSetting());
                    Assert.Equal(0x1234, module.SystemArea[0x1900]);
                    Assert.Equal(0xabcd, module.SystemArea[0x1901]);

                    Assert.True(form.RunSimulation());
                    Assert.True(form.ReadLoggerData());
                    Assert.Equal("1234", grids[1][1, 0].Value);
                    Assert.Equal("ABCD", grids[1][1, 1].Value);
                }
            });
        }

        [Fact]
        public void SimulationSettingsWithABadValueAreNotSent()
        {
            SimulatedModule module = SimulatedModule.Mount(0x230);
            RunUi(() =>
            {
                using (var form = new SimulationSettingForm(0x230))
                {
                    form.CreateControl();
                    DataGridView input = form.Controls.OfType<DataGridView>().First();
                    input.Rows[0].Cells[0].Value = "12345";
                    input.Rows[1].Cells[0].Value = "0001";

                    Assert.False(form.WriteSetting());
                    Assert.Equal(0, module.SystemArea[0x1901]);
                }
            });
        }

        [Fact]
        public void SequenceLoggingStartThenStopChangesTheStateTheScreenShows()
        {
            SimulatedModule module = SimulatedModule.Mount(0x240);
            var shown = new System.Collections.Generic.List<string>();
            RunUi(() =>
            {
                using (var form = new SeqLoggingForm(0x240))
                {
                    Button[] buttons = form.Controls.OfType<Button>().ToArray();
                    Label status = form.Controls.OfType<Label>().ElementAt(1);
                    int step = 0;
                    var drive = new System.Windows.Forms.Timer { Interval = 1500 };
                    drive.Tick += (s, e) =>
                    {
                        drive.Stop();
                        shown.Add(status.Text);
                        if (step == 0) buttons[0].PerformClick();       // start
                        else if (step == 1) buttons[1].PerformClick();  // stop
                        else { form.Close(); return; }
                        step++;
                        drive.Start();
                    };
                    form.Shown += (s, e) => drive.Start();
                    form.ShowDialog();
                    drive.Dispose();
                }
            });
            Assert.Equal(new[] { "Paused", "Running", "Paused" }, shown);
            Assert.Equal(0x2000, module.BufferMemory[0x3ac2]);
        }
    }
}
