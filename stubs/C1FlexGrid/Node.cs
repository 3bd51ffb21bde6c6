// Stand-in for ComponentOne's C1FlexGrid tree (C1.Win.C1FlexGrid.Node and the grid's Tree): the rows
// form an outline; a node row keeps its level and collapsed state, its children are the node rows below
// it with a deeper level, up to the next node of its level or higher.
using System.Collections.Generic;

namespace C1.Win.C1FlexGrid
{
    public class Node
    {
        private int level;
        private bool collapsed;

        internal Node(Row row)
        {
            Row = row;
        }

        public Row Row { get; private set; }

        public int Level
        {
            get { return level; }
            set
            {
                level = value;
                Row.Grid.RowsChanged();
            }
        }

        /// <summary>The nearest node row above with a lower level, or null for a top node.</summary>
        public Node Parent
        {
            get
            {
                var rows = Row.Grid.Rows;
                for (int i = Row.Index - 1; i >= 0; i--)
                {
                    var node = rows[i].Node;
                    if (node != null && node.level < level) return node;
                }
                return null;
            }
        }

        /// <summary>The child nodes, in row order.</summary>
        public Node[] Nodes
        {
            get { return Row.Grid.ChildNodes(Row.Index + 1, level); }
        }

        public bool Collapsed
        {
            get { return collapsed; }
            set
            {
                if (collapsed == value) return;
                var grid = Row.Grid;
                var args = new RowColEventArgs(Row.Index, grid.Tree.Column);
                grid.OnBeforeCollapse(args);
                if (args.Cancel) return;
                collapsed = value;
                grid.RowsChanged();
                grid.OnAfterCollapse(new RowColEventArgs(Row.Index, grid.Tree.Column));
            }
        }

        public bool Expanded
        {
            get { return !Collapsed; }
            set { Collapsed = !value; }
        }

        /// <summary>Whether rows lie under this node (a +/- box is drawn for it).</summary>
        internal bool HasChildRows
        {
            get
            {
                var rows = Row.Grid.Rows;
                if (Row.Index + 1 >= rows.Count) return false;
                var next = rows[Row.Index + 1].Node;
                return next == null || next.level > level;
            }
        }
    }

    public class GridTree
    {
        private readonly C1FlexGrid grid;
        private int column = -1;

        internal GridTree(C1FlexGrid grid)
        {
            this.grid = grid;
        }

        /// <summary>Column that shows the outline (indent and +/- boxes); -1: none.</summary>
        public int Column
        {
            get { return column; }
            set
            {
                column = value;
                grid.Invalidate();
            }
        }

        /// <summary>Deepest level among the node rows.</summary>
        public int MaximumLevel
        {
            get
            {
                int max = 0;
                foreach (Row row in grid.Rows)
                {
                    if (row.Node != null && max < row.Node.Level) max = row.Node.Level;
                }
                return max;
            }
        }
    }
}
