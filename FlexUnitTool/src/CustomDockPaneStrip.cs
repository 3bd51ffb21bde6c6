using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace FlexUnitTool
{
    /// <summary>
    /// ドッキングペインのタブ帯（ペインのコンテンツをタブで表示し、クリックで切り替える）
    /// </summary>
    class CustomDockPaneStrip : DockPaneStripBase
    {
        /// <summary>タブ内の文字の左右の余白</summary>
        private const int TAB_MARGIN = 6;

        public CustomDockPaneStrip(DockPane pane)
            : base(pane)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override int MeasureHeight()
        {
            //ツールウィンドウはコンテンツが1つならキャプションに名前が出るのでタブ帯を出さない
            if (Appearance == DockPane.AppearanceStyle.ToolWindow && Tabs.Count <= 1)
            {
                return 0;
            }
            return Font.Height + 6;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            //押したタブのコンテンツをアクティブウィンドウにする（CustomDockPaneCaption.OnMouseDown と同じく、Mono では起きない ActiveContentChanged の代わり）
            WindowManager.GetInstance().SetActiveWindow(DockPane.ActiveContent as CustomDockContent);
        }

        protected override void EnsureTabVisible(IDockContent content)
        {
            //タブはスクロールしないので再描画のみ
            Invalidate();
        }

        protected override int HitTest(Point point)
        {
            for (int i = 0; i < Tabs.Count; i++)
            {
                if (GetTabBounds(Tabs[i]).Contains(point))
                {
                    return i;
                }
            }
            return -1;
        }

        public override GraphicsPath GetOutline(int index)
        {
            //ドラッグ中のドッキング先としてペイン全体の枠を示す
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(DockPane.RectangleToScreen(DockPane.DisplayingRectangle));
            return path;
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            //タブを左から文字幅で並べる
            int x = 0;
            for (int i = 0; i < Tabs.Count; i++)
            {
                int width = TextRenderer.MeasureText(Tabs[i].Content.DockHandler.TabText ?? "", Font).Width + TAB_MARGIN * 2;
                if (Tabs[i] == tab)
                {
                    return new Rectangle(x, 0, width, ClientSize.Height);
                }
                x += width;
            }
            return Rectangle.Empty;
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(SystemColors.Control);
            for (int i = 0; i < Tabs.Count; i++)
            {
                IDockContent content = Tabs[i].Content;
                Rectangle rect = GetTabBounds(Tabs[i]);
                bool active = (content == DockPane.ActiveContent);
                e.Graphics.FillRectangle(active ? SystemBrushes.Window : SystemBrushes.ControlLight, rect);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                TextRenderer.DrawText(e.Graphics, content.DockHandler.TabText, Font, rect, SystemColors.ControlText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }
    }
}
