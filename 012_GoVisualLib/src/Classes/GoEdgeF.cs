/*
 * Draws a relation between two GoNodeF nodes as a fixed, selectable Bezier link whose pen,
 * arrowhead and optional middle label come from the graph edge's Tag and an EdgeTemplate. A
 * BORelation tag yields a weight label and an arrowhead, while an MRelation tag sets the pen
 * width. Highlight swaps the pen colour, and ShowWeb and HighlightType use it to light edges that
 * lead to Event nodes. Selecting the edge highlights both end nodes, and a Ctrl-click hides it.
 */
using System;
using Northwoods.Go;
using NGenerics.DataStructures.General;
using System.Drawing;
using Com.Sydevan.GET.Business.Graph;
using GoVisualLib.Classes;
using Com.Sydevan.GET.BusinessLayer;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace GoVisualLib.Classes
{
    public class GoEdgeF : GoLabeledLink
    {
        /// <summary>
        /// Set only when the tag is an MRelation; it then drives the pen width.
        /// </summary>
        private MRelation data;
        private EdgeTemplate template;

        protected BORelation m_oBORelation;
        protected BOList m_oBOList;

        public BORelation oBORelation
        {
            get
            {
                return m_oBORelation;
            }
            set
            {
                m_oBORelation = value;
            }
        }
        public BOList oBOList
        {
            get
            {
                return m_oBOList;
            }
            set
            {
                m_oBOList = value;
            }
        }

        public GoEdgeF()
        {
        }
        /// <summary>
        /// Both nodes need at least one entity, since the first entity of each seeds the BOList.
        /// </summary>
        public GoEdgeF(GoNodeF a, GoNodeF b, Edge<MEntity> e, EdgeTemplate template)
        {
            m_oBOList = new BOList(a.Entities[0]);
            m_oBOList.Add(b.Entities[0]);

            this.Editable = false;
            this.Movable = false;
            this.Copyable = false;
            this.Deletable = false;
            this.Relinkable = false;
            this.Reshapable = false;
            this.Selectable = true;

            this.AvoidsNodes = true;
            this.template = template;

            FromPort = a.Port;
            ToPort = b.Port;
            ToArrow = e.IsDirected;
            Style = GoStrokeStyle.Bezier;
            CalculateStroke();

            string weight = String.Empty;
            bool createhyperlink = false;

            if ((e.Tag != null))
            {
                if (e.Tag is BORelation)
                {
                    m_oBORelation = (BORelation)e.Tag;
                    weight = m_oBORelation.WeightPercent;

                    createhyperlink = true;
                }
                else
                {
                    MRelation d = e.Tag as MRelation;
                    data = d;
                    createhyperlink = false;
                    weight = string.Empty;
                }
            }

            // Width is 1 by default; for an MRelation it follows WeightLink capped at 5, so a
            // WeightLink of 8 gives a width of 5.
            float wdt = 1;

            if (data != null)
            {
                wdt = Math.Min(data.WeightLink, 5);
            }

            this.Pen = new Pen(template.Color, wdt);

            // A label is made only for a BORelation with a non-empty WeightPercent; an MRelation
            // tag leaves weight empty.
            if (weight != string.Empty)
            {
                GoText t = new GoText();
                t.Font = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Italic);
                t.TextColor = Color.Black;
                t.Bordered = false;
                t.Reshapable = t.Resizable = t.Editable = t.Copyable = t.Deletable = false;
                t.Text = weight;

                this.MidLabel = t;
            }

            ToArrowFilled = true;
            // This assignment replaces the earlier ToArrow = e.IsDirected, so the arrowhead
            // appears only when the tag is a BORelation.
            this.ToArrow = createhyperlink;
        }

        private PointF DisplacePoint(PointF p)
        {
            return new PointF(10, 10);
        }

        /// <summary>
        /// Builds a new pen at the current width, so a width taken from WeightLink survives
        /// highlighting.
        /// </summary>
        public void Highlight(bool enable)
        {
            Pen pen = new Pen(enable ? template.HighlightColor : template.Color, Pen.Width);
            Pen = pen;
        }

        /// <summary>
        /// Steps from the given node to this edge's other end and scans every other link there. An
        /// edge whose far node is an Event is highlighted; any other edge searches one hop further
        /// through HighlightType. Nothing happens when the starting node is an Entity. Every link
        /// on these nodes must be a GoEdgeF or the cast throws.
        /// </summary>
        internal void ShowWeb(GoNodeF from)
        {
            if (from.m.type == BoType.Entity)
                return;

            GoNodeF end = FromNode == from ? ToNode as GoNodeF : FromNode as GoNodeF; //previous selected node.
            foreach (IGoLink l in end.Links)
            {
                GoEdgeF edge = (GoEdgeF)l;
                if (edge != this)
                {
                    GoNodeF next = edge.FromNode == end ? edge.ToNode as GoNodeF : edge.FromNode as GoNodeF;
                    if (next.m.type == BoType.Event)
                        edge.Highlight(true);
                    else
                        edge.HighlightType(end, BoType.Event); //next node isn't Event. we continue.
                }
            }
        }

        /// <summary>
        /// Steps from the given node to this edge's other end and highlights each other link there
        /// whose far node has the requested type, without going further.
        /// </summary>
        private void HighlightType(GoNodeF from, BoType type)
        {
            GoNodeF end = FromNode == from ? ToNode as GoNodeF : FromNode as GoNodeF; //previous selected node.
            foreach (IGoLink l in end.Links)
            {
                GoEdgeF edge = (GoEdgeF)l;
                if (edge != this)
                {
                    GoNodeF next = edge.FromNode == end ? edge.ToNode as GoNodeF : edge.FromNode as GoNodeF;
                    if (next.m.type == type)
                        edge.Highlight(true);
                }
            }
        }

        /// <summary>
        /// Blends over GoEdgeH's three grey stops: weights up to 0.5 run from StartColor to
        /// MiddleColor, higher weights from MiddleColor to EndColor, and exactly 1 gives green. For
        /// 0.75 the weight becomes 0.25 and is doubled to 0.5, so R = 100 + (int)(0.5 × -100) = 50,
        /// giving (50,50,50).
        /// </summary>
        private static Color ColorFromWeight(double weight)
        {
            if (weight == 1)
                return Color.Green;
            else
            {
                Color start;
                Color end;
                if (weight > 0.5)
                {
                    start = GoEdgeH.MiddleColor;
                    end = GoEdgeH.EndColor;
                    weight -= 0.5;
                }
                else
                {
                    start = GoEdgeH.StartColor;
                    end = GoEdgeH.MiddleColor;
                }
                weight *= 2;
                int _R = (int)(weight * (end.R - start.R));
                int _G = (int)(weight * (end.G - start.G));
                int _B = (int)(weight * (end.B - start.B));
                int R = start.R + _R;
                int G = start.G + _G;
                int B = start.B + _B;
                return Color.FromArgb(R & 255, G & 255, B & 255);

            }
        }

        /// <summary>
        /// Highlights both end nodes while the edge is selected; both ends must be GoNodeF.
        /// </summary>
        public override void OnGotSelection(GoSelection sel)
        {
            ((ToNode as GoNodeF)).Highlight(true);
            ((FromNode as GoNodeF)).Highlight(true);

            base.OnGotSelection(sel);
        }

        public override void OnLostSelection(GoSelection sel)
        {
            ((ToNode as GoNodeF)).Highlight(false);
            ((FromNode as GoNodeF)).Highlight(false);

            base.OnLostSelection(sel);
        }

        /// <summary>
        /// Ctrl-click hides the edge, and the click still goes on to the base handler.
        /// </summary>
        public override bool OnSingleClick(GoInputEventArgs evt, GoView view)
        {
            if (evt.Control)
                this.Visible = false;

            return base.OnSingleClick(evt, view);
        }
    }
}
