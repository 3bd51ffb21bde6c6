// Start-up/exit and the Project, Edit, View and Help jobs, run through MainFrame and DataManage as the program
// joins them: each test starts a main window the way Program.Main does, works it through its menu handlers and
// answers the message boxes and file dialogs it opens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static FlexUnitTool.Tests.UiThread;

namespace FlexUnitTool.Tests
{
    /// <summary>
    /// Same collection as OnlineTests, so tests of both classes never run alongside each other on
    /// the shared singletons and statics.
    /// </summary>
    [Collection("MainFrame")]
    public class ProjectEditTests : UiTest
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>Answer given to message boxes (the button with this result).</summary>
        private static DialogResult messageAnswer;
        /// <summary>Texts of the message boxes answered.</summary>
        private static List<string> messages;
        /// <summary>File names given to file dialogs, in turn.</summary>
        private static Queue<string> fileAnswers;
        /// <summary>Answers any other dialog the program opens.</summary>
        private static Action<Form> otherAnswer;

        /// <summary>
        /// Temp folder for the files these tests write; RunFrame creates it.
        /// </summary>
        private static readonly string Dir = Path.Combine(Path.GetTempPath(), "ProjectEditTests");

        /// <summary>
        /// Starts a main window as Program.Main does (I/O number from the registry), runs body on the UI thread, then
        /// ends it as Project > End does.
        /// </summary>
        private static void RunFrame(Action<MainFrame> body)
        {
            Directory.CreateDirectory(Dir);
            // Every run starts with OK as the box answer, no messages, no queued file names and no
            // handler for other dialogs; a body may change these before it clicks.
            messageAnswer = DialogResult.OK;
            messages = new List<string>();
            fileAnswers = new Queue<string>();
            otherAnswer = null;
            // StartArguments gives the arguments as Program.Main would get them, with the I/O
            // number taken from the registry.
            UiThread.RunFrame(UiThread.StartArguments(), frame =>
            {
                body(frame);
                // A body may already have closed the window; End is clicked only on a live one.
                if (!frame.IsDisposed)
                {
                    // Cleared so that End sees an unedited project.
                    ProjectManage.GetInstance().IsProjectEdited = false;
                    Click(frame, "projectMenuItem_End");
                }
            }, AnswerDialog, false);
        }

        private static void AnswerDialog(Form form)
        {
            List<Control> controls = AllControls(form).ToList();
            if (UiThread.IsMessageBox(form))
            {
                // The recorded text joins every control's text (button labels included) with the
                // message, so assertion output shows the whole box.
                messages.Add(string.Join(" ", controls.Select(c => c.Text)) + UiThread.MessageText(form));
                UiThread.Press(form, messageAnswer);
            }
            else if (controls.Any(c => c.GetType().Name == "MWFFileView"))
            {
                // File names are used in queue order; with none left the dialog is cancelled, so
                // an unexpected file dialog ends without a file.
                string name = fileAnswers.Count > 0 ? fileAnswers.Dequeue() : null;
                if (name == null)
                {
                    controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
                    return;
                }
                // The plain DropDown ComboBox of that exact type is the file name box; the same
                // text works for both open and save dialogs.
                ComboBox fileName = controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                fileName.Text = name;
                // Open or Save, whichever the dialog shows.
                controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            }
            else if (otherAnswer != null)
            {
                // Any other dialog goes to the handler a test has set; with none set it stays
                // unanswered.
                otherAnswer(form);
            }
        }

        private static object Call(object owner, string name, params object[] args)
        {
            // Picks the first method with this name and as many parameters as arguments, whatever
            // their types, so overloads with an equal count are not told apart.
            return owner.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(owner, args);
        }

