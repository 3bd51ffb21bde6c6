/*
 * Decodes one counter-kind word read from the unit into a presence flag and a CounterKind. Both
 * are set once in the constructor and are read-only from outside.
 */
namespace FlexUnitTool
{
    /// <summary>
    /// ユニット(FPGA)から読み出したカウンタの状態
    /// </summary>
    public class CounterInfoFromFPGA
    {
        /// <summary>カウンタ種別ワードのビット15:FPGA設定書込み済み(カウンタ有り)</summary>
        private const ushort ExsistBit = 0x8000;
        /// <summary>カウンタ種別ワードのビット0:32bit</summary>
        private const ushort Bit32 = 0x0001;
        /// <summary>カウンタ種別ワードのビット1:符号なし</summary>
        private const ushort Unsigned = 0x0002;

        /// <summary>
        /// ユニットのカウンタ種別ワード(コマンド0x70の応答、カウンタ毎1ワード)から作成
        /// </summary>
        public CounterInfoFromFPGA(ushort counterKindWord)
        {
            // Presence comes from bit 15 alone. The kind is decoded even when that bit is clear,
            // so 0x0000 gives a 16-bit signed counter with Exsist false.
            Exsist = (counterKindWord & ExsistBit) != 0;
            // Bit 0 picks the width and bit 1 the signedness. For example, 0x8003 gives
            // CounterTimer32bit_unsigned and 0x8001 gives CounterTimer32bit_signed.
            if ((counterKindWord & Bit32) != 0)
            {
                CounterKindValue = ((counterKindWord & Unsigned) != 0) ? CounterKind.CounterTimer32bit_unsigned : CounterKind.CounterTimer32bit_signed;
            }
            else
            {
                CounterKindValue = ((counterKindWord & Unsigned) != 0) ? CounterKind.CounterTimer16bit_unsigned : CounterKind.CounterTimer16bit_signed;
            }
        }

        /// <summary>カウンタの有無</summary>
        public bool Exsist { get; private set; }

        /// <summary>カウンタ種別</summary>
        public CounterKind CounterKindValue { get; private set; }
    }
}
