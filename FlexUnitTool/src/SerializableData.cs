/*
 * Forms the project file's extension block. It wraps the watch data and, through
 * IExtensibleDataObject, carries members this class does not define, so they survive a load
 * followed by a save.
 */
using System.Runtime.Serialization;

namespace FlexUnitTool
{
    /// <summary>
    /// プロジェクトファイルの拡張ブロック（DataContract形式で保存する情報）
    /// </summary>
    [DataContract]
    public class SerializableData : IExtensibleDataObject
    {
        public SerializableData(SerializableWatchData watchData, ExtensionDataObject extensionData)
        {
            this.WatchData = watchData;
            // The round-trip data is handed in by the caller rather than created here.
            this.ExtensionData = extensionData;
        }

        /// <summary>
        /// ウォッチ情報
        /// </summary>
        [DataMember]
        public SerializableWatchData WatchData { get; private set; }

        /// <summary>
        /// 本バージョンで解釈しない情報（新しい版で保存された項目）
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
