/*
 * Supplies a DockPanel theme. The constructor sets the splitter thickness and registers factories
 * on the theme's Extender, and DockPanel calls those factories to build each part it needs. Five
 * factories come from the program's Custom* classes. The rest are nested here and produce plain
 * dock windows, 4-pixel splitters, a half-transparent highlight outline while dragging, and square
 * drop indicators drawn in system colors. The helpers SideOf and DrawIndicator are shared by the
 * outline and the indicators, so changing SideOf changes both the drop preview and how indicator
 * squares are shaded.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using static WeifenLuo.WinFormsUI.Docking.DockPanelExtender;

namespace FlexUnitTool
{
    /// <summary>
    /// MainFrameのDockPanelのテーマ
    /// Custom*Factoryを登録し、DockPanelが要求する残りの部品（ドッキングウィンドウ、分割線、ドラッグ中の枠と案内）を無地で用意する
    /// </summary>
    class CustomTheme : ThemeBase
    {
        /// <summary>分割線の太さ</summary>
        private const int SPLITTER_SIZE = 4;

        public CustomTheme()
        {
            // Ordinary and auto-hide splitters get the same thickness that WindowSplitter reports,
            // so every splitter in the panel is the same width; keep the three in step through
            // SPLITTER_SIZE.
            Measures.SplitterSize = SPLITTER_SIZE;
            Measures.AutoHideSplitterSize = SPLITTER_SIZE;

            // Panes, floating windows, pane captions, tab strips and auto-hide strips come from
            // the program's own Custom* factories.
            Extender.DockPaneFactory = new CustomDockPaneFactory();
            Extender.FloatWindowFactory = new CustomFloatWindowFactory();
            Extender.DockPaneCaptionFactory = new CustomDockPaneCaptionFactory();
            Extender.DockPaneStripFactory = new CustomDockPaneStripFactory();
            Extender.AutoHideStripFactory = new CustomAutoHideStripFactory();

            // The remaining parts use the nested factories below, and each call creates a new
            // object.
            Extender.DockWindowFactory = new DockWindowFactory();
            Extender.AutoHideWindowFactory = new AutoHideWindowFactory();
            Extender.DockPaneSplitterControlFactory = new DockPaneSplitterControlFactory();
            Extender.WindowSplitterControlFactory = new WindowSplitterControlFactory();
            Extender.DockOutlineFactory = new DockOutlineFactory();
            Extender.DockIndicatorFactory = new DockIndicatorFactory();
            Extender.PaneIndicatorFactory = new PaneIndicatorFactory();
            Extender.PanelIndicatorFactory = new PanelIndicatorFactory();
        }

        #region ドッキングウィンドウ・自動的に隠すウィンドウ・分割線

        /// <summary>
        /// Builds one CustomDockWindow for each dock state that DockPanel asks for.
        /// </summary>
        private class DockWindowFactory : IDockWindowFactory
        {
            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState)
            {
                return new CustomDockWindow(dockPanel, dockState);
            }
        }

        /// <summary>
        /// Adds no behavior over DockWindow, so per-window drawing or layout changes belong here.
        /// </summary>
        private class CustomDockWindow : DockWindow
        {
            public CustomDockWindow(DockPanel dockPanel, DockState dockState)
                : base(dockPanel, dockState)
            {
            }
        }

        private class AutoHideWindowFactory : IAutoHideWindowFactory
        {
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel)
            {
                return new AutoHideWindow(panel);
            }
        }

        /// <summary>
        /// 自動的に隠すコンテンツを表示するウィンドウ（ペインを並べ、ドキュメント側の縁に分割線を置く）
        /// </summary>
        private class AutoHideWindow : DockPanel.AutoHideWindowControl
        {
            public AutoHideWindow(DockPanel dockPanel)
                : base(dockPanel)
            {
            }

            /// <summary>
            /// Docks the splitter on the edge that faces the document area. A window hidden on the
            /// left slides out to the right, so its resizing edge is on its right, and the other
            /// three edges mirror this.
            /// </summary>
            protected override void OnLayout(LayoutEventArgs levent)
            {
                // Dock states other than the four auto-hide ones leave the splitter docked
                // wherever it already was.
                switch (DockState)
                {
                    case DockState.DockLeftAutoHide:
                        m_splitter.Dock = DockStyle.Right;
                        break;
                    case DockState.DockRightAutoHide:
                        m_splitter.Dock = DockStyle.Left;
                        break;
                    case DockState.DockTopAutoHide:
                        m_splitter.Dock = DockStyle.Bottom;
                        break;
                    case DockState.DockBottomAutoHide:
                        m_splitter.Dock = DockStyle.Top;
                        break;
                }
                // The active pane is sized to DisplayingRectangle before the base layout runs.
                // With no active pane, only the splitter is placed.
                if (ActivePane != null)
                {
                    ActivePane.Bounds = DisplayingRectangle;
                }
                base.OnLayout(levent);
            }
        }

        /// <summary>
        /// Pane splitters use the library's own base splitter control, with no custom drawing.
        /// </summary>
        private class DockPaneSplitterControlFactory : IDockPaneSplitterControlFactory
        {
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane)
            {
                return new DockPane.SplitterControlBase(pane);
            }
        }

        private class WindowSplitterControlFactory : IWindowSplitterControlFactory
        {
            /// <summary>
            /// Each host gets its own WindowSplitter, which keeps that host to route drags through.
            /// </summary>
            public SplitterBase CreateSplitterControl(ISplitterHost host)
            {
                return new WindowSplitter(host);
            }
        }

        /// <summary>
        /// ドッキングウィンドウ・自動的に隠すウィンドウの縁の分割線（ドラッグで大きさを変える）
        /// </summary>
        private class WindowSplitter : SplitterBase
        {
            private readonly ISplitterHost host;

            public WindowSplitter(ISplitterHost host)
            {
                this.host = host;
            }

            /// <summary>
            /// Reports the same thickness that the constructor put into Measures, so the splitter
            /// the user drags matches the gap the layout leaves.
            /// </summary>
            protected override int SplitterSize
            {
                get { return SPLITTER_SIZE; }
            }

            /// <summary>
            /// Bounds are relative to the host's drag control, so they are converted to screen
            /// coordinates before the DockPanel starts the resize drag.
            /// </summary>
            protected override void StartDrag()
            {
                host.DockPanel.BeginDrag(host, host.DragControl.RectangleToScreen(Bounds));
            }
        }

        #endregion

        #region ドラッグ中の枠と案内

        private class DockOutlineFactory : IDockOutlineFactory
        {
            public DockOutlineBase CreateDockOutline()
            {
                return new DockOutline();
            }
        }

        /// <summary>
        /// ドラッグ中にドッキング先（またはフローティング位置）を示す枠
        /// </summary>
        private class DockOutline : DockOutlineBase
        {
            /// <summary>
            /// Created on the first show and reused for later drags; OnShow builds a new one when
            /// this is null or already disposed.
            /// </summary>
            private DragForm form = null;

            /// <summary>
            /// Picks the outline from the drop target. For a pane it is the half of the pane on the
            /// docking side; for the panel it is the third of the panel's dock area (or document
            /// area) on that side; for any other target it is the floating-window bounds.
            /// </summary>
            protected override void OnShow()
            {
                Rectangle rect;
                DockPane pane = DockTo as DockPane;
                DockPanel panel = DockTo as DockPanel;
                if (pane != null)
                {
                    // Example: a pane showing 400x300 at screen (100,50) with Dock Left gives
                    // (100,50,200,300); with Fill, SideOf returns the whole 400x300 rectangle.
                    rect = SideOf(pane.RectangleToScreen(pane.DisplayingRectangle), Dock, 2);
                }
                else if (panel != null)
                {
                    // FlagFullEdge chooses the whole dock area instead of the document window
                    // bounds. Example: a 900-pixel-wide area with Dock Right gives its rightmost
                    // 300 pixels.
                    rect = SideOf(panel.RectangleToScreen(FlagFullEdge ? panel.DockArea : panel.DocumentWindowBounds), Dock, 3);
                }
                else
                {
                    rect = FloatWindowBounds;
                }
                if (form == null || form.IsDisposed)
                {
                    form = new DragForm();
                    // The highlight color at half opacity lets the windows underneath show through
                    // the outline.
                    form.BackgroundColor = SystemColors.Highlight;
                    form.Opacity = 0.5;
                }
                form.Bounds = rect;
                form.Show(false);
            }

            /// <summary>
            /// OnShow checks IsDisposed, so a form left disposed after Close is replaced rather
            /// than reused.
            /// </summary>
            protected override void OnClose()
            {
                if (form != null)
                {
                    form.Close();
                }
            }
        }

        /// <summary>
        /// 矩形のdock側の1/divの部分（Fillなら全体）
        /// </summary>
        private static Rectangle SideOf(Rectangle rect, DockStyle dock, int div)
        {
            // Integer division truncates. With width 101 and div 2 the strip is 50 pixels wide;
            // for Right it starts at Right-50, so it ends flush with the right edge. Any other
            // dock value, including Fill and None, returns the input unchanged.
            switch (dock)
            {
                case DockStyle.Left:
                    return new Rectangle(rect.Left, rect.Top, rect.Width / div, rect.Height);
                case DockStyle.Right:
                    return new Rectangle(rect.Right - rect.Width / div, rect.Top, rect.Width / div, rect.Height);
                case DockStyle.Top:
                    return new Rectangle(rect.Left, rect.Top, rect.Width, rect.Height / div);
                case DockStyle.Bottom:
                    return new Rectangle(rect.Left, rect.Bottom - rect.Height / div, rect.Width, rect.Height / div);
                default:
                    return rect;
            }
        }

        private class DockIndicatorFactory : IDockIndicatorFactory
        {
            /// <summary>
            /// Uses the library's own DockIndicator class without changes.
            /// </summary>
            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler)
            {
                return new DockPanel.DockDragHandler.DockIndicator(dockDragHandler);
            }
        }

        private class PaneIndicatorFactory : IPaneIndicatorFactory
        {
            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme)
            {
                // Each call makes a new PaneIndicator.
                return new PaneIndicator();
            }
        }

        private class PanelIndicatorFactory : IPanelIndicatorFactory
        {
            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme)
            {
                // The style is the panel edge this square stands for, and HitTest returns that
                // value.
                return new PanelIndicator(style);
            }
        }

        /// <summary>案内の升目の大きさ</summary>
        private const int INDICATOR_SIZE = 28;

        /// <summary>
        /// 案内の升目を描く（dock側を塗り、カーソルが乗っていれば升目全体を強調する）
        /// </summary>
        private static void DrawIndicator(Graphics g, Rectangle rect, DockStyle dock, bool hot)
        {
            // A hot square is filled with Highlight and others with Window. The border is drawn at
            // width-1 and height-1 because DrawRectangle covers one pixel beyond the given size.
            g.FillRectangle(hot ? SystemBrushes.Highlight : SystemBrushes.Window, rect);
            g.DrawRectangle(SystemPens.ControlDarkDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            // Insets by 5 pixels on each side. A 28-pixel square becomes an 18-pixel inner box at
            // (5,5), and its dock-side half (9 pixels for Left) is shaded dark. For Fill, SideOf
            // returns the whole inner box, so all of it is shaded.
            Rectangle inner = Rectangle.Inflate(rect, -5, -5);
            g.DrawRectangle(SystemPens.ControlDark, inner);
            g.FillRectangle(SystemBrushes.ControlDark, SideOf(inner, dock, 2));
        }

        /// <summary>
        /// ペインの中央に出す案内（上下左右と中央の5つの升目）
        /// </summary>
        private class PaneIndicator : Control, DockPanel.IPaneIndicator
        {
            /// <summary>
            /// The five squares of a plus-shaped 3x3 grid, center first. The four corner cells
            /// belong to no square.
            /// </summary>
            private static readonly DockStyle[] STYLES = { DockStyle.Fill, DockStyle.Left, DockStyle.Right, DockStyle.Top, DockStyle.Bottom };

            /// <summary>
            /// The square to draw highlighted; OnPaint compares each style against this value.
            /// </summary>
            private DockStyle status = DockStyle.None;

            public PaneIndicator()
            {
                // Setting BackColor to Color.Transparent throws unless
                // SupportsTransparentBackColor is enabled first, so these two lines must stay in
                // this order.
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                BackColor = Color.Transparent;
                // 84x84 pixels: three squares across and three down.
                Size = new Size(INDICATOR_SIZE * 3, INDICATOR_SIZE * 3);
            }

            /// <summary>升目の矩形</summary>
            private static Rectangle GetRectangle(DockStyle style)
            {
                // Maps a style to its grid cell. Left is (0,28), Right (56,28), Top (28,0) and
                // Bottom (28,56); every other style, including Fill, gets the center (28,28).
                switch (style)
                {
                    case DockStyle.Left:
                        return new Rectangle(0, INDICATOR_SIZE, INDICATOR_SIZE, INDICATOR_SIZE);
                    case DockStyle.Right:
                        return new Rectangle(INDICATOR_SIZE * 2, INDICATOR_SIZE, INDICATOR_SIZE, INDICATOR_SIZE);
                    case DockStyle.Top:
                        return new Rectangle(INDICATOR_SIZE, 0, INDICATOR_SIZE, INDICATOR_SIZE);
                    case DockStyle.Bottom:
                        return new Rectangle(INDICATOR_SIZE, INDICATOR_SIZE * 2, INDICATOR_SIZE, INDICATOR_SIZE);
                    default:
                        return new Rectangle(INDICATOR_SIZE, INDICATOR_SIZE, INDICATOR_SIZE, INDICATOR_SIZE);
                }
            }

            /// <summary>
            /// Builds a new plus-shaped path from the five squares on every read.
            /// </summary>
            public GraphicsPath DisplayingGraphicsPath
            {
                get
                {
                    GraphicsPath path = new GraphicsPath();
                    foreach (DockStyle style in STYLES)
                    {
                        path.AddRectangle(GetRectangle(style));
                    }
                    return path;
                }
            }

            public DockStyle Status
            {
                get { return status; }
                // Setting invalidates the control, so the highlighted square follows the value on
                // the next paint.
                set
                {
                    status = value;
                    Invalidate();
                }
            }

            /// <summary>
            /// Takes a screen point, and a hidden indicator reports no hit. Example: client point
            /// (30,10) lies in the Top square (x 28..55, y 0..27) and returns Top; (5,5) is a
            /// corner cell and returns None.
            /// </summary>
            public DockStyle HitTest(Point pt)
            {
                if (!Visible)
                {
                    return DockStyle.None;
                }
                Point client = PointToClient(pt);
                foreach (DockStyle style in STYLES)
                {
                    if (GetRectangle(style).Contains(client))
                    {
                        return style;
                    }
                }
                return DockStyle.None;
            }

            /// <summary>
            /// Each square is drawn hot when its style equals Status.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                foreach (DockStyle style in STYLES)
                {
                    DrawIndicator(e.Graphics, GetRectangle(style), style, style == status);
                }
            }
        }

        /// <summary>
        /// DockPanelの縁に出す案内（1つの升目）
        /// </summary>
        private class PanelIndicator : Control, DockPanel.IPanelIndicator
        {
            /// <summary>
            /// The edge this indicator represents, fixed when it is constructed.
            /// </summary>
            private readonly DockStyle dockStyle;

            private DockStyle status = DockStyle.None;

            public PanelIndicator(DockStyle dockStyle)
            {
                this.dockStyle = dockStyle;
                // A single 28-pixel square.
                Size = new Size(INDICATOR_SIZE, INDICATOR_SIZE);
            }

            public DockStyle Status
            {
                get { return status; }
                set
                {
                    status = value;
                    Invalidate();
                }
            }

            public DockStyle HitTest(Point pt)
            {
                // Returns its own edge when the screen point falls inside the visible control, and
                // None otherwise.
                return Visible && ClientRectangle.Contains(PointToClient(pt)) ? dockStyle : DockStyle.None;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                // Hot when Status has been set to this indicator's own edge; the inner shading
                // points toward that edge.
                DrawIndicator(e.Graphics, ClientRectangle, dockStyle, status == dockStyle);
            }
        }

        #endregion
    }
}
