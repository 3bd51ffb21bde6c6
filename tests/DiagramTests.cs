// The rules the diagrams rest on, run through MainFrame, AllCircuitUC, the units and DataManage as the program
// joins them: Project > New, a counter dropped from the unit list, wires clicked connector to connector,
// in-place settings and user addresses on a counter's detail diagram.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FlexUnitTool.Tests
{
    /// <summary>
    /// Sharing the "MainFrame" xUnit collection keeps these tests from running in parallel with the
    /// other tests in that collection, since they all use process-wide singletons such as
    /// DataManage.GetInstance().
    /// </summary>
    [Collection("MainFrame")]
    public class DiagramTests : UiTest
    {
        /// <summary>
        /// Covers public and non-public instance members, so the helpers below can reach private
        /// event handlers and fields by name.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>Starts a main window with a new project on the UI thread, runs body, then ends it.</summary>
        private static void RunNewProject(Action<MainFrame> body)
        {
            // The second delegate is offered each form that opens while the frame runs; message
            // boxes are pressed so a modal prompt cannot stall the test.
            UiThread.RunFrame(new string[] { "0000", null }, frame =>
            {
                // Invokes the Project > New click handler directly, then pumps queued window
                // messages so the new project is in place before body runs.
                Call(frame, "projectMenuItem_New_Click", null, EventArgs.Empty);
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

        private static object Call(object owner, string name, params object[] args)
        {
            // Takes the first instance method with this name and argument count, public or not;
            // overloads with the same count are not told apart, and no match throws from First.
            MethodInfo method = owner.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length);
            return method.Invoke(owner, args);
        }

        private static T Field<T>(object owner, string name)
        {
            // Reads an instance field of any visibility by name; if the name is missing, GetField
            // returns null and the call throws.
            return (T)owner.GetType().GetField(name, Any).GetValue(owner);
        }

        private static UnitsBaseUC Unit(UnitsKind kind, int ad)
        {
            // Looks a placed unit up by kind and AD across every unit in DataManage; First throws
            // when no such unit exists, so callers rely on units such as IN 0 and IN 3 being
            // present in a new project.
            return DataManage.GetInstance().UnitsList.Values.First(u => u.MyKind == kind && u.MyAD == ad);
        }

        /// <summary>Drops a 16-bit signed counter from the unit list onto the all-circuit diagram.</summary>
        private static CounterUnit DropCounter(MainFrame frame)
        {
            // Counter node 0 of the unit list, wrapped in a DataObject as a drag would carry it,
            // is handed straight to the drop handler.
            var data = new DragDropData(Properties.Resources.UnitsSelect_ParentNode_Counter, ConstClass.CounterNodeName[0], UnitsKind.Counter);
            Call(frame.AllCircuit, "AddUnitByDataObject", new DataObject(data));
            // The first counter dropped into a new project is looked up as counter AD 0.
            return (CounterUnit)Unit(UnitsKind.Counter, 0);
        }

        /// <summary>Clicks the start connector, then the end connector.</summary>
        private static void Wire(AllCircuitUC circuit, ConnectorUC start, ConnectorUC end)
        {
            // Two clicks in this order make start the wire's beginning and end its finish, as with
            // the mouse.
            Call(circuit, "SelectConnector", start);
            Call(circuit, "SelectConnector", end);
        }

        private static CounterTimer CounterTimer0(CounterUnit counter)
        {
            // Counter/timer 0 of the counter's detail diagram, found by AD among its detail units;
            // CounterTimer1 below does the same for AD 1.
            return counter.DetailDiagram.CounterDataMng.CounterDetailList.Values.OfType<CounterTimer>().First(u => u.MyAD == 0);
        }

        private static CounterTimer CounterTimer1(CounterUnit counter)
        {
            return counter.DetailDiagram.CounterDataMng.CounterDetailList.Values.OfType<CounterTimer>().First(u => u.MyAD == 1);
        }

        [Fact]
        public void PlacedAndWiredCounterGivesTheInputRegister()
        {
            RunNewProject(frame =>
            {
                CounterUnit counter = DropCounter(frame);
                // ConnectorLabel.Input.ToString() + 1 concatenates to "Input1", so IN 3's output
                // is wired to the counter's input 1.
                Wire(frame.AllCircuit, Unit(UnitsKind.IN, 3).GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString()),
                     counter.GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString() + 1));

                Dictionary<ushort, ushort> regData;
                // GetRegisterData fills regData with address/value pairs and must report a
                // positive result; for input 1 the address is 0x1400 + 4 * 1 = 0x1404, and IN 3
                // sets bit 3, mask 0x0008.
                Assert.True(DataManage.GetInstance().GetRegisterData(out regData) > 0);
                // counter 0, input 1: the register the all-circuit load path reads (0x1400 + 4 * input), bit = IN number
                Assert.Equal(0x0008, regData[0x1404] & 0x0008);
            });
        }

        [Fact]
        public void WireOnTheDetailDiagramGivesTheRegisterItsLoadPathReads()
        {
            RunNewProject(frame =>
            {
                CounterUnit counter = DropCounter(frame);
                // Counter/timer 0 is the unit whose UP connector and register block are checked
                // below.
                CounterTimer timer = CounterTimer0(counter);
                UnitsBaseUC signalEvent = counter.DetailDiagram.CounterDataMng.CounterDetailList.Values.OfType<InputSignalEvent>().First();
                // These clicks go to the detail diagram's own SelectConnector, not the all-circuit
                // one: Output1 of the input signal event, then UP of counter/timer 0.
                Call(counter.DetailDiagram, "SelectConnector", signalEvent.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output1.ToString()));
                Call(counter.DetailDiagram, "SelectConnector", timer.GetConnector(ConnectorUC.ConnectorType.Up, "UP"));
                // Set/reset is picked by its CounterTimerAD so it belongs to counter/timer 0; its
                // Output is then wired to the output unit's Input.
                UnitsBaseUC setReset = counter.DetailDiagram.CounterDataMng.CounterDetailList.Values.OfType<SetReset>().First(u => u.CounterTimerAD == 0);
                UnitsBaseUC output = counter.DetailDiagram.CounterDataMng.CounterDetailList.Values.OfType<Output>().First();
                Call(counter.DetailDiagram, "SelectConnector", setReset.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString()));
                Call(counter.DetailDiagram, "SelectConnector", output.GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString()));

                Dictionary<ushort, ushort> regData;
                // Both wires are checked only through the register data, and each check masks one
                // bit, so other bits held in the same register cannot fail it.
                DataManage.GetInstance().GetRegisterData(out regData);
                // UP of counter/timer 0 (+0x36): bit 1 = input signal event, output 1 (RenovateCounterTimerUnitForConnectorInput)
                Assert.Equal(0x0002, regData[(ushort)(timer.MyFirstAddress + 0x36)]);
                // set/reset 0 -> output: +0x52 bit 1 and +0x06 bit 0 (ConnectingOutput)
                Assert.Equal(0x0002, regData[0x2452] & 0x0002);
                Assert.Equal(0x0001, regData[0x2406] & 0x0001);
            });
        }

        /// <summary>
        /// Drops a counter of the given kind, draws the wire start -> end on its detail diagram (clicked connector to
        /// connector), takes the register data a project file is saved from, takes the wire off the diagram and runs
        /// the detail diagram's load path (UnitsArrange) on that data; true if the wire came back.
        /// </summary>
        private static bool DetailWireComesBackFromItsRegisters(MainFrame frame, int counterNode, Func<CounterDetailUC, ConnectorUC> start, Func<CounterDetailUC, ConnectorUC> end)
        {
            // Same drop as DropCounter, but counterNode picks which counter kind from the unit
            // list.
            var data = new DragDropData(Properties.Resources.UnitsSelect_ParentNode_Counter, ConstClass.CounterNodeName[counterNode], UnitsKind.Counter);
            Call(frame.AllCircuit, "AddUnitByDataObject", new DataObject(data));
            // In a new project the dropped counter is counter AD 0, whatever its kind.
            CounterDetailUC detail = ((CounterUnit)Unit(UnitsKind.Counter, 0)).DetailDiagram;
            Call(detail, "SelectConnector", start(detail));
            Call(detail, "SelectConnector", end(detail));
            // The predicate calls start and end again, so it matches a line by the connector
            // objects those lookups return at the time of each check.
            Predicate<ConnectLineInfo> wire = x => x.startPosConnect == start(detail) && x.endPosConnect == end(detail);

            // GetUnitsData writes the unit settings, wires included, into this buffer and the
            // extra-info list by reference.
            byte[] registerData = new byte[44544];
            List<PrjExInfo> exInfo = new List<PrjExInfo>();
            DataManage.GetInstance().GetUnitsData(ref registerData, ref exInfo, true);
            // Exactly one matching line must be removed, which proves the clicks drew the wire;
            // only then does its return show that the load path rebuilt it.
            Assert.Equal(1, detail.GetConnectLine.ConnectLines.RemoveAll(wire));
            // No user addresses, a new CompareInfo and four false flags, so registerData is the
            // only source the wire can come back from.
            detail.UnitsArrange(registerData, new PrjUserAddress[0], new CompareInfo(), new bool[4]);
            return detail.GetConnectLine.ConnectLines.Exists(wire);
        }

        private static T Detail<T>(CounterDetailUC detail, int ad) where T : UnitsBaseUC
        {
            // Generic detail-unit lookup by type and AD; First throws when the counter's detail
            // diagram has no such unit.
            return detail.CounterDataMng.CounterDetailList.Values.OfType<T>().First(u => u.MyAD == ad);
        }

        [Fact]
        public void InputSignalEventToEventOutputComesBackFromItsRegisters()
        {
            // ConnectingOutputEvent (16 bit): event output select 0x0040 and counter output select 1, bit of the signal event output
            RunNewProject(frame => Assert.True(DetailWireComesBackFromItsRegisters(frame, 0,
                d => Detail<InputSignalEvent>(d, 0).GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output1.ToString()),
                d => Detail<Event>(d, 2).GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString()))));
        }

        [Fact]
        public void WireToAnIncompatibleConnectorIsRefused()
        {
            RunNewProject(frame =>
            {
                CounterUnit counter = DropCounter(frame);
                // The counter's Event0 input connector, which an IN output may not be wired to.
                ConnectorUC eventInput = counter.GetConnector(ConnectorUC.ConnectorType.Event, ConnectorLabel.Event0.ToString());
                int before = frame.AllCircuit.mConnectLine.ConnectLines.Count;

                Wire(frame.AllCircuit, Unit(UnitsKind.IN, 0).GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString()), eventInput);

                // The line count must be unchanged and no entry of the connector's Changed flags
                // set, so a refused wire leaves no trace on either.
                Assert.Equal(before, frame.AllCircuit.mConnectLine.ConnectLines.Count);
                Assert.DoesNotContain(true, eventInput.Changed);
            });
        }

        [Fact]
        public void CounterTimerSettingReachesItsUnitsDataInfo()
        {
            RunNewProject(frame =>
            {
                CounterTimer timer = CounterTimer0(DropCounter(frame));
                CustumTextBox upperLimit = Field<CustumTextBox>(timer, "mUpperLimitTxtBox");
                // -5 is typed into the upper-limit box, then the Validated handler is run
                // directly, as leaving the box would run it.
                upperLimit.Text = "-5";
                Call(timer, "ValueTxtBox_Validated", upperLimit, EventArgs.Empty);
                // Setting SelectedIndex raises the combo's selection-change event, so no handler
                // needs calling by hand.
                Field<CustumComboBox>(timer, "mClockCmbBox").SelectedIndex = 3;

                // the offsets CounterDetailUC's load path reads: upper limit +0x210, clock +0x000 (index + 2)
                UnitsDataInfo limit = timer.GetData(timer.MyFirstAddress + 0x210).Value;
                // -5 is stored as a 16-bit two's complement value, 0x10000 - 5 = 0xFFFB, and the
                // entry is flagged as changed.
                Assert.Equal(0xFFFB, limit.value);
                Assert.True(limit.changed);
                Dictionary<ushort, ushort> regData;
                DataManage.GetInstance().GetRegisterData(out regData);
                Assert.Equal(0xFFFB, regData[(ushort)(timer.MyFirstAddress + 0x210)]);
                // Clock index 3 plus 2 gives 5 in the low nibble of the counter/timer's first
                // register.
                Assert.Equal(5, regData[timer.MyFirstAddress] & 0x000F);
            });
        }

        [Fact]
        public void DuplicateUserAddressIsCaught()
        {
            RunNewProject(frame =>
            {
                CounterTimer timer = CounterTimer0(DropCounter(frame));
                CancelEventArgs first = new CancelEventArgs();
                CustumTextBox upper = timer.mUpperLimitUnitAddress;
                upper.Text = "100";
                // Each Validating call gets its own CancelEventArgs, so each box's verdict can be
                // read afterwards.
                Call(timer, "UserAddress_Validating", upper, first);
                CancelEventArgs second = new CancelEventArgs();
                CustumTextBox lower = timer.mLowerLimitUnitAddress;
                lower.Text = "100";
                // The lower-limit box claims the same address 100 a second time.
                Call(timer, "UserAddress_Validating", lower, second);

                Assert.False(first.Cancel);
                Assert.True(second.Cancel);
                // The error text is left in the static MainFrame.mInputErrorMsg.
                Assert.Equal(Properties.Resources.UserAddressDuplicateErr, MainFrame.mInputErrorMsg);
                // DataManage must still report address 100 as in use after the refused duplicate.
                Assert.Equal(1, DataManage.GetInstance().UserAddressDuplicateDetection(100) ? 1 : 0);
            });
        }

        [Fact]
        public void ClearedOutUserAddressIsTakenAgainWhenRetyped()
        {
            RunNewProject(frame =>
            {
                // UserAddressSetting is a single shared panel taken from GetInstance.
                UserAddressSetting panel = UserAddressSetting.GetInstance;
                CustumTextBox box = panel.ForcedOutputUnitAddress;
                // The address is set, cleared to empty, then set again; each pass runs Validating
                // then Validated, as focus leaving the box would.
                foreach (string text in new[] { "1010", "", "1010" })
                {
                    box.Text = text;
                    Call(panel, "ForcedOutputUnitAddress_Validating", box, new CancelEventArgs());
                    Call(panel, "ForcedOutputUnitAddress_Validated", box, EventArgs.Empty);
                }

                // After the retype, 1010 must again be among the entries of UserAddressData[0].
                Assert.Contains(panel.UserAddressData[0], x => x.Value == 1010);
            });
        }

        [Fact]
        public void EscInTheSelectBoxsPulseInputModeListClosesTheBox()
        {
            RunNewProject(frame =>
            {
                InputSignalEvent signalEvent = Detail<InputSignalEvent>(DropCounter(frame).DetailDiagram, 0);
                // Clicking detector button 0 opens the select box, which the unit then exposes as
                // SelectBox.
                Call(signalEvent, "DetectorSelectBtn_Click", Field<Button>(signalEvent, "mDetectorSelectBtn0"), EventArgs.Empty);
                Checkbox box = signalEvent.SelectBox;
                // The pulse input mode list must sit directly on the box, so Esc in it reaches the
                // box's handling.
                Assert.Same(box, box.PulseInputModeComboBox.Parent);

                // Esc as the message loop hands it to the focused list
                Message esc = Message.Create(box.PulseInputModeComboBox.Handle, 0x0100, (IntPtr)Keys.Escape, IntPtr.Zero);
                // 0x0100 is WM_KEYDOWN with Escape in wParam, passed through
                // PreProcessControlMessage as the message loop does before dispatch; the box must
                // dispose itself.
                box.PulseInputModeComboBox.PreProcessControlMessage(ref esc);
                Assert.True(box.IsDisposed);
            });
        }

        [Fact]
        public void CounterKindComesBackFromTheSavedProject()
        {
            string path = Path.Combine(Path.GetTempPath(), "DiagramTests_kind.fxu");
            // File.Delete does nothing when the file is absent, so each run starts without an
            // earlier saved project.
            File.Delete(path);
            RunNewProject(frame =>
            {
                // 16-bit unsigned, 32-bit signed, 32-bit unsigned from the unit list; a clock set keeps each on reload
                CounterKind[] kinds = { CounterKind.CounterTimer16bit_unsigned, CounterKind.CounterTimer32bit_signed, CounterKind.CounterTimer32bit_unsigned };
                foreach (CounterKind kind in kinds)
                {
                    // The enum value indexes CounterNodeName, so each kind drops its own unit-list
                    // node.
                    var data = new DragDropData(Properties.Resources.UnitsSelect_ParentNode_Counter, ConstClass.CounterNodeName[(int)kind], UnitsKind.Counter);
                    Call(frame.AllCircuit, "AddUnitByDataObject", new DataObject(data));
                }
                foreach (CounterUnit counter in DataManage.GetInstance().UnitsList.Values.OfType<CounterUnit>())
                {
                    // Every placed counter gets clock index 3 on counter/timer 0.
                    Field<CustumComboBox>(CounterTimer0(counter), "mClockCmbBox").SelectedIndex = 3;
                }
                // the 16-bit counter's counter/timer 1 keeps its own clock (+0x0080)
                CounterUnit counter16 = DataManage.GetInstance().UnitsList.Values.OfType<CounterUnit>().Single(u => u.MyCounterKind == CounterKind.CounterTimer16bit_unsigned);
                // Index 5 only on counter/timer 1 of the 16-bit counter, so the reload must keep
                // it apart from timer 0's 3.
                Field<CustumComboBox>(CounterTimer1(counter16), "mClockCmbBox").SelectedIndex = 5;

                // The private save and open methods are run on the same path, with the edited flag
                // cleared in between.
                Call(frame, "WriteProjectFile", path);
                ProjectManage.GetInstance().IsProjectEdited = false;
                Call(frame, "OpenProjectFile", path);

                // Ordered by AD, the kinds must read back in the order they were dropped.
                Assert.Equal(kinds, DataManage.GetInstance().UnitsList.Values.OfType<CounterUnit>().OrderBy(u => u.MyAD).Select(u => u.MyCounterKind).ToArray());
                // The 16-bit counter is looked up again in the reopened project's unit list.
                counter16 = DataManage.GetInstance().UnitsList.Values.OfType<CounterUnit>().Single(u => u.MyCounterKind == CounterKind.CounterTimer16bit_unsigned);
                Assert.Equal(5, CounterTimer1(counter16).ClockCmbBox);
            });
        }

        /// <summary>Turns the wheel three notches down over the diagram, as the window system sends it, once the image map is drawn.</summary>
        private static void Wheel(CircuitBaseUC circuit)
        {
            // The pumped wait lets the image map be drawn before the wheel turns.
            Wait(500);
            // 0x020A is WM_MOUSEWHEEL; the wheel delta sits in the high word of wParam and one
            // notch is 120, so -360 is three notches down.
            object[] args = { Message.Create(circuit.Handle, 0x020A, (IntPtr)(-360 << 16), IntPtr.Zero) };
            // WndProc is protected, so it is invoked by reflection and the message goes through
            // the control's own handling.
            circuit.GetType().GetMethod("WndProc", Any).Invoke(circuit, args);
            Wait(500);
            Assert.NotEqual(0, circuit.AutoScrollPosition.Y);
        }

        private static void Wait(int milliseconds)
        {
            // Pumps messages every 10 ms until the deadline, so timers and paints keep running on
            // the UI thread while waiting, unlike a single Sleep.
            for (DateTime end = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < end; Thread.Sleep(10))
            {
                Application.DoEvents();
            }
        }

        [Fact]
        public void ImageMapRectangleFollowsTheScrollOfBothKindsOfDiagram()
        {
            RunNewProject(frame =>
            {
                CounterUnit counter = DropCounter(frame);
                ImageMapUC map = Field<ImageMapUC>(frame, "imageMapUC");
                // The all-circuit tab is shown first so the image map follows that diagram.
                frame.AllCircuitTabView();
                Wheel(frame.AllCircuit);
                // AutoScrollPosition reports the scroll offset as a negative number, so the map's
                // position must be its negation.
                Assert.Equal(-frame.AllCircuit.AutoScrollPosition.Y, map.GetMovementScrollPosition().Y);

                // Switching to the counter's tab makes its detail diagram the one the map follows.
                frame.CounterTabView(counter);
                Wheel(counter.DetailDiagram);
                Assert.Equal(-counter.DetailDiagram.AutoScrollPosition.Y, map.GetMovementScrollPosition().Y);
            });
        }

        [Fact]
        public void ClosedCounterDetailTabOpensAgainByDoubleClickInTheNavigationTree()
        {
            RunNewProject(frame =>
            {
                CounterUnit counter = DropCounter(frame);
                // The counter's detail page is found by the counter's TitleName.
                var page = (CustomDockingTabPage)WindowManager.GetInstance().GetWindow(counter.TitleName);
                CustomDockingTab tabs = Field<CustomDockingTab>(frame, "c1DockingTab3");
                // Closing through the docking tab, as its close button does, must leave the page
                // hidden.
                tabs.Close(page);   // the tab's close button
                Application.DoEvents();
                Assert.True(page.IsHidden);

                // a double click on the counter's node: the mouse messages as the window system sends them
                TreeView tree = Field<TreeView>(Field<NavigationTreeViewUC>(frame, "navigationTreeViewUC1"), "mTreeView");
                // The counter's node sits at the third level of the tree and is matched by title;
                // Single throws unless exactly one node matches.
                TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text == counter.TitleName);
                // lParam holds y in the high word and x in the low word, a point 2 pixels inside
                // the node's top-left corner.
                IntPtr at = (IntPtr)(((node.Bounds.Top + 2) << 16) | (node.Bounds.Left + 2));
                foreach (int msg in new[] { 0x0201, 0x0202, 0x0203, 0x0202 })   // WM_LBUTTONDOWN, UP, DBLCLK, UP
                {
                    // wParam 1 is MK_LBUTTON, held on the down and double-click messages, and 0 on
                    // the button-up messages.
                    object[] args = { Message.Create(tree.Handle, msg, (IntPtr)(msg == 0x0202 ? 0 : 1), at) };
                    tree.GetType().GetMethod("WndProc", Any).Invoke(tree, args);
                }
                Application.DoEvents();

                // The double click must put the page back into the same docking tab and select it.
                Assert.Same(tabs, page.Parent);
                Assert.Same(page, tabs.SelectedTab);
            });
        }
    }
}
