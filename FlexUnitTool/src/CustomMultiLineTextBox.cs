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
			var num = msg.Msg;

			if (num != 256 && num != 260)
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}

			var kk = keyData;

			if (kk == (Keys.LButton | Keys.Back | Keys.Control)
				|| kk == (Keys.LButton | Keys.Back | Keys.Shift | Keys.Control))
			{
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

		public Point InitLocation { get; set; }

		public Size InitSize { get; set; }

		#endregion
    }
}
