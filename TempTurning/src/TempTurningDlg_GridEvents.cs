/*
 * Grid event handlers for the dialog; one ignores status-grid scrolling, and the other removes the
 * character cap on a grid's text-box cell editor.
 */
using System.Windows.Forms;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    public partial class TempTurningDlg : Form
    {
        private void m_c1FlexGrid_MonStatus_BeforeScroll(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
        }

        private void FlexGrid_SetupEditor(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            C1.Win.C1FlexGrid.C1FlexGrid grid = sender as C1.Win.C1FlexGrid.C1FlexGrid;
            if (grid == null) return;

            TextBox tb = grid.Editor as TextBox;
            // A MaxLength of 0 lifts the TextBox length limit; editors that are not TextBoxes are
            // left alone.
            if (tb != null) tb.MaxLength = 0;
        }
    }
}
