/*
 * Value types for unit register data and project file blocks. Bit32Bit16Union overlays a 32-bit
 * value with two 16-bit halves and is how 32-bit sizes and CRCs are split into, or rebuilt from,
 * the word pairs of transfer buffers. Structs with Sequential layout and Pack = 2 fix field order
 * and 2-byte alignment so the marshaler can copy them as raw bytes. The comment structures carry a
 * UTF-8 text and its byte length side by side, with positions and sizes kept at 100% zoom.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FlexUnitTool
{
    /// <summary>レジスタ値(ユニットが設定するFPGAレジスタ1ワード)</summary>
    [Serializable]
    public struct UnitsDataInfo
    {
        public UnitsDataKind kind;      // データ種別
        public UInt16 address;          // FPGA情報アドレス
        public UInt16 value;            // 設定値
        public bool changed;            // 変更有無(出力対象)

        public UnitsDataInfo(UnitsDataKind kind, UInt16 address, UInt16 value, bool changed)
        {
            this.kind = kind;
            this.address = address;
            this.value = value;
            this.changed = changed;
        }
    }

    /// <summary>32bit値と16bit値2つの共用体</summary>
    [Serializable]
    [StructLayout(LayoutKind.Explicit)]
    public struct Bit32Bit16Union
    {
        /// <summary>
        /// Explicit layout puts every view on the same four bytes: ui32, si32 and the Low halves
        /// start at byte 0, the Hi halves at byte 2. On a little-endian machine 0x00012345 reads as
        /// ui16Low 0x2345 and ui16Hi 0x0001.
        /// </summary>
        [FieldOffset(0)]
        public Int32 si32;
        [FieldOffset(0)]
        public UInt32 ui32;
        [FieldOffset(0)]
        public UInt16 ui16Low;
        [FieldOffset(2)]
        public UInt16 ui16Hi;
        [FieldOffset(0)]
        public Int16 si16Low;
        [FieldOffset(2)]
        public Int16 si16Hi;

        public Bit32Bit16Union(UInt16 low, UInt16 hi)
        {
            // Assigning default first satisfies the rule that a struct constructor must assign
            // every field; setting only the overlapping halves would not, and it also zeroes any
            // bytes not written.
            this = default(Bit32Bit16Union);
            ui16Low = low;
            ui16Hi = hi;
        }

        /// <summary>
        /// Signed and unsigned constructors store the same bit pattern, so -1 and 0xFFFFFFFF give
        /// equal unions.
        /// </summary>
        public Bit32Bit16Union(Int32 val)
        {
            this = default(Bit32Bit16Union);
            si32 = val;
        }

        public Bit32Bit16Union(UInt32 val)
        {
            this = default(Bit32Bit16Union);
            ui32 = val;
        }

        /// <summary>
        /// Compares all four bytes through ui32, so values equal in any view are equal here; Equals
        /// and GetHashCode use the same key and stay consistent.
        /// </summary>
        public static bool operator ==(Bit32Bit16Union a, Bit32Bit16Union b)
        {
            return a.ui32 == b.ui32;
        }

        public static bool operator !=(Bit32Bit16Union a, Bit32Bit16Union b)
        {
            return a.ui32 != b.ui32;
        }

        public override bool Equals(object obj)
        {
            return (obj is Bit32Bit16Union) && (this == (Bit32Bit16Union)obj);
        }

        public override int GetHashCode()
        {
            return ui32.GetHashCode();
        }
    }

    /// <summary>比較(コンパレータ)1個分の設定</summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct CompareInfoStruct
    {
        /// <summary>
        /// Seven UInt16 fields with Pack = 2 give a 14-byte record; the three filler words keep
        /// that size although only the first four fields carry data.
        /// </summary>
        public UInt16 enabled;              // 有効(1)
        public UInt16 condition;            // 比較条件
        public UInt16 counterAdNo;          // カウンタAD番号
        public UInt16 counterTimerAdNo;     // カウンタ・タイマAD番号
        public UInt16 filler01;
        public UInt16 filler02;
        public UInt16 filler03;
    }

    /// <summary>プロジェクトファイルの比較情報</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct CompareInfo
    {
        public Int32 addId;
        /// <summary>
        /// Marshaled inline as a fixed count of PrjBlockSize.COMPARE_INFO elements rather than as a
        /// reference.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)PrjBlockSize.COMPARE_INFO)]
        public CompareInfoStruct[] compare;
    }

    /// <summary>プロジェクトファイルのロジックアナライザ情報</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct LogicAnalyzerDataInfo
    {
        public Int32 addId;
        public UInt16 trigaKind;
        public UInt16 trigaOnOff;
        public UInt32 blockNo;
        public UInt32 eventSignalNo;
        public UInt16 samplingInterval;
        public UInt16 autoTriga;
        public UInt32 samplingPoints;
        public UInt32 beforeTrigaPoints;
        public UInt32 afterTrigaPoints;
        public LogicAnalyzerReserveArea reserve;
    }

    /// <summary>プロジェクトファイルのコメント情報ヘッダ</summary>
    public struct CommentInfoHeader
    {
        public Int16 visibleFg;         // コメント表示(1)/非表示(0)
        public Int16 filler;
        public UInt32 allByteLength;    // ヘッダを含むコメント情報全体のバイト数
        public Int32 commentNum;        // コメント数
    }

    /// <summary>プロジェクトファイルのコメント情報</summary>
    public struct CommentInfo
    {
        /// <summary>
        /// commentList is a reference and can be null in a default instance, such as the empty
        /// result returned when a unit holds no comments.
        /// </summary>
        public CommentInfoHeader header;
        public List<CommentInfoData> commentList;
    }

    /// <summary>コメント1個分の情報(位置・大きさは倍率100%の値)</summary>
    [Serializable]
    public struct CommentInfoData
    {
        /// <summary>
        /// Holds a FormKind value; FormKind is short so it fits here directly.
        /// </summary>
        public Int16 parentKind;        // 配置先(FormKind)
        public Int16 filler;
        public Int32 posX;
        public Int32 posY;
        public Int32 width;
        public Int32 height;
        /// <summary>
        /// Kept next to text so the UTF-8 byte length, not the character count, is at hand when the
        /// comment is written; the struct does not check the two against each other.
        /// </summary>
        public Int32 textLength;        // テキストのバイト数(UTF-8)
        public string text;
    }

    /// <summary>プロジェクトファイルのブロック情報</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct ST_BlockInfo
    {
        /// <summary>
        /// Stores the FunctionId as a raw UInt32 so the struct marshals as two 32-bit words, 8
        /// bytes with Pack = 2.
        /// </summary>
        public UInt32 blockInfoId;      // FunctionId
        public UInt32 blockSize;        // 後続データのバイト数

        public ST_BlockInfo(FunctionId id, UInt32 size)
        {
            blockInfoId = (UInt32)id;
            blockSize = size;
        }

        /// <summary>
        /// Casts without a range check in the default unchecked context, so a size of -1 becomes
        /// 0xFFFFFFFF.
        /// </summary>
        public ST_BlockInfo(FunctionId id, Int32 size)
            : this(id, (UInt32)size)
        {
        }
    }

    /// <summary>ユニットのバージョン</summary>
    public struct ST_UnitVersion
    {
        /// <summary>
        /// fpga and fw are filled from words 0 and 1 of the unit information read by
        /// DataTransClass.GetUnitVersion.
        /// </summary>
        public int fpga;
        public int fw;

        public ST_UnitVersion(int fpga, int fw)
        {
            this.fpga = fpga;
            this.fw = fw;
        }
    }

    /// <summary>プロジェクトファイルのバージョン</summary>
    public struct ST_ProjectFileVersion
    {
        public Int16 upper;
        public Int16 lower;

        public ST_ProjectFileVersion(Int16 upper, Int16 lower)
        {
            this.upper = upper;
            this.lower = lower;
        }

        /// <summary>
        /// Narrows each int to Int16 without a check; in an unchecked context 70000 becomes 4464
        /// (70000 - 65536).
        /// </summary>
        public ST_ProjectFileVersion(int upper, int lower)
            : this((Int16)upper, (Int16)lower)
        {
        }
    }

    /// <summary>ユニット読出し時のバージョンチェック引数</summary>
    public struct ST_UnitReadCheckArg
    {
        public TransMode transMode;
    }

    /// <summary>ユニット書込み時のバージョンチェック引数</summary>
    public struct ST_UnitWriteCheckArg
    {
        public TransMode transMode;
        /// <summary>
        /// Filled by WriteUnit together with transMode before the write-version check is called.
        /// </summary>
        public AllCircuitUC allCircuit;
    }
}
