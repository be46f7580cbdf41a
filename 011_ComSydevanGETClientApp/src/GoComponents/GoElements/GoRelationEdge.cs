/*
 * Draws one BOEdge<BORelation> as a Northwoods labeled link: a main relation plus optional
 * sub-relations in SubData. The constructor stores the edge as UserObject and picks a solid or
 * dashed pen from the edge weight. It then builds three candidate middle labels: a weight text, a
 * KPI text and a pie chart. UpdateDisplayInformation puts the one chosen by dispinfo on the link.
 * The KPI methods fill a candidate and then switch DisplayInformation. Filtering, label search and
 * spring layout read the main relation and its sub-relations. The pens and the arrow brush are
 * static, so all edges share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Northwoods.Go;
using Northwoods.Go.Layout;
using System.Drawing;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.ClientApp.GoComponents.GoColors;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.Globalization;
using System.Drawing.Drawing2D;

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoElements
{
    public class GoRelationEdge : GoLabeledLink, IRelationEdge, IEditableKPI, IFilterable, ILabelFind, Com.Sydevan.GET.BusinessLayer.GraphStructure.ISpringEdge
    {
        #region Special translator
        static ITranslator translator = null;
        private static string _T(string s)
        {
            if (Translator == null)
            {
                return s;
            }
            else
            {
                return Translator._T(s);
            }
        }
        public static ITranslator Translator
        {
            get { return GoRelationEdge.translator; }
            set { GoRelationEdge.translator = value; }
        }
        #endregion

        #region default attributes (static)

        // Pens and pen colors
        //
        private static Pen pen = SystemPens.WindowText;		// default Pen
        private static SolidBrush brush = new SolidBrush(SystemColors.Control);
        private static Pen missingValuePen = null;
        private static Pen hlPen = SystemPens.MenuHighlight;

        /// <summary>
        /// missingValuePen starts as null; calling this setter creates it with its dash pattern
        /// before any edge is built. DefaultLinkColor likewise replaces the SystemPens.WindowText
        /// pen with a new black pen.
        /// </summary>
        static GoRelationEdge()
        {
            DefaultMissingValueLinkColor = Color.LightGray;
            DefaultLinkColor = Color.Black;
        }

        private static Pen DefaultLinkPen { get { return pen; } }
        private static Pen DefaultMissingValueLinkPen { get { return missingValuePen; } }
        private static Brush DefaultLinkArrowBrush { get { return brush; } }
        private static Pen DefaultHighlightPen { get { return hlPen; } }

        /// <summary>
        /// The setter makes a new Pen rather than changing the old one. Edges that already took the
        /// old pen keep it until their Pen is assigned again, for example by ResetColor.
        /// </summary>
        public static Color DefaultLinkColor
        {
            get { return pen.Color; }
            set { pen = new Pen(value); }
        }
        public static Color DefaultLinkHighlightColor
        {
            get { return hlPen.Color; }
            set { hlPen = new Pen(value); }
        }
        public static Color DefaultMissingValueLinkColor
        {
            get { return missingValuePen.Color; }
            set
            {
                // The dash values are in units of pen width, so at width 1 the pattern is a
                // 30-long dash, an 8 gap, a 5 dash and an 8 gap, repeated.
                missingValuePen = new Pen(value);
                missingValuePen.DashStyle = DashStyle.Custom;
                missingValuePen.DashPattern = new float[] { 30, 8, 5, 8 };

            }
        }
        /// <summary>
        /// Unlike the pen setters, this changes the color of the one shared brush in place, so
        /// every edge holding DefaultLinkArrowBrush changes at once.
        /// </summary>
        public static Color DefaultLinkArrowBrushColor
        {
            get { return brush.Color; }
            set { brush.Color = value; }
        }
        #endregion

        #region Information display
        GoText stdLabel;// Label on the middle segment of a link
        GoText kpiLabel;// Just used if KPI has to be displayed
        GoPieChart pie;
        GoPieChart2 pie2;
        /// <summary>
        /// DefaultWeight means a new edge shows stdLabel until a KPI method switches the display.
        /// </summary>
        RelationInformation dispinfo = RelationInformation.DefaultWeight;

        /// <summary>
        /// The weight is multiplied by 100 before formatting with the current culture, so a weight
        /// of 0.4567 becomes "45.67 %".
        /// </summary>
        private string StringFormat = "{0:0.00} %";
        public string stringFormat
        {
            get { return StringFormat; }
        }
        #endregion

        /// <summary>
        /// The edge becomes UserObject first because NetworkEdge, Relation and RelationDef, used
        /// further down, all read it back from there.
        /// </summary>
        public GoRelationEdge(BOEdge<BORelation> edge)
            : base()
        {
            // setup user object first, so that it gets into the linked nodes
            this.UserObject = edge;
            // initialize other properties
            this.AdjustingStyle = GoLinkAdjustingStyle.Calculate;
            this.AvoidsNodes = true;
            this.Style = GoStrokeStyle.Line;
            this.HighlightPen = DefaultHighlightPen;
            this.Curviness = 20;

            #region Standard label
            stdLabel = new GoText();
            stdLabel.Font = SystemFonts.DefaultFont;
            stdLabel.FontSize = 8;
            stdLabel.TextColor = SystemColors.WindowText;
            stdLabel.BackgroundColor = Color.White;
            stdLabel.BackgroundOpaqueWhenSelected = true;
            stdLabel.DragsNode = true;
            stdLabel.Alignment = GoObject.Middle;
            #endregion
            #region KPI label
            kpiLabel = new GoText();
            kpiLabel.Alignment = GoObject.Middle;
            kpiLabel.Font = SystemFonts.DefaultFont;
            kpiLabel.FontSize = 8;
            kpiLabel.Bold = true;
            kpiLabel.TextColor = System.Drawing.Color.SteelBlue;
            kpiLabel.DragsNode = true;
            kpiLabel.Selectable = false;
            #endregion
            #region Pie chart
            pie = new GoPieChart(7);
            pie.Value = edge.Weight;
            pie.JaugeBrush = Brushes.SteelBlue;
            #endregion
            #region Default (relation weight)
            // When the relation type has no weight variable, no weight is shown and the plain pen
            // is used whatever the weight is.
            if (RelationDef.WeightVariable != null)
            {
                // A NaN weight marks a missing value: the link gets the dashed light-gray pen and
                // an empty label and tooltip.
                if (float.IsNaN(edge.Weight))
                {
                    Pen = DefaultMissingValueLinkPen;
                    LabelText = ToolTipText = string.Empty;
                }
                else
                {
                    Pen = DefaultLinkPen;
                    ToolTipText = LabelText = string.Format(stringFormat, edge.Weight * 100);
                }
            }
            else
            {
                Pen = DefaultLinkPen;
                LabelText = ToolTipText = string.Empty;
            }
            #endregion
            #region Arrows
            Brush = DefaultLinkArrowBrush;
            // Only directed edges get an arrowhead at the destination end.
            ToArrow = NetworkEdge.IsDirected;
            ToArrowFilled = true;
            #endregion
            // With dispinfo still DefaultWeight, this installs stdLabel as the centered middle
            // label.
            UpdateDisplayInformation();
        }


        /// <summary>
        /// The result is true if the filter matches the main relation or any sub-relation. The |=
        /// operator evaluates every sub-relation, even after a match has been found.
        /// </summary>
        public bool Matches(BOFilter filter)
        {
            bool result = filter.Match(this.Relation);
            if (this.NetworkEdge.HasSubData)
            {
                foreach (BORelation rel in this.NetworkEdge.SubData)
                {
                    result |= filter.Match(rel);
                }
            }
            return result;
        }


        #region Display information
        /// <summary>
        /// The relation display information
        /// </summary>
        public RelationInformation DisplayInformation
        {
            get { return dispinfo; }
            // Assigning this property immediately swaps the middle label and invalidates the
            // views.
            set { dispinfo = value; UpdateDisplayInformation(); }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets the Go object (allows disinction between topologically different nodes inheriting from this class)
        /// </summary>
        public GoObject GoObject { get { return this; } }
        public GoText Label
        {
            get { return stdLabel; }
        }
        public GoText KPILabel
        {
            get { return kpiLabel; }
        }
        public GoPieChart Pie
        {
            get { return pie; }
        }
        public String LabelText
        {
            get { return Label.Text; }
            set { Label.Text = value; }
        }
        public BOEdge<BORelation> NetworkEdge
        {
            // The result is null if UserObject holds anything other than a BOEdge<BORelation>.
            get { return UserObject as BOEdge<BORelation>; }
        }
        #endregion

        #region private stuff
        /// <summary>
        /// Each KPI display mode maps to one prebuilt GoObject. pie2 stays null until UpdateKPIIcon
        /// builds it for an edge with sub-data, so choosing KPIMultiPieChart before that sets
        /// MidLabel to null. Enum values not listed leave MidLabel unchanged.
        /// </summary>
        private void UpdateDisplayInformation()
        {
            switch (dispinfo)
            {
                case RelationInformation.DefaultWeight:
                    MidLabel = stdLabel;
                    break;
                case RelationInformation.KPI:
                    MidLabel = kpiLabel;
                    break;
                case RelationInformation.KPINormalizedPieChart:
                    MidLabel = pie;
                    break;
                case RelationInformation.KPIMultiPieChart:
                    MidLabel = pie2;
                    break;
                case RelationInformation.None:
                    MidLabel = null;
                    break;
            }
            MidLabelCentered = true;
            InvalidateViews();
        }
        #endregion

        #region IRelationEdge Members

        public BORelation Relation
        {
            get { return NetworkEdge == null ? null : NetworkEdge.Data; }
        }
        /// <summary>
        /// This is a lazy iterator, so NetworkEdge is only read when the caller enumerates. It
        /// yields nothing when the edge has no sub-data.
        /// </summary>
        public System.Collections.Generic.IEnumerable<BORelation> SubRelations
        {
            get
            {
                if (this.NetworkEdge.HasSubData)
                {
                    foreach (BORelation rel in this.NetworkEdge.SubData)
                    {
                        yield return rel;
                    }
                }
            }
        }
        public BORelationDef RelationDef
        {
            get
            {
                if (Relation == null)
                {
                    return null;
                }
                else
                {
                    return Relation.Type as BORelationDef;
                }
            }
        }
        public int? ID
        {
            get { return Relation == null ? (int?)null : Relation.ID; }
        }
        public BOEntity EntityTo
        {
            get
            {
                // This is null when the destination node is not an IEntityNode.
                IEntityNode en = this.ToNode as IEntityNode;
                return en == null ? null : en.Entity;
            }
        }
        public BOEntity EntityFrom
        {
            get
            {
                IEntityNode en = this.FromNode as IEntityNode;
                return en == null ? null : en.Entity;
            }
        }
        public IEntityNode EntityNodeFrom
        {
            get
            {
                return this.FromNode as IEntityNode;
            }
        }
        public IEntityNode EntityNodeTo
        {
            get
            {
                return this.ToNode as IEntityNode;
            }
        }
        #endregion

        #region ISpringEdge Members

        /// <summary>
        /// Heavier edges get shorter springs. Weight 0 gives 50, weight 0.5 gives 35 and weight 1
        /// gives 20. A missing (NaN) weight gives 100, which places unweighted pairs further apart.
        /// </summary>
        public float SpringLength
        {
            get
            {
                if (float.IsNaN(NetworkEdge.Weight))
                {
                    return 100;
                }
                else
                {
                    return 50.0f - 30.0f * NetworkEdge.Weight;
                }
            }
        }
        /// <summary>
        /// The pull grows with the weight, from 0.05 at weight 0 to 0.10 at weight 1. A missing
        /// weight gets 0.15.
        /// </summary>
        public float SpringStrength
        {
            get
            {
                if (float.IsNaN(NetworkEdge.Weight))
                {
                    return 0.15f;
                }
                else
                {
                    return 0.05f + 0.05f * NetworkEdge.Weight;
                }
            }
        }
        #endregion

        #region Highlight
        public override bool OnEnterLeave(GoObject from, GoObject to, GoView view)
        {
            // The edge stays highlighted only while the pointer's new target is this link itself.
            // Moving onto a label or another object clears the highlight.
            Highlight = (to == this);
            return base.OnEnterLeave(from, to, view);
        }
        #endregion

        #region Aggregates stuff (not used)
        /// <summary>
        /// These members use new, not override, so code that reaches them through a base-class
        /// reference still gets the base implementations.
        /// </summary>
        public new bool IsInAggregated { get { return false; } }
        public new GoAggregated Aggregated { get { return null; } }
        #endregion

        #region IFilterable Members

        /// <summary>
        /// Turning the highlight off goes through ResetColor, so any color set earlier by
        /// UpdateColor is lost.
        /// </summary>
        public void FilterHighlight(bool highlight)
        {
            if (highlight)
            {
                Pen = DefaultHighlightPen;
            }
            else
            {
                ResetColor();
            }
        }

        [Obsolete("Use EntitiesOrRelations property instead")]
        public BO EntityOrRelation
        {
            get { return Relation; }
        }
        /// <summary>
        /// The main relation comes first, followed by each sub-relation in SubData order.
        /// </summary>
        public IEnumerable<BO> EntitiesOrRelations
        {
            get
            {
                yield return Relation;
                foreach (BORelation rel in NetworkEdge.SubData)
                {
                    yield return rel;
                }
            }
        }
        #endregion

        #region IKPI Members

        /// <summary>
        /// This returns DBNull.Value, not null, when the main relation holds no value for the
        /// property; otherwise it reads the value by property name.
        /// </summary>
        public object GetKPIValue(BOPropertyDef pdef)
        {
            if (!Relation.ContainsValue(pdef))
            {
                return DBNull.Value;
            }
            else
            {
                return Relation[pdef.Name];
            }
        }
        /// <summary>
        /// Index 0 is the main relation and then one entry follows per sub-relation, in order, with
        /// DBNull.Value where a value is absent. With two sub-relations the array has three
        /// entries.
        /// </summary>
        public object[] GetKPIValues(BOPropertyDef pdef)
        {
            List<object> result = new List<object>();
            result.Add(GetKPIValue(pdef));
            foreach (BORelation rel in NetworkEdge.SubData)
            {
                if (!rel.ContainsValue(pdef))
                {
                    result.Add(DBNull.Value);
                }
                else
                {
                    result.Add(rel[pdef]);
                }
            }
            return result.ToArray();
        }
        public void UpdateKPILabel(BOPropertyDef pdef, ITranslator translator, System.Globalization.NumberFormatInfo numberFormat)
        {
            // The raw value is formatted by the property's type definition with the given number
            // format, and the resulting string is then translated.
            string value = translator._T(pdef.TypeDef.FormatValue(EntityOrRelation[pdef.Name], numberFormat));
            KPILabel.Text = value;
            DisplayInformation = RelationInformation.KPI;
            UpdateDisplayInformation();
        }
        public void HideKPILabel()
        {
            DisplayInformation = RelationInformation.None;
            UpdateDisplayInformation();
        }
        /// <summary>
        /// The property must be normalizable or ArgumentException is thrown. Without a color
        /// manager, a value fills the pie to its normalized level in steel blue, and a null value
        /// fills it fully in light gray. With a manager, a null value gives a NaN level in the
        /// manager's null color, and any other value is colored by the manager.
        /// </summary>
        public void UpdateKPIChart(BOPropertyDef pdef, IColorManager mgr)
        {
            if (!pdef.TypeDef.IsNormalizable)
            {
                throw new ArgumentException("Property is not normalizable", "pdef");
            }
            object value = Relation[pdef];
            if (mgr == null)
            {
                if (pdef.TypeDef.IsNormalizable && value != null)
                {
                    Pie.Value = Convert.ToSingle(pdef.TypeDef.NormalizeValue(value));
                    Pie.JaugeBrush = Brushes.SteelBlue;
                }
                else
                {
                    Pie.Value = 1;
                    Pie.JaugeBrush = Brushes.LightGray;
                }
            }
            else
            {
                if (value == null)
                {
                    Pie.Value = float.NaN;
                    Pie.JaugeBrush = new SolidBrush(mgr.NullColor);
                }
                else
                {
                    Pie.Value = Convert.ToSingle(pdef.TypeDef.NormalizeValue(value));
                    Pie.JaugeBrush = new SolidBrush(mgr[value]);
                }
            }
            DisplayInformation = RelationInformation.KPINormalizedPieChart;
            UpdateDisplayInformation();
        }
        public void HideKPIChart()
        {
            DisplayInformation = RelationInformation.None;
            UpdateDisplayInformation();
        }
        /// <summary>
        /// This color lasts until ResetColor or FilterHighlight(false) puts a default pen back.
        /// </summary>
        public void UpdateColor(Color color)
        {
            Pen = new Pen(color);
        }
        /// <summary>
        /// This chooses between the dashed and solid default pens from the NaN weight, the same
        /// test the constructor uses.
        /// </summary>
        public void ResetColor()
        {
            if (float.IsNaN(NetworkEdge.Weight))
            {
                Pen = DefaultMissingValueLinkPen;
            }
            else
            {
                Pen = DefaultLinkPen;
            }

        }

        /// <summary>
        /// A single relation gets a full pie in the color the manager gives its value. With
        /// sub-data, a multi-slice chart is built instead.
        /// </summary>
        public void UpdateKPIIcon(BOPropertyDef pdef, IColorManager mgr)
        {
            if (!NetworkEdge.HasSubData)
            {
                Color color;
                var value = Relation[pdef];
                if (value == null)
                {
                    color = mgr.NullColor;
                }
                else
                {
                    color = mgr[value];
                }
                pie.Value = 1;
                pie.JaugeBrush = new SolidBrush(color);
                DisplayInformation = RelationInformation.KPINormalizedPieChart;
            }
            else
            {
                // The first color belongs to the main relation. One more color is added per
                // sub-relation that has a non-null value, and sub-relations without one get no
                // slice.
                List<Color> colors = new List<Color>();
                colors.Add(mgr[Relation[pdef]]);
                foreach (BORelation rel in NetworkEdge.SubData)
                {
                    if (rel.HasPropertyValue(pdef))
                    {
                        if (rel[pdef] != null)
                        {
                            colors.Add(mgr[rel[pdef]]);
                        }
                    }
                }
                List<float> values = new List<float>(colors.Count);
                for (int i = 0; i < colors.Count; i++)
                {
                    values.Add(1);
                }
                // Every sub slice has weight 1 and the main slice gets their count, so it always
                // covers half the pie. For example, a main relation plus three colored
                // sub-relations gives values [3,1,1,1]. If no sub-relation has a value, values is
                // [0].
                values[0] = values.Count - 1;
                pie2 = new GoPieChart2(7, 1, values.ToArray(), colors.ToArray());
                DisplayInformation = RelationInformation.KPIMultiPieChart;
            }
            UpdateDisplayInformation();
        }
        public void ResetKPIIcon()
        {
            DisplayInformation = RelationInformation.None;
            UpdateDisplayInformation();
        }
        #endregion
        #region ILabelFind members
        /// <summary>
        /// A null search text matches nothing. Otherwise this is a substring search using the
        /// invariant culture. It checks the source and destination entity names of the main
        /// relation and then of every sub-relation.
        /// </summary>
        public bool ContentNameMatches(string text, bool ignoreCase)
        {
            if (text == null)
            {
                return false;
            }
            // Both names are trimmed before the match.
            string name = Relation.SourceEntity.DisplayName.Trim();
            bool result = name.IndexOf(text, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) != -1;
            name = Relation.DestEntity.DisplayName.Trim();
            result |= name.IndexOf(text, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) != -1;
            if (this.NetworkEdge.HasSubData)
            {
                foreach (BORelation item in this.NetworkEdge.SubData)
                {
                    name = item.SourceEntity.DisplayName.Trim();
                    result |= name.IndexOf(text, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) != -1;
                    name = item.DestEntity.DisplayName.Trim();
                    result |= name.IndexOf(text, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) != -1;
                }
            }
            return result;
        }
        #endregion

        #region IToggleable Members

        public void HideObjectAndSurroundings()
        {
            // Only this link's own Visible flag changes; its end nodes are left as they are.
            this.Visible = false;
        }

        public void ShowObjectAndSurroundings()
        {
            this.Visible = true;
        }

        #endregion
    }
}
