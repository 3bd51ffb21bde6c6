/*
 * Defines one node of a saved watch-item tree: an item plus child nodes. The children are kept as
 * a private list and exposed read-only.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace FlexUnitTool
{
    /// <summary>
    /// プロジェクトファイルに保存するウォッチ項目のツリーノード
    /// </summary>
    [DataContract]
    public class SerializableWatchItemNode
    {
        [DataMember(Name = "ChildNodes")]
        private List<SerializableWatchItemNode> mChildNodes;

        public SerializableWatchItemNode(SerializableWatchItemData watchItemData, ReadOnlyCollection<SerializableWatchItemNode> childNodes)
        {
            WatchItemData = watchItemData;
            // Copies the children so later changes to the source do not alter this node. Null
            // stays null, meaning no children, which is distinct from an empty list.
            mChildNodes = (childNodes == null) ? null : new List<SerializableWatchItemNode>(childNodes);
        }

        /// <summary>ウォッチ項目</summary>
        [DataMember]
        public SerializableWatchItemData WatchItemData { get; private set; }

        /// <summary>子ノード(無い場合はnull)</summary>
        public ReadOnlyCollection<SerializableWatchItemNode> ChildNodes
        {
            // Returns a fresh read-only view over the stored list, or null when there are no
            // children.
            get { return (mChildNodes == null) ? null : mChildNodes.AsReadOnly(); }
        }
    }
}
