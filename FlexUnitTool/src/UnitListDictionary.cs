using System.Collections.Generic;

namespace FlexUnitTool
{
    /// <summary>
    /// パーツリスト(ユニット名をキーとするユニット一覧)
    /// </summary>
    public class UnitListDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
