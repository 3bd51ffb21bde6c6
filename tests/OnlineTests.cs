// The Online jobs (unit write, flash write, read, verify, start/stop) run through MainFrame's menu handlers and
// DataTransClass against the simulated module: each test mounts a fresh module at its own start I/O number and
// starts a main window on that number, as Program.Main does with the number it finds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Stubs.Module;
using Xunit;
using static FlexUnitTool.Tests.UiThread;

namespace FlexUnitTool.Tests
{
    /// <summary>
    /// Both test classes sit in the same xUnit collection, so their tests run one at a time; that
    /// matters because they share the DataManage and ProjectManage singletons and this class's
    /// static fields.
    /// </summary>
    [Collection("MainFrame")]
    public class OnlineTests : UiTest
    {
        /// <summary>
        /// Instance members of any visibility, so reflection can reach private handlers such as
        /// AddUnitByDataObject and WriteProjectFile.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Start I/O number of the simulated module; formatted with "X4" it becomes the text "0120"
        /// that the window and the start I/O dialog use.
        /// </summary>
        private const int IO = 0x0120;
        /// <summary>
        /// Indexes into module.SystemArea as these tests use them: Region1 turns nonzero once a
        /// unit write lands, UnitInfo + 1 holds the version the write checks, and a nonzero State
        /// makes the unit busy.
        /// </summary>
        private const int UnitInfo = 0x5a00, Region1 = 0x2a00, State = 0x800;

        /// <summary>Texts of the message boxes answered (with Yes, else their first button).</summary>
        private static List<string> messages;
        /// <summary>File name given to an open-file dialog, or the number given to the start I/O setting.</summary>
        private static string fileAnswer;

        /// <summary>Starts a main window on the I/O number, makes a new project, runs body on the UI thread, then closes it.</summary>
        private static void RunFrame(int io, Action<MainFrame> body)
        {
            // Reset on every run, so Assert.Single and Assert.Empty count only the boxes that this
            // test's body raised.
            messages = new List<string>();
            // The I/O number goes in as four hex digits, for example 0x0FE0 becomes "0FE0";
            // AnswerDialog handles every dialog the window opens while the body runs.
            UiThread.RunFrame(new string[] { io.ToString("X4"), null }, frame =>
            {
                // A fresh project first, so each body starts from the default all-circuit diagram.
                NewProject(frame);
                body(frame);
            }, AnswerDialog, false);
        }

        private static void AnswerDialog(Form form)
        {
            List<Button> buttons = AllControls(form).OfType<Button>().ToList();
            // A message box has its text recorded and is answered with Yes, so confirmations let
            // the job go on.
            if (UiThread.IsMessageBox(form))
            {
                messages.Add(UiThread.MessageText(form));
                UiThread.Press(form, DialogResult.Yes);
                return;
            }
            // Here fileAnswer holds the I/O number text; it is typed into the dialog and accepted
            // with OK.
            if (form is StartIOSettingDlg)
            {
                Field<TextBox>(form, "mIONumberTextBox").Text = fileAnswer;
                Field<Button>(form, "mOKButton").PerformClick();
                return;
            }
            // A file dialog is recognised by its MWFFileView control; any other dialog is left
            // unanswered.
            if (AllControls(form).Any(c => c.GetType().Name == "MWFFileView"))
            {
                // The file name box is the ComboBox of exactly that type (not a subclass) with the
                // DropDown style; the file name goes there before Open is pressed.
                AllControls(form).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileAnswer;
                buttons.First(b => b.Text == "Open").PerformClick();
            }
        }

        private static void NewProject(MainFrame frame)
        {
            // Cleared so that New treats the current project as unedited.
            ProjectManage.GetInstance().IsProjectEdited = false;
            Click(frame, "projectMenuItem_New");
        }

        private static UnitsBaseUC DropParallel(MainFrame frame)
        {
            // Snapshot of the units before the drop; the set difference afterwards is the new
            // unit, and Single throws if the drop added none or more than one.
            List<UnitsBaseUC> before = DataManage.GetInstance().UnitsList.Values.ToList();
            AllCircuitUC allCircuit = Field<AllCircuitUC>(frame, "mAllCircuit");
            // Hands the handler a DataObject wrapping the same DragDropData that a drag from the
            // unit list would carry.
            allCircuit.GetType().GetMethod("AddUnitByDataObject", Any).Invoke(allCircuit, new object[] { new DataObject(new DragDropData("", "", UnitsKind.Parallel)) });
            // Lets the UI work queued by the drop run before the units are listed.
            Application.DoEvents();
            return DataManage.GetInstance().UnitsList.Values.Except(before).Single();
        }

        private static CustumComboBox DataLength(UnitsBaseUC parallel)
        {
            // The data length box of a parallel unit; changing its SelectedIndex is how these
            // tests make one setting differ.
            return Field<CustumComboBox>(parallel, "mDataLengthCmbBox");
        }

