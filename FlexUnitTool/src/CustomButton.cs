using System.Drawing;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 拡大縮小に対応したボタン
    /// </summary>
    public class CustomButton : Button, IScalable
    {
        /// <summary>初期表示座標</summary>
        public Point InitLocation { get; set; }

        /// <summary>初期表示サイズ</summary>
        public Size InitSize { get; set; }

        /// <summary>
        /// ボタンの表示文字列を取得する
        /// </summary>
        public string GetText()
        {
            return Text;
        }
    }
}
