/*
 * A TextBox used in unit controls for numeric entry. On focus it backs up its text; on Validating
 * it checks the text by box type, cancels focus loss on bad input, reports the range error through
 * MainFrame and restores the backup. UserAddress boxes show a gray placeholder and accept only
 * four-digit values from 1000 to 1099 (1098 for 32-bit parents). NormalTextBox boxes accept
 * numbers within InputMinVal to InputMaxVal, and ReadOnly boxes always pass. Enter without Alt
 * becomes Tab, and horizontal scroll messages are sent to the parent.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Policy;
using System.Reflection;
using log4net;
using log4net.Config;

namespace FlexUnitTool 
{
    public class CustumTextBox : TextBox, IScalable
    {
        /// <summary>
        /// Fixed range that Init gives UserAddress boxes; a 32-bit parent lowers the upper bound by
        /// one, to 1098.
        /// </summary>
        private const int USER_ADDRESS_INPUT_MIN_VAL = 1000;
        private const int USER_ADDRESS_INPUT_MAX_VAL = 1099;

        /// <summary>
        /// SendKeys notation for one Tab press, used to turn Enter into focus movement.
        /// </summary>
        private const string TAB_STRING = "{TAB}";

        /// <summary>
        /// Win32 message identifiers; WM_SYSKEYDOWN covers keys pressed while Alt is held.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_HSCROLL = 0x0114;

        static ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private TextBoxType mTextBoxType;
        private bool        mValCheck;
        private string      mStackName = "";
        /// <summary>
        /// Both bounds stay -1 until a constructor, Init or the properties set them.
        /// </summary>
        private long        mInputMinVal = -1;
        private long        mInputMaxVal = -1;
        private int         mDefaultValue;
        /// <summary>
        /// Text saved when the box gains focus; CheckedCustumTextBox hands it back as the value to
        /// restore after a failed check.
        /// </summary>
        private string      mBackupVal = "";
        /// <summary>
        /// Reset to false at the start of RecordAfterStatus, and set to true when the value fails a
        /// range or format check.
        /// </summary>
        private bool        mValidationStatus;

        /// <summary>
        /// ErrFlg holds the last RecordAfterStatus outcome (true on invalid input). AltKeyFlg
        /// records whether the last KeyDown had Alt held.
        /// </summary>
        public bool ErrFlg;
        public bool AltKeyFlg;

        public TextBoxType TBType
        {
            set { mTextBoxType = value; }
            get { return mTextBoxType; }
        }

        public string StackName
        {
            set { mStackName = value; }
            get { return mStackName; }
        }

        public long InputMinVal
        {
            set { mInputMinVal = value; }
            get { return mInputMinVal; }
        }

        public long InputMaxVal
        {
            set { mInputMaxVal = value; }
            get { return mInputMaxVal; }
        }

        public bool ValCheck
        {
            set { mValCheck = value; }
            get { return mValCheck; }
        }

        public string BackupVal
        {
            set { mBackupVal = value; }
            get { return mBackupVal; }
        }

        public System.Drawing.Point Position
        {
            get { return this.Location; }

            set{ this.Location = value; }
        }

        public bool ValidationStatus
        {
            set { mValidationStatus = value; }
            get { return mValidationStatus; }
        }

        /// <summary>
        /// 初期位置
        /// </summary>
        public System.Drawing.Point InitLocation { get; set; }

        /// <summary>
        /// 初期サイズ
        /// </summary>
        public System.Drawing.Size InitSize { get; set; }

        /// <summary>
        /// Init is not called here, so no name, type, font, text or range is applied; they must
        /// come through the properties.
        /// </summary>
        public CustumTextBox()
        {
            this.SuspendLayout();

            InitializeComponent();
            AddEvents();

            this.ResumeLayout();
        }

        /// <summary>
        /// 親ユニット、名前、TextBoxの種類を設定しカスタムテキストボックスを生成
        /// </summary>
        public CustumTextBox(UnitsBaseUC parent, string name, TextBoxType type)
        {
            // Only the parent's type decides this flag: any CamSwitch, or a CounterTimer or
            // Compare2 whose sub-kind is 32-bit signed or unsigned. It matters only for
            // UserAddress boxes, where Init then caps the range at 1098 instead of 1099.
            bool bit32Flag = false;

            CamSwitch camSw = parent as CamSwitch;
            if (camSw != null)
            {
                // CAMスイッチは必ずPSしか使用しないためtrueにします
                bit32Flag = true;
            }
            else
            {
                //カウンタタイマ
                CounterTimer counterTimer = parent as CounterTimer;
                if (counterTimer != null)
                {
                    if (counterTimer.MyCounterSubKind == CounterKind.CounterTimer32bit_signed ||
                        counterTimer.MyCounterSubKind == CounterKind.CounterTimer32bit_unsigned)
                    {
                        bit32Flag = true;
                    }
                }
                else
                {

                    //比較器
                    Compare2 compare = parent as Compare2;
                    if (compare != null)
                    {
                        if (compare.MyCounterSubKind == CounterKind.CounterTimer32bit_signed ||
                            compare.MyCounterSubKind == CounterKind.CounterTimer32bit_unsigned)
                        {
                            bit32Flag = true;
                        }
                    }
                }
            }
            
            // Layout is suspended while Init changes font and text, so the control lays out once
            // at ResumeLayout.
            this.SuspendLayout();

            InitializeComponent();
            Init(parent.DefaultName, name, type, true, bit32Flag );//ユーザー入力値チェックはtrue
            AddEvents();

            this.ResumeLayout();
        }

        /// <summary>
        /// 親ユニット、名前、TextBoxの種類、入力最小値、入力最大値、デフォルト値を設定しカスタムテキストボックスを生成
        /// </summary>
        public CustumTextBox(UnitsBaseUC parent, string name, TextBoxType type, long minVal, long maxVal, int defaultVal, bool valCheckFlg=true)
        {
            this.SuspendLayout();

            InitializeComponent();
            Init(parent.DefaultName, name, type, valCheckFlg );

            AddEvents();

            // Assigned after Init, so these bounds replace the UserAddress range that Init sets
            // for that type.
            mInputMinVal = minVal;
            mInputMaxVal = maxVal;
            mDefaultValue = defaultVal;

            this.ResumeLayout();
        }

        /// <summary>
        /// 水平スクロールのメッセージは親に通知
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // The message goes to the parent's window with the original wParam and a zero lParam,
            // and base processing is skipped, so the box does not scroll itself; Parent must
            // already be set.
            if (WM_HSCROLL == m.Msg)
            {
                //水平スクロールの場合は親に通知
                CommonClass.SendMessage(this.Parent.Handle, m.Msg, (int)m.WParam, 0);
            }
            else
            {
                base.WndProc(ref m);
            }
        }
        /// <summary>
        /// Ctrl+Tab、Ctrl+Shift+Tabを無効にする
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ( WM_KEYDOWN == msg.Msg || WM_SYSKEYDOWN == msg.Msg)
            {
                // Returning true marks the key handled, so exactly Ctrl+Tab and Ctrl+Shift+Tab
                // never reach the form's own key handling.
                if (((Keys.Tab | Keys.Control) == keyData) || ((Keys.Tab | Keys.Shift | Keys.Control) == keyData) )
                {
                    return true ;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void CustumTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter arrives as '\r'. Marking it and Escape handled stops the beep a single-line
            // box gives for them.
            if ('\r' == e.KeyChar || (char)Keys.Escape == e.KeyChar)
            {
                //エラー音を出ないように
                e.Handled = true;
            }
        }

        private void CustumTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter without Alt is replayed as Tab, so focus moves on and Validating runs
            // RecordAfterStatus; Alt+Enter is left alone.
            if (Keys.Enter == e.KeyCode && e.Alt == false)
            {
                System.Windows.Forms.SendKeys.Send(TAB_STRING);
            }
            if (true == e.Alt)
            {
                AltKeyFlg = true;
            }
            else
            {
                AltKeyFlg = false;
            }
        }

        //フォースを受け取る場合、テキストをバックアップ
        private void CustumTextBox_Enter(object sender, EventArgs e)
        {
            // UserAddress boxes drop the gray placeholder colour and back up only a real value,
            // never the placeholder text.
            if (TextBoxType.UserAddress == mTextBoxType)
            {
                //文字色を黒に変更
                this.ForeColor = System.Drawing.Color.Black;

                //デフォルト値が入っている場合バックアップ用の変数には空を設定する
                if (Properties.Resources.UserAddressDefaultText != this.Text)
                {
                    mBackupVal = this.Text;
                }
                else
                {
                    mBackupVal = "";
                }

                //入力値が範囲外か数値でない場合は空をセットする
                int val;
                // Example with 1000–1099: the placeholder does not parse, so the box is cleared
                // with an empty backup. "1050" is backed up and selected. "2000" is backed up,
                // then cleared.
                if(int.TryParse(this.Text, out val))
                {
                    if (val < mInputMinVal || val > mInputMaxVal)
                    {
                        this.Text = "";
                        return;
                    }

                    //入力値を選択
                    this.SelectAll();
                }
                else
                {
                    this.Text = "";
                }



            }
            else if (TextBoxType.NormalTextBox == mTextBoxType)
            {
                // NormalTextBox backs up whatever it shows; ReadOnly and other types keep their
                // earlier backup.
                mBackupVal = this.Text;
            }
        }

        /// <summary>
        /// 入力値をチェックし、不正の場合はバックアップ値に戻す
        /// </summary>
        public void RecordAfterStatus(object sender, CancelEventArgs e)
        {
            // Status and the shared error message are cleared first, so a message from an earlier
            // check is not shown for this one.
            ValidationStatus = false;
            string backupVal = "";


            //エラーメッセージ初期化
            MainFrame.mInputErrorMsg = "";

            if (false == CheckedCustumTextBox(ref backupVal))
            {
                // Cancelling Validating keeps focus in the box. The text is then replaced by the
                // backup chosen by CheckedCustumTextBox, which is empty for a UserAddress box with
                // no earlier value.
                e.Cancel = true;
                ValidationStatus = true;
                ErrFlg = true;//入力値が不正

                MainFrame.ErrorMsgboxShow(false);


                //通常テキストボックスの場合
                if (TextBoxType.NormalTextBox == mTextBoxType)
                {
                    //バックアップ値を反映
                    this.Text = backupVal;

                    //入力値選択
                    this.SelectAll();
                }
                else
                {
                    //バックアップ値を反映
                    this.Text = backupVal;

                    //通常ビット値のフォントの色を黒に変更
                    this.ForeColor = System.Drawing.Color.Black;

                    //入力値選択
                    this.SelectAll();
                }
            }
            else
            {
                ErrFlg = false;//入力値が正常
            }
        }

        /// <summary>
        /// 入力値が不正の場合、エラーを表示せずに有効範囲内の値に変更する
        /// </summary>
        public void RecordAfterStatusNoError(object sender, CancelEventArgs e)
        {
            // Unlike RecordAfterStatus, this neither cancels nor shows a message box, though
            // CheckedCustumTextBox may still set ValidationStatus and MainFrame.mInputErrorMsg.
            string backupVal = "";

            if (false == CheckedCustumTextBox(ref backupVal))
            {
                long val  = mInputMinVal;
                // TryParse writes 0 for non-numeric text, so the initial value is not kept.
                // Anything above the maximum clamps to it, and every other failure becomes the
                // minimum. Example with 1000–1099: "1200" gives "1099", "abc" gives "1000", and
                // "0999", trimmed to "999", gives "1000".
                long.TryParse(this.Text, out val);
                if (val > mInputMaxVal)
                {
                    val = mInputMaxVal;
                }
                else
                {
                    val = mInputMinVal;
                }
                //有効範囲内にする
                this.Text = val.ToString();
            }
        }

        private void InitializeComponent()
        {

        }

        /// <summary>
        /// Each constructor calls this once; a second call would attach every handler twice.
        /// </summary>
        private void AddEvents()
        {
            this.Enter    += new System.EventHandler(CustumTextBox_Enter);
            this.Validating += new System.ComponentModel.CancelEventHandler(RecordAfterStatus);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(CustumTextBox_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(CustumTextBox_KeyPress);
        }

        /// <summary>
        /// The font comes from the unit font configuration for the three known types. Any other
        /// type gets no font, text or range here, and bit32Flag affects only UserAddress.
        /// </summary>
        private void Init(string parentName, string name, TextBoxType type, bool valCheckFlg, bool bit32Flag = false)
        {
            StackName = parentName;
            Name = name;
            mTextBoxType = type;
            mValCheck = valCheckFlg;

            //フォント設定　テキストボックス
            DataManage dataMng = DataManage.GetInstance();

            //通常テキストボックスの場合
            if (TextBoxType.NormalTextBox == mTextBoxType)
            {
                FontConfig config = dataMng.GetFontConfig(FontPointConfig.unitFont);                
                this.Font = new System.Drawing.Font(config.fontName, config.point);

                this.Text = mDefaultValue.ToString();
                this.ForeColor = System.Drawing.Color.Black;

            }
            //ユーザーアドレスの場合
            else if (TextBoxType.UserAddress == mTextBoxType)
            {
                FontConfig config = dataMng.GetFontConfig(FontPointConfig.unitFont);
                this.Font = new System.Drawing.Font(config.fontName, config.point);

                // The gray placeholder marks an empty value, and the Enter handler and
                // CheckedCustumTextBox compare against this exact resource text. The range set
                // below is 1000–1099, or 1000–1098 when bit32Flag is set.
                this.Text = Properties.Resources.UserAddressDefaultText;
                this.ForeColor = System.Drawing.Color.Gray;

                //最小値、最大値を設定
                mInputMinVal = USER_ADDRESS_INPUT_MIN_VAL;

                //カウンターの場合と普通の場合の最大値
                mInputMaxVal = (bit32Flag == true) ? (USER_ADDRESS_INPUT_MAX_VAL - 1) : USER_ADDRESS_INPUT_MAX_VAL;
            }
            //読み取り専用
            else if (TextBoxType.ReadOnly == mTextBoxType)
            {
                FontConfig config = dataMng.GetFontConfig(FontPointConfig.unitFont);
                this.Font = new System.Drawing.Font(config.fontName, config.point);

                this.Text  = mDefaultValue.ToString();
                this.ForeColor = System.Drawing.Color.Black;

            }
        }

        /// <summary>
        /// タイプ別で異なるチエックを行う
        /// </summary>
        private bool CheckedCustumTextBox(ref string backupVal)
        {
            // Returns true when the text is acceptable. On false, backupVal holds the text to
            // restore, and MainFrame.mInputErrorMsg holds the range message unless restFlag was
            // set. The check can rewrite Text itself by trimming leading zeros and spaces and by
            // putting in default text. ReadOnly and other types always return true.
            bool ret        = true;
            long val;
            bool restFlag   = false;
            string lsatChar = "";


            //ユーザーパラメータアドレスの場合----------------------------------
            if (TextBoxType.UserAddress == mTextBoxType)
            {
                //TextBoxの文字が空の場合デフォルトに戻す
                if (String.IsNullOrEmpty(this.Text))
                {
                    // An emptied UserAddress box counts as valid and shows the gray placeholder
                    // again.
                    this.Text = Properties.Resources.UserAddressDefaultText;
                    //デフォルト値の場合文字色をグレーに変更
                    this.ForeColor = System.Drawing.Color.Gray;
                }
                //デフォルト値の場合、無視する。数字やアルファベットの場合判定
                else if (Properties.Resources.UserAddressDefaultText != this.Text)
                {
                    // val is parsed before trimming; TryParse leaves 0 for non-numeric text, and
                    // the test below rejects that.
                    long.TryParse(this.Text, out val);


                    // Zeros are trimmed before spaces, and the result must be exactly four
                    // characters: "01050" passes as "1050", while "999" or "10500" fail.
                    this.Text = this.Text.TrimStart('0');
                    this.Text = this.Text.TrimStart(' ');
                    //入力値が0の場合か、テキストボックスの文字列の長さが4文字ではない場合
                    if (val == 0 || this.Text.Length != 4)
                    {
                        //バックアップが空の場合
                        if (String.IsNullOrEmpty(mBackupVal) || mBackupVal.Equals(Properties.Resources.UserAddressDefaultText))
                        {
                            //現在の入力文字とバックアップ文字が共デフォルト文字だったら
                            if (this.Text.Equals(mBackupVal) && mBackupVal.Equals(Properties.Resources.UserAddressDefaultText))
                            {
                                // restFlag keeps the range message from being set for this case.
                                restFlag = true;

                                this.Text = string.Empty;
                                this.Text = Properties.Resources.UserAddressDefaultText;
                                //デフォルト値の場合文字色をグレーに変更
                                this.ForeColor = System.Drawing.Color.Gray;
                                
                            }
                            // An empty backup makes RecordAfterStatus clear the box.
                            backupVal = string.Empty;

                            ret = false;
                        }
                        //バックアップが入っている場合、バックアップの値を再設定
                        else
                        {
                            // Otherwise the value saved on focus is restored.
                            backupVal = mBackupVal;
                            ret = false;
                        }
                    }
                    //有効範囲外の場合は禁止
                    else if (val < mInputMinVal || val > mInputMaxVal)
                    {
                        // Four digits but outside the range, for example 1099 when a 32-bit parent
                        // limits it to 1098.
                        backupVal = mBackupVal;

                        ret = false;
                        ValidationStatus = true;
                    }
                }
            }
            //通常テキストボックスの場合-------------------------------------------------
            else if (TextBoxType.NormalTextBox == mTextBoxType)
            {
                //最後の文字を取得
                if (this.Text.Length > 0)
                {
                    // The last character is kept before trimming, so an all-zero entry like "000",
                    // which trims to nothing, can be told apart from an empty box.
                    lsatChar = this.Text.Substring(this.Text.Length - 1, 1);
                }

                this.Text = this.Text.TrimStart('0');
                this.Text = this.Text.TrimStart(' ');


                //テキストボックスに文字列が入っていない場合はデフォルト値に変更する
                if (string.IsNullOrEmpty(this.Text))
                {
                    // Example: with range 1–100, "00" trims to empty, its last character is 0, and
                    // 0 is below 1, so the check fails. With range 0–100, that input or a truly
                    // empty box shows NormalTextBoxDefaultText instead.
                    bool    zeroFlg = false;
                    //0が範囲外の場合はエラーにする
                    if (long.TryParse(lsatChar, out val))
                    {
                        if (0 == val)
                        {
                            if (val < mInputMinVal || val > mInputMaxVal)
                            {
                                backupVal   = mBackupVal;
                                ret         = false;
                                ValidationStatus = true;
                                zeroFlg     = true;
                            }
                        }
                    }

                    if (false == zeroFlg)
                    {
                        this.Text = Properties.Resources.NormalTextBoxDefaultText;
                    }

                }
                //文字列を数字に変換可能な場合
                else if (long.TryParse(this.Text, out val))
                {
                    // Negative numbers parse as well and are checked like any other value.
                    if (val < mInputMinVal || val > mInputMaxVal)
                    {
                        backupVal = mBackupVal;
                        ret = false;
                        ValidationStatus = true;
                    }
                    else if (val == 0)
                    {
                        // Rewrites a zero that survived trimming, such as "-0", as plain "0".
                        this.Text = val.ToString();
                    }
                }
                //文字列を数字に変換できない場合
                else if (false == long.TryParse(this.Text, out val))
                {
                    // Any text that is not a whole number, decimals included, fails and restores
                    // the backup.
                    backupVal = mBackupVal;
                    ret = false;
                    ValidationStatus = true;
                }
            }

            //入力値が不正の場合エラーメッセージを設定
            if (false == ret && false == restFlag)
            {
                // Built from the InputRangeErr format with the current minimum and maximum, even
                // when the failure was a format or length error.
                MainFrame.mInputErrorMsg = (String.Format(Properties.Resources.InputRangeErr, Convert.ToString(mInputMinVal), Convert.ToString(mInputMaxVal)));
            }

            return ret;
        }
    }
}
