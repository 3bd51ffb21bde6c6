/*
 * Extends the saved watch item with a counter kind, written as a data contract member alongside
 * the inherited identifier.
 */
using System.Runtime.Serialization;

namespace FlexUnitTool
{
    /// <summary>
    /// プロジェクトファイルに保存するカウンタ種別付きのウォッチ項目
    /// </summary>
    [DataContract]
    public class SerializableCounterKindData : SerializableWatchItemData
    {
        /// <summary>
        /// The identifier goes to the base constructor. The kind is set only here.
        /// </summary>
        public SerializableCounterKindData(string watchItemIdName, CounterKind counterKindValue)
            : base(watchItemIdName)
        {
            CounterKindValue = counterKindValue;
        }

        /// <summary>カウンタ種別</summary>
        [DataMember]
        public CounterKind CounterKindValue { get; private set; }
    }
}
