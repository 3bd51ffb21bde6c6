/*
 * Plain holder that pairs a font name with its point size.
 */
namespace FlexUnitTool
{
    /// <summary>
    /// フォント設定(フォント名とポイント)
    /// </summary>
    public class FontConfig
    {
        public string fontName;
        public float point;
    }
}
