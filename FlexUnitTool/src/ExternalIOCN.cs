namespace FlexUnitTool
{
    /// <summary>
    /// 外部入出力端子のコネクタ
    /// </summary>
    public abstract class ExternalIOCN : Connector
    {
        /// <summary>
        /// 端子の番号
        /// </summary>
        public int ConnectorIndex { get; set; }
    }
}
