namespace FlexUnitTool
{
    /// <summary>
    /// コメントのコピー情報
    /// </summary>
    public class CommentCopyData
    {
        public COPY_MODE copyMode = COPY_MODE.NONE;     // コピー種別
        public CommentPartsUC copyPart = null;          // コピー元コメント
    }
}
