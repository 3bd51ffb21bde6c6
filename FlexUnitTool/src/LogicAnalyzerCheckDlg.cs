/*
 * Asks the user to confirm a write with Yes or No, showing a localized message, an exclamation
 * icon and a check box. Initialize must run before the dialog is shown, because the constructor
 * only builds the controls and applies the configured font. After the dialog closes, callers read
 * the check box choice through GetWriteToFlash.
 */
using System;
using System.Windows.Forms;

namespace FlexUnitTool
{
    public partial class LogicAnalyzerCheckDlg : Form
    {
        public LogicAnalyzerCheckDlg()
        {
            InitializeComponent();
            var info = DataManage.GetInstance().GetFontConfig(FontPointConfig.unitFont);
            this.Font = new System.Drawing.Font(info.fontName, info.point);
        }
        public void Initialize()
        {
            Text = Properties.Resources.ProgressTitleWrite;
            m_label_guidance.Text = Properties.Resources.LogicAnalyzer_Write_ChkMsg;
            m_checkBox_WriteTo_Flash.Text = Properties.Resources.LogicAnalyzer_ChkBox_FlashWrite;
            m_button_Yes.Text = Properties.Resources.LogicAnalyzer_Button_Yes;
            m_button_No.Text = Properties.Resources.LogicAnalyzer_Button_No;
            // Drawn once into a bitmap the size of the picture box; the form's Dispose releases
            // it.
            _SystemIcon = new System.Drawing.Bitmap(m_MessageIcon.Width, m_MessageIcon.Height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(_SystemIcon);
            g.DrawIcon(System.Drawing.SystemIcons.Exclamation, 0, 0);
            g.Dispose();
            m_MessageIcon.Image = _SystemIcon;
        }
        /// <summary>
        ///"Yes" button
        ///</summary>
        ///<param name = "sender"> Sender</param>
        ///<param name = "e"> Event arguments</param>
        private void m_button_Yes_Click(object sender, EventArgs e)
        {
            // Only Yes stores the check box state, so after No a fresh dialog still reports false.
            _bWriteToFlash = m_checkBox_WriteTo_Flash.Checked;
            Close();
        }
        private void m_button_No_Click(object sender, EventArgs e)
        {
            Close();
        }
        public bool GetWriteToFlash()
        {
            return _bWriteToFlash;
        }
        private bool _bWriteToFlash;
        private System.Drawing.Bitmap _SystemIcon;
    }
}
