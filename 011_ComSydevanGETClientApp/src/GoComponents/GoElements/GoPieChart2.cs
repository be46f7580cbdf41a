/*
 * Draws a multi-slice pie chart over a background disc. Each value becomes a slice sized by its
 * share of the total and coloured by the matching entry of the colour array. The slices are named
 * children, "piePart1" upward, so UpdateSubElements can remove them and build a new set without
 * touching the disc or the cross.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Northwoods.Go;
using Com.Sydevan.Utilities;

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoElements
{
    public class GoPieChart2:GoGroup
    {
        float radius;
        /// <summary>
        /// Gap between the disc's edge and the slices. The constructor always overwrites this
        /// default.
        /// </summary>
        float radiusOfs = 2;

        public GoPieChart2(float radius, float radiusOfs, float[] values, Color[] colors)
        {
            this.radius = radius;
            this.radiusOfs = radiusOfs;
            {
                GoEllipse el = new GoEllipse();
                el.Brush = SystemBrushes.Window;
                el.Pen = SystemPens.WindowText;
                el.Size = new SizeF(this.radius * 2, this.radius * 2);
                el.Center = new PointF(0f, 0f);
                el.Selectable = false;
                el.DragsNode = true;
                this.Add(el);
                this.AddChildName("back", el);
            }
            {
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
            BuildSubElements(values, colors);
        }
        #region Properties

        private GoEllipse BgEllipse { get { return this["back"] as GoEllipse; } }

        private bool ShowCross { get { return this["cross"].Visible; } set { this["cross"].Visible = value; } }
        #endregion

        private void ClearSubElements()
        {
            List<string> pieNames = new List<string>();
            // The matching names are collected before any removal, so the collection is not
            // changed while it is being enumerated.
            foreach (string name in ChildNames.Values)
                if (name.StartsWith("piePart"))
                    pieNames.Add(name);
            foreach (string name in pieNames)
            {
                Remove((GoObject)ChildNames[name]);
                ChildNames.Remove(name);
            }
        }

        public void UpdateSubElements(float[] values, Color[] colors)
        {
            // Old slices are removed first, so a rebuild does not stack new slices on top of old
            // ones.
            ClearSubElements();
            BuildSubElements(values, colors);
        }

        private void BuildSubElements(float[] values, Color[] colors)
        {
            // A leading 0 is added so that, after the running sum, entry i-1 and entry i are the
            // start and end angles of slice i.
            float[] skvalues = new float[values.Length + 1];
            values.CopyTo(skvalues, 1);
            skvalues[0] = 0;

            float sum = MathEx.Sum(skvalues);
            // Values are scaled to degrees. For {1, 3}, k = 90 and the running sums are {0, 90,
            // 360}. A total of zero gives a factor of 0, so every slice is empty.
            float k = sum != 0 ? 360 / sum : 0;
            MathEx.Mult(skvalues, k);
            MathEx.AggSum(skvalues);
            // Each value needs a colour at the same index, so colors must have at least as many
            // entries as values.
            for (int i = 1; i < skvalues.Length; i++)
            {
                GoPie pie = CreatePie(radius, radiusOfs, skvalues[i - 1], skvalues[i], colors[i - 1]);
                Add(pie);
                AddChildName(string.Format("piePart{0}", i), pie);
            }
        }

        private static GoPie CreatePie(float radius, float ofs, float angleFrom, float angleTo, Color color)
        {
            GoPie pie = new GoPie();
            pie.Pen = Pens.Transparent;
            pie.Brush = new SolidBrush(color); ;
            // Slices are smaller in radius than the disc by radiusOfs, leaving a visible ring.
            pie.Size = new SizeF((radius - ofs) * 2, (radius - ofs) * 2);
            pie.Center = new PointF(0f, 0f);
            // Angles are offset by 180. With values {1, 3}, the first slice starts at 180 and
            // sweeps 90, and the second starts at 270 and sweeps 270.
            pie.StartAngle = 180 + angleFrom;
            pie.SweepAngle = angleTo - angleFrom;
            pie.Selectable = false;
            pie.DragsNode = true;
            return pie;
        }
    }
}
