/*
 * A TextBox that is always multiline and accepts Enter. It swallows the Ctrl+Tab and
 * Ctrl+Shift+Tab commands, and it keeps the initial location and size that IScalable scaling works
 * from.
 */
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
namespace FlexUnitTool
{
	public class CustomMultiLineTextBox : TextBox, IScalable
	{
		public CustomMultiLineTextBox()
		{
			SuspendLayout();
			InitializeComponent();
			ResumeLayout();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Only messages 256 and 260 get the Ctrl+Tab check below; every other message goes
			// straight to the base handling.
			if (msg.Msg != 256 && msg.Msg != 260)
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}

			if (keyData == (Keys.Tab | Keys.Control)
				|| keyData == (Keys.Tab | Keys.Shift | Keys.Control))
			{
				// Returning true marks the key as handled, so the base TextBox never processes
				// these two chords.
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void InitializeComponent()
		{
			Multiline = true;
			AcceptsReturn = true;
		}

		#region スケーリング

		/// <summary>
		/// Location recorded before any scaling, for IScalable.
		/// </summary>
		public Point InitLocation { get; set; }

		public Size InitSize { get; set; }

		#endregion
    }
}
