/*
 * Carries the initial display values of one watch window row as strings set once through the
 * constructor and read-only afterwards.
 */
namespace FlexUnitTool
{
    /// <summary>
    /// ウォッチ窓の1行分の初期表示値
    /// </summary>
    public class WatchRowValues
    {
        /// <summary>
        /// Arguments are stored unchecked, so null or empty strings pass straight through to the
        /// row.
        /// </summary>
        public WatchRowValues(string name, string currentValue, string displayType, string dataType, string comment, string displayTypeCombo)
        {
            Name = name;
            CurrentValue = currentValue;
            DisplayType = displayType;
            DataType = dataType;
            Comment = comment;
            DisplayTypeCombo = displayTypeCombo;
        }

        /// <summary>名前</summary>
        public string Name { get; private set; }

        /// <summary>現在値</summary>
        public string CurrentValue { get; private set; }

        /// <summary>表示形式</summary>
        public string DisplayType { get; private set; }

        /// <summary>データ型</summary>
        public string DataType { get; private set; }

        /// <summary>コメント</summary>
        public string Comment { get; private set; }

        /// <summary>表示形式のコンボリスト("|"区切り)</summary>
        public string DisplayTypeCombo { get; private set; }
    }
}
