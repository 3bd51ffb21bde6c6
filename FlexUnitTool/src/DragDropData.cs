namespace FlexUnitTool
{
    /// <summary>
    /// ドラッグアンドドロップ操作でやり取りするデータ群をまとめた称呼データ
    /// </summary>
    public class DragDropData
    {
        /// <summary>
        /// 親ノード名称
        /// </summary>
        public string ParentNodeName { get; set; }

        /// <summary>
        /// ノード名称
        /// </summary>
        public string NodeName { get; set; }

        /// <summary>
        /// ノード種別
        /// </summary>
        public UnitsKind UnitKind { get; set; }

        /// <summary>
        /// コンストラクタ。子要素していなしバージョン
        /// </summary>
        /// <param name="parentName">親ノード名称</param>
        /// <param name="nodeName">ノード名称</param>
        public DragDropData(string parentName, string nodeName)
        {
            ParentNodeName = parentName;
            NodeName = nodeName;
        }

        /// <summary>
        /// コンストラクタ。子要素指定可能バージョン
        /// </summary>
        /// <param name="parentName">親ノード名称</param>
        /// <param name="nodeName">ノード名称</param>
        /// <param name="unitKind">ノード種別</param>
        public DragDropData(string parentName, string nodeName, UnitsKind unitKind)
        {
            ParentNodeName = parentName;
            NodeName = nodeName;
            UnitKind = unitKind;
        }
    }
}
