/*
 * Tree view that swallows left-button double-click messages, returning zero without calling the
 * base handler.
 */
using System;

using System.Windows.Forms;

namespace FlexUnitTool
{
	/// <summary>
	/// クラス：カスタムツリービュー
	/// </summary>
	public class CustomTreeView : TreeView
	{
		protected override void WndProc(ref Message m)
		{
			// WM_LBUTTONDBLCLK をキャプチャ
			if (m.Msg == 0x203)
			{
				m.Result = IntPtr.Zero;

				return;
			}
			base.WndProc(ref m);
		}
	}
}
