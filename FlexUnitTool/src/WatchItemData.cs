/*
 * Carries what is needed to add a watch entry: the target watch window's name and the item's full
 * path. A subclass also records a CounterKind and an index for counter items. Both classes store
 * the constructor arguments as given and expose them through read-write properties without
 * validation, so null or empty strings pass through unchanged. Unit_AddWatch receives these
 * objects through AddWatchEventArgs.Data.
 */
namespace FlexUnitTool
{
    /// <summary>
    /// 監視データクラス
    /// </summary>
    public class AddableWatchItemData
    {
        /// <summary>
        /// 監視データクラスの監視ウィンドウ名
        /// </summary>
        private string watchWindowName;

        /// <summary>
        /// 監視データクラスの監視ウィンドウ
        /// </summary>
        public string WatchWindowName
        {
            get { return watchWindowName; }
            set { watchWindowName = value; }
        }


        /// <summary>
        /// 監視データクラスの監視アイテムフルパス
        /// </summary>
        private string watchItemFullPath;

        /// <summary>
        /// 監視データクラスの監視アイテムフルパス
        /// </summary>
        public string WatchItemFullPath
        {
            get { return watchItemFullPath; }
            set { watchItemFullPath = value; }
        }

        /// <summary>
        /// クラスのコンストラクタ
        /// </summary>
        /// <param name="watchWindowName">監視データクラスの監視ウィンドウ名</param>
        /// <param name="watchItemFullPath">監視データクラスの監視アイテムフルパス</param>
        public AddableWatchItemData(string watchWindowName, string watchItemFullPath)
        {
            // Stored as given; the name or path can still be replaced later through the setters.
            this.watchWindowName = watchWindowName;
            this.watchItemFullPath = watchItemFullPath;
        }
    }

    /// <summary>
    /// カウンター情報を持つ監視データクラス
    /// </summary>
    public class AddableCounterKindData : AddableWatchItemData, ICounterKind
    {
        /// <summary>
        /// カウンター値
        /// </summary>
        private CounterKind counterKindValue;
        /// <summary>
        /// カウンター値
        /// </summary>
        public CounterKind CounterKindValue
        {
            get { return counterKindValue; }
            set { counterKindValue = value; }
        }

        /// <summary>
        /// インデックス
        /// </summary>
        private int counterIndex;
        /// <summary>
        /// インデックス
        /// </summary>
        public int CounterIndex
        {
            get { return counterIndex; }
            set { counterIndex = value; }
        }
        

        /// <summary>
        /// クラスのコンストラクタ
        /// </summary>
        /// <param name="watchWindowName">カウンター情報を持つ監視データクラスの監視ウィンドウ名</param>
        /// <param name="watchItemFullPath">カウンター情報を持つ監視データクラスの監視アイテムフルパス</param>
        /// <param name="counterKindValue">カウンター情報を持つ監視データクラスのカウンター値</param>
        /// <param name="counterIndex">インデックス</param>
        public AddableCounterKindData(string watchWindowName, string watchItemFullPath, CounterKind counterKindValue, int counterIndex)
            : base(watchWindowName, watchItemFullPath)
        {
            // The base constructor has already stored the window name and path, so this adds only
            // the counter kind and index. The index is not range-checked, so a negative value is
            // kept as it is.
            this.counterKindValue = counterKindValue;
            this.counterIndex = counterIndex;
        }

    }
}
