/*
 * Holds the watch state of one counter: whether it exists, its CounterKind and its WatchErrorKind.
 * The constructor sets all three, and each can still be changed afterwards.
 */
namespace FlexUnitTool
{
    /// <summary>
    /// ウォッチ対象カウンタの状態
    /// </summary>
    public class CounterInfo
    {
        public CounterInfo(bool exsist, CounterKind counterKind, WatchErrorKind errorKind)
        {
            Exsist = exsist;
            CounterKindValue = counterKind;
            ErrorKindValue = errorKind;
        }

        /// <summary>カウンタの有無</summary>
        public bool Exsist { get; set; }

        /// <summary>カウンタ種別</summary>
        public CounterKind CounterKindValue { get; set; }

        /// <summary>エラー種別</summary>
        public WatchErrorKind ErrorKindValue { get; set; }
    }
}
