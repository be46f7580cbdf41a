// Stand-in for Northwoods GoDiagram (Northwoods.Go): own code written from the GET client's calls.
// Links: a line (or a curve) from one port to another with an optional arrowhead; the labeled
// link also draws labels at its ends and middle.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Northwoods.Go
{
    public class GoLink : GoShape, IGoLink
    {
        private IGoPort fromPort, toPort;
        private List<PointF> points = new List<PointF>();
        private RectangleF fromSeen, toSeen;

        public GoLink()
        {
            ToArrowWidth = 8;
        }

        public GoObject GoObject { get { return this; } }

        public IGoPort FromPort { get { return fromPort; } set { Relink(ref fromPort, value); } }
        public IGoPort ToPort { get { return toPort; } set { Relink(ref toPort, value); } }
        public IGoNode FromNode { get { return fromPort == null ? null : fromPort.Node; } }
        public IGoNode ToNode { get { return toPort == null ? null : toPort.Node; } }

        public bool ToArrow { get; set; }
        public bool ToArrowFilled { get; set; }
        public float ToArrowWidth { get; set; }
        /// <summary>
        /// AvoidsNodes, AdjustingStyle and Relinkable are only stored here. Routing is always the
        /// four-point path from CalculateStroke, and there is no dragging of link ends. In
        /// GoDiagram, AvoidsNodes routes the link around nodes.
        /// </summary>
        public bool AvoidsNodes { get; set; }
        public float Curviness { get; set; }
        public GoLinkAdjustingStyle AdjustingStyle { get; set; }
        public GoStrokeStyle Style { get; set; }
        public bool Relinkable { get; set; }
        public bool Highlight { get; set; }
        public Pen HighlightPen { get; set; }

        public float PenWidth
        {
            get { return Pen == null ? 0 : Pen.Width; }
            set { Pen = new Pen(Pen == null ? Color.Black : Pen.Color, value); }
        }

        private void Relink(ref IGoPort field, IGoPort value)
        {
            if (field is GoPort) ((GoPort)field).links.Remove(this);
            field = value;
            if (value is GoPort) ((GoPort)value).links.Add(this);
            CalculateStroke();
        }

        #region route
        /// <summary>Routes the link again: four points from the from-port to the to-port.</summary>
        public void CalculateStroke()
        {
            GoObject a = fromPort == null ? null : fromPort.GoObject, b = toPort == null ? null : toPort.GoObject;
            if (a == null || b == null) { points.Clear(); return; }
            fromSeen = a.Bounds;
            toSeen = b.Bounds;
            PointF s = EndPoint(a, ((GoPort)a).FromSpot, b.Center), e = EndPoint(b, ((GoPort)b).ToSpot, a.Center);
            float dx = e.X - s.X, dy = e.Y - s.Y, len = (float)Math.Sqrt(dx * dx + dy * dy);
            if (len < 1) len = 1;
            float ux = dx / len, uy = dy / len, step = Math.Min(10, len / 3);
            float bend = Style == GoStrokeStyle.Bezier && Curviness == 0 ? len / 6 : Curviness;
            PointF p1 = new PointF(s.X + ux * step - uy * bend, s.Y + uy * step + ux * bend);
            PointF p2 = new PointF(e.X - ux * step - uy * bend, e.Y - uy * step + ux * bend);
            points = new List<PointF> { s, p1, p2, e };
        }

        /// <summary>Where a link meets a port: its spot, or where the line to the other end leaves its bounds.</summary>
        private static PointF EndPoint(GoObject port, int spot, PointF toward)
        {
            if (spot != NoSpot) return port.GetSpotLocation(spot);
            RectangleF r = port.Bounds;
            PointF c = port.Center;
            float dx = toward.X - c.X, dy = toward.Y - c.Y;
            if (r.Width <= 0 && r.Height <= 0 || dx == 0 && dy == 0) return c;
            float t = Math.Min(dx == 0 ? float.MaxValue : r.Width / 2 / Math.Abs(dx), dy == 0 ? float.MaxValue : r.Height / 2 / Math.Abs(dy));
            t = Math.Min(t, 1);
            return new PointF(c.X + dx * t, c.Y + dy * t);
        }

        private List<PointF> Points
        {
            get
            {
                GoObject a = fromPort == null ? null : fromPort.GoObject, b = toPort == null ? null : toPort.GoObject;
                if (a != null && b != null && (a.Bounds != fromSeen || b.Bounds != toSeen)) CalculateStroke();
                return points;
            }
        }

        public int PointsCount { get { return Points.Count; } }

        public PointF GetPoint(int i) { return Points[i]; }

        public void RemovePoint(int i) { Points.RemoveAt(i); }

        private bool Curved { get { return (Style == GoStrokeStyle.Bezier || Curviness != 0) && points.Count == 4; } }

        /// <summary>The point halfway along the link.</summary>
        internal PointF MidPoint
        {
            get
            {
                List<PointF> p = Points;
                if (p.Count == 0) return Position;
                if (Curved) return Bezier(p, 0.5f);
                return new PointF((p[0].X + p[p.Count - 1].X) / 2, (p[0].Y + p[p.Count - 1].Y) / 2);
            }
        }

        private static PointF Bezier(List<PointF> p, float t)
        {
            float u = 1 - t, a = u * u * u, b = 3 * u * u * t, c = 3 * u * t * t, d = t * t * t;
            return new PointF(a * p[0].X + b * p[1].X + c * p[2].X + d * p[3].X, a * p[0].Y + b * p[1].Y + c * p[2].Y + d * p[3].Y);
        }

        public override RectangleF Bounds
        {
            get
            {
                List<PointF> p = Points;
                if (p.Count == 0) return base.Bounds;
                float l = float.MaxValue, t = float.MaxValue, r = float.MinValue, btm = float.MinValue;
                foreach (PointF q in p) { l = Math.Min(l, q.X); t = Math.Min(t, q.Y); r = Math.Max(r, q.X); btm = Math.Max(btm, q.Y); }
                return RectangleF.FromLTRB(l, t, r, btm);
            }
            set { base.Bounds = value; }
        }

        internal override bool ContainsPoint(PointF q)
        {
            List<PointF> p = Points;
            List<PointF> line = Curved ? new List<PointF>() : p;
            if (Curved) for (int i = 0; i <= 16; i++) line.Add(Bezier(p, i / 16f));
            float tol = Math.Max(3, PenWidth);
            for (int i = 1; i < line.Count; i++)
                if (Distance(q, line[i - 1], line[i]) <= tol) return true;
            return false;
        }

        private static float Distance(PointF q, PointF a, PointF b)
        {
            float dx = b.X - a.X, dy = b.Y - a.Y, l2 = dx * dx + dy * dy;
            float t = l2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((q.X - a.X) * dx + (q.Y - a.Y) * dy) / l2));
            float x = a.X + t * dx - q.X, y = a.Y + t * dy - q.Y;
            return (float)Math.Sqrt(x * x + y * y);
        }
        #endregion

        public override void Paint(Graphics g, GoView view)
        {
            List<PointF> p = Points;
            if (p.Count < 2) return;
            Pen pen = Pen ?? Pens.Black;
            if (Highlight && HighlightPen != null) Stroke(g, HighlightPen, p);
            Stroke(g, pen, p);
            if (!ToArrow) return;
            PointF e = p[p.Count - 1], f = p[p.Count - 2];
            float dx = e.X - f.X, dy = e.Y - f.Y, len = (float)Math.Sqrt(dx * dx + dy * dy);
            if (len == 0) return;
            float ux = dx / len, uy = dy / len, l = 10, w = ToArrowWidth / 2;
            PointF[] head = { e, new PointF(e.X - ux * l - uy * w, e.Y - uy * l + ux * w), new PointF(e.X - ux * l + uy * w, e.Y - uy * l - ux * w) };
            if (ToArrowFilled)
                using (Brush b = new SolidBrush(pen.Color)) g.FillPolygon(b, head);
            else
                g.DrawPolygon(pen, head);
        }

        private void Stroke(Graphics g, Pen pen, List<PointF> p)
        {
            if (Curved) g.DrawBezier(pen, p[0], p[1], p[2], p[3]);
            else g.DrawLines(pen, p.ToArray());
        }
    }

    /// <summary>A link with optional label objects at its start, middle and end.</summary>
    public class GoLabeledLink : GoLink
    {
        /// <summary>
        /// The labels are never added as parts here: they are only re-centred and painted during
        /// Paint, so they take no hits or selection. In GoDiagram, GoLabeledLink is a group that
        /// holds its link and its labels.
        /// </summary>
        public GoObject FromLabel { get; set; }
        public GoObject MidLabel { get; set; }
        public GoObject ToLabel { get; set; }
        public bool MidLabelCentered { get; set; }

        public override void Paint(Graphics g, GoView view)
        {
            base.Paint(g, view);
            if (PointsCount == 0) return;
            PaintLabel(g, view, FromLabel, GetPoint(1));
            PaintLabel(g, view, MidLabel, MidPoint);
            PaintLabel(g, view, ToLabel, GetPoint(PointsCount - 2));
        }

        private static void PaintLabel(Graphics g, GoView view, GoObject label, PointF at)
        {
            if (label == null || !label.Visible) return;
            label.Center = at;
            label.Paint(g, view);
        }
    }
}
