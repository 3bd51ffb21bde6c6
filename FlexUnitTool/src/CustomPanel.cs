using System.Drawing;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// ユニット等を配置する拡大縮小対応のパネル
    /// </summary>
    public class CustomPanel : Panel, IScalable
    {
        public delegate void CustomPanel_MouseClick_EventHandler(object sender, MouseEventArgs e);
        public event CustomPanel_MouseClick_EventHandler CustomPanelMouseClick;
        public delegate void CustomPanel_MouseMove_EventHandler(object sender, MouseEventArgs e);
        public event CustomPanel_MouseMove_EventHandler CustomPanelMouseMove;

        /// <summary>初期表示座標</summary>
        public Point InitLocation { get; set; }

        /// <summary>初期表示サイズ</summary>
        public Size InitSize { get; set; }

        public CustomPanel()
        {
            DoubleBuffered = true;
        }

        public CustomPanel(Point location, Size size)
            : this()
        {
            Location = location;
            Size = size;
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// 現在の表示座標・サイズを初期値として記憶する
        /// </summary>
        public void InitScale()
        {
            InitLocation = Location;
            InitSize = Size;
        }

        /// <summary>
        /// 配置されたコントロールを倍率に合わせた位置・サイズにする
        /// </summary>
        /// <param name="scale">倍率</param>
        public void ChangeScale(double scale)
        {
            SuspendLayout();
            foreach (Control control in Controls)
            {
                UnitsBaseUC unit = control as UnitsBaseUC;
                if (unit != null)
                {
                    unit.ChangeScale((float)scale);
                    continue;
                }
                IScalable scalable = control as IScalable;
                if (scalable != null)
                {
                    control.Location = new Point((int)(scalable.InitLocation.X * scale), (int)(scalable.InitLocation.Y * scale));
                    control.Size = new Size((int)(scalable.InitSize.Width * scale), (int)(scalable.InitSize.Height * scale));
                }
            }
            ResumeLayout();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (CustomPanelMouseClick != null)
            {
                CustomPanelMouseClick(this, e);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (CustomPanelMouseMove != null)
            {
                CustomPanelMouseMove(this, e);
            }
        }
    }
}
