/*
 * Error detail dialog: shows the code, cause and solution of the module's current error and alarm.
 */
using System.Drawing;
using System.Windows.Forms;
using Mileria.GXW3.Resource.StringTable.Managed;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    /// <summary>
    /// Both text boxes are read-only and multiline; the dialog only displays what the two setters
    /// put in them.
    /// </summary>
    public class ErrDetailDlg : Form
    {
        private readonly TextBox m_textBox_Error = new TextBox();
        private readonly TextBox m_textBox_Alarm = new TextBox();
        private readonly StringTable m_stringTable;

        public ErrDetailDlg()
        {
            m_stringTable = StringTable.CreateStringTable(this);
            Text = m_stringTable.GetString((GXW3StringID)2010000);
            ClientSize = new Size(460, 300);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            int top = 8;
            // Lays out two label-and-box pairs 120 px apart: the error label at y 8 with its box
            // at 28, the alarm label at 128 with its box at 148, so both 90 px boxes end above the
            // close button at y 266.
            foreach (var pair in new[] { new { Id = 2010001, Box = m_textBox_Error }, new { Id = 2010005, Box = m_textBox_Alarm } })
            {
                Controls.Add(new Label { Text = m_stringTable.GetString((GXW3StringID)pair.Id), Location = new Point(8, top), AutoSize = true });
                pair.Box.Multiline = true;
                pair.Box.ReadOnly = true;
                pair.Box.Location = new Point(8, top + 20);
                pair.Box.Size = new Size(444, 90);
                Controls.Add(pair.Box);
                top += 120;
            }
            Button close = new Button { Text = m_stringTable.GetString((GXW3StringID)2010006), DialogResult = DialogResult.OK, Location = new Point(370, 266) };
            Controls.Add(close);
            // One button serves as both accept and cancel, so Enter and Esc both close the dialog
            // with OK.
            AcceptButton = CancelButton = close;
        }

        /// <summary>
        /// Each setter replaces only its own box and leaves the other as it was last set.
        /// </summary>
        public void SetShowErrorDetail(int code, string cause, string solution)
        {
            m_textBox_Error.Text = Detail(code, cause, solution);
        }

        public void SetShowAlarmDetail(int code, string cause, string solution)
        {
            m_textBox_Alarm.Text = Detail(code, cause, solution);
        }

        private string Detail(int code, string cause, string solution)
        {
            // Builds three lines: the label and the code as at least four upper-case hex digits,
            // then the cause and the solution; code 6401 shows as 0x1901, and a negative code
            // prints as the eight hex digits of its two's complement.
            return string.Format("{0}: 0x{1:X4}\r\n{2}: {3}\r\n{4}: {5}",
                m_stringTable.GetString((GXW3StringID)2010002), code,
                m_stringTable.GetString((GXW3StringID)2010003), cause,
                m_stringTable.GetString((GXW3StringID)2010004), solution);
        }
    }
}
