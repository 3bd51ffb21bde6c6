/*
 * Factory the docking library calls when a pane needs a caption, returning a CustomDockPaneCaption
 * bound to that pane.
 */
using WeifenLuo.WinFormsUI.Docking;
using static WeifenLuo.WinFormsUI.Docking.DockPanelExtender;


namespace FlexUnitTool
{
    class CustomDockPaneCaptionFactory : IDockPaneCaptionFactory
    {
        public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane)
        {
            return new CustomDockPaneCaption(pane);
        }
    }
}
