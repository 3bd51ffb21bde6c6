/*
 * A combo box listing the four watch windows, converting between its selected position and the
 * matching watch window area name. Positions 0 to 3 map to Watch1 to Watch4, in the order the
 * constructor adds the items.
 */
namespace FlexUnitTool
{
    /// <summary>
    /// ウォッチコンボボックスのクラスです。
    /// </summary>
    public class WatchComboBox : CustumComboBox
    {
        /// <summary>
        /// 選ばれているウォッチウインドウを取得します。
        /// </summary>
        public string SelectedWatchWindow
        {
            get
            {
                // No selection (-1) or any other index gives an empty string.
                switch (SelectedIndex)
                {
                    case 0:
                        return EnumToString.WatchWindowAreaEnumToString.Watch1;
                    case 1:
                        return EnumToString.WatchWindowAreaEnumToString.Watch2;
                    case 2:
                        return EnumToString.WatchWindowAreaEnumToString.Watch3;
                    case 3:
                        return EnumToString.WatchWindowAreaEnumToString.Watch4;
                    default:
                        return string.Empty;
                }
            }
            set
            {
                // Names other than the four leave the current selection unchanged.
                switch (value)
                {
                    case EnumToString.WatchWindowAreaEnumToString.Watch1:
                        this.SelectedIndex = 0;
                        break;
                    case EnumToString.WatchWindowAreaEnumToString.Watch2:
                        this.SelectedIndex = 1;
                        break;
                    case EnumToString.WatchWindowAreaEnumToString.Watch3:
                        this.SelectedIndex = 2;
                        break;
                    case EnumToString.WatchWindowAreaEnumToString.Watch4:
                        this.SelectedIndex = 3;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public WatchComboBox()
        {
            // Items must stay in the order Watch 1 to 4 so that the index mapping in
            // SelectedWatchWindow matches the text shown.
            this.Items.AddRange(new object[] {
                Properties.Resources.WatchWindow1,
                Properties.Resources.WatchWindow2,
                Properties.Resources.WatchWindow3,
                Properties.Resources.WatchWindow4});
        }
    }
}