        /// <summary>Clicks a menu item of the main window.</summary>
        private static void Click(MainFrame frame, string menuItem)
        {
            // the menu opens first (its DropDownOpening sets the items' state), as a user's click does
            ToolStripMenuItem item = Field<ToolStripMenuItem>(frame, menuItem);
            // Walks up the owner chain and inserts each owner at the front, so the list runs from
            // the top-level menu down to the item's direct parent.
            var owners = new List<ToolStripDropDownItem>();
            for (var owner = item.OwnerItem as ToolStripDropDownItem; owner != null; owner = owner.OwnerItem as ToolStripDropDownItem)
            {
                owners.Insert(0, owner);
            }
            // Drop-downs open from the outermost inward, as a user reaches the item.
            owners.ForEach(o => o.ShowDropDown());
            item.PerformClick();
            owners.ForEach(o => o.HideDropDown());
            // Lets the work the click queued finish before the test checks the result.
            Application.DoEvents();
        }

        private static void NewProject(MainFrame frame)
        {
            // Cleared so that New treats the current project as unedited.
            ProjectManage.GetInstance().IsProjectEdited = false;
            Click(frame, "projectMenuItem_New");
        }

        /// <summary>Drops a unit from the unit list on the all-circuit diagram.</summary>
        private static UnitsBaseUC Drop(MainFrame frame, UnitsKind kind, string nodeName = "")
        {
            // Same snapshot-and-difference as in OnlineTests; nodeName lets a counter pass its
            // counter node name.
            List<UnitsBaseUC> before = DataManage.GetInstance().UnitsList.Values.ToList();
            Call(Field<AllCircuitUC>(frame, "mAllCircuit"), "AddUnitByDataObject", new DataObject(new DragDropData("", nodeName, kind)));
            Application.DoEvents();
            return DataManage.GetInstance().UnitsList.Values.Except(before).Single();
        }

        private static List<UnitsBaseUC> Units(UnitsKind kind)
        {
            // Units of one kind, in UnitsList order.
            return DataManage.GetInstance().UnitsList.Values.Where(u => u.MyKind == kind).ToList();
        }

        private static CustumComboBox DataLength(UnitsBaseUC parallel)
        {
            return Field<CustumComboBox>(parallel, "mDataLengthCmbBox");
        }

        private static CustumComboBox Logic(UnitsBaseUC logic)
        {
            return Field<CustumComboBox>(logic, "mLogicSelectCmbBox");
        }

        private static string Settings(UnitsBaseUC unit)
        {
            // A unit's settings as paste data joined with "|", so two units compare as strings.
            UserLibFile data = DataManage.GetInstance().CreateUnitPasteData(unit, null);
            return string.Join("|", data.data.unitDetailList.SelectMany(v => v.valueList));
        }

        private static void Select(MainFrame frame, UnitsBaseUC unit)
        {
            // a click on the unit, as the user selects it
            var click = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            // Down, up and click at (5, 5), in the order a real left click raises them, through
            // the unit's own handlers.
            Call(unit, "OnMouseDown", click);
            Call(unit, "OnMouseUp", click);
            Call(unit, "OnMouseClick", click);
            Application.DoEvents();
        }

        private static float Scale(MainFrame frame)
        {
            // Scale of the all-circuit diagram, where 1.0 is 100 %.
            return DataManage.GetInstance().NowDispScaleInfo(Field<AllCircuitUC>(frame, "mAllCircuit")).nowScale;
        }

