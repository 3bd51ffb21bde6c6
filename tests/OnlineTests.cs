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

namespace FlexUnitTool.Tests
{
    [CollectionDefinition("OnlineMainFrame", DisableParallelization = true)]
    public class OnlineMainFrameCollection
    {
    }

    [Collection("OnlineMainFrame")]
    public class OnlineTests
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        private const int IO = 0x0120;
        private const int UnitInfo = 0x5a00, Region1 = 0x2a00, State = 0x800;

        /// <summary>Texts of the message boxes answered (with Yes, else their first button).</summary>
        private static List<string> messages;
        private static readonly List<Form> answered = new List<Form>();
        /// <summary>File name given to an open-file dialog, or the number given to the start I/O setting.</summary>
        private static string fileAnswer;

        /// <summary>Starts a main window on the I/O number, makes a new project, runs body on its thread, then closes it.</summary>
        private static void RunFrame(int io, Action<MainFrame> body)
        {
            messages = new List<string>();
            Exception error = null;
            var thread = new Thread(() =>
            {
                MainFrame frame = null;
                // a thread timer: a Forms timer of this thread stops ticking once the transfer dialog has run on a pool thread
                using (new System.Threading.Timer(state => AnswerMessages(), null, 50, 50))
                {
                    try
                    {
                        typeof(WindowManager).GetField("_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stubs", "ConnectionData.xml"), "ConnectionData.xml", true);
                        frame = new MainFrame(new string[] { io.ToString("X4"), null });
                        frame.Show();
                        Application.DoEvents();
                        NewProject(frame);
                        body(frame);
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        if (frame != null && !frame.IsDisposed)
                        {
                            ProjectManage.GetInstance().IsProjectEdited = false;
                            frame.Close();
                            frame.Dispose();
                        }
                    }
                }
            });
            // closing the window stores its start I/O number for the next start: keep the one stored before
            var registry = new RegistryOperation();
            string stored = "";
            bool had = registry.GetRegStartIoNum(ref stored);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            registry.SetRegStartIoNum(had ? stored : "0000");
            if (error != null)
            {
                throw new Exception("UI thread failed", error);
            }
        }

        private static void AnswerMessages()
        {
            List<Form> forms;
            lock (messages)
            {
                try
                {
                    forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !answered.Contains(f)
                        && (f.GetType().Name == "MessageBoxForm" || f is StartIOSettingDlg || AllControls(f).Any(c => c.GetType().Name == "MWFFileView"))).ToList();
                }
                catch (InvalidOperationException)
                {
                    return;     // the UI thread changed the forms meanwhile: look again at the next tick
                }
                answered.AddRange(forms);
            }
            foreach (Form form in forms)
            {
                form.BeginInvoke((MethodInvoker)delegate
                {
                    List<Button> buttons = AllControls(form).OfType<Button>().ToList();
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add((string)form.GetType().GetField("msgbox_text", Any).GetValue(form));
                        (buttons.FirstOrDefault(b => b.DialogResult == DialogResult.Yes) ?? buttons.First()).PerformClick();
                        return;
                    }
                    if (form is StartIOSettingDlg)
                    {
                        Field<TextBox>(form, "mIONumberTextBox").Text = fileAnswer;
                        Field<Button>(form, "mOKButton").PerformClick();
                        return;
                    }
                    AllControls(form).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileAnswer;
                    buttons.First(b => b.Text == "Open").PerformClick();
                });
            }
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in AllControls(c))
                {
                    yield return child;
                }
            }
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Any).GetValue(owner);
        }

        private static void Click(MainFrame frame, string menuItem)
        {
            Field<ToolStripMenuItem>(frame, menuItem).PerformClick();
            Application.DoEvents();
        }

        private static void NewProject(MainFrame frame)
        {
            ProjectManage.GetInstance().IsProjectEdited = false;
            Click(frame, "projectMenuItem_New");
        }

        private static UnitsBaseUC DropParallel(MainFrame frame)
        {
            List<UnitsBaseUC> before = DataManage.GetInstance().UnitsList.Values.ToList();
            AllCircuitUC allCircuit = Field<AllCircuitUC>(frame, "mAllCircuit");
            allCircuit.GetType().GetMethod("AddUnitByDataObject", Any).Invoke(allCircuit, new object[] { new DataObject(new DragDropData("", "", UnitsKind.Parallel)) });
            Application.DoEvents();
            return DataManage.GetInstance().UnitsList.Values.Except(before).Single();
        }

        private static CustumComboBox DataLength(UnitsBaseUC parallel)
        {
            return Field<CustumComboBox>(parallel, "mDataLengthCmbBox");
        }

        /// <summary>Every unit of the diagram with its settings, by name.</summary>
        private static string Diagram()
        {
            DataManage dataMng = DataManage.GetInstance();
            return string.Join("\n", dataMng.UnitsList.Values.OrderBy(u => u.Name).Select(u =>
                u.Name + ":" + string.Join("|", dataMng.CreateUnitPasteData(u, null).data.unitDetailList.SelectMany(v => v.valueList))));
        }

        private static int FpgaState(int io)
        {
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
                Assert.NotEqual(0, module.SystemArea[Region1]);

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
                DataLength(parallel).SelectedIndex = 2;

                Click(frame, "onlineMenuItem_Uinit_Verify");
                ListView list = Field<ListView>(Field<VerifyListForm>(frame, "mVerifyListForm"), "mListView");
                ListViewItem row = Assert.Single(list.Items.Cast<ListViewItem>());
                Assert.Equal(parallel.TitleName, row.SubItems[1].Text);
                Assert.Equal(DataLength(parallel).Text, row.SubItems[3].Text);
                Assert.NotEqual(row.SubItems[3].Text, row.SubItems[4].Text);
            });
        }

        [Fact]
        public void ProjectVerifyListsTheOneChangedSettingAndNoOther()
        {
            fileAnswer = Path.Combine(Path.GetTempPath(), "OnlineTests-verify.fxu");
            File.Delete(fileAnswer);
            SimulatedModule.Mount(IO);
            RunFrame(IO, frame =>
            {
                UnitsBaseUC parallel = DropParallel(frame);
                frame.GetType().GetMethod("WriteProjectFile", Any).Invoke(frame, new object[] { fileAnswer });
                DataLength(parallel).SelectedIndex = 2;

                Click(frame, "projectMenuItem_Comparison");
                ListView list = Field<ListView>(Field<VerifyListForm>(frame, "mVerifyListForm"), "mListView");
                ListViewItem row = Assert.Single(list.Items.Cast<ListViewItem>());
                Assert.Equal(parallel.TitleName, row.SubItems[1].Text);
                Assert.Equal(DataLength(parallel).Text, row.SubItems[3].Text);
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
                Click(frame, "onlineMenuItem_Unit_Write_Flash");
                Assert.NotEmpty(module.CommentBlocks);

                NewProject(frame);
                Assert.Empty(DataManage.GetInstance().CommentPartsList);
                Click(frame, "onlineMenuItem_Unit_Read");
                Assert.Equal("kept on the unit", DataManage.GetInstance().CommentPartsList.Single().Text);
            });
        }

        [Fact]
        public void StartIOSettingTakesTheJobsToTheModuleThere()
        {
            SimulatedModule.Mount(IO);
            fileAnswer = IO.ToString("X4");
            RunFrame(0x0FE0, frame =>
            {
                Click(frame, "onlineMenuItem_StartIO_Setting");
                Assert.Equal(IO, Field<int>(frame, "mIONumber"));
                Assert.EndsWith(fileAnswer, Field<ToolStripStatusLabel>(frame, "toolStripStatusLabel2").Text);
                Click(frame, "onlineMenuItem_UnitStart");
                Assert.NotEqual(0, FpgaState(IO));
                Assert.Empty(messages);
            });
        }

        [Fact]
        public void UnitStartThenStopChangesTheOperatingState()
        {
            SimulatedModule.Mount(IO);
            RunFrame(IO, frame =>
            {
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
                Assert.StartsWith(Properties.Resources.NoSupportUnit_Online, Assert.Single(messages));
            });
        }
    }
}
