// Window menu, work-window tabs (context menu and gestures), the docking layout and the image map, run through
// MainFrame and WindowManager as the program joins them: each test starts a main window the way Program.Main
// does, opens a new project with a counter so that there are two work tabs, and works the handlers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using static FlexUnitTool.Tests.UiThread;

namespace FlexUnitTool.Tests
{
    [Collection("MainFrame")]
    public class WindowTests : UiTest
    {
        /// <summary>
        /// Binding flags that reach private and protected instance members, so the tests can call
        /// MainFrame's handlers and control overrides directly, as the events would.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>Starts a main window as Program.Main does, runs body on the UI thread, then ends it as Project > End does.</summary>
        private static void RunFrame(Action<MainFrame> body)
        {
            // message boxes (e.g. the save question at exit) are answered No
            UiThread.RunFrame(UiThread.StartArguments(), body, form =>
            {
                if (UiThread.IsMessageBox(form))
                {
                    UiThread.Press(form, DialogResult.No);
                }
            }, true);
        }

        /// <summary>
        /// The work-window tab strip is reached through its private field; the tests compare its
        /// pages with what WindowManager reports.
        /// </summary>
        private static CustomDockingTab Tabs(MainFrame frame)
        {
            return Field<CustomDockingTab>(frame, "c1DockingTab3");
        }

        /// <summary>
        /// The manager is fetched again on every access instead of being kept in a field, so each
        /// use asks GetInstance for the current instance.
        /// </summary>
        private static WindowManager Windows
        {
            get { return WindowManager.GetInstance(); }
        }

        /// <summary>Project > New, then a 16-bit counter dropped on the all-circuit diagram; returns its detail tab (not yet shown).</summary>
        private static CustomDockingTabPage NewProjectWithCounter(MainFrame frame)
        {
            // The edited flag is cleared before Project > New, so the new project starts out
            // marked unedited.
            ProjectManage.GetInstance().IsProjectEdited = false;
            Click(frame, "projectMenuItem_New");
            AllCircuitUC all = Field<AllCircuitUC>(frame, "mAllCircuit");
            // The counter is added through the same method a drop would use, with a DataObject
            // that carries an empty string, the first counter node name and the Counter kind.
            all.GetType().GetMethod("AddUnitByDataObject", Any).Invoke(all, new object[] { new DataObject(new DragDropData("", ConstClass.CounterNodeName[0], UnitsKind.Counter)) });
            // Pumping the message queue lets the work window that the drop creates come into being
            // before the lookup below.
            Application.DoEvents();
            // Single fails the test at once unless exactly one work window besides the all-circuit
            // diagram exists, so a drop that made no window, or more than one, is caught here.
            return (CustomDockingTabPage)Windows.WorkWindowList.Single(w => w.Text != Properties.Resources.AllCircuitTitleName);
        }

        /// <summary>
        /// Texts come back in tab order, which the close-left and close-right tests depend on.
        /// </summary>
        private static string[] TabTexts(MainFrame frame)
        {
            return Tabs(frame).TabPages.Select(p => p.Text).ToArray();
        }

        [Fact]
        public void FloatThenDockBringsTheWorkWindowBackAsATab()
        {
            RunFrame(frame =>
            {
                CustomDockingTabPage counter = NewProjectWithCounter(frame);
                Windows.Activate(counter);
                // Floating acts on the active window, so the counter leaves the strip and only the
                // all-circuit tab remains.
                Click(frame, "windowMenuItem_Floating");
                Assert.True(counter.IsFloat);
                Assert.Equal(new[] { Properties.Resources.AllCircuitTitleName }, TabTexts(frame));

                Click(frame, "windowMenuItem_Docking");
                Assert.False(counter.IsFloat);
                // Docking must put the page back under the same tab strip, as a second tab, and
                // not into another container.
                Assert.Same(Tabs(frame), counter.Parent);
                Assert.Equal(2, Tabs(frame).TabPages.Count);
            });
        }

