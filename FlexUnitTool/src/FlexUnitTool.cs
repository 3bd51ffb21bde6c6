/*
 * Shared declarations for the tool: enumerations of function, category, mode and memory-area
 * codes, two small interfaces, two event delegate types and two plain data structs; it holds no
 * logic of its own.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Runtime.InteropServices;
using WeifenLuo.WinFormsUI.Docking;
using C1.Framework;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using IDZClientLib;
using IDZClientLibProxy;
using log4net;
using DockContent = WeifenLuo.WinFormsUI.Docking.DockContent;
using FormStartPosition = System.Windows.Forms.FormStartPosition;

namespace FlexUnitTool
{
    /// <summary>
    /// Ids 0 through 11 are consecutive, while MaxValue stands apart at 32, so it is not a count of
    /// the defined ids.
    /// </summary>
    public enum FunctionId : uint
    {
        SsiEncoder = 0,
        Compare = 1,
        UserAddress = 2,
        LatchConn = 3,
        UnitSync = 4,
        IONumber = 5,
        PatternData = 6,
        LogicAnalyzer = 7,
        CommentData = 8,
        SeqLog = 9,
        WindowData = 10,
        SerializableData = 11,
        MaxValue = 32
    }

    public enum CategoryID : uint
    {
        LogicAnalyzer = 0,
        SeqLogging = 1
    }

    public enum PasswordIsSetFlg : int
    {
        Disable = 0,
        Enable
    }

    public enum MonitorPointPos : int
    {
        Right = 0,
        Left
    }

    /// <summary>
    /// None and NonStart are aliases of Stop with value 0, so they compare equal and a switch
    /// cannot carry separate case labels for them.
    /// </summary>
    public enum MonitorMode
    {
        Stop = 0,
        Start,
        Pause,
        ON_LINE,
        None = Stop,
        NonStart = Stop
    }

    public enum ApplicationMode
    {
        APP_MODE_IQ_R = 0, // IQ-Rモード
        APP_MODE_IQ_L,     // IQ-Lモード
        APP_MODE_L,        // Lモード
        APP_MODE_NONE      // モードの指定なし
    }

    internal interface ICounterKind
    {
        CounterKind CounterKindValue
        {
            get;
            set;
        }
    }

    internal interface IAddWatch
    {
        event EventHandler<AddWatchEventArgs> AddWatch;

        void OnAddWatch(object sender, AddWatchEventArgs args);
    }

    /// <summary>
    /// Seven UInt16 fields in declaration order, 14 bytes of data.
    /// </summary>
    public struct LogicAnalyzerReserveArea
    {
        public UInt16 reserve1;
        public UInt16 reserve2;
        public UInt16 reserve3;
        public UInt16 reserve4;
        public UInt16 reserve5;
        public UInt16 reserve6;
        public UInt16 reserve7;
    }

    public enum AppInitState : int
    {
        /// <summary>初期処理中</summary>
        Initializing = 0,
        /// <summary>透明度変更中</summary>
        OpacityChanging,
        /// <summary>初期処理かつ透明度変更終了</summary>
        Completed,
    }

    public enum MemoryAreaKind
    {
        PatterGeneratorMemory = 0x0000, // パターン発生用メモリ
        LoggerMemory = 0x8000           // ロジックアナライザ用メモリ
    }

    // メモリ領域の容量
    public enum MemoryAreaSize : uint
    {
        Header = 0x18,          // ヘッダ領域の容量
        Register = 0x9c00,       // レジスタ領域の容量
        Mycon = 0x1fff,          // myconリマップ領域の容量
        Memory = 0xb000,         // メモリ領域の容量
        Changed = 0x16c0,        // 変更位置フラグ領域の容量
        ExInfo = (256 - 56) * 9, // 拡張情報の容量
        /// <summary>
        /// The sum repeats the literals instead of referring to the members above, so changing one
        /// area size requires editing it here too; it currently evaluates to 24 + 39936 + 8191 +
        /// 45056 + 5824 + 1800 = 100831.
        /// </summary>
        AllSize = 0x18 + 0x9c00 + 0x1fff + 0xb000 + 0x16c0 + (256 - 56) * 9,   // 全容量
    }

    public delegate void MonitorEventHandler(object sender, MonitorEventArgs e);       // メッセージ通知用イベントハンドラ
    public delegate void MonitorErrorEventHandler(object sender, MonitorErrorEventArgs e);     // エラー通知用イベントハンドラ

    /// <summary>
    /// Pack = 2 places addId then pattern in declaration order, aligning fields to at most 2-byte
    /// boundaries for marshalling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct PatternDataInfo
    {
        public int addId;
        public PatternDataInfoStruct pattern;
    }
}
