/*
 * Describes one grid column and turns business objects into the values shown in its cells. A
 * column either reads a property through its PropertyDef (marker NONE) or shows fixed content
 * chosen by its marker: the ID, a display name, a type icon, or values from caller-supplied tag
 * delegates. For relations, the SourceEntity and DestEntity roles redirect reads to that end
 * entity before the value is taken. ValueFor returns display-ready values (rounded, translated or
 * truncated), while GetValue returns raw values. The two static Paint methods draw alert LEDs and
 * case-status icons in DataGridView cells, and all text lookups go through _T, which falls back to
 * the untranslated key.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.BelroNex;
using Com.BelroNex.Helpers;
using Com.Sydevan.GET.AdminLayer;
using System.Windows.Forms;
using System.Drawing;
using Com.Sydevan.GET.Exceptions;
using System.Drawing.Drawing2D;

using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.CaseManagement;


namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// A column descriptor for grid views
    /// </summary>
    public sealed class BOColumn : BOColumnTag, IEquatable<BOColumn>
    {
        private readonly BOColumnMarker marker; // NONE indicate no marker, property column using PropertyDef, otherwise it's a static column
        
        // Properties only
        private readonly int decimals; // number of decimals (if necessary)
        /// <summary>
        /// Starts true; the property and marker constructors overwrite it with their argument.
        /// </summary>
        private bool sortable = true;
        private bool queryable;
        private bool expandable; // format in html <a href ...></a> (see BOPopup)
        /// <summary>
        /// No constructor sets this, so every column starts visible until DefaultVisible is
        /// assigned.
        /// </summary>
        private bool defaultVisible = true;

        // Used for query tags only
        private readonly QueryTagNameDelegate extractName; // helps to obtain name about a tag
        private readonly QueryTagValueDelegate extractValue; // helps to obtain value about a tag
        private readonly QueryTagTooltipDelegate extractTooltip;  // helps to obtain alert tooltip about a tag

        /// <summary>
        /// No constructor assigns this; it stays null until PaintCellDelegate is set.
        /// </summary>
        private PaintCellTemplateDelegate paintCell; // helps to paint the cells on demand

        /// <summary>
        /// Holds ColumnType flags; the tag-based constructor ORs in Geo when the tag has a
        /// LinkedTag.
        /// </summary>
        private ColumnType type;
        /// <summary>
        /// Every constructor creates this list empty. IsRelatedColumn uses List.Contains, which
        /// goes through Equals(BOColumn), so a different instance with the same marker, decimals,
        /// property, flags and access counts as related.
        /// </summary>
        private readonly List<BOColumn> related; // related columns, in case of display of SourceEntity or DestEntity
        
        private BOColumn parentColumn; // may be null if none
        private string imglibname;

        /// <summary>
        /// Creates a BOColumn that corresponds to a property def and role (rload table access is queryable)
        /// </summary>
        /// <param name="role"></param>
        /// <param name="propdef"></param>
        /// <param name="access"></param>
        /// <param name="direction"></param>
        public BOColumn(BORole role, BOPropertyDef propdef, Access access, SortDirection direction, 
                        int decimals, bool sortable, bool queryable, bool expandable, ColumnType coltype = ColumnType.Default, string imglibname = null)
            : base(role, propdef, null, access, direction, Color.Transparent, false, false)
        {
            // A property column: its values come from propdef, and it has no tag delegates.
            this.marker = BOColumnMarker.NONE;
            this.decimals = decimals;
            this.sortable = sortable;
            this.queryable = queryable;
            this.expandable = expandable;

            // imglibname may stay null; the column only stores it and exposes it through
            // ImageLibName.
            this.type = coltype;
            this.imglibname = imglibname;

            this.related = new List<BOColumn>();
        }

        /// <summary>
        /// Copies role, property, linked tag, access, order and group color from an existing tag;
        /// the image library name is left null.
        /// </summary>
        public BOColumn(BOColumnTag tag, int decimals, bool sortable, bool queryable, bool expandable, ColumnType coltype = ColumnType.Default)
            : base(tag.Role, tag.PropertyDef, tag.LinkedTag, tag.Access, tag.Order, tag.GroupColor, false, false)
        {
            this.marker = BOColumnMarker.NONE;
            this.decimals = decimals;
            this.sortable = sortable;
            this.queryable = queryable;
            this.expandable = expandable;

            this.type = coltype;
            // A linked tag adds the Geo flag to whatever coltype was given and keeps the other
            // flags that were passed in.
            if (tag.LinkedTag != null)
                this.type |= ColumnType.Geo;

            this.related = new List<BOColumn>();
        }

        /// <summary>
        /// Shortcut for a sortable, non-queryable, non-expandable property column with no image
        /// library.
        /// </summary>
        public BOColumn(BORole role, BOPropertyDef propdef, Access access, SortDirection direction, int decimals, ColumnType coltype)
            : this(role, propdef, access, direction, decimals, true, false, false, coltype)
        {
        }


        /// <summary>
        /// Creates a special BOColumn that extracts the display name of a tag object.
        /// </summary>
        /// <param name="role">role this tag is linked to</param>
        public BOColumn(BORole role, QueryTagNameDelegate queryName, QueryTagValueDelegate queryValue, QueryTagTooltipDelegate queryTooltip)
            : base(role)
        {
            // Cell value, name and tooltip come from the three delegates. Any of them may be null,
            // and the Get methods then fall back to defaults.
            this.marker = BOColumnMarker.Delegated_Content;

            this.sortable = true;
            this.queryable = false;
            this.expandable = false;
            this.decimals = 0;
            this.extractName = queryName;
            this.extractValue = queryValue;
            this.extractTooltip = queryTooltip;

            this.related = new List<BOColumn>();
        }

        /// <summary>
        /// Creates a special BOColumn that display specific content, but not related to any property
        /// </summary>
        /// <param name="role">role</param>
        /// <param name="marker">Define the kind of display content</param>
        public BOColumn(BORole role, BOColumnMarker marker, bool sortable, bool queryable)
            : base(role)
        {
            // NONE is reserved for property columns, which need a PropertyDef that base(role) does
            // not give.
            if (marker == BOColumnMarker.NONE)
                throw new ArgumentException();

            // decimals and extractTooltip are not assigned here and keep their defaults, 0 and
            // null.
            this.marker = marker;
            this.sortable = sortable;
            this.queryable = queryable;
            this.expandable = false;

            // not used in this case
            this.extractName = null;
            this.extractValue = null;

            this.type = ColumnType.Default;

            this.related = new List<BOColumn>();
        }

        /// <summary>
        /// Sortable but not queryable by default.
        /// </summary>
        public BOColumn(BORole role, BOColumnMarker marker)
            : this(role, marker, true, false)
        {
        }

        public string GetTagName(object tag)
        {
            // Without a name delegate, every tag gets the translated m_Tag label.
            if (extractName == null)
                return _T("m_Tag"); // default name

            return extractName(tag);
        }

        public object GetTagValue(object tag)
        {
            // Without a value delegate, the tag's ToString is shown, and a null tag shows the
            // translated m_Null text.
            if (extractValue == null)
            {
                if (tag != null)
                    return tag.ToString();  // use standard formatting
                else
                    return _T("m_Null");    // Translation
            }

            return extractValue(tag);
        }
        
        public string GetTagTooltipText(object tag)
        {
            // A missing tooltip delegate yields null, which means no tooltip.
            if (extractTooltip != null)
                return extractTooltip(tag);

            return null;
        }

        public int Decimals
        {            
            get { return decimals; }
        }

        public bool Expandable
        {
            get { return expandable; }
            set { expandable = value; }
        }

        public BOColumnMarker Marker
        {
            get { return marker; }
        }

        public bool Sortable
        {
            get { return sortable; }
            set { sortable = value; }
        }

        public bool Queryable
        {
            get { return queryable; }
            set { queryable = value; }
        }

        public ColumnType ColumnType
        {
            get { return type; }
            set { type = value; }
        }

        public BOColumn ParentColumn
        {
            get { return parentColumn; }
            set { parentColumn = value; }
        }

        public bool DefaultVisible
        {
            get { return defaultVisible; }
            set { defaultVisible = value; }
        }

        public string ImageLibName
        {
            get { return imglibname; }
            set { imglibname = value; }
        }

        public PaintCellTemplateDelegate PaintCellDelegate
        {
            get { return paintCell; }
            set { paintCell = value; }
        }

        public void AddRelatedColumn(BOColumn col)
        {
            // Duplicates are not filtered, so the same column can be added twice.
            related.Add(col);
        }
        public void AddRelatedColumns(IEnumerable<BOColumn> cols)
        {
            related.AddRange(cols);
        }
        public bool IsRelatedColumn(BOColumn col)
        {
            return related.Contains(col);
        }

        public IEnumerable<BOColumn> RelatedColumns
        {
            // Returns the list itself, not a copy, so later additions show through.
            get { return related; }
        }

        /// <summary>
        /// Retrieve the value corresponding to the tag object and column def.
        /// A column def has a BOPropertyDef and optionally a reference to another
        /// BOColumn which gives links to the related entity (GeoRefTag).
        /// The GetValue method returns both ... or exclusively one.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public object ValueFor(BO obj, int maxLength)
        {
            object tag = obj.Tag;

            object val;

            // Entities are read directly; only relations can be redirected to an end entity.
            if (obj is BOEntity)
            {
                // The SourceEntity and DestEntity roles only apply to relations, so asking an
                // entity for them throws.
                if (Role == BORole.SourceEntity || Role == BORole.DestEntity)
                    throw new ArgumentException();

                switch (marker)
                {
                    case BOColumnMarker.Delegated_Content:
                        // The delegate receives the BO itself, not its Tag, unlike TooltipTextFor.
                        val = GetTagValue(obj);
                        break;

                    case BOColumnMarker.Name:
                        val = obj.ID;
                        break;

                    case BOColumnMarker.DisplayName:
                        val = DisplayNameFor(obj, maxLength);
                        break;

                    case BOColumnMarker.GEO:
                        val = IconFor(obj);
                        break;

                    default:
                        val = PropertyValueFor(obj);
                        break;
                }

                return val;
            }

            // For relations, the SourceEntity and DestEntity roles switch the read to that end of
            // the relation; any other role reads the relation's own values.
            BO realobj;
            if (Role == BORole.SourceEntity) realobj = (obj as BORelation).SourceEntity;
            else if (Role == BORole.DestEntity) realobj = (obj as BORelation).DestEntity;
            else realobj = obj;
            tag = realobj.Tag;

            // Show property value
            switch (marker)
            {
                case BOColumnMarker.Delegated_Content:
                    val = GetTagValue(realobj);
                    break;

                case BOColumnMarker.Name:
                    val = realobj.ID;
                    break;

                case BOColumnMarker.DisplayName:
                    // When realobj is still the relation, DisplayNameFor shows its translated type
                    // label instead of an entity name.
                    val = DisplayNameFor(realobj, maxLength);
                    break;

                case BOColumnMarker.GEO:
                    val = IconFor(realobj);
                    break;

                default:
                    // PropertyValueFor returns null when realobj lacks the property, so such cells
                    // get null rather than an exception.
                    val = PropertyValueFor(realobj);
                    break;
            }

            return val;
        }

        public string TooltipTextFor(BO item)
        {
            // Only delegated columns have tooltips; items without a Tag get none either.
            if (this.Marker != BOColumnMarker.Delegated_Content)
                return null;

            if (item.Tag == null)
                return null;

            if (extractTooltip != null)
                return extractTooltip(item.Tag);

            return null;
        }

        private object DisplayNameFor(BO obj, int maxLength)
        {
            // Entities show their DisplayName. Anything else is treated as a relation and shown as
            // the translated key "m_" followed by its relation type name.
            if (obj is BOEntity)
                return Limit((obj as BOEntity).DisplayName, maxLength);

            return Limit(_T(string.Format("m_{0}", (obj as BORelation).Type.Name)), maxLength);
        }

        private string Limit(string s, int len)
        {
            // Null and empty both become an empty string, so callers never get null text.
            if (string.IsNullOrEmpty(s))
                return string.Empty;

            if (s.Length <= len)
                return s;

            // The cut keeps len - 3 characters plus three dots, so the result is exactly len long:
            // "Warehouse North" with len 10 gives "Warehou...".
            return s.Substring(0, len - 3) + "...";
        }

        /// <summary>
        /// Returns null when the property is absent or its value is null. Otherwise strings come
        /// back raw; Boolean, Time and Picklist values come back as translated formatted text;
        /// numbers come back as a rounded double; every other type comes back as formatted text.
        /// </summary>
        private object PropertyValueFor(BO obj)
        {
            // Some tagged object types, while being part of a relation's set of filters
            // have selected columns that are not part of this kind's dictionary.
            // For instance, SMM_s may have a few special filter fields like "Is foreign" which
            // are not in its BOTypeDef.
            if (!obj.Properties.ContainsKey(PropertyDef.Name))
                return null;

            BOTypeDef typedef = PropertyDef.TypeDef;

            // A stored null is returned as null instead of being passed to FormatValue.
            if (obj[PropertyDef.Name] == null)
                return null;

            switch (typedef.BaseType)
            {
                case BOBaseTypeEnum.String:
                    return obj[PropertyDef.Name];

                // The formatted text is passed through the dictionary once more, so a formatted
                // Boolean, Time or enumeration value can be translated.
                case BOBaseTypeEnum.Boolean:
                case BOBaseTypeEnum.Time:
                case BOBaseTypeEnum.Picklist:
                    return _T(typedef.FormatValue(obj[PropertyDef.Name], Program.NumberFormat));

                case BOBaseTypeEnum.Integer:                    
                case BOBaseTypeEnum.Real:
                    {
                        // Rounding uses Math.Round's default to-even mode: 2.345 with 2 decimals
                        // gives 2.34.
                        return TruncateDecimals(Convert.ToDouble(obj[PropertyDef.Name]));
                    }

                default:
                    // Other types are formatted with the program's number format but not
                    // translated.
                    return typedef.FormatValue(obj[PropertyDef.Name], Program.NumberFormat);
            }

            // not reachable
        }

        /// <summary>
        /// Rounds rather than cuts off digits: 1.26 with 1 decimal gives 1.3. Math.Round accepts
        /// decimals only from 0 to 15.
        /// </summary>
        private double TruncateDecimals(double p)
        {
            // round the number
            return Math.Round(p, decimals);
        }

        /// <summary>
        /// The icon is looked up by the object's type name.
        /// </summary>
        private Image IconFor(BO obj)
        {
            // obj cannot be a relation
            return UIIconProvider.GetImage(obj.TypeName);
        }

        /// <summary>
        /// Produces text such as BOColumn{Role;Name;Sortable;Unqueryable;Access}. The second field
        /// is the property name for property columns and the marker name otherwise.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("BOColumn{");
            sb.Append(Role);
            sb.Append(";");

            if (Marker == BOColumnMarker.NONE)
                sb.Append(PropertyDef.Name);
            else if (Marker == BOColumnMarker.Delegated_Content)
                sb.Append("Delegated_Content");
            else
                sb.Append(marker);
            sb.Append(";");

            sb.Append(Sortable? "Sortable" : "Unsortable");
            sb.Append(";");

            sb.Append(Queryable? "Queryable" : "Unqueryable");
            sb.Append(";");

            sb.Append(Access);
            sb.Append("}");

            return sb.ToString();
        }

        /// <summary>
        /// Falls back to the key itself while UIDictionary.Instance is null, so calls made before
        /// the dictionary exists return keys such as m_Null unchanged.
        /// </summary>
        static string _T(string s) // alias
        {
            // check the singleton init for boot instance
            if (UIDictionary.Instance != null)
                return UIDictionary.Instance._T(s);

            return s;
        }

        /// <summary>
        /// Draws a 12-pixel LED colored by the cell's value and, for non-Boolean properties, the
        /// formatted value to its right.
        /// </summary>
        [Obsolete("Used only in GridView version of the dashboard")]
        public static void PaintAlert(BO entrypoint, BOColumnTag tag, ColorGradient gradient, DataGridViewCellPaintingEventArgs e)
        {
            // With no object, Handled stays false so the grid paints the cell itself.
            if (entrypoint == null)
            {
                // do nothing
                e.Handled = false;
                return;
            }

            if (tag == null)
                throw new ArgumentNullException("tag");
            if (gradient == null)
                throw new ArgumentNullException("gradient");
            if (e == null)
                throw new ArgumentNullException("e");

            // is normalizable or is a boolean
            // cast depending on the role
            bool outrange = false;

            BO obj;
            BOPropertyDef propdef = tag.PropertyDef;

            // for a relation, cast to make it entity-like
            if (tag.Role != BORole.GeoReference && entrypoint is BORelation)
            {
                // GeoReference columns never reach this switch; they always read the row object
                // itself, even on a relation.
                switch (tag.Role)
                {
                    case BORole.SourceEntity:
                        obj = (entrypoint as BORelation).SourceEntity;
                        break;

                    case BORole.DestEntity:
                        obj = (entrypoint as BORelation).DestEntity;
                        break;

                    default:
                        obj = entrypoint;
                        break;
                }
            }
            else obj = entrypoint; // keep it ...

            // A type that can neither be normalized nor read as Boolean has no place on the
            // gradient, so its LED is drawn as out of range.
            if (!propdef.TypeDef.IsNormalizable && propdef.TypeDef.BaseType != BOBaseTypeEnum.Boolean)
                outrange = true;

            Color cellColor = Color.White;

            // Silver marks a missing value and takes priority over every other color.
            if (obj[propdef] == null)
            {
                cellColor = Color.Silver; // color for NULL values
            }
            else if (propdef.TypeDef.IsNormalizable)
            {
                // normalize the value
                double val = propdef.TypeDef.NormalizeValue(obj[propdef]);

                // obtain that color at this level
                try
                {
                    // A normalized value outside the gradient's range throws. The cell then falls
                    // back to white with the out-of-range LED style.
                    cellColor = gradient.GetColor(val);
                }
                catch (ArgumentOutOfRangeException)
                {
                    outrange = true;
                    cellColor = Color.White;
                }
            }
            else if (propdef.TypeDef.BaseType == BOBaseTypeEnum.Boolean)
            {
                // True uses the gradient's end color and false its start color.
                cellColor = (bool)obj[propdef] == true ? gradient.EndColor : gradient.StartColor; // one for true, other for false
            }


            // always paint the background to erase previous states of the control
            e.PaintBackground(e.CellBounds, true);

            // Define new circle bounds
            Rectangle led = new Rectangle(e.CellBounds.X + 2, e.CellBounds.Y + (e.CellBounds.Height - 12) / 2, 12, 12);
            // The LED sits 2 pixels in from the left and is centered vertically, so a cell 22 high
            // puts its top 5 pixels down. Boolean cells move it to the horizontal center as well.
            if (propdef.TypeDef.BaseType == BOBaseTypeEnum.Boolean)
            {
                led.X = e.CellBounds.X + (e.CellBounds.Width - 12) / 2; // Place it in the middle
            }

            // Anti-aliasing is on only while the LED and text are drawn and is reset to Default at
            // the end.
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            CustomControlDraw.DrawLED(e.Graphics, led, cellColor, true, BorderStyle.FixedSingle, outrange);

            // Don't show value String when the property type is boolean only show the colored ball in the middle
            string s = propdef.TypeDef.BaseType == BOBaseTypeEnum.Boolean ? null : string.Format("{0}", e.FormattedValue);
            if (s != null)
            {
                // Text starts 16 pixels in, just right of the LED, and its top is then aligned
                // with the LED's top.
                RectangleF textBounds = new RectangleF(e.CellBounds.X + 16, e.CellBounds.Y, e.CellBounds.Width - 15, e.CellBounds.Height);
                // alignment of the string ...
                SizeF size = e.Graphics.MeasureString(s, e.CellStyle.Font, led.Width, StringFormat.GenericDefault);
                textBounds.Height = size.Height;
                textBounds.Y = e.CellBounds.Y + (e.CellBounds.Height - led.Height) / 2;
                e.Graphics.DrawString(s, e.CellStyle.Font, new SolidBrush(e.CellStyle.ForeColor), textBounds, StringFormat.GenericDefault);                
            }
            e.Graphics.SmoothingMode = SmoothingMode.Default;
        }
        
        /// <summary>
        /// Draws one centered icon for the item's case status and marks the cell as handled.
        /// </summary>
        [Obsolete("Used only in GridView version of the dashboard")]
        public static void PaintItemCaseStatus(BO item, BOColumnTag tag, ColorGradient gradient, DataGridViewCellPaintingEventArgs e)
        {
            if (item == null)
            {
                e.Handled = false;
                return;
            }

            CaseTag caseTag = item.Tag as CaseTag;
            // Items without a CaseTag are shown as an unassigned case.
            if (caseTag == null)
                caseTag = new Case(0, CaseStatus.UNASSIGNED, CaseClosedStatus.NoAction);

            // This icon stays for any status not listed below and for closed cases whose
            // sub-status is not NoAction.
            Image icon = GeneralResources.delete; // for unknown ...
            
            switch (caseTag.Status)
            {
                case CaseStatus.UNASSIGNED: 
                    icon = GeneralResources.cmgt_unassigned;
                    break;
                case CaseStatus.OPENED:
                    icon = GeneralResources.cmgt_opened;
                    break;
                case CaseStatus.ONGOING:
                    icon = GeneralResources.cmgt_ongoing;
                    break;
                case CaseStatus.CLOSING:
                    icon = GeneralResources.cmgt_closing;
                    break;
                case CaseStatus.CLOSED:
                    switch (caseTag.SubStatus)
                    {
                        case CaseClosedStatus.NoAction:
                            icon = GeneralResources.closed_noaction;
                            break;
                    }
                    break;
            }

            e.PaintBackground(e.CellBounds, true);

            Rectangle iconBounds = new Rectangle();
            // Centers the icon at its own size: a 16x16 icon in a 100x20 cell lands 42 pixels in
            // and 2 pixels down.
            iconBounds.X = e.CellBounds.X + (e.CellBounds.Width - icon.Width) / 2;
            iconBounds.Y = e.CellBounds.Y + (e.CellBounds.Height - icon.Height) / 2;
            iconBounds.Width = icon.Width;
            iconBounds.Height = icon.Height;

            e.Graphics.DrawImage(icon, iconBounds);

            // Handled stops the grid from painting its default content over the icon.
            e.Handled = true;
        }

        /// <summary>
        /// Returns raw values, unlike ValueFor: no rounding, formatting or translation, except that
        /// display names are cut to 80 characters.
        /// </summary>
        internal object GetValue(BO item, ITranslator translator)
        {
            BO obj;

            switch (this.Marker)
            {
                case BOColumnMarker.Name: // item is BOEntity or BORelation
                    return item.ID;

                case BOColumnMarker.DisplayName:
                    if (item is BORelation)
                    {
                        BORelation rel = item as BORelation;
                        // The entity is chosen from this column's Role through GetEntity.
                        obj = rel.GetEntity(this.Role);                        
                        return Limit((obj as BOEntity).DisplayName, 80);
                    }
                    else
                    {
                        return Limit((item as BOEntity).DisplayName, 80);
                    }

                case BOColumnMarker.GEO: // always entities
                    // Every row gets the same bulb image, whatever the item.
                    return GeneralResources.bulb;

                case BOColumnMarker.NONE: // use Property Def based on entity or relation
                    obj = item;
                    // For relation end roles, the property is read on that end entity.
                    if (Role == BORole.SourceEntity || Role == BORole.DestEntity)
                        obj = Role == BORole.SourceEntity ? (item as BORelation).SourceEntity : (item as BORelation).DestEntity;
                    
                    // A property missing from the object's Properties gives null instead of an
                    // exception.
                    if (obj.Properties.ContainsKey(this.PropertyDef.Name))
                    {
                        object val = null;
                        
                        try
                        {
                            val = obj[this.PropertyDef];
                        }
                        catch (PropertyNotLoadedException)
                        {
                            // The error is logged and then rethrown unchanged, so the caller still
                            // sees it.
                            TraceLog.Append(Severity.Error, "Requested property {0} not loaded", this.PropertyDef);
                            throw;
                        }
                        
                        return val;
                    }
                    return null;

                case BOColumnMarker.Delegated_Content:
                    {
                        string status;
                        // Here the delegated column yields the case status string, not the
                        // delegate's output.
                        if (item is BORelation)
                        {
                            BORelation rel = item as BORelation;
                            obj = rel.GetEntity(this.Role);
                            status = obj.CaseStatus;
                        }
                        else
                        {
                            status = item.CaseStatus;
                        }
                        return status;
                    }

                default:
                    // Any other marker falls back to the item's ID.
                    return item.ID;
            }
        }

        #region IEquatable<BOColumn> members

        /// <summary>
        /// Role, ColumnType, delegates and related columns take no part, so columns for the same
        /// property under different roles compare equal.
        /// </summary>
        public bool Equals(BOColumn other)
        {
            if (other == null)
                return false;

            return other.Marker == this.Marker
                && other.Decimals == this.Decimals
                && other.PropertyDef == this.PropertyDef
                && other.Queryable == this.Queryable
                && other.Sortable == this.Sortable
                && other.Access == this.Access;
        }

        #endregion
    }
}
