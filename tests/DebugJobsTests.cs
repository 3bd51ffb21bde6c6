/*
 * Runs the Debug menu jobs end to end against SimulatedModule: the logic analyzer manager and
 * form, the simulation and sequence logging dialogs, a project saved and reopened through the main
 * frame, and the frame's print images. Each test's constructor copies the stub connection file in
 * and opens a DZClientManager project, which Dispose closes. Dialogs run on the UI thread through
 * UiThread, with a handler that answers message boxes and, where needed, file dialogs. A test that
 * needs a clean module mounts one first, mostly at its own I/O number.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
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
    [Collection("MainFrame")]
    public class DebugJobsTests : UiTest
    {
        private readonly DZClientManager mManager;

        public DebugJobsTests()
        {
            // The copy is made again for every test, since CreateProject deletes the file it
            // reads.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stubs", "ConnectionData.xml"), "ConnectionData.xml", true);
            mManager = DZClientManager.GetInstance(ApplicationMode.APP_MODE_IQ_R);
            Assert.Equal(DZClientManager.Success, mManager.CreateProject());
        }

        public override void Dispose()
        {
            mManager.Dispose();
            base.Dispose();
        }

        /// <summary>Text of the last message box answered.</summary>
        private static string message;

        /// <summary>Runs body on the UI thread; message boxes it opens are answered with their first button (Yes/OK).</summary>
        private static void RunUi(Action body)
        {
            UiThread.Run(body, form =>
            {
                if (UiThread.IsMessageBox(form))
                {
                    // Kept in a static field so a test can check the text after the dialog has
                    // closed; every message box answered overwrites it.
                    message = UiThread.MessageText(form);
                    UiThread.Press(form);
                }
            });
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

            // BlockNo 0x12345 and 70000 sampling points do not fit in one 16-bit word, and the
            // module keeps the trigger settings only as ushort words, so equality after the round
            // trip also covers the words above the low one.
            Assert.Equal(LOGIC_ANALYZER_COMM_RESULT.LOGIC_ANALYZER_COMM_RESULT_SUCCESS, logicAnalyzer.WriteTrigaData(written, true, res));
            var read = new ST_LOGIANA_DATA_VIEW();
            Assert.Equal(LOGIC_ANALYZER_COMM_RESULT.LOGIC_ANALYZER_COMM_RESULT_SUCCESS, logicAnalyzer.ReadTrigaData(ref read, res));
            Assert.Equal(written, read);
        }

        [Fact]
        public void StartedFromAUnitTheTriggerTakesItsKindAndNumberIntoTheProject()
        {
            var logicAnalyzer = new LogicAnalyzerMng(ApplicationMode.APP_MODE_IQ_R, 0, null);
            // Started from a unit's context menu with the counter kind and signal 3, the trigger
            // is expected to keep them as its block and event signal in the project data.
            logicAnalyzer.Initialize(LOGIC_ANALYZER_START_ID.START_ID_CONTEXTMENU_YES, (uint)UnitsKind.Counter, 3);

            LogicAnalyzerDataInfo saved;
            DataManage.GetInstance().GetLogicAnalyzer_ForProjectFormat(out saved);
            Assert.Equal((uint)UnitsKind.Counter, saved.blockNo);
            Assert.Equal(3u, saved.eventSignalNo);
        }

        [Fact]
        public void SimulationSettingsReachTheModuleAndTheLoggingDataIsReadAgain()
        {
            SimulatedModule module = SimulatedModule.Mount(0x220);
            RunUi(() =>
            {
                using (var form = new SimulationSettingForm(0x220))
                {
                    form.CreateControl();
                    DataGridView[] grids = form.Controls.OfType<DataGridView>().ToArray();
                    // Cells take hexadecimal text: "1234" and "abcd" must arrive as 0x1234 and
                    // 0xABCD at 0x1900 and 0x1901, where the simulation settings begin.
                    grids[0].Rows[0].Cells[0].Value = "1234";
                    grids[0].Rows[1].Cells[0].Value = "abcd";

                    Assert.True(form.WriteSetting());
                    Assert.Equal(0x1234, module.SystemArea[0x1900]);
                    Assert.Equal(0xabcd, module.SystemArea[0x1901]);

                    // Command 0x04 clears the 0x20000-word logger and copies the settings
                    // 0x1900..0x29FF into it; command 0x05 hands out at most 0x1000 words per
                    // call, so a full read needs at least 32 calls.
                    Assert.True(form.RunSimulation());
                    // read twice in the same dialog (the second took minutes under Mono: the grid's rows were removed one by one)
                    Assert.True(form.ReadLoggerData() && form.ReadLoggerData());
                    // One row per logger word: the second read must replace the first read's rows,
                    // not add to them.
                    Assert.Equal(0x20000, grids[1].RowCount);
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
                    // "12345" is five hex digits, above FFFF; the valid "0001" in the next row
                    // must not reach 0x1901 either, so the check runs before anything is written.
                    input.Rows[0].Cells[0].Value = "12345";
                    input.Rows[1].Cells[0].Value = "0001";

                    Assert.False(form.WriteSetting());
                    Assert.Equal(0, module.SystemArea[0x1901]);
                    Assert.Equal(string.Format(Properties.Resources.InputRangeErr, "0000", "FFFF"), message);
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
                    // Clicks are spaced 1.5 s apart by a WinForms timer running on the dialog's
                    // thread; each tick stops the timer so that no new tick starts while a click
                    // is still being handled.
                    var drive = new System.Windows.Forms.Timer { Interval = 1500 };
                    drive.Tick += (s, e) =>
                    {
                        drive.Stop();
                        // The status is recorded before each step: once after opening, once after
                        // start and once after stop, which gives three entries.
                        shown.Add(status.Text);
                        if (step == 0) buttons[0].PerformClick();       // start
                        else if (step == 1) buttons[1].PerformClick();  // stop
                        else { form.Close(); return; }
                        step++;
                        drive.Start();
                    };
                    // The timer starts only once the modal dialog is shown, because ShowDialog
                    // does not return until the form closes.
                    form.Shown += (s, e) => drive.Start();
                    form.ShowDialog();
                    drive.Dispose();
                }
            });
            // A fresh module starts with 0x3ac2 = 0x2000 (paused); command 0x60 sets 0x1000
            // (running) and 0x61 sets 0x2000 again, which gives Paused, Running, Paused.
            Assert.Equal(new[] { "Paused", "Running", "Paused" }, shown);
            Assert.Equal(0x2000, module.BufferMemory[0x3ac2]);
        }
        [Fact]
        public void LogicAnalyzerSettingsEnteredAreSavedWithTheProjectAndComeBackWhenItIsOpened()
        {
            // Remounting puts a fresh module at 0000, the start I/O number passed to the frame, so
            // state left there by other tests does not carry over.
            SimulatedModule.Mount(0x0000);
            string path = Path.Combine(Path.GetTempPath(), "DebugJobsTests.fxu");
            File.Delete(path);
            // The seven number fields in the form's order; after the project is saved, closed and
            // reopened, each must show the same text and both check boxes must still be checked.
            string[] entered = { "2", "5", "3", "1", "1000", "100", "200" };
            List<string> shown = null;
            UiThread.RunFrame(new[] { "0000", null }, frame =>
            {
                // NewProject is non-public, so it is called through reflection; DoEvents lets
                // queued window messages run before the menu clicks start.
                frame.GetType().GetMethod("NewProject", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frame, null);
                Application.DoEvents();
                // The order matters: the first dialog pass enters the values, the project is saved
                // under path, closed and reopened, and the second dialog pass reads the values
                // back.
                UiThread.Click(frame, "debugMenuItem_LogicAnalyzer");
                UiThread.Click(frame, "projectMenuItem_Save_As");
                Assert.True(File.Exists(path));
                UiThread.Click(frame, "projectMenuItem_Close");
                UiThread.Click(frame, "projectMenuItem_Open");
                UiThread.Click(frame, "debugMenuItem_LogicAnalyzer");
            }, form =>
            {
                List<Control> controls = UiThread.AllControls(form).ToList();
                if (UiThread.IsMessageBox(form))
                {
                    UiThread.Press(form);
                }
                else if (controls.Any(c => c.GetType().Name == "MWFFileView"))
                {
                    // Mono's file dialog is recognised by its MWFFileView control; its editable
                    // file-name combo box takes the path, and the Open or Save button confirms it.
                    controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                }
                else if (form is LogicAnalyzerForm)
                {
                    NumberInput[] numbers = controls.OfType<NumberInput>().ToArray();
                    CheckBox[] checks = controls.OfType<CheckBox>().ToArray();
                    // shown is null only on the form's first appearance, so the first pass enters
                    // the values and the second pass records them.
                    if (shown == null)
                    {
                        // typed as a user does, the last one left uncommitted
                        for (int i = 0; i < numbers.Length; i++) numbers[i].Text = entered[i];
                        checks[0].Checked = true;
                        checks[1].Checked = true;
                        shown = new List<string>();
                    }
                    else
                    {
                        shown.AddRange(numbers.Select(n => n.Text));
                        shown.AddRange(checks.Select(c => c.Checked.ToString()));
                    }
                    form.Close();
                }
            }, false);
            Assert.Equal(entered.Concat(new[] { "True", "True" }), shown);
        }

        /// <summary>Runs body with the main window started and a new project made, on the UI thread.</summary>
        private static void WithNewProject(Action<MainFrame> body)
        {
            UiThread.RunFrame(new[] { "0000", null }, frame =>
            {
                frame.GetType().GetMethod("NewProject", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frame, null);
                Application.DoEvents();
                body(frame);
            }, form =>
            {
                if (UiThread.IsMessageBox(form))
                {
                    UiThread.Press(form);
                }
            }, false);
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
                        // The bottom-right pixel is taken as the background; a unit counts as
                        // printed when any pixel sampled inside its bounds differs from it.
                        Color background = image.GetPixel(image.Width - 1, image.Height - 1);
                        List<UnitsBaseUC> units = new List<UnitsBaseUC>();
                        // Depth-first walk of the picture box's control tree: unit controls are
                        // collected and not descended into, while every other control is searched
                        // further.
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
                            // The unit's position relative to the picture box, clipped to the
                            // image so GetPixel stays within it.
                            Point at = circuit.PointToClient(unit.PointToScreen(Point.Empty));
                            Rectangle bounds = Rectangle.Intersect(new Rectangle(at, unit.Size), new Rectangle(Point.Empty, image.Size));
                            bool drawn = false;
                            // Every second row and column is sampled, a quarter of the pixels, and
                            // the loops stop at the first pixel that differs.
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

        [Fact]
        public void PrintImageOfTheUserAddressPanelHoldsItsAddressBoxes()
        {
            WithNewProject(frame =>
            {
                List<PrintImageInfo> pages = new List<PrintImageInfo>();
                frame.GetPrintImage(Properties.Resources.AllCircuitTitleName, ref pages);
                // Single throws unless exactly one page is of the user-address kind.
                PrintImageInfo page = pages.Single(p => p.PrintKind == PrintKind.PrtOutUserAddSet);
                page.imgStream.Position = 0;
                using (Bitmap image = new Bitmap(page.imgStream))
                {
                    UserAddressSetting panel = UserAddressSetting.GetInstance;
                    foreach (Control box in new Control[] { panel.EnableForcedOutputUnitAddress, panel.ForcedOutputUnitAddress, panel.ExternalTerminalMonitorUnitAddress })
                    {
                        Point at = Point.Empty;
                        // Adds up each Location along the parent chain to get the box's offset
                        // inside the panel, which is taken as the image's origin.
                        for (Control c = box; c != panel; c = c.Parent) at.Offset(c.Location);
                        bool drawn = false;
                        for (int y = at.Y; (y < at.Y + box.Height) && !drawn; y++)
                        {
                            for (int x = at.X; (x < at.X + box.Width) && !drawn; x++)
                            {
                                // Compared through ToArgb because Color equality also compares the
                                // colour's name, so a named BackColor would never equal a pixel
                                // with the same value.
                                drawn = image.GetPixel(x, y).ToArgb() != panel.BackColor.ToArgb();
                            }
                        }
                        Assert.True(drawn, box.Name + " is not in the print image");
                    }
                }
            });
        }
    }
}
