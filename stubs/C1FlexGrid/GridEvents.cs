// Stand-in for the event arguments, delegates and enums of ComponentOne's C1FlexGrid (C1.Win.C1FlexGrid),
// with the members the program uses.
using System;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    public delegate void RowColEventHandler(object sender, RowColEventArgs e);
    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);
    public delegate void RangeEventHandler(object sender, RangeEventArgs e);

    /// <summary>A cell (row, column) an event is about; Cancel stops a "Before" action.</summary>
    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; private set; }
        public int Col { get; private set; }
        public bool Cancel { get; set; }
    }

    /// <summary>Raised before a cell is painted when DrawMode is OwnerDraw; an Image set here is drawn in the cell.</summary>
    public class OwnerDrawCellEventArgs : EventArgs
    {
        public OwnerDrawCellEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; private set; }
        public int Col { get; private set; }
        public Image Image { get; set; }
    }

    /// <summary>Raised before the grid scrolls.</summary>
    public class RangeEventArgs : EventArgs
    {
    }

    /// <summary>Row and column under a point (-1 where none).</summary>
    public class HitTestInfo
    {
        internal HitTestInfo(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }
    }

    /// <summary>Default: one cell is current; ListBox: whole rows are selected (Ctrl/Shift+click add to it).</summary>
    public enum SelectionModeEnum { Default, ListBox }

    /// <summary>What the Enter key does: MoveDown to the next row, None nothing (the key goes to KeyDown only).</summary>
    public enum KeyActionEnum { MoveDown, None }

    /// <summary>When the selection is drawn highlighted.</summary>
    public enum HighLightEnum { Always, WithFocus }

    /// <summary>OwnerDraw raises OwnerDrawCell before each cell is painted.</summary>
    public enum DrawModeEnum { Normal, OwnerDraw }

    /// <summary>The grid sorts nothing; the setting is kept.</summary>
    public enum AllowSortingEnum { None }

    /// <summary>The grid drags no rows or columns; the setting is kept.</summary>
    public enum AllowDraggingEnum { None }
}
