/*
 * Factory the docking library calls to build each auto-hide strip as a CustomAutoHideStrip for the
 * panel.
 */
using WeifenLuo.WinFormsUI.Docking;
using static WeifenLuo.WinFormsUI.Docking.DockPanelExtender;

namespace FlexUnitTool
{
    class CustomAutoHideStripFactory : IAutoHideStripFactory
    {
        public AutoHideStripBase CreateAutoHideStrip(DockPanel panel)
        {
            return new CustomAutoHideStrip(panel);
        }
    }
}