        /// <summary>Every unit of the diagram with its settings, by name.</summary>
        private static string Diagram()
        {
            DataManage dataMng = DataManage.GetInstance();
            // Units are sorted by name so the text does not depend on dictionary order; each line
            // reads "Name:v1|v2|…" from the unit's paste data, so two diagrams compare as strings.
            return string.Join("\n", dataMng.UnitsList.Values.OrderBy(u => u.Name).Select(u =>
                u.Name + ":" + string.Join("|", dataMng.CreateUnitPasteData(u, null).data.unitDetailList.SelectMany(v => v.valueList))));
        }

        private static int FpgaState(int io)
        {
            // -1 as a start value; the Assert on Success makes sure the client call actually
            // filled it in.
            int state = -1;
            Assert.Equal(GalleRex.Elvivia.CDZClientlib.Success, DZClientManager.GetInstance(ApplicationMode.APP_MODE_NONE).Client.GetStateFPGA(io, ref state));
            return state;
        }

        [Fact]
        public void DiagramWrittenAndReadBackIsEqual()
        {
            SimulatedModule module = SimulatedModule.Mount(IO);
            RunFrame(IO, frame =>
            {
                DataLength(DropParallel(frame)).SelectedIndex = 2;
                string written = Diagram();
                Click(frame, "onlineMenuItem_Unit_Write");
                // A nonzero word in Region1 shows that the write reached the module.
                Assert.NotEqual(0, module.SystemArea[Region1]);

                // The diagram is reset to defaults, so only the read can bring back the written
                // settings.
                NewProject(frame);
                Assert.NotEqual(written, Diagram());
                Click(frame, "onlineMenuItem_Unit_Read");
                Assert.Equal(written, Diagram());
                Assert.Single(messages);    // the read's confirmation only
            });
        }

        [Fact]
        public void VerifyListsTheOneChangedSettingAndNoOther()
        {
            SimulatedModule.Mount(IO);
            RunFrame(IO, frame =>
            {
                UnitsBaseUC parallel = DropParallel(frame);
                Click(frame, "onlineMenuItem_Unit_Write");
                // The change comes after the write, so the module and the diagram differ in this
                // one setting only.
                DataLength(parallel).SelectedIndex = 2;

                Click(frame, "onlineMenuItem_Uinit_Verify");
                // Verify fills the list of a VerifyListForm kept in the frame's mVerifyListForm
                // field.
                ListView list = Field<ListView>(Field<VerifyListForm>(frame, "mVerifyListForm"), "mListView");
                ListViewItem row = Assert.Single(list.Items.Cast<ListViewItem>());
                // Sub-item 1 names the unit and sub-item 3 holds the diagram's current value;
                // sub-item 4 must differ from it.
                Assert.Equal(parallel.TitleName, row.SubItems[1].Text);
                Assert.Equal(DataLength(parallel).Text, row.SubItems[3].Text);
                Assert.NotEqual(row.SubItems[3].Text, row.SubItems[4].Text);
            });
        }

        [Fact]
        public void ProjectVerifyListsTheOneChangedSettingAndNoOther()
        {
            fileAnswer = Path.Combine(Path.GetTempPath(), "OnlineTests-verify.fxu");
            // A file left over from a run before is removed first.
            File.Delete(fileAnswer);
            SimulatedModule.Mount(IO);
            RunFrame(IO, frame =>
            {
                UnitsBaseUC parallel = DropParallel(frame);
                // The project file is saved before the change, so it holds the old data length.
                frame.GetType().GetMethod("WriteProjectFile", Any).Invoke(frame, new object[] { fileAnswer });
                DataLength(parallel).SelectedIndex = 2;

                // Comparison asks for a project file; AnswerDialog answers with fileAnswer.
                Click(frame, "projectMenuItem_Comparison");
                ListView list = Field<ListView>(Field<VerifyListForm>(frame, "mVerifyListForm"), "mListView");
                ListViewItem row = Assert.Single(list.Items.Cast<ListViewItem>());
                Assert.Equal(parallel.TitleName, row.SubItems[1].Text);
                Assert.Equal(DataLength(parallel).Text, row.SubItems[3].Text);
            });
        }

        [Fact]
        public void ProjectVerifyFindsTheCounterWiredOnlyInItsDetailDiagram()
        {
            fileAnswer = Path.Combine(Path.GetTempPath(), "OnlineTests-counter.fxu");
            File.Delete(fileAnswer);
            SimulatedModule.Mount(IO);
            RunFrame(IO, frame =>
            {
                // A counter needs the parent node text and a counter node name, where a parallel
                // unit takes empty strings.
                var data = new DragDropData(Properties.Resources.UnitsSelect_ParentNode_Counter, ConstClass.CounterNodeName[1], UnitsKind.Counter);
                frame.AllCircuit.GetType().GetMethod("AddUnitByDataObject", Any).Invoke(frame.AllCircuit, new object[] { new DataObject(data) });
                CounterDetailUC detail = DataManage.GetInstance().GetAllCounterUnit().Single().DetailDiagram;
                List<UnitsBaseUC> units = detail.CounterDataMng.CounterDetailList.Values.ToList();
                // The one-parameter SelectConnector; two calls in turn join the first connector to
                // the second.
                MethodInfo select = detail.GetType().GetMethods(Any).First(m => m.Name == "SelectConnector" && m.GetParameters().Length == 1);
                select.Invoke(detail, new object[] { units.OfType<InputSignalEvent>().First().GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output0.ToString()) });
                // Joins the input signal's Output0 to the RUN input of the counter timer whose
                // MyAD is 0, a wire that exists only inside the counter's detail diagram.
                select.Invoke(detail, new object[] { units.OfType<CounterTimer>().First(u => u.MyAD == 0).GetConnector(ConnectorUC.ConnectorType.Run, "RUN") });
                frame.GetType().GetMethod("WriteProjectFile", Any).Invoke(frame, new object[] { fileAnswer });
                // The pattern number changes after the save, so the comparison should list this
                // one setting.
                units.OfType<PatternGenerator>().Single().PatternNo = 2;

                Click(frame, "projectMenuItem_Comparison");
                ListView list = Field<ListView>(Field<VerifyListForm>(frame, "mVerifyListForm"), "mListView");
                // Sub-item 2 holds the setting's name.
                Assert.Equal(Properties.Resources.PatternNo, Assert.Single(list.Items.Cast<ListViewItem>()).SubItems[2].Text);
            });
        }

