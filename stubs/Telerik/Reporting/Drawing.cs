// Stand-in for Telerik Reporting (Telerik.Reporting.Drawing): units, positions and styles of report items,
// written from the GET client's own calls.
using System;
using System.Drawing;

namespace Telerik.Reporting.Drawing
{
    public enum UnitType { Pixel, Point, Inch, Mm, Cm }

    /// <summary>A length with its unit.</summary>
    public struct Unit
    {
        private readonly double value;
        private readonly UnitType type;

        public Unit(double value, UnitType type)
        {
            this.value = value;
            this.type = type;
        }

        public float Value { get { return (float)value; } }
        public UnitType Type { get { return type; } }

        public static Unit Cm(double value) { return new Unit(value, UnitType.Cm); }
        public static Unit Mm(double value) { return new Unit(value, UnitType.Mm); }
        public static Unit Inch(double value) { return new Unit(value, UnitType.Inch); }
        public static Unit Pixel(double value) { return new Unit(value, UnitType.Pixel); }
        public static Unit Point(double value) { return new Unit(value, UnitType.Point); }

        /// <summary>The length in points (1/72 inch), pixels taken at 96 dpi.</summary>
        internal double ToPoints()
        {
            switch (type)
            {
                case UnitType.Cm: return value * 72 / 2.54;
                case UnitType.Mm: return value * 72 / 25.4;
                case UnitType.Inch: return value * 72;
                case UnitType.Pixel: return value * 72 / 96;
                default: return value;
            }
        }

        public override string ToString() { return value + type.ToString().ToLowerInvariant(); }
    }

    public struct PointU
    {
        public PointU(Unit x, Unit y) { X = x; Y = y; }
        public Unit X { get; }
        public Unit Y { get; }
    }

    public struct SizeU
    {
        public SizeU(Unit width, Unit height) { Width = width; Height = height; }
        public Unit Width { get; }
        public Unit Height { get; }
    }

    public struct MarginsU
    {
        public MarginsU(Unit left, Unit right, Unit top, Unit bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public Unit Left { get; }
        public Unit Right { get; }
        public Unit Top { get; }
        public Unit Bottom { get; }
    }

    public enum HorizontalAlign { Left, Center, Right, Justify }
    public enum VerticalAlign { Top, Middle, Bottom }
    public enum BorderType { None, Solid, Dashed, Dotted, Double }
    public enum BackgroundRepeat { Repeat, RepeatX, RepeatY, NoRepeat }
    public enum ImageSizeMode { AutoSize, Center, Normal, ScaleProportional, Stretch }

    /// <summary>The font of a style.</summary>
    public class StyleFont
    {
        public string Name { get; set; } = "Arial";
        public Unit Size { get; set; } = Unit.Point(10);
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }

        internal System.Drawing.Font ToFont()
        {
            FontStyle fs = (Bold ? FontStyle.Bold : 0) | (Italic ? FontStyle.Italic : 0) | (Underline ? FontStyle.Underline : 0);
            return new System.Drawing.Font(Name, (float)Math.Max(1, Size.ToPoints()), fs, GraphicsUnit.Point);
        }
    }

    /// <summary>Per-side values with a default that a side takes until it is set.</summary>
    public class SideValues<T> where T : struct
    {
        private T? left, right, top, bottom;
        public T Default { get; set; }
        public T Left { get { return left ?? Default; } set { left = value; } }
        public T Right { get { return right ?? Default; } set { right = value; } }
        public T Top { get { return top ?? Default; } set { top = value; } }
        public T Bottom { get { return bottom ?? Default; } set { bottom = value; } }
    }

    public class BorderColors : SideValues<Color> { public BorderColors() { Default = Color.Black; } }
    public class BorderStyles : SideValues<BorderType> { }
    public class BorderWidths : SideValues<Unit> { public BorderWidths() { Default = Unit.Point(1); } }
    public class Paddings : SideValues<Unit> { public Paddings() { Default = Unit.Cm(0); } }

    public class BackgroundImageInfo
    {
        public Image ImageData { get; set; }
        public string MimeType { get; set; }
        public BackgroundRepeat Repeat { get; set; }
    }

    public class Style
    {
        public Color Color { get; set; } = Color.Black;
        public Color BackgroundColor { get; set; } = Color.Transparent;
        public StyleFont Font { get; } = new StyleFont();
        public HorizontalAlign TextAlign { get; set; }
        public VerticalAlign VerticalAlign { get; set; }
        public BorderColors BorderColor { get; } = new BorderColors();
        public BorderStyles BorderStyle { get; } = new BorderStyles();
        public BorderWidths BorderWidth { get; } = new BorderWidths();
        public Paddings Padding { get; } = new Paddings();
        public BackgroundImageInfo BackgroundImage { get; } = new BackgroundImageInfo();
        public bool Visible { get; set; } = true;
    }
}

namespace Telerik.Reporting.Drawing.Shapes
{
    public enum LineDirection { NS, EW, NE, NW }

    /// <summary>The outline a Shape item draws inside its bounds.</summary>
    public abstract class ShapeBase
    {
        internal abstract void Draw(System.Drawing.Graphics g, System.Drawing.RectangleF r, System.Drawing.Pen pen, System.Drawing.Brush fill);
    }

    public class LineShape : ShapeBase
    {
        public LineShape(LineDirection direction) { Direction = direction; }
        public LineDirection Direction { get; }

        internal override void Draw(System.Drawing.Graphics g, System.Drawing.RectangleF r, System.Drawing.Pen pen, System.Drawing.Brush fill)
        {
            switch (Direction)
            {
                case LineDirection.EW: g.DrawLine(pen, r.Left, r.Top + r.Height / 2, r.Right, r.Top + r.Height / 2); break;
                case LineDirection.NS: g.DrawLine(pen, r.Left + r.Width / 2, r.Top, r.Left + r.Width / 2, r.Bottom); break;
                case LineDirection.NE: g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Top); break;
                default: g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom); break;
            }
        }
    }

    public class EllipseShape : ShapeBase
    {
        public EllipseShape(double startAngle) { StartAngle = startAngle; }
        public double StartAngle { get; }

        internal override void Draw(System.Drawing.Graphics g, System.Drawing.RectangleF r, System.Drawing.Pen pen, System.Drawing.Brush fill)
        {
            g.FillEllipse(fill, r);
            g.DrawEllipse(pen, r);
        }
    }
}
