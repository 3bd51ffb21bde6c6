using System;

namespace FlexUnitTool
{
    /// <summary>
    /// ウォッチグリッドの行に持たせるデータのスーパークラス
    /// </summary>
    [Serializable]
    public class CustomBase
    {
        /// <summary>
        /// この行データを持つグリッドの行
        /// </summary>
        [NonSerialized]
        private C1.Win.C1FlexGrid.Row parent;

        /// <summary>
        /// グリッド上表示の現在値の文字列
        /// </summary>
        public virtual string CurrentValueStr
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// グリッド上表示のデータ型の文字列
        /// </summary>
        public virtual string DataTypeStr
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// ID名(ウォッチ項目の識別名)
        /// </summary>
        public string IdName { get; set; }

        /// <summary>
        /// エラー種別
        /// </summary>
        public WatchErrorKind ErrorKind { get; set; }

        /// <summary>
        /// この行データを持つグリッドの行
        /// </summary>
        public C1.Win.C1FlexGrid.Row Parent
        {
            get { return parent; }
            set { parent = value; }
        }
    }
}