        [Fact]
        public void StartUpTakesTheRegistryIONumberAndPlacementAndExitSavesThem()
        {
            var registry = new RegistryOperation();
            // The registry holds "0030" before the start, so the window should take I/O number
            // 0x30.
            Assert.True(registry.SetRegStartIoNum("0030"));
            RunFrame(frame =>
            {
                // A normal state with a known size, so the second start can show that the
                // placement was saved.
                frame.WindowState = FormWindowState.Normal;
                frame.Size = new System.Drawing.Size(900, 700);
                // Hidden image map window, so the second start can show that the docking layout
                // was saved.
                if (!Field<CustomDockContent>(frame, "imageMapWinBase").IsHidden)
                {
                    Click(frame, "dispMenuItem_ImageMapWindow");
                }
                Application.DoEvents();
                Assert.Equal(0x30, Field<int>(frame, "mIONumber"));
                Assert.EndsWith("0030", Field<ToolStripStatusLabel>(frame, "toolStripStatusLabel2").Text);
                Assert.NotNull(Field<object>(frame, "mDzClientMng"));
                frame.GetType().GetField("mStrIONumber", Any).SetValue(frame, "0040");
            });
            string saved = "";
            Assert.True(registry.GetRegStartIoNum(ref saved));
            Assert.Equal("0040", saved);
            RunFrame(frame =>
            {
                Assert.Equal(FormWindowState.Normal, frame.WindowState);
                Assert.Equal(new System.Drawing.Size(900, 700), frame.Size);
                // the docking layout saved at exit is restored
                Assert.True(Field<CustomDockContent>(frame, "imageMapWinBase").IsHidden);
                Assert.False(Field<CustomDockContent>(frame, "navigationWinBase").IsHidden);
                // The image map window is shown again, so the layout saved at this exit has it
                // shown.
                Click(frame, "dispMenuItem_ImageMapWindow");
                Assert.Equal(0x40, Field<int>(frame, "mIONumber"));
                // Left maximized, so the placement saved at this exit is maximized.
                frame.WindowState = FormWindowState.Maximized;
            });
            // After this test the registry reads "0020", not "0040".
            Assert.True(registry.SetRegStartIoNum("0020"));
        }

        [Fact]
        public void NewProjectGivesTheAllCircuitDiagram()
        {
            RunFrame(frame =>
            {
                NewProject(frame);
                Assert.NotNull(Field<AllCircuitUC>(frame, "mAllCircuit"));
                // A new project already holds units, so the diagram is not empty.
                Assert.NotEmpty(DataManage.GetInstance().UnitsList);
                Assert.True(ProjectManage.GetInstance().IsProjectEdited);
                Assert.True(Field<ToolStripMenuItem>(frame, "projectMenuItem_Save").Enabled);
            });
        }

        [Fact]
        public void ProjectSavedAndOpenedAgainHoldsUnitsWiresAndComment()
        {
            string path = Path.Combine(Dir, "saved.fxu");
            File.Delete(path);
            RunFrame(frame =>
            {
                NewProject(frame);
                UnitsBaseUC parallel = Drop(frame, UnitsKind.Parallel);
                DataLength(parallel).SelectedIndex = 1;
                Click(frame, "editMenuItem_commentCreate");
                DataManage.GetInstance().CommentPartsList.Single().Text = "kept";
                int units = DataManage.GetInstance().UnitsList.Count;
                // Unit and wire counts, and the parallel unit's settings, are taken before saving,
                // to compare after reopening.
                int wires = Field<AllCircuitUC>(frame, "mAllCircuit").GetConnectLine.ConnectLines.Count;
                string settings = Settings(parallel);

                // The path answers the Save As dialog; the assertion message lists any boxes
                // raised if no file appears.
                fileAnswers.Enqueue(path);
                Click(frame, "projectMenuItem_Save_As");
                Assert.True(File.Exists(path), string.Join(";", messages));
                Assert.False(ProjectManage.GetInstance().IsProjectEdited);

                // Close leaves no comment, so the one found after Open has come from the file.
                Click(frame, "projectMenuItem_Close");
                Assert.Empty(DataManage.GetInstance().CommentPartsList);

                // The same path answers the Open dialog.
                fileAnswers.Enqueue(path);
                Click(frame, "projectMenuItem_Open");
                Assert.Equal(units, DataManage.GetInstance().UnitsList.Count);
                Assert.Equal(wires, Field<AllCircuitUC>(frame, "mAllCircuit").GetConnectLine.ConnectLines.Count);
                Assert.Equal(settings, Settings(Units(UnitsKind.Parallel).Single()));
                Assert.Equal("kept", DataManage.GetInstance().CommentPartsList.Single().Text);
            });
        }

