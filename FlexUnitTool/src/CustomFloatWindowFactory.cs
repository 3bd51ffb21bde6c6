/*
 * Factory the docking library calls to create float windows. It returns a CustomFloatWindow for
 * the panel and pane, and the second overload adds explicit bounds.
 */
using WeifenLuo.WinFormsUI.Docking;
using static WeifenLuo.WinFormsUI.Docking.DockPanelExtender;

namespace FlexUnitTool
{
    class CustomFloatWindowFactory : IFloatWindowFactory 
    {
        public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane)
        {
            return new CustomFloatWindow(dockPanel, pane);
        }

        public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane, System.Drawing.Rectangle bounds)
        {
            return new CustomFloatWindow(dockPanel, pane, bounds);
        }
    }
}
