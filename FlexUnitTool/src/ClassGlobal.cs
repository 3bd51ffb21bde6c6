/*
 * Defines the fixed-layout structs for a project file image and the in-memory records for library
 * files, SSI settings and logic-analyzer views. PrjFileStruct chains a PrjHeader, a 44,544-byte
 * FPGA block and fixed arrays of user addresses, Y info, interrupt words and extra unit info, with
 * the counts taken from PrjBlockSize. PrjFileStruct_OverAll pairs that image with
 * PrjAddInfoSecurity. The MarshalAs sizes set the byte layout under Marshal, and any struct
 * holding an array, string or list shares that reference when copied.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using C1.Win.C1Command;


namespace FlexUnitTool
{
    public struct PrjAddInfoSecurity
    {
        public Int32 addId;
        /// <summary>
        /// On StructureToPtr, a ByValArray must hold exactly SizeConst elements; an array of any
        /// other length throws ArgumentException. The same rule covers every ByValArray field
        /// below.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public Byte[] enable;                                       //セキュリティ有無
        public Int16 filler;
    }

    //プロジェクトファイル　入出力Class
    public struct PrjUserAddress
    {
        public Int16 CounterNo;                                     //カウンタ番号
        public Int16 itemKind;                                      //UserAddressItem
        public Int16 setKind;                                       //UserAddressSetKind
        public UInt16 val;                                          //強制出力値
        public UInt16 fpgaLowAdrs;                                  //FPGA 下位アドレス
        public UInt16 fpgaHiAdrs;                                   //FPGA 上位アドレス
        public UInt16 bitMask;                                      //bitマスク値
        public UInt16 bitShift;                                     //bitシフト数
    }

    [Serializable]
    public struct PrjYInfo
    {
        public UInt16 y_Address;           	//出力アドレス
        public UInt16 inputRegster0;       	//入力レジスタ０
        public UInt16 inputRegster1;       	//入力レジスタ１
        public UInt16 latchRegster0;       	//ラッチレジスタ０
        public UInt16 latchRegster1;       	//ラッチレジスタ１
        public UInt16 logicRegster;        	//Ｙ出力レジスタ
        public UInt16 outRegster;          	//出力出力アドレス
    }

    public struct WiringPoint
    {
        /// <summary>
        /// ByValTStr reserves a fixed 20-character buffer that includes the terminator, so at most
        /// 19 characters survive marshaling and longer names are cut off.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string blockName;
        public Int16 filler;
        public Int16 terminalKind;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string terminalName;
    }

    public struct PrjWiringAsist
    {
        public Int16 diagramType;
        public Int16 ad;
        public WiringPoint startTerminal;
        public WiringPoint endTerminal;
    }

    public struct PrjExInfo
    {
        public Int16 unitKind;
        public Int16 unitSubKind;
        public Int16 ad;                         //AD番号
        /// <summary>
        /// The private filler brings the three Int16 fields to eight bytes, so dispName starts at
        /// offset 8 and the Int32 sizes stay four-byte aligned. Because it is private, it keeps its
        /// default of zero.
        /// </summary>
        private Int16 filler;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string dispName;                  //表示名
        public Int32 width;                      //横サイズ
        public Int32 height;                     //縦サイズ
        public Int32 posX;
        public Int32 posY;

        public Int16 assist01;
        public Int16 assist02;
        public Int16 assist03;
        public Int16 assist04;                   

    }

    /// <summary>
    /// Copying this struct copies the array references inside prjData and addInfoSecurity, so both
    /// copies write to the same buffers.
    /// </summary>
    public struct PrjFileStruct_OverAll
    {
        public PrjFileStruct prjData;
        public PrjAddInfoSecurity addInfoSecurity;
    }
    
    /// <summary>
    /// Two Int16 version parts are followed by five Int32 sizes. Each size sits on a four-byte
    /// boundary without padding.
    /// </summary>
    public struct PrjHeader
    {
        public Int16 upVer;
        public Int16 lowVer;

        public Int32 regsterAreaSize;
        public Int32 userAdrsInfoSize;
        public Int32 yInfoSize;
        public Int32 interruptInfoSize;
        public Int32 exInfoSize;
    }

    public struct PrjFileStruct
    {
        public PrjHeader head;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)PrjBlockSize.FPGA)]
        public Byte[] fpgaData;

        /// <summary>
        /// userAdrsNum sits beside a fixed array of PrjBlockSize.USER_ADRS (100) entries; the
        /// marshaled array length stays 100 whatever this count says.
        /// </summary>
        public Int32 userAdrsNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)PrjBlockSize.USER_ADRS)]
        public PrjUserAddress[] userAdrs;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)PrjBlockSize.Y_INFO)]
        public PrjYInfo[] Y_Info;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)PrjBlockSize.INTERRUPT)]
        public UInt16[] interrupt;

        public Int32 exInfoNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)PrjBlockSize.EX_INFO)]
        public PrjExInfo[] exInfo;
    }

    public struct StartIoDataInfo
    {
        public UInt16 StartIoNumber;     //開始エリアコピーデータ数
    }
    

    /// <summary>
    /// With Pack = 2, the four-byte addId plus two 66-byte entries make this struct 136 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct SsiEncoderInfo
    {
        public Int32 addId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public SsiEncoderInfoStruct[] ssi;
    }
[Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct SsiEncoderInfoStruct
    {
        public UInt16 enabled;
        public UInt16 ssiNo;
        public UInt16 connectedCounter;
        public UInt16 encoderType;
        public UInt16 transmissionSpeed;
        public UInt16 monoflopTime;
        public UInt16 signalErrorDetection;
        public UInt16 direction;
        public UInt16 inputDataType;
        public UInt16 dataFrameFpgaAddress;
        public UInt16 filler01;
        public UInt16 dataFrameLength;
        public UInt16 filler02;
        public UInt16 multiTurnDataLength;
        public UInt16 multiTurnStartBit;
        /// <summary>
        /// Fifteen UInt16 fields precede this field, placing it at offset 30. Pack = 2 keeps it
        /// there instead of padding it to 32, so the struct totals 66 bytes (30 + 4 + 6 + 26).
        /// </summary>
        public UInt32 encoderResolution;
        public UInt16 singleTurnDataLength;
        public UInt16 singleTurnStartBit;
        public UInt16 parity;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public UInt16[] filler;
    }

    /// <summary>
    /// Not laid out for marshaling. Copying shares valueList and the filler array inside ssiStruct.
    /// </summary>
    public struct UnitValues
    {
        public string unitName;
        public List<string> valueList;
        public SsiEncoderInfoStruct ssiStruct;
    }

    /// <summary>
    /// The plain string and DateTime fields carry no MarshalAs sizes, so this header is an
    /// in-memory record, not a fixed binary block.
    /// </summary>
    public struct UserLibFileHeader
    {
        public Int16 upVer;
        public Int16 lowVer;
        public string filePath;
        public DateTime fileModDate;

        // ver1.3 add 
        public string dispUnitName;
        public int creatorKind;
    }
    // user定義部品ファイル読み込み
    public struct UserLibFileData
    {
        /// <summary>
        /// Each list field is a reference, so a copy of this struct shares the same lists.
        /// </summary>
        public UnitsKind unitKind;
        public CounterKind counterKind;
        public List<ConnectLinePasteInfo> connectLinePasteInfoList;
        public List<ConnectLinePasteInfo> selfConnectLineInfoList;
        public List<UnitValues> unitDetailList;

        // ver1.3 add 
        public List<CommentInfoData> commentList;
    }

    public struct ST_LOGIANA_DATA_VIEW
    {
        public LOGIC_ANALYZER_TRIGA_KIND TrigaKind;
        public UInt32 BlockNo;
        public UInt32 EventSignalNo;
        public bool bTrigaOnOff;
        public LOGIC_ANALYZER_SAMPLING_INTERVAL SamplingInterval;
        public UInt32 uiSamplingPoints;
        public UInt32 BeforeTrigaPoints;
        public UInt32 AfterTrigaPoints;
        public bool bAutoTriga;
    }
}
