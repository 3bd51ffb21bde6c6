/*
 * Builds an input unit control: the base unit is created with the given kind, address, name,
 * title, position and size, and then a single output connector is attached near its right edge
 * with its label hidden.
 */
using System;
using C1.Win.C1Command;
using IDZClientLibProxy;
using System.Windows.Forms;
using System.Drawing;
using FlexUnitTool.Properties;
using log4net;

namespace FlexUnitTool
{
    public class Input : UnitsBaseUC
    {
        public Input(CounterUnitsKind kind, UInt16 address, int ad, string defName,
                     string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz, false)
        {
            // Layout is suspended while the connector is added so the control lays out once, at
            // the matching ResumeLayout.
            this.SuspendLayout();

            // The connector sits 20 pixels in from the right edge and 5 down from the top, with
            // both colour entries set to the same value.
            AddConnector(ConnectorUC.ConnectorKind.OUTPUT,
                         ConnectorUC.ConnectorType.Output,
                         ConnectorLabel.Output.ToString(), Resources.Output,
                         new Point(this.Width - 20, 5),
                         new Color[] { ConnectorUC.ColorNo001, ConnectorUC.ColorNo001 });
            // Looked up by type and label; the label is hidden only when the lookup finds it.
            var con = GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString());
            if (con != null) con.LabelVisible = false;

            this.ResumeLayout();
        }


        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    }
}
