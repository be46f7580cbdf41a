// Stand-in for Telerik UI for WinForms ChartView (RadChartView, Telerik.Charting): series of data points, bound
// or added, drawn simply as bars, lines, pie slices or radar lines with axes, title, legend and tooltips.
// Written from the GET client's own calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telerik.Charting;

namespace Telerik.Charting
{
    public enum AxisType { First, Second }
    public enum AxisLabelFitMode { None, MultiLine, Rotate }
    public enum AxisPlotMode { BetweenTicks, OnTicks, OnTicksPadded }

    public class DataPoint
    {
        public object Label { get; set; }
        internal virtual double Amount { get { return 0; } }
        internal virtual string CategoryText { get { return ""; } }
    }

    public class CategoricalDataPoint : DataPoint
    {
        public CategoricalDataPoint() { }
        public CategoricalDataPoint(double? value, object category) { Value = value; Category = category; }

        public double? Value { get; set; }
        public object Category { get; set; }
        internal override double Amount { get { return Value ?? 0; } }
        internal override string CategoryText { get { return Convert.ToString(Category, CultureInfo.CurrentCulture); } }
    }
}

namespace Telerik.WinControls.UI
{
    public enum ChartAreaType { Cartesian, Pie, Polar }
    public enum ChartSeriesCombineMode { None, Cluster, Stack, Stack100 }
    public enum ChartSelectionMode { None, SingleDataPoint, MultipleDataPoints }
    public enum LegendPosition { Right, Bottom, Left, Top, Float }
    public enum BarLabelModes { Center, Top }
    public enum PieLabelModes { Horizontal, Radial, Inside }

    public class PieDataPoint : DataPoint
    {
        public PieDataPoint() { }
        public PieDataPoint(double value, string legendTitle) { Value = value; LegendTitle = legendTitle; }

        public double Value { get; set; }
        public string LegendTitle { get; set; }
        internal override double Amount { get { return Value; } }
        internal override string CategoryText { get { return LegendTitle; } }
    }

    public struct AngleRange
    {
        public AngleRange(double startAngle, double sweepAngle) { StartAngle = startAngle; SweepAngle = sweepAngle; }
        public double StartAngle { get; }
        public double SweepAngle { get; }
    }

    #region Palette

    public class PaletteEntry
    {
        public PaletteEntry(Color fill, Color stroke) { Fill = fill; Stroke = stroke; }
        public Color Fill { get; }
        public Color Stroke { get; }
    }

    public class ChartPalette
    {
        public ChartPalette(params Color[] fills) { GlobalEntries = fills.Select(c => new PaletteEntry(c, ControlPaint.Dark(c))).ToList(); }
        public IList<PaletteEntry> GlobalEntries { get; }
    }

    public static class KnownPalette
    {
        public static ChartPalette Summer { get; } = new ChartPalette(Color.FromArgb(254, 185, 96), Color.FromArgb(107, 181, 214), Color.FromArgb(229, 115, 96),
            Color.FromArgb(154, 196, 104), Color.FromArgb(255, 222, 120), Color.FromArgb(183, 143, 196), Color.FromArgb(135, 135, 135), Color.FromArgb(95, 158, 160));
    }

    #endregion

    #region Elements

    /// <summary>A chart part drawn with a border dash style.</summary>
    public class UIChartElement : LightVisualElement
    {
        public DashStyle BorderDashStyle { get; set; } = DashStyle.Solid;
    }

    public class ChartTitleElement : LightVisualElement { }

    /// <summary>The shown form of a data point; its colours override the series' own.</summary>
    public class DataPointElement : LightVisualElement
    {
        internal DataPointElement(DataPoint point) { DataPoint = point; }
        public DataPoint DataPoint { get; }
    }

    public class PiePointElement : DataPointElement
    {
        internal PiePointElement(DataPoint point) : base(point) { }
    }

    public class LegendItem
    {
        internal LegendItem(string title, LightVisualElement element) { Title = title; Element = element; }
        public string Title { get; set; }
        /// <summary>The element whose colours the legend swatch shows.</summary>
        public LightVisualElement Element { get; }
    }

    public class LegendItemCollection : Collection<LegendItem> { }

    public class ChartLegendElement : LightVisualElement
    {
        public LegendItemCollection Items { get; } = new LegendItemCollection();
    }

    public class ChartLegendItemElement : LightVisualElement
    {
        internal ChartLegendItemElement(DataPointElement point) { DataPointElement = point; }
        public DataPointElement DataPointElement { get; }
        public DataPoint DataPoint { get { return DataPointElement?.DataPoint; } }
    }

    /// <summary>The element tree of a chart: a title panel holding the title, and the legend.</summary>
    public class RadChartElement : LightVisualElement
    {
        internal RadChartElement()
        {
            LightVisualElement titlePanel = new LightVisualElement();
            Title = new ChartTitleElement { Font = new Font(Control.DefaultFont, FontStyle.Bold) };
            titlePanel.Children.Add(Title);
            Children.Add(titlePanel);
            Children.Add(LegendElement);
        }

        internal ChartTitleElement Title { get; }

        /// <summary>The text font: the chart's own until one is set.</summary>
        public new Font Font { get { return base.Font ?? ElementTree?.Font; } set { base.Font = value; } }
        public ChartLegendElement LegendElement { get; } = new ChartLegendElement();
        public LegendPosition LegendPosition { get; set; } = LegendPosition.Right;
        public Point LegendOffset { get; set; }
        public bool ShowLegend { get; set; }
    }

