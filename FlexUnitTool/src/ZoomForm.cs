/*
 * Zoom dialog built in code, offering preset percentages and a custom percentage. The current
 * scale picks the first choice: a matching preset, or else the custom option with its value
 * clamped to its range. After OK the caller reads SelectedScale, which turns the checked choice
 * back into a scale factor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 倍率設定ダイアログ（表示→倍率）
    /// </summary>
    public class ZoomForm : Form
    {
        /// <summary>
        /// Presets from top to bottom. This order sets both the button order and the index
        /// SelectedScale maps back from.
        /// </summary>
        private static readonly int[] PRESET_PERCENT = { 150, 100, 75, 50 };

        private readonly RadioButton[] mPresetButtons;
        private readonly RadioButton mCustomButton;
        private readonly NumericUpDown mCustomValue;

        /// <param name="nowScale">現在の倍率(1.0=100%)</param>
        public ZoomForm(float nowScale)
        {
            this.Text = Properties.Resources.MenuZoomCmd.TrimEnd('.');
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(230, 190);

            // Rounded to a whole percent so that a scale such as 0.7499 still matches the 75%
            // preset.
            int nowPercent = (int)Math.Round(nowScale * 100);
            bool preset = false;
            mPresetButtons = new RadioButton[PRESET_PERCENT.Length];
            for (int i = 0; i < PRESET_PERCENT.Length; i++)
            {
                RadioButton button = new RadioButton();
                button.Text = PRESET_PERCENT[i] + "%";
                // Buttons are stacked 26 pixels apart, and the custom row takes the next step
                // below them.
                button.Location = new Point(16, 12 + i * 26);
                button.Width = 80;
                button.Checked = PRESET_PERCENT[i] == nowPercent;
                // Records whether any preset matched, which decides whether the custom option
                // starts checked.
                preset |= button.Checked;
                mPresetButtons[i] = button;
                this.Controls.Add(button);
            }

            mCustomButton = new RadioButton();
            mCustomButton.Location = new Point(16, 12 + PRESET_PERCENT.Length * 26);
            mCustomButton.Width = 20;
            // All radio buttons share the form as their container, so checking the custom option
            // unchecks the presets.
            mCustomButton.Checked = !preset;
            this.Controls.Add(mCustomButton);

            mCustomValue = new NumericUpDown();
            mCustomValue.Minimum = 30;
            mCustomValue.Maximum = 150;
            // Clamped because NumericUpDown rejects a Value outside Minimum..Maximum; a scale of
            // 2.0 starts at 150 and 0.1 starts at 30.
            mCustomValue.Value = Math.Max(30, Math.Min(150, nowPercent));
            mCustomValue.Location = new Point(40, 10 + PRESET_PERCENT.Length * 26);
            mCustomValue.Width = 60;
            // Entering the number field checks the custom option, so typing a value selects it.
            mCustomValue.Enter += (s, e) => mCustomButton.Checked = true;
            this.Controls.Add(mCustomValue);

            Label percent = new Label();
            percent.Text = "%";
            percent.AutoSize = true;
            percent.Location = new Point(104, 14 + PRESET_PERCENT.Length * 26);
            this.Controls.Add(percent);

            Button ok = new Button();
            ok.Text = Properties.Resources.OK;
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(40, 155);
            this.Controls.Add(ok);
            Button cancel = new Button();
            cancel.Text = Properties.Resources.WatchRegistDlgCancel;
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(125, 155);
            this.Controls.Add(cancel);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        /// <summary>
        /// 選択された倍率(1.0=100%)
        /// </summary>
        public float SelectedScale
        {
            get
            {
                // The first checked preset wins. With none checked, the custom value is used, so
                // 120 gives 1.2.
                for (int i = 0; i < mPresetButtons.Length; i++)
                {
                    if (mPresetButtons[i].Checked)
                    {
                        return PRESET_PERCENT[i] / 100f;
                    }
                }
                return (float)mCustomValue.Value / 100f;
            }
        }
    }
}
