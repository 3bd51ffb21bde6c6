using System.ComponentModel;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// ツールバーの倍率コンボボックス
    /// マウスでアクティブ化される時に MouseActivate を発生させ、キャンセルされたらアクティブ化しない
    /// </summary>
    public class CustomScalingComboBox : ComboBox
    {
        private const int WM_MOUSEACTIVATE = 0x0021;
        private const int MA_NOACTIVATEANDEAT = 4;

        /// <summary>
        /// マウスでアクティブ化される時に発生する（Cancel でアクティブ化を止める）
        /// </summary>
        public event CancelEventHandler MouseActivate;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_MOUSEACTIVATE && this.MouseActivate != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                this.MouseActivate(this, e);
                if (e.Cancel)
                {
                    m.Result = (System.IntPtr)MA_NOACTIVATEANDEAT;
                    return;
                }
            }
            base.WndProc(ref m);
        }
    }
}
