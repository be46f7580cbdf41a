/*
 * Draws a chart marker as a trapezium in the bounds, with a full-width base along the bottom and a
 * top edge inset by a fifth of the width on each side.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Telerik.WinControls;

namespace Com.Sydevan.GET.ClientApp.Windows.History.RiskEvolution
{
    public class TrapeziumShape : ElementShape
    {
        #region Methods

        public override GraphicsPath CreatePath(Rectangle bounds)
        {
            GraphicsPath result = new GraphicsPath();

            PointF[] points = new PointF[4];
            // For 10x10 bounds at the origin delta is 2, so the top runs from x 2 to 8 and the
            // base from 0 to 10.
            float delta = bounds.Width/5.0f;
            points[0] = new PointF((float) (bounds.X+ delta), bounds.Y);
            points[1] = new PointF((float) (bounds.X+bounds.Width-delta), bounds.Y);
            points[2] = new PointF(bounds.X+bounds.Width, bounds.Y+bounds.Height);
            points[3] = new PointF(bounds.X, bounds.Y + bounds.Height);

            result.AddPolygon(points);

            return result;
        }
        #endregion
    }
}
