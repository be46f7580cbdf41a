/*
 * Draws a round gauge that fills one fraction of a circle. A background disc lies under a pie
 * slice whose sweep angle holds the value, and a hidden cross shape replaces the slice when the
 * value is not a number. Callers set Value and JaugeBrush; the children are found again through
 * their child names.
 */
using System;
using System.Drawing;

using Northwoods.Go;

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoElements
{
    public class GoPieChart:GoGroup
    {
        public GoPieChart(float radius)
        {
            {
                GoEllipse el = new GoEllipse();
                el.Brush = SystemBrushes.Window;
                el.Pen = SystemPens.WindowText;
                el.Size = new SizeF(radius * 2, radius * 2);
                el.Center = new PointF(0f, 0f);
                el.Selectable = false;
                el.DragsNode = true;
                this.Add(el);
                this.AddChildName("back", el);
            }
            {
                GoPie pie = new GoPie();
                pie.Pen = Pens.Transparent;
                pie.Brush = Brushes.Red;
                // The slice is 1 unit smaller in radius than the disc, so a ring of background and
                // outline stays visible.
                pie.Size = new SizeF((radius - 1f) * 2, (radius - 1f) * 2);
                pie.Center = new PointF(0f, 0f);
                pie.StartAngle = 0;
                // The initial sweep of -45 degrees reads back as Value 0.125.
                pie.SweepAngle = -45;
                pie.Selectable = false;
                pie.DragsNode = true;
                this.Add(pie);
                this.AddChildName("pie", pie);
            }
            {
                // A cross-shaped outline spanning -3 to 3 on both axes, centred on the gauge.
                GoPolygon star = new GoPolygon();
                star.AddPoint(0, -1);
                star.AddPoint(2, -3);
                star.AddPoint(3, -2);
                star.AddPoint(1, 0);
                star.AddPoint(3, 2);
                star.AddPoint(2, 3);
                star.AddPoint(0, 1);
                star.AddPoint(-2, 3);
                star.AddPoint(-3, 2);
                star.AddPoint(-1, 0);
                star.AddPoint(-3, -2);
                star.AddPoint(-2, -3);
                star.AddPoint(0, -1);
                star.Brush = Brushes.Red;
                star.Pen = Pens.Transparent;
                star.Center = new PointF(0f, 0f);
                star.Visible = false;
                star.Selectable = false;
                star.DragsNode = true;
                this.Add(star);
                this.AddChildName("cross", star);
            }
        }
        #region Properties

        private GoEllipse BgEllipse { get { return this["back"] as GoEllipse; } }

        private GoPie Pie { get { return this["pie"] as GoPie; } }

        private bool ShowCross { get { return this["cross"].Visible; } set { this["cross"].Visible = value; } }

        public Brush JaugeBrush { get { return Pie.Brush; } set { Pie.Brush = value; } }

        /// <summary>
        /// Value is the fraction of a full turn, stored as a negative sweep. For example, setting
        /// 0.25 gives a sweep of -90, which reads back as 90/360 = 0.25.
        /// </summary>
        public float Value { get { return -Pie.SweepAngle / 360f; }
            set
            {
                // NaN empties the slice and shows the cross instead. Any other value hides the
                // cross again.
                if (Single.IsNaN(value))
                {
                    Pie.SweepAngle = 0;
                    ShowCross = true;
                    return;
                }
                ShowCross = false;
                Pie.SweepAngle = -value * 360f;
            }
        }

        #endregion

        private static Com.BelroNex.ColorGradient _gradient = new Com.BelroNex.ColorGradient(System.Drawing.Color.Red, System.Drawing.Color.Yellow, System.Drawing.Color.Green);
    }
}
