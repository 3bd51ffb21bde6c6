namespace FlexUnitTool
{
    /// <summary>
    /// 印刷する1ページ分のイメージ情報
    /// </summary>
    public struct PrintImageInfo
    {
        /// <summary>イメージの種類</summary>
        public PrintKind PrintKind;
        /// <summary>イメージ</summary>
        public ImageStream imgStream;
        /// <summary>ヘッダに印字する文字列(タブ名など)</summary>
        public string strHeaderInfo;
    }
}
