/*
 * Builds a unit control with one output connector near its right edge and that connector's label
 * hidden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using PieceControlLib;
using FlexUnitTool.Properties;

namespace FlexUnitTool
{
    public class OutputOnlyInUnit : UnitsBaseUC
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public OutputOnlyInUnit(UnitsKind kind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz)
        {
            SuspendLayout();
            // The x position uses the width the base constructor set, so a width of 100 gives x
            // 80.
            AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString(), Resources.Output, new Point(Width - 20, 5), ConnectorUC.ColorNo003, ConnectorUC.ColorNo003);
            // The lookup uses the same type and label as the add; if it returns null, the label is
            // left unchanged.
            ConnectorUC c = GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString());
            if (c != null)
                c.LabelVisible = false;

            ResumeLayout();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }
    }
}
