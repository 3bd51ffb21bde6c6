/*
 * Chart settings dialog: the limits, one-decimal flag and unit of both vertical axes, the time-axis scale
 * interval and the trace interval. After OK, m_Errflg tells whether the input could not be used.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Mileria.GXW3.Resource.StringTable.Managed;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    public class MonSettingDlg : Form
    {
        /// <summary>
        /// Set on each OK; when true, the public values below were not written and keep whatever
        /// they held before.
        /// </summary>
        public bool m_Errflg;
        public double m_MinVal_Left, m_MaxVal_Left, m_MinVal_Right, m_MaxVal_Right;
        public bool m_bminInc_Left, m_bminInc_Right;
        public string m_engUnit_Left, m_engUnit_Right;
        public double m_XAxis_Interval;
        public double m_ProtInterval;

        private readonly StringTable m_stringTable;
        /// <summary>
        /// Indices: 0 and 1 are left min and max, 2 and 3 right min and max, 4 the time-axis
        /// interval, 5 the trace interval; AddRow creates them and every method indexes them this
        /// way.
        /// </summary>
        private readonly TextBox[] m_textBoxes = new TextBox[6];
        private readonly ComboBox m_comboBox_UnitLeft = new ComboBox(), m_comboBox_UnitRight = new ComboBox();
        private readonly CheckBox m_checkBox_Left = new CheckBox(), m_checkBox_Right = new CheckBox();

        public MonSettingDlg()
        {
            m_stringTable = StringTable.CreateStringTable(this);
            Text = m_stringTable.GetString((GXW3StringID)2020000);
            ClientSize = new Size(420, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            // Both unit lists get the same items, with an empty string first.
            string[] units = { "", m_stringTable.GetString((GXW3StringID)2000039), m_stringTable.GetString((GXW3StringID)2000040), "％", "s", m_stringTable.GetString((GXW3StringID)2000043) };
            // Rows with a check box take two boxes starting at the given index and the others take
            // one, so the four rows fill indices 0-1, 2-3, 4 and 5.
            AddRow(0, m_stringTable.GetString((GXW3StringID)2020001) + " L", 0, m_checkBox_Left, m_comboBox_UnitLeft, units);
            AddRow(1, m_stringTable.GetString((GXW3StringID)2020001) + " R", 2, m_checkBox_Right, m_comboBox_UnitRight, units);
            AddRow(2, m_stringTable.GetString((GXW3StringID)2020003), 4, null, null, null);
            AddRow(3, m_stringTable.GetString((GXW3StringID)2020005) + " (" + m_stringTable.GetString((GXW3StringID)2020006) + ")", 5, null, null, null);

            Button ok = new Button { Text = m_stringTable.GetString((GXW3StringID)2000031), DialogResult = DialogResult.OK, Location = new Point(250, 196) };
            Button cancel = new Button { Text = m_stringTable.GetString((GXW3StringID)2000032), DialogResult = DialogResult.Cancel, Location = new Point(334, 196) };
            // ReadInput does not change DialogResult, so even rejected input closes the dialog
            // with OK after the message.
            ok.Click += (s, e) => ReadInput();
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>現在のチャート設定</summary>
        public void SetChartVal(double xInterval, double minLeft, double maxLeft, double minRight, double maxRight,
                                string unitLeft, string unitRight, double protInterval)
        {
            // Ordered by text-box index, not by parameter order: xInterval goes to box 4.
            double[] values = { minLeft, maxLeft, minRight, maxRight, xInterval, protInterval };
            for (int i = 0; i < values.Length; i++)
            {
                // Invariant culture, so the text uses '.' as ReadInput expects; 0.5 shows as 0.5
                // whatever the user's locale.
                m_textBoxes[i].Text = values[i].ToString(CultureInfo.InvariantCulture);
            }
            // The one-decimal check boxes are not set here, so they open unchecked.
            m_comboBox_UnitLeft.SelectedItem = unitLeft;
            m_comboBox_UnitRight.SelectedItem = unitRight;
        }

        private void AddRow(int row, string label, int box, CheckBox decimals, ComboBox unit, string[] units)
        {
            // Rows are 44 px apart: row 0 at y 10, row 3 at y 142.
            int y = 10 + row * 44;
            Controls.Add(new Label { Text = label, Location = new Point(8, y + 3), Size = new Size(110, 18) });
            // One text box when no check box is given, two otherwise, with the second 70 px to the
            // right.
            for (int i = 0; i < (decimals == null ? 1 : 2); i++)
            {
                m_textBoxes[box + i] = new TextBox { Location = new Point(120 + i * 70, y), Width = 64 };
                Controls.Add(m_textBoxes[box + i]);
            }
            if (decimals != null)
            {
                decimals.Text = "0.0";
                decimals.Location = new Point(262, y);
                decimals.Width = 50;
                unit.DropDownStyle = ComboBoxStyle.DropDownList;
                unit.Items.AddRange(units);
                unit.Location = new Point(320, y);
                unit.Width = 80;
                Controls.Add(decimals);
                Controls.Add(unit);
            }
        }

        private void ReadInput()
        {
            double[] values = new double[m_textBoxes.Length];
            m_Errflg = false;
            for (int i = 0; i < values.Length; i++)
            {
                // The flag accumulates, so one unreadable box fails the whole input; Float style
                // accepts a sign, a decimal point and an exponent but no thousands separator, so
                // 1,000 fails.
                m_Errflg |= !double.TryParse(m_textBoxes[i].Text, NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]);
            }
            // Each axis needs min strictly below max, and both intervals must be above 0; e.g.
            // left 0 to 0 or a trace interval of 0 is refused.
            m_Errflg |= values[0] >= values[1] || values[2] >= values[3] || values[4] <= 0 || values[5] <= 0;
            if (m_Errflg)
            {
                MessageBox.Show(m_stringTable.GetString((GXW3StringID)2020010), Text);
                return;
            }
            m_MinVal_Left = values[0];
            m_MaxVal_Left = values[1];
            m_MinVal_Right = values[2];
            m_MaxVal_Right = values[3];
            m_XAxis_Interval = values[4];
            m_ProtInterval = values[5];
            m_bminInc_Left = m_checkBox_Left.Checked;
            m_bminInc_Right = m_checkBox_Right.Checked;
            // No selection gives an empty string, not null.
            m_engUnit_Left = (string)m_comboBox_UnitLeft.SelectedItem ?? "";
            m_engUnit_Right = (string)m_comboBox_UnitRight.SelectedItem ?? "";
        }
    }
}
