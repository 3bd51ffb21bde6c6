/*
 * A picture box that passes horizontal scroll messages on to its parent instead of handling them
 * itself. It can also record its current position and size as a baseline for scaling. InitScale
 * copies Location and Size into InitLocation and InitSize, so it has to run before a resize
 * changes them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 拡大縮小に対応したピクチャボックスです。
    /// </summary>
    public class CustomPictureBox : System.Windows.Forms.PictureBox, IScalable
    {
        /// <summary>
        /// 水平スクロールメッセージ
        /// </summary>
        private const int WM_HSCROLL = 0x0114;

        /// <summary>
        /// 初期表示座標
        /// </summary>
        public System.Drawing.Point InitLocation { get; set; }

        /// <summary>
        /// 初期表示サイズ
        /// </summary>
        public System.Drawing.Size InitSize { get; set; }

        /// <summary>
        /// CustomPictureBoxクラスのコンストラクタです。
        /// </summary>
        public CustomPictureBox()
        {
        }

        /// <summary>
        /// ウィンドウプロシージャ
        /// </summary>
        /// <param name="m">Windowsメッセージ</param>
        protected override void WndProc(ref Message m)
        {
            // 水平スクロールは親コントロールへ転送する
            if (WM_HSCROLL == m.Msg)
            {
                // The wParam of WM_HSCROLL carries the scroll code and thumb position and is
                // forwarded unchanged. lParam is sent as zero, which marks the message as coming
                // from a standard window scroll bar. Parent must be set, since its handle is read
                // here.
                CommonClass.SendMessage(this.Parent.Handle, m.Msg, (int)m.WParam, 0);
                // Returning here skips base.WndProc, so the picture box itself never processes the
                // horizontal scroll.
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// 初期表示サイズ・初期表示座標を初期化するメソッドです。
        /// </summary>
        /// <remarks>
        /// リサイズ時に、初期表示サイズ・初期表示座標を一時保存しておきます。
        /// </remarks>
        public void InitScale()
        {
            this.InitLocation = this.Location;
            this.InitSize = this.Size;
        }
    }
}
