/*
 * Edits the start I/O number as four hex digits, prefilled with the current value. OK runs the
 * text through IONumberCheckUtility.TryParseStrToIONumber and checks the result with
 * IsValidIONumber. If it passes, the dialog stores it upper-cased in StartIONumber and closes with
 * OK. Otherwise it shows a message and stays open with focus on the box. Cancel closes with Cancel
 * and leaves StartIONumber at the value passed in.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 先頭I/O番号設定画面
    /// 起動時と同じ規則(4桁の16進数、先頭と末尾は0、上位2桁はFF以外)で入力を確認する。
    /// </summary>
    public class StartIOSettingDlg : Form
    {
        private Label mLabel;
        private TextBox mIONumberTextBox;
        private Button mOKButton;
        private Button mCancelButton;

        /// <param name="strIONumber">現在の先頭I/O番号(4桁の16進数)</param>
        public StartIOSettingDlg(string strIONumber)
        {
            InitializeComponent();
            this.Text = Properties.Resources.MenuOnlineStartIOSetting.Replace("&", "");
            this.mLabel.Text = Properties.Resources.StartIONumber_StatusBar;
            this.mIONumberTextBox.Text = strIONumber;
            // Set to the passed value, so a cancelled dialog reports the number it started with.
            this.StartIONumber = strIONumber;
        }

        /// <summary>
        /// 設定された先頭I/O番号(4桁の16進数)
        /// </summary>
        public string StartIONumber { get; private set; }

        /// <summary>
        /// 先頭I/O番号として正しいか
        /// </summary>
        private static bool IsValidIONumber(string strIONumber)
        {
            // Examples: 0120 passes, 1230 fails on the first digit, 0121 fails on the last digit,
            // and 0FF0 and 0ff0 both fail because the middle-pair check ignores case.
            Regex regex = new Regex("^[a-fA-F0-9]{4}$");
            return regex.IsMatch(strIONumber) && (strIONumber[0] == '0') && (strIONumber[3] == '0')
                && !strIONumber.Substring(1, 2).Equals("FF", StringComparison.OrdinalIgnoreCase);
        }

        private void mOKButton_Click(object sender, EventArgs e)
        {
            string strIONumber = IONumberCheckUtility.TryParseStrToIONumber(this.mIONumberTextBox.Text);
            if (!IsValidIONumber(strIONumber))
            {
                MessageBox.Show(this, Properties.Resources.Invalid_IO_Number, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.mIONumberTextBox.Focus();
                return;
            }
            // Stored upper-case however the converted text is cased.
            this.StartIONumber = strIONumber.ToUpper();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.mLabel = new Label();
            this.mIONumberTextBox = new TextBox();
            this.mOKButton = new Button();
            this.mCancelButton = new Button();
            this.SuspendLayout();

            this.mLabel.AutoSize = true;
            this.mLabel.Location = new Point(12, 16);

            this.mIONumberTextBox.Location = new Point(130, 12);
            this.mIONumberTextBox.Size = new Size(80, 20);
            this.mIONumberTextBox.MaxLength = 4;
            this.mIONumberTextBox.CharacterCasing = CharacterCasing.Upper;
            this.mIONumberTextBox.Name = "mIONumberTextBox";

            this.mOKButton.Location = new Point(54, 48);
            this.mOKButton.Size = new Size(75, 23);
            this.mOKButton.Text = Properties.Resources.OK;
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Click += new EventHandler(this.mOKButton_Click);

            this.mCancelButton.Location = new Point(135, 48);
            this.mCancelButton.Size = new Size(75, 23);
            this.mCancelButton.Text = Properties.Resources.WatchRegistDlgCancel;
            this.mCancelButton.DialogResult = DialogResult.Cancel;

            this.ClientSize = new Size(224, 84);
            this.Controls.Add(this.mLabel);
            this.Controls.Add(this.mIONumberTextBox);
            this.Controls.Add(this.mOKButton);
            this.Controls.Add(this.mCancelButton);
            this.AcceptButton = this.mOKButton;
            this.CancelButton = this.mCancelButton;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "StartIOSettingDlg";
            this.ResumeLayout(false);
        }
    }
}
