using System.Drawing;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 拡大縮小に対応したラベル
    /// </summary>
    public class CustomLabel : Label, IScalable
    {
        /// <summary>初期表示座標</summary>
        public Point InitLocation { get; set; }

        /// <summary>初期表示サイズ</summary>
        public Size InitSize { get; set; }
    }
}