        [Fact]
        public void ProjectFileDroppedOnTheNavigationWindowOpens()
        {
            string path = Path.Combine(Dir, "dropped.fxu");
            File.Delete(path);
            RunFrame(frame =>
            {
                NewProject(frame);
                Drop(frame, UnitsKind.Parallel);
                // Written straight to the path, then closed, so only the drop can bring the
                // parallel unit back.
                Call(frame, "WriteProjectFile", path);
                Click(frame, "projectMenuItem_Close");
                Assert.Empty(Units(UnitsKind.Parallel));

                // A FileDrop holding one path, as Explorer-style file drags deliver it.
                var data = new DataObject(DataFormats.FileDrop, new string[] { path });
                // Key state 0, position (0, 0), all effects allowed and None as the effect, so
                // DragEnter must choose one.
                var drop = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                Call(frame, "navigationWinBase_DragEnter", null, drop);
                // DragEnter has to accept the file by setting an effect other than None.
                Assert.NotEqual(DragDropEffects.None, drop.Effect);
                Call(frame, "navigationWinBase_DragDrop", null, drop);
                Application.DoEvents();
                Assert.Single(Units(UnitsKind.Parallel));
                // The dropped file becomes the project's edit file.
                Assert.Equal(path, ProjectManage.GetInstance().EditFileName);
            });
        }

        [Fact]
        public void SaveOverwritesTheOpenProject()
        {
            string path = Path.Combine(Dir, "overwrite.fxu");
            File.Delete(path);
            RunFrame(frame =>
            {
                NewProject(frame);
                // fileAnswers is empty, so a save dialog would be cancelled; the reopened file
                // holding the unit shows that Save wrote to this path.
                Call(frame, "WriteProjectFile", path);
                Drop(frame, UnitsKind.Parallel);
                Assert.True(ProjectManage.GetInstance().IsProjectEdited);
                Click(frame, "projectMenuItem_Save");
                Assert.False(ProjectManage.GetInstance().IsProjectEdited);

                Click(frame, "projectMenuItem_Close");
                Call(frame, "OpenProjectFile", path);
                Assert.Single(Units(UnitsKind.Parallel));
            });
        }

        [Fact]
        public void SecurityOnAndOffIsKeptInTheProjectFile()
        {
            string path = Path.Combine(Dir, "security.fxu");
            File.Delete(path);
            RunFrame(frame =>
            {
                NewProject(frame);
                Click(frame, "projectMenuItem_Security_Disable");
                Assert.False(DataManage.GetInstance().SecurityEnable);
                Assert.True(Field<ToolStripMenuItem>(frame, "projectMenuItem_Security_Disable").Checked);
                // Written while security is off; turning it on afterwards makes the reopened
                // file's value visible.
                Call(frame, "WriteProjectFile", path);
                Click(frame, "projectMenuItem_Security_Enable");
                Assert.True(DataManage.GetInstance().SecurityEnable);

                // Cleared so that the open treats the current project as unedited.
                ProjectManage.GetInstance().IsProjectEdited = false;
                Call(frame, "OpenProjectFile", path);
                // The file's setting wins: security is off again and the Enable item is unchecked.
                Assert.False(DataManage.GetInstance().SecurityEnable);
                Assert.False(Field<ToolStripMenuItem>(frame, "projectMenuItem_Security_Enable").Checked);
            });
        }

        [Fact]
        public void UndoBringsBackAChangedSettingAndRedoRepeatsIt()
        {
            RunFrame(frame =>
            {
                NewProject(frame);
                UnitsBaseUC parallel = Drop(frame, UnitsKind.Parallel);
                int before = DataLength(parallel).SelectedIndex;
                DataLength(parallel).SelectedIndex = before + 1;

                Click(frame, "editMenuItem_undo");
                // The unit is looked up again in case undo has replaced the control.
                Assert.Equal(before, DataLength(Units(UnitsKind.Parallel).Single()).SelectedIndex);
                Click(frame, "editMenuItem_redo");
                Assert.Equal(before + 1, DataLength(Units(UnitsKind.Parallel).Single()).SelectedIndex);
            });
        }

