using System.Windows.Forms;
using C1.Win.C1Command;

namespace FlexUnitTool
{
    /// <summary>
    /// 作業ウィンドウ（全体図・カウンタ詳細図）のタブページ
    /// ドッキング中はメインフレームのタブ、浮動中は FloatForm のタブに置かれる。どちらにも無い時は非表示。
    /// </summary>
    public class CustomDockingTabPage : C1DockingTabPage, WindowManager.IManagedWindow
    {
        private FormKind mKind = FormKind.None;

        /// <summary>
        /// 表示している図の種別
        /// </summary>
        public FormKind Kind
        {
            get { return mKind; }
            set { mKind = value; }
        }

        /// <summary>
        /// ウィンドウの種別
        /// </summary>
        public WindowManager.WindowType Type
        {
            get { return WindowManager.WindowType.WorkWindow; }
        }

        /// <summary>
        /// 浮動状態か
        /// </summary>
        public bool IsFloat
        {
            get { return this.FloatWindow != null; }
        }

        /// <summary>
        /// 非表示状態か（どのタブにも置かれていない）
        /// </summary>
        public bool IsHidden
        {
            get { return !(this.Parent is C1DockingTab); }
        }

        /// <summary>
        /// 浮動状態の時の浮動ウィンドウ
        /// </summary>
        public Form FloatWindow
        {
            get { return this.Parent == null ? null : this.Parent.FindForm() as FloatForm; }
        }

        /// <summary>
        /// ウィンドウを閉じる（非表示にする）
        /// </summary>
        public new void Hide()
        {
            Form floatWindow = this.FloatWindow;
            if (floatWindow != null)
            {
                floatWindow.Close();
                return;
            }
            C1DockingTab tab = this.Parent as C1DockingTab;
            if (tab != null)
            {
                tab.Close(this);
            }
        }

        /// <summary>
        /// ウィンドウを前面に出してアクティブにする
        /// </summary>
        public void Activate()
        {
            C1DockingTab tab = this.Parent as C1DockingTab;
            if (tab == null)
            {
                return;
            }
            Form floatWindow = this.FloatWindow;
            if (floatWindow != null)
            {
                floatWindow.Activate();
            }
            else if (tab.SelectedTab != this)
            {
                tab.SelectedTab = this;
            }
            WindowManager.GetInstance().SetActiveWindow(this);
        }
    }
}
