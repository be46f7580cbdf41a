// Stand-in for Northwoods GoDiagram (Northwoods.Go): own code written from the GET client's calls.
// The simple drawn objects: shapes, text, images and balloons, each painted plainly with GDI+.
using System.Collections.Generic;
using System.Drawing;

namespace Northwoods.Go
{
    public abstract class GoShape : GoObject
    {
        private Pen pen = Pens.Black;
        private Brush brush;

        public Pen Pen { get { return pen; } set { pen = value; Changed(); } }
        public Brush Brush { get { return brush; } set { brush = value; Changed(); } }
    }

    public class GoRectangle : GoShape
    {
        public override void Paint(Graphics g, GoView view)
        {
            RectangleF b = Bounds;
            if (Brush != null) g.FillRectangle(Brush, b);
            if (Pen != null) g.DrawRectangle(Pen, b.X, b.Y, b.Width, b.Height);
        }
    }

    public class GoEllipse : GoShape
    {
        public override void Paint(Graphics g, GoView view)
        {
            RectangleF b = Bounds;
            if (Brush != null) g.FillEllipse(Brush, b);
            if (Pen != null) g.DrawEllipse(Pen, b);
        }
    }

    public class GoPie : GoShape
    {
        public float StartAngle { get; set; }
        public float SweepAngle { get; set; }

        public override void Paint(Graphics g, GoView view)
        {
            RectangleF b = Bounds;
            if (b.Width <= 0 || b.Height <= 0 || SweepAngle == 0) return;
            if (Brush != null) g.FillPie(Brush, b.X, b.Y, b.Width, b.Height, StartAngle, SweepAngle);
            if (Pen != null) g.DrawPie(Pen, b.X, b.Y, b.Width, b.Height, StartAngle, SweepAngle);
        }
    }

    /// <summary>A polygon; its bounds enclose its points, and moving it moves the points.</summary>
    public class GoPolygon : GoShape
    {
        private readonly List<PointF> points = new List<PointF>();
        private bool fitting;

        public void AddPoint(float x, float y)
        {
            points.Add(new PointF(x, y));
            float l = float.MaxValue, t = float.MaxValue, r = float.MinValue, b = float.MinValue;
            foreach (PointF p in points)
            {
                l = System.Math.Min(l, p.X); t = System.Math.Min(t, p.Y);
                r = System.Math.Max(r, p.X); b = System.Math.Max(b, p.Y);
            }
            fitting = true;
            Bounds = new RectangleF(l, t, r - l, b - t);
            fitting = false;
        }

        protected override void OnBoundsChanged(RectangleF old)
        {
            if (fitting) return;
            // Only the move is applied to the points, so a new size leaves them unscaled.
            // GoDiagram rescales a polygon's points when it is resized.
            float dx = Bounds.X - old.X, dy = Bounds.Y - old.Y;
            for (int i = 0; i < points.Count; i++)
                points[i] = new PointF(points[i].X + dx, points[i].Y + dy);
        }

        public override void Paint(Graphics g, GoView view)
        {
            if (points.Count < 3) return;
            if (Brush != null) g.FillPolygon(Brush, points.ToArray());
            if (Pen != null) g.DrawPolygon(Pen, points.ToArray());
        }
    }

    /// <summary>A piece of text; with AutoResizes its size follows its text, font and wrapping.</summary>
    public class GoText : GoObject
    {
        private static readonly Font DefaultFont = new Font(FontFamily.GenericSansSerif, 10f);
        private static readonly Graphics Measurer = Graphics.FromImage(new Bitmap(1, 1));
        private string text = string.Empty;
        private Font font = DefaultFont;
        private bool multiline, wrapping, bold, underline, bordered;
        private float wrappingWidth = 150f;

        public GoText()
        {
            AutoResizes = true;
            TextColor = Color.Black;
            BackgroundColor = Color.White;
            TransparentBackground = true;
            StringTrimming = StringTrimming.None;
            Alignment = TopLeft;
            Resize();
        }

