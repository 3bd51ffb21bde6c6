/*
 * Holds the tool's shared constants and lookup tables: project-file and config strings, default
 * unit names, counter tables, watch-window labels, small enums with fixed numbers, and a table
 * that maps control class names to a VerifyKind. Most arrays are parallel tables read by position,
 * so each one's order must follow the enum or number it is indexed by. CounterNames is built from
 * CounterBaseAddress, so it has one entry per base address: eight, from 0x2400 to 0x4000 in steps
 * of 0x400, formatted with Properties.Resources.Counter_Format for indices 0 to 7. In
 * CounterKindCounterNum the two 16-bit kinds give 2 counter-timers and the two 32-bit kinds give
 * 1.
 */
using System;
using System.Drawing;
using System.Linq;

namespace FlexUnitTool
{
    /// <summary>
    /// 定数・テーブル
    /// </summary>
    public static class ConstClass
    {
        /// <summary>アプリケーション名（メッセージボックスのタイトル）</summary>
        public const string APPLICATION_NAME = "FlexUnitTool";

        /// <summary>プロジェクトファイルの拡張子</summary>
        public const string SAVE_PROJECT_FILE_EXTENSION = ".fxu";
        /// <summary>プロジェクトファイルのダイアログ用フィルタ</summary>
        public const string PROJECT_FILE_EXTENSION = "Project File (*.fxu)|*.fxu";

        /// <summary>メーカー作成ライブラリモードのapp.configキー</summary>
        public const string MAKER_LIB_CREATE_MODE = "MakerLibCreateMode";
        /// <summary>app.configの有効値</summary>
        public const string VALUE_ON = "ON";

        /// <summary>
        /// ユニットのデフォルト名（UnitsKindの値で引く）
        /// </summary>
        public static readonly string[] UnitsDefaultName =
        {
            "",                     // None
            "IN",                   // IN              "IN 0"
            "SYNC",                 // SYNC
            "Y ",                   // Y               "Y 0"
            "OUTPUT",               // OUTPUT
            "OUTPUT_DIF",           // OUTPUT_DIF
            "SSI",                  // SSI             "SSI0"
            "Parallel",             // Parallel
            "Counter",              // Counter         "Counter0"
            "Logic",                // Logic_Operation "Logic_0"
            "OUT",                  // OUT             "OUT 0"
            "OUT {0}_DIF",          // OUT_DIF         "OUT 0_DIF"
            "SI",                   // SI              "SI 0"
            "LED",                  // LED
            "Virtual",              // Virtual
            "",                     // UnitsMaxCount
            "CounterDetail",        // CounterDetailUnit
            "DataFrameSetting",     // DataFrameSetting
            "UserAddressSetting",   // UserAddressSetting
        };

        /// <summary>
        /// UnitsDefaultName / ユニットサイズ表の添え字（UnitsKindと同じ値）
        /// </summary>
        public enum UnitsType : int
        {
            /// <summary>
            /// Each member copies its UnitsKind value, so casting a UnitsType to int gives the same
            /// slot in UnitsDefaultName as the matching UnitsKind. Slot 0 is the None entry. Of
            /// those names only the OUT_DIF entry holds a {0} placeholder, so only that one needs
            /// string.Format to insert the unit number.
            /// </summary>
            INPUT = UnitsKind.IN,
            SYNC = UnitsKind.SYNC,
            ZUNIT = UnitsKind.Y,
            OUTPUT = UnitsKind.OUTPUT,
            SSI = UnitsKind.SSI,
            PARALLEL = UnitsKind.Parallel,
            COUNTER = UnitsKind.Counter,
            LOGICAL_OPERATION = UnitsKind.Logic_Operation,
            OUT_OUTPUT = UnitsKind.OUT,
            OUT_DIF_OUTPUT = UnitsKind.OUT_DIF,
            SI = UnitsKind.SI,
        }

        /// <summary>
        /// カウンタ詳細画面のユニットのデフォルト名（CounterUnitsKindの順、最後に割込み）
        /// </summary>
        public static readonly string[] CounterDetailUnitsDefaultName =
        {
            "Input{0}",             // Counter_Input
            "Latch{0}",             // Counter_Latch
            "OtherCounterEvent{0}", // Counter_OtherCounterEvent
            "InputSignalEvent",     // Counter_InputSignalEvent
            "LatchEvent",           // Counter_LatchEvent
            "CounterTimer{0}",      // Counter_Counter_Timer
            "Compare{0}",           // Counter_Compare
            "PatternGenerator",     // Counter_PatternGenerator
            "CamSwitch",            // Counter_Cam_Switch
            "SetReset{0}",          // Counter_Set_Reset
            "Output",               // Counter_Output
            "Event{0}",             // Counter_Event
            "PGOutput",             // Counter_PGOutput
            "CamOutput",            // Counter_CamOutput
            "Interrupt",            // 割込み
        };

