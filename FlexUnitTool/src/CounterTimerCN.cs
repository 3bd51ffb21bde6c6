namespace FlexUnitTool
{
    /// <summary>
    /// カウンタ・タイマのコネクタ
    /// </summary>
    public abstract class CounterTimerCN : Connector
    {
        /// <summary>
        /// カウンタの番号
        /// </summary>
        public int CounterIndex { get; set; }

        /// <summary>
        /// カウンタ内のカウンタ・タイマの番号
        /// </summary>
        public int CounterTimerIndex { get; set; }
    }
}