    public class ChartView
    {
        public Padding Margin { get; set; } = new Padding(10);
        public ChartPalette Palette { get; set; } = KnownPalette.Summer;
    }

    #endregion

    #region Axes

    public abstract class Axis : UIChartElement
    {
        /// <summary>
        /// ShowLabels, Title, LabelRotationAngle, LabelFitMode, PlotMode, IsPrimary and AxisType
        /// are stored but never read when drawing in this stub; Telerik draws axis titles, hides
        /// labels when ShowLabels is false, and rotates or wraps labels by LabelFitMode.
        /// </summary>
        public bool ShowLabels { get; set; } = true;
        public string Title { get; set; }
        public double LabelRotationAngle { get; set; }
        public bool IsPrimary { get; set; } = true;
        public AxisLabelFitMode LabelFitMode { get; set; }
        public AxisPlotMode PlotMode { get; set; }
        public AxisType AxisType { get; set; }
    }

    public class CategoricalAxis : Axis
    {
        /// <summary>
        /// GapLength is never read here: bars always fill a fixed 70% of each category's width,
        /// while Telerik sizes the gap between categories from this value.
        /// </summary>
        public double GapLength { get; set; } = 0.3;
    }

    public class LinearAxis : Axis
    {
        public double MajorStep { get; set; }
        public int DesiredTickCount { get; set; } = 5;
        /// <summary>
        /// TickOrigin is ignored in this stub, so ticks always start at the axis minimum, unlike
        /// Telerik, which lines the ticks up on this origin.
        /// </summary>
        public double? TickOrigin { get; set; }
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
    }

    public class PolarAxis : Axis
    {
        public double MajorStep { get; set; }
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
    }

    public class CategoricalRadialAxis : Axis { }

    public class ChartAxisCollection : Collection<Axis>
    {
        public void AddRange(params Axis[] axes)
        {
            foreach (Axis a in axes)
                Add(a);
        }

        public T[] Get<T>() where T : Axis { return this.OfType<T>().ToArray(); }
    }

    #endregion

    #region Series

    public class ChartDataPointCollection : Collection<DataPoint>
    {
        private readonly ChartSeries owner;
        internal ChartDataPointCollection(ChartSeries owner) { this.owner = owner; }

        public void AddRange(params DataPoint[] points)
        {
            foreach (DataPoint p in points)
                Add(p);
        }

