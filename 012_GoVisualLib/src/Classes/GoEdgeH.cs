/*
 * Draws a top-to-bottom hierarchy link between two GoNodeH nodes for a BORelation. The pen takes a
 * grey-ramp colour from the weight, or is dashed silver when the weight is NaN. A separate GoText
 * label holds the weight percent or a chosen property value. ShowLabel adds it to the document on
 * first use, Paint re-centres it on the stroke, and it shows while the pointer is over the edge or
 * at all times when AlwaysShowLabel is set. Hovering also adds both end nodes to the view
 * selection, and label strings pass through the optional ITranslator.
 */
using System;
using System.Collections.Generic;
using Northwoods.Go;
using NGenerics.DataStructures.General;
using System.Drawing;
using System.Drawing.Drawing2D;
using Com.Sydevan.GET.Business;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer;

namespace GoVisualLib.Classes
{
    public class GoEdgeH : GoLink, ITranslated
    {
        public FromLayout BelongLayout;
        public BORelation Relation { get { return _relation; } }

        private BORelation _relation;
        private double _weight;
        /// <summary>
        /// Custom dash pattern in multiples of pen width: long dash, gap, short dash, gap.
        /// </summary>
        private static float[] Dashes = new float[] { 25, 8, 3, 8 };

        public static Color StartColor = Color.FromArgb(200, 200, 200);
        public static Color MiddleColor = Color.FromArgb(100, 100, 100);
        public static Color EndColor = Color.FromArgb(0, 0, 0);

        private GoText label;
        private bool showalways;

        private ITranslator translator;
        public ITranslator Translator { get { return translator; } set { translator = value; } }

        /// <summary>
        /// Uses the relation's weight whenever a relation is present and falls back to _weight
        /// otherwise.
        /// </summary>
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

        public bool AlwaysShowLabel { get { return showalways; } set { showalways = value; } }

        /// <summary>
        /// Links a's bottom port to b's top port; the label starts hidden and stays out of the
        /// document until ShowLabel is first called.
        /// </summary>
        public GoEdgeH(GoNodeH a, GoNodeH b, BORelation relation)
        {
            _relation = relation; ;

            FromPort = a.BottomPort;
            ToPort = b.TopPort;
            ToArrow = true;
            ToArrowFilled = true;
            Brush = Brushes.Black;
            Curviness = 20f;
            Selectable = Deletable = Editable = false;

            AvoidsNodes = true;

            label = new GoText();
            label.Font = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold);
            label.Bordered = false;
            label.BackgroundColor = Color.White;
            label.TextColor = ColorFromWeight(Weight);
            label.Text = MakeTooltipText();
            label.TransparentBackground = false;
            label.Visible = false;
            label.Alignment = GoObject.MiddleCenter;

            // A NaN weight marks an unknown weight and is drawn as a dashed silver line instead of
            // a ramp colour.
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
            }

        }

        public GoObject AssociatedLabel { get { return label; } }

        /// <summary>
        /// Returns the relation's WeightPercent, the literal "?? %" for a NaN weight, or _weight as
        /// text when there is no relation.
        /// </summary>
        protected string MakeTooltipText()
        {
            if (_relation != null)
            {
                BORelationDef def = (BORelationDef)Relation.Type;
                if (double.IsNaN(_relation.Weight))
                    return ("?? %");
                else
                {
                    return ( _relation.WeightPercent);
                }
            }
            else
                return _weight.ToString();
        }

        /// <summary>
        /// Does nothing while the edge has no document. The first call positions the label and adds
        /// it, and the label is shown only if the edge itself is visible.
        /// </summary>
        public void ShowLabel(bool show)
        {
            if (Document != null)
            {
                if (!Document.Contains(label))
                {
                    PositionLabel();
                    Document.Add(label);
                }
                label.Visible = show && Visible;
            }
        }

        /// <summary>
        /// Centres the label between the third-last and second-last stroke points. With p1 (0,0),
        /// p2 (100,40) and a 20×10 label, Position is (40,15), so the label's centre falls at
        /// (50,20). With no points the label sits at the link's Location.
        /// </summary>
        private void PositionLabel()
        {
            if (PointsCount == 0)
            {
                label.Position = Location;
                return;
            }

            PointF p1 = GetPoint(PointsCount - 3);
            PointF p2 = GetPoint(PointsCount - 2);

            PointF pos = new PointF((p1.X + p2.X - label.Width) / 2, (p1.Y + p2.Y - label.Height) / 2);
            label.Position = pos;
        }

        /// <summary>
        /// Needs a non-null Relation. A known property shows its formatted, translated value, or
        /// the translated "m_Null" when the value is null. An empty name restores the weight text,
        /// and any other name leaves the current text. The label is shown in every case.
        /// </summary>
        public void ShowLabel(string propertyname, System.Globalization.NumberFormatInfo numberFormat)
        {
            if (Relation.Properties.ContainsKey(propertyname))
            {
                string text = String.Empty;
                if (Relation.Properties[propertyname] == null)
                    text = _T("m_Null");
                else
                {
                    BOPropertyDef def = Relation.Type.Properties[propertyname];
                    text = _T(def.TypeDef.FormatValue(Relation.Properties[propertyname], numberFormat));
                }
                label.Text = text;
            }
            else if (propertyname == String.Empty)
                label.Text = MakeTooltipText();

            ShowLabel(true);

        }

        /// <summary>
        /// Returns at once for an overview view, so hovering there changes nothing. Leaving the
        /// edge hides the label unless AlwaysShowLabel is set and removes the end nodes from the
        /// selection; entering does the reverse.
        /// </summary>
        public override bool OnEnterLeave(GoObject from, GoObject to, GoView view)
        {
            if (view is GoOverview) return true;

            if (from == this)
            {
                if (!showalways)
                    ShowLabel(false);
                view.Selection.Remove(this.FromNode as GoNodeH);
                view.Selection.Remove(this.ToNode as GoNodeH);
            }
            else if (to == this)
            {
                if (!showalways)
                    ShowLabel(true);
                view.Selection.Add(this.FromNode as GoNodeH);
                view.Selection.Add(this.ToNode as GoNodeH);
            }
            return base.OnEnterLeave(from, to, view);
        }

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

        /// <summary>
        /// Repositions the label on every repaint so it follows the stroke when nodes move.
        /// </summary>
        public override void Paint(Graphics g, GoView view)
        {
            PositionLabel();
            base.Paint(g, view);
        }

        /// <summary>
        /// Keeps the label in step with the edge: with AlwaysShowLabel it takes the same
        /// visibility, otherwise it is hidden.
        /// </summary>
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                if (showalways)
                    label.Visible = value;
                else
                    label.Visible = false;
                base.Visible = value;
            }
        }

        /// <summary>
        /// Returns the key unchanged when no translator is set.
        /// </summary>
        private string _T(string s)
        {
            if (translator != null)
                return translator._T(s);
            else
                return s;
        }
    }
}
