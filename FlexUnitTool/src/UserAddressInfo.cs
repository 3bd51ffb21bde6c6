using System;

namespace FlexUnitTool
{
    /// <summary>
    /// ユーザ指定アドレス情報
    /// </summary>
    [Serializable]
    public class UserAddressInfo
    {
        public UserAddressSetKind setKind;      // 設定種別
        public UserAddressItem itemKind;        // 項目種別
        public UInt16 Value;                    // ユーザアドレス(装置番号/装置汎用データ)
        public UInt16 FPGA_LowAddress;          // FPGA 下位アドレス
        public UInt16 FPGA_HiAddress;           // FPGA 上位アドレス
        public UInt16 BitMask;                  // bitマスク値
        public UInt16 BitShiftVal;              // bitシフト数
    }
}
