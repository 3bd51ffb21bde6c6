// Stand-in for ComponentOne's C1FlexGrid cell styles (C1.Win.C1FlexGrid.CellStyle and the grid's Styles
// collection): a named style keeps its colours and its list of choices for the cell editor.
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    public class CellStyle
    {
        private readonly C1FlexGrid grid;
        private Color backColor = Color.Empty;
        private Color foreColor = Color.Empty;

        internal CellStyle(C1FlexGrid grid, string name)
        {
            this.grid = grid;
            Name = name;
        }

        /// <summary>A cell's style as shown: what own leaves unset comes from fallback (its row's style).</summary>
        internal CellStyle(CellStyle own, CellStyle fallback) : this(own.grid, own.Name)
        {
            backColor = own.backColor.IsEmpty ? fallback.backColor : own.backColor;
            foreColor = own.foreColor.IsEmpty ? fallback.foreColor : own.foreColor;
            ComboList = own.ComboList ?? fallback.ComboList;
        }

        public string Name { get; private set; }

        /// <summary>Cell background (Empty: the grid's).</summary>
        public Color BackColor
        {
            get { return backColor; }
            set
            {
                backColor = value;
                grid.Invalidate();
            }
        }

        /// <summary>Cell text colour (Empty: the grid's).</summary>
        public Color ForeColor
        {
            get { return foreColor; }
            set
            {
                foreColor = value;
                grid.Invalidate();
            }
        }

        /// <summary>Choices separated by '|'; a cell with such a style is edited with a drop-down list.</summary>
        public string ComboList { get; set; }
    }

    public class CellStyleCollection
    {
        private readonly C1FlexGrid grid;
        private readonly Dictionary<string, CellStyle> styles = new Dictionary<string, CellStyle>();

        internal CellStyleCollection(C1FlexGrid grid)
        {
            this.grid = grid;
        }

        public CellStyle this[string name]
        {
            get
            {
                CellStyle style;
                return styles.TryGetValue(name, out style) ? style : null;
            }
        }

        /// <summary>Adds a style by name; a name already added gives the style it names.</summary>
        public CellStyle Add(string name)
        {
            CellStyle style;
            if (!styles.TryGetValue(name, out style))
            {
                style = new CellStyle(grid, name);
                styles.Add(name, style);
            }
            return style;
        }
    }
}