        /// <summary>
        /// 二つの表にまたがるユニットの添え字
        /// </summary>
        public enum UnitKind : int
        {
            /// <summary>
            /// This enum mixes indexes into two different tables. SSI and CounterUnit take
            /// UnitsKind values and so index UnitsDefaultName, while the last member indexes
            /// CounterDetailUnitsDefaultName.
            /// </summary>
            SSI = UnitsKind.SSI,
            CounterUnit = UnitsKind.Counter,
            /// <summary>
            /// 6 is the position of "Compare{0}" in CounterDetailUnitsDefaultName, counting Input
            /// as 0 and CounterTimer as 5. The entry would drift if that array were reordered.
            /// </summary>
            Comparator_Selector_412_16bit = 6,      // CounterDetailUnitsDefaultNameのCompare
        }

        /// <summary>カウンタ・タイマユニットのデフォルト名（CounterKindで引く）</summary>
        public static readonly string[] CounterTimerKindName =
        {
            "CounterTimer16bitSigned{0}",
            "CounterTimer16bitUnsigned{0}",
            "CounterTimer32bitSigned{0}",
            "CounterTimer32bitUnsigned{0}",
        };

        /// <summary>カウンタ種別ごとのカウンタ・タイマ数（CounterKindで引く）</summary>
        public static readonly int[] CounterKindCounterNum = { 2, 2, 1, 1 };

        /// <summary>ユニット選択ツリーのカウンタノード名（CounterKindで引く）</summary>
        public static readonly string[] CounterNodeName =
        {
            Properties.Resources.UnitSelectName_Counter_16_signed,
            Properties.Resources.UnitSelectName_Counter_16_unsigned,
            Properties.Resources.UnitSelectName_Counter_32_signed,
            Properties.Resources.UnitSelectName_Counter_32_unsigned,
        };

        /// <summary>カウンタのレジスタ先頭アドレス（カウンタ番号で引く）</summary>
        public static readonly UInt16[] CounterBaseAddress = { 0x2400, 0x2800, 0x2C00, 0x3000, 0x3400, 0x3800, 0x3C00, 0x4000 };

        /// <summary>カウンタの表示名（ユニットのタイトル名と同じ）</summary>
        public static readonly string[] CounterNames =
            Enumerable.Range(0, CounterBaseAddress.Length).Select(i => string.Format(Properties.Resources.Counter_Format, i)).ToArray();

        /// <summary>監視ウィンドウ名</summary>
        public static readonly string[] WatchWindowNames =
        {
            EnumToString.WatchWindowAreaEnumToString.Watch1,
            EnumToString.WatchWindowAreaEnumToString.Watch2,
            EnumToString.WatchWindowAreaEnumToString.Watch3,
            EnumToString.WatchWindowAreaEnumToString.Watch4,
        };

        /// <summary>監視ウィンドウの列見出し（WatchColKindの順）</summary>
        public static readonly string[] WatchHeaderNames = { "Name", "Current Value", "Display Format", "Data Type", "Comment" };

        /// <summary>監視ウィンドウの外部入力名</summary>
        public static readonly string[] InNames =
            { "IN 0", "IN 1", "IN 2", "IN 3", "IN 4", "IN 5", "IN 6", "IN 7", "IN 8", "IN 9", "IN A", "IN B" };

        /// <summary>監視ウィンドウの外部出力名</summary>
        public static readonly string[] OutNames =
            { "OUT 0", "OUT 1", "OUT 2", "OUT 3", "OUT 4", "OUT 5", "OUT 6", "OUT 7" };

        /// <summary>監視ウィンドウの外部差動出力名</summary>
        public static readonly string[] OutDifNames =
            { "OUT 0_DIF", "OUT 1_DIF", "OUT 2_DIF", "OUT 3_DIF", "OUT 4_DIF", "OUT 5_DIF" };

        /// <summary>監視ウィンドウのカウンタ・タイマ名</summary>
        public static readonly string[] CounterTimerNames = { "Counter Timer 0", "Counter Timer 1" };

        /// <summary>iQ-R用の色</summary>
        public static class ColorTypeR
        {
            /// <summary>
            /// Background colour for the iQ-R style, (240, 240, 240) in RGB.
            /// </summary>
            public static readonly Color TOOL_BACKGROUND = Color.FromArgb(240, 240, 240);
        }

        /// <summary>シーケンスロギングの動作状態</summary>
        public enum SeqLogMonitorRunStatus : uint
        {
            /// <summary>
            /// The values are set explicitly on a uint base, so each state's number stays fixed if
            /// members are added or reordered.
            /// </summary>
            eSTOP = 0,
            eRUN = 1,
            ePOUSE = 2,
        }

        /// <summary>コメントの状態</summary>
        public enum CommentState : int
        {
            /// <summary>
            /// INPUT takes the next number, 1.
            /// </summary>
            NORMAL = 0,
            INPUT,
        }

        /// <summary>ユニットバージョンチェック結果</summary>
        public static class UNITVERRESULT
        {
            /// <summary>
            /// Aliases VersionCheckResult.SUCCESS, so testing a check result against
            /// Supported_UnitVer is the same as testing it against SUCCESS.
            /// </summary>
            public const VersionCheckResult Supported_UnitVer = VersionCheckResult.SUCCESS;
        }

