// Stand-in for ComponentOne's C1FlexGrid columns (C1.Win.C1FlexGrid.Column and the grid's Cols collection):
// each column keeps its width and data type; its caption is the text of the header row.
using System;
using System.Collections;
using System.Collections.Generic;

namespace C1.Win.C1FlexGrid
{
    public class Column
    {
        private readonly C1FlexGrid grid;
        private int width = 80;

        internal Column(C1FlexGrid grid)
        {
            this.grid = grid;
        }

        public int Index { get; internal set; }

        /// <summary>Header text: the value of this column in row 0.</summary>
        public string Caption
        {
            get { return grid.Rows.Count > 0 ? grid.Rows[0][Index] as string : null; }
            set
            {
                if (grid.Rows.Count > 0) grid.Rows[0][Index] = value;
            }
        }

        public int Width
        {
            get { return width; }
            set
            {
                width = Math.Max(1, value);
                grid.RowsChanged();
            }
        }

        public int WidthDisplay
        {
            get { return Width; }
            set { Width = value; }
        }

        /// <summary>Type an edited text is converted to (null: kept as text).</summary>
        public Type DataType { get; set; }
    }

    public class ColumnCollection : IEnumerable<Column>
    {
        private readonly C1FlexGrid grid;
        private readonly List<Column> cols = new List<Column>();
        private int fix;

        internal ColumnCollection(C1FlexGrid grid)
        {
            this.grid = grid;
        }

        public Column this[int index]
        {
            get { return cols[index]; }
        }

        public int Count
        {
            get { return cols.Count; }
            set
            {
                while (cols.Count > value) cols.RemoveAt(cols.Count - 1);
                while (cols.Count < value) cols.Add(new Column(grid) { Index = cols.Count });
                grid.RowsChanged();
            }
        }

        /// <summary>Number of header columns at the left; they don't scroll and are not edited.</summary>
        public int Fixed
        {
            get { return fix; }
            set
            {
                fix = value;
                grid.RowsChanged();
            }
        }

        public IEnumerator<Column> GetEnumerator()
        {
            return cols.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
