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

namespace FlexUnitTool.Tests
{
    [CollectionDefinition("Windows", DisableParallelization = true)]
    public class WindowsCollection
    {
    }

    [Collection("Windows")]
    public class WindowTests
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>Starts a main window as Program.Main does, runs body on its thread, then ends it as Project > End does.</summary>
        private static void RunFrame(Action<MainFrame> body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                MainFrame frame = null;
                using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    // message boxes (e.g. the save question at exit) are answered No
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                        {
                            List<Button> buttons = AllControls(box).OfType<Button>().ToList();
                            (buttons.FirstOrDefault(b => b.DialogResult == DialogResult.No) ?? buttons.First()).PerformClick();
                        }
                    };
                    timer.Start();
                    try
                    {
                        typeof(WindowManager).GetField("_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stubs", "ConnectionData.xml"), "ConnectionData.xml", true);
                        string ioNumber = "";
                        string[] args = new RegistryOperation().GetRegStartIoNum(ref ioNumber)
                            ? new string[] { IONumberCheckUtility.TryParseStrToIONumber(ioNumber), null }
                            : new string[] { "0000", null };
                        frame = new MainFrame(args);
                        frame.Show();
                        Application.DoEvents();
                        body(frame);
                        if (!frame.IsDisposed)
                        {
                            ProjectManage.GetInstance().IsProjectEdited = false;
                            Click(frame, "projectMenuItem_End");
                        }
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
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                throw new Exception("UI thread failed", error);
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

        private static CustomDockingTab Tabs(MainFrame frame)
        {
            return Field<CustomDockingTab>(frame, "c1DockingTab3");
        }

        private static WindowManager Windows
        {
            get { return WindowManager.GetInstance(); }
        }

        /// <summary>Project > New, then a 16-bit counter dropped on the all-circuit diagram; returns its detail tab (not yet shown).</summary>
        private static CustomDockingTabPage NewProjectWithCounter(MainFrame frame)
        {
            ProjectManage.GetInstance().IsProjectEdited = false;
            Click(frame, "projectMenuItem_New");
            AllCircuitUC all = Field<AllCircuitUC>(frame, "mAllCircuit");
            all.GetType().GetMethod("AddUnitByDataObject", Any).Invoke(all, new object[] { new DataObject(new DragDropData("", ConstClass.CounterNodeName[0], UnitsKind.Counter)) });
            Application.DoEvents();
            return (CustomDockingTabPage)Windows.WorkWindowList.Single(w => w.Text != Properties.Resources.AllCircuitTitleName);
        }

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
                Click(frame, "windowMenuItem_Floating");
                Assert.True(counter.IsFloat);
                Assert.Equal(new[] { Properties.Resources.AllCircuitTitleName }, TabTexts(frame));

                Click(frame, "windowMenuItem_Docking");
                Assert.False(counter.IsFloat);
                Assert.Same(Tabs(frame), counter.Parent);
                Assert.Equal(2, Tabs(frame).TabPages.Count);
            });
        }
    }
}
