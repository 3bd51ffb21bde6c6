using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;

namespace FlexUnitTool
{
    /// <summary>
    /// CustomDockPaneFactoryが生成するドッキングペイン
    /// </summary>
    class CustomDockPane : DockPane
    {
        public CustomDockPane(IDockContent content, DockState visibleState, bool show)
            : base(content, visibleState, show)
        {
        }

        public CustomDockPane(IDockContent content, FloatWindow floatWindow, bool show)
            : base(content, floatWindow, show)
        {
        }

        public CustomDockPane(IDockContent content, DockPane previousPane, DockAlignment alignment, double proportion, bool show)
            : base(content, previousPane, alignment, proportion, show)
        {
        }

        public CustomDockPane(IDockContent content, Rectangle floatWindowBounds, bool show)
            : base(content, floatWindowBounds, show)
        {
        }
    }
}
