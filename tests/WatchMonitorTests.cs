// Monitoring and the watch windows, driven through MainFrame, WatchManager and DataTransClass against
// the simulated module.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Stubs.Module;
using Xunit;

namespace FlexUnitTool.Tests
{
    /// <summary>
    /// Joins the serial MainFrame collection, so these tests share the one UI thread with the other
    /// form tests and get the registry and singletons back after each test.
    /// </summary>
    [Collection("MainFrame")]
    public class WatchMonitorTests : UiTest
    {
        /// <summary>
        /// Matches the default "0090" that RunMainFrame passes as the start argument, so the main
        /// window talks to the module mounted at this number.
        /// </summary>
        private const int IONumber = 0x0090;
        /// <summary>
        /// Word of the simulated module's system area that the monitor reads; the first test writes
        /// bit 0 of it and expects the watched IN 0 row to show it.
        /// </summary>
        private const int MonitorArea = 0x880;

        /// <summary>Runs body on the UI thread with a new main window; message boxes are answered with their first button and their texts returned.</summary>
        private static List<string> RunMainFrame(Action<MainFrame> body, string ioNumber = "0090")
        {
            // Filled by the answer callback on the message box's own thread and read only after
            // RunFrame has returned.
            var messages = new List<string>();
            UiThread.RunFrame(new[] { ioNumber, null }, frame =>
            {
                // Each body starts from a new project; the second test relies on this to see a
                // watch item's row hidden again.
                Call(frame, "NewProject");
                body(frame);
            }, form =>
            {
                if (UiThread.IsMessageBox(form))
                {
                    messages.Add(UiThread.MessageText(form));
                    // With no result given, Press clicks the box's first button.
                    UiThread.Press(form);
                }
            }, false);
            return messages;
        }

