/*
 * Factory the docking library calls to build each pane's tab strip, returning a
 * CustomDockPaneStrip for that pane.
 */
using WeifenLuo.WinFormsUI.Docking;
using static WeifenLuo.WinFormsUI.Docking.DockPanelExtender;


namespace FlexUnitTool
{
    class CustomDockPaneStripFactory : IDockPaneStripFactory
    {
        public DockPaneStripBase CreateDockPaneStrip(DockPane pane)
        {
            return new CustomDockPaneStrip(pane);
        }
    }
}
