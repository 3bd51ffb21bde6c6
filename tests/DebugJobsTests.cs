using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Stubs.Module;
using Xunit;

namespace FlexUnitTool.Tests
{
    /// <summary>
    /// Debug jobs (logic analyzer, simulation settings, sequence logging) and the print image,
    /// in the collection of the tests that dispose the shared DZClientManager (not run beside them),
    /// through the program's own classes against the simulated module.
    /// </summary>
    [Collection("DZClientManager")]
    public class DebugJobsTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Click(object owner, string handler)
        {
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        /// <summary>Runs body on its own UI thread; message boxes it opens (on that thread) are answered with their first button.</summary>
        private static void RunUi(Action body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => (f.GetType().Name == "MessageBoxForm") && !f.InvokeRequired).ToList())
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

        /// <summary>Lets the UI run until the label shows the text (the screen's 1 s poll), at most 5 s.</summary>
        private static string WaitFor(Label label, string text)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while ((label.Text != text) && (watch.ElapsedMilliseconds < 5000))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return label.Text;
        }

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

        [Fact]
        public void SimulationSettingsReachTheModuleAndItsRunIsShown()
        {
            SimulatedModule module = SimulatedModule.Mount(0x310);
            DZClientManager.GetInstance(ApplicationMode.APP_MODE_IQ_R);
            using (SimulationSettingForm form = new SimulationSettingForm(0x310))
            {
                Field<DataGridView>(form, "mInputGrid").Rows[1].Cells[0].Value = "12AB";
                Assert.True(form.WriteSetting());
                Assert.Equal(0x12AB, module.SystemArea[0x1901]);

                Assert.True(form.RunSimulation());
                Assert.True(form.ReadLoggerData());
                Assert.Equal("12AB", Field<DataGridView>(form, "mLoggerGrid").Rows[1].Cells[1].Value);
            }
        }

        [Fact]
        public void SequenceLoggingStartThenStopChangesTheStateShown()
        {
            SimulatedModule module = SimulatedModule.Mount(0x320);
            DZClientManager.GetInstance(ApplicationMode.APP_MODE_IQ_R);
            RunUi(() =>
            {
                using (SeqLoggingForm form = new SeqLoggingForm(0x320))
                {
                    form.Show();
                    Label status = Field<Label>(form, "mStatusLabel");
                    Assert.Equal("Paused", WaitFor(status, "Paused"));

                    Field<NumericUpDown>(form, "mIntervalInput").Value = 25;
                    Click(form, "StartButton_Click");
                    Assert.Equal("Running", WaitFor(status, "Running"));
                    Assert.Equal("25", Field<Label>(form, "mIntervalLabel").Text);

                    Click(form, "StopButton_Click");
                    Assert.Equal("Paused", WaitFor(status, "Paused"));
                    form.Close();
                }
            });
        }

        /// <summary>Runs body with the main window started and a new project made, on its own UI thread.</summary>
        private static void WithNewProject(Action<MainFrame> body)
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stubs", "ConnectionData.xml"), "ConnectionData.xml", true);
            RunUi(() =>
            {
                MainFrame frame = new MainFrame(new[] { "0000", null });
                try
                {
                    frame.Show();
                    Application.DoEvents();
                    Call(frame, "NewProject");
                    Application.DoEvents();
                    body(frame);
                }
                finally
                {
                    frame.Dispose();
                }
            });
        }

        private static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        [Fact]
        public void PrintImageOfTheDiagramHoldsEachUnit()
        {
            WithNewProject(frame =>
            {
                    List<PrintImageInfo> pages = new List<PrintImageInfo>();
                    frame.GetPrintImage(Properties.Resources.AllCircuitTitleName, ref pages);
                    Assert.Equal(PrintKind.PrtAllCircuit, pages[0].PrintKind);
                    pages[0].imgStream.Position = 0;
                    using (Bitmap image = new Bitmap(pages[0].imgStream))
                    {
                        CustomPictureBox circuit = frame.AllCircuit.GetPictBox;
                        Color background = image.GetPixel(image.Width - 1, image.Height - 1);
                        List<UnitsBaseUC> units = new List<UnitsBaseUC>();
                        Stack<Control> controls = new Stack<Control>(new Control[] { circuit });
                        while (controls.Count > 0)
                        {
                            foreach (Control child in controls.Pop().Controls)
                            {
                                if (child is UnitsBaseUC) units.Add((UnitsBaseUC)child); else controls.Push(child);
                            }
                        }
                        Assert.NotEmpty(units);
                        foreach (UnitsBaseUC unit in units)
                        {
                            Point at = circuit.PointToClient(unit.PointToScreen(Point.Empty));
                            Rectangle bounds = Rectangle.Intersect(new Rectangle(at, unit.Size), new Rectangle(Point.Empty, image.Size));
                            bool drawn = false;
                            for (int y = bounds.Top; (y < bounds.Bottom) && !drawn; y += 2)
                            {
                                for (int x = bounds.Left; (x < bounds.Right) && !drawn; x += 2)
                                {
                                    drawn = image.GetPixel(x, y) != background;
                                }
                            }
                            Assert.True(drawn, unit.Name + " is not in the print image");
                        }
                    }
            });
        }
    }
}
