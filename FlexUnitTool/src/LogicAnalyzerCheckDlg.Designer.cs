namespace FlexUnitTool
{
    partial class LogicAnalyzerCheckDlg
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Dispose exclusive resource handled by this class.
            if (disposing && (_SystemIcon != null))
            {
                _SystemIcon.Dispose();
                _SystemIcon = null;
            }

            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.m_label_guidance = new System.Windows.Forms.Label();
            this.m_button_Yes = new System.Windows.Forms.Button();
            this.m_button_No = new System.Windows.Forms.Button();
            this.m_checkBox_WriteTo_Flash = new System.Windows.Forms.CheckBox();
            this.m_MessageIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_MessageIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // m_label_guidance
            // 
            this.m_label_guidance.AutoSize = true;
            this.m_label_guidance.Location = new System.Drawing.Point(58, 12);
            this.m_label_guidance.Name = "m_label_guidance";
            this.m_label_guidance.Size = new System.Drawing.Size(0, 12);
            this.m_label_guidance.TabIndex = 0;
            // 
            // m_button_Yes
            // 
            this.m_button_Yes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.m_button_Yes.Location = new System.Drawing.Point(218, 83);
            this.m_button_Yes.Name = "m_button_Yes";
            this.m_button_Yes.Size = new System.Drawing.Size(75, 23);
            this.m_button_Yes.TabIndex = 1;
            this.m_button_Yes.UseVisualStyleBackColor = true;
            this.m_button_Yes.Click += new System.EventHandler(this.m_button_Yes_Click);
            // 
            // m_button_No
            // 
            this.m_button_No.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_button_No.Location = new System.Drawing.Point(299, 83);
            this.m_button_No.Name = "m_button_No";
            this.m_button_No.Size = new System.Drawing.Size(75, 23);
            this.m_button_No.TabIndex = 2;
            this.m_button_No.UseVisualStyleBackColor = true;
            this.m_button_No.Click += new System.EventHandler(this.m_button_No_Click);
            // 
            // m_checkBox_WriteTo_Flash
            // 
            this.m_checkBox_WriteTo_Flash.AutoSize = true;
            this.m_checkBox_WriteTo_Flash.Location = new System.Drawing.Point(60, 61);
            this.m_checkBox_WriteTo_Flash.Name = "m_checkBox_WriteTo_Flash";
            this.m_checkBox_WriteTo_Flash.Size = new System.Drawing.Size(15, 14);
            this.m_checkBox_WriteTo_Flash.TabIndex = 0;
            this.m_checkBox_WriteTo_Flash.UseVisualStyleBackColor = true;
            // 
            // m_MessageIcon
            // 
            this.m_MessageIcon.Location = new System.Drawing.Point(12, 12);
            this.m_MessageIcon.Name = "m_MessageIcon";
            this.m_MessageIcon.Size = new System.Drawing.Size(40, 40);
            this.m_MessageIcon.TabIndex = 4;
            this.m_MessageIcon.TabStop = false;
            // 
            // LogicAnalyzerCheckDlg
            // 
            this.AcceptButton = this.m_button_Yes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.m_button_No;
            this.ClientSize = new System.Drawing.Size(386, 118);
            this.Controls.Add(this.m_MessageIcon);
            this.Controls.Add(this.m_checkBox_WriteTo_Flash);
            this.Controls.Add(this.m_button_No);
            this.Controls.Add(this.m_button_Yes);
            this.Controls.Add(this.m_label_guidance);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogicAnalyzerCheckDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "UnitWrite";
            ((System.ComponentModel.ISupportInitialize)(this.m_MessageIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_label_guidance;
        private System.Windows.Forms.Button m_button_Yes;
        private System.Windows.Forms.Button m_button_No;
        private System.Windows.Forms.CheckBox m_checkBox_WriteTo_Flash;
        private System.Windows.Forms.PictureBox m_MessageIcon;
    }
}