        [Fact]
        public void FlashWriteKeepsTheComments()
        {
            SimulatedModule module = SimulatedModule.Mount(IO);
            RunFrame(IO, frame =>
            {
                Click(frame, "editMenuItem_commentCreate");
                CommentPartsUC comment = DataManage.GetInstance().CommentPartsList.Single();
                comment.Text = "kept on the unit";
                comment.UpdateCommentState(ConstClass.CommentState.NORMAL);    // input ended, as by a click elsewhere
                // The comment is now in its normal state, and the flash write stores it in the
                // module's comment blocks.
                Click(frame, "onlineMenuItem_Unit_Write_Flash");
                Assert.NotEmpty(module.CommentBlocks);

                NewProject(frame);
                Assert.Empty(DataManage.GetInstance().CommentPartsList);
                // The read brings the comment back into a project that has none.
                Click(frame, "onlineMenuItem_Unit_Read");
                Assert.Equal("kept on the unit", DataManage.GetInstance().CommentPartsList.Single().Text);
            });
        }

        [Fact]
        public void StartIOSettingTakesTheJobsToTheModuleThere()
        {
            SimulatedModule.Mount(IO);
            // This time fileAnswer is the I/O number that the start I/O dialog will be given.
            fileAnswer = IO.ToString("X4");
            // The window starts at 0x0FE0, where nothing is mounted, so only the setting can lead
            // the jobs to the module.
            RunFrame(0x0FE0, frame =>
            {
                Click(frame, "onlineMenuItem_StartIO_Setting");
                Assert.Equal(IO, Field<int>(frame, "mIONumber"));
                // The status bar shows the new number, here "0120".
                Assert.EndsWith(fileAnswer, Field<ToolStripStatusLabel>(frame, "toolStripStatusLabel2").Text);
                Click(frame, "onlineMenuItem_UnitStart");
                Assert.NotEqual(0, FpgaState(IO));
                // No box was raised: neither by the setting nor by the start.
                Assert.Empty(messages);
            });
        }

        [Fact]
        public void UnitStartThenStopChangesTheOperatingState()
        {
            SimulatedModule.Mount(IO);
            RunFrame(IO, frame =>
            {
                // 0 is the stopped state, which a freshly mounted module reports.
                Assert.Equal(0, FpgaState(IO));
                Click(frame, "onlineMenuItem_UnitStart");
                Assert.NotEqual(0, FpgaState(IO));
                Click(frame, "onlineMenuItem_UnitEnd");
                Assert.Equal(0, FpgaState(IO));
                Assert.Empty(messages);
            });
        }

        [Fact]
        public void OldUnitVersionRefusesTheWrite()
        {
            SimulatedModule module = SimulatedModule.Mount(IO);
            module.SystemArea[UnitInfo + 1] = 1;    // 2.1: older than every version the tool knows
            RunFrame(IO, frame =>
            {
                Click(frame, "onlineMenuItem_Unit_Write");
                Assert.Equal(Properties.Resources.LogicAnalyzer_Unsupported_Msg, Assert.Single(messages));
                // Region1 is still 0, so the refused write left the module untouched.
                Assert.Equal(0, module.SystemArea[Region1]);
            });
        }

        [Fact]
        public void BusyUnitRefusesTheWrite()
        {
            SimulatedModule module = SimulatedModule.Mount(IO);
            module.SystemArea[State] = 1;           // still running another request
            RunFrame(IO, frame =>
            {
                Click(frame, "onlineMenuItem_Unit_Write");
                Assert.Equal(Properties.Resources.UnitBusy_ErrMsg, Assert.Single(messages));
            });
        }

        [Fact]
        public void NothingAnsweringAtTheIONumberIsReported()
        {
            RunFrame(0x0FE0, frame =>
            {
                Click(frame, "onlineMenuItem_UnitStart");
                // Nothing is mounted at 0x0FE0; StartsWith allows text after the resource message.
                Assert.StartsWith(Properties.Resources.NoSupportUnit_Online, Assert.Single(messages));
            });
        }
    }
}
