/*
 * Draws one business entity of a graph as a diagram node: an icon, a wrapped caption, and a KPI
 * label and bar chart that start hidden below the caption. The constructor stores the network node
 * as UserObject, and the entity-related properties read back through it. Setting the label or KPI
 * property definition checks it against the entity type and raises an event, whose handler
 * recaptions the node or checks for a palette. The KPI methods show one of three displays (a text
 * label, a bar gauge or a coloured icon) and hide or reset the other two. Colours, pens, palette,
 * translator and number format are static, so all nodes share them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Northwoods.Go;
using Com.Sydevan.GET.ClientApp.GoComponents.GoColors;
using Com.BelroNex.Helpers;
using Com.BelroNex;
using System.Drawing;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.GoComponents.IconManagement;

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoElements
{
    public class GoEntityNode : GoIconicNode, IEntityNode, IEditableKPI, IFilterable, ILabelFind, ILevelNode
    {
        #region Constants

        /// <summary>
        /// Child names for the KPI label and bar chart; the KPILabel and KPIBarChart properties
        /// find the children again through these keys.
        /// </summary>
        private const string KPILABEL = "0";
        private const string KPIBAR = "1";

        #endregion

        #region Events

        public event EventHandler LabelPropertyDefChanged;
        public event EventHandler KPIPropertyDefChanged;

        #endregion

        #region Fields

        private BONode<BOEntity> sourceNode;
        private BOPropertyDef labelPropDef;
        private BOPropertyDef kpiPropDef;
        private int level;

        protected static IColorPalette kpiColorPalette = null;
        protected static ITranslator translator = null;

        public static NumberFormatInfo NumberFormat { get; set; }

        /// <summary>
        /// These colours are read only when a node is built, so changing them later affects new
        /// nodes but does not recolour existing ones.
        /// </summary>
        protected static Color navigableTextColor = SystemColors.WindowText;
        protected static Color defaultTextColor = SystemColors.WindowText;
        protected static Color kpiTextColor = SystemColors.InfoText;

        protected static Pen filterHLPen = new Pen(Color.Red, 3f);
        protected static Brush filterHLBrush = new SolidBrush(Color.FromArgb(64, Color.Red));

        #endregion

        #region Constructors

        static GoEntityNode()
        {
            // Formatting of label and KPI values is culture-independent until a caller assigns
            // another NumberFormat.
            NumberFormat = CultureInfo.InvariantCulture.NumberFormat;
        }

        public GoEntityNode(BONode<BOEntity> networkNode)
        {
            // UserObject must be set first, because EntityDef, which the icon lookup below uses,
            // reads the entity through UserObject.
            this.UserObject = networkNode;
            this.LabelPropertyDefChanged += OnLabelPropertyDefChanged;
            this.KPIPropertyDefChanged += OnKPIPropertyDefchanged;

            // A port with no visible style still lets links attach to the node while drawing
            // nothing.
            this.Port = new GoPort() { Style = GoPortStyle.None };

            GoImage mainImage = new GoImage();
            this.Icon = mainImage;
            mainImage.DragsNode = true;
            mainImage.Image = IconFactory.GetColorizedIcon(this.EntityDef, Color.LightSteelBlue);
            mainImage.Selectable = false;

            GoText mainText = new GoText();
            this.Label = mainText;
            mainText.DragsNode = true;
            mainText.Font = SystemFonts.DefaultFont;
            mainText.Alignment = GoObject.Middle;

            // The tooltip starts out as the same display name as the caption.
            mainText.Text = this.ToolTipText = networkNode.Data.DisplayName;
            mainText.TextColor = networkNode.IsNavigable ? NavigableTextColor : DefaultTextColor;
            mainText.Multiline = true;
            mainText.BackgroundColor = SystemColors.Window;
            mainText.BackgroundOpaqueWhenSelected = true;
            mainText.Bordered = false;
            mainText.Wrapping = true;
            mainText.WrappingWidth = 100;
            mainText.StringTrimming = StringTrimming.EllipsisWord;
            mainText.Underline = networkNode.IsNavigable;

            // KPI LABEL
            var kpiLabel = new GoText();
            kpiLabel.TextColor = KPITextColor;
            kpiLabel.Alignment = GoObject.Middle;
            kpiLabel.DragsNode = true;
            kpiLabel.Selectable = false;
            kpiLabel.Bold = true;
            kpiLabel.Visible = false;
            // The KPI label sits 8 units below the caption. The bar chart below sits 11 units
            // below it, so both use the slot under the node.
            kpiLabel.Center = new PointF(mainImage.Center.X, mainText.Bottom + 8);
            this.Add(kpiLabel);
            // Registering under KPILABEL is what makes the KPILabel property work; without it the
            // property returns null.
            this.AddChildName(KPILABEL, kpiLabel);

            // KPI BARCHART
            GoBarChart barChart = new GoBarChart(new SizeF(35f, 6f));
            barChart.Center = new PointF(mainImage.Center.X, mainText.Bottom + 11);
            barChart.Visible = false;
            this.Add(barChart);
            this.AddChildName(KPIBAR, barChart);
        }
        #endregion

        #region Properties
        public GoObject GoObject { get { return this; } }

        private GoText KPILabel { get { return this[KPILABEL] as GoText; } }

        private GoBarChart KPIBarChart { get { return this[KPIBAR] as GoBarChart; } }

        public BONode<BOEntity> NetworkNode
        {
            get { return this.UserObject as BONode<BOEntity>; }
        }

        public int? ID
        {
            // Null when the UserObject is not a BONode<BOEntity>, instead of throwing.
            get { return NetworkNode == null ? null : (int?)NetworkNode.ID; }
        }

        public BOEntity Entity
        {
            get
            {
                INetNode node = this.NetworkNode;
                return node == null ? null : node.Data as BOEntity;
            }
        }

        public BOEntityDef EntityDef
        {
            get
            {
                return Entity == null ? null : Entity.Type;
            }
        }

        public BOPropertyDef LabelPropertyDef
        {
            get { return labelPropDef; }
            set
            {
                // When the node has no entity type, the definition is cleared and no change event
                // is raised.
                BOEntityDef entType = this.EntityDef;
                if (entType == null)
                {
                    labelPropDef = null;
                    return;
                }
                // A definition from another entity type is rejected, so the change handler can
                // rely on it naming a property of this entity.
                if (!entType.Properties.ContainsValue(value))
                    throw new ArgumentException("Property doesn't belong to the current entity type");
                labelPropDef = value;
                RaiseLabelPropertyDefChanged();
            }
        }

        public BOPropertyDef KPIPropertyDef
        {
            get { return kpiPropDef; }
            set
            {
                BOEntityDef entType = this.EntityDef;
                if (entType == null)
                {
                    kpiPropDef = null;
                    return;
                }
                // Same check as LabelPropertyDef. A valid definition raises KPIPropertyDefChanged,
                // which requires a palette.
                if (!entType.Properties.ContainsValue(value))
                    throw new ArgumentException("Property doesn't belong to the current entity type");
                kpiPropDef = value;
                RaiseKPIPropertyDefChanged();
            }
        }

        public GoPort MainPort
        {
            get { return this.Port; }
        }

        public IEnumerable<BORelation> Relations
        {
            get
            {
                // Evaluated lazily; each enumeration walks the current links again.
                foreach (IRelationEdge link in this.RelationEdges)
                    yield return link.Relation;
            }
        }

        public IEnumerable<IRelationEdge> RelationEdges
        {
            get
            {
                // Links that are not relation edges are skipped.
                foreach (IGoLink link in this.Links)
                    if (link is IRelationEdge)
                        yield return link as IRelationEdge;
            }
        }

        #endregion

        #region Methods

        #region Event methods

        protected void RaiseLabelPropertyDefChanged()
        {
            if(this.LabelPropertyDefChanged!=null)
                this.LabelPropertyDefChanged(this,new EventArgs());
        }

        protected void RaiseKPIPropertyDefChanged()
        {
            if (this.KPIPropertyDefChanged != null)
                this.KPIPropertyDefChanged(this, new EventArgs());
        }

        protected virtual void OnLabelPropertyDefChanged(object sender, EventArgs e)
        {
            // Runs after a successful LabelPropertyDef set. A property not yet loaded on the
            // entity shows the translated "m_NotLoaded" text, and a loaded null shows "m_Null".
            if (!Entity.Properties.ContainsKey(LabelPropertyDef.Name))
            {
                Text = _T("m_NotLoaded");
                return;
            }
            object value = Entity[LabelPropertyDef.Name];
            if (value == null)
            {
                Text = _T("m_Null");
                return;
            }
            // The formatted value is passed through _T as well, so it is translated when a
            // translator is set.
            Text = _T(labelPropDef.TypeDef.FormatValue(value, NumberFormat));
        }

        protected virtual void OnKPIPropertyDefchanged(object sender,EventArgs e)
        {
            // This handler only checks a precondition: once a KPI property is chosen, a static
            // palette must already be set, or an exception is thrown.
            if (KPIPropertyDef == null)
                return;
            if (KPIColorPalette == null)
                throw new Exception("No palette defined!");
        }

        #endregion

        #region Static access members
        protected static Pen FilterHighlightPen
        {
            get { return filterHLPen; }
        }

        protected static Brush FilterHighlightBrush
        {
            get { return filterHLBrush; }
        }

        public static Color NavigableTextColor
        {
            get { return GoEntityNode.navigableTextColor; }
            set { GoEntityNode.navigableTextColor = value; }
        }

        public static Color DefaultTextColor
        {
            get { return GoEntityNode.defaultTextColor; }
            set { GoEntityNode.defaultTextColor = value; }
        }

        public static Color KPITextColor
        {
            get { return GoEntityNode.kpiTextColor; }
            set { GoEntityNode.kpiTextColor = value; }
        }

        public static Color FilterHighlightColor
        {
            get { return filterHLPen.Color; }
            // Replaces both the pen and the 64-alpha fill, so highlights added later use the new
            // colour.
            set { filterHLPen = new Pen(value); filterHLBrush = new SolidBrush(Color.FromArgb(64, value)); }
        }

        public static IColorPalette KPIColorPalette
        {
            get { return kpiColorPalette; }
            set { kpiColorPalette = value; }
        }

        public static ITranslator Translator
        {
            get { return translator; }
            set { translator = value; }
        }

        /// <summary>
        /// Translation method
        /// </summary>
        /// <param name="s">text to translate</param>
        /// <returns>translated text</returns>
        public static string _T(string s)
        {
            // With no translator set, the key itself is returned unchanged.
            if (Translator == null)
                return s;
            return Translator._T(s);
        }

        public static Image GetDefaultIcon(IEntityNode node)
        {
            // Looks up a resource named after the lower-cased entity type name. The result is cast
            // to Image.
            return (Image)Icons.ResourceManager.GetObject(node.EntityDef.Name.ToLower());
        }
        #endregion
        #endregion

        #region IEntityNode implementation

        /// <summary>
        /// Reads and writes the level on the underlying network node.
        /// </summary>
        public int Level { get { return NetworkNode.Level; } set { NetworkNode.Level = value; } }

        public bool IsInAggregated
        {
            get { return this.Parent is GoAggregated; }
        }

        public GoAggregated Aggregated
        {
            get { return this.Parent as GoAggregated; }
        }

        #endregion

        #region Level Node
        public void FilterHighlight(bool highlight)
        {
            if (highlight)
            {
                // Adding the highlight twice is a no-op, because an existing "spot" child is kept.
                if(!this.ChildNames.ContainsKey("spot"))
                {
                    GoEllipse ellipse = new GoEllipse();
                    // Scaling both sides by √2 makes the ellipse pass through the corners of the
                    // node's box. For example, a 40×60 node gets a 56.6×84.9 ellipse around it.
                    ellipse.Size = new SizeF(this.Size.Width * 1.4142f, this.Size.Height * 1.4142f);
                    ellipse.Pen = FilterHighlightPen;
                    ellipse.Brush = FilterHighlightBrush;
                    ellipse.Center = this.Center;
                    ellipse.Selectable = false;
                    ellipse.DragsNode = true;
                    // Inserting at index 0 draws the ellipse behind the icon and text.
                    this.Insert(0, ellipse);
                    this.AddChildName("spot", ellipse);
                }
            }
            else
            {
                if(this.ChildNames.ContainsKey("spot"))
                {
                    this.Remove(this["spot"]);
                }
            }
        }
        #endregion

        #region IFilterable implementation

        public BO EntityOrRelation { get { return Entity; } }

        /// <summary>
        /// A one-item sequence holding this node's entity.
        /// </summary>
        public IEnumerable<BO> EntitiesOrRelations { get { yield return Entity; } }

        #endregion

        #region IEditableKPI implementation

        public object GetKPIValue(BOPropertyDef pdef)
        {
            // A property definition the entity does not contain gives DBNull.Value rather than
            // null. This keeps it apart from a stored null.
            if (!EntityOrRelation.ContainsValue(pdef))
                return DBNull.Value;
            return EntityOrRelation[pdef.Name];
        }

        public object[] GetKPIValues(BOPropertyDef pdef)
        {
            // Wraps the single value in a one-element array.
            return new object[] { ((IEditableKPI)this).GetKPIValue(pdef) };
        }

        public void UpdateKPILabel(BOPropertyDef pdef, ITranslator translator, NumberFormatInfo numberFormat)
        {
            if (!EntityOrRelation.ContainsValue(pdef))
            {
                // A missing property shows the text translated by the static _T. Present values
                // use the translator passed in.
                KPILabel.Text = _T("m_Null");
                KPILabel.Visible = true;
            }
            else
            {
                object value = EntityOrRelation[pdef.Name];
                string s = translator._T(pdef.TypeDef.FormatValue(value, numberFormat));
                KPILabel.Text = s;
                KPILabel.Visible = true;
            }
            ((IEditableKPI)this).ResetKPIIcon();
            ((IEditableKPI)this).HideKPIChart();
        }

        public void HideKPILabel()
        {
            KPILabel.Visible = false;
        }

        public void UpdateKPIChart(BOPropertyDef pdef, IColorManager manager)
        {
            // Without a manager, a non-normalizable type gets a full grey bar, even if a value is
            // present.
            if (manager == null)
            {
                if (pdef.TypeDef.IsNormalizable)
                {
                    // The normalized value becomes the bar fill; the chart expects a number from 0
                    // to 1 here.
                    KPIBarChart.Value = Convert.ToSingle(pdef.TypeDef.NormalizeValue(Entity[pdef.Name]));
                    KPIBarChart.JaugeBrush = Brushes.SteelBlue;
                }
                else
                {
                    KPIBarChart.Value = 1f;
                    KPIBarChart.JaugeBrush = Brushes.LightGray;
                }
            }
            else
            {
                // The manager colours the value, and a missing value gets its null colour.
                if (Entity[pdef.Name] != null)
                {
                    KPIBarChart.Value =
                        Convert.ToSingle(
                            pdef.TypeDef.NormalizeValue(
                                Entity[pdef.Name])
                        );
                    KPIBarChart.JaugeBrush = new SolidBrush(manager[Entity[pdef.Name]]);
                }
                else
                {
                    KPIBarChart.Value = 1f;
                    KPIBarChart.JaugeBrush = new SolidBrush(manager.NullColor);
                }
            }
            // Showing the chart hides the label and restores the plain icon, which keeps the three
            // KPI displays mutually exclusive.
            KPIBarChart.Visible = true;
            ((IEditableKPI)this).HideKPILabel();
            ((IEditableKPI)this).ResetKPIIcon();
        }

        public void HideKPIChart()
        {
            KPIBarChart.Visible = false;
        }

        public void UpdateKPIIcon(BOPropertyDef pdef, IColorManager manager)
        {
            Image icon;
            // A property that is absent or null both get the manager's null-value icon.
            if (Entity.ContainsValue(pdef) && Entity[pdef.Name] != null)
                icon = manager.GetIcon(Entity[pdef.Name]);
            else
                icon = manager.NullValueIcon;
            this.Image.Image = icon;
            ((IEditableKPI)this).HideKPIChart();
            ((IEditableKPI)this).HideKPILabel();
        }

        public void ResetKPIIcon()
        {
            // Restores the default icon, tinted the same as in the constructor.
            Image.Image = IconFactory.GetColorizedIcon(this.EntityDef, Color.LightSteelBlue);
        }

        #endregion

        #region ILabelFind implementation

        /// <summary>
        /// defines search behavior
        /// </summary>
        public bool ContentNameMatches(string text, bool ignoreCase)
        {
            if (text == null)
                return false;

            if (!Entity.IsDisplayable)
                return false;
            // The name is trimmed before the match.
            string eName = Entity.DisplayName.Trim();
            // Substring match on the trimmed name. For example, "ode" matches "Node A ". An empty
            // search text matches every displayable entity, because IndexOf returns 0 for it.
            return eName.IndexOf(text, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) != -1;
        }

        #endregion

        #region ToString override

        public override string ToString()
        {
            // Delegates to the entity, so a node with no entity throws here.
            return this.Entity.ToString();
        }

        #endregion
    }
}
