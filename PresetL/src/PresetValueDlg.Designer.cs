using System;
using System.Windows.Forms;
namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.PresetL
{
    public class PresetValueDlg : Form
    {
        public const long INPUT_RANGE_MIN = -2147483648;    //入力可能な最小値
        public const long INPUT_RANGE_MAX = 2147483647;     //入力可能な最大値

        private PresetLMgr m_PresetMgr;
        private long m_PresetValue;             //プリセット値
        private String m_szPresetValue;         //プリセット値テキスト
        private String m_szCH;                  //収集CH名
        private ushort m_usUnitCode;            //ユニットコード
        private bool m_bErrorFlg;               //エラーフラグ
        private bool m_bParentDlgCloseFlg;      //親ダイアログクローズフラグ

        //コンストラクタ
        public PresetValueDlg(String szCH, ushort usUnitCode, int lPresetValue)
        {
            m_PresetValue = 0;
            m_szPresetValue = string.Format("{0:d}", lPresetValue);
            m_szCH = szCH;
            m_usUnitCode = usUnitCode;
            m_bErrorFlg = false;
        }

        //初期設定
        public void Initialize(PresetLMgr presetMgr)
        {
            this.m_PresetMgr = presetMgr;

            Mileria.GXW3.Standard.Managed.FontSizeAdjustment.ChangeFontName(this, m_PresetMgr.GetFontName());
            if ("ko-KR" == m_PresetMgr.GetCulture() ||
                "zh-TW" == m_PresetMgr.GetCulture()){
                    int iDefaultFontSize = 8;
                    this.Font = new System.Drawing.Font(this.Font.Name, iDefaultFontSize, this.Font.Style, System.Drawing.GraphicsUnit.Point, this.Font.GdiCharSet, this.Font.GdiVerticalFont);
            }

            InitializeComponent();
            IntelliTextRenderCtrl.ChgTextRender(this.Controls);

            this.Text = m_PresetMgr.GetString(Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID.IDS_PRESETCHANGE);
            this.m_label_PresetChange.Text = m_szCH + m_PresetMgr.GetString(Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID.IDS_PRESETCHANGE_DIALOG_LABEL_MEASUREMENT_CH);
            this.m_label_NewPresetValue.Text = m_PresetMgr.GetString(Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID.IDS_PRESETCHANGE_DIALOG_LABEL_NEW_PRESET_VALUE);
            this.m_label_Explanation.Text = m_PresetMgr.GetString(Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID.IDS_PRESETCHANGE_DIALOG_LABEL_PRESET_CHANGE_EXPLANATION);
            this.m_btn_PresetChange.Text = m_PresetMgr.GetString(Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID.IDS_PRESETCHANGE_DIALOG_BUTTON_PRESET_CHANGE);
            this.m_btn_Cancel.Text = m_PresetMgr.GetString(Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID.IDS_PRESETCHANGE_DIALOG_BUTTON_CANCEL);
            this.m_textBox_PresetValue.Text = m_szPresetValue;
            this.m_textBox_PresetValue.MaxLength = 11;
            this.m_label_InputRange.Text = string.Format("(" + m_PresetMgr.GetString(Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID.IDS_PRESETCHANGE_DIALOG_LABEL_INPUT_RANGE) + ":" + INPUT_RANGE_MIN + "～" + INPUT_RANGE_MAX + ")");
        }

        /// <summary>
        /// 入力したプリセット値が英数字＋正負の記号チェック
        /// </summary>
        /// <param name="szString"></param>
        /// <returns>英数字＋正負の記号以外ならfalseを返します。</returns>
        public bool IsAscii(string szString)
        {
            Boolean bReturnFlag = true;

            int Length = szString.Length;
            for (int i = 0; i < Length; ++i)
            {
                if (szString[i] == '-' && i != 0)
                {
                    bReturnFlag = false;
                    break;
                }
                if (char.IsUpper(szString, i))
                {
                    bReturnFlag = false;
                    break;
                }
            }


            return bReturnFlag;
        }

        /// <summary>
        /// プリセット値を取得
        /// </summary>
        /// <returns></returns>
        public long GetPresetValue()
         {
             return m_PresetValue;
         }

        /// <summary>
        /// エラー判定処理
        /// </summary>
        /// <returns></returns>
        public bool IsError()
        {
            if(m_bErrorFlg || m_bParentDlgCloseFlg)
            {
                return true;
            }
            else
            {
                return false;
            } 
        }
        /// <summary>
        /// プリセット値設定OKボタンが押された
        /// </summary>
        private void OnPresetChange()
        {
            string szTmpMsg = "";
            string szCaption = "";

            m_bParentDlgCloseFlg = false;
            szCaption = m_PresetMgr.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)Mileria.GXW3.Resource.Common.StringID.IDS_COMMON_APPNAME);

            szTmpMsg = m_PresetMgr.GetString(Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID.IDS_PRESETCHANGE_DIALOG_MSGBOX_INPUT_RANGE_ERROR);                    

            if (m_PresetMgr.UnitEquipCheck())
            {
                if (m_textBox_PresetValue.Text.Length == 0 || this.IsAscii(m_textBox_PresetValue.Text) == false || "-" == m_textBox_PresetValue.Text)
                {
                    m_bErrorFlg = true;
                }
                else
                {
                    //入力値が設定範囲内ならばプリセット値に格納し、範囲を超えているならエラーメッセージを出力する。
                    long getPresetValue = System.Convert.ToInt64(m_textBox_PresetValue.Text);
                    if (INPUT_RANGE_MIN <= getPresetValue && INPUT_RANGE_MAX >= getPresetValue)
                    {
                        m_PresetValue = getPresetValue;
                    }
                    else
                    {
                        m_bErrorFlg = true;
                    }
                }
            }
            else
            {
                m_bParentDlgCloseFlg = true;    //親ダイアログを閉じる
            }

            if (m_bErrorFlg)
            {
                MessageBox.Show(szTmpMsg, szCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// フォームを閉じたとき
        /// </summary>
        private void PresetValueDlg_FormClosing_1(object sender, FormClosingEventArgs e)
        {
            if (m_bErrorFlg)
            {
                m_bErrorFlg = false;
                e.Cancel = true;
                this.m_textBox_PresetValue.Focus();
            }
        }

        /// <summary>
        /// OKボタンが押された
        /// </summary>
        private void m_btn_PresetChange_Click(object sender, System.EventArgs e)
        {
            OnPresetChange();

            if (m_bParentDlgCloseFlg)
            {
                m_PresetMgr.ParentDlgClose();
            }
        }

        /// <summary>
        /// Cancelボタンが押された
        /// </summary>
        private void m_btn_Cancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// テキストボックスにフォーカスがある時に押されたキーの設定
        /// </summary>
        private void m_textBox_PresetValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar))
            {
                //制御文字
                e.Handled = false;
            }
            else
            {
                if (e.KeyChar < '0' || '9' < e.KeyChar)     //0～9の数値以外
                {
                    if (e.KeyChar != 0x08 && e.KeyChar != '-')  //BackSpaceと-以外
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// テキストボックス「プリセット値」の値が変わった時
        /// </summary>
        private void m_textBox_PresetValue_TextChanged(object sender, System.EventArgs e)
        {
            String szNumericText = m_textBox_PresetValue.Text;
            if (szNumericText == "-" || szNumericText == "0" || string.IsNullOrEmpty(szNumericText))
            {
                m_szPresetValue = szNumericText;
            }
            else
            {
                //MSDN.次の数値形式の前にある 0 を無視 
                for (int c = 0; c < szNumericText.Length; c++)  
                {
                    if ("0" != szNumericText.Substring(c, 1)) { szNumericText = szNumericText.Substring(c); break; }
                }
                long itempValue = 0;
                //正負の数値以外
                if (!System.Text.RegularExpressions.Regex.IsMatch(szNumericText, @"^[0-9\-]+$") || (szNumericText.Length - szNumericText.Replace("-", "").Length) > 1 ||
                    !long.TryParse(szNumericText, out itempValue))
                {
                    m_textBox_PresetValue.Text = m_szPresetValue;
                }
                else //正負の数値
                {
                    m_textBox_PresetValue.Text = szNumericText;
                    m_szPresetValue = szNumericText;
                }
            }
        }

        /// <summary>
        /// ESCキーが押された時にダイアログを閉じる
        /// </summary>
        private void PresetValueDlg_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// プリセット値テキストボックスに入力できた時にOKボタンをデフォルトにする
        /// </summary>
        private void m_textBox_PresetValue_Enter(object sender, System.EventArgs e)
        {
            this.AcceptButton = m_btn_PresetChange;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.m_label_PresetChange = new System.Windows.Forms.Label();
            this.m_label_NewPresetValue = new System.Windows.Forms.Label();
            this.m_label_InputRange = new System.Windows.Forms.Label();
            this.m_label_Explanation = new System.Windows.Forms.Label();
            this.m_btn_PresetChange = new System.Windows.Forms.Button();
            this.m_btn_Cancel = new System.Windows.Forms.Button();
            this.m_textBox_PresetValue = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_label_PresetChange
            // 
            this.m_label_PresetChange.AutoSize = true;
            this.m_label_PresetChange.Location = new System.Drawing.Point(12, 9);
            this.m_label_PresetChange.Name = "m_label_PresetChange";
            this.m_label_PresetChange.Size = new System.Drawing.Size(98, 12);
            this.m_label_PresetChange.TabIndex = 0;
            this.m_label_PresetChange.Text = "CH1PresetChange";
            // 
            // m_label_NewPresetValue
            // 
            this.m_label_NewPresetValue.AutoSize = true;
            this.m_label_NewPresetValue.Location = new System.Drawing.Point(45, 33);
            this.m_label_NewPresetValue.Name = "m_label_NewPresetValue";
            this.m_label_NewPresetValue.Size = new System.Drawing.Size(89, 12);
            this.m_label_NewPresetValue.TabIndex = 0;
            this.m_label_NewPresetValue.Text = "NewPresetValue";
            // 
            // m_label_InputRange
            // 
            this.m_label_InputRange.AutoSize = true;
            this.m_label_InputRange.Location = new System.Drawing.Point(75, 55);
            this.m_label_InputRange.Name = "m_label_InputRange";
            this.m_label_InputRange.Size = new System.Drawing.Size(210, 12);
            this.m_label_InputRange.TabIndex = 0;
            this.m_label_InputRange.Text = "(InputRange:-2147483648～2147483647)";
            // 
            // m_label_Explanation
            // 
            this.m_label_Explanation.Location = new System.Drawing.Point(12, 81);
            this.m_label_Explanation.Name = "m_label_Explanation";
            this.m_label_Explanation.Size = new System.Drawing.Size(324, 42);
            this.m_label_Explanation.TabIndex = 0;
            this.m_label_Explanation.Text = "Attension";
            // 
            // m_btn_PresetChange
            // 
            this.m_btn_PresetChange.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btn_PresetChange.Location = new System.Drawing.Point(68, 126);
            this.m_btn_PresetChange.Name = "m_btn_PresetChange";
            this.m_btn_PresetChange.Size = new System.Drawing.Size(90, 24);
            this.m_btn_PresetChange.TabIndex = 2;
            this.m_btn_PresetChange.Text = "Change";
            this.m_btn_PresetChange.UseVisualStyleBackColor = true;
            this.m_btn_PresetChange.Click += new System.EventHandler(this.m_btn_PresetChange_Click);
            // 
            // m_btn_Cancel
            // 
            this.m_btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btn_Cancel.Location = new System.Drawing.Point(187, 126);
            this.m_btn_Cancel.Name = "m_btn_Cancel";
            this.m_btn_Cancel.Size = new System.Drawing.Size(90, 24);
            this.m_btn_Cancel.TabIndex = 3;
            this.m_btn_Cancel.Text = "Cancel";
            this.m_btn_Cancel.UseVisualStyleBackColor = true;
            this.m_btn_Cancel.Click += new System.EventHandler(this.m_btn_Cancel_Click);
            // 
            // m_textBox_PresetValue
            // 
            this.m_textBox_PresetValue.Location = new System.Drawing.Point(197, 30);
            this.m_textBox_PresetValue.Name = "m_textBox_PresetValue";
            this.m_textBox_PresetValue.Size = new System.Drawing.Size(100, 19);
            this.m_textBox_PresetValue.TabIndex = 1;
            this.m_textBox_PresetValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_textBox_PresetValue.TextChanged += new System.EventHandler(this.m_textBox_PresetValue_TextChanged);
            this.m_textBox_PresetValue.Enter += new System.EventHandler(this.m_textBox_PresetValue_Enter);
            this.m_textBox_PresetValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_textBox_PresetValue_KeyPress);
            // 
            // PresetLValueDlg
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(339, 160);
            this.Controls.Add(this.m_textBox_PresetValue);
            this.Controls.Add(this.m_btn_Cancel);
            this.Controls.Add(this.m_btn_PresetChange);
            this.Controls.Add(this.m_label_Explanation);
            this.Controls.Add(this.m_label_InputRange);
            this.Controls.Add(this.m_label_NewPresetValue);
            this.Controls.Add(this.m_label_PresetChange);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PresetLValueDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ChangePreset";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PresetValueDlg_FormClosing_1);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PresetValueDlg_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_label_PresetChange;
        private System.Windows.Forms.Label m_label_NewPresetValue;
        private System.Windows.Forms.Label m_label_InputRange;
        private System.Windows.Forms.Label m_label_Explanation;
        private System.Windows.Forms.Button m_btn_PresetChange;
        private System.Windows.Forms.Button m_btn_Cancel;
        private System.Windows.Forms.TextBox m_textBox_PresetValue;


    }
}
