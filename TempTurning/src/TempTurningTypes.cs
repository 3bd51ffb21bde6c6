/*
 * Enumerations and small records of the temperature tuning dialog: the row model of both grids (GRID_DATA),
 * the trace, column and size records of the CSV and resize code, the module's alarm types and its
 * I/O signal offsets (X 0x00-0x0F, Y 0x10-0x1F from the start I/O).
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning.DevCom;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning.DevCom
{
    /// <summary>共通フラグ（CH毎 / 全CH共通）</summary>
    public enum COMMON_FLAG
    {
        /// <summary>
        /// Both members live in a separate DevCom namespace from the rest of these types, which
        /// reach them through the using directive above.
        /// </summary>
        COMMFLG_CH,
        COMMFLG_COMMON
    }
}

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    /// <summary>工業単位（INPUTRANGE: CHの入力レンジに従う）</summary>
    public enum ENUM_ENG_UNIT
    {
        ENG_UNIT_NONE,
        ENG_UNIT_PERCENT,
        ENG_UNIT_TEMP_C,
        ENG_UNIT_TEMP_F,
        ENG_UNIT_SECOND,
        ENG_UNIT_MINUTES,
        ENG_UNIT_TIMES,
        ENG_UNIT_DIMENSIONLESS_UNIT,
        ENG_UNIT_INPUTRANGE
    }

    /// <summary>最小分解能（値 = 小数点以下桁数、INPUTRANGE: CHの入力レンジに従う）</summary>
    public enum ENUM_MIN_INC
    {
        MIN_INC_ZERO = 0,
        MIN_INC_FIRST_PLACE = 1,
        /// <summary>
        /// Takes the implicit value 2, one past FIRST_PLACE, but it is not a count of decimal
        /// places; per the summary, the channel's input range decides those digits.
        /// </summary>
        MIN_INC_INPUTRANGE
    }

    /// <summary>データ型</summary>
    public enum ENUM_PARAM_DATATYPE
    {
        DATATYPE_BIT,
        DATATYPE_WORD_SIGNED,
        DATATYPE_WORD_UNSIGNED,
        DATATYPE_WORD_SEPALATE_BIT,
        DATATYPE_WORD_SELECT_BIT,
        DATATYPE_DWORD_SIGNED,
        DATATYPE_DWORD_UNSIGNED,
        DATATYPE_QWORD_SIGNED,
        DATATYPE_QWORD_UNSIGNED
    }

    /// <summary>タイマー種別</summary>
    public enum ENUM_ID_TIMER_KIND
    {
        ID_TIMER_MONITOR,
        ID_TIMER_PROT_USER,
        ID_TIMER_PROT_AUTO,
        ID_TIMER_ALL
    }

    /// <summary>プロット方法</summary>
    public enum ENUM_PROT_WAY
    {
        PROT_WAY_NORMAL,
        PROT_WAY_ALARM,
        PROT_WAY_ALARM_DEADZONE,
        PROT_WAY_ADJUST_SENSITIVITY,
        PROT_WAY_ROOP_DISCONNECT_DEAD_BAND,
        PROT_WAY_NOISE_JUDGE_POSITION,
        PROT_WAY_TIMER,
        PROT_WAY_EMPTY
    }

    /// <summary>表示チャート（BUFFERMEMORY: バッファメモリチャート、IOSIGNAL: I/O信号チャート）</summary>
    public enum ENUM_CHART_TYPE
    {
        BUFFERMEMORY,
        IOSIGNAL
    }

    /// <summary>アクセス（R: 読出しのみ）</summary>
    public enum ENUM_ACCESS_LEVEL
    {
        ACCESS_R,
        ACCESS_RW
    }

    /// <summary>センサ補正ダイアログの結果（例外時の1はキャンセル扱い）</summary>
    public enum SENSORCOMP_DIALOG_RESULT
    {
        /// <summary>
        /// Explicit values fix the numbering at 0 fail, 1 cancel and 2 success, so an integer
        /// result converts straight to a member by cast.
        /// </summary>
        SENSORCOMP_DIALOG_RESULT_FAIL = 0,
        SENSORCOMP_DIALOG_RESULT_CANCELL = 1,
        SENSORCOMP_DIALOG_RESULT_SUCCESS = 2
    }

    /// <summary>入出力信号（値 = 先頭I/Oからのオフセット、Y は 0x10 から）</summary>
    public enum OPERATION_TYPE : uint
    {
        /// <summary>
        /// The offset is below 0x10, so UnitDB.GetDeviceAddr makes it an X input at start I/O + 2;
        /// with start I/O 0x20 this gives "X22".
        /// </summary>
        ERROR_FLAG = 0x02,
        /// <summary>
        /// The offset is 0x10 or more, so UnitDB.GetDeviceAddr makes it a Y output at start I/O +
        /// 0x12 - 0x10; with start I/O 0x20 this gives "Y22".
        /// </summary>
        ERROR_RESET_COMMAND = 0x12
    }

    /// <summary>
    /// OFF is 0 and ON is 1, so a member casts directly to the bit's state.
    /// </summary>
    public enum ON_OFF : uint
    {
        OFF = 0,
        ON = 1
    }

    /// <summary>警報</summary>
    public class ALARM
    {
        /// <summary>警報モード（アラームモードワードの値）</summary>
        public enum TYPE
        {
            /// <summary>
            /// Numbering starts at 1 and no member has the value 0, so a mode word holding 0 casts
            /// to an unnamed TYPE value.
            /// </summary>
            ABSOLUTE_VALUE_HIGH_LIMIT = 1,
            ABSOLUTE_VALUE_LOW_LIMIT = 2,
            UPPER_DEVIATION = 3,
            LOWER_DEVIATION = 4,
            UPPER_DEVIATION_WITH_HOLD = 5,
            LOWER_DEVIATION_WITH_HOLD = 6,
            ABSOLUTE_VALUE_OPERATION_OUT = 7,
            ABSOLUTE_VALUE_OUTSIDE_OPERATION = 8,
            UPPER_AND_LOWER_DEVIATION = 9,
            RANGE = 10,
            UPPER_AND_LOWER_DEVIATION_WITH_HOLD = 11,
            RANGE_OPERATION_OUT = 12,
            RANGE_UPPER_AND_LOWER_DEVIATION = 13,
            RANGE_WITH_HOLD = 14,
            RANGE_OPERATION_OUT_WITH_HOLD = 15,
            RANGE_UPPER_AND_LOWER_DEVIATION_WITH_HOLD = 16,
            RANGE_INPUTCHANGE_RATE = 17,
            RANGE_UPPER_AND_LOWER_DEVIATION_INPUTCHANGE_RATE = 18,
            UPPER_LIMIT_INPUTCHANGE_RATE = 19,
            LOWER_LIMIT_INPUTCHANGE_RATE = 20,
            RANGE_INPUTCHANGE_RATE_WITH_HOLD = 21,
            UPPER_LIMIT_INPUTCHANGE_RATE_WITH_HOLD = 22,
            LOWER_LIMIT_INPUTCHANGE_RATE_WITH_HOLD = 23,
            RANGE_UPPER_AND_LOWER_DEVIATION_INPUTCHANGE_RATE_WITH_HOLD = 24
        }
    }

    /// <summary>パラメータ1件の定義と値（グリッドの1セル）</summary>
    public struct PARAM_DATA
    {
        public COMMON_FLAG CHCommflg;
        public int Param_Category;
        public string szParamName;
        public ENUM_PARAM_DATATYPE Data_Type;
        public ENUM_CHART_TYPE chart_Type;
        public TempTurningHandller.TEMPTURNING_DEVICE_TYPE DeviceType;
        public ENUM_PROT_WAY ProtWay;
        public bool Dispgraph;
        /// <summary>デバイスの相対アドレス（ビット指定は「ワード.ビット」）</summary>
        public double dAddress;
        public ENUM_ENG_UNIT Data_EngUnit;
        public ENUM_MIN_INC Data_MinInc;
        public ENUM_ACCESS_LEVEL Data_Access;
        public Dictionary<int, string> Dictionary_ComboVal;
        public Color monitorColor;
        /// <summary>
        /// Together with iColIndex, this places the parameter's cell in its grid.
        /// </summary>
        public int iRowIndex;
        public int iColIndex;
        /// <summary>
        /// Held as object so one field can hold a value of any Data_Type.
        /// </summary>
        public object ParamValue;
    }

    /// <summary>グリッドデータ（iCH: 1始まりのCH番号）</summary>
    public class GRID_DATA
    {
        /// <summary>
        /// UnitDB.GetAddress takes a 0-based channel, so CH1, stored here as 1, must be passed to
        /// it as index 0.
        /// </summary>
        public int iCH;
        public PARAM_DATA ParamData;
    }

    /// <summary>トレース基本情報の1行</summary>
    public struct ST_TRACE_INFO
    {
        public string ParamName;
        public List<double> Values;

        /// <summary>
        /// The caller's list itself is stored, not a copy, so later changes to that list also show
        /// in this trace row.
        /// </summary>
        public ST_TRACE_INFO(string paramName, List<double> values)
        {
            ParamName = paramName;
            Values = values;
        }
    }

    /// <summary>トレース基本情報</summary>
    public struct ST_BASIC_INFO
    {
        public string UnitName;
        public List<ST_TRACE_INFO> traceInfoList;
    }

    /// <summary>リサイズ前のグリッド列幅とパネルサイズ</summary>
    public struct ST_GRIDSIZE_INFO
    {
        public List<int> colWidth;
        public Size panelSize;

        /// <summary>
        /// Captures the layout as it is when called. Every entry of grid.Cols is read, fixed
        /// columns included, so list index i holds the width of grid.Cols[i]. Size is a value type,
        /// so panelSize keeps the old size after the panel is resized.
        /// </summary>
        public ST_GRIDSIZE_INFO(SplitterPanel panel, C1FlexGrid grid)
        {
            colWidth = new List<int>();
            for (int i = 0; i < grid.Cols.Count; i++)
            {
                colWidth.Add(grid.Cols[i].Width);
            }
            panelSize = panel.Size;
        }
    }

    /// <summary>CSVの列情報</summary>
    public class ST_COLUMN_INFO
    {
        public int iCH;
        public string ParamName;
        public int category;
        public ENUM_CHART_TYPE chartType;
        public bool bAppendInfo;
        public int iColorArgb;
        public bool bVisible;

        /// <summary>
        /// iColorArgb and bVisible are not set here and start as 0 and false; the caller must set
        /// them.
        /// </summary>
        public ST_COLUMN_INFO(int ch, string paramName, int category, ENUM_CHART_TYPE chartType, bool appendInfo)
        {
            iCH = ch;
            ParamName = paramName;
            this.category = category;
            this.chartType = chartType;
            bAppendInfo = appendInfo;
        }
    }

    /// <summary>CSVのデータ行</summary>
    public class CsvData
    {
        public System.DateTime TraceDateTime;
    }
}
