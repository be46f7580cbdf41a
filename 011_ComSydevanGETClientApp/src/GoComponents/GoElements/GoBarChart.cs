/*
 * Draws a horizontal gauge as a white, black-bordered rectangle centred on the origin with a bar
 * inside it whose width encodes a fraction. Both children are registered by name so that Jauge can
 * find the bar again, and Value converts between the fraction and the bar width.
 */
using Northwoods.Go;
using System.Drawing;

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoElements
{
    public class GoBarChart : GoGroup
    {
        /// <summary>
        /// Full bar width is the background width minus one pixel of inset on each side, so a chart
        /// 100 wide gives 98.
        /// </summary>
        private float max;
        public GoBarChart(SizeF size)
        {
            GoRectangle bgrect = new GoRectangle();
            bgrect.Size = size;
            bgrect.Center = new PointF(0, 0);
            bgrect.Brush = Brushes.White;
            bgrect.Pen = Pens.Black;
            bgrect.Selectable = false;
            bgrect.DragsNode = true;
            this.Add(bgrect);
            this.AddChildName("bgrect", bgrect);

            RectangleF brect = bgrect.Bounds;
            // Shrinks the bar one pixel on every side so that it sits inside the border.
            brect.Inflate(-1, -1);
            GoRectangle bar = new GoRectangle();
            bar.Bounds = brect;
            max = brect.Width;
            bar.Width = bgrect.Width * 0.5f;
            bar.Brush = Brushes.Red;
            bar.Pen = Pens.Transparent;
            bar.Selectable = false;
            bar.DragsNode = true;
            this.Add(bar);
            this.AddChildName("jauge", bar);

        }

        private GoRectangle Jauge
        {
            get { return this["jauge"] as GoRectangle; }
        }

        public Brush JaugeBrush
        {
            get
            {
                return Jauge.Brush;
            }
            set
            {
                Jauge.Brush = value;
                this.InvalidateViews();
            }
        }

        public float Value
        {
            get
            {
                return Jauge.Width/max;
            }
            set
            {
                
                // A NaN value shows a full bar rather than setting a NaN width.
                if (float.IsNaN(value))
                {
                    Jauge.Width = max;
                    return;
                }
                // A value of 0.25 with max 98 gives a width of 24.5. Values outside 0 to 1 are not
                // clamped.
                Jauge.Width = max*value;
            }
        }

    }
}
