// Stand-in for ComponentOne's docking tab control (C1.Win.C1Command.C1DockingTab, C1DockingTabPage, their
// event arguments and enums), written from the program's calls: a Control that paints a strip of tabs,
// one per page added to its Controls, shows the selected page, switches pages on a click, closes pages
// (close button or Close) and raises the selection and closing events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    public delegate void SelectedIndexChangingEventHandler(object sender, SelectedIndexChangingEventArgs e);
    public delegate void TabPageCancelEventHandler(object sender, TabPageCancelEventArgs e);
    public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);

    /// <summary>The selected page is about to change to NewIndex; Cancel keeps the current one.</summary>
    public class SelectedIndexChangingEventArgs : CancelEventArgs
    {
        public SelectedIndexChangingEventArgs(int newIndex)
        {
            NewIndex = newIndex;
        }

        public int NewIndex { get; private set; }
    }

    /// <summary>A page is about to close; Cancel keeps it.</summary>
    public class TabPageCancelEventArgs : CancelEventArgs
    {
        public TabPageCancelEventArgs(C1DockingTabPage tabPage)
        {
            TabPage = tabPage;
        }

        public C1DockingTabPage TabPage { get; private set; }
    }

    /// <summary>A page was closed.</summary>
    public class TabPageEventArgs : EventArgs
    {
        public TabPageEventArgs(C1DockingTabPage tabPage)
        {
            TabPage = tabPage;
        }

        public C1DockingTabPage TabPage { get; private set; }
    }

    /// <summary>Shape of the tabs (drawn as plain boxes; the setting is kept).</summary>
    public enum TabStyleEnum { Rounded }

    /// <summary>Fit: each tab is as wide as its text.</summary>
    public enum TabSizeModeEnum { Fit }

    /// <summary>A page of a C1DockingTab: a panel whose Text is its tab's text.</summary>
    public class C1DockingTabPage : Panel
    {
        /// <summary>Kept: the pages show no caption bar.</summary>
        public bool CaptionVisible { get; set; }

        /// <summary>Tooltip of the page's tab (the tab's text where empty).</summary>
        public string ToolTipText { get; set; }
    }

    /// <summary>Texts of the tab strip's buttons: index 0 the close button's tooltip, index 4 the page list button's.</summary>
    public class DockingTabUIStrings
    {
        internal const int CloseButton = 0;
        internal const int TabListButton = 4;
        private readonly Dictionary<int, string> values = new Dictionary<int, string>();

        public void SetValueAt(int index, string value)
        {
            values[index] = value;
        }

        internal string GetValue(int index, string fallback)
        {
            string value;
            return values.TryGetValue(index, out value) ? value : fallback;
        }
    }

    /// <summary>The pages of a C1DockingTab in tab order.</summary>
    public class C1DockingTabPageCollection : IEnumerable<C1DockingTabPage>
    {
        private readonly List<C1DockingTabPage> pages;

        internal C1DockingTabPageCollection(List<C1DockingTabPage> pages)
        {
            this.pages = pages;
        }

        public C1DockingTabPage this[int index]
        {
            get { return pages[index]; }
        }

        public int Count
        {
            get { return pages.Count; }
        }

        /// <summary>Copies the pages to the start of an array (of any type the pages are).</summary>
        public void CopyTo(Array array)
        {
            for (int i = 0; i < pages.Count; i++)
            {
                array.SetValue(pages[i], i);
            }
        }

        public IEnumerator<C1DockingTabPage> GetEnumerator()
        {
            return pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class C1DockingTab : Control, ISupportInitialize
    {
        private const int ButtonWidth = 16;

        private readonly List<C1DockingTabPage> pages = new List<C1DockingTabPage>();
        private readonly ToolTip toolTip = new ToolTip();
        private readonly ContextMenuStrip tabList = new ContextMenuStrip();
        private int selectedIndex = -1;
        private int pendingIndex = -1;
        private bool initializing;
        private MouseButtons lastButton;
        private Point lastPoint;
        private string lastTip;

        private TabAlignment alignment = TabAlignment.Top;
        private BorderStyle borderStyle = BorderStyle.None;
        private Color tabAreaBackColor = SystemColors.Control;
        private int tabsSpacing;
        private bool canCloseTabs;
        private bool showTabList;

        public C1DockingTab()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            TabPages = new C1DockingTabPageCollection(pages);
            UIStrings = new DockingTabUIStrings();
        }

        public C1DockingTabPageCollection TabPages { get; private set; }

        public DockingTabUIStrings UIStrings { get; private set; }

        public event SelectedIndexChangingEventHandler SelectedIndexChanging;
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedTabChanged;
        public event TabPageCancelEventHandler TabPageClosing;
        public event TabPageEventHandler TabPageClosed;

        // ---------------------------------------------------------------- settings

        /// <summary>Top: the tabs above the pages; Bottom: below them.</summary>
        public TabAlignment Alignment
        {
            get { return alignment; }
            set
            {
                alignment = value;
                PerformLayout();
                Invalidate();
            }
        }

        public BorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                PerformLayout();
                Invalidate();
            }
        }

        public Color TabAreaBackColor
        {
            get { return tabAreaBackColor; }
            set
            {
                tabAreaBackColor = value;
                Invalidate();
            }
        }

        /// <summary>Gap between tabs in pixels.</summary>
        public int TabsSpacing
        {
            get { return tabsSpacing; }
            set
            {
                tabsSpacing = value;
                Invalidate();
            }
        }

        /// <summary>A close button in the tab strip closes the selected page.</summary>
        public bool CanCloseTabs
        {
            get { return canCloseTabs; }
            set
            {
                canCloseTabs = value;
                Invalidate();
            }
        }

        /// <summary>A button in the tab strip lists the pages to pick one.</summary>
        public bool ShowTabList
        {
            get { return showTabList; }
            set
            {
                showTabList = value;
                Invalidate();
            }
        }

        /// <summary>Tabs show their page's ToolTipText when hovered.</summary>
        public bool ShowToolTips { get; set; }

        /// <summary>Kept: tabs are not moved by dragging.</summary>
        public bool CanMoveTabs { get; set; }

        /// <summary>Kept: no caption bar is drawn.</summary>
        public bool ShowCaption { get; set; }

        public TabSizeModeEnum TabSizeMode { get; set; }
        public TabStyleEnum TabStyle { get; set; }
        /// <summary>
        /// Stored only: the strip is painted in system colors whatever this holds, while
        /// C1DockingTab changes its look with its visual style.
        /// </summary>
        public VisualStyle VisualStyleBase { get; set; }

        // ---------------------------------------------------------------- selection

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (initializing)
                {
                    pendingIndex = value;
                    return;
                }
                if (value != selectedIndex && -1 <= value && value < pages.Count) ChangeSelection(value);
            }
        }

        public C1DockingTabPage SelectedTab
        {
            get { return selectedIndex >= 0 ? pages[selectedIndex] : null; }
            set
            {
                int index = pages.IndexOf(value);
                if (index >= 0) SelectedIndex = index;
            }
        }

        private void ChangeSelection(int index)
        {
            var changing = new SelectedIndexChangingEventArgs(index);
            if (SelectedIndexChanging != null) SelectedIndexChanging(this, changing);
            if (changing.Cancel) return;
            selectedIndex = index;
            ShowSelectedPage();
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
            if (SelectedTabChanged != null) SelectedTabChanged(this, EventArgs.Empty);
        }

        private void ShowSelectedPage()
        {
            for (int i = 0; i < pages.Count; i++)
            {
                pages[i].Visible = i == selectedIndex;
            }
            if (selectedIndex >= 0) pages[selectedIndex].BringToFront();
            Invalidate();
        }

        /// <summary>Closes a page: TabPageClosing may cancel; the page leaves the control (it is not disposed).</summary>
        public void Close(C1DockingTabPage page)
        {
            var closing = new TabPageCancelEventArgs(page);
            if (TabPageClosing != null) TabPageClosing(this, closing);
            if (closing.Cancel) return;
            Controls.Remove(page);
            if (TabPageClosed != null) TabPageClosed(this, new TabPageEventArgs(page));
        }

        /// <summary>The page whose tab is under the mouse pointer, or null.</summary>
        public C1DockingTabPage GetHotTabPage()
        {
            int index = TabAt(PointToClient(MousePosition));
            return index >= 0 ? pages[index] : null;
        }

        void ISupportInitialize.BeginInit()
        {
            initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            int index = pendingIndex >= 0 && pendingIndex < pages.Count ? pendingIndex : (pages.Count > 0 ? 0 : -1);
            pendingIndex = -1;
            if (index != selectedIndex) ChangeSelection(index);
        }

        // ---------------------------------------------------------------- pages

        protected override void OnControlAdded(ControlEventArgs e)
        {
            var page = e.Control as C1DockingTabPage;
            if (page != null)
            {
                pages.Add(page);
                page.TextChanged += Page_TextChanged;
                page.Visible = false;
                PerformLayout();
                if (selectedIndex < 0 && !initializing) ChangeSelection(pages.Count - 1);
                Invalidate();
            }
            base.OnControlAdded(e);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            var page = e.Control as C1DockingTabPage;
            int index = pages.IndexOf(page);
            if (index >= 0)
            {
                pages.RemoveAt(index);
                page.TextChanged -= Page_TextChanged;
                if (index < selectedIndex)
                {
                    selectedIndex--;
                }
                else if (index == selectedIndex)
                {
                    selectedIndex = -1;
                    if (!initializing) ChangeSelection(Math.Min(index, pages.Count - 1));
                }
                Invalidate();
            }
            base.OnControlRemoved(e);
        }

        private void Page_TextChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        // ---------------------------------------------------------------- layout and painting

        private int StripHeight
        {
            get { return Font.Height + 8; }
        }

        private Rectangle StripBounds
        {
            get
            {
                // Only Bottom is handled here; Left and Right are laid out like Top, while
                // C1DockingTab puts the tabs along that side.
                return alignment == TabAlignment.Bottom
                    ? new Rectangle(0, ClientSize.Height - StripHeight, ClientSize.Width, StripHeight)
                    : new Rectangle(0, 0, ClientSize.Width, StripHeight);
            }
        }

        private Rectangle PageBounds
        {
            get
            {
                var r = new Rectangle(0, alignment == TabAlignment.Bottom ? 0 : StripHeight,
                    ClientSize.Width, Math.Max(0, ClientSize.Height - StripHeight));
                if (borderStyle != BorderStyle.None) r.Inflate(-1, -1);
                return r;
            }
        }

        private Rectangle CloseButtonBounds
        {
            get
            {
                var strip = StripBounds;
                return canCloseTabs ? new Rectangle(strip.Right - ButtonWidth - 2, strip.Y + 2, ButtonWidth, strip.Height - 4) : Rectangle.Empty;
            }
        }

        private Rectangle TabListButtonBounds
        {
            get
            {
                var strip = StripBounds;
                int right = canCloseTabs ? CloseButtonBounds.Left : strip.Right - 2;
                return showTabList ? new Rectangle(right - ButtonWidth, strip.Y + 2, ButtonWidth, strip.Height - 4) : Rectangle.Empty;
            }
        }

        private Rectangle[] TabBounds()
        {
            var strip = StripBounds;
            var bounds = new Rectangle[pages.Count];
            int x = 2;
            for (int i = 0; i < pages.Count; i++)
            {
                int width = TextRenderer.MeasureText(pages[i].Text ?? string.Empty, Font).Width + 12;
                bounds[i] = new Rectangle(x, strip.Y + (alignment == TabAlignment.Bottom ? 0 : 2), width, strip.Height - 2);
                x += width + tabsSpacing;
            }
            return bounds;
        }

        private int TabAt(Point p)
        {
            var bounds = TabBounds();
            for (int i = 0; i < bounds.Length; i++)
            {
                if (bounds[i].Contains(p)) return i;
            }
            return -1;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            var area = PageBounds;
            foreach (var page in pages)
            {
                page.Bounds = area;
            }
            base.OnLayout(levent);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var strip = StripBounds;
            using (var back = new SolidBrush(tabAreaBackColor))
            {
                g.FillRectangle(back, strip);
            }
            var bounds = TabBounds();
            for (int i = 0; i < bounds.Length; i++)
            {
                bool selected = i == selectedIndex;
                using (var back = new SolidBrush(selected ? BackColor : ControlPaint.Dark(tabAreaBackColor, 0.05f)))
                {
                    g.FillRectangle(back, bounds[i]);
                }
                g.DrawRectangle(SystemPens.ControlDark, bounds[i].X, bounds[i].Y, bounds[i].Width - 1, bounds[i].Height - 1);
                TextRenderer.DrawText(g, pages[i].Text, Font, bounds[i], ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
            }
            if (showTabList)
            {
                var b = TabListButtonBounds;
                int cx = b.X + b.Width / 2, cy = b.Y + b.Height / 2;
                g.FillPolygon(SystemBrushes.ControlText, new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) });
            }
            if (canCloseTabs)
            {
                var b = CloseButtonBounds;
                int cx = b.X + b.Width / 2, cy = b.Y + b.Height / 2;
                g.DrawLine(SystemPens.ControlText, cx - 3, cy - 3, cx + 3, cy + 3);
                g.DrawLine(SystemPens.ControlText, cx - 3, cy + 3, cx + 3, cy - 3);
            }
            if (borderStyle != BorderStyle.None)
            {
                var area = PageBounds;
                area.Inflate(1, 1);
                g.DrawRectangle(SystemPens.ControlDark, area.X, area.Y, area.Width - 1, area.Height - 1);
            }
            base.OnPaint(e);
        }

        // ---------------------------------------------------------------- mouse

        protected override void OnMouseDown(MouseEventArgs e)
        {
            lastButton = e.Button;
            lastPoint = e.Location;
            if (e.Button == MouseButtons.Left)
            {
                int index = TabAt(e.Location);
                if (index >= 0)
                {
                    SelectedIndex = index;
                }
                else if (CloseButtonBounds.Contains(e.Location) && SelectedTab != null)
                {
                    Close(SelectedTab);
                }
                else if (TabListButtonBounds.Contains(e.Location))
                {
                    ShowPageList(e.Location);
                }
            }
            base.OnMouseDown(e);
        }

        private void ShowPageList(Point location)
        {
            tabList.Items.Clear();
            foreach (var page in pages)
            {
                var item = new ToolStripMenuItem(page.Text) { Checked = page == SelectedTab };
                var target = page;
                item.Click += (s, a) => SelectedTab = target;
                tabList.Items.Add(item);
            }
            tabList.Show(this, location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            lastPoint = e.Location;
            string tip = null;
            int index = TabAt(e.Location);
            if (index >= 0 && ShowToolTips)
            {
                tip = string.IsNullOrEmpty(pages[index].ToolTipText) ? pages[index].Text : pages[index].ToolTipText;
            }
            else if (CloseButtonBounds.Contains(e.Location))
            {
                tip = UIStrings.GetValue(DockingTabUIStrings.CloseButton, null);
            }
            else if (TabListButtonBounds.Contains(e.Location))
            {
                tip = UIStrings.GetValue(DockingTabUIStrings.TabListButton, null);
            }
            if (tip != lastTip)
            {
                lastTip = tip;
                toolTip.SetToolTip(this, tip);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            lastButton = e.Button;
            lastPoint = e.Location;
            base.OnMouseUp(e);
        }

        /// <summary>Click and DoubleClick carry the mouse data (the handlers read the button from them).</summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e as MouseEventArgs ?? new MouseEventArgs(lastButton, 1, lastPoint.X, lastPoint.Y, 0));
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e as MouseEventArgs ?? new MouseEventArgs(lastButton, 2, lastPoint.X, lastPoint.Y, 0));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
                tabList.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
