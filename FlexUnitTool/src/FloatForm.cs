/*
 * Tool window that floats one docking tab page. It hosts a CustomDockingTab that fills the form
 * and turns user gestures into two events. ContextMenuShow fires for a right click on a tab or on
 * the title bar. WindowDocking fires for a left double-click on a tab or on the title bar. Owners
 * subscribe to these events and move the page with AddTabPage and RemoveTabPage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 浮動状態の作業ウィンドウ
    /// </summary>
    public class FloatForm : Form
    {
        private const int WM_NCLBUTTONDBLCLK = 0x00A3;
        private const int WM_NCRBUTTONDOWN = 0x00A4;
        private const int HTCAPTION = 2;

        private readonly CustomDockingTab mTab;
        private CustomDockingTabPage mPage;

        /// <summary>
        /// コンテキストメニュー表示要求（sender:表示先コントロール e:MouseEventArgs）
        /// </summary>
        public event EventHandler ContextMenuShow;

        /// <summary>
        /// ドッキング要求
        /// </summary>
        public event EventHandler WindowDocking;

        public FloatForm()
        {
            this.ShowInTaskbar = false;
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.KeyPreview = false;

            mTab = new CustomDockingTab();
            mTab.Dock = DockStyle.Fill;
            mTab.ShowToolTips = true;
            mTab.MouseUp += new MouseEventHandler(this.Tab_MouseUp);
            mTab.DoubleClick += new EventHandler(this.Tab_DoubleClick);
            this.Controls.Add(mTab);
        }

        /// <summary>
        /// タブページを載せる
        /// </summary>
        public void AddTabPage(CustomDockingTabPage page)
        {
            mPage = page;
            this.Text = page.Text;
            mTab.Controls.Add(page);
        }

        /// <summary>
        /// 載せているタブページ
        /// </summary>
        public CustomDockingTabPage GetTabPage()
        {
            return mPage;
        }

        /// <summary>
        /// タブページを降ろす
        /// </summary>
        public void RemoveTabPage()
        {
            // The page is removed only while mTab still parents it, so a second call, or a page
            // already moved elsewhere, is left alone. mPage keeps the reference, so GetTabPage
            // still returns the page afterwards.
            if (mPage != null && mPage.Parent == mTab)
            {
                mTab.Controls.Remove(mPage);
            }
        }

        private void Tab_MouseUp(object sender, MouseEventArgs e)
        {
            // Raised only when the right button is released, the tab reports a hot page and
            // someone has subscribed. The sender is the tab control.
            if (e.Button == MouseButtons.Right && mTab.GetHotTabPage() != null && this.ContextMenuShow != null)
            {
                this.ContextMenuShow(mTab, e);
            }
        }

        private void Tab_DoubleClick(object sender, EventArgs e)
        {
            MouseEventArgs me = e as MouseEventArgs;
            if (me != null && me.Button == MouseButtons.Left && mTab.GetHotTabPage() != null && this.WindowDocking != null)
            {
                this.WindowDocking(this, EventArgs.Empty);
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Caption double-clicks and caption right presses are handled here and return without
            // calling base.WndProc, so Windows' default handling of those messages does not run.
            if (m.Msg == WM_NCLBUTTONDBLCLK && (int)m.WParam == HTCAPTION && this.WindowDocking != null)
            {
                // タイトルバーのダブルクリックでドッキング
                this.WindowDocking(this, EventArgs.Empty);
                return;
            }
            if (m.Msg == WM_NCRBUTTONDOWN && (int)m.WParam == HTCAPTION && this.ContextMenuShow != null)
            {
                // Cursor.Position is in screen coordinates. Converting it to client coordinates
                // gives the same frame as the tab's mouse events.
                Point p = this.PointToClient(Cursor.Position);
                this.ContextMenuShow(this, new MouseEventArgs(MouseButtons.Right, 1, p.X, p.Y, 0));
                return;
            }
            base.WndProc(ref m);
        }
    }
}
