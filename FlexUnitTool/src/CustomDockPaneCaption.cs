using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace FlexUnitTool
{
    /// <summary>
    /// ドッキングペインのキャプション（ペインの名前と閉じるボタン）
    /// </summary>
    class CustomDockPaneCaption : DockPaneCaptionBase
    {
        /// <summary>閉じるボタンを押している間true</summary>
        private bool closePressed = false;

        public CustomDockPaneCaption(DockPane pane)
            : base(pane)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>閉じるボタンの矩形</summary>
        private Rectangle CloseButtonRectangle
        {
            get { return new Rectangle(ClientSize.Width - ClientSize.Height + 2, 2, ClientSize.Height - 4, ClientSize.Height - 4); }
        }

        /// <summary>閉じるボタンを表示するか</summary>
        private bool CloseButtonVisible
        {
            get { return DockPane.ActiveContent != null && DockPane.ActiveContent.DockHandler.CloseButtonVisible; }
        }

        protected override int MeasureHeight()
        {
            return Font.Height + 6;
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            bool active = DockPane.IsActivated;
            e.Graphics.Clear(active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption);
            Color textColor = active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;

            Rectangle textRect = new Rectangle(4, 0, ClientSize.Width - 4, ClientSize.Height);
            if (CloseButtonVisible)
            {
                Rectangle button = CloseButtonRectangle;
                textRect.Width = button.Left - textRect.Left;
                using (Pen pen = new Pen(textColor))
                {
                    e.Graphics.DrawRectangle(pen, button);
                }
                TextRenderer.DrawText(e.Graphics, "×", Font, button, DockPane.ActiveContent.DockHandler.CloseButton ? textColor : SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
            }
            TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, textRect, textColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            //押されたペインをアクティブウィンドウにする（Windows ではライブラリが WM_MOUSEACTIVATE でペインをアクティブにし
            //ActiveContentChanged が起きるが、Mono では WM_MOUSEACTIVATE が来ず、ライブラリもフォーカスを追跡しない）
            WindowManager.GetInstance().SetActiveWindow(DockPane.ActiveContent as CustomDockContent);
            //閉じるボタン上ではペインのドラッグを始めない
            if (e.Button == MouseButtons.Left && CloseButtonVisible && CloseButtonRectangle.Contains(e.Location))
            {
                closePressed = true;
                return;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (closePressed)
            {
                closePressed = false;
                //閉じるボタンの上で離したらアクティブなコンテンツを閉じる（HideOnCloseなら隠す）
                if (CloseButtonVisible && DockPane.ActiveContent.DockHandler.CloseButton && CloseButtonRectangle.Contains(e.Location))
                {
                    DockPane.CloseActiveContent();
                }
                return;
            }
            base.OnMouseUp(e);
        }
    }
}
