using System;

namespace FlexUnitTool
{
    /// <summary>
    /// カウンタ・タイマのブロック（グリッドのグループ行）
    /// </summary>
    public class CounterTimerBN : Block, ICounterKind
    {
        /// <summary>
        /// カウンタ内のカウンタ・タイマの番号
        /// </summary>
        private int counterTimerIndex;

        /// <summary>
        /// カウンタ種別
        /// </summary>
        public CounterKind CounterKindValue { get; set; }

        public CounterTimerBN(int index)
        {
            counterTimerIndex = index;
            IdName = String.Format(IdNameUtility.CounterTimerFormat, index);
        }

        /// <summary>
        /// 指定したカウンタ種別のカウンタにこのカウンタ・タイマがあるか
        /// (32bitカウンタのカウンタ・タイマは先頭の1つだけ)
        /// </summary>
        public bool GetAddable(CounterKind counterKind)
        {
            switch (counterKind)
            {
                case CounterKind.CounterTimer32bit_signed:
                case CounterKind.CounterTimer32bit_unsigned:
                    return counterTimerIndex == 0;
                default:
                    return true;
            }
        }
    }
}
