// Stand-in for ComponentOne's C1FlexGrid rows (C1.Win.C1FlexGrid.Row and the grid's Rows collection):
// each row keeps its cell values, cell styles, visibility, selection, user data and tree node.
using System.Collections;
using System.Collections.Generic;

namespace C1.Win.C1FlexGrid
{
    public class Row
    {
        internal readonly Dictionary<int, object> data = new Dictionary<int, object>();
        internal readonly Dictionary<int, CellStyle> cellStyles = new Dictionary<int, CellStyle>();
        private bool visible = true;
        private bool selected;
        private CellStyle style;
        private Node node;

        internal Row(C1FlexGrid grid)
        {
            Grid = grid;
            AllowEditing = true;
        }

        public C1FlexGrid Grid { get; private set; }

        public int Index { get; internal set; }

        /// <summary>Value of the cell in column col (null when none was set).</summary>
        public object this[int col]
        {
            get
            {
                object value;
                return data.TryGetValue(col, out value) ? value : null;
            }
            set
            {
                data[col] = value;
                Grid.Invalidate();
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                visible = value;
                Grid.RowsChanged();
            }
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected == value) return;
                selected = value;
                Grid.Invalidate();
            }
        }

        public object UserData { get; set; }

        public bool AllowEditing { get; set; }

        public CellStyle Style
        {
            get { return style; }
            set
            {
                style = value;
                Grid.Invalidate();
            }
        }

        /// <summary>Whether the row is a tree node (its Node holds its level and finds its children).</summary>
        public bool IsNode
        {
            get { return node != null; }
            set
            {
                if (value == IsNode) return;
                node = value ? new Node(this) : null;
                Grid.RowsChanged();
            }
        }

        /// <summary>The row's tree node, or null when the row is not a node.</summary>
        public Node Node
        {
            get { return node; }
        }

        /// <summary>Whether the row is hidden because a node above it is collapsed.</summary>
        public bool IsCollapsed
        {
            get
            {
                Node owner = node != null ? node.Parent : Grid.OwnerNode(Index);
                for (; owner != null; owner = owner.Parent)
                {
                    if (owner.Collapsed) return true;
                }
                return false;
            }
        }

        internal bool Displayed
        {
            get { return visible && !IsCollapsed; }
        }
    }

    public class RowCollection : IEnumerable<Row>
    {
        private readonly C1FlexGrid grid;
        private readonly List<Row> rows = new List<Row>();
        private int fix = 1;
        private int defaultSize;

        internal RowCollection(C1FlexGrid grid)
        {
            this.grid = grid;
        }

        public Row this[int index]
        {
            get { return rows[index]; }
        }

        public int Count
        {
            get { return rows.Count; }
            set
            {
                if (value < rows.Count)
                {
                    RemoveRange(value, rows.Count - value);
                }
                else
                {
                    Add(value - rows.Count);
                }
            }
        }

        /// <summary>Number of header rows at the top; they don't scroll and are not edited.</summary>
        public int Fixed
        {
            get { return fix; }
            set
            {
                fix = value;
                grid.RowsChanged();
            }
        }

        /// <summary>Row height in pixels (0: from the font).</summary>
        public int DefaultSize
        {
            get { return defaultSize > 0 ? defaultSize : grid.Font.Height + 4; }
            set
            {
                defaultSize = value;
                grid.RowsChanged();
            }
        }

        /// <summary>The selected rows, in order (a copy: the caller may change the selection meanwhile).</summary>
        public Row[] Selected
        {
            get { return rows.FindAll(r => r.Selected).ToArray(); }
        }

        /// <summary>Appends count empty rows.</summary>
        public void Add(int count)
        {
            for (int i = 0; i < count; i++)
            {
                rows.Add(new Row(grid) { Index = rows.Count });
            }
            grid.RowsChanged();
        }

        public void RemoveRange(int index, int count)
        {
            rows.RemoveRange(index, count);
            Renumber();
            grid.RowsChanged();
        }

        internal void RemoveAt(int index)
        {
            rows.RemoveAt(index);
            Renumber();
            grid.RowsChanged();
        }

        private void Renumber()
        {
            for (int i = 0; i < rows.Count; i++)
            {
                rows[i].Index = i;
            }
        }

        public IEnumerator<Row> GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
