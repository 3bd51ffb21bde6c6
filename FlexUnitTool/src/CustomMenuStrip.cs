using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// メインメニュー
    /// </summary>
    public class CustomMenuStrip : MenuStrip
    {
    }
}
