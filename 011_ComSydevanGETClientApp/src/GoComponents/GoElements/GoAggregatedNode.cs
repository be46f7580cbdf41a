using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Northwoods.Go;

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoElements
{
    /// <summary>
    /// Node displayed in place of a collapsed GoAggregated.
    /// </summary>
    public class GoAggregatedNode : GoIconicNode, IFilterable, ILabelFind
    {
        private GoPieChart2 pieChart;

        public GoAggregatedNode(System.Drawing.Image image, string text)
        {
            this.Icon = new GoImage { Image = image };
            this.Selectable =  false;
            this.Label = new GoText
            {                
                Multiline = true,
                Alignment = GoObject.Middle,
                Selectable = false,
                DragsNode = true,
                StringTrimming = System.Drawing.StringTrimming.EllipsisWord,
                Wrapping = true,
                WrappingWidth = 180,
                Text = text
            };
        }

        /// <summary>
        /// Read-only property.
        /// Do a cast on Parent to return a non null value. The matching property for non aggregated node returns null.
        /// Do not change this code since all levels determination algorithm use this property.
        /// </summary>
        public GoAggregated Aggregated
        {
            get { return Parent as GoAggregated; }
        }

        #region KPI Informations on collapsed nodes

        /// <summary>
        /// Replace the actual chart with the new chart calculate
        /// </summary>
        /// <param name="pie"></param>
        public void SetPieChart(GoPieChart2 pie)
        {
            // Any previous chart is detached before the new one is added, so the node holds at
            // most one chart.
            if (pieChart != null)
            {
                this.Remove(pieChart);
            }
            pieChart = pie;
            // The chart is placed to the left of the icon, one icon width plus 16 units from the
            // icon's location.
            PointF p = this.Icon.Location;
            p.X -= this.Icon.Width + 16;
            pieChart.Location = p;
            // The chart takes on the node's current visibility, so it does not appear on a hidden
            // collapsed node.
            pieChart.Visible = this.Visible;
            this.Add(pieChart);
        }

        /// <summary>
        /// Remove the pie chart from the CollapsedNode
        /// </summary>
        public void RemovePieChart()
        {
            if (pieChart != null)
            {
                this.Remove(pieChart);
            }
            pieChart = null;
        }
        #endregion

        #region IFilterable Membres
        /// <summary>
        /// Highlight the node to differentiate Aggregated matching filter and the others
        /// </summary>
        /// <param name="highlight"></param>
        public void FilterHighlight(bool highlight)
        {
            if (highlight)
            {
                // The named child "spot" marks an existing highlight, so repeated calls add only
                // one ellipse.
                if (this.FindChild("spot") == null)
                {
                    GoEllipse ell = new GoEllipse();
                    // Each side is scaled by about the square root of two, so the ellipse
                    // surrounds the node's bounding rectangle.
                    ell.Size = new System.Drawing.SizeF(this.Size.Width*1.4142f, this.Size.Height*1.4142f);
                    ell.Pen = new System.Drawing.Pen(System.Drawing.Color.Red, 3f);
                    ell.Brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(80, System.Drawing.Color.Red));
                    ell.Center = this.Center;
                    ell.Selectable = false;
                    ell.DragsNode = true;
                    // The ellipse is inserted at index 0 so it is drawn behind the icon and label.
                    this.Insert(0, ell);
                    this.AddChildName("spot", ell);
                }
            }
            else
            {
                if (this.FindChild("spot") != null)
                {
                    this.Remove(this["spot"]);
                }
            }
        }


        #endregion

        #region ILabelFind Membres

        public bool ContentNameMatches(string text, bool ignoreCase)
        {
            // This delegates to the parent group; Aggregated is null when the node has no
            // GoAggregated parent.
            return Aggregated.ContentNameMatches(text, ignoreCase);
        }

        #endregion

        /// <summary>
        /// Read only property.
        /// Last choice in levels determination
        /// </summary>
        public bool IsInAggregated
        {
            get { return false; }
        }
    }
}
