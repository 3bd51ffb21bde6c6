/*
 * Stores each watch window's item tree for the project file as data contract members. Mutable
 * lists are kept inside, while read-only collections go in and come out. ExtensionData keeps
 * unknown members across a load and save.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;

namespace FlexUnitTool
{
    /// <summary>
    /// プロジェクトファイルに保存するウォッチ設定(ウォッチ窓毎の項目ツリー)
    /// </summary>
    [DataContract]
    public class SerializableWatchData : IExtensibleDataObject
    {
        /// <summary>
        /// Stored under the public property's name, so the contract uses that name even though the
        /// property itself is not serialized.
        /// </summary>
        [DataMember(Name = "WatchItemNodesDic")]
        private Dictionary<string, List<SerializableWatchItemNode>> mWatchItemNodesDic;

        public SerializableWatchData(Dictionary<string, ReadOnlyCollection<SerializableWatchItemNode>> watchItemNodesDic, ExtensionDataObject extensionData)
        {
            if (watchItemNodesDic != null)
            {
                // Copies each collection into a new list, so later changes to the source do not
                // reach this object. A null dictionary leaves the field null.
                mWatchItemNodesDic = watchItemNodesDic.ToDictionary(item => item.Key, item => new List<SerializableWatchItemNode>(item.Value));
            }
            ExtensionData = extensionData;
        }

        /// <summary>ウォッチ窓名→項目ツリーのルートノード</summary>
        public Dictionary<string, ReadOnlyCollection<SerializableWatchItemNode>> WatchItemNodesDic
        {
            get
            {
                if (mWatchItemNodesDic == null)
                {
                    return null;
                }
                // Builds a new dictionary on each read, with read-only views over the stored
                // lists. Adding or removing keys in the result leaves this object unchanged.
                return mWatchItemNodesDic.ToDictionary(item => item.Key, item => item.Value.AsReadOnly());
            }
        }

        /// <summary>新しい版のファイルにある未知のデータ</summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
