/*
 * Enumerations shared across the tool: counter-detail unit kinds in placement order, diagram and
 * arrangement modes, copy mode, comment placement targets, logic-analyzer and tree selectors, and
 * index enums. Some index enums alias values of other enums, so one table index can be named from
 * more than one place. Underlying types vary (int, short, uint, ushort) to match the width of the
 * fields the values are stored in.
 */
namespace FlexUnitTool
{
    /// <summary>カウンタ詳細図のユニット種別(配置順)</summary>
    public enum CounterUnitsKind : int
    {
        /// <summary>
        /// Later members take consecutive values in declaration order (Latch 1 through CamOutput
        /// 13), so inserting or reordering a member shifts every later value and any index derived
        /// from them.
        /// </summary>
        Counter_Input = 0,              // 入力
        Counter_Latch,                  // 内部取り込み
        Counter_OtherCounterEvent,      // その他カウンタのイベント
        Counter_InputSignalEvent,       // 入力信号イベント
        Counter_LatchEvent,             // 内部取り込みイベント
        Counter_Counter_Timer,          // カウンタ・タイマ
        Counter_Compare,                // 比較
        Counter_PatternGenerator,       // パターンジェネレータ
        Counter_Cam_Switch,             // CAMスイッチ
        Counter_Set_Reset,              // セット・リセット
        Counter_Output,                 // 出力
        Counter_Event,                  // イベント出力
        Counter_PGOutput,               // PG出力
        Counter_CamOutput,              // CAM出力
    }

    /// <summary>図の種類</summary>
    public enum DiagramType : int
    {
        ALL = 0,        // 全体図
        /// <summary>
        /// All is an alias of ALL with the same value 0, so both names compare equal; DETAIL
        /// continues from it and is 1.
        /// </summary>
        All = ALL,
        DETAIL,         // カウンタ詳細図
    }

    /// <summary>ユニット配置の契機</summary>
    public enum DiagramArrangeMode : int
    {
        PROJECT = 0,    // プロジェクトファイル読込
        UNIT,           // ユニット読出し
    }

    /// <summary>コピー種別</summary>
    public enum COPY_MODE : int
    {
        NONE = 0,
        COPY,
        CUT,
    }

    /// <summary>コメントの配置先</summary>
    public enum FormKind : short
    {
        /// <summary>
        /// Short-typed so a value fits CommentInfoData.parentKind without narrowing; CounterBlock0
        /// through CounterBlock7 take 2 through 9.
        /// </summary>
        None = 0,
        AllCircuit,
        CounterBlock0,
        CounterBlock1,
        CounterBlock2,
        CounterBlock3,
        CounterBlock4,
        CounterBlock5,
        CounterBlock6,
        CounterBlock7,
    }

    /// <summary>ConstClass.CounterDetailUnitsDefaultName の添字</summary>
    public enum CDD_UNIT_NAME : int
    {
        /// <summary>
        /// Aliases the counter-detail kind, so this index is 7, the pattern generator's position in
        /// CounterUnitsKind.
        /// </summary>
        PATTERN_GENERATOR = CounterUnitsKind.Counter_PatternGenerator,
    }

    /// <summary>ConstClass.UnitsDefaultName の添字</summary>
    public enum DEFAULT_UNIT_NAME : int
    {
        /// <summary>
        /// Value comes from UnitsKind, so this index follows any renumbering of that enum.
        /// </summary>
        COUNTER_TIMER = UnitsKind.Counter,
    }

    /// <summary>ConstClass.UnitsDefaultName の添字(出力ユニット)</summary>
    public enum UnitIndex : int
    {
        /// <summary>
        /// Both members alias UnitsKind values; OUTTIMER takes the value of OUT_DIF, not OUT plus
        /// one.
        /// </summary>
        OUT = UnitsKind.OUT,
        OUTTIMER = UnitsKind.OUT_DIF,
    }

    /// <summary>ConstClass.CounterTimerKindName の添字</summary>
    public enum UpDownCounterKind : int
    {
        /// <summary>
        /// Takes its value from CounterKind, so it moves with that enum rather than starting at 0.
        /// </summary>
        CounterOut = CounterKind.CounterTimer16bit_signed,
    }

    /// <summary>SSIエンコーダ種別(SsiEncoderInfoStruct.encoderType)</summary>
    public enum SsiEncoderType : int
    {
        SingleTurn = 0,
        MultiTurn,
    }

    /// <summary>ロジックアナライザの起動元</summary>
    public enum LOGIC_ANALYZER_START_ID : uint
    {
        START_ID_CONTEXTMENU_NO = 0,    // メニューから(ユニット指定なし)
        START_ID_CONTEXTMENU_YES,       // ユニットのコンテキストメニューから
    }

    /// <summary>ロジックアナライザのトリガ種別</summary>
    public enum LOGIC_ANALYZER_TRIGA_KIND : ushort
    {
        /// <summary>
        /// ushort matches the UInt16 trigaKind and samplingInterval fields of
        /// LogicAnalyzerDataInfo.
        /// </summary>
        NONE = 0,
    }

    /// <summary>ロジックアナライザのサンプリング間隔</summary>
    public enum LOGIC_ANALYZER_SAMPLING_INTERVAL : ushort
    {
        NONE = 0,
    }

    /// <summary>パーツリストツリーの種類</summary>
    public enum TreeKind : int
    {
        Units = 0,
        UsrLib,
    }

    /// <summary>プロジェクトファイル読込時の読取専用チェック</summary>
    public enum CHECK_READONLY : int
    {
        NONE = 0,
        CHECK,
    }

    /// <summary>GetYData の呼び出し元</summary>
    public enum GetYData_Caller : int
    {
        ProjectWrite = 0,   // プロジェクト保存
        OutputDATFile,      // 書込みデータ出力
    }

    /// <summary>ユニットから読み出したユーザアドレスの設定種別</summary>
    public enum SettingKind : int
    {
        /// <summary>
        /// Starts at 1, so a default (zero) SettingKind matches no member.
        /// </summary>
        AddressSetting = 1,
    }
}
