/*
 * Holds one user block file as its header part and its data part.
 */
namespace FlexUnitTool
{
    /// <summary>
    /// ユーザ定義部品ファイル(ユニットのコピー情報も兼ねる)
    /// </summary>
    public class UserLibFile
    {
        public UserLibFileHeader header;
        public UserLibFileData data;
    }
}
