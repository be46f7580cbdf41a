/*
 * Draws a sideways link between two GoNodeHoris nodes for a BORelation. Ports are chosen from the
 * source's level, the pen colour comes from the weight, and the weight percent is attached as a
 * label at the source end. An unknown (NaN) weight gets a dashed silver pen and no label. The
 * tooltip names the relation's weight variable with its percent. A second constructor builds a
 * plain weighted link between GoNodeH ports without a relation.
 */
using System;
using Northwoods.Go;
using NGenerics.DataStructures.General;
using System.Drawing;
using System.Drawing.Drawing2D;

using Com.Sydevan.GET.Business;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace GoVisualLib.Classes
{
    public class GoEdgeHoris : GoLabeledLink
    {
        public BORelation Relation { get { return _relation; } }

        protected BORelation _relation;
        protected double _weight;
        private static float[] Dashes = new float[] { 25, 8, 3, 8 };

        public static Color StartColor = Color.FromArgb(200, 200, 200);
        public static Color MiddleColor = Color.FromArgb(100, 100, 100);
        public static Color EndColor = Color.FromArgb(0, 0, 0);

        protected BOList m_oBOList;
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

        public double Weight
        {
            get
            {
                if (_relation != null)
                    return _relation.Weight;
                else
                    return _weight;
            }
        }

        public GoEdgeHoris(GoNodeHoris FromNode, GoNodeHoris ToNode, BORelation relation)
        {
            _relation = relation;

            // Collects the two end entities, source first.
            m_oBOList = new BOList(FromNode.oVEntity.Entity);
            m_oBOList.Add(ToNode.oVEntity.Entity);

            // A level-1 source leaves from its right port into the target's left port; any other
            // level uses the source's left port and the target's right port.
            if (FromNode.oVEntity.level == 1)
            {
                FromPort = FromNode.RightPort;
                ToPort = ToNode.LeftPort;
            }
            else
            {
                FromPort = FromNode.LeftPort;
                ToPort = ToNode.RightPort;
            }
            ToArrow = true;
            ToArrowFilled = true;
            Brush = Brushes.Black;
            Curviness = 20f;

            this.Selectable = false;

            if (double.IsNaN(Weight))
            {
                Pen pen = new Pen(Color.Silver);
                pen.DashStyle = DashStyle.Custom;
                pen.DashPattern = Dashes;
                Pen = pen;
            }
            else
            {
                Pen = new Pen(ColorFromWeight(Weight));
                GoText t = new GoText();
                t.Alignment = GoObject.MiddleCenter;
                t.Text = _relation.WeightPercent;
                t.Selectable = false;
                t.Editable = false;
                FromLabel = t;

            }
            ToolTipText = MakeTooltipText();

        }

        [Obsolete("Use GoEdgeHoris(GoNodeH, GoNodeH, BORelation) instead")]
        public GoEdgeHoris(GoNodeH a, GoNodeH b, double weight)
        {
            // Without a relation, Weight and the tooltip fall back to the given weight, and no
            // BOList is built.
            _relation = null;

            this.FromPort = a.Port;
            this.ToPort = b.Port;
            this.ToArrow = true;
            this.ToArrowFilled = true;
            this._weight = weight;
            Pen = new Pen(ColorFromWeight(Weight));
            ToolTipText = MakeTooltipText();

        }

        /// <summary>
        /// For a NaN weight returns the untranslated key "m_Unknown"; otherwise returns the weight
        /// variable's name, a colon and the weight percent.
        /// </summary>
        protected string MakeTooltipText()
        {
            if (_relation != null)
            {
                BORelationDef def = (BORelationDef)Relation.Type;
                if (double.IsNaN(_relation.Weight))
                    return ("m_Unknown");
                else
                    return def.WeightVariable.Name + ": " + _relation.WeightPercent;
            }
            else
                return _weight.ToString();
        }

        /// <summary>
        /// Uses the same grey ramp as GoEdgeH, but with this class's own colour stops. A weight of
        /// 0.25 doubles to 0.5, so R = 200 + (int)(0.5 × -100) = 150, giving (150,150,150); exactly
        /// 1 gives green.
        /// </summary>
        protected static Color ColorFromWeight(double weight)
        {
            if (weight == 1)
                return Color.Green;
            else
            {
                Color start;
                Color end;
                if (weight > 0.5)
                {
                    start = MiddleColor;
                    end = EndColor;
                    weight -= 0.5;
                }
                else
                {
                    start = StartColor;
                    end = MiddleColor;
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
    }
}
