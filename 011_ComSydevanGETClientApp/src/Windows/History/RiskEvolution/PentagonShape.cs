/*
 * Supplies a Telerik element shape that outlines a pentagon with a top-centre apex, shoulders one
 * third down and a flat, inset bottom edge.
 */
namespace Com.Sydevan.GET.ClientApp.Windows.History.RiskEvolution
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Telerik.WinControls;

    public class PentagonShape : ElementShape
    {
        public override GraphicsPath CreatePath(Rectangle bounds)
        {
            GraphicsPath path = new GraphicsPath();
            PointF[] points = new PointF[5];
            // Integer division truncates before the conversion to float, so width 7 gives an apex at X + 3,
            // not 3.5.
            points[0] = new PointF(bounds.X + (bounds.Width / 2), bounds.Y);
            // The shoulders sit one third of the height down, so height 30 puts them at Y+10.
            points[1] = new PointF(bounds.X + bounds.Width, bounds.Y + (bounds.Height / 3));
            // The bottom corners are inset a fifth of the width from each side, so width 50 gives
            // X+40 here and X+10 on the next line.
            points[2] = new PointF((bounds.X + bounds.Width) - (bounds.Width / 5), bounds.Y + bounds.Height);
            points[3] = new PointF(bounds.X + (bounds.Width / 5), bounds.Y + bounds.Height);
            points[4] = new PointF(bounds.X, bounds.Y + (bounds.Height / 3));
            path.AddPolygon(points);
            return path;
        }
    }
}
