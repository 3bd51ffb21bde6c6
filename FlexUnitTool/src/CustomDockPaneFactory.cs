/*
 * Factory the docking library calls to create panes; every overload returns a CustomDockPane built
 * from its own arguments. The first overload has one special case. When shown, non-hidden content
 * is requested in the floating state, the pane is given a new float rectangle taken from the
 * content's current panel pane. The other three overloads pass their arguments straight through.
 */
using WeifenLuo.WinFormsUI.Docking;
using static WeifenLuo.WinFormsUI.Docking.DockPanelExtender;

namespace FlexUnitTool
{
    class CustomDockPaneFactory : IDockPaneFactory
    {
        /// <summary>
        /// Offset in the panel pane's client coordinates; once converted to screen coordinates it
        /// becomes the top-left corner of the new float window.
        /// </summary>
        static readonly System.Drawing.Point DEFAULT_FLOAT_POS = new System.Drawing.Point(10, 10);

        public DockPane CreateDockPane(IDockContent content, DockState visibleState, bool show)
        {
            //フローティングウィンドウが表示されていない場合をチェックするフラグ
            bool floatingWindowIsHidden = false;


            //フローティングウィンドウが非表示なのかをチェックする
            if (visibleState == DockState.Float)
            {
                //表示OKの場合
                if (show)
                {
                    //フローティングウィンドウが非表示の場合
                    if (content.DockHandler.IsHidden)
                    {
                        // Hidden floating content is not given a rectangle. Like every other
                        // requested state, it ends in the constructor that takes the DockState and
                        // the visibility.
                        floatingWindowIsHidden = true;
                    }
                    //フローティングウィンドウが表示されている場合
                    else
                    {
                        //右下ペインの位置を取得
                        System.Drawing.Point rbpp = content.DockHandler.PanelPane.PointToScreen(DEFAULT_FLOAT_POS);
                        //フローティングウィンドウの枠を右下ペインサイズで作成
                        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(rbpp, content.DockHandler.PanelPane.Size);
                        //フローティングウィンドウの表示
                        return new CustomDockPane(content, rect, show);
                    }
                }
            }


            //フローティングウィンドウが非表示か部分表示以外の場合
            if (floatingWindowIsHidden == false)
            {
                //判定した方法で表示させる
                return new CustomDockPane(content, visibleState, show);
            }
            //フローティングウィンドウが非表示の場合
            else
            {
                return new CustomDockPane(content, visibleState, show);
            }
        }


        /// <summary>
        /// Used when the content joins an existing float window.
        /// </summary>
        public DockPane CreateDockPane(IDockContent content, FloatWindow floatWindow, bool show)
        {
            return new CustomDockPane(content, floatWindow, show);
        }

        /// <summary>
        /// Docks the new pane beside previousPane on the given side, passing proportion through
        /// unchanged.
        /// </summary>
        public DockPane CreateDockPane(IDockContent content, DockPane previousPane, DockAlignment alignment, double proportion, bool show)
        {
            return new CustomDockPane(content, previousPane, alignment, proportion, show);
        }

        /// <summary>
        /// Floats the content in a new window with the given bounds.
        /// </summary>
        public DockPane CreateDockPane(IDockContent content, System.Drawing.Rectangle floatWindowBounds, bool show)
        {
            return new CustomDockPane(content, floatWindowBounds, show);
        }
    }
}
