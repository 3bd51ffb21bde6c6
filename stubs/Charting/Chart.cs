// Stand-in for the Windows Forms chart control (System.Windows.Forms.DataVisualization.Charting), whose Mono build
// throws NotImplementedException at ChartAreas.Add. Written from the calls of 006: a chart with chart areas
// (X axis, primary and secondary Y axes, scale view, X cursor) and series whose points are kept and drawn as
// lines or step lines; a click sets the X cursor when the user may move it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum AxisType { Primary, Secondary }
    public enum ChartValueType { Auto, Double, DateTime }
    public enum SeriesChartType { Line, StepLine }
    public enum MarkerStyle { None, Square }
    public enum AntiAliasingStyles { None, All }

    public class Chart : Control
    {
        private const int MarginLeft = 56, MarginRight = 64, MarginTop = 8, MarginBottom = 22;

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            ChartAreas = new ChartAreaCollection(this);
            Series = new SeriesCollection(this);
        }

        public ChartAreaCollection ChartAreas { get; private set; }
        public SeriesCollection Series { get; private set; }
        /// <summary>
        /// The stub keeps the AntiAliasing setting but never applies it when painting, unlike the
        /// real chart, which smooths lines and text as this setting asks.
        /// </summary>
        public AntiAliasingStyles AntiAliasing { get; set; }

        private Rectangle PlotArea
        {
            get { return new Rectangle(MarginLeft, MarginTop, Math.Max(1, Width - MarginLeft - MarginRight), Math.Max(1, Height - MarginTop - MarginBottom)); }
        }

        /// <summary>The X values shown: the scale view (its size in seconds) or else the axis limits, else the data.</summary>
        private void XRange(ChartArea area, out double min, out double max)
        {
            Axis x = area.AxisX;
            min = x.Minimum;
            max = x.Maximum;
            if (!double.IsNaN(x.ScaleView.Size) && x.ScaleView.Size > 0)
            {
                min = double.IsNaN(x.ScaleView.Position) ? min : x.ScaleView.Position;
                max = min + x.ScaleView.Size / 86400.0;
            }
            DataLimits(p => p.XValue, ref min, ref max, s => true);
        }

        private void YRange(Axis axis, AxisType type, out double min, out double max)
        {
            min = axis.Minimum;
            max = axis.Maximum;
            DataLimits(p => p.YValues[0], ref min, ref max, s => s.YAxisType == type);
        }

        private void DataLimits(Func<DataPoint, double> value, ref double min, ref double max, Func<Series, bool> which)
        {
            if (!double.IsNaN(min) && !double.IsNaN(max) && max > min) return;
            var values = Series.Where(which).SelectMany(s => s.Points).Where(p => !p.IsEmpty).Select(value).ToList();
            min = values.Count > 0 ? values.Min() : 0;
            max = values.Count > 0 ? values.Max() : 1;
            if (max <= min) max = min + 1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ChartAreas.Count == 0) return;
            Graphics g = e.Graphics;
            // Only the first chart area is drawn, and it fills the whole control, unlike the real
            // chart, which lays out and draws every chart area in the collection.
            ChartArea area = ChartAreas[0];
            Rectangle plot = PlotArea;
            double xMin, xMax, yMin, yMax, y2Min, y2Max;
            XRange(area, out xMin, out xMax);
            YRange(area.AxisY, AxisType.Primary, out yMin, out yMax);
            YRange(area.AxisY2, AxisType.Secondary, out y2Min, out y2Max);

            using (var grid = new Pen(Color.Gainsboro))
            using (var font = new Font(Font.FontFamily, 7f))
            {
                // There are always ten horizontal grid lines with labels here, whatever the
                // MajorGrid, MinorGrid or LabelStyle intervals are set to; the real chart places
                // grid lines, tick marks and labels by those intervals.
                for (int i = 0; i <= 10; i++)
                {
                    int y = plot.Bottom - plot.Height * i / 10;
                    g.DrawLine(grid, plot.Left, y, plot.Right, y);
                    string left = (yMin + (yMax - yMin) * i / 10).ToString(area.AxisY.LabelStyle.Format, CultureInfo.InvariantCulture);
                    string right = (y2Min + (y2Max - y2Min) * i / 10).ToString(area.AxisY2.LabelStyle.Format, CultureInfo.InvariantCulture);
                    g.DrawString(left, font, Brushes.Black, plot.Left - g.MeasureString(left, font).Width - 2, y - 6);
                    g.DrawString(right, font, Brushes.Black, plot.Right + 2, y - 6);
                }
                for (int i = 0; i <= 4; i++)
                {
                    int x = plot.Left + plot.Width * i / 4;
                    g.DrawLine(grid, x, plot.Top, x, plot.Bottom);
                    // X labels always show the time of day, whatever AxisX.LabelStyle.Format or
                    // the series' XValueType says, while the real chart formats them by the label
                    // style.
                    string time = DateTime.FromOADate(xMin + (xMax - xMin) * i / 4).ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                    g.DrawString(time, font, Brushes.Black, x - g.MeasureString(time, font).Width / 2, plot.Bottom + 4);
                }
            }
            g.DrawRectangle(Pens.Gray, plot);

            g.SetClip(plot);
            foreach (Series s in Series.Where(s => s.Enabled))
            {
                double lo = s.YAxisType == AxisType.Secondary ? y2Min : yMin, hi = s.YAxisType == AxisType.Secondary ? y2Max : yMax;
                var pts = s.Points.Where(p => !p.IsEmpty).Select(p => new PointF(
                    (float)(plot.Left + (p.XValue - xMin) / (xMax - xMin) * plot.Width),
                    (float)(plot.Bottom - (p.YValues[0] - lo) / (hi - lo) * plot.Height))).ToList();
                if (s.ChartType == SeriesChartType.StepLine)
                {
                    for (int i = pts.Count - 1; i > 0; i--) pts.Insert(i, new PointF(pts[i].X, pts[i - 1].Y));
                }
                using (var pen = new Pen(s.Color.IsEmpty ? Color.Black : s.Color))
                {
                    if (pts.Count > 1) g.DrawLines(pen, pts.ToArray());
                }
                if (s.MarkerStyle == MarkerStyle.Square)
                {
                    using (var brush = new SolidBrush(s.MarkerColor.IsEmpty ? s.Color : s.MarkerColor))
                    {
                        foreach (PointF p in pts) g.FillRectangle(brush, p.X - s.MarkerSize / 2f, p.Y - s.MarkerSize / 2f, s.MarkerSize, s.MarkerSize);
                    }
                }
            }
            double cursor = area.CursorX.Position;
            if (cursor > xMin && cursor < xMax)
            {
                int x = (int)(plot.Left + (cursor - xMin) / (xMax - xMin) * plot.Width);
                g.DrawLine(Pens.Red, x, plot.Top, x, plot.Bottom);
            }
            g.ResetClip();
        }

        /// <summary>A click in the plot area moves the X cursor there (when the user may move it), then the event is raised.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (ChartAreas.Count > 0 && ChartAreas[0].CursorX.IsUserEnabled && PlotArea.Contains(e.Location))
            {
                double xMin, xMax;
                XRange(ChartAreas[0], out xMin, out xMax);
                ChartAreas[0].CursorX.Position = xMin + (xMax - xMin) * (e.X - PlotArea.Left) / PlotArea.Width;
            }
            base.OnMouseDown(e);
        }
    }

    public class ChartArea
    {
        public ChartArea(string name)
        {
            Name = name;
            AxisX = new Axis();
            AxisY = new Axis();
            AxisY2 = new Axis();
            CursorX = new Cursor(this);
        }

        public string Name { get; set; }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisY2 { get; private set; }
        public Cursor CursorX { get; private set; }
        internal Chart Chart { get; set; }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
        private readonly Chart m_chart;

        internal ChartAreaCollection(Chart chart)
        {
            m_chart = chart;
        }

        protected override void InsertItem(int index, ChartArea item)
        {
            item.Chart = m_chart;
            base.InsertItem(index, item);
        }
    }

    public class Axis
    {
        public Axis()
        {
            Minimum = double.NaN;
            Maximum = double.NaN;
            MajorGrid = new Grid();
            MinorGrid = new Grid();
            MajorTickMark = new Grid();
            MinorTickMark = new Grid();
            LabelStyle = new LabelStyle();
            ScaleView = new AxisScaleView();
        }

        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public Grid MajorGrid { get; private set; }
        public Grid MinorGrid { get; private set; }
        public Grid MajorTickMark { get; private set; }
        public Grid MinorTickMark { get; private set; }
        public LabelStyle LabelStyle { get; private set; }
        public AxisScaleView ScaleView { get; private set; }
    }

    /// <summary>Grid lines or tick marks of an axis.</summary>
    public class Grid
    {
        public double Interval { get; set; }
    }

    public class LabelStyle
    {
        public double Interval { get; set; }
        public string Format { get; set; }
    }

    public class AxisScaleView
    {
        public AxisScaleView()
        {
            Position = double.NaN;
            Size = double.NaN;
        }

        public double Position { get; set; }
        public double Size { get; set; }
        public double MinSize { get; set; }
        public double SmallScrollSize { get; set; }
        public double SmallScrollMinSize { get; set; }
    }

    public class Cursor
    {
        private readonly ChartArea m_area;
        private double m_position = double.NaN;

        internal Cursor(ChartArea area)
        {
            m_area = area;
        }

        public double Position
        {
            get { return m_position; }
            set
            {
                m_position = value;
                if (m_area.Chart != null) m_area.Chart.Invalidate();
            }
        }

        public bool IsUserEnabled { get; set; }
    }

    public class Series
    {
        public Series()
        {
            Enabled = true;
            MarkerSize = 5;
            Points = new DataPointCollection(this);
        }

        public string Name { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// The stub draws no legend, so this flag has no effect; the real chart uses it to decide
        /// whether the series appears in a legend.
        /// </summary>
        public bool IsVisibleInLegend { get; set; }
        /// <summary>
        /// The stub ignores this setting and places every series against the one X axis; the real
        /// chart can plot a series against the secondary X axis.
        /// </summary>
        public AxisType XAxisType { get; set; }
        public AxisType YAxisType { get; set; }
        public ChartValueType XValueType { get; set; }
        public SeriesChartType ChartType { get; set; }
        public Color Color { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public Color MarkerColor { get; set; }
        public int MarkerSize { get; set; }
        public DataPointCollection Points { get; private set; }
        internal Chart Chart { get; set; }
    }

    public class SeriesCollection : Collection<Series>
    {
        private readonly Chart m_chart;

        internal SeriesCollection(Chart chart)
        {
            m_chart = chart;
        }

        protected override void InsertItem(int index, Series item)
        {
            item.Chart = m_chart;
            base.InsertItem(index, item);
            m_chart.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            m_chart.Invalidate();
        }
    }

    public class DataPoint
    {
        public DataPoint()
        {
            YValues = new double[1];
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public bool IsEmpty { get; set; }

        /// <summary>Sets X (a DateTime becomes its OLE Automation date) and the Y values (texts are read invariantly).</summary>
        public void SetValueXY(object xValue, params object[] yValue)
        {
            XValue = xValue is DateTime ? ((DateTime)xValue).ToOADate() : Convert.ToDouble(xValue, CultureInfo.InvariantCulture);
            YValues = yValue.Select(y => Convert.ToDouble(y, CultureInfo.InvariantCulture)).ToArray();
        }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series m_series;

        internal DataPointCollection(Series series)
        {
            m_series = series;
        }

        public int AddXY(double xValue, double yValue)
        {
            var point = new DataPoint();
            point.SetValueXY(xValue, yValue);
            Add(point);
            return Count - 1;
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            if (m_series.Chart != null) m_series.Chart.Invalidate();
        }
    }
}