        [Fact]
        public void UndoOfDeleteAtHalfScaleBringsTheUnitBackInPlace()
        {
            RunFrame(frame =>
            {
                NewProject(frame);
                UnitsBaseUC counter = Drop(frame, UnitsKind.Counter, ConstClass.CounterNodeName[0]);
                // InitLocation is the place at 100 %; the detail diagram's unit places are kept to
                // compare after undo.
                System.Drawing.Point place = counter.InitLocation;
                Dictionary<string, System.Drawing.Point> detail = Detail(counter);
                ComboBox combo = Field<ComboBox>(frame, "ComboBox_ScalingComboBox");
                combo.Text = "50";
                // Typing 50 and pressing Return sets half scale, as a user would from the toolbar.
                Call(frame, "ComboBoxScalingComboBox_KeyDown", combo, new KeyEventArgs(Keys.Return));
                Select(frame, counter);
                Click(frame, "editMenuItem_block_delete");
                Click(frame, "editMenuItem_undo");

                UnitsBaseUC back = Units(UnitsKind.Counter).Single();
                Assert.Equal(place, back.InitLocation);
                // At half scale the shown place is half the 100 % place, for example (200, 120)
                // shows at (100, 60).
                Assert.Equal(new System.Drawing.Point(place.X / 2, place.Y / 2), back.Location);
                // its detail diagram, shown at 100 %, is as it was, an unset user address reading as such
                Assert.Equal(detail, Detail(back));
                CounterTimer timer = ((CounterUnit)back).DetailDiagram.CounterDataMng.CounterDetailList.Values.OfType<CounterTimer>().First();
                // The RUN unit address box shows the default text, as a unit with no user address
                // does.
                Assert.Equal(Properties.Resources.UserAddressDefaultText, Field<CustumTextBox>(timer, "mRunUnitAddress").Text);
            });
        }

        private static Dictionary<string, System.Drawing.Point> Detail(UnitsBaseUC counter)
        {
            // Unit places of the detail diagram by key.
            return ((CounterUnit)counter).DetailDiagram.CounterDataMng.CounterDetailList.ToDictionary(p => p.Key, p => p.Value.Location);
        }

        [Fact]
        public void CopyThenInsertPasteGivesASecondUnitWithTheSameSettings()
        {
            RunFrame(frame =>
            {
                NewProject(frame);
                UnitsBaseUC parallel = Drop(frame, UnitsKind.Logic_Operation);
                // Index 1 moves the logic setting off its default, so the copied settings are not
                // the same as a new unit's.
                Logic(parallel).SelectedIndex = 1;
                Select(frame, parallel);
                Click(frame, "editMenuItem_copy");
                // Insert paste adds a second unit instead of overwriting one.
                Click(frame, "editMenuItem_paste_add");

                List<UnitsBaseUC> units = Units(UnitsKind.Logic_Operation);
                Assert.Equal(2, units.Count);
                Assert.Equal(Settings(units[0]), Settings(units[1]));
            });
        }

        [Fact]
        public void PasteOverwritesTheSelectedUnitsSettings()
        {
            RunFrame(frame =>
            {
                NewProject(frame);
                UnitsBaseUC first = Drop(frame, UnitsKind.Logic_Operation);
                Logic(first).SelectedIndex = 1;
                Select(frame, first);
                Click(frame, "editMenuItem_copy");
                UnitsBaseUC second = Drop(frame, UnitsKind.Logic_Operation);
                // The two units start out different, so equal settings after paste come from the
                // paste.
                Assert.NotEqual(Settings(first), Settings(second));

                Select(frame, second);
                // Yes answers the overwrite question, which is the only box raised.
                messageAnswer = DialogResult.Yes;
                Click(frame, "editMenuItem_paste");
                Assert.Equal(Settings(first), Settings(second));
                Assert.Single(messages);
            });
        }

        [Fact]
        public void DeleteUnitRemovesTheSelectedUnit()
        {
            RunFrame(frame =>
            {
                NewProject(frame);
                UnitsBaseUC parallel = Drop(frame, UnitsKind.Logic_Operation);
                Select(frame, parallel);
                Click(frame, "editMenuItem_block_delete");
                Assert.Empty(Units(UnitsKind.Logic_Operation));
            });
        }

