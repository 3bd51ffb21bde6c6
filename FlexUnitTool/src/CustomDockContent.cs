using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace FlexUnitTool
{
    /// <summary>
    /// ドッキングウィンドウ（ナビゲーション・部品選択・イメージマップ・ウォッチ・作業領域）
    /// </summary>
    public class CustomDockContent : DockContent, WindowManager.IManagedWindow
    {
        /// <summary>
        /// ウィンドウの種別
        /// </summary>
        public WindowManager.WindowType Type
        {
            get { return WindowManager.WindowType.DockingWindow; }
        }

        /// <summary>
        /// 浮動状態の時の浮動ウィンドウ
        /// </summary>
        public Form FloatWindow
        {
            get
            {
                if (this.IsFloat && this.Pane != null)
                {
                    return this.Pane.FloatWindow;
                }
                return null;
            }
        }

        /// <summary>
        /// タブに表示する文字列（ウィンドウのテキストに関わらず固定）
        /// </summary>
        public string FixedTabText
        {
            get { return this.TabText; }
            set { this.TabText = value; }
        }
    }
}
