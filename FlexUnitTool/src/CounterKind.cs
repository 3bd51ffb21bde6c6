/*
 * Lists the four counter kinds, numbered 0 to 3 by width and signedness. CounterKind_Count equals
 * 4, the number of kinds.
 */
namespace FlexUnitTool
{
    /// <summary>
    /// カウンタ種別（ConstClassのカウンタ用テーブルの添え字を兼ねる）
    /// </summary>
    public enum CounterKind : int
    {
        CounterTimer16bit_signed = 0,
        CounterTimer16bit_unsigned,
        CounterTimer32bit_signed,
        CounterTimer32bit_unsigned,
        CounterKind_Count,
    }
}
