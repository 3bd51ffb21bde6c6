/*
 * Gathers stateless static helpers used across the tool, ranging from window messaging and value
 * clamping to type-name trimming and restarting log files. The helpers can be called in any order.
 * LogFileRolling works on the log4net repository of the executing assembly, so it only affects
 * appenders that repository already holds.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

using log4net;
using log4net.Appender;

namespace FlexUnitTool
{
    /// <summary>
    /// 共通処理
    /// </summary>
    public static partial class CommonClass
    {
        /// <summary>
        /// SendMessage from user32 is declared with pointer-sized wParam and lParam so the same
        /// declaration fits 32- and 64-bit processes; the public wrapper below takes plain ints.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageW32(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// ウィンドウメッセージ送信
        /// </summary>
        public static void SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            // The window procedure's return value is discarded. Each int is converted to IntPtr,
            // which sign-extends negative values on 64-bit.
            SendMessageW32(hWnd, msg, (IntPtr)wParam, (IntPtr)lParam);
        }

        /// <summary>
        /// 値を上下限内に丸める
        /// </summary>
        /// <param name="max">上限値</param>
        /// <param name="min">下限値</param>
        /// <param name="value">値</param>
        /// <returns>丸めた値</returns>
        public static float RoundValue(float max, float min, float value)
        {
            // The out-of-range flag is thrown away; callers that need it use the overload with
            // ref.
            bool overFlg = false;
            return RoundValue(max, min, value, ref overFlg);
        }

        /// <summary>
        /// 値を上下限内に丸める
        /// </summary>
        /// <param name="max">上限値</param>
        /// <param name="min">下限値</param>
        /// <param name="value">値</param>
        /// <param name="overFlg">範囲外だった場合にtrue</param>
        /// <returns>丸めた値</returns>
        public static float RoundValue(float max, float min, float value, ref bool overFlg)
        {
            // The flag is reset first, so a true left over from an earlier call cannot leak into
            // an in-range result.
            overFlg = false;
            // Max is tested before min, so with min > max a value above max returns max. Example:
            // max 100, min 0, value 150 gives 100 with overFlg true; -5 gives 0; 42 gives 42 with
            // overFlg false. A NaN value fails both comparisons and comes back unchanged with the
            // flag false.
            if (value > max)
            {
                overFlg = true;
                return max;
            }
            if (value < min)
            {
                overFlg = true;
                return min;
            }
            return value;
        }

        /// <summary>
        /// 型名（名前空間付き）からクラス名を取り出す
        /// </summary>
        /// <param name="typeName">型名</param>
        /// <returns>クラス名</returns>
        public static string GetClassName(string typeName)
        {
            // Null gives an empty string instead of throwing.
            if (typeName == null)
            {
                return "";
            }
            // LastIndexOf returns -1 when there is no dot, so +1 starts Substring at 0 and the
            // whole name comes back. "FlexUnitTool.CommonData" gives "CommonData", and a name
            // ending in a dot gives an empty string.
            return typeName.Substring(typeName.LastIndexOf('.') + 1);
        }

        /// <summary>
        /// ログファイルを起動毎に切り替える（前回のログは世代ファイルへ）
        /// </summary>
        public static void LogFileRolling()
        {
            // Only rolling appenders that are set to append are restarted; any other appender is
            // left as it is.
            foreach (IAppender appender in LogManager.GetRepository(Assembly.GetExecutingAssembly()).GetAppenders())
            {
                RollingFileAppender rolling = appender as RollingFileAppender;
                if (rolling != null && rolling.AppendToFile)
                {
                    // 追記しない設定で開き直すと既存ファイルが世代ファイルへ送られる
                    rolling.AppendToFile = false;
                    // ActivateOptions reopens the file with the current settings. AppendToFile is
                    // then set back to true, so the appender keeps its configured value for any
                    // later ActivateOptions.
                    rolling.ActivateOptions();
                    rolling.AppendToFile = true;
                }
            }
        }
    }
}