        /// <summary>出力の遅延時間単位（コンボボックスの選択番号）</summary>
        public enum OutputDelayUnit : short
        {
            /// <summary>
            /// The numbers are combo box selection indexes: 0 is microseconds, 1 milliseconds, 2
            /// sync. Reordering the combo items without changing these values would mismatch them.
            /// </summary>
            MicroSecond = 0,
            MilliSecond,
            Sync,
        }

        /// <summary>ベリファイ種別</summary>
        public enum VerifyKind : int
        {
            /// <summary>
            /// Starts at 0 and numbers each following member one higher, ending with HIDDEN at 7.
            /// </summary>
            NORMAL = 0,
            UNIT,
            UNITDETAIL,
            CONNECTOR,
            CONNECTLINE,
            DETECTORSELECT,
            CONTEXT,
            HIDDEN,
        }

        /// <summary>ベリファイ対象クラスの情報</summary>
        public class CheckClassInfo
        {
            /// <summary>
            /// Both properties have private setters, so an entry cannot change after it is
            /// constructed.
            /// </summary>
            public string ClassName { get; private set; }
            public VerifyKind UnitType { get; private set; }

            /// <summary>
            /// In CheckClassInfoTable, names that begin with another entry's name come before it:
            /// InputSignalEvent before Input, LatchEvent and LatchCheckBox before Latch. That table
            /// also holds both "Checkbox" and "CheckBox", which differ only in case.
            /// </summary>
            public CheckClassInfo(string className, VerifyKind unitType)
            {
                ClassName = className;
                UnitType = unitType;
            }
        }

        /// <summary>
        /// ベリファイ対象クラス表（クラス名の前方一致で先に見つかったもの）
        /// </summary>
        public static readonly CheckClassInfo[] CheckClassInfoTable =
        {
            new CheckClassInfo("CounterDetailUC", VerifyKind.UNITDETAIL),
            new CheckClassInfo("ConnectorUC", VerifyKind.CONNECTOR),
            new CheckClassInfo("CustomButton", VerifyKind.DETECTORSELECT),
            new CheckClassInfo("CommentPartsUC", VerifyKind.CONTEXT),
            new CheckClassInfo("InUnit", VerifyKind.UNIT),
            new CheckClassInfo("SyncUnit", VerifyKind.UNIT),
            new CheckClassInfo("YUnit", VerifyKind.UNIT),
            new CheckClassInfo("OutputOnlyInUnit", VerifyKind.UNIT),
            new CheckClassInfo("OutUnit", VerifyKind.UNIT),
            new CheckClassInfo("SIUnit", VerifyKind.UNIT),
            new CheckClassInfo("SSIUnit", VerifyKind.UNIT),
            new CheckClassInfo("ParallelUnit", VerifyKind.UNIT),
            new CheckClassInfo("CounterUnit", VerifyKind.UNIT),
            new CheckClassInfo("LogicOperationUnit", VerifyKind.UNIT),
            new CheckClassInfo("DataFrameSetting", VerifyKind.UNIT),
            new CheckClassInfo("UserAddressSetting", VerifyKind.UNIT),
            new CheckClassInfo("InputSignalEvent", VerifyKind.UNIT),
            new CheckClassInfo("Input", VerifyKind.UNIT),
            new CheckClassInfo("LatchEvent", VerifyKind.UNIT),
            new CheckClassInfo("LatchCheckBox", VerifyKind.UNIT),
            new CheckClassInfo("Latch", VerifyKind.UNIT),
            new CheckClassInfo("Checkbox", VerifyKind.UNIT),
            new CheckClassInfo("OtherCounterEvent", VerifyKind.UNIT),
            new CheckClassInfo("CounterTimer", VerifyKind.UNIT),
            new CheckClassInfo("Compare2", VerifyKind.UNIT),
            new CheckClassInfo("PatternGenerator", VerifyKind.UNIT),
            new CheckClassInfo("CamSwitch", VerifyKind.UNIT),
            new CheckClassInfo("SetReset", VerifyKind.UNIT),
            new CheckClassInfo("PGOutput", VerifyKind.UNIT),
            new CheckClassInfo("CamOutput", VerifyKind.UNIT),
            new CheckClassInfo("Output", VerifyKind.UNIT),
            new CheckClassInfo("Event", VerifyKind.UNIT),
            new CheckClassInfo("Interrupt", VerifyKind.UNIT),
            new CheckClassInfo("CustumTextBox", VerifyKind.NORMAL),
            new CheckClassInfo("CustumComboBox", VerifyKind.NORMAL),
            new CheckClassInfo("TextBox", VerifyKind.NORMAL),
            new CheckClassInfo("ComboBox", VerifyKind.NORMAL),
            new CheckClassInfo("CheckBox", VerifyKind.NORMAL),
            new CheckClassInfo("RadioButton", VerifyKind.NORMAL),
            new CheckClassInfo("NumericUpDown", VerifyKind.NORMAL),
        };
    }
}