        protected override void InsertItem(int index, DataPoint item) { base.InsertItem(index, item); owner.PointsChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); owner.PointsChanged(); }
        protected override void ClearItems() { base.ClearItems(); owner.PointsChanged(); }
    }

    /// <summary>A series: its points come from DataPoints, or from DataSource through CategoryMember and ValueMember.</summary>
    public abstract class ChartSeries : UIChartElement
    {
        private object dataSource;
        private string categoryMember, valueMember;

        protected ChartSeries() { DataPoints = new ChartDataPointCollection(this); }

        public ChartDataPointCollection DataPoints { get; }
        public new string Name { get { return base.Name; } set { base.Name = value; } }
        public string LegendTitle { get; set; }
        public string CategoryMember { get { return categoryMember; } set { categoryMember = value; Bind(); } }
        public string ValueMember { get { return valueMember; } set { valueMember = value; Bind(); } }
        public bool ShowLabels { get; set; }
        public int BorderWidth { get; set; } = 1;
        public ChartAxisCollection Axes { get; } = new ChartAxisCollection();
        internal RadChartView Chart { get; set; }

        /// <summary>The records the points come from; a list that tells of its changes (such as a DataView) is followed.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (watched != null)
                    watched.ListChanged -= OnListChanged;
                dataSource = value;
                watched = Records() as IBindingList;
                if (watched != null)
                    watched.ListChanged += OnListChanged;
                Bind();
            }
        }

        private IBindingList watched;

        private void OnListChanged(object sender, ListChangedEventArgs e) { Bind(); }

        private IEnumerable Records()
        {
            return dataSource is DataTable dt ? dt.DefaultView : dataSource is IListSource ls ? ls.GetList() : dataSource as IEnumerable;
        }

        /// <summary>Builds the points from the data source.</summary>
        private void Bind()
        {
            if (dataSource == null)
                return;
            IEnumerable records = Records();
            DataPoints.Clear();
            if (records == null)
                return;
            foreach (object r in records)
            {
                object v = Member(r, ValueMember), c = Member(r, CategoryMember);
                double? value = v == null || v is DBNull ? (double?)null : Convert.ToDouble(v, CultureInfo.InvariantCulture);
                DataPoint p = this is PieSeries ? new PieDataPoint(value ?? 0, Convert.ToString(c, CultureInfo.CurrentCulture))
                    : (DataPoint)new CategoricalDataPoint(value, c);
                DataPoints.Add(p);
            }
        }

        private static object Member(object record, string member)
        {
            if (string.IsNullOrEmpty(member))
                return null;
            if (record is DataRowView drv)
                return drv.Row.Table.Columns.Contains(member) ? drv[member] : null;
            PropertyDescriptor pd = TypeDescriptor.GetProperties(record)[member];
            return pd?.GetValue(record);
        }

        internal virtual void PointsChanged()
        {
            Children.Clear();
            foreach (DataPoint p in DataPoints)
                Children.Add(this is PieSeries ? new PiePointElement(p) : new DataPointElement(p));
            Chart?.SeriesChanged();
        }

        internal DataPointElement ElementOf(DataPoint p) { return Children.OfType<DataPointElement>().FirstOrDefault(e => e.DataPoint == p); }
    }

    public class BarSeries : ChartSeries
    {
        public ChartSeriesCombineMode CombineMode { get; set; }
        public string StackGroupKey { get; set; }
        public BarLabelModes LabelMode { get; set; }
        public CategoricalAxis HorizontalAxis { get; set; }
        public LinearAxis VerticalAxis { get; set; }
    }

    public class LineSeries : ChartSeries
    {
        public SizeF PointSize { get; set; } = new SizeF(6, 6);
        /// <summary>
        /// Shape is never read; every point is drawn as a filled ellipse of PointSize, unlike
        /// Telerik, which draws points in the given shape.
        /// </summary>
        public ElementShape Shape { get; set; }
        public bool SyncLinesToLabelsColor { get; set; }
    }

    public class PieSeries : ChartSeries
    {
        /// <summary>
        /// DrawLinesToLabels, LinesToLabelsColor, SyncLinesToLabelsColor and LabelsOffsetFromCenter
        /// are ignored here: no connector lines are drawn and labels sit at fixed distances from
        /// the centre, unlike Telerik, which draws the lines and offsets labels by these settings.
        /// </summary>
        public bool DrawLinesToLabels { get; set; }
        public PieLabelModes LabelMode { get; set; }
        public float LabelsOffsetFromCenter { get; set; }
        public Color LinesToLabelsColor { get; set; }
        public float RadiusFactor { get; set; } = 0.9f;
        public AngleRange Range { get; set; } = new AngleRange(0, 360);
        public bool SyncLinesToLabelsColor { get; set; }
    }

    public class RadarLineSeries : ChartSeries
    {
        /// <summary>
        /// LabelDistanceToPoint and LabelAngle are never read; a radar label is drawn with its
        /// top-left corner on its point, while Telerik places it by this distance and angle.
        /// </summary>
        public double LabelDistanceToPoint { get; set; }
        public double LabelAngle { get; set; }
        public PolarAxis PolarAxis { get; set; }
        public CategoricalRadialAxis RadialAxis { get; set; }
    }

    public class ChartSeriesCollection : Collection<ChartSeries>
    {
        private readonly RadChartView chart;
        internal ChartSeriesCollection(RadChartView chart) { this.chart = chart; }

        public void AddRange(params ChartSeries[] series)
        {
            foreach (ChartSeries s in series)
                Add(s);
        }

        protected override void InsertItem(int index, ChartSeries item)
        {
            item.Chart = chart;
            chart?.AttachAxes(item);
            base.InsertItem(index, item);
            chart?.SeriesChanged();
        }

        protected override void RemoveItem(int index) { base.RemoveItem(index); chart?.SeriesChanged(); }
        protected override void ClearItems() { base.ClearItems(); chart?.SeriesChanged(); }
    }

    #endregion

    #region Areas and grid

    public class CartesianGrid : UIChartElement
    {
        public bool DrawHorizontalFills { get; set; }
        public bool DrawHorizontalStripes { get; set; } = true;
        /// <summary>
        /// Only horizontal grid lines are drawn in this stub, and only when the area's ShowGrid is
        /// set; the fill and stripe switches here are never read, whereas Telerik draws vertical
        /// lines, stripes and fills by them.
        /// </summary>
        public bool DrawVerticalFills { get; set; }
        public bool DrawVerticalStripes { get; set; }
    }

    public abstract class ChartArea
    {
        public CartesianGrid Grid { get; } = new CartesianGrid { ForeColor = Color.Gainsboro };
        public bool ShowGrid { get; set; }
        public T GetGrid<T>() where T : CartesianGrid { return Grid as T; }

        private ChartSeriesCollection own;
        internal RadChartView Chart { get; set; }

        /// <summary>The series drawn in the area: those of the chart that shows it.</summary>
        public ChartSeriesCollection Series { get { return Chart != null ? Chart.Series : own ?? (own = new ChartSeriesCollection(null)); } }
    }

    public class CartesianArea : ChartArea { }
    public class PieArea : ChartArea { }
    public class PolarArea : ChartArea { }

    #endregion

    #region Controllers and events

    public abstract class ChartViewController { }

    public class DataPointTooltipTextNeededEventArgs : EventArgs
    {
        internal DataPointTooltipTextNeededEventArgs(DataPoint point, string text) { DataPoint = point; Text = text; }
        public DataPoint DataPoint { get; }
        public string Text { get; set; }
    }

    public delegate void DataPointTooltipTextNeededEventHandler(object sender, DataPointTooltipTextNeededEventArgs e);

    /// <summary>Shows a tooltip over the data point under the pointer.</summary>
    public class ChartTooltipController : ChartViewController
    {
        public event DataPointTooltipTextNeededEventHandler DataPointTooltipTextNeeded;

        internal string TextFor(DataPoint p, string text)
        {
            DataPointTooltipTextNeededEventArgs e = new DataPointTooltipTextNeededEventArgs(p, text);
            DataPointTooltipTextNeeded?.Invoke(this, e);
            return e.Text;
        }
    }

    /// <summary>A point under the trackball and the series it belongs to.</summary>
    public class DataPointInfo
    {
        internal DataPointInfo(DataPoint point, ChartSeries series) { DataPoint = point; Series = series; }
        public DataPoint DataPoint { get; }
        public ChartSeries Series { get; }
    }

    /// <summary>Follows the pointer across categories, showing the points of the category under it.</summary>
    public class ChartTrackballController : ChartViewController
    {
        /// <summary>The text shown for the points under the pointer: each series' value, one a line.</summary>
        protected virtual string GetTrackballText(List<DataPointInfo> points)
        {
            return string.Join("\n", points.Select(i => (i.Series?.LegendTitle ?? i.Series?.Name) + ": " + i.DataPoint.Amount.ToString(CultureInfo.CurrentCulture)));
        }

        internal string TextFor(List<DataPointInfo> points) { return GetTrackballText(points); }
    }

    public class ChartViewControllerCollection : Collection<ChartViewController> { }

    public class ChartViewContextMenuOpeningEventArgs : CancelEventArgs
    {
        internal ChartViewContextMenuOpeningEventArgs(RadDropDownMenu menu) { ContextMenu = menu; }
        public RadDropDownMenu ContextMenu { get; set; }
    }

    public delegate void ChartViewContextMenuOpeningEventHandler(object sender, ChartViewContextMenuOpeningEventArgs e);

    /// <summary>A point's label as it is about to be drawn.</summary>
    public class ChartLabelElement : LightVisualElement
    {
        internal ChartLabelElement(DataPointElement point) { DataPointElement = point; }
        public DataPointElement DataPointElement { get; }
        public DataPoint DataPoint { get { return DataPointElement.DataPoint; } }
    }

    public class ChartViewLabelFormattingEventArgs : EventArgs
    {
        internal ChartViewLabelFormattingEventArgs(ChartLabelElement label) { LabelElement = label; }
        public ChartLabelElement LabelElement { get; }
    }

    public delegate void ChartViewLabelFormattingEventHandler(object sender, ChartViewLabelFormattingEventArgs e);

    public class ChartViewSelectedPointChangedEventArgs : EventArgs
    {
        internal ChartViewSelectedPointChangedEventArgs(DataPoint newPoint) { NewSelectedPoint = newPoint; }
        public DataPoint NewSelectedPoint { get; }
    }

    #endregion

    /// <summary>A chart control: draws its series in its area type, with title, axes, grid, legend and tooltips.</summary>
    public class RadChartView : RadControl
    {
        private ChartArea area;
        private readonly ToolTip tip = new ToolTip();
        private readonly List<KeyValuePair<RectangleF, DataPointElement>> hits = new List<KeyValuePair<RectangleF, DataPointElement>>();
        private readonly List<KeyValuePair<RectangleF, string>> bands = new List<KeyValuePair<RectangleF, string>>();
        private string lastTip;

        public RadChartView()
        {
            Series = new ChartSeriesCollection(this);
            area = new CartesianArea { Chart = this };
            ChartElement = new RadChartElement();
            RootElement.Children.Add(ChartElement);
            BackColor = Color.White;
            Controllers.Add(new ChartTrackballController());
        }

        public ChartSeriesCollection Series { get; }
        public ChartAxisCollection Axes { get; } = new ChartAxisCollection();
        public RadChartElement ChartElement { get; }
        public ChartViewControllerCollection Controllers { get; } = new ChartViewControllerCollection();
        public ChartView View { get; } = new ChartView();
        public ChartArea Area { get { return area; } }
        /// <summary>
        /// SelectionMode, ShowPanZoom and ShowSmartLabels are stored only: a click selects no point
        /// and raises no selection event, there is no panning or zooming and labels are not
        /// rearranged, unlike Telerik, which enables each of these.
        /// </summary>
        public ChartSelectionMode SelectionMode { get; set; }
        public bool ShowGrid { get { return area.ShowGrid; } set { area.ShowGrid = value; Invalidate(); } }
        public bool ShowTrackBall { get; set; }
        public bool ShowToolTip { get; set; }
        public bool ShowPanZoom { get; set; }
        public bool ShowSmartLabels { get; set; }
        public bool UseDataSource { get; set; }
        public bool EnableCodedUITests { get; set; }
        public Size ImageScalingSize { get; set; }
        public string LegendTitle { get; set; }
        public bool ShowLegend { get { return ChartElement.ShowLegend; } set { ChartElement.ShowLegend = value; Invalidate(); } }
        public bool ShowTitle { get { return ChartElement.Title.Visibility == ElementVisibility.Visible && !string.IsNullOrEmpty(Title); } set { ChartElement.Title.Visibility = value ? ElementVisibility.Visible : ElementVisibility.Collapsed; } }
        public string Title { get { return ChartElement.Title.Text; } set { ChartElement.Title.Text = value; } }
        public object DataSource { get; set; }

        public ChartArea AreaDesign
        {
            get { return area; }
            set { area = value ?? new CartesianArea(); area.Chart = this; Invalidate(); }
        }

        public ChartAreaType AreaType
        {
            get { return area is PieArea ? ChartAreaType.Pie : area is PolarArea ? ChartAreaType.Polar : ChartAreaType.Cartesian; }
            set
            {
                if (value != AreaType)
                    AreaDesign = value == ChartAreaType.Pie ? new PieArea() : value == ChartAreaType.Polar ? new PolarArea() : (ChartArea)new CartesianArea();
                Invalidate();
            }
        }

        public T GetArea<T>() where T : ChartArea { return area as T; }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
                Parent.Resize += (sender, args) => Invalidate();
        }

        public event ChartViewContextMenuOpeningEventHandler ContextMenuOpening;
        public event ChartViewLabelFormattingEventHandler LabelFormatting;

        /// <summary>A bar or line series without axes of its own gets the chart's category and value axes, made on first need.</summary>
        internal void AttachAxes(ChartSeries s)
        {
            if (!(s is BarSeries || s is LineSeries) || s.Axes.Count > 0)
                return;
            BarSeries bar = s as BarSeries;
            Axis h = (Axis)bar?.HorizontalAxis ?? Axes.OfType<CategoricalAxis>().FirstOrDefault();
            Axis v = (Axis)bar?.VerticalAxis ?? Axes.OfType<LinearAxis>().FirstOrDefault();
            if (h == null)
                Axes.Add(h = new CategoricalAxis { Font = Font });
            if (v == null)
                Axes.Add(v = new LinearAxis { Font = Font });
            s.Axes.AddRange(h, v);
        }

        /// <summary>The legend lists each series, or each slice of a pie.</summary>
        internal void SeriesChanged()
        {
            ChartElement.LegendElement.Items.Clear();
            foreach (ChartSeries s in Series)
            {
                if (s is PieSeries)
                    foreach (DataPointElement e in s.Children.OfType<DataPointElement>())
                        ChartElement.LegendElement.Items.Add(new LegendItem(e.DataPoint.CategoryText, e));
                else
                    ChartElement.LegendElement.Items.Add(new LegendItem(s.LegendTitle ?? s.Name, s));
            }
            Invalidate();
        }

        private Color Fill(int index, LightVisualElement element, LightVisualElement fallback)
        {
            if (element != null && !element.BackColor.IsEmpty) return element.BackColor;
            if (fallback != null && !fallback.BackColor.IsEmpty) return fallback.BackColor;
            IList<PaletteEntry> entries = (View.Palette ?? KnownPalette.Summer).GlobalEntries;
            return entries[index % entries.Count].Fill;
        }

        private static Color Stroke(LightVisualElement element, Color fill)
        {
            return element != null && !element.BorderColor.IsEmpty ? element.BorderColor : ControlPaint.Dark(fill);
        }

        private string LabelText(DataPointElement e)
        {
            ChartLabelElement label = new ChartLabelElement(e) { Text = e.DataPoint.Label != null ? Convert.ToString(e.DataPoint.Label, CultureInfo.CurrentCulture)
                : e.DataPoint.Amount.ToString(CultureInfo.CurrentCulture) };
            LabelFormatting?.Invoke(this, new ChartViewLabelFormattingEventArgs(label));
            return label.Text;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            Graphics g = pe.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            hits.Clear();
            bands.Clear();
            // A chart kept larger than its parent (by its MinimumSize) is laid out in the part that the parent shows.
            Rectangle shown = Parent == null ? ClientRectangle : Rectangle.Intersect(ClientRectangle, new Rectangle(-Left, -Top, Parent.ClientSize.Width, Parent.ClientSize.Height));
            Rectangle r = Rectangle.FromLTRB(shown.Left + View.Margin.Left, shown.Top + View.Margin.Top,
                shown.Right - View.Margin.Right, shown.Bottom - View.Margin.Bottom);
            Font font = ChartElement.Font ?? Font;
            if (ShowTitle)
            {
                ChartTitleElement t = ChartElement.Title;
                Size ts = TextRenderer.MeasureText(Title, t.Font ?? font);
                TextRenderer.DrawText(g, Title, t.Font ?? font, new Rectangle(r.Left, r.Top, r.Width, ts.Height), t.ForeColor.IsEmpty ? ForeColor : t.ForeColor,
                    TextFormatFlags.HorizontalCenter);
                r = Rectangle.FromLTRB(r.Left, r.Top + ts.Height + 4, r.Right, r.Bottom);
            }
            if (ShowLegend && ChartElement.LegendElement.Items.Count > 0)
                r = DrawLegend(g, r, ChartElement.LegendElement.Font ?? font);
            if (r.Width < 10 || r.Height < 10 || Series.Count == 0)
                return;
            switch (AreaType)
            {
                case ChartAreaType.Pie: DrawPie(g, r, font); break;
                case ChartAreaType.Polar: DrawRadar(g, r, font); break;
                default: DrawCartesian(g, r, font); break;
            }
        }

        private Rectangle DrawLegend(Graphics g, Rectangle r, Font font)
        {
            List<LegendItem> items = ChartElement.LegendElement.Items.ToList();
            int lineH = font.Height + 4;
            int width = items.Max(i => TextRenderer.MeasureText(i.Title ?? "", font).Width) + 24;
            // Every LegendPosition other than Float puts the legend at the right edge, centred
            // vertically; Telerik also places it at the bottom, left or top.
            Point at = ChartElement.LegendPosition == LegendPosition.Float
                ? new Point(r.Right - width + ChartElement.LegendOffset.X, r.Top + ChartElement.LegendOffset.Y)
                : new Point(r.Right - width, r.Top + (r.Height - lineH * items.Count) / 2);
            for (int i = 0; i < items.Count; i++)
            {
                Color fill = Fill(i, items[i].Element, null);
                Rectangle swatch = new Rectangle(at.X, at.Y + i * lineH + 2, 12, 12);
                using (Brush b = new SolidBrush(fill)) g.FillRectangle(b, swatch);
                using (Pen p = new Pen(Stroke(items[i].Element, fill))) g.DrawRectangle(p, swatch);
                TextRenderer.DrawText(g, items[i].Title, font, new Point(at.X + 16, at.Y + i * lineH), ForeColor);
            }
            return ChartElement.LegendPosition == LegendPosition.Float ? r : Rectangle.FromLTRB(r.Left, r.Top, r.Right - width - 8, r.Bottom);
        }

        /// <summary>Bars side by side per category (stacked where their series share a stack key), lines through the categories.</summary>
        private void DrawCartesian(Graphics g, Rectangle r, Font font)
        {
            List<string> categories = Series.SelectMany(s => s.DataPoints.Select(p => p.CategoryText)).Distinct().ToList();
            if (categories.Count == 0)
                return;
            // Bar slots: one per stack group (or per unstacked bar series).
            List<string> slots = new List<string>();
            foreach (BarSeries b in Series.OfType<BarSeries>())
            {
                // Only Stack shares a slot by StackGroupKey; Stack100 falls through to its own
                // unstacked slot here, while Telerik stacks Stack100 series to a full 100% of each
                // category.
                string slot = b.CombineMode == ChartSeriesCombineMode.Stack ? "stack:" + b.StackGroupKey : "series:" + Series.IndexOf(b);
                if (!slots.Contains(slot)) slots.Add(slot);
            }
            Func<BarSeries, string> slotOf = b => b.CombineMode == ChartSeriesCombineMode.Stack ? "stack:" + b.StackGroupKey : "series:" + Series.IndexOf(b);

            // Value range from the totals of the stacks.
            double max = 0, min = 0;
            foreach (string c in categories)
            {
                foreach (string slot in slots)
                {
                    double sum = Series.OfType<BarSeries>().Where(b => slotOf(b) == slot).SelectMany(b => b.DataPoints.Where(p => p.CategoryText == c)).Sum(p => p.Amount);
                    max = Math.Max(max, sum);
                    min = Math.Min(min, sum);
                }
                foreach (LineSeries l in Series.OfType<LineSeries>())
                    foreach (DataPoint p in l.DataPoints.Where(p => p.CategoryText == c))
                    {
                        max = Math.Max(max, p.Amount);
                        min = Math.Min(min, p.Amount);
                    }
            }
            // All bars and lines share one value range taken from the first LinearAxis found, and
            // no second value axis is drawn, unlike Telerik, where a series can plot against its
            // own secondary axis.
            LinearAxis va = Axes.OfType<LinearAxis>().FirstOrDefault() ?? Series.SelectMany(s => s.Axes.OfType<LinearAxis>()).FirstOrDefault()
                ?? Series.OfType<BarSeries>().Select(b => b.VerticalAxis).FirstOrDefault(a => a != null);
            if (va != null && !double.IsNaN(va.Maximum)) max = va.Maximum;
            if (va != null && !double.IsNaN(va.Minimum)) min = va.Minimum;
            if (max <= min) max = min + 1;
            double step = va != null && va.MajorStep > 0 ? va.MajorStep : NiceStep((max - min) / Math.Max(1, va?.DesiredTickCount ?? 5));
            max = Math.Ceiling(max / step) * step;

            int labelW = TextRenderer.MeasureText(max.ToString(CultureInfo.CurrentCulture), font).Width + 6;
            Rectangle plot = Rectangle.FromLTRB(r.Left + labelW, r.Top + font.Height / 2, r.Right - 4, r.Bottom - font.Height - 6);
            if (plot.Width < 4 || plot.Height < 4)
                return;
            Func<double, float> y = v => (float)(plot.Bottom - (v - min) / (max - min) * plot.Height);

            using (Pen gridPen = new Pen(area.Grid.ForeColor.IsEmpty ? Color.Gainsboro : area.Grid.ForeColor) { DashStyle = area.Grid.BorderDashStyle })
            {
                for (double v = min; v <= max + step / 2; v += step)
                {
                    if (area.ShowGrid)
                        g.DrawLine(gridPen, plot.Left, y(v), plot.Right, y(v));
                    TextRenderer.DrawText(g, v.ToString(CultureInfo.CurrentCulture), font, new Rectangle(r.Left, (int)y(v) - font.Height / 2, labelW - 4, font.Height), ForeColor, TextFormatFlags.Right);
                }
            }
            g.DrawLine(Pens.Gray, plot.Left, plot.Top, plot.Left, plot.Bottom);
            g.DrawLine(Pens.Gray, plot.Left, plot.Bottom, plot.Right, plot.Bottom);

            float catW = plot.Width / (float)categories.Count;
            for (int ci = 0; ci < categories.Count; ci++)
            {
                float cx = plot.Left + ci * catW;
                bands.Add(new KeyValuePair<RectangleF, string>(new RectangleF(cx, plot.Top, catW, plot.Height), categories[ci]));
                TextRenderer.DrawText(g, categories[ci], font, new Rectangle((int)cx, plot.Bottom + 2, (int)catW, font.Height + 4), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
                if (slots.Count == 0)
                    continue;
                float inner = catW * 0.7f, barW = inner / slots.Count;
                for (int si = 0; si < slots.Count; si++)
                {
                    double baseValue = 0;
                    foreach (BarSeries b in Series.OfType<BarSeries>().Where(b => slotOf(b) == slots[si]))
                    {
                        foreach (DataPoint p in b.DataPoints.Where(p => p.CategoryText == categories[ci]))
                        {
                            if (p is CategoricalDataPoint cp && cp.Value == null)
                                continue;
                            RectangleF bar = RectangleF.FromLTRB(cx + (catW - inner) / 2 + si * barW, y(baseValue + p.Amount), cx + (catW - inner) / 2 + (si + 1) * barW - 1, y(baseValue));
                            DataPointElement e = b.ElementOf(p);
                            Color fill = Fill(Series.IndexOf(b), e, b);
                            using (Brush br = new SolidBrush(fill)) g.FillRectangle(br, bar);
                            using (Pen pen = new Pen(Stroke(e ?? (LightVisualElement)b, fill))) g.DrawRectangle(pen, bar.X, bar.Y, bar.Width, bar.Height);
                            if (b.ShowLabels)
                                TextRenderer.DrawText(g, LabelText(e), font, new Point((int)bar.X, (int)bar.Y - font.Height), ForeColor);
                            hits.Add(new KeyValuePair<RectangleF, DataPointElement>(bar, e));
                            baseValue += p.Amount;
                        }
                    }
                }
            }
            foreach (LineSeries l in Series.OfType<LineSeries>())
            {
                Color fill = Fill(Series.IndexOf(l), null, l);
                List<PointF> pts = new List<PointF>();
                foreach (DataPoint p in l.DataPoints)
                {
                    int ci = categories.IndexOf(p.CategoryText);
                    PointF pt = new PointF(plot.Left + ci * catW + catW / 2, y(p.Amount));
                    pts.Add(pt);
                    RectangleF box = new RectangleF(pt.X - l.PointSize.Width / 2, pt.Y - l.PointSize.Height / 2, l.PointSize.Width, l.PointSize.Height);
                    hits.Add(new KeyValuePair<RectangleF, DataPointElement>(box, l.ElementOf(p)));
                }
                using (Pen pen = new Pen(l.BorderColor.IsEmpty ? fill : l.BorderColor, Math.Max(1, l.BorderWidth)))
                    if (pts.Count > 1)
                        g.DrawLines(pen, pts.ToArray());
                using (Brush br = new SolidBrush(fill))
                    foreach (PointF pt in pts)
                        g.FillEllipse(br, pt.X - l.PointSize.Width / 2, pt.Y - l.PointSize.Height / 2, l.PointSize.Width, l.PointSize.Height);
            }
        }

        private static double NiceStep(double raw)
        {
            if (raw <= 0) return 1;
            double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double n = raw / mag;
            return (n <= 1 ? 1 : n <= 2 ? 2 : n <= 5 ? 5 : 10) * mag;
        }

        private void DrawPie(Graphics g, Rectangle r, Font font)
        {
            PieSeries pie = Series.OfType<PieSeries>().FirstOrDefault();
            if (pie == null)
                return;
            double total = pie.DataPoints.Sum(p => Math.Max(0, p.Amount));
            int d = (int)(Math.Min(r.Width, r.Height) * pie.RadiusFactor);
            Rectangle box = new Rectangle(r.Left + (r.Width - d) / 2, r.Top + (r.Height - d) / 2, d, d);
            if (total <= 0 || d <= 0)
            {
                g.DrawEllipse(Pens.Gray, box);
                return;
            }
            float start = (float)pie.Range.StartAngle;
            int i = 0;
            foreach (DataPoint p in pie.DataPoints)
            {
                DataPointElement e = pie.ElementOf(p);
                float sweep = (float)(Math.Max(0, p.Amount) / total * pie.Range.SweepAngle);
                Color fill = Fill(i++, e, null);
                using (Brush b = new SolidBrush(fill)) g.FillPie(b, box, start, sweep);
                using (Pen pen = new Pen(Stroke(e, fill))) g.DrawPie(pen, box, start, sweep);
                if (pie.ShowLabels && sweep > 0)
                {
                    double mid = (start + sweep / 2) * Math.PI / 180;
                    // Radial and Horizontal labels are both drawn level, just outside the slice,
                    // whereas Telerik turns Radial labels along their slice.
                    float rr = d / 2f * (pie.LabelMode == PieLabelModes.Inside ? 0.6f : 1.1f);
                    string text = LabelText(e);
                    Size ts = TextRenderer.MeasureText(text, font);
                    TextRenderer.DrawText(g, text, font, new Point((int)(box.Left + d / 2f + rr * Math.Cos(mid) - ts.Width / 2f), (int)(box.Top + d / 2f + rr * Math.Sin(mid) - ts.Height / 2f)), ForeColor);
                }
                hits.Add(new KeyValuePair<RectangleF, DataPointElement>(new RectangleF(
                    (float)(box.Left + d / 2f + d / 3f * Math.Cos((start + sweep / 2) * Math.PI / 180)) - 8,
                    (float)(box.Top + d / 2f + d / 3f * Math.Sin((start + sweep / 2) * Math.PI / 180)) - 8, 16, 16), e));
                start += sweep;
            }
        }

        /// <summary>Radar: one spoke per category, each series a closed line over the spokes.</summary>
        private void DrawRadar(Graphics g, Rectangle r, Font font)
        {
            List<string> categories = Series.SelectMany(s => s.DataPoints.Select(p => p.CategoryText)).Distinct().ToList();
            if (categories.Count == 0)
                return;
            PolarAxis axis = Axes.OfType<PolarAxis>().FirstOrDefault() ?? Series.OfType<RadarLineSeries>().Select(s => s.PolarAxis).FirstOrDefault(a => a != null);
            double max = axis != null && !double.IsNaN(axis.Maximum) ? axis.Maximum : Math.Max(1, Series.SelectMany(s => s.DataPoints).Max(p => p.Amount));
            double min = axis != null && !double.IsNaN(axis.Minimum) ? axis.Minimum : 0;
            float radius = Math.Min(r.Width, r.Height) / 2f - font.Height - 4;
            PointF c = new PointF(r.Left + r.Width / 2f, r.Top + r.Height / 2f);
            Func<int, double, PointF> at = (i, v) =>
            {
                double a = -Math.PI / 2 + 2 * Math.PI * i / categories.Count;
                float len = (float)((Math.Max(min, Math.Min(max, v)) - min) / (max - min) * radius);
                return new PointF(c.X + len * (float)Math.Cos(a), c.Y + len * (float)Math.Sin(a));
            };
            double step = axis != null && axis.MajorStep > 0 ? axis.MajorStep : NiceStep((max - min) / 4);
            using (Pen gridPen = new Pen(Color.Gainsboro))
                for (double v = min + step; v <= max + step / 2; v += step)
                    Outline(g, gridPen, Enumerable.Range(0, categories.Count).Select(i => at(i, v)).ToArray());
            for (int i = 0; i < categories.Count; i++)
            {
                PointF end = at(i, max);
                g.DrawLine(Pens.Silver, c, end);
                Size ts = TextRenderer.MeasureText(categories[i], font);
                TextRenderer.DrawText(g, categories[i], font, new Point((int)(c.X + (end.X - c.X) * 1.08f - ts.Width / 2f), (int)(c.Y + (end.Y - c.Y) * 1.08f - ts.Height / 2f)), ForeColor);
            }
            int si = 0;
            foreach (ChartSeries s in Series)
            {
                Color color = !s.ForeColor.IsEmpty ? s.ForeColor : Fill(si, null, s);
                si++;
                PointF[] pts = s.DataPoints.Select(p => at(categories.IndexOf(p.CategoryText), p.Amount)).ToArray();
                using (Pen pen = new Pen(color, 2))
                    Outline(g, pen, pts);
                for (int i = 0; i < pts.Length; i++)
                {
                    DataPointElement e = s.ElementOf(s.DataPoints[i]);
                    if (s.ShowLabels)
                        TextRenderer.DrawText(g, LabelText(e), font, Point.Round(pts[i]), color);
                    hits.Add(new KeyValuePair<RectangleF, DataPointElement>(new RectangleF(pts[i].X - 5, pts[i].Y - 5, 10, 10), e));
                }
            }
        }

        /// <summary>A closed line through the points; two points make a line, one point nothing.</summary>
        private static void Outline(Graphics g, Pen pen, PointF[] pts)
        {
            if (pts.Length > 2)
                g.DrawPolygon(pen, pts);
            else if (pts.Length == 2)
                g.DrawLine(pen, pts[0], pts[1]);
        }

        private DataPointElement PointAt(Point p)
        {
            return hits.LastOrDefault(h => h.Key.Contains(p)).Value;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            DataPointElement over = PointAt(e.Location);
            string text = null;
            if (over != null && (ShowToolTip || Controllers.OfType<ChartTooltipController>().Any()))
            {
                text = over.DataPoint.CategoryText + ": " + over.DataPoint.Amount.ToString(CultureInfo.CurrentCulture);
                foreach (ChartTooltipController c in Controllers.OfType<ChartTooltipController>())
                    text = c.TextFor(over.DataPoint, text);
            }
            ChartTrackballController trackball = Controllers.OfType<ChartTrackballController>().LastOrDefault();
            string category = bands.LastOrDefault(b => b.Key.Contains(e.Location)).Value;
            if (text == null && ShowTrackBall && trackball != null && category != null)
            {
                List<DataPointInfo> points = Series.SelectMany(s => s.DataPoints.Where(p => p.CategoryText == category).Select(p => new DataPointInfo(p, s))).ToList();
                if (points.Count > 0)
                    text = trackball.TextFor(points);
            }
            if (text != lastTip)
            {
                lastTip = text;
                if (text == null) tip.Hide(this); else tip.Show(text, this, e.X + 12, e.Y + 12);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Right && ContextMenuOpening != null)
            {
                ChartViewContextMenuOpeningEventArgs ce = new ChartViewContextMenuOpeningEventArgs(new RadDropDownMenu());
                ContextMenuOpening(this, ce);
                if (!ce.Cancel && ce.ContextMenu != null && ce.ContextMenu.Items.Count > 0)
                    ce.ContextMenu.Show(this, e.Location);
            }
        }
    }
}
