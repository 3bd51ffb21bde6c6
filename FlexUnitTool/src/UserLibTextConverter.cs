/*
 * Turns a saved combo box selection number back into that combo box's item text, so the saved
 * value does not depend on the display language.
 */
namespace FlexUnitTool
{
    /// <summary>
    /// ユーザ定義部品ファイルの設定値とコンボボックス表示文字列の変換
    /// (SSI・パラレルのコンボボックスは表示言語に依らない選択番号で保存する)
    /// </summary>
    public static class UserLibTextConverter
    {
        /// <summary>
        /// 保存された選択番号をコンボボックスの表示文字列に変換する
        /// </summary>
        /// <param name="comboBox">対象コンボボックス</param>
        /// <param name="value">保存値</param>
        /// <returns>表示文字列(選択番号でなければ保存値のまま)</returns>
        public static string ConvertComboBoxToText(CustumComboBox comboBox, string value)
        {
            int index;
            // Only a whole number from 0 to Items.Count - 1 counts as an index. With three items,
            // "1" gives the second item's text, while "3", "-1" or "abc" come back unchanged.
            if (int.TryParse(value, out index) && (index >= 0) && (index < comboBox.Items.Count))
            {
                return comboBox.Items[index].ToString();
            }
            return value;
        }
    }
}