        private static T Field<T>(object owner, string name)
        {
            // Unlike UiThread.Field, this finds only non-public fields; a public name gives a null
            // FieldInfo and a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static object Call(object owner, string name, params object[] args)
        {
            // The method is looked up by name alone, so an overloaded name throws
            // AmbiguousMatchException, and args must fit its parameters exactly.
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>Pumps messages until the condition holds or the time is up.</summary>
        private static bool WaitFor(Func<bool> condition, int milliseconds = 3000)
        {
            var watch = Stopwatch.StartNew();
            // A condition already true returns at once, without pumping any message.
            while (!condition())
            {
                // With a condition that never holds, as used further down, this is a plain pump
                // for the given time and always returns false.
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        private static UnitsBaseUC InUnit(int index)
        {
            // First throws if the circuit has no IN unit with that index.
            return DataManage.GetInstance().UnitsList.Values.First(u => u.MyKind == UnitsKind.IN && u.MyAD == index);
        }

        private static Row InRow(WatchWindowUC window, int index)
        {
            // The window keeps a row for every input connector; whether one is registered shows
            // only in the row's Visible.
            return window.C1FlexGrid.Rows.Cast<Row>().First(r => (r.UserData is InCN) && ((InCN)r.UserData).ConnectorIndex == index);
        }

        [Fact]
        public void WatchedRowShowsTheModulesValueWhileMonitoringAndKeepsItAfterStop()
        {
            SimulatedModule module = SimulatedModule.Mount(IONumber);
            RunMainFrame(frame =>
            {
                WatchManager watch = Field<WatchManager>(frame, "mWatchManager");
                var unit = (WatchableBaseUC)InUnit(0);
                unit.OnAddWatch(unit, new AddWatchEventArgs(IdNameUtility.CreateWatchItemData(unit, "Watch1")));
                Row row = InRow(watch.WatchWindowUCDic["Watch1"], 0);
                Assert.True(row.Visible);

                module.SystemArea[MonitorArea] = 0x0001;    // IN 0 on
                Call(frame, "StartMonitor");
                watch.ChangeWatchState(WatchState.WatchStart);
                Assert.True(WaitFor(() => "ON".Equals(row[1])));
                Assert.Equal(MonitorMode.Start, frame.NowMonitorMode);
                // The unit's point label is found by position: a label on the same parent, right
                // of the unit within one unit width and inside its height.
                Label point = unit.Parent.Controls.OfType<Label>().Single(l => l.Left >= unit.Right && l.Left < unit.Right + unit.Width && l.Top > unit.Top && l.Bottom < unit.Bottom);
                Assert.Equal("ON", point.Text);

                watch.ChangeWatchState(WatchState.WatchStop);
                Call(frame, "StopMonitor");
                module.SystemArea[MonitorArea] = 0;
                // Two watch timer intervals let any further tick run, so the ON values prove
                // nothing updates after the stop.
                WaitFor(() => false, 2 * WatchManager.WatchTimerInterval);
                Assert.Equal("ON", row[1]);
                Assert.Equal("ON", point.Text);
                Assert.Equal(MonitorMode.Pause, frame.NowMonitorMode);
            });
        }

        [Fact]
        public void RegisteredWatchItemsSurviveSaveAndOpen()
        {
            SimulatedModule.Mount(IONumber);
            // A GUID makes the file name unique; the finally block deletes it even when an assert
            // fails.
            string path = Path.Combine(Path.GetTempPath(), "WatchMonitorTests-" + Guid.NewGuid().ToString("N") + ConstClass.SAVE_PROJECT_FILE_EXTENSION);
            try
            {
                RunMainFrame(frame =>
                {
                    WatchManager watch = Field<WatchManager>(frame, "mWatchManager");
                    var unit = (WatchableBaseUC)InUnit(3);
                    unit.OnAddWatch(unit, new AddWatchEventArgs(IdNameUtility.CreateWatchItemData(unit, "Watch2")));
                    Assert.True((bool)Call(frame, "WriteProjectFile", path));

                    Call(frame, "NewProject");
                    // The row is hidden after NewProject, so its Visible after opening can only
                    // come from the file.
                    Assert.False(InRow(watch.WatchWindowUCDic["Watch2"], 3).Visible);
                    // Reset as RunFrame does before closing, so opening starts with no edited
                    // project pending.
                    ProjectManage.GetInstance().IsProjectEdited = false;
                    Call(frame, "OpenProjectFile", path);

                    Assert.True(InRow(watch.WatchWindowUCDic["Watch2"], 3).Visible);
                    // Only the saved item comes back: the same connector in another window and
                    // another connector in this window stay hidden.
                    Assert.False(InRow(watch.WatchWindowUCDic["Watch1"], 3).Visible);
                    Assert.False(InRow(watch.WatchWindowUCDic["Watch2"], 2).Visible);
                });
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void MonitorErrorStopsMonitoringAndSaysWhy()
        {
            // No module is mounted at all here; "0F00" is given as the I/O number.
            List<string> messages = RunMainFrame(frame =>
            {
                Call(frame, "StartMonitor");
                Assert.True(frame.AllCircuit.IsMonitorMode);

                // The error path sets the mode asynchronously, so WaitFor pumps messages until it
                // reaches Stop.
                Assert.True(WaitFor(() => frame.NowMonitorMode == MonitorMode.Stop));
                Assert.False(frame.AllCircuit.IsMonitorMode);
            }, "0F00");     // no module answers at this I/O number: the monitor's first read fails
            // Checked after RunMainFrame returns, once the answer callback has collected every
            // message box text.
            Assert.Contains(messages, m => m.Contains(Properties.Resources.UnitComm_ErrMsg));
        }
        [Fact]
        public void BatchReadShowsWhatTheModuleHoldsInTheWatchWindow()
        {
            SimulatedModule.Mount(IONumber);
            RunMainFrame(frame =>
            {
                // Watch3 exists in a new project without any item being added by the test.
                WatchWindowUC window3 = Field<WatchManager>(frame, "mWatchManager").WatchWindowUCDic["Watch3"];
                Func<IEnumerable<Row>> counterRows = () => window3.C1FlexGrid.Rows.Cast<Row>().Where(r => r.UserData is CounterBN);

                // no FPGA setting in the module yet: no counters
                Call(frame, "onlineMenuItem_Watch_CoRgt_Watch3_Click", frame, EventArgs.Empty);
                Assert.True(InRow(window3, 0).Visible);
                Assert.False(counterRows().Any(r => r.Visible));
                Assert.False(((CustomDockContent)window3.Parent).IsHidden);

                // Writes the unit settings to the module; the second batch read then finds
                // counters, each expected as 16-bit signed counter-timers.
                Call(frame, "onlineMenuItem_Unit_Write_Click", frame, EventArgs.Empty);
                Call(frame, "onlineMenuItem_Watch_CoRgt_Watch3_Click", frame, EventArgs.Empty);
                Assert.True(counterRows().All(r => r.Visible && ((CounterBN)r.UserData).CounterKindValue == CounterKind.CounterTimer16bit_signed));
            });
        }
    }
}
