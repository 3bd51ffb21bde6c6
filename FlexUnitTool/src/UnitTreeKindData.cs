/*
 * Pairs a small-class name with a unit kind for tree items.
 */
namespace FlexUnitTool
{
    /// <summary>
    /// パーツリストツリーの項目(小分類名とユニット種別)
    /// </summary>
    public class UnitTreeKindData
    {
        public string smallClassName;
        public UnitsKind unitKind;
    }
}
