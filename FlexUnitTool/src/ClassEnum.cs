/*
 * Declares the shared value types and enumerations: register and counter area values, unit and
 * data kinds, file-format versions, user-address items, print, transfer and watch options, block
 * counts, and small fixed-layout structs. The file holds only declarations and no executable
 * logic, so editing a number changes every use of that name at once. Several enums give two names
 * to one value, such as VersionCheckResult, UserAddressItem, TextBoxType and UserAddressSetKind.
 * For these, comparing against either name gives the same result, and converting the value back to
 * text yields only one of the names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;

namespace FlexUnitTool
{
    /// <summary>
    /// Pack = 2 caps field alignment at two bytes. The list field is a reference, so copying a
    /// WindowInfo makes both copies share one list.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct WindowInfo
    {
        public UInt16 numWin;
        public List<WindowInfoData> winInfoDataList;
    }

    /// <summary>
    /// Eight UInt16 fields in declared order make sixteen bytes under the default sequential layout
    /// for structs, with reserve in the last slot.
    /// </summary>
    public struct WindowInfoData
    {
        public UInt16 kind;
        public UInt16 visible;
        public UInt16 floating;
        public UInt16 height;
        public UInt16 width;
        public UInt16 top;
        public UInt16 left;
        public UInt16 reserve;
    }

    /// <summary>
    /// Values rise strictly from ResetControl to LogicCalc, so ordering comparisons between members
    /// follow declaration order.
    /// </summary>
    public enum RegisterAreaKind : int
    {
        ResetControl = 0x00,
        ClockControl = 0x80,
        Interrupt = 0x116,
        ClocklossControl = 0x200,
        LedControl = 0x300,
        CommonIoIf = 0x400,
        LoggerFunc = 0x500,
        PatterGenerator = 0x600,
        TimingGenerate = 0x700,
        
	    IoControl = 0x1000, 
	
	    MultiCounterInSelect = 0x1400,
	    OutSelect = 0x1800,
	    OutControl = 0x1C00,
	    OutDIFControl = 0x1C80,
	    MultiCounterCommon = 0x2000,
	    /// <summary>
	    /// The fifteen counter blocks step by 0x400: MultiCounter_n equals 0x2400 + n × 0x400. For
	    /// example, n = 3 gives 0x3000 and n = 14 gives 0x5C00.
	    /// </summary>
	    MultiCounter_00 = 0x2400,
	    MultiCounter_01 = 0x2800,
	    MultiCounter_02 = 0x2C00,
	    MultiCounter_03 = 0x3000,
	    MultiCounter_04 = 0x3400,
	    MultiCounter_05 = 0x3800,
	    MultiCounter_06 = 0x3C00,
	    MultiCounter_07 = 0x4000,
	    MultiCounter_08 = 0x4400,
	    MultiCounter_09 = 0x4800,
	    MultiCounter_10 = 0x4C00,
	    MultiCounter_11 = 0x5000,
	    MultiCounter_12 = 0x5400,
	    MultiCounter_13 = 0x5800,
	    MultiCounter_14 = 0x5c00,

	    AbsoluteEncoderIf = 0x8000,
	    LogicCalc = 0x9000
    }

    /// <summary>
    /// Input, Latch and CounterTimer all equal 0, so code cannot tell them apart by value. A switch
    /// with case labels for two of them fails to compile as a duplicate case.
    /// </summary>
    public enum RegisterCounterAreaKind : int
    {
        Input = 0X00,
        Latch = 0X00,
        OtherCounterEvent = 0X68,
        InputSignalEvent = 0x02,
        LatchEvent = 0x08,

        CounterTimer = 0x0000,
        Compare = 0x46,
        CamSwitch = 40960,    //0xA000
        /// <summary>
        /// SetReset is written in decimal. 78 is 0x4E, which falls between Compare at 0x46 and
        /// Event at 0x54.
        /// </summary>
        SetReset = 78,
               
        /// <summary>
        /// Unlike its neighbours, this value is taken from RegisterAreaKind.PatterGenerator
        /// (0x600), so it follows any edit to that member.
        /// </summary>
        PatternGenerator = (int)RegisterAreaKind.PatterGenerator,
        Output = 0x06,
        Event = 0x54,
        CamOutput = 0x90,
    }

    /// <summary>
    /// None = -1 sorts below every real format, so a test such as value &gt;= Older excludes None.
    /// </summary>
    public enum UnitWriteFormatVersion : int
    {
        None = -1,
        Older = 0,         // 1.30より前の形式
        Current = 1,       // 1.30形式
        IQ_R   = 2,        // IQ-R用
        Other = 3,
    }

    /// <summary>
    /// Column1, Column4 and Column5 all equal 10, so they compare equal, and the value 10 maps back
    /// to only one of these names.
    /// </summary>
    public enum UnitHeightMargin
    {
        Column1 = 10,
        Column2 = 70,
        Column3 = 110,
        Column4 = 10,
        Column5 = 10
    }
    public enum UnitsKind : int
    {
        None = 0,
        IN,
        SYNC,
        Y,
        OUTPUT,
        OUTPUT_DIF,
        SSI,
        Parallel,
        Counter,
        Logic_Operation,
        OUT,
        OUT_DIF,
        SI,
        LED,
        Virtual,
        /// <summary>
        /// UnitsMaxCount is 15, one past Virtual at 14. CounterDetailUnit, DataFrameSetting and
        /// UserAddressSetting (16 to 18) lie above it, so a loop bounded by UnitsMaxCount never
        /// reaches them.
        /// </summary>
        UnitsMaxCount,
        CounterDetailUnit,
        DataFrameSetting,
        UserAddressSetting,
    }

    /// <summary>
    /// No member has the value 0, so default(ProjectFileReaderVersion) matches neither version.
    /// </summary>
    public enum ProjectFileReaderVersion : int
    {
        Version10 = 0x01,      //Ver1.0
        Version20 = 0x02,       //Ver2.0
    }

    public enum VersionCheckResult : int
    {
        SUCCESS = 0,
        FAILED = 1,
        /// <summary>
        /// OK is an alias of SUCCESS, so both names test as the same value 0.
        /// </summary>
        OK = SUCCESS,
    }

    //レジスタキャッシュのｱﾄﾞﾚｽ定義

    public enum REGPATH : int
    {
        Base = 0,//（ｱﾄﾞﾚｽ64まで）。もともと直接ｱﾄﾞﾚｽ指定しているところは今回はこのBaseにも直さず、直アドレスのままでよい。
        Add64,  //（64以降）。
    }

    /// <summary>
    /// Members run 0 to 5. Y_DeviceCheckDataKind below uses the same order for its first six
    /// values, where Logic_Input and Out_Input are 4 and 5 like Logic and Out, and it adds
    /// OutDif_Input at 6, which has no counterpart here.
    /// </summary>
    public enum Y_DeviceDataKind : int
    {
        Input0 = 0,
        Input1,
        Latch0,
        Latch1,
        Logic,
        Out,

    }
    /// <summary>
    /// Counting both ends, 0x0010 to 0x001F spans sixteen values.
    /// </summary>
    public enum Y_AddressRange : ushort
    {
        LowerLimit = 0x0010,
        UpperLimit = 0x001f,
    }

    public enum Y_DeviceCheckDataKind : int
    {
        Counter_Input0 = 0,
        Counter_Input1,
        Counter_Latch0,
        Counter_Latch1,
        Logic_Input,
        Out_Input,
        OutDif_Input,
    }

    public enum WatchErrorKind : int
    {
        None = 0,
        NoCounterOnFPGA,
        CounterKindMismatch,
    }
    public enum WatchState : int
    {
        WatchStop = 0,
        WatchStart
    };

    public enum WatchColKind : int
    {
        Name = 0,
        CurrentValue,
        DisplayType,
        DataType,
        Comment,
    };


    /// <summary>
    /// 設定対象ビット(比較モードのレジスタで更新するビット)
    /// </summary>
    public enum EnabledState : ushort
    {
        /// <summary>
        /// 0x0007 covers bits 0 to 2, so AND-ing a register value with it keeps only those three
        /// bits. For example, 0x00FD &amp; 0x0007 gives 0x0005.
        /// </summary>
        Targetting = 0x0007,
    }

    #region ValueTypeUnion
    /// <summary>
    /// All four fields start at offset 0, so the struct is four bytes and each field reinterprets
    /// the same storage. Setting si16 = -1 makes ui16 read 0xFFFF, while the upper two bytes of
    /// ui32 keep their previous contents.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct ValueTypeUnion {
        [FieldOffset(0)]
        public Int16 si16;
        [FieldOffset(0)]
        public UInt16 ui16;
        [FieldOffset(0)]
        public Int32 si32;
        [FieldOffset(0)]
        public UInt32 ui32;
    };
    #endregion

    public enum UnitAvoidanceResult : int {
        None = 0,
        Success,
        Incompatible,
    }
    public enum UnitSupportVal : int { NotSupport = 0, Support, };
    public enum UnitsDataKind : UInt16
    {
        FPGA = 0,
        Y_SIGNAL,
        INTERRUPT,
    };

    public enum UserAddressBlockKind : int
    {
        FLAG,
        BIT16,
        BIT32,
        MAX,
    }

    public enum UserAddressHiLowKind : int
    {
        HiSpeed,
        LowSpeed,
    }

    /// <summary>
    /// PrtKindNone is -1 and PrtAllCircuit starts at 1, leaving 0 unnamed. The real kinds run 1 to
    /// 7 (PrtAllCircuit to PrtLatchEvent32), and PrtKindMax is 8.
    /// </summary>
    public enum PrintKind : int
    {
        PrtKindNone = -1,
        PrtAllCircuit = 1,
        PrtSsiEncoder,
        PrtOutUserAddSet,
        PrtCounterBlock,
        PrtInputSignalEvent,
        PrtLatchEvent16,
        PrtLatchEvent32,
        PrtKindMax
    };

    /// <summary>
    /// FPGA, USER_ADRS, Y_INFO, INTERRUPT and EX_INFO supply the SizeConst element counts of the
    /// arrays in PrjFileStruct, so editing them changes that marshaled layout.
    /// </summary>
    public enum PrjBlockSize
    {
        FPGA            = 44544,
        USER_ADRS       = 100,
        Y_INFO          = 16,
        INTERRUPT       = 14,
        EX_INFO         = 25,
        WIRING_ASIST    = 0,
        /// <summary>
        /// SsiEncoderInfo and SsiEncoderInfoStruct use their own literal 2 and 13 rather than these
        /// members, so editing SSI_INFO or SSI_FILLER_SIZE alone does not change those layouts.
        /// </summary>
        SSI_INFO        = 2,
        SSI_FILLER_SIZE = 13,
        COMPARE_INFO    = 16
    };

    public enum SecurityEnableValue : byte
    {
        None = 0,
        Disable = 48,
        Enable = 49,
    }

    /// <summary>
    /// The backing type is Int16, matching PrjUserAddress.itemKind, so casting between them loses
    /// nothing, and NoneItem stays -1.
    /// </summary>
    public enum UserAddressItem : Int16
    {
        NoneItem = -1,                                          //  アドレスなし

        //------- カウンタ　余寄生 -------//
        CT_CountEneble      = 0,                                //カウンタイネーブル
        CT_UpperLimit,			                            //加算カウンタ上限値
        CT_LowerLimit,			                            //加算カウンタ下限値
        CT_AddValue,			                            //加算カウンタ加算値

        CT_RUN_STOP,                                            //カウンタ　groping出力のRUN/STOP

        /// <summary>
        /// The explicit 5 here and 7 at CT_Latch agree with the automatic count. If a member is
        /// inserted above either of them, the earlier names shift while these keep their value, and
        /// two names collide.
        /// </summary>
        CT_PRESET       = 5,                                    //カウンタプリセット
        CT_PresetValue,			                            //　               値

        CT_Latch        = 7,                                    //カウンタラッチ
        CT_CountValue,   	                                    //　      カウント値
        CT_LatchValue,		                                    //　      ラッチ値

        CT_Overflow,			                                //オーバーフロー
        CT_Underflow,		                                    //アンダーフロー

        CS_Step_No0,                                            //カムスイッチステップ番号ビット数。ステップ番号0～15。Signedも含めて、0が最も下位のビット。
        CS_Step_No1,
        CS_Step_No2,
        CS_Step_No3,
        CS_Step_No4,
        CS_Step_No5,
        CS_Step_No6,
        CS_Step_No7,
        CS_Step_No8,
        CS_Step_No9,
        CS_Step_No10,
        CS_Step_No11,
        CS_Step_No12,
        CS_Step_No13,
        CS_Step_No14,
        CS_Step_No15,                                           //カムスイッチステップ番号ビット数。ステップ番号0～15。Signedも含めて、0が最も下位のビット。
        /// <summary>
        /// Numbering continues from CS_Step_No15 (27): Cmp_CompareValueA is 28, Cmp_CompareValueB
        /// is 29, and the OU_ members are 30 to 32.
        /// </summary>
        Cmp_CompareValueA,                                      //比較回路値A
        Cmp_CompareValueB,                                      //比較回路値B

        //------- 出力 -------//
        OU_EnableForcedOutput,                                  //強制出力　有効
        OU_ForcedOutput,                                        //強制出力　出力値
        OU_ExternalTerminalMonitor,			                    //外部端子監査　
        /// <summary>
        /// These aliases are explicit, so they do not advance the automatic numbering. Each one
        /// compares equal to the item it names.
        /// </summary>
        EnableForcedOutput = OU_EnableForcedOutput,          // ユーザーアドレス設定での名前
        ForcedOutput = OU_ForcedOutput,
        ExternalTerminalMonitor = OU_ExternalTerminalMonitor,
        A_value = Cmp_CompareValueA,                         // 比較回路での名前
        B_value = Cmp_CompareValueB,
        PRESET_1 = CT_PRESET,                                // SSIでの名前
        PRESET_VALE_1 = CT_PresetValue,
    };

    public enum UserAddressDataItem : int
    {
        //カウンタ利用　独自
        EnableForcedOutput = 0,
        ForcedOutput = 1,
        Externalterminalmonitor = 2
    }

    public enum TextBoxType : int
    {
        Normal      = 0,
        UserAddress = 1,
        ReadOnly    = 2,
        NormalTextBox = Normal,
    }


    public enum UserAddressSetKind : Int16
    {
        MONITOR,
        CONTROL,
        AddUserAddress,
        ReadState,
        Setting,
        Addr,
        USER_VALUE,
        /// <summary>
        /// ForAllCircuitSelected equals ReadState (3) and ForCommon equals Setting (4), so each
        /// pair is one value.
        /// </summary>
        ForAllCircuitSelected = ReadState,                   // 全回路図から読み込む時の名前
        ForCommon = Setting,
    };

   /// <summary>
   /// Modes run consecutively from 0x00 to 0x08.
   /// </summary>
   public enum TransMode : int
    {
        ModeNone = 0x00,
        UnitWriteFPGA = 0x01,
        UnitWriteFlash_FPGA = 0x02,
        UnitRead = 0x03,
        UnitVerify = 0x04,
        
        SimSetting = 0x05,//A
        SimRun = 0x06,    //R
        SimDataGet = 0x07,//G
        
        ProjectVerify = 0x08, //V
    }

    //CounterDetailDlg
    public enum SAMPLING_COUNTER_ENABLE_VAL : int
    {
        /// <summary>
        /// Values 0 to 4 run in the declared order: no counter, then unsigned and signed 16-bit,
        /// then unsigned and signed 32-bit.
        /// </summary>
        NONE_COUNTER = 0x00,
        UNSIGNED_16BIT = 0x01,
        SIGNED_16BIT = 0x02,
        UNSIGNED_32BIT = 0x03,
        SIGNED_32BIT = 0x04,
    }

    public enum VERIFY_KIND : int
    {
        ALL             = 0x00,
        UNIT_VERIFY     = 0x01,
        PROJECT_VERIFY  = 0x02,
    }

    public enum WatchWindowContextMenu
    {
        Regist = 0,
        Delete,
        WatchStart,
        WatchStop,
    };

    public enum WireDirection : int
    {
        Left2Right = 0,
        Right2Left,
        Left2Right_Top2Bottom,
        Left2Right_Bottom2Top,
        Right2Left_Top2Bottom,
        Right2Left_Bottom2Top,
    };
}
