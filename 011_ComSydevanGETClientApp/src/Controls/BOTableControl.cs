/*
 * Shows business objects in a DataGridView, with an optional toolbar that holds one more-data
 * button. The content list is the single record of what is shown. Changing DisplayType,
 * DisplayElements, DisplayMode or the custom columns calls RebuildColumns, which clears the grid
 * and re-adds one row per object. Each grid column's Tag holds its BOColumn and each row's Tag
 * holds its BO. Formatting, alert painting, sorting, selection, double clicks and context menus
 * all work from those tags. Dropped or added objects pass through Add, which skips nulls and
 * objects already shown. Printing hands the grid itself to HtmlConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Com.BelroNex;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Html;
using Com.Sydevan.GET.ClientApp.Printing;
using Com.Sydevan.GET.ClientComponents;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// A grid of business objects, one row per entity or relation, one column per BOColumn: the
    /// custom columns when set, else the user's default columns of DisplayType (for a relation
    /// type: the label of its source, its own columns and the label of its destination, as
    /// DisplayElements and DisplayMode ask). Business objects dropped on it are added (AcceptDrop),
    /// a double click raises ElementsDoubleClicked, and the ActiveAlertColumn is painted as an
    /// alert bullet along the user's gradient.
    /// </summary>
    public class BOTableControl : GETUserControl, IHtmlPrintable
    {
        /// <summary>
        /// Passed to BOColumn.ValueFor for every cell as the maximum text length.
        /// </summary>
        private const int MaxTextLength = 200;

        protected readonly DataGridView grid;
        protected readonly ToolStrip toolbar;
        private readonly ToolStripButton btnMoreData;
        /// <summary>
        /// Objects shown, in the order they were added, with no nulls and no duplicates. Rows are
        /// rebuilt from this list, so it survives every column change.
        /// </summary>
        private readonly List<BO> content = new List<BO>();
        /// <summary>
        /// Null means the default columns of DisplayType. When set, it takes precedence over the
        /// default columns.
        /// </summary>
        private List<BOColumn> customColumns;
        /// <summary>
        /// Index i here matches grid column i, because RebuildColumns adds the grid columns in this
        /// order and AddRow fills cell values in the same order.
        /// </summary>
        private List<BOColumn> columns = new List<BOColumn>();
        private BODef displayType;
        private BOTableDisplayElements displayElements = BOTableDisplayElements.All;
        private BOTableDisplayMode displayMode = BOTableDisplayMode.LinkCentered;
        private BOTableControlButtons buttons = BOTableControlButtons.None;
        private BOTableAcceptDrop acceptDrop = BOTableAcceptDrop.Both;

        public event EventHandler SelectionChanged;
        public event EventHandler<BOEventArgs> ElementsDoubleClicked;
        public event EventHandler MoreDataButtonClicked;

        public BOTableControl()
        {
            grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.BackgroundColor = SystemColors.Window;
            grid.BorderStyle = BorderStyle.None;
            // Re-raised with this control as sender instead of the inner grid.
            grid.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty); };
            grid.CellDoubleClick += OnCellDoubleClick;
            grid.CellMouseClick += OnCellMouseClick;
            grid.CellFormatting += OnCellFormatting;
            grid.CellPainting += OnCellPainting;
            grid.SortCompare += OnSortCompare;

            toolbar = new ToolStrip();
            toolbar.GripStyle = ToolStripGripStyle.Hidden;
            // The toolbar stays hidden until ShowToolbar is set, and the button stays disabled
            // until MoreDataButtonEnabled is set.
            toolbar.Visible = false;
            btnMoreData = new ToolStripButton(_T("m_MoreData"));
            btnMoreData.Enabled = false;
            btnMoreData.Click += (s, e) => OnMoreDataRequested();
            toolbar.Items.Add(btnMoreData);

            // The grid is added before the toolbar so that docking lays the toolbar out first and
            // the Fill grid takes the space left below it.
            Controls.Add(grid);
            Controls.Add(toolbar);

            AllowDrop = true;
            DragEnter += OnDragEnter;
            DragDrop += OnDragDrop;
        }

        #region Display settings
        /// <summary>
        /// The business type shown; setting it rebuilds the default columns.
        /// </summary>
        [Browsable(false), DefaultValue(null)]
        public BODef DisplayType
        {
            get { return displayType; }
            set
            {
                displayType = value;
                // Every display setter rebuilds columns and rows at once, so setting three
                // properties in a row rebuilds three times.
                RebuildColumns();
            }
        }

        [DefaultValue(BOTableDisplayElements.All)]
        public BOTableDisplayElements DisplayElements
        {
            get { return displayElements; }
            set
            {
                displayElements = value;
                RebuildColumns();
            }
        }

        [DefaultValue(BOTableDisplayMode.LinkCentered)]
        public BOTableDisplayMode DisplayMode
        {
            get { return displayMode; }
            set
            {
                displayMode = value;
                RebuildColumns();
            }
        }

        public BOTableControlButtons Buttons
        {
            get { return buttons; }
            set
            {
                buttons = value;
                // Only the button's visibility changes here; the toolbar itself appears only
                // through ShowToolbar.
                btnMoreData.Visible = (value & BOTableControlButtons.MoreData) != 0;
            }
        }

        /// <summary>
        /// Whether the rows are the basket's: their context menu then offers Remove from basket.
        /// </summary>
        [DefaultValue(false)]
        public bool InBasket { get; set; }

        /// <summary>
        /// Read by DroppedObjects on every DragEnter and DragDrop, so a change applies to the next
        /// drag.
        /// </summary>
        public BOTableAcceptDrop AcceptDrop
        {
            get { return acceptDrop; }
            set { acceptDrop = value; }
        }

        [DefaultValue(false)]
        public bool ShowToolbar
        {
            get { return toolbar.Visible; }
            set { toolbar.Visible = value; }
        }

        [DefaultValue(false)]
        public bool MoreDataButtonEnabled
        {
            get { return btnMoreData.Enabled; }
            set { btnMoreData.Enabled = value; }
        }

        [DefaultValue(true)]
        public bool MultiSelect
        {
            get { return grid.MultiSelect; }
            set { grid.MultiSelect = value; }
        }

        public Color EvenRowBackColor
        {
            get { return grid.RowsDefaultCellStyle.BackColor; }
            set { grid.RowsDefaultCellStyle.BackColor = value; }
        }

        public Color OddRowBackColor
        {
            get { return grid.AlternatingRowsDefaultCellStyle.BackColor; }
            set { grid.AlternatingRowsDefaultCellStyle.BackColor = value; }
        }

        public string IntegerFormatString { get; set; }
        public string FloatFormatString { get; set; }
        public string WeightFormatString { get; set; }
        public string DateFormatString { get; set; }

        /// <summary>
        /// The column painted as an alert bullet, or null.
        /// </summary>
        [Browsable(false), DefaultValue(null)]
        public BOColumn ActiveAlertColumn { get; set; }
        #endregion

        #region Content
        [Browsable(false)]
        public IEnumerable<BO> Content { get { return content; } }

        [Browsable(false)]
        public int ContentCount { get { return content.Count; } }

        /// <summary>
        /// The selected rows' objects, in row order.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<BO> Selection
        {
            get
            {
                // Ordered by row index, so the result follows the grid's current sort and not the
                // order of clicks. Rows whose Tag is not a BO are dropped, and ToList returns a
                // snapshot.
                return grid.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index)
                    .Select(r => r.Tag as BO).Where(bo => bo != null).ToList();
            }
        }

        /// <summary>
        /// The columns shown.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<BOColumn> Descriptors { get { return columns; } }

        /// <summary>
        /// Adds the objects not shown yet; with fitColumns, the columns are then sized to their
        /// contents.
        /// </summary>
        public void Add(IEnumerable<BO> list, bool fitColumns)
        {
            // A null list does nothing.
            if (list == null)
                return;
            // With no type and no custom columns, the first non-null object's type becomes
            // DisplayType, which rebuilds columns before any row goes in. For example, dropping
            // three entities of one type on an empty table gives that type's default columns.
            if (displayType == null && customColumns == null)
            {
                BO first = list.FirstOrDefault(bo => bo != null);
                if (first != null)
                    DisplayType = first.Type;
            }
            grid.SuspendLayout();
            foreach (BO bo in list)
            {
                // Contains uses the BO's equality, so an object already shown is skipped without
                // notice.
                if (bo == null || content.Contains(bo))
                    continue;
                content.Add(bo);
                AddRow(bo);
            }
            grid.ResumeLayout();
            if (fitColumns)
                FitColumns();
        }

        public void AddRange(IEnumerable<BO> list)
        {
            Add(list, false);
        }

        public void Clear()
        {
            // Columns are kept; only the objects and their rows go.
            content.Clear();
            grid.Rows.Clear();
        }

        public void FitColumns()
        {
            // Only displayed cells are measured, so rows scrolled out of view do not widen a
            // column.
            grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
            // room for the alert light drawn before the value
            foreach (DataGridViewColumn c in grid.Columns)
                if (ActiveAlertColumn != null && ActiveAlertColumn.Equals(c.Tag as BOColumn))
                    c.Width += 16;
        }

        /// <summary>
        /// Shows these columns, in this order, instead of the default ones.
        /// </summary>
        public void SetCustomColumns(IEnumerable<BOColumn> cols)
        {
            // The columns are copied, so later changes to the caller's sequence are not seen. Null
            // returns the table to its default columns.
            customColumns = cols == null ? null : new List<BOColumn>(cols);
            RebuildColumns();
        }

        protected virtual void AddRow(BO bo)
        {
            // Values are indexed like columns, so each value lands in its grid column.
            object[] values = new object[columns.Count];
            for (int i = 0; i < columns.Count; i++)
                values[i] = CellValue(columns[i], bo);
            int index = grid.Rows.Add(values);
            // This Tag is how Selection, double clicks, context menus and alert painting find the
            // row's object.
            grid.Rows[index].Tag = bo;
        }

        protected static object CellValue(BOColumn col, BO bo)
        {
            try
            {
                // Only ArgumentException becomes an empty cell; any other exception propagates to
                // the caller of Add or RebuildColumns.
                return col.ValueFor(bo, MaxTextLength);
            }
            catch (ArgumentException)
            {
                // a source or destination column asked of an entity
                return null;
            }
        }
        #endregion

        #region Columns
        private void RebuildColumns()
        {
            // Rows are cleared before the columns they belong to, then rebuilt from content, so a
            // display change keeps every object shown.
            columns = customColumns ?? DefaultColumns();
            grid.Rows.Clear();
            grid.Columns.Clear();
            foreach (BOColumn col in columns)
            {
                // GEO and BusinessIcon markers get image columns; every other marker gets a text
                // column.
                DataGridViewColumn c = col.Marker == BOColumnMarker.GEO || col.Marker == BOColumnMarker.BusinessIcon
                    ? (DataGridViewColumn)new DataGridViewImageColumn()
                    : new DataGridViewTextBoxColumn();
                c.HeaderText = HeaderFor(col);
                c.Tag = col;
                c.SortMode = col.Sortable ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
                // A column hidden by default still receives its values, so showing it later needs
                // no rebuild.
                c.Visible = col.DefaultVisible;
                grid.Columns.Add(c);
            }
            foreach (BO bo in content)
                AddRow(bo);
        }

        private List<BOColumn> DefaultColumns()
        {
            List<BOColumn> cols = new List<BOColumn>();
            // With no type, the column list is empty and rows have no cells.
            if (displayType == null)
                return cols;
            BORelationDef rel = displayType as BORelationDef;
            // For an entity type, the columns are its display name followed by the user's default
            // property columns, both in the viewer role.
            if (rel == null)
            {
                cols.Add(new BOColumn(BORole.viewer, BOColumnMarker.DisplayName));
                cols.AddRange(PropertyColumns(BORole.viewer, displayType));
                return cols;
            }
            List<BOColumn> source = new List<BOColumn>();
            List<BOColumn> link = new List<BOColumn>();
            List<BOColumn> dest = new List<BOColumn>();
            // Each group is filled only when its flag is set in displayElements; an unset flag
            // leaves that group empty.
            if ((displayElements & BOTableDisplayElements.Source) != 0)
                source.Add(new BOColumn(BORole.SourceEntity, BOColumnMarker.DisplayName));
            if ((displayElements & BOTableDisplayElements.Link) != 0)
                link.AddRange(PropertyColumns(BORole.Alternate, displayType));
            if ((displayElements & BOTableDisplayElements.Destination) != 0)
                dest.Add(new BOColumn(BORole.DestEntity, BOColumnMarker.DisplayName));
            // The mode only orders the three groups. LinkCentered and any unknown value fall to
            // the default order: source, link, destination. For example, LinkLast with All gives
            // source name, destination name, then the relation's property columns.
            switch (displayMode)
            {
                case BOTableDisplayMode.LinkFirst: cols.AddRange(link); cols.AddRange(source); cols.AddRange(dest); break;
                case BOTableDisplayMode.LinkLast: cols.AddRange(source); cols.AddRange(dest); cols.AddRange(link); break;
                default: cols.AddRange(source); cols.AddRange(link); cols.AddRange(dest); break;
            }
            return cols;
        }

        private static IEnumerable<BOColumn> PropertyColumns(BORole role, BODef def)
        {
            // Property columns come from the user's settings, keyed by type name. A type with no
            // setting yields no property columns.
            BOPropertyDefList props = UserSettings.DefaultColumnsFor(def.Name);
            if (props == null)
                yield break;
            foreach (BOPropertyDef p in props.Values)
            {
                if (p != null)
                    yield return new BOColumn(role, p, ClientComponents.Access.Public, SortDirection.None, 2, true, false, false);
            }
        }

        protected string HeaderFor(BOColumn col)
        {
            string text;
            // The header text key depends on the marker: m_property_ plus the name for property
            // columns, the tag name for delegated content, m_BOID for Name, and m_column_ plus the
            // marker otherwise.
            if (col.Marker == BOColumnMarker.NONE && col.PropertyDef != null)
                text = _T("m_property_" + col.PropertyDef.Name);
            else if (col.Marker == BOColumnMarker.Delegated_Content)
                text = col.GetTagName(null);
            else if (col.Marker == BOColumnMarker.Name)
                text = _T("m_BOID");
            else
                text = _T("m_column_" + col.Marker);
            // For relation types, source and destination columns are prefixed with the translated
            // role. For example, a source display-name column reads "<source role> / <display-name
            // header>".
            if (displayType is BORelationDef && (col.Role == BORole.SourceEntity || col.Role == BORole.DestEntity))
            {
                BORelationDef rel = (BORelationDef)displayType;
                text = string.Format("{0} / {1}", _T("m_role_" + (col.Role == BORole.SourceEntity ? rel.SrcRole : rel.DestRole)), text);
            }
            return text;
        }
        #endregion

        #region Grid events
        private void OnCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the header row (index -1) is ignored.
            if (e.RowIndex < 0)
                return;
            BO bo = grid.Rows[e.RowIndex].Tag as BO;
            if (bo != null && ElementsDoubleClicked != null)
                ElementsDoubleClicked(this, new BOEventArgs(bo));
        }

        /// <summary>
        /// Opens the context menu of the selected rows (UI.Flows.xml), on the button the client
        /// settings give to menus; a click on a row outside the selection selects that row alone.
        /// </summary>
        private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only one button opens the menu: the right button when UseContextClickForMenus is
            // set, the left one otherwise. Header clicks are ignored.
            if (e.RowIndex < 0 || e.Button != (ClientSettings.UseContextClickForMenus ? MouseButtons.Right : MouseButtons.Left))
                return;
            // A click on a row that is already selected keeps the multi-selection, so the menu
            // then applies to all selected rows.
            if (!grid.Rows[e.RowIndex].Selected)
            {
                grid.ClearSelection();
                grid.Rows[e.RowIndex].Selected = true;
            }
            BOList selection = new BOList(Selection);
            // With no selection, or when the parser returns no menu, nothing is shown.
            ContextMenuStrip menu = selection.Count == 0 ? null : UIMenuParser.GetContextMenu(selection, InBasket);
            if (menu != null)
                menu.Show(grid, grid.PointToClient(Cursor.Position));
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Null values and header cells keep the grid's default formatting.
            if (e.Value == null || e.ColumnIndex < 0)
                return;
            BOColumn col = grid.Columns[e.ColumnIndex].Tag as BOColumn;
            string format = null;
            // A property named Weight uses WeightFormatString ahead of the type-based formats,
            // even when its value is a float.
            if (col != null && col.Marker == BOColumnMarker.NONE && col.PropertyDef != null && col.PropertyDef.Name == "Weight")
                format = WeightFormatString;
            else if (e.Value is DateTime)
                format = DateFormatString;
            else if (e.Value is double || e.Value is float || e.Value is decimal)
                format = FloatFormatString;
            else if (e.Value is int || e.Value is long || e.Value is short)
                format = IntegerFormatString;
            // An unset or empty format leaves the grid's default text. The null provider means the
            // current culture is used.
            if (!string.IsNullOrEmpty(format) && e.Value is IFormattable)
            {
                e.Value = ((IFormattable)e.Value).ToString(format, null);
                e.FormattingApplied = true;
            }
        }

        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            // an entity without icon: an empty cell rather than the grid's error image
            if (e.Value == null && grid.Columns[e.ColumnIndex] is DataGridViewImageColumn)
            {
                // Everything but the content foreground is painted, so the background, borders and
                // selection still show.
                e.Paint(e.CellBounds, e.PaintParts & ~DataGridViewPaintParts.ContentForeground);
                e.Handled = true;
            }
            if (ActiveAlertColumn == null || !ActiveAlertColumn.Equals(grid.Columns[e.ColumnIndex].Tag as BOColumn))
                return;
            // PaintAlert draws the whole cell; it gives a row without object back to the grid
            e.Handled = true;
            // A new ColorGradient is built from the user's gradient setting for every painted
            // alert cell.
            BOColumn.PaintAlert(grid.Rows[e.RowIndex].Tag as BO, ActiveAlertColumn, new ColorGradient(UserSettings.GradientColorString), e);
        }

        protected virtual void OnSortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            IComparable a = e.CellValue1 as IComparable;
            // Only two comparable values of the same runtime type are compared here. Otherwise,
            // for example an int against a string, or a null value, the grid's own comparison is
            // used.
            if (a == null || e.CellValue2 == null || a.GetType() != e.CellValue2.GetType())
                return;
            e.SortResult = a.CompareTo(e.CellValue2);
            e.Handled = true;
        }

        protected virtual void OnMoreDataRequested()
        {
            if (MoreDataButtonClicked != null)
                MoreDataButtonClicked(this, EventArgs.Empty);
        }
        #endregion

        #region Drag and drop
        private IEnumerable<BO> DroppedObjects(IDataObject data)
        {
            // Each format is tried in turn: a BOList first, then a single BOEntity, then a single
            // BORelation.
            IEnumerable<BO> list = data.GetData(typeof(BOList)) as BOList;
            if (list == null && data.GetData(typeof(BOEntity)) is BOEntity)
                list = new BO[] { (BOEntity)data.GetData(typeof(BOEntity)) };
            if (list == null && data.GetData(typeof(BORelation)) is BORelation)
                list = new BO[] { (BORelation)data.GetData(typeof(BORelation)) };
            if (list == null)
                return new BO[0];
            // Objects are filtered by AcceptDrop; with Entities only, for example, dropped
            // relations are discarded.
            return list.Where(bo => (bo is BOEntity && (acceptDrop & BOTableAcceptDrop.Entities) != 0)
                || (bo is BORelation && (acceptDrop & BOTableAcceptDrop.Relations) != 0)).ToList();
        }

        private void OnDragEnter(object sender, DragEventArgs e)
        {
            // The copy cursor appears only if at least one dropped object would be accepted.
            e.Effect = DroppedObjects(e.Data).Any() ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void OnDragDrop(object sender, DragEventArgs e)
        {
            // Add skips objects already shown and fits the columns afterwards.
            Add(DroppedObjects(e.Data), true);
        }
        #endregion

        #region IHtmlPrintable Members
        public XmlElement GetHtmlRepresentation(HtmlPrintDocument document)
        {
            // The grid is converted as currently displayed, with its current sort and visible
            // columns.
            return new HtmlConverter(document).GetHtmlTable(new HtmlTableFormat(), grid, null);
        }

        public HtmlDocument GetHtmlDocument()
        {
            return null;
        }
        #endregion
    }
}
