/*
 * Draws a chart marker as an upward-pointing triangle spanning the bounds: base along the bottom
 * edge, apex at the top.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Telerik.WinControls;

namespace Com.Sydevan.GET.ClientApp.Windows.History.RiskEvolution
{
    public class TriangleShape : ElementShape
    {
        #region Methods

        public override GraphicsPath CreatePath(Rectangle bounds)
        {
            GraphicsPath result = new GraphicsPath();

            PointF[] points = new PointF[3];
            points[0] = new PointF(bounds.X, bounds.Y + bounds.Height);
            // Width/2 is integer division, so for width 9 at X 0 the apex sits at x 4, slightly
            // left of centre.
            points[1] = new PointF(bounds.X+bounds.Width/2, bounds.Y);
            points[2] = new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height);

            result.AddPolygon(points);

            return result;
        }
        #endregion
    }
}
