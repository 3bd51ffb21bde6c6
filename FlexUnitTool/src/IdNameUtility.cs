/*
 * Builds the id names that identify units in watch windows and creates watch item data from a
 * unit. CreateFullPath joins a block name and a terminal name with a backslash and writes the
 * unit's MyAD in upper-case hexadecimal; counters get a bare counter name instead.
 * CreateWatchItemData builds on that path and returns null for any unit it cannot name.
 */
using System;

namespace FlexUnitTool
{
    /// <summary>
    /// ID名に関するユーティリティクラス
    /// </summary>
    public static class IdNameUtility
    {
        /// <summary>
        /// ID名の区切り文字を示す定数です。
        /// </summary>
        public const Char IdNameSeperator = '\\';

        /// <summary>
        /// 入力ブロック名を示す定数です。
        /// </summary>
        public const string InBlock = "External Input Block Output Terminal";

        /// <summary>
        /// 出力ブロック名を示す定数です。
        /// </summary>
        public const string OutBlock = "External Output Block(DC Output) Input Terminal";

        /// <summary>
        /// 差動出力ブロック名を示す定数です。
        /// </summary>
        public const string OutDiffBlock = "External Output Block(Differential Output) Input Terminal";

        /// <summary>
        /// 外部入力信号名のフォーマットを示す定数です。
        /// </summary>
        public const string InTerminalFormat = "IN {0:X}";

        /// <summary>
        /// 外部出力信号名のフォーマットを示す定数です。
        /// </summary>
        public const string OutTerminalFormat = "OUT {0:X}";

        /// <summary>
        /// 外部差動出力信号名のフォーマットを示す定数です。
        /// </summary>
        public const string OUtDiffTerminalFormat = "OUT {0:X}_DIF";

        /// <summary>
        /// カウンタ名のフォーマットを示す定数です。
        /// </summary>
        public const string CounterFormat = "Counter_{0:X}";

        /// <summary>
        /// カウンタ出力信号名を示す定数です。
        /// </summary>
        public const string CounterOutput = "Output0";

        /// <summary>
        /// カウンタタイマ名のフォーマットを示す定数です。
        /// </summary>
        public const string CounterTimerFormat = "Counter_Timer_{0:X}";

        /// <summary>
        /// Runステータス名を示す定数です。
        /// </summary>
        public const string Run = "RUN";

        /// <summary>
        /// Stopステータス名を示す定数です。
        /// </summary>
        public const string Stop = "STOP";

        /// <summary>
        /// カウントアップ信号名を示す定数です。
        /// </summary>
        public const string Up = "UP";

        /// <summary>
        /// カウントダウン信号名を示す定数です。
        /// </summary>
        public const string Down = "DOWN";

        /// <summary>
        /// プリセット信号名を示す定数です。
        /// </summary>
        public const string Preset = "PRESET";

        /// <summary>
        /// カウント値データ名を示す定数です。
        /// </summary>
        public const string CountValue = "Count Value";

        /// <summary>
        /// Returns null for a null unit and for any kind other than IN, OUT, OUT_DIF and Counter.
        /// </summary>
        public static string CreateFullPath(UnitsBaseUC unit)
        {
            string fullPath = null;

            if (unit == null)
            {
                return null;
            }

            switch (unit.MyKind)
            {
                case UnitsKind.IN:
                    // For example, an IN unit with MyAD 10 gives External Input Block Output
                    // Terminal\IN A.
                    fullPath = IdNameUtility.InBlock + IdNameUtility.IdNameSeperator + String.Format(InTerminalFormat, unit.MyAD);
                    break;
                case UnitsKind.OUT:
                    fullPath = IdNameUtility.OutBlock + IdNameUtility.IdNameSeperator + String.Format(OutTerminalFormat, unit.MyAD);
                    break;
                case UnitsKind.OUT_DIF:
                    fullPath = IdNameUtility.OutDiffBlock + IdNameUtility.IdNameSeperator + String.Format(OUtDiffTerminalFormat, unit.MyAD);
                    break;
                case UnitsKind.Counter:
                    // Counters have no block prefix or separator: MyAD 10 gives Counter_A.
                    fullPath = string.Format(IdNameUtility.CounterFormat, unit.MyAD);
                    break;
                default:
                    fullPath = null;
                    break;
            }

            return fullPath;
        }

        public static AddableWatchItemData CreateWatchItemData(UnitsBaseUC unit, string watchWindowName = null)
        {
            AddableWatchItemData data = null;

            if (unit == null)
            {
                return null;
            }

            // The full path is used as the id name unchanged; a null path means an unsupported
            // kind and ends the call with null.
            string fullPath = CreateFullPath(unit);

            if (fullPath == null)
            {
                return null;
            }

            string idName = fullPath;

            // Counter units get counter-specific data carrying their counter kind and MyAD, and
            // every other unit gets the plain item; watchWindowName may stay null.
            CounterUnit counterUnit = unit as CounterUnit;
            if (counterUnit != null)
            {
                data = new AddableCounterKindData(watchWindowName, idName, counterUnit.MyCounterKind, counterUnit.MyAD);
            }
            else
            {
                data = new AddableWatchItemData(watchWindowName, idName);
            }

            return data;
        }
    }
}