        [Fact]
        public void UserBlockRegisteredIsPlacedAgainFromTheUserLibrary()
        {
            string path = Path.Combine(Dir, "block.fxb");
            File.Delete(path);
            RunFrame(frame =>
            {
                NewProject(frame);
                UnitsBaseUC logic = Drop(frame, UnitsKind.Logic_Operation);
                Logic(logic).SelectedIndex = 1;
                Select(frame, logic);
                fileAnswers.Enqueue(path);
                Click(frame, "editMenuItem_userBlock_regist");
                Assert.True(File.Exists(path), string.Join(";", messages));

                // user library add, then the block is dragged from the library tab onto the diagram
                Field<C1.Win.C1Command.C1DockingTab>(frame, "c1DockingTab2").SelectedTab = Field<C1.Win.C1Command.C1DockingTabPage>(frame, "c1DockingTabPage5");
                // The same .fxb file answers the add dialog.
                fileAnswers.Enqueue(path);
                Click(frame, "editMenuItem_userLib_regist");
                TreeView tree = Field<TreeView>(frame.UserLibrary, "mTreeView");
                // Library nodes carry their file path in Tag; nodes without a string Tag compare
                // as an empty name.
                TreeNode node = AllNodes(tree.Nodes).Single(n => Path.GetFileName(n.Tag as string ?? "") == "block.fxb");
                tree.SelectedNode = node;
                // With the node selected, the drop places the library block, so its settings match
                // the registered unit's and not a new unit's defaults.
                UnitsBaseUC placed = Drop(frame, UnitsKind.Logic_Operation);
                Assert.Equal(Settings(logic), Settings(placed));

                // Delete removes the selected library node.
                Click(frame, "editMenuItem_userLib_delete");
                Assert.DoesNotContain(AllNodes(tree.Nodes), n => Path.GetFileName(n.Tag as string ?? "") == "block.fxb");
            });
        }

        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            // Depth-first, each node before its children.
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in AllNodes(n.Nodes))
                {
                    yield return c;
                }
            }
        }

        [Fact]
        public void InsertCommentPutsACommentOnTheDiagram()
        {
            RunFrame(frame =>
            {
                NewProject(frame);
                Click(frame, "editMenuItem_commentCreate");
                CommentPartsUC comment = DataManage.GetInstance().CommentPartsList.Single();
                Assert.True(Field<AllCircuitUC>(frame, "mAllCircuit").Contains(comment));
            });
        }

        [Fact]
        public void CopiedCommentPastesAgainACutOnePastesOnceAndUndoStepsBack()
        {
            RunFrame(frame =>
            {
                NewProject(frame);
                // The live list, so the asserts below see every paste, cut and undo.
                List<CommentPartsUC> comments = DataManage.GetInstance().CommentPartsList;
                Click(frame, "editMenuItem_commentCreate");
                Click(frame, "editMenuItem_commentCreate");
                CommentPartsUC noteA = comments[0], noteB = comments[1];
                noteA.Text = "Note A";
                noteB.Text = "Note B";
                ToolStripMenuItem paste = Field<ToolStripMenuItem>(Field<AllCircuitUC>(frame, "mAllCircuit"), "toolStripMenuItem_CommentPaste");

                // First context menu item copies, second cuts.
                noteA.ContextMenuStrip.Items[0].PerformClick();   // Copy Comment
                paste.PerformClick();
                noteB.ContextMenuStrip.Items[1].PerformClick();   // Cut Comment
                // After the copy is pasted and B is cut, two comments read "Note A".
                Assert.Equal(new[] { "Note A", "Note A" }, comments.Select(c => c.Text).ToArray());
                paste.PerformClick();
                Assert.Equal(new[] { "Note A", "Note A", "Note B" }, comments.Select(c => c.Text).ToArray());
                // Pasting a cut clears the copy data, so a cut comment pastes only once.
                Assert.Null(DataManage.GetInstance().CommentCopyData.copyPart);

                Click(frame, "editMenuItem_undo");
                Click(frame, "editMenuItem_undo");
                // Sorted because undo may put comments back in another order.
                Assert.Equal(new[] { "Note A", "Note A", "Note B" }, comments.Select(c => c.Text).OrderBy(t => t).ToArray());
                Click(frame, "editMenuItem_undo");
                Assert.Equal(new[] { "Note A", "Note B" }, comments.Select(c => c.Text).OrderBy(t => t).ToArray());
            });
        }

        [Fact]
        public void DeleteKeyRemovesTheSelectedUnitButEditsItsTextBox()
        {
            RunFrame(frame =>
            {
                NewProject(frame);
                UnitsBaseUC ssi = Drop(frame, UnitsKind.SSI);
                Select(frame, ssi);
                // Delete in the unit's text box edits the text and leaves the unit in place.
                Key(ssi, UiThread.AllControls(ssi).OfType<CustumTextBox>().First(), Keys.Delete);
                Assert.Single(Units(UnitsKind.SSI));

                // the click leaves the focus on the unit's first child, a connector
                Key(ssi, ssi.Controls.OfType<ConnectorUC>().First(), Keys.Delete);
                Assert.Empty(Units(UnitsKind.SSI));
                Click(frame, "editMenuItem_undo");
                Assert.Single(Units(UnitsKind.SSI));
            });
        }

        /// <summary>A key pressed in the unit's child control, as the message loop hands it on.</summary>
        private static void Key(UnitsBaseUC unit, Control focused, Keys key)
        {
            // The key goes to this child, as if it had the focus.
            unit.ActiveControl = focused;
            // 0x0100 is WM_KEYDOWN, with the key code in wParam.
            Message down = Message.Create(focused.Handle, 0x0100, (IntPtr)key, IntPtr.Zero);
            // Runs the key-down through the pre-processing the message loop does, where the unit
            // can take Delete as a command.
            focused.PreProcessControlMessage(ref down);
            Application.DoEvents();
        }

        [Fact]
        public void CommentsAreShownAndHidden()
        {
            RunFrame(frame =>
            {
                NewProject(frame);
                Click(frame, "editMenuItem_commentCreate");
                CommentPartsUC comment = DataManage.GetInstance().CommentPartsList.Single();
                Click(frame, "dispMenuItem_CommentDisp");
                // Each click toggles: the first hides the comment, the second shows it again.
                Assert.False(comment.Visible);
                Click(frame, "dispMenuItem_CommentDisp");
                Assert.True(comment.Visible);
            });
        }

        [Fact]
        public void ZoomInAndOutStepTheScale()
        {
            RunFrame(frame =>
            {
                NewProject(frame);
                // Compared to two decimal places; each zoom step here is 0.1, so one in and two
                // out give 0.9.
                Assert.Equal(1.0f, Scale(frame), 2);
                Click(frame, "dispMenuItem_ZoomIn");
                Assert.Equal(1.1f, Scale(frame), 2);
                Click(frame, "dispMenuItem_ZoomOut");
                Click(frame, "dispMenuItem_ZoomOut");
                Assert.Equal(0.9f, Scale(frame), 2);
            });
        }

        [Fact]
        public void ZoomComboSetsTheScaleTyped()
        {
            RunFrame(frame =>
            {
                NewProject(frame);
                ComboBox combo = Field<ComboBox>(frame, "ComboBox_ScalingComboBox");
                // the toolbar that holds it is not covered by the docking area
                Control dockingArea = Field<Control>(frame, "dockingArea");
                // The combo's rectangle is turned from screen into frame client coordinates and
                // must not overlap the docking area.
                Assert.False(dockingArea.Bounds.IntersectsWith(frame.RectangleToClient(combo.RectangleToScreen(combo.ClientRectangle))));
                combo.Focus();
                combo.Text = "75";
                Call(frame, "ComboBoxScalingComboBox_KeyDown", combo, new KeyEventArgs(Keys.Return));
                Assert.Equal(0.75f, Scale(frame), 2);
                // The typed value is rewritten with a percent sign.
                Assert.Equal("75%", combo.Text);
            });
        }

        [Fact]
        public void CtrlWheelChangesTheScale()
        {
            RunFrame(frame =>
            {
                NewProject(frame);
                AllCircuitUC circuit = Field<AllCircuitUC>(frame, "mAllCircuit");
                // Two wheel steps of -0.1 each; after the timer tick the scale reads 1.0 − 0.1 −
                // 0.1 = 0.8.
                frame.UpdateChangeScaleByWheel(DataManage.GetInstance().GetTabTitle(circuit), -0.1f);
                frame.UpdateChangeScaleByWheel(DataManage.GetInstance().GetTabTitle(circuit), -0.1f);
                Call(frame, "ScaleTimer_Tick", null, EventArgs.Empty);
                Assert.Equal(0.8f, Scale(frame), 2);
            });
        }

        [Fact]
        public void ZoomDialogSetsTheScaleChosen()
        {
            RunFrame(frame =>
            {
                NewProject(frame);
                // The scaling dialog gets the 50 % option and is accepted through its
                // AcceptButton.
                otherAnswer = form =>
                {
                    List<Control> controls = AllControls(form).ToList();
                    controls.OfType<RadioButton>().First(r => r.Text.StartsWith("50")).Checked = true;
                    form.AcceptButton.PerformClick();
                };
                Click(frame, "dispMenuItem_Scaling");
                Assert.Equal(0.5f, Scale(frame), 2);
            });
        }

        [Fact]
        public void DockingAndWatchWindowsAreShownAndHidden()
        {
            RunFrame(frame =>
            {
                // Menu item and the window it toggles, in pairs.
                foreach (var pair in new[] {
                    new[] { "dispMenuItem_NavigationWindow", "navigationWinBase" },
                    new[] { "dispMenuItem_UnitWindow", "unitWinBase" },
                    new[] { "dispMenuItem_ImageMapWindow", "imageMapWinBase" },
                    new[] { "dispMenuItem_Watch1", "watchDockContent1" },
                    new[] { "dispMenuItem_Watch4", "watchDockContent4" } })
                {
                    CustomDockContent window = Field<CustomDockContent>(frame, pair[1]);
                    // Each window is toggled twice and must end as it was, so the order of pairs
                    // does not matter.
                    bool hidden = window.IsHidden;
                    Click(frame, pair[0]);
                    Assert.Equal(!hidden, window.IsHidden);
                    Click(frame, pair[0]);
                    Assert.Equal(hidden, window.IsHidden);
                }
            });
        }

        [Fact]
        public void UnitHelpStartsTheManualViewer()
        {
            string shown = Path.Combine(Dir, "help-shown");
            string viewer = Path.Combine(Dir, "viewer.sh");
            File.Delete(shown);
            Directory.CreateDirectory(Dir);
            // The viewer is a shell script that creates a marker file when run.
            File.WriteAllText(viewer, "#!/bin/sh\ntouch '" + shown + "'\n");
            // Marked executable so it can be started; WaitForExit makes sure the mode is set
            // first.
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            const string key = @"SOFTWARE\MELVIRIX\e-Manual Viewer";
            using (var reg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key))
            {
                // Help looks up the viewer through this registry value.
                reg.SetValue("AppMain", viewer);
            }
            try
            {
                RunFrame(frame =>
                {
                    Click(frame, "helpMenuItem_UnitHelp");
                    // Waits up to 50 × 20 ms = 1 s for the marker file.
                    for (int i = 0; i < 50 && !File.Exists(shown); i++)
                    {
                        Thread.Sleep(20);
                    }
                    Assert.Empty(messages);
                });
                // Checked again after the window has closed.
                Assert.True(File.Exists(shown));
            }
            finally
            {
                // Removed even when the test fails; false means no exception if the key is already
                // gone.
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }
        }

        [Fact]
        public void VersionIsShown()
        {
            RunFrame(frame =>
            {
                string shown = null;
                otherAnswer = form =>
                {
                    // The dialog's type is recorded, then it is closed so the click returns.
                    shown = form.GetType().Name;
                    form.Close();
                };
                Click(frame, "helpMenuItem_VersionInfo");
                Assert.Equal("VersionForm", shown);
            });
        }
    }
}
