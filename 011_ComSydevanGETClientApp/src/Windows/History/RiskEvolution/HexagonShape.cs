/*
 * Supplies a Telerik element shape that outlines a hexagon inside the given bounds, with flat top
 * and bottom edges and left and right points at mid-height.
 */
namespace Com.Sydevan.GET.ClientApp.Windows.History.RiskEvolution
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Telerik.WinControls;

    public class HexagonShape : ElementShape
    {
        public override GraphicsPath CreatePath(Rectangle bounds)
        {
            GraphicsPath path = new GraphicsPath();
            PointF[] points = new PointF[6];
            // Float division keeps the inset exact: width 40 gives a cut of 10, so the top edge
            // runs from X+10 to X+30.
            float cut = bounds.Width / 4F;
            points[0] = new PointF(bounds.X + cut, bounds.Y);
            points[1] = new PointF((bounds.X + bounds.Width) - cut, bounds.Y);
            points[2] = new PointF(bounds.X + bounds.Width, bounds.Y + (bounds.Height / 2F));
            points[3] = new PointF((bounds.X + bounds.Width) - cut, bounds.Y + bounds.Height);
            points[4] = new PointF(bounds.X + cut, bounds.Y + bounds.Height);
            points[5] = new PointF(bounds.X, bounds.Y + (bounds.Height / 2F));
            path.AddPolygon(points);
            return path;
        }
    }
}
