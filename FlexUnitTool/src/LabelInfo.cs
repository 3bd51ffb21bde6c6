/*
 * Read-only text-and-position record for a label to draw; the setters are private, so the
 * constructor fixes all values.
 */
namespace FlexUnitTool
{
    /// <summary>
    /// 描画するラベルの情報(文字列と位置)
    /// </summary>
    public class LabelInfo
    {
        public string Text { get; private set; }
        public int X { get; private set; }
        public int Y { get; private set; }

        public LabelInfo(string text, int x, int y)
        {
            Text = text;
            X = x;
            Y = y;
        }
    }
}
