/*
 * Shows a modal, uncancellable progress dialog with a marquee bar while a unit or project transfer
 * runs. The constructor titles it from the transfer mode and centres it on the owner. OnShown
 * signals the shared event so another thread knows the dialog is up. Every close attempt is
 * cancelled until FinalProc marks the transfer finished and turns the result array into OK or
 * Abort.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// データ転送中画面(ユニット書込み/読出し/照合、プロジェクト照合)
    /// 別スレッドで ShowDialog し、表示されたら GetManualResetEvent がセットされる。
    /// 転送が終わったら FinalProc(結果) を BeginInvoke して閉じる。
    /// </summary>
    public class DataTransForm : Form
    {
        public delegate void DataTransFinal_Delegate(uint[] ch);

        /// <summary>
        /// Starts unsignalled. Dispose closes this handle, so any wait on it must happen before the
        /// form is disposed.
        /// </summary>
        private readonly ManualResetEvent mShownEvent = new ManualResetEvent(false);
        /// <summary>
        /// Only FinalProc sets this. Until then OnFormClosing cancels every close, including
        /// Alt+F4.
        /// </summary>
        private bool mFinal;
        private Label mMessageLabel;
        private ProgressBar mProgressBar;

        /// <param name="owner">メイン画面(中央に表示する)</param>
        /// <param name="mode">転送モード</param>
        public DataTransForm(MainFrame owner, TransMode mode)
        {
            InitializeComponent();

            // Removes mnemonic ampersands from the menu resource, so "Unit &Read" becomes "Unit
            // Read".
            string title = GetTitle(mode).Replace("&", "");
            this.Text = title;
            this.mMessageLabel.Text = title;

            if (owner != null)
            {
                Rectangle bounds = owner.Bounds;
                this.StartPosition = FormStartPosition.Manual;
                // Centres the form with integer division. For example, owner Left 100 and Width
                // 800 with a form Width of 336 gives X = 100 + 464/2 = 332.
                this.Location = new Point(bounds.Left + ((bounds.Width - this.Width) / 2), bounds.Top + ((bounds.Height - this.Height) / 2));
            }
        }

        /// <summary>
        /// 画面が表示されたらセットされるイベント
        /// </summary>
        public ManualResetEvent GetManualResetEvent
        {
            get { return mShownEvent; }
        }

        /// <summary>
        /// 転送終了：結果(uint[3])がすべて正常ならOK、それ以外はAbortで閉じる
        /// </summary>
        public void FinalProc(uint[] ch)
        {
            mFinal = true;
            // Any nonzero element gives Abort, so {0,0,1} closes with Abort. An empty array gives
            // OK, and a null array makes TrueForAll throw.
            this.DialogResult = Array.TrueForAll(ch, value => 0 == value) ? DialogResult.OK : DialogResult.Abort;
            this.Close();
        }

        private static string GetTitle(TransMode mode)
        {
            switch (mode)
            {
                case TransMode.UnitWriteFPGA:
                    return Properties.Resources.MenuOnlineUnitWrite;
                case TransMode.UnitWriteFlash_FPGA:
                    return Properties.Resources.MenuOnlineUnitWriteFlash;
                case TransMode.UnitRead:
                    return Properties.Resources.MenuOnlineUnitRead;
                case TransMode.UnitVerify:
                    return Properties.Resources.MenuOnlineUnitVerify;
                case TransMode.ProjectVerify:
                    return Properties.Resources.MenuProjectCompare;
                default:
                    return ConstClass.APPLICATION_NAME;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The event is set after the base call, so the form's Shown handlers have already run
            // when waiters wake.
            mShownEvent.Set();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // 転送中はユーザ操作で閉じない
            if (!mFinal)
            {
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Runs only on explicit disposal, not during finalization.
                mShownEvent.Close();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mMessageLabel = new Label();
            this.mProgressBar = new ProgressBar();
            this.SuspendLayout();

            this.mMessageLabel.AutoSize = false;
            this.mMessageLabel.Location = new Point(12, 12);
            this.mMessageLabel.Size = new Size(296, 20);
            this.mMessageLabel.TextAlign = ContentAlignment.MiddleLeft;

            this.mProgressBar.Location = new Point(12, 40);
            this.mProgressBar.Size = new Size(296, 18);
            this.mProgressBar.Style = ProgressBarStyle.Marquee;

            this.ClientSize = new Size(320, 72);
            this.Controls.Add(this.mMessageLabel);
            this.Controls.Add(this.mProgressBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Name = "DataTransForm";
            this.ResumeLayout(false);
        }
    }
}
