/*
 * Wraps two window-system calls: turning off the ghost window Windows shows for an unresponsive
 * application, and processing pending window messages.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// Win32 API 呼び出し
    /// </summary>
    public static class Win32API
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 応答なし時のゴーストウィンドウ表示を抑止する
        /// </summary>
        public static void DisableProcessWindowsGhosting()
        {
            // If the function cannot be loaded or found, the error is logged at info level and
            // ignored, so the caller carries on.
            try
            {
                DisableProcessWindowsGhostingNative();
            }
            catch (Exception ex)
            {
                // user32.dll の無い環境では何もしない
                Logger.Info(ex.Message);
            }
        }

        [DllImport("user32.dll", EntryPoint = "DisableProcessWindowsGhosting")]
        private static extern void DisableProcessWindowsGhostingNative();

        /// <summary>
        /// 溜まっているウィンドウメッセージ（入力・描画）を処理して空にする
        /// </summary>
        public static void ClearWinMsg()
        {
            // DoEvents processes the queued messages, user input included, so event handlers can
            // run re-entrantly during this call.
            Application.DoEvents();
        }
    }
}
