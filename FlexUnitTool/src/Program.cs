/*
 * Starts the application by showing a splash screen, applying the language from the first
 * command-line argument and, when another copy is already running, exiting if a memory check
 * fails. It then builds the main window from an IO number read from the registry, or "0000" when
 * none is read. After the message loop starts, Application_Idle moves appInitState from
 * Initializing to OpacityChanging to Completed. The first idle pass starts a timer that fades the
 * main window in, and the next pass closes the splash and unhooks itself.
 */
using System;
using System.Diagnostics;
using System.Timers;
using System.Windows.Forms;

namespace FlexUnitTool
{
    static class Program
    {
        /// <summary>
        /// Changed only by Application_Idle, which advances it one step per idle pass.
        /// </summary>
        static AppInitState appInitState = AppInitState.Initializing;
        #region 定数
        /// <summary>
        /// The timer interval in milliseconds; each tick adds 10 / 100 = 0.1 opacity, so a window
        /// starting at 0 reaches 1 after ten ticks.
        /// </summary>
        const int OpacityChangeInterbal = 10;
        const int OpacityChangePeriod = 100;
        #endregion

        static MainFrame mainFrame;
        static System.Timers.Timer opacityChangeTimer;

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            SplashForm.ShowSplash();

            string inputlanguage = null;
            if (0 < args.Length)
            {
                inputlanguage = args[0];
            }
            UserSetting.SetLanguage(inputlanguage);

            string curName = Process.GetCurrentProcess().ProcessName;
            Process[] ps = Process.GetProcessesByName(curName);
            // More than one process with this name means another copy is running; startup is
            // stopped only when the memory check also fails.
            if (1 < ps.Length)
            {
                if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.MULTIPLE_BOOT, MemoryClass.MsgKind.NONE))
                {
                    MessageBox.Show(FlexUnitTool.Properties.Resources.StartupMemoryFailed,
                        ConstClass.APPLICATION_NAME,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
			// IO番号を使用して、画面の初期化を行う
			string[] startUpParams = args;

			RegistryOperation registryOperation = new RegistryOperation();
			String registryIoNum = "";
			// The resulting parameters are always ordered as IO number then language, and the
			// language may be null when no argument was given.
			if (registryOperation.GetRegStartIoNum(ref registryIoNum))
			{
				// レジストリ操作でIO番号が取得できた場合、引数の変換を行う
				// レジストリに保存されている数値データは  10進数文字列 であるため、変換時に16進数へ置き換える
				startUpParams = new string[] { IONumberCheckUtility.TryParseStrToIONumber(registryIoNum), inputlanguage } ;
			}
			else
			{
				startUpParams = new string[] { "0000", inputlanguage }; // 引数が存在しない場合は規定値を入れる
			}
			mainFrame = new MainFrame(startUpParams);

            // Making the splash an owned form keeps it displayed above the main window while the
            // fade runs.
            SplashForm.Form.Owner = mainFrame;
            Application.Idle += Application_Idle;
            Application.Run(mainFrame);
        }

        static void Application_Idle(object sender, EventArgs e)
        {
            try
            {
                // 少しずつ透明度を上げスプラッシュからメインウィンドウへと切り替える
                switch (appInitState)
                {
                    // The first idle pass after Run starts the fade timer and moves to the next
                    // state.
                    case AppInitState.Initializing:
                        // フェードインを開始する
                        opacityChangeTimer =
                            new System.Timers.Timer()
                            {
                                Interval = OpacityChangeInterbal,
                            };
                        opacityChangeTimer.Elapsed +=
                            new ElapsedEventHandler(OpacityChangeTimer_Elapsed);
                        opacityChangeTimer.Start();
                        appInitState = AppInitState.OpacityChanging;
                        break;
                    // The splash closes on the following idle pass, without waiting for the fade
                    // to reach full opacity.
                    case AppInitState.OpacityChanging:
                        // スプラッシュフォームを解放する
                        SplashForm.CloseSplash();
                        // アプリケーションの初期化完了
                        Application.Idle -= Application_Idle;
                        appInitState = AppInitState.Completed;
                        break;
                    case AppInitState.Completed:
                        // この状態では何も処理を行わない
                        break;
                }
            }
            catch (NullReferenceException)
            {
                // この例外は握りつぶす
            }
            catch (ObjectDisposedException)
            {
                // この例外は握りつぶす
            }
            catch (Exception)
            {
                // この例外は握りつぶす
            }
        }

        /// <summary>
        /// A System.Timers.Timer with no synchronizing object raises Elapsed on a thread-pool
        /// thread, so opacity changes go through Invoke onto the UI thread.
        /// </summary>
        static void OpacityChangeTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // メインウィンドウの透明度を少しずつ上げる
                float rate = (float)opacityChangeTimer.Interval / OpacityChangePeriod;
                Action<MainFrame> action
                  = frame => frame.Opacity += rate;
                mainFrame.Invoke(action, mainFrame);

                // Float steps can overshoot 1, so opacity is set to exactly 1, and the timer is
                // stopped, unhooked and disposed so no further ticks run.
                if (1 <= mainFrame.Opacity)
                {
                    mainFrame.Invoke(new Action(() => mainFrame.Opacity = 1));
                    opacityChangeTimer.Stop();
                    opacityChangeTimer.Elapsed -= OpacityChangeTimer_Elapsed;
                    opacityChangeTimer.Dispose();
                }
            }
            catch (NullReferenceException)
            {
                // この例外は握りつぶす
            }
            catch (ObjectDisposedException)
            {
                // この例外は握りつぶす
            }
            catch (Exception)
            {
                // この例外は握りつぶす
            }
        }
    }
}
