// Stand-in for ComponentOne's C1FlexGrid control (C1.Win.C1FlexGrid.C1FlexGrid), written from the
// program's calls: a Control that keeps rows, columns, cells, styles, merged ranges and an outline tree,
// paints them plainly with Graphics, selects with mouse and keys, edits a cell with a TextBox (or a
// drop-down list where the cell's style has a ComboList) and raises the events the program subscribes to.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : Control, ISupportInitialize
    {
        private const int TreeIndent = 16;
        private const int ResizeMargin = 3;

        private readonly VScrollBar vbar = new VScrollBar();
        private readonly HScrollBar hbar = new HScrollBar();
        private readonly TextBox textEditor = new TextBox();
        private readonly ComboBox comboEditor = new ComboBox();

        private readonly List<int> fixedRows = new List<int>();
        private readonly List<int> shownRows = new List<int>();
        private bool layoutValid;

        private int row = -1;
        private int col = -1;
        private int anchorRow = -1;
        private int mouseRow = -1;
        private int mouseCol = -1;
        private int topPos;
        private int scrollX;
        private int updateCount;

        private Control editor;
        private int editRow = -1;
        private int editCol = -1;
        private bool endingEdit;

        private int resizeCol = -1;
        private int resizeStartX;
        private int resizeStartWidth;

        public C1FlexGrid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;

            Rows = new RowCollection(this);
            Cols = new ColumnCollection(this);
            Styles = new CellStyleCollection(this);
            MergedRanges = new CellRangeCollection(this);
            Tree = new GridTree(this);
            // The watch grid's designer sets the row count but no column count: it has five columns.
            Rows.Count = 1;
            // A new C1FlexGrid starts with 50 rows and 10 columns; this stub starts with 1 row and
            // 5 columns.
            Cols.Count = 5;

            vbar.Dock = DockStyle.Right;
            vbar.Visible = false;
            vbar.ValueChanged += (s, e) => ScrollTo(vbar.Value, scrollX);
            hbar.Dock = DockStyle.Bottom;
            hbar.Visible = false;
            hbar.ValueChanged += (s, e) => ScrollTo(topPos, hbar.Value);
            Controls.Add(vbar);
            Controls.Add(hbar);

            textEditor.BorderStyle = BorderStyle.None;
            textEditor.Visible = false;
            textEditor.KeyDown += Editor_KeyDown;
            textEditor.LostFocus += (s, e) => EndEdit(true);
            comboEditor.DropDownStyle = ComboBoxStyle.DropDownList;
            comboEditor.Visible = false;
            comboEditor.KeyDown += Editor_KeyDown;
            comboEditor.SelectionChangeCommitted += (s, e) => EndEdit(true);
            comboEditor.LostFocus += (s, e) =>
            {
                if (!comboEditor.DroppedDown) EndEdit(true);
            };
            Controls.Add(textEditor);
            Controls.Add(comboEditor);
        }

        // ---------------------------------------------------------------- data

        public RowCollection Rows { get; private set; }
        public ColumnCollection Cols { get; private set; }
        public CellStyleCollection Styles { get; private set; }
        public CellRangeCollection MergedRanges { get; private set; }
        public GridTree Tree { get; private set; }

        public object this[int row, int col]
        {
            get { return Rows[row][col]; }
            set { Rows[row][col] = value; }
        }

        public object GetData(int row, int col)
        {
            return this[row, col];
        }

        public void SetData(int row, int col, object data)
        {
            this[row, col] = data;
        }

        public CellRange GetCellRange(int row, int col)
        {
            return new CellRange(this, row, col, row, col);
        }

        public CellRange GetCellRange(int r1, int c1, int r2, int c2)
        {
            return new CellRange(this, r1, c1, r2, c2);
        }

        /// <summary>Appends a row holding the tab-separated values from column 0.</summary>
        public void AddItem(string item)
        {
            Rows.Add(1);
            var newRow = Rows[Rows.Count - 1];
            var values = item.Split('\t');
            for (int c = 0; c < values.Length; c++)
            {
                newRow[c] = values[c];
            }
        }

        public void RemoveItem(int index)
        {
            EndEdit(false);
            Rows.RemoveAt(index);
            if (row >= Rows.Count) row = Rows.Count - 1;
        }

        /// <summary>Top-level tree nodes, in row order.</summary>
        public Node[] Nodes
        {
            get { return ChildNodes(0, -1); }
        }

        internal Node[] ChildNodes(int start, int level)
        {
            var nodes = new List<Node>();
            int min = int.MaxValue;
            for (int i = start; i < Rows.Count; i++)
            {
                var node = Rows[i].Node;
                if (node == null) continue;
                if (node.Level <= level) break;
                if (node.Level <= min)
                {
                    nodes.Add(node);
                    min = node.Level;
                }
            }
            return nodes.ToArray();
        }

        /// <summary>The node a plain (non-node) row lies under.</summary>
        internal Node OwnerNode(int index)
        {
            for (int i = index - 1; i >= 0; i--)
            {
                if (Rows[i].Node != null) return Rows[i].Node;
            }
            return null;
        }

        // ---------------------------------------------------------------- settings (kept)

        public DrawModeEnum DrawMode { get; set; }
        /// <summary>
        /// Stored only: columns and rows are never dragged to a new place here, while C1FlexGrid
        /// lets the user drag columns as this setting allows.
        /// </summary>
        public AllowDraggingEnum AllowDragging { get; set; }
        /// <summary>
        /// Stored only: clicking a header never sorts here, while C1FlexGrid sorts by a header
        /// click as this setting allows.
        /// </summary>
        public AllowSortingEnum AllowSorting { get; set; }
        public HighLightEnum HighLight { get; set; }
        public KeyActionEnum KeyActionEnter { get; set; }
        public SelectionModeEnum SelectionMode { get; set; }
        /// <summary>Style settings text from the designer's resources, kept as given.</summary>
        public string StyleInfo { get; set; }

        private bool extendLastCol;
        /// <summary>The last column is widened to the grid's right edge.</summary>
        public bool ExtendLastCol
        {
            get { return extendLastCol; }
            set
            {
                extendLastCol = value;
                Invalidate();
            }
        }

        // ---------------------------------------------------------------- events

        public event OwnerDrawCellEventHandler OwnerDrawCell;
        public event RowColEventHandler MouseEnterCell;
        public event RowColEventHandler MouseLeaveCell;
        public event RowColEventHandler BeforeCollapse;
        public event RowColEventHandler AfterCollapse;
        public event RowColEventHandler BeforeEdit;
        public event RowColEventHandler SetupEditor;
        public event RowColEventHandler AfterEdit;
        public event RowColEventHandler AfterResizeColumn;
        public event RangeEventHandler BeforeScroll;

        internal void OnBeforeCollapse(RowColEventArgs e)
        {
            if (BeforeCollapse != null) BeforeCollapse(this, e);
        }

        internal void OnAfterCollapse(RowColEventArgs e)
        {
            if (AfterCollapse != null) AfterCollapse(this, e);
        }

        // ---------------------------------------------------------------- cursor and selection

        /// <summary>Row of the current cell (-1: none).</summary>
        public int Row
        {
            get { return row; }
        }

        /// <summary>Column of the current cell (-1: none).</summary>
        public int Col
        {
            get { return col; }
        }

        /// <summary>Row under the mouse (-1: none).</summary>
        public int MouseRow
        {
            get { return mouseRow; }
        }

        /// <summary>Column under the mouse (-1: none).</summary>
        public int MouseCol
        {
            get { return mouseCol; }
        }

        public void Select(int row, int col)
        {
            Select(row, col, true);
        }

        /// <summary>Makes (row, col) the current cell; in ListBox mode its row becomes the only selected row.</summary>
        public void Select(int row, int col, bool show)
        {
            EndEdit(true);
            this.row = row < Rows.Count ? row : -1;
            this.col = col < Cols.Count ? col : -1;
            anchorRow = this.row;
            if (SelectionMode == SelectionModeEnum.ListBox)
            {
                foreach (Row r in Rows)
                {
                    r.Selected = r.Index == this.row && this.row >= Rows.Fixed;
                }
            }
            if (show) ShowCell(this.row, this.col);
            Invalidate();
        }

        public void BeginUpdate()
        {
            updateCount++;
        }

        public void EndUpdate()
        {
            if (updateCount > 0) updateCount--;
            if (updateCount == 0) RowsChanged();
        }

        void ISupportInitialize.BeginInit()
        {
            BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            EndUpdate();
        }

        /// <summary>The control editing the current cell (TextBox or ComboBox), or null when not editing.</summary>
        public Control Editor
        {
            get { return editor; }
        }

        // ---------------------------------------------------------------- layout

        internal void RowsChanged()
        {
            layoutValid = false;
            if (updateCount == 0) Invalidate();
        }

        private void UpdateLayout()
        {
            if (layoutValid) return;
            layoutValid = true;
            fixedRows.Clear();
            shownRows.Clear();
            int collapsedLevel = int.MaxValue;
            for (int i = 0; i < Rows.Count; i++)
            {
                var r = Rows[i];
                var node = r.Node;
                if (node != null && node.Level <= collapsedLevel) collapsedLevel = int.MaxValue;
                bool collapsed = collapsedLevel != int.MaxValue;
                if (!collapsed && node != null && node.Collapsed) collapsedLevel = node.Level;
                if (!r.Visible || collapsed) continue;
                if (i < Rows.Fixed) fixedRows.Add(i);
                else shownRows.Add(i);
            }
            UpdateScrollBars();
        }

        private int RowHeight
        {
            // Every row is drawn and hit-tested at the collection's default size here, while
            // C1FlexGrid lets each row have its own height.
            get { return Rows.DefaultSize; }
        }

        private int FixedHeight
        {
            get { return fixedRows.Count * RowHeight; }
        }

        private int FixedWidth
        {
            get
            {
                int w = 0;
                for (int c = 0; c < Cols.Fixed && c < Cols.Count; c++) w += Cols[c].Width;
                return w;
            }
        }

        private int ScrollWidth
        {
            get
            {
                int w = 0;
                for (int c = Cols.Fixed; c < Cols.Count; c++) w += Cols[c].Width;
                return w;
            }
        }

        private Rectangle DataArea
        {
            get
            {
                return new Rectangle(0, 0,
                    ClientSize.Width - (vbar.Visible ? vbar.Width : 0),
                    ClientSize.Height - (hbar.Visible ? hbar.Height : 0));
            }
        }

        private int RowsFit
        {
            get { return Math.Max(1, (DataArea.Height - FixedHeight) / RowHeight); }
        }

        private void UpdateScrollBars()
        {
            bool needH = ScrollWidth > ClientSize.Width - FixedWidth;
            hbar.Visible = needH;
            bool needV = shownRows.Count > RowsFit;
            vbar.Visible = needV;
            if (!needH && ScrollWidth > DataArea.Width - FixedWidth) hbar.Visible = true;

            if (vbar.Visible)
            {
                vbar.Minimum = 0;
                vbar.LargeChange = RowsFit;
                vbar.SmallChange = 1;
                vbar.Maximum = shownRows.Count - 1;
            }
            int maxTop = Math.Max(0, shownRows.Count - RowsFit);
            if (hbar.Visible)
            {
                hbar.Minimum = 0;
                hbar.LargeChange = Math.Max(1, DataArea.Width - FixedWidth);
                hbar.SmallChange = 20;
                hbar.Maximum = ScrollWidth;
            }
            int maxX = Math.Max(0, ScrollWidth - (DataArea.Width - FixedWidth));
            ScrollTo(Math.Min(topPos, maxTop), Math.Min(scrollX, maxX));
        }

        private void ScrollTo(int pos, int x)
        {
            pos = Math.Max(0, pos);
            x = Math.Max(0, x);
            if (pos == topPos && x == scrollX) return;
            if (BeforeScroll != null) BeforeScroll(this, new RangeEventArgs());
            EndEdit(true);
            topPos = pos;
            scrollX = x;
            if (vbar.Visible && vbar.Value != pos && pos <= vbar.Maximum) vbar.Value = pos;
            if (hbar.Visible && hbar.Value != x && x <= hbar.Maximum) hbar.Value = x;
            Invalidate();
        }

        /// <summary>Scrolls so that the cell is in view.</summary>
        private void ShowCell(int r, int c)
        {
            UpdateLayout();
            int pos = shownRows.IndexOf(r);
            int top = topPos;
            if (pos >= 0)
            {
                if (pos < top) top = pos;
                else if (pos >= top + RowsFit) top = pos - RowsFit + 1;
            }
            int x = scrollX;
            if (c >= Cols.Fixed && c < Cols.Count)
            {
                int left = 0;
                for (int i = Cols.Fixed; i < c; i++) left += Cols[i].Width;
                int view = DataArea.Width - FixedWidth;
                if (left < x) x = left;
                else if (left + Cols[c].Width > x + view) x = Math.Max(0, left + Cols[c].Width - view);
            }
            ScrollTo(top, x);
        }

        /// <summary>Top and height of a shown row, or false when it is out of view.</summary>
        private bool RowBounds(int r, out int y)
        {
            UpdateLayout();
            y = 0;
            int fixedPos = fixedRows.IndexOf(r);
            if (fixedPos >= 0)
            {
                y = fixedPos * RowHeight;
                return true;
            }
            int pos = shownRows.IndexOf(r);
            if (pos < topPos) return false;
            y = FixedHeight + (pos - topPos) * RowHeight;
            return y < DataArea.Height;
        }

        private int ColLeft(int c)
        {
            int x = 0;
            for (int i = 0; i < c; i++)
            {
                if (i == Cols.Fixed) x -= scrollX;
                x += Cols[i].Width;
            }
            if (c >= Cols.Fixed && c == Cols.Fixed) x -= scrollX;
            return x;
        }

        private int ColWidth(int c)
        {
            int w = Cols[c].Width;
            if (extendLastCol && c == Cols.Count - 1)
            {
                int right = ColLeft(c) + w;
                if (right < DataArea.Width) w += DataArea.Width - right;
            }
            return w;
        }

        private Rectangle CellBounds(int r, int c)
        {
            int y;
            if (r < 0 || c < 0 || c >= Cols.Count || !RowBounds(r, out y)) return Rectangle.Empty;
            return new Rectangle(ColLeft(c), y, ColWidth(c), RowHeight);
        }

        public HitTestInfo HitTest(int x, int y)
        {
            UpdateLayout();
            var area = DataArea;
            if (x < 0 || y < 0 || x >= area.Width || y >= area.Height) return new HitTestInfo(-1, -1);
            int r = -1;
            if (y < FixedHeight)
            {
                r = fixedRows[y / RowHeight];
            }
            else
            {
                int pos = topPos + (y - FixedHeight) / RowHeight;
                if (pos < shownRows.Count) r = shownRows[pos];
            }
            int c = -1;
            for (int i = 0; i < Cols.Count; i++)
            {
                int left = ColLeft(i);
                if (i >= Cols.Fixed && x < FixedWidth) break;
                if (left <= x && x < left + ColWidth(i))
                {
                    c = i;
                    break;
                }
            }
            return new HitTestInfo(r, c);
        }

        // ---------------------------------------------------------------- painting

        protected override void OnPaint(PaintEventArgs e)
        {
            UpdateLayout();
            var g = e.Graphics;
            var area = DataArea;
            g.FillRectangle(SystemBrushes.Window, area);

            var scrollCols = new List<int>();
            var fixedCols = new List<int>();
            for (int c = 0; c < Cols.Count; c++)
            {
                (c < Cols.Fixed ? fixedCols : scrollCols).Add(c);
            }
            var rowsInView = new List<int>();
            for (int pos = topPos; pos < shownRows.Count && FixedHeight + (pos - topPos) * RowHeight < area.Height; pos++)
            {
                rowsInView.Add(shownRows[pos]);
            }

            int fw = FixedWidth, fh = FixedHeight;
            PaintCells(g, rowsInView, scrollCols, new Rectangle(fw, fh, area.Width - fw, area.Height - fh));
            PaintCells(g, fixedRows, scrollCols, new Rectangle(fw, 0, area.Width - fw, fh));
            PaintCells(g, rowsInView, fixedCols, new Rectangle(0, fh, fw, area.Height - fh));
            PaintCells(g, fixedRows, fixedCols, new Rectangle(0, 0, fw, fh));
            g.ResetClip();
            base.OnPaint(e);
        }

        private void PaintCells(Graphics g, List<int> rowList, List<int> colList, Rectangle clip)
        {
            if (clip.Width <= 0 || clip.Height <= 0) return;
            g.SetClip(clip);
            var painted = new List<CellRange>();
            foreach (int r in rowList)
            {
                foreach (int c in colList)
                {
                    var bounds = CellBounds(r, c);
                    // Every range in MergedRanges is drawn merged here, whatever the grid's
                    // merging setting; C1FlexGrid merges these ranges only when its AllowMerging
                    // setting asks for custom merging.
                    var merged = MergedRanges.Find(r, c);
                    if (merged != null)
                    {
                        if (painted.Contains(merged)) continue;
                        painted.Add(merged);
                        foreach (int mr in rowList)
                        {
                            foreach (int mc in colList)
                            {
                                if (merged.Contains(mr, mc)) bounds = Rectangle.Union(bounds, CellBounds(mr, mc));
                            }
                        }
                        PaintCell(g, merged.TopRow, merged.LeftCol, bounds);
                    }
                    else
                    {
                        PaintCell(g, r, c, bounds);
                    }
                }
            }
        }

        /// <summary>The cell's style as shown: what its own style leaves unset comes from its row's.</summary>
        private CellStyle StyleOf(int r, int c)
        {
            CellStyle style, rowStyle = Rows[r].Style;
            if (!Rows[r].cellStyles.TryGetValue(c, out style)) return rowStyle;
            return rowStyle == null ? style : new CellStyle(style, rowStyle);
        }

        private bool IsHighlighted(int r, int c)
        {
            if (r < Rows.Fixed || c < Cols.Fixed) return false;
            if (HighLight == HighLightEnum.WithFocus && !ContainsFocus) return false;
            if (SelectionMode == SelectionModeEnum.ListBox) return Rows[r].Selected;
            return r == row && c == col;
        }

        private void PaintCell(Graphics g, int r, int c, Rectangle bounds)
        {
            if (bounds.Width <= 0) return;
            bool isFixed = r < Rows.Fixed || c < Cols.Fixed;
            var style = StyleOf(r, c);
            Color back = isFixed ? SystemColors.Control : BackColor;
            Color fore = ForeColor;
            if (style != null && !style.BackColor.IsEmpty) back = style.BackColor;
            if (style != null && !style.ForeColor.IsEmpty) fore = style.ForeColor;
            if (IsHighlighted(r, c))
            {
                back = SystemColors.Highlight;
                fore = SystemColors.HighlightText;
            }
            using (var brush = new SolidBrush(back))
            {
                g.FillRectangle(brush, bounds);
            }
            g.DrawRectangle(isFixed ? SystemPens.ControlDark : SystemPens.ControlLight,
                bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);

            var content = new Rectangle(bounds.X + 2, bounds.Y, bounds.Width - 4, bounds.Height);
            if (c == Tree.Column && r >= Rows.Fixed)
            {
                var node = Rows[r].Node;
                var owner = node ?? OwnerNode(r);
                int level = node != null ? node.Level : (owner != null ? owner.Level + 1 : 0);
                int indent = level * TreeIndent;
                if (node != null && node.HasChildRows)
                {
                    var box = TreeBox(content.X + indent, bounds);
                    g.FillRectangle(SystemBrushes.Window, box);
                    g.DrawRectangle(SystemPens.ControlDarkDark, box);
                    int mid = box.Y + box.Height / 2;
                    g.DrawLine(SystemPens.ControlText, box.X + 2, mid, box.Right - 2, mid);
                    if (node.Collapsed)
                    {
                        int cx = box.X + box.Width / 2;
                        g.DrawLine(SystemPens.ControlText, cx, box.Y + 2, cx, box.Bottom - 2);
                    }
                }
                content.X += indent + TreeIndent;
                content.Width -= indent + TreeIndent;
            }

            if (DrawMode == DrawModeEnum.OwnerDraw && OwnerDrawCell != null)
            {
                var args = new OwnerDrawCellEventArgs(r, c);
                OwnerDrawCell(this, args);
                if (args.Image != null)
                {
                    int size = Math.Min(args.Image.Height, bounds.Height - 2);
                    int width = args.Image.Height > 0 ? args.Image.Width * size / args.Image.Height : size;
                    g.DrawImage(args.Image, content.X, bounds.Y + (bounds.Height - size) / 2, width, size);
                    content.X += width + 2;
                    content.Width -= width + 2;
                }
            }

            object value = this[r, c];
            if (value != null && content.Width > 0)
            {
                TextRenderer.DrawText(g, value.ToString(), Font, content, fore,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis |
                    TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
            }
        }

        private static Rectangle TreeBox(int x, Rectangle bounds)
        {
            const int size = 8;
            return new Rectangle(x + 2, bounds.Y + (bounds.Height - size) / 2, size, size);
        }

        // ---------------------------------------------------------------- mouse

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (resizeCol >= 0)
            {
                Cols[resizeCol].Width = resizeStartWidth + e.X - resizeStartX;
            }
            else
            {
                Cursor = BorderColumn(e.X, e.Y) >= 0 ? Cursors.VSplit : Cursors.Default;
            }
            TrackMouse(e.X, e.Y);
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (mouseRow >= 0 && mouseCol >= 0 && MouseLeaveCell != null)
            {
                MouseLeaveCell(this, new RowColEventArgs(mouseRow, mouseCol));
            }
            mouseRow = -1;
            mouseCol = -1;
            base.OnMouseLeave(e);
        }

        private void TrackMouse(int x, int y)
        {
            var hit = HitTest(x, y);
            if (hit.Row == mouseRow && hit.Column == mouseCol) return;
            if (mouseRow >= 0 && mouseCol >= 0 && MouseLeaveCell != null)
            {
                MouseLeaveCell(this, new RowColEventArgs(mouseRow, mouseCol));
            }
            mouseRow = hit.Row;
            mouseCol = hit.Column;
            if (mouseRow >= 0 && mouseCol >= 0 && MouseEnterCell != null)
            {
                MouseEnterCell(this, new RowColEventArgs(mouseRow, mouseCol));
            }
        }

        /// <summary>Column whose right border lies at x in the header rows, or -1.</summary>
        private int BorderColumn(int x, int y)
        {
            if (y >= FixedHeight) return -1;
            for (int c = 0; c < Cols.Count; c++)
            {
                int right = ColLeft(c) + Cols[c].Width;
                if (Math.Abs(x - right) <= ResizeMargin) return c;
            }
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            EndEdit(true);
            if (!Focused) Focus();
            TrackMouse(e.X, e.Y);
            if (e.Button == MouseButtons.Left)
            {
                // A header border can always be dragged to resize its column here, while
                // C1FlexGrid allows this only as its AllowResizing setting lets it.
                int border = BorderColumn(e.X, e.Y);
                if (border >= 0)
                {
                    resizeCol = border;
                    resizeStartX = e.X;
                    resizeStartWidth = Cols[border].Width;
                }
                else
                {
                    ClickCell(e.X, e.Y);
                }
            }
            base.OnMouseDown(e);
        }

        private void ClickCell(int x, int y)
        {
            var hit = HitTest(x, y);
            if (hit.Row < Rows.Fixed || hit.Column < 0) return;
            var node = Rows[hit.Row].Node;
            if (hit.Column == Tree.Column && node != null && node.HasChildRows)
            {
                var bounds = CellBounds(hit.Row, hit.Column);
                var box = TreeBox(bounds.X + 2 + node.Level * TreeIndent, bounds);
                box.Inflate(2, 2);
                if (box.Contains(x, y))
                {
                    node.Collapsed = !node.Collapsed;
                    return;
                }
            }
            if (hit.Column < Cols.Fixed) return;
            if (SelectionMode == SelectionModeEnum.ListBox && (ModifierKeys & Keys.Control) != 0)
            {
                row = hit.Row;
                col = hit.Column;
                anchorRow = row;
                Rows[row].Selected = !Rows[row].Selected;
            }
            else if (SelectionMode == SelectionModeEnum.ListBox && (ModifierKeys & Keys.Shift) != 0 && anchorRow >= 0)
            {
                row = hit.Row;
                col = hit.Column;
                int from = Math.Min(anchorRow, row), to = Math.Max(anchorRow, row);
                foreach (Row r in Rows)
                {
                    r.Selected = from <= r.Index && r.Index <= to && r.Index >= Rows.Fixed && r.Visible && !r.IsCollapsed;
                }
                Invalidate();
            }
            else
            {
                Select(hit.Row, hit.Column, true);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (resizeCol >= 0)
            {
                int resized = resizeCol;
                resizeCol = -1;
                if (AfterResizeColumn != null) AfterResizeColumn(this, new RowColEventArgs(-1, resized));
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            var hit = HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Left && hit.Row == row && hit.Column == col && BorderColumn(e.X, e.Y) < 0)
            {
                StartEditing(row, col, null);
            }
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            UpdateLayout();
            int maxTop = Math.Max(0, shownRows.Count - RowsFit);
            ScrollTo(Math.Min(maxTop, Math.Max(0, topPos - Math.Sign(e.Delta) * 3)), scrollX);
            base.OnMouseWheel(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            Invalidate();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            Invalidate();
            base.OnLostFocus(e);
        }

        protected override void OnResize(EventArgs e)
        {
            EndEdit(true);
            layoutValid = false;
            base.OnResize(e);
        }

        // ---------------------------------------------------------------- keys

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Enter:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            // Only the arrows, Enter and F2 are handled, and Enter moves only under MoveDown;
            // C1FlexGrid also handles keys such as PageUp, PageDown, Home and End.
            switch (e.KeyCode)
            {
                case Keys.Up:
                    MoveRow(-1);
                    break;
                case Keys.Down:
                    MoveRow(1);
                    break;
                case Keys.Left:
                    if (col > Cols.Fixed) Select(row, col - 1, true);
                    break;
                case Keys.Right:
                    if (col < Cols.Count - 1) Select(row, col + 1, true);
                    break;
                case Keys.Enter:
                    if (KeyActionEnter == KeyActionEnum.MoveDown) MoveRow(1);
                    break;
                case Keys.F2:
                    StartEditing(row, col, null);
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !char.IsControl(e.KeyChar))
            {
                StartEditing(row, col, e.KeyChar.ToString());
                e.Handled = true;
            }
        }

        private void MoveRow(int step)
        {
            UpdateLayout();
            int pos = shownRows.IndexOf(row) + step;
            if (0 <= pos && pos < shownRows.Count) Select(shownRows[pos], col, true);
        }

        // ---------------------------------------------------------------- editing

        private bool CanEdit(int r, int c)
        {
            return r >= Rows.Fixed && r < Rows.Count && c >= Cols.Fixed && c < Cols.Count && Rows[r].AllowEditing;
        }

        /// <summary>Opens the editor on a cell: BeforeEdit may cancel, SetupEditor may adjust Editor.</summary>
        private void StartEditing(int r, int c, string typed)
        {
            if (editor != null || !CanEdit(r, c)) return;
            var before = new RowColEventArgs(r, c);
            // Only BeforeEdit and SetupEditor are raised while opening the editor; C1FlexGrid also
            // raises StartEdit.
            if (BeforeEdit != null) BeforeEdit(this, before);
            if (before.Cancel) return;

            ShowCell(r, c);
            var bounds = CellBounds(r, c);
            if (bounds.IsEmpty) return;
            var merged = MergedRanges.Find(r, c);
            if (merged != null) bounds = Rectangle.Union(CellBounds(r, merged.LeftCol), CellBounds(r, merged.RightCol));
            var style = StyleOf(r, c);
            string text = this[r, c] == null ? string.Empty : this[r, c].ToString();
            if (style != null && !string.IsNullOrEmpty(style.ComboList))
            {
                comboEditor.Items.Clear();
                // The list is split on '|' into fixed choices and shown as a drop-down list; a
                // ComboList beginning with '|' (an editable combo in C1FlexGrid) or '...' (an
                // ellipsis button there) is taken as plain items here.
                comboEditor.Items.AddRange(style.ComboList.Split('|'));
                comboEditor.SelectedItem = text;
                editor = comboEditor;
            }
            else
            {
                textEditor.Text = typed ?? text;
                editor = textEditor;
            }
            editRow = r;
            editCol = c;
            editor.Font = Font;
            editor.Bounds = new Rectangle(bounds.X + 1, bounds.Y + 1, bounds.Width - 2, bounds.Height - 2);
            if (SetupEditor != null) SetupEditor(this, new RowColEventArgs(r, c));
            editor.Visible = true;
            editor.BringToFront();
            editor.Focus();
            if (editor == textEditor) textEditor.Select(textEditor.Text.Length, 0);
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
            {
                EndEdit(true);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                EndEdit(false);
                e.Handled = true;
            }
        }

        /// <summary>Closes the editor; when saving, the text goes into the cell (converted to the column's
        /// DataType) and AfterEdit is raised.</summary>
        private void EndEdit(bool save)
        {
            if (editor == null || endingEdit) return;
            endingEdit = true;
            var closing = editor;
            int r = editRow, c = editCol;
            editor = null;
            editRow = editCol = -1;
            string text = closing == comboEditor ? (comboEditor.SelectedItem as string) : textEditor.Text;
            bool focused = closing.Focused;
            closing.Visible = false;
            if (focused) Focus();
            endingEdit = false;

            if (!save || text == null || r >= Rows.Count) return;
            object value = text;
            var type = Cols[c].DataType;
            if (type != null && type != typeof(string))
            {
                try
                {
                    value = Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
                {
                    return;
                }
            }
            this[r, c] = value;
            // Only AfterEdit follows the save; C1FlexGrid raises ValidateEdit before storing the
            // value, and that handler can cancel the edit.
            if (AfterEdit != null) AfterEdit(this, new RowColEventArgs(r, c));
        }
    }
}