        [Fact]
        public void DoubleClickOnATabFloatsItAndOnTheFloatTitleDocksIt()
        {
            RunFrame(frame =>
            {
                CustomDockingTabPage counter = NewProjectWithCounter(frame);
                CustomDockingTab tabs = Tabs(frame);
                // the pointer on the counter's tab (the second one)
                Cursor.Position = tabs.PointToScreen(new Point(TextRenderer.MeasureText(TabTexts(frame)[0], tabs.Font).Width + 30, 8));
                // This confirms that the computed point really lies on the counter's tab before
                // the double-click handler is invoked.
                Assert.Same(counter, tabs.GetHotTabPage());
                // The handler is invoked directly with a two-click left-button event instead of a
                // real double-click, and DoEvents then lets the floating take effect.
                frame.GetType().GetMethod("c1DockingTab3_DoubleClick", Any).Invoke(frame, new object[] { tabs, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
                Application.DoEvents();
                Assert.True(counter.IsFloat);

                Form floating = counter.FloatWindow;
                // A wParam of 2 is HTCAPTION, the hit-test code for the title bar.
                Message m = Message.Create(floating.Handle, 0x00A3, (IntPtr)2, IntPtr.Zero);   // WM_NCLBUTTONDBLCLK on the caption
                // WndProc is protected, so the message is handed straight to the float window's
                // own handler through reflection, without going through the system queue.
                floating.GetType().GetMethod("WndProc", Any).Invoke(floating, new object[] { m });
                Application.DoEvents();
                Assert.False(counter.IsFloat);
                Assert.Same(tabs, counter.Parent);
            });
        }

        [Fact]
        public void AWindowPickedFromTheWindowMenuBecomesTheActiveTab()
        {
            RunFrame(frame =>
            {
                CustomDockingTabPage counter = NewProjectWithCounter(frame);
                ToolStripMenuItem menu = Field<ToolStripMenuItem>(frame, "windowMenuItem");
                // The menu is rebuilt first so that it lists the current work windows. Single then
                // requires exactly one entry whose text matches the counter.
                frame.GetType().GetMethod("UpdateWindowMenuMode", Any).Invoke(frame, null);
                menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == counter.Text).PerformClick();
                Application.DoEvents();
                Assert.Same(counter, Tabs(frame).SelectedTab);
                Assert.Same(counter, Windows.ActiveWorkWindow);
            });
        }

        [Fact]
        public void CloseClosesTheActiveTab()
        {
            RunFrame(frame =>
            {
                CustomDockingTabPage counter = NewProjectWithCounter(frame);
                Windows.Activate(counter);
                Click(frame, "dockContextMenuItem_WindowClose");
                Assert.Equal(new[] { Properties.Resources.AllCircuitTitleName }, TabTexts(frame));
                // Close hides the window rather than disposing it, so it can be shown again.
                Assert.True(counter.IsHidden);
            });
        }

        [Fact]
        public void CloseRightLeavesTheTabsUpToTheActiveOne()
        {
            RunFrame(frame =>
            {
                CustomDockingTabPage counter = NewProjectWithCounter(frame);
                // With the all-circuit tab active, which is the first tab, only the counter lies
                // to its right and is closed.
                Windows.Activate(Windows.GetWindow(Properties.Resources.AllCircuitTitleName));
                Click(frame, "dockContextMenuItem_RightWindowClose");
                Assert.Equal(new[] { Properties.Resources.AllCircuitTitleName }, TabTexts(frame));
            });
        }

        [Fact]
        public void CloseLeftLeavesTheTabsFromTheActiveOne()
        {
            RunFrame(frame =>
            {
                CustomDockingTabPage counter = NewProjectWithCounter(frame);
                // The counter is the second tab, so closing to its left removes only the
                // all-circuit tab.
                Windows.Activate(counter);
                Click(frame, "dockContextMenuItem_LeftWindowClose");
                Assert.Equal(new[] { counter.Text }, TabTexts(frame));
            });
        }

        [Fact]
        public void CloseOthersLeavesOneTab()
        {
            RunFrame(frame =>
            {
                CustomDockingTabPage counter = NewProjectWithCounter(frame);
                Windows.Activate(counter);
                Click(frame, "dockContextMenuItem_OtherWindowClose");
                Assert.Equal(new[] { counter.Text }, TabTexts(frame));
                // After the other tabs are closed, the remaining tab must still be the active work
                // window.
                Assert.Same(counter, Windows.ActiveWorkWindow);
            });
        }

        [Fact]
        public void CloseAllWindowsLeavesNoTab()
        {
            RunFrame(frame =>
            {
                NewProjectWithCounter(frame);
                // This closes the all-circuit diagram too, so nothing visible is left in the
                // manager's list.
                Click(frame, "windowMenuItem_AllWindowClose");
                Assert.Empty(TabTexts(frame));
                Assert.Empty(Windows.VisibleWorkWindowList);
            });
        }

        [Fact]
        public void DefaultLayoutShowsTheSideViewsAgain()
        {
            RunFrame(frame =>
            {
                CustomDockContent navigation = Field<CustomDockContent>(frame, "navigationWinBase");
                CustomDockContent imageMap = Field<CustomDockContent>(frame, "imageMapWinBase");
                // Both side views are closed first, so the default layout has something to
                // restore.
                Windows.Close(navigation);
                Windows.Close(imageMap);
                Assert.True(navigation.IsHidden);

                Click(frame, "windowMenuItem_DefaultLayout");
                Assert.False(navigation.IsHidden);
                Assert.False(Field<CustomDockContent>(frame, "unitWinBase").IsHidden);
                Assert.False(imageMap.IsHidden);
                // The default layout docks the image map on the left.
                Assert.Equal(DockState.DockLeft, imageMap.DockState);
                // The watch view stays hidden under the default layout.
                Assert.True(Field<CustomDockContent>(frame, "watchDockContent1").IsHidden);
            });
        }

        [Fact]
        public void ARightClickOnASideViewTitleFloatsThatViewFromTheContextMenu()
        {
            RunFrame(frame =>
            {
                // no project is open, so no work window is active either
                CustomDockContent navigation = Field<CustomDockContent>(frame, "navigationWinBase");
                // Single requires exactly one caption control in the navigation view's pane.
                Control caption = navigation.Pane.Controls.OfType<CustomDockPaneCaption>().Single();
                // The right-button press on the caption comes before the menu's Opening handler,
                // in the same order as a real right-click. The float assertion below then shows
                // that the menu acted on the navigation view.
                caption.GetType().GetMethod("OnMouseDown", Any).Invoke(caption, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                frame.GetType().GetMethod("TabPageContextMenuStrip_Opening", Any).Invoke(frame, new object[] { null, new System.ComponentModel.CancelEventArgs() });
                Click(frame, "dockContextMenuItem_Floating");
                Assert.True(navigation.IsFloat);
                // The docking layout is reset, so the floated view does not carry over into later
                // starts.
                Click(frame, "windowMenuItem_DefaultLayout");
            });
        }

        [Fact]
        public void TheLayoutSavedAtExitIsRestoredAtStart()
        {
            // The first start changes the layout and exits; the second start checks what it
            // loaded.
            RunFrame(frame =>
            {
                // Resetting first means the hidden image map is the only difference from the
                // default layout.
                Click(frame, "windowMenuItem_DefaultLayout");
                Windows.Close(Field<CustomDockContent>(frame, "imageMapWinBase"));
            });
            RunFrame(frame =>
            {
                Assert.True(Field<CustomDockContent>(frame, "imageMapWinBase").IsHidden);
                Assert.False(Field<CustomDockContent>(frame, "navigationWinBase").IsHidden);
                // leave the default layout for the next start
                Click(frame, "windowMenuItem_DefaultLayout");
            });
        }

        [Fact]
        public void AClickOnTheImageMapScrollsTheDiagram()
        {
            RunFrame(frame =>
            {
                CustomDockingTabPage counter = NewProjectWithCounter(frame);
                Windows.Activate(counter);
                // The image map is built for the active counter tab by calling CreateImageMap
                // directly.
                frame.GetType().GetMethod("CreateImageMap", Any).Invoke(frame, new object[] { true });
                CircuitBaseUC circuit = AllControls(counter).OfType<CircuitBaseUC>().First();
                // A new diagram starts unscrolled at the origin.
                Assert.Equal(Point.Empty, circuit.AutoScrollPosition);

                ImageMapUC map = Field<ImageMapUC>(frame, "imageMapUC");
                // The bottom-right client pixel of the map, used for both the press and the
                // release.
                var corner = new MouseEventArgs(MouseButtons.Left, 1, map.ClientSize.Width - 1, map.ClientSize.Height - 1, 0);
                map.GetType().GetMethod("OnMouseDown", Any).Invoke(map, new object[] { corner });
                map.GetType().GetMethod("OnMouseUp", Any).Invoke(map, new object[] { corner });
                Application.DoEvents();
                // WinForms reports a scrolled position as negative offsets, so both values below
                // zero mean the diagram scrolled right and down.
                Assert.True(circuit.AutoScrollPosition.X < 0 && circuit.AutoScrollPosition.Y < 0);
            });
        }
    }
}
