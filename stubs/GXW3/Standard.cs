// Stand-ins for the host engineering tool's standard helpers: FontSizeAdjustment (Mileria.GXW3.Standard.Managed),
// NumberFormat (…Standard.Managed.Globalization), the Mileria.GXW3.Standard.Generic namespace that 006 imports,
// and the unit tools' shared IntelliTextRenderCtrl (…UnitToolGroup).
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Mileria.GXW3.Standard.Managed
{
    public static class FontSizeAdjustment
    {
        /// <summary>Gives the form the host's font face, keeping its size and style.</summary>
        public static void ChangeFontName(Control form, string fontName)
        {
            form.Font = new Font(fontName, form.Font.Size, form.Font.Style, form.Font.Unit);
        }
    }
}

namespace Mileria.GXW3.Standard.Managed.Globalization
{
    public static class NumberFormat
    {
        /// <summary>Culture-independent number format for texts that are parsed back or saved.</summary>
        public static IFormatProvider DefaultInfo
        {
            get { return CultureInfo.InvariantCulture; }
        }
    }
}

namespace Mileria.GXW3.Standard.Generic
{
    /// <summary>Placeholder: 006 imports this namespace and uses nothing from it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup
{
    public static class IntelliTextRenderCtrl
    {
        /// <summary>Draws the texts of the given controls and their children with GDI (not GDI+).</summary>
        public static void ChgTextRender(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (control is ButtonBase)
                {
                    ((ButtonBase)control).UseCompatibleTextRendering = false;
                }
                else if (control is Label)
                {
                    ((Label)control).UseCompatibleTextRendering = false;
                }
                ChgTextRender(control.Controls);
            }
        }
    }
}