        public string Text { get { return text; } set { text = value ?? string.Empty; Resize(); } }
        public Font Font { get { return font; } set { font = value ?? DefaultFont; Resize(); } }
        public float FontSize { get { return font.Size; } set { font = new Font(font.FontFamily, value, font.Style); Resize(); } }
        public bool Bold { get { return bold; } set { bold = value; Resize(); } }
        public bool Underline { get { return underline; } set { underline = value; Changed(); } }
        public bool Multiline { get { return multiline; } set { multiline = value; Resize(); } }
        public bool Wrapping { get { return wrapping; } set { wrapping = value; Resize(); } }
        public float WrappingWidth { get { return wrappingWidth; } set { wrappingWidth = value; Resize(); } }
        public bool AutoResizes { get; set; }
        public StringTrimming StringTrimming { get; set; }
        /// <summary>The spot naming how lines are aligned: MiddleLeft to the left, TopLeft too, the rest centred.</summary>
        public int Alignment { get; set; }
        /// <summary>Drawn black while empty.</summary>
        public Color TextColor { get; set; }
        public Color BackgroundColor { get; set; }
        public bool TransparentBackground { get; set; }
        /// <summary>
        /// Stored only; Paint never reads it. In GoDiagram, it makes the background opaque while
        /// the text is selected.
        /// </summary>
        public bool BackgroundOpaqueWhenSelected { get; set; }
        public bool Bordered { get { return bordered; } set { bordered = value; Changed(); } }

        private Font DrawFont
        {
            get
            {
                FontStyle s = font.Style | (bold ? FontStyle.Bold : 0) | (underline ? FontStyle.Underline : 0);
                return s == font.Style ? font : new Font(font, s);
            }
        }

        private string DrawText { get { return multiline ? text : text.Replace("\n", " "); } }

        private void Resize()
        {
            if (!AutoResizes) { Changed(); return; }
            SizeF s;
            lock (Measurer)
                s = wrapping ? Measurer.MeasureString(DrawText, DrawFont, (int)wrappingWidth) : Measurer.MeasureString(DrawText, DrawFont);
            if (text.Length == 0) s.Width = 0;
            Size = new SizeF((float)System.Math.Ceiling(s.Width) + 2, (float)System.Math.Ceiling(s.Height));
        }

        public override void Paint(Graphics g, GoView view)
        {
            RectangleF b = Bounds;
            if (!TransparentBackground)
                using (Brush bg = new SolidBrush(BackgroundColor)) g.FillRectangle(bg, b);
            if (bordered) g.DrawRectangle(Pens.Black, b.X, b.Y, b.Width, b.Height);
            using (StringFormat f = new StringFormat())
            using (Brush br = new SolidBrush(TextColor.IsEmpty ? Color.Black : TextColor))
            {
                f.Trimming = StringTrimming;
                f.Alignment = Alignment == TopLeft || Alignment == MiddleLeft ? StringAlignment.Near : StringAlignment.Center;
                if (!wrapping) f.FormatFlags = StringFormatFlags.NoWrap;
                g.DrawString(DrawText, DrawFont, br, b, f);
            }
        }
    }

    public class GoImage : GoObject
    {
        private Image image;

        public GoImage()
        {
            Size = new SizeF(32, 32);
        }

        public Image Image
        {
            get { return image; }
            set { image = value; if (value != null) Size = value.Size; else Changed(); }
        }

        public override void Paint(Graphics g, GoView view)
        {
            if (image != null) g.DrawImage(image, Bounds);
        }
    }

    public class GoNodeIcon : GoImage
    {
    }

    /// <summary>A comment box pointing at its anchor object.</summary>
    public class GoBalloon : GoText
    {
        public GoBalloon()
        {
            Multiline = true;
            Bordered = true;
            TransparentBackground = false;
            BackgroundColor = Color.LightYellow;
        }

        public GoObject Anchor { get; set; }

        /// <summary>
        /// The stub draws a bordered box and a straight gray line to the anchor. GoDiagram's
        /// balloon draws a callout shape that points at the anchor.
        /// </summary>
        public override void Paint(Graphics g, GoView view)
        {
            if (Anchor != null && Anchor.CanView())
                g.DrawLine(Pens.Gray, Center, Anchor.Center);
            base.Paint(g, view);
        }
    }
}
