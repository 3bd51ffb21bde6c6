/*
 * Serves as the base saved watch item, holding only an identifier. KnownType lets the serializer
 * write and read the counter-kind subclass in its place.
 */
using System.Runtime.Serialization;

namespace FlexUnitTool
{
    /// <summary>
    /// プロジェクトファイルに保存するウォッチ項目
    /// </summary>
    [DataContract]
    [KnownType(typeof(SerializableCounterKindData))]
    public class SerializableWatchItemData
    {
        public SerializableWatchItemData(string watchItemIdName)
        {
            WatchItemIdName = watchItemIdName;
        }

        /// <summary>ウォッチ項目の識別名(CustomUserData.IdName)</summary>
        [DataMember]
        public string WatchItemIdName { get; private set; }
    }
}
