// One UI thread for every test that shows forms: Mono's WinForms has one X11 driver for the process, and forms made
// on many threads deadlock in it. The test classes that show forms derive from UiTest and are in the collection
// "MainFrame", as are the others that change the program's singletons or registry keys: after each of their tests
// these are as they were before it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace FlexUnitTool.Tests
{
    [CollectionDefinition("MainFrame", DisableParallelization = true)]
    public class MainFrameCollection
    {
    }

    /// <summary>Keeps the program's registry keys and singletons of one test from the next.</summary>
    public abstract class UiTest : IDisposable
    {
        private const string AppKey = @"SOFTWARE\MELVIRIX\SWnDNN-FLEXIO_iQ-RP";
        private readonly Dictionary<string, Dictionary<string, Tuple<object, RegistryValueKind>>> registry = new Dictionary<string, Dictionary<string, Tuple<object, RegistryValueKind>>>();

        protected UiTest()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(AppKey))
            {
                Save(key, AppKey);
            }
            ResetSingletons();
        }

        public virtual void Dispose()
        {
            ResetSingletons();
            // the forms' fonts left to the finalizer are freed now, not while the next test draws (libgdiplus is not safe for that)
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Registry.CurrentUser.DeleteSubKeyTree(AppKey, false);
            foreach (var pair in registry)
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(pair.Key))
                {
                    foreach (var value in pair.Value)
                    {
                        key.SetValue(value.Key, value.Value.Item1, value.Value.Item2);
                    }
                }
            }
        }

        private void Save(RegistryKey key, string path)
        {
            if (key == null)
            {
                return;
            }
            registry[path] = key.GetValueNames().ToDictionary(n => n, n => Tuple.Create(key.GetValue(n), key.GetValueKind(n)));
            foreach (string name in key.GetSubKeyNames())
            {
                using (RegistryKey sub = key.OpenSubKey(name))
                {
                    Save(sub, path + @"\" + name);
                }
            }
        }

        private static void ResetSingletons()
        {
            DZClientManager.GetInstance(ApplicationMode.APP_MODE_NONE)?.Dispose();
            const BindingFlags Static = BindingFlags.Static | BindingFlags.NonPublic;
            typeof(DataManage).GetField("_VerifyFlag", Static).SetValue(null, false);
            typeof(DataManage).GetField("_InstanceVerify", Static).SetValue(null, null);
            typeof(DataManage).GetField("_Instance", Static).SetValue(null, null);
            typeof(WindowManager).GetField("_Instance", Static).SetValue(null, null);
            typeof(UserAddressSetting).GetField("_Instance", Static).SetValue(null, null);
            typeof(UserAddressSetting).GetField("_VerifyInstance", Static).SetValue(null, null);
            ProjectManage.GetInstance().IsProjectEdited = false;
        }
    }

    internal static class UiThread
    {
        private static Control host;
        private static Action<Form> answer;
        private static readonly List<Form> answered = new List<Form>();
        private static readonly System.Threading.Timer answerTimer = new System.Threading.Timer(state => AnswerForms());

        /// <summary>
        /// Runs body on the UI thread; meanwhile each modal form that opens (message box, dialog) is handed once to
        /// answer, on the form's own thread. The timer that does this is a thread timer: a Forms timer of the UI thread
        /// stops ticking once the program has shown its transfer dialog on a pool thread.
        /// </summary>
        public static void Run(Action body, Action<Form> answerForm)
        {
            if (host == null)
            {
                Start();
            }
            Exception error = null;
            lock (answered)
            {
                answered.Clear();
                answer = answerForm;
            }
            answerTimer.Change(50, 50);
            IAsyncResult done = host.BeginInvoke((Action)(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
            }));
            bool ended = done.AsyncWaitHandle.WaitOne(TimeSpan.FromMinutes(2));
            answerTimer.Change(Timeout.Infinite, Timeout.Infinite);
            lock (answered)
            {
                answer = null;
            }
            if (!ended)
            {
                host = null;    // the thread is stuck: the next test starts another
                throw new TimeoutException("The UI thread did not end the test within 2 minutes: " + string.Join(", ", OpenForms().Select(f => f.GetType().Name)));
            }
            if (error != null)
            {
                throw new Exception("UI thread failed", error);
            }
        }

        /// <summary>Starts a main window as Program.Main does with args, runs body with it on the UI thread, then closes it (ending it first by Project > End if endByMenu).</summary>
        public static void RunFrame(string[] args, Action<MainFrame> body, Action<Form> answerForm, bool endByMenu)
        {
            Run(() =>
            {
                MainFrame frame = null;
                try
                {
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stubs", "ConnectionData.xml"), "ConnectionData.xml", true);
                    frame = new MainFrame(args);
                    frame.Show();
                    Application.DoEvents();
                    body(frame);
                    if (endByMenu && !frame.IsDisposed)
                    {
                        ProjectManage.GetInstance().IsProjectEdited = false;
                        Click(frame, "projectMenuItem_End");
                    }
                }
                finally
                {
                    if (frame != null && !frame.IsDisposed)
                    {
                        ProjectManage.GetInstance().IsProjectEdited = false;
                        frame.Close();
                        frame.Dispose();
                    }
                    typeof(WindowManager).GetField("_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                }
            }, answerForm);
        }

        /// <summary>The start arguments Program.Main makes from the registry's start I/O number.</summary>
        public static string[] StartArguments()
        {
            string ioNumber = "";
            return new RegistryOperation().GetRegStartIoNum(ref ioNumber)
                ? new string[] { IONumberCheckUtility.TryParseStrToIONumber(ioNumber), null }
                : new string[] { "0000", null };
        }

        private static void Start()
        {
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                host = new Control();
                host.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            // the runner unloads the test domain: the message loop and the timer end first, or the unload can hang on them
            Control started = host;
            AppDomain.CurrentDomain.DomainUnload += (sender, e) =>
            {
                answerTimer.Dispose();
                started.BeginInvoke((Action)Application.ExitThread);
                thread.Join(TimeSpan.FromSeconds(10));
            };
        }

        private static List<Form> OpenForms()
        {
            try
            {
                return Application.OpenForms.Cast<Form>().ToList();
            }
            catch (Exception)
            {
                return new List<Form>();    // a UI thread changed the forms meanwhile: look again at the next tick
            }
        }

        private static void AnswerForms()
        {
            lock (answered)
            {
                if (answer == null)
                {
                    return;
                }
                answered.RemoveAll(f => !f.Visible);
                Action<Form> answerForm = answer;
                foreach (Form form in OpenForms().Where(f => f.Visible && f.Modal && !answered.Contains(f)))
                {
                    answered.Add(form);
                    try
                    {
                        form.BeginInvoke((Action)(() => answerForm(form)));
                    }
                    catch (Exception)
                    {
                        answered.Remove(form);  // closed meanwhile
                    }
                }
            }
        }

        public static bool IsMessageBox(Form form)
        {
            return form.GetType().Name == "MessageBoxForm";
        }

        /// <summary>The text of a message box.</summary>
        public static string MessageText(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        /// <summary>Clicks the message box's button with the result, else (or with None) its first button.</summary>
        public static void Press(Form box, DialogResult result = DialogResult.None)
        {
            List<Button> buttons = AllControls(box).OfType<Button>().ToList();
            (buttons.FirstOrDefault(b => result != DialogResult.None && b.DialogResult == result) ?? buttons.First()).PerformClick();
        }

        public static IEnumerable<Control> AllControls(Control parent)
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

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Clicks a menu item of the main window.</summary>
        public static void Click(MainFrame frame, string menuItem)
        {
            Field<ToolStripMenuItem>(frame, menuItem).PerformClick();
            Application.DoEvents();
        }
    }
}
