/*
 * A combo box restricted to choosing from its list, which keeps an initial location and size for
 * scaling and compares SelectedIndex with the last committed index to detect a change.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 拡大縮小と変更検出(前回値)に対応したコンボボックス
    /// </summary>
    public class CustumComboBox : ComboBox, IScalable
    {
        /// <summary>初期表示座標</summary>
        public Point InitLocation { get; set; }

        /// <summary>初期表示サイズ</summary>
        public Size InitSize { get; set; }

        /// <summary>前回確定した選択値(Undo/Redo用)</summary>
        public int LastVal { get; set; }

        public CustumComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            // -1 matches having no selection, so a box with nothing chosen reports no change until
            // an item is picked.
            LastVal = -1;
        }

        /// <summary>
        /// 前回確定値から選択が変わったか
        /// </summary>
        public bool IsValueChanged()
        {
            return SelectedIndex != LastVal;
        }

        /// <summary>
        /// 現在の選択を前回確定値にする
        /// </summary>
        public void UpdateLastVal()
        {
            LastVal = SelectedIndex;
        }
    }
}
