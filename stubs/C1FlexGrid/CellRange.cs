// Stand-in for ComponentOne's C1FlexGrid cell ranges (C1.Win.C1FlexGrid.CellRange and the grid's
// MergedRanges collection): a block of cells whose data and style are set together; a merged range is
// painted as one cell showing its top-left value.
using System.Collections.Generic;

namespace C1.Win.C1FlexGrid
{
    public class CellRange
    {
        private readonly C1FlexGrid grid;

        internal CellRange(C1FlexGrid grid, int r1, int c1, int r2, int c2)
        {
            this.grid = grid;
            TopRow = System.Math.Min(r1, r2);
            BottomRow = System.Math.Max(r1, r2);
            LeftCol = System.Math.Min(c1, c2);
            RightCol = System.Math.Max(c1, c2);
        }

        internal int TopRow { get; private set; }
        internal int BottomRow { get; private set; }
        internal int LeftCol { get; private set; }
        internal int RightCol { get; private set; }

        internal bool Contains(int row, int col)
        {
            return TopRow <= row && row <= BottomRow && LeftCol <= col && col <= RightCol;
        }

        /// <summary>Sets every cell of the range to the value (reads the top-left cell).</summary>
        public object Data
        {
            get { return grid[TopRow, LeftCol]; }
            set
            {
                for (int r = TopRow; r <= BottomRow; r++)
                {
                    for (int c = LeftCol; c <= RightCol; c++)
                    {
                        grid[r, c] = value;
                    }
                }
            }
        }

        /// <summary>Gives every cell of the range this style (reads the top-left cell's own style).</summary>
        public CellStyle Style
        {
            get
            {
                CellStyle style;
                return grid.Rows[TopRow].cellStyles.TryGetValue(LeftCol, out style) ? style : null;
            }
            set
            {
                for (int r = TopRow; r <= BottomRow; r++)
                {
                    for (int c = LeftCol; c <= RightCol; c++)
                    {
                        if (value == null)
                        {
                            grid.Rows[r].cellStyles.Remove(c);
                        }
                        else
                        {
                            grid.Rows[r].cellStyles[c] = value;
                        }
                    }
                }
                grid.Invalidate();
            }
        }

        /// <summary>A new unnamed style given to the range's cells only, to be changed by the caller.</summary>
        public CellStyle StyleNew
        {
            get
            {
                var style = new CellStyle(grid, null);
                var old = Style;
                if (old != null)
                {
                    style.BackColor = old.BackColor;
                    style.ForeColor = old.ForeColor;
                    style.ComboList = old.ComboList;
                }
                Style = style;
                return style;
            }
        }
    }

    public class CellRangeCollection
    {
        private readonly C1FlexGrid grid;
        private readonly List<CellRange> ranges = new List<CellRange>();

        internal CellRangeCollection(C1FlexGrid grid)
        {
            this.grid = grid;
        }

        public void Add(CellRange range)
        {
            ranges.Add(range);
            grid.Invalidate();
        }

        internal CellRange Find(int row, int col)
        {
            return ranges.Find(r => r.Contains(row, col));
        }
    }
}
