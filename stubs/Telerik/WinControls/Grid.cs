// Stand-in for Telerik UI for WinForms (RadGridView): a grid on System.Windows.Forms.DataGridView with the columns,
// rows, cells, formatting and painting events, paging panel and self-reference hierarchy that the GET client uses.
// Written from the client's own calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI.Localization;

namespace Telerik.WinControls.Data
{
    public class SortDescriptor
    {
        public SortDescriptor(string propertyName, ListSortDirection direction) { PropertyName = propertyName; Direction = direction; }
        public string PropertyName { get; }
        public ListSortDirection Direction { get; }
    }

    public class SortDescriptorCollection : Collection<SortDescriptor> { }

    public class GroupDescriptor
    {
        public GroupDescriptor(params string[] names)
        {
            foreach (string n in names)
                GroupNames.Add(new SortDescriptor(n, ListSortDirection.Ascending));
        }

        /// <summary>The grouped properties, each with its sort direction.</summary>
        public SortDescriptorCollection GroupNames { get; } = new SortDescriptorCollection();
    }
}

namespace Telerik.WinControls.UI.Localization
{
    /// <summary>The grid's texts by id; an application sets a derived provider to translate them.</summary>
    public class RadGridLocalizationProvider : Telerik.WinControls.Localization.LocalizationProvider<RadGridLocalizationProvider>
    {
        /// <summary>
        /// Only the two paging labels have a text in this stub, and any other id gives back the id
        /// itself. Telerik's provider holds an English text for each of its grid ids.
        /// </summary>
        public override string GetLocalizedString(string id)
        {
            switch (id)
            {
                case "PagingPanelPagesLabel": return "Page";
                case "PagingPanelOfPagesLabel": return "of";
                default: return id;
            }
        }
    }
}

namespace Telerik.WinControls.UI
{
    public enum GridViewAutoSizeColumnsMode { None, Fill }
    public enum BestFitColumnMode { None, DisplayedCells, AllCells, HeaderCells }
    public enum GridViewSelectionMode { FullRowSelect, CellSelect }

    /// <summary>How a template's rows are laid out; the table view is the only one.</summary>
    public class TableViewDefinition { }

    #region Columns

    /// <summary>A grid column; its settings are written through to the DataGridView column it stands for.</summary>
    public abstract class GridViewColumn
    {
        internal readonly DataGridViewColumn Column;
        private ContentAlignment textAlignment = ContentAlignment.MiddleLeft;

        protected GridViewColumn() : this(new DataGridViewTextBoxColumn()) { }

        internal GridViewColumn(DataGridViewColumn column)
        {
            Column = column;
            Wrappers.Remove(column);
            Wrappers.Add(column, this);
        }

        /// <summary>The wrapper of each DataGridView column, so that columns the grid generates are reached too.</summary>
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<DataGridViewColumn, GridViewColumn> Wrappers =
            new System.Runtime.CompilerServices.ConditionalWeakTable<DataGridViewColumn, GridViewColumn>();

        internal static GridViewColumn Of(DataGridViewColumn c)
        {
            GridViewColumn w;
            return c == null ? null : Wrappers.TryGetValue(c, out w) ? w : new GridViewTextBoxColumn(c);
        }

        public string Name { get { return Column.Name; } set { Column.Name = value; } }
        public int Index { get { return Column.Index; } }
        public int Width { get { return Column.Width; } set { Column.Width = Math.Max(Column.MinimumWidth, value); } }
        public int MinWidth { get { return Column.MinimumWidth; } set { Column.MinimumWidth = Math.Max(2, value); } }
        public bool ReadOnly { get { return Column.ReadOnly; } set { Column.ReadOnly = value; } }
        public bool IsVisible { get { return Column.Visible; } set { Column.Visible = value; } }
        public bool VisibleInColumnChooser { get; set; } = true;

        /// <summary>
        /// Only DisplayedCells reaches the DataGridView in this stub. AllCells and HeaderCells are
        /// set as NotSet and read back as None, whereas Telerik best-fits the column for each of
        /// these modes.
        /// </summary>
        public BestFitColumnMode AutoSizeMode
        {
            get { return Column.AutoSizeMode == DataGridViewAutoSizeColumnMode.DisplayedCells ? BestFitColumnMode.DisplayedCells : BestFitColumnMode.None; }
            set { Column.AutoSizeMode = value == BestFitColumnMode.DisplayedCells ? DataGridViewAutoSizeColumnMode.DisplayedCells : DataGridViewAutoSizeColumnMode.NotSet; }
        }

        public ContentAlignment TextAlignment
        {
            get { return textAlignment; }
            set { textAlignment = value; Column.DefaultCellStyle.Alignment = ToCellAlignment(value); }
        }

        public ContentAlignment HeaderTextAlignment
        {
            get { return FromCellAlignment(Column.HeaderCell.Style.Alignment); }
            set { Column.HeaderCell.Style.Alignment = ToCellAlignment(value); }
        }

        /// <summary>The type of cell element shown in the given row.</summary>
        public virtual Type GetCellType(GridViewRowInfo row)
        {
            return row is GridViewTableHeaderRowInfo ? typeof(GridHeaderCellElement) : typeof(GridDataCellElement);
        }

        internal static DataGridViewContentAlignment ToCellAlignment(ContentAlignment a)
        {
            return (DataGridViewContentAlignment)(int)a;
        }

        internal static ContentAlignment FromCellAlignment(DataGridViewContentAlignment a)
        {
            return a == DataGridViewContentAlignment.NotSet ? ContentAlignment.MiddleLeft : (ContentAlignment)(int)a;
        }
    }

    public class GridViewDataColumn : GridViewColumn
    {
        public GridViewDataColumn() { }
        internal GridViewDataColumn(DataGridViewColumn column) : base(column) { }

        public string FieldName { get { return Column.DataPropertyName; } set { Column.DataPropertyName = value; } }
        public string HeaderText { get { return Column.HeaderText; } set { Column.HeaderText = value; } }
        public bool WrapText
        {
            get { return Column.DefaultCellStyle.WrapMode == DataGridViewTriState.True; }
            set { Column.DefaultCellStyle.WrapMode = value ? DataGridViewTriState.True : DataGridViewTriState.False; }
        }
        public Type DataType { get { return Column.ValueType; } set { Column.ValueType = value; } }
        public string FormatString { get; set; }
        public IFormatProvider FormatInfo { get { return Column.DefaultCellStyle.FormatProvider; } set { Column.DefaultCellStyle.FormatProvider = value; } }
        public bool AllowGroup { get; set; } = true;
        public bool AllowFiltering { get; set; } = true;
        public bool AllowHide { get; set; } = true;
        public bool AllowReorder { get; set; } = true;
        public bool EnableExpressionEditor { get; set; }

        public bool AllowSort
        {
            get { return Column.SortMode != DataGridViewColumnSortMode.NotSortable; }
            set { Column.SortMode = value ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable; }
        }
    }

    public class GridViewTextBoxColumn : GridViewDataColumn
    {
        public GridViewTextBoxColumn() { }
        public GridViewTextBoxColumn(string fieldName) : this(fieldName, fieldName) { }

        public GridViewTextBoxColumn(string uniqueName, string fieldName)
        {
            Name = uniqueName;
            FieldName = fieldName;
            HeaderText = fieldName;
        }

        internal GridViewTextBoxColumn(DataGridViewColumn column) : base(column) { }
    }

    /// <summary>The grid's columns, in the order the DataGridView holds them.</summary>
    public class GridViewColumnCollection : IEnumerable<GridViewDataColumn>
    {
        private readonly RadGridView grid;
        internal GridViewColumnCollection(RadGridView grid) { this.grid = grid; }

        private DataGridViewColumnCollection Inner { get { return grid.InnerColumns; } }

        public int Count { get { return Inner.Count; } }
        public GridViewDataColumn this[int index] { get { return (GridViewDataColumn)GridViewColumn.Of(Inner[index]); } }
        public GridViewDataColumn this[string name] { get { return (GridViewDataColumn)GridViewColumn.Of(RadGridView.Find(Inner, name)); } }

        public void Add(GridViewDataColumn column) { Inner.Add(column.Column); }

        public GridViewDataColumn Add(string name, string headerText, string fieldName)
        {
            GridViewTextBoxColumn c = new GridViewTextBoxColumn(name, fieldName) { HeaderText = headerText };
            Add(c);
            return c;
        }

        public void AddRange(params GridViewDataColumn[] columns)
        {
            foreach (GridViewDataColumn c in columns)
                Add(c);
        }

        public void Clear() { Inner.Clear(); }

        public IEnumerator<GridViewDataColumn> GetEnumerator()
        {
            return Inner.Cast<DataGridViewColumn>().Select(c => (GridViewDataColumn)GridViewColumn.Of(c)).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    #endregion

    #region Rows and cells

    public class GridViewCellStyle
    {
        private readonly DataGridViewCell cell;
        internal GridViewCellStyle(DataGridViewCell cell) { this.cell = cell; }
        public Font Font { get { return cell.Style.Font; } set { cell.Style.Font = value; } }
        public Color ForeColor { get { return cell.Style.ForeColor; } set { cell.Style.ForeColor = value; } }
    }

    public class GridViewCellInfo
    {
        internal readonly DataGridViewCell Cell;
        internal GridViewCellInfo(DataGridViewCell cell) { Cell = cell; }

        public object Value { get { return Cell.Value; } set { Cell.Value = value; } }
        public object Tag { get { return Cell.Tag; } set { Cell.Tag = value; } }
        public GridViewCellStyle Style { get { return new GridViewCellStyle(Cell); } }
        public GridViewDataColumn ColumnInfo { get { return (GridViewDataColumn)GridViewColumn.Of(Cell.OwningColumn); } }

        public void BeginEdit()
        {
            Cell.DataGridView.CurrentCell = Cell;
            Cell.DataGridView.BeginEdit(true);
        }

        public void EndEdit() { Cell.DataGridView.EndEdit(); }
    }

    public class GridViewCellInfoCollection
    {
        private readonly DataGridViewRow row;
        internal GridViewCellInfoCollection(DataGridViewRow row) { this.row = row; }

        public int Count { get { return row.Cells.Count; } }
        public GridViewCellInfo this[int index] { get { return new GridViewCellInfo(row.Cells[index]); } }

        public GridViewCellInfo this[string name]
        {
            get
            {
                DataGridViewColumn c = row.DataGridView == null ? null : RadGridView.Find(row.DataGridView.Columns, name);
                return c == null ? null : new GridViewCellInfo(row.Cells[c.Index]);
            }
        }
    }

    /// <summary>A row of the grid; rows are compared by the DataGridView row they stand for.</summary>
    public class GridViewRowInfo
    {
        internal readonly DataGridViewRow Row;
        internal GridViewRowInfo(DataGridViewRow row) { Row = row; }

        /// <summary>
        /// Every call builds a new wrapper, so two reads of the same row are never the same object
        /// here and must be compared with Equals. In Telerik, a row's GridViewRowInfo is one
        /// lasting object.
        /// </summary>
        internal static GridViewRowInfo Of(DataGridViewRow row)
        {
            return row == null ? null : new GridViewDataRowInfo(row);
        }

        public GridViewCellInfoCollection Cells { get { return new GridViewCellInfoCollection(Row); } }
        public object DataBoundItem { get { return Row.DataBoundItem; } }
        public int Index { get { return Row.Index; } }
        /// <summary>The group the row is in while its grid is grouped, else null.</summary>
        public DataGroup Group { get { return (Row?.DataGridView as RadGridView)?.GroupOf(Row); } }

        public bool IsSelected { get { return Row.Selected; } set { Row.Selected = value; } }

        public bool IsCurrent
        {
            get { return Row.DataGridView != null && Row.DataGridView.CurrentRow == Row; }
            set
            {
                DataGridView g = Row.DataGridView;
                if (value && g != null)
                    g.CurrentCell = Row.Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
            }
        }

        public override bool Equals(object obj) { return obj is GridViewRowInfo r && r.Row == Row; }
        public override int GetHashCode() { return Row == null ? 0 : Row.GetHashCode(); }
    }

    public class GridViewDataRowInfo : GridViewRowInfo
    {
        internal GridViewDataRowInfo(DataGridViewRow row) : base(row) { }
    }

    /// <summary>The header row.</summary>
    public class GridViewTableHeaderRowInfo : GridViewRowInfo
    {
        internal GridViewTableHeaderRowInfo() : base(null) { }
    }

    /// <summary>The rows that share a value of the grouped column.</summary>
    public class DataGroup
    {
        public GroupDescriptor GroupDescriptor { get; internal set; }
        internal object Key { get; set; }
    }

    public class GridViewRowCollection : IEnumerable<GridViewRowInfo>
    {
        private readonly RadGridView grid;
        internal GridViewRowCollection(RadGridView grid) { this.grid = grid; }

        private IEnumerable<DataGridViewRow> DataRows
        {
            get { return grid.InnerRows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow); }
        }

        /// <summary>A bound grid keeps its data's rows while it has no columns (the DataGridView drops them until a column comes back).</summary>
        public int Count
        {
            get { return grid.InnerColumns.Count == 0 && grid.DataSource != null && grid.BindingContext != null ? grid.BindingContext[grid.DataSource, grid.DataMember].Count : DataRows.Count(); }
        }
        public GridViewRowInfo this[int index] { get { return GridViewRowInfo.Of(grid.InnerRows[index]); } }

        public IEnumerator<GridViewRowInfo> GetEnumerator() { return DataRows.Select(GridViewRowInfo.Of).ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class GridViewSelectedRowsCollection : IEnumerable<GridViewRowInfo>
    {
        private readonly RadGridView grid;
        internal GridViewSelectedRowsCollection(RadGridView grid) { this.grid = grid; }

        private List<GridViewRowInfo> Rows
        {
            get { return grid.InnerSelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(GridViewRowInfo.Of).ToList(); }
        }

        public int Count { get { return Rows.Count; } }
        public GridViewRowInfo this[int index] { get { return Rows[index]; } }
        public IEnumerator<GridViewRowInfo> GetEnumerator() { return Rows.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    #endregion

    #region Cell and row elements

    /// <summary>A row as shown: formatting handlers set its fill.</summary>
    public class GridRowElement : LightVisualElement
    {
        internal GridRowElement(GridViewRowInfo row) { RowInfo = row; }
        public GridViewRowInfo RowInfo { get; }
        public GradientStyles GradientStyle { get; set; }
    }

    public class GridTableHeaderRowElement : GridRowElement
    {
        internal GridTableHeaderRowElement() : base(new GridViewTableHeaderRowInfo()) { }
    }

    /// <summary>A cell as shown: formatting handlers read its value and set its text, tooltip and look.</summary>
    public class GridCellElement : LightVisualElement
    {
        public GridCellElement(GridViewColumn column, GridRowElement row)
        {
            ColumnInfo = column;
            RowElement = row;
            InitializeFields();
            CreateChildElements();
        }

        public GridViewColumn ColumnInfo { get; }
        public GridRowElement RowElement { get; }
        public GridViewRowInfo RowInfo { get { return RowElement?.RowInfo; } }
        public object Value { get; internal set; }
        public int RowIndex { get; internal set; }
        public int ColumnIndex { get { return ColumnInfo == null ? -1 : ColumnInfo.Index; } }
        public Point Location { get { return Bounds.Location; } }
        public bool DisableHTMLRendering { get; set; }
        public bool TextWrap { get; set; }

        protected virtual void InitializeFields() { }
        protected virtual void CreateChildElements() { }
    }

    public class GridDataCellElement : GridCellElement
    {
        public GridDataCellElement(GridViewColumn column, GridRowElement row) : base(column, row) { }
    }

    public class GridHeaderCellElement : GridCellElement
    {
        public GridHeaderCellElement(GridViewColumn column, GridRowElement row) : base(column, row) { }

        /// <summary>The second colour of the header's fill.</summary>
        public Color BackColor2 { get; set; } = SystemColors.ControlLight;

        protected virtual Type ThemeEffectiveType { get { return GetType(); } }

        /// <summary>Whether this element can show the given column in the given row.</summary>
        public virtual bool IsCompatible(GridViewColumn data, object context) { return true; }
    }

    /// <summary>The table area: its text is shown when the grid has no rows.</summary>
    public class GridTableElement : RadItem
    {
        private readonly RadGridView grid;
        internal GridTableElement(RadGridView grid) { this.grid = grid; }

        public void BeginUpdate() { grid.SuspendLayout(); }
        public void EndUpdate() { grid.ResumeLayout(); grid.Invalidate(); }

        /// <summary>
        /// Unlike Telerik, which returns the element on screen and null for a cell that is not
        /// shown, this stub returns a new element for any row that has a DataGridView row. Its
        /// Bounds come from GetCellDisplayRectangle, which gives an empty rectangle for a cell
        /// scrolled out of view. Only the header elements are kept between calls.
        /// </summary>
        public GridCellElement GetCellElement(GridViewRowInfo row, GridViewColumn column)
        {
            if (row == null || column == null || row.Row == null)
                return null;
            return grid.CellElement(row.Row.Index, column.Index, row.Row.Cells[column.Index].Value);
        }

        public override void Invalidate() { grid.Invalidate(); }
    }

    public class RadGridViewElement : RadElement
    {
        internal RadGridViewElement(PagingPanelElement paging) { PagingPanelElement = paging; }
        public PagingPanelElement PagingPanelElement { get; }
    }

    #endregion

    #region Templates and relations

    public class GridViewTemplate
    {
        /// <summary>
        /// Adding or removing a descriptor sorts nothing in this stub, unlike Telerik, where
        /// changing SortDescriptors sorts the rows. RadGridView.OnSorted only refills this
        /// collection to mirror the DataGridView's own sort.
        /// </summary>
        public SortDescriptorCollection SortDescriptors { get; } = new SortDescriptorCollection();
    }

    /// <summary>The grid's top level template; its settings are the grid's.</summary>
    public class MasterGridViewTemplate : GridViewTemplate, ISupportInitialize
    {
        private readonly RadGridView grid;
        internal MasterGridViewTemplate(RadGridView grid) { this.grid = grid; }

        public GridViewColumnCollection Columns { get { return grid.Columns; } }
        public bool AllowAddNewRow { get { return grid.AllowUserToAddRows; } set { grid.AllowUserToAddRows = value; } }
        public bool AllowDeleteRow { get { return grid.AllowUserToDeleteRows; } set { grid.AllowUserToDeleteRows = value; } }
        public bool AllowEditRow { get { return !grid.ReadOnly; } set { grid.ReadOnly = !value; } }
        public bool AllowColumnReorder { get { return grid.AllowUserToOrderColumns; } set { grid.AllowUserToOrderColumns = value; } }
        public bool AllowRowResize { get { return grid.AllowUserToResizeRows; } set { grid.AllowUserToResizeRows = value; } }
        public bool ShowRowHeaderColumn { get { return grid.RowHeadersVisible; } set { grid.RowHeadersVisible = value; } }
        public bool AutoGenerateColumns { get { return grid.AutoGenerateColumns; } set { grid.AutoGenerateColumns = value; } }
        public GridViewAutoSizeColumnsMode AutoSizeColumnsMode { get { return grid.AutoSizeColumnsMode; } set { grid.AutoSizeColumnsMode = value; } }
        public bool EnableSorting { get { return grid.EnableSorting; } set { grid.EnableSorting = value; } }
        public bool EnablePaging { get { return grid.EnablePaging; } set { grid.EnablePaging = value; } }
        public bool ShowHeaderCellButtons { get; set; }
        public bool AllowColumnHeaderContextMenu { get; set; } = true;
        public bool AllowCellContextMenu { get; set; } = true;
        public bool AllowColumnChooser { get; set; }
        public bool AllowRowReorder { get; set; }
        public bool AllowDragToGroup { get; set; }
        public bool EnableGrouping { get; set; } = true;
        public bool ShowFilteringRow { get; set; }
        public TableViewDefinition ViewDefinition { get; set; } = new TableViewDefinition();

        public GridViewSelectionMode SelectionMode
        {
            get { return grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect ? GridViewSelectionMode.FullRowSelect : GridViewSelectionMode.CellSelect; }
            set { grid.SelectionMode = value == GridViewSelectionMode.FullRowSelect ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect; }
        }

        /// <summary>Shows the data again.</summary>
        public void Refresh(GridViewColumn column) { grid.Refresh(); }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>The relations of a template; a self reference shows rows as a tree, children under their parent.</summary>
    public class GridViewRelationCollection
    {
        private readonly RadGridView grid;
        internal GridViewRelationCollection(RadGridView grid) { this.grid = grid; }

        /// <summary>
        /// The template argument is ignored here, and the relation always applies to this grid's
        /// own rows, drawn as an indented tree in the first visible column.
        /// </summary>
        public void AddSelfReference(GridViewTemplate template, string parentKeyColumn, string childKeyColumn)
        {
            grid.SetSelfReference(parentKeyColumn, childKeyColumn);
        }

        public void Clear() { grid.SetSelfReference(null, null); }
    }

    #endregion

    #region Event arguments

    public class CellFormattingEventArgs : EventArgs
    {
        internal CellFormattingEventArgs(GridCellElement cell) { CellElement = cell; }
        public GridCellElement CellElement { get; }
        public GridViewRowInfo Row { get { return CellElement.RowInfo; } }
        public GridViewColumn Column { get { return CellElement.ColumnInfo; } }
        public int RowIndex { get { return CellElement.RowIndex; } }
        public int ColumnIndex { get { return CellElement.ColumnIndex; } }
    }

    public delegate void CellFormattingEventHandler(object sender, CellFormattingEventArgs e);

    public class RowFormattingEventArgs : EventArgs
    {
        internal RowFormattingEventArgs(GridRowElement row) { RowElement = row; }
        public GridRowElement RowElement { get; }
    }

    public delegate void RowFormattingEventHandler(object sender, RowFormattingEventArgs e);

    public class GridViewCellPaintEventArgs : EventArgs
    {
        internal GridViewCellPaintEventArgs(GridCellElement cell, Graphics g) { Cell = cell; Graphics = g; }
        public GridCellElement Cell { get; }
        public Graphics Graphics { get; }
    }

    public delegate void GridViewCellPaintEventHandler(object sender, GridViewCellPaintEventArgs e);

    public class GridViewCellEventArgs : EventArgs
    {
        internal GridViewCellEventArgs(GridViewRowInfo row, GridViewColumn column) { Row = row; Column = column; }
        public GridViewRowInfo Row { get; }
        public GridViewColumn Column { get; }
        public int RowIndex { get { return Row == null ? -1 : Row.Index; } }
        public int ColumnIndex { get { return Column == null ? -1 : Column.Index; } }
    }

    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);

    public class GridViewCollectionChangedEventArgs : EventArgs
    {
        internal GridViewCollectionChangedEventArgs(GridViewTemplate template) { GridViewTemplate = template; }
        public GridViewTemplate GridViewTemplate { get; }
    }

    public delegate void GridViewCollectionChangedEventHandler(object sender, GridViewCollectionChangedEventArgs e);

    public class GridViewCustomSortingEventArgs : EventArgs { }

    public class GroupSummaryEvaluationEventArgs : EventArgs
    {
        /// <summary>The group or template whose summary is evaluated.</summary>
        public object Parent { get; internal set; }
        public string FormatString { get; set; }
    }

    public delegate void GroupSummaryEvaluateEventHandler(object sender, GroupSummaryEvaluationEventArgs e);

    public class ContextMenuOpeningEventArgs : CancelEventArgs
    {
        internal ContextMenuOpeningEventArgs(object provider, RadDropDownMenu menu) { ContextMenuProvider = provider; ContextMenu = menu; }
        public object ContextMenuProvider { get; }
        public RadDropDownMenu ContextMenu { get; set; }
    }

    public delegate void ContextMenuOpeningEventHandler(object sender, ContextMenuOpeningEventArgs e);

    #endregion

    /// <summary>A grid: DataGridView with the Telerik surface the client uses.</summary>
    public class RadGridView : DataGridView
    {
        private readonly ToolStrip pagingStrip = new ToolStrip { Dock = DockStyle.None, GripStyle = ToolStripGripStyle.Hidden, Visible = false };
        private string selfKey, parentKey;
        private bool enableSorting = true;

        public RadGridView()
        {
            MasterTemplate = new MasterGridViewTemplate(this);
            Columns = new GridViewColumnCollection(this);
            Rows = new GridViewRowCollection(this);
            SelectedRows = new GridViewSelectedRowsCollection(this);
            Relations = new GridViewRelationCollection(this);
            TableElement = new GridTableElement(this);
            PagingPanelElement paging = new PagingPanelElement(pagingStrip);
            GridViewElement = new RadGridViewElement(paging);
            RootElement = new RootRadElement(this);
            RootElement.Children.Add(GridViewElement);
            Controls.Add(pagingStrip);
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // The new row is turned off here, whereas Telerik's AllowAddNewRow defaults to true.
            AllowUserToAddRows = false;
            BackgroundColor = SystemColors.Window;
            ShowCellToolTips = true;
        }

        internal DataGridViewColumnCollection InnerColumns { get { return base.Columns; } }

        /// <summary>The column of the given name, whatever its case (Mono's own lookup minds the case), or null.</summary>
        internal static DataGridViewColumn Find(DataGridViewColumnCollection columns, string name)
        {
            return columns.Cast<DataGridViewColumn>().FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }
        internal DataGridViewRowCollection InnerRows { get { return base.Rows; } }
        internal DataGridViewSelectedRowCollection InnerSelectedRows { get { return base.SelectedRows; } }

        public RootRadElement RootElement { get; }
        public MasterGridViewTemplate MasterTemplate { get; }
        public new GridViewColumnCollection Columns { get; }
        public new GridViewRowCollection Rows { get; }
        public new GridViewSelectedRowsCollection SelectedRows { get; }
        public GridViewRelationCollection Relations { get; }
        public GridTableElement TableElement { get; }
        public RadGridViewElement GridViewElement { get; }
        public SortDescriptorCollection SortDescriptors { get { return MasterTemplate.SortDescriptors; } }
        public new int RowCount { get { return Rows.Count; } }
        public new GridViewDataColumn CurrentColumn { get { return CurrentCell == null ? null : Columns[CurrentCell.ColumnIndex]; } }

        public bool EnableCustomDrawing { get; set; }
        public bool EnableCustomSorting { get; set; }
        public bool EnableAnalytics { get; set; }
        public bool EnableGestures { get; set; }
        public bool EnableTheming { get; set; }
        /// <summary>
        /// These flags are only stored in this stub and change nothing shown. In particular,
        /// Telerik's ShowGroupPanel shows the panel that columns are dragged to for grouping.
        /// </summary>
        public bool ShowGroupPanel { get; set; }
        public bool ShowCellErrors { get; set; }
        public bool ShowRowErrors { get; set; }
        public bool ShowHeaderCellButtons { get; set; }

        public bool AutoScroll
        {
            get { return ScrollBars != ScrollBars.None; }
            set { ScrollBars = value ? ScrollBars.Both : ScrollBars.None; }
        }

        /// <summary>
        /// Only the strip is shown or hidden here, and the rows are never split into pages.
        /// Telerik's EnablePaging shows one page of rows at a time.
        /// </summary>
        public bool EnablePaging
        {
            get { return pagingStrip.Visible; }
            set { pagingStrip.Visible = value; }
        }

        public bool AutoSizeRows
        {
            get { return AutoSizeRowsMode != DataGridViewAutoSizeRowsMode.None; }
            set { AutoSizeRowsMode = value ? DataGridViewAutoSizeRowsMode.DisplayedCells : DataGridViewAutoSizeRowsMode.None; }
        }

        public bool EnableSorting
        {
            get { return enableSorting; }
            set { enableSorting = value; ApplySortMode(); }
        }

        public new GridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get { return base.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill ? GridViewAutoSizeColumnsMode.Fill : GridViewAutoSizeColumnsMode.None; }
            set { base.AutoSizeColumnsMode = value == GridViewAutoSizeColumnsMode.Fill ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
        }

        public new event CellFormattingEventHandler CellFormatting;
        public event RowFormattingEventHandler RowFormatting;
        public event GridViewCellPaintEventHandler CellPaint;
        public new event GridViewCellEventHandler CellClick;
        public new event GridViewCellEventHandler CellValueChanged;
        /// <summary>
        /// SortChanged fires after every DataGridView sort. FilterChanged, GroupSummaryEvaluate and
        /// PageChanged are declared but never raised in this stub, whereas Telerik raises them as
        /// filters change, group headers are evaluated and pages turn.
        /// </summary>
        public event GridViewCollectionChangedEventHandler SortChanged;
        public event GridViewCollectionChangedEventHandler FilterChanged;
        public event GroupSummaryEvaluateEventHandler GroupSummaryEvaluate;
        public event ToolTipTextNeededEventHandler ToolTipTextNeeded;
        public event ContextMenuOpeningEventHandler ContextMenuOpening;
        public event EventHandler PageChanged;

        private void ApplySortMode()
        {
            foreach (DataGridViewColumn c in base.Columns)
                if (!enableSorting)
                    c.SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        private bool disposingGrid;

        /// <summary>Mono's grid clears its selection as it is disposed: that raises no SelectionChanged here (handlers
        /// read the selected rows, and there are none).</summary>
        protected override void Dispose(bool disposing)
        {
            disposingGrid = true;
            base.Dispose(disposing);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            if (!disposingGrid)
                base.OnSelectionChanged(e);
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            base.OnColumnAdded(e);
            GridViewColumn.Of(e.Column);
            if (!enableSorting)
                e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>The cell element shown for a cell (row -1 is the header row).</summary>
        internal GridCellElement CellElement(int row, int column, object value)
        {
            GridViewColumn col = column >= 0 ? GridViewColumn.Of(base.Columns[column]) : null;
            GridCellElement cell;
            if (row < 0)
                cell = HeaderElement(col);
            else
                cell = new GridDataCellElement(col, new GridRowElement(GridViewRowInfo.Of(base.Rows[row])));
            cell.Value = value;
            cell.RowIndex = row;
            cell.Text = row < 0 && col != null ? base.Columns[column].HeaderText : Convert.ToString(value, CultureInfo.CurrentCulture);
            if (row >= 0 && column >= 0)
                cell.Bounds = GetCellDisplayRectangle(column, row, false);
            else if (column >= 0)
                cell.Bounds = GetCellDisplayRectangle(column, -1, false);
            return cell;
        }

        private readonly Dictionary<DataGridViewColumn, GridHeaderCellElement> headers = new Dictionary<DataGridViewColumn, GridHeaderCellElement>();

        /// <summary>The header element of a column, of the type the column asks for; kept so that its children keep their state.</summary>
        private GridCellElement HeaderElement(GridViewColumn col)
        {
            if (col == null)
                return new GridHeaderCellElement(null, new GridTableHeaderRowElement());
            GridHeaderCellElement h;
            if (!headers.TryGetValue(col.Column, out h))
            {
                Type t = col.GetCellType(new GridViewTableHeaderRowInfo());
                GridTableHeaderRowElement rowElement = new GridTableHeaderRowElement();
                h = typeof(GridHeaderCellElement).IsAssignableFrom(t) ? (GridHeaderCellElement)Activator.CreateInstance(t, col, rowElement) : null;
                if (h == null || !h.IsCompatible(col, rowElement))
                    h = new GridHeaderCellElement(col, rowElement);
                h.Owner = this;
                headers[col.Column] = h;
            }
            return h;
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            GridCellElement cell = CellElement(e.RowIndex, e.ColumnIndex, e.Value);
            GridViewDataColumn col = Columns[e.ColumnIndex];
            if (!string.IsNullOrEmpty(col.FormatString) && e.Value != null && !(e.Value is DBNull))
                cell.Text = string.Format(col.FormatInfo ?? CultureInfo.CurrentCulture, col.FormatString, e.Value);
            string text = cell.Text;
            // RowFormatting is raised once for every formatted cell, with a new row element each
            // time, rather than once per row element as in Telerik. Only the row's fill colour is
            // applied, and only to the cell being formatted.
            if (RowFormatting != null)
            {
                RowFormattingEventArgs re = new RowFormattingEventArgs(cell.RowElement);
                RowFormatting(this, re);
                if (re.RowElement.DrawFill && !re.RowElement.BackColor.IsEmpty)
                    e.CellStyle.BackColor = re.RowElement.BackColor;
            }
            CellFormatting?.Invoke(this, new CellFormattingEventArgs(cell));
            if (cell.Text != text || !string.IsNullOrEmpty(col.FormatString) || !cell.DrawText)
            {
                e.Value = cell.DrawText ? cell.Text : string.Empty;
                e.FormattingApplied = true;
            }
            if (cell.Font != null) e.CellStyle.Font = cell.Font;
            if (!cell.ForeColor.IsEmpty) e.CellStyle.ForeColor = cell.ForeColor;
            if (cell.DrawFill && !cell.BackColor.IsEmpty) e.CellStyle.BackColor = cell.BackColor;
            if (cell.TextAlignment != 0) e.CellStyle.Alignment = GridViewColumn.ToCellAlignment(cell.TextAlignment);
            if (cell.TextWrap) e.CellStyle.WrapMode = DataGridViewTriState.True;
            DataGridViewCell gridCell = base.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (gridCell.ToolTipText != (cell.ToolTipText ?? ""))
                gridCell.ToolTipText = cell.ToolTipText ?? "";
        }

        protected override void OnCellToolTipTextNeeded(DataGridViewCellToolTipTextNeededEventArgs e)
        {
            base.OnCellToolTipTextNeeded(e);
            if (ToolTipTextNeeded == null || e.ColumnIndex < 0)
                return;
            object value = e.RowIndex >= 0 ? base.Rows[e.RowIndex].Cells[e.ColumnIndex].FormattedValue : null;
            GridCellElement cell = CellElement(e.RowIndex, e.ColumnIndex, value);
            cell.ToolTipText = e.ToolTipText;
            ToolTipTextNeededEventArgs te = new ToolTipTextNeededEventArgs(cell, e.ToolTipText);
            ToolTipTextNeeded(cell, te);
            e.ToolTipText = te.ToolTipText;
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.Handled || e.ColumnIndex < 0)
                return;
            GridCellElement cell = CellElement(e.RowIndex, e.ColumnIndex, e.Value);
            bool custom = EnableCustomDrawing && CellPaint != null;
            bool tree = selfKey != null && e.RowIndex >= 0 && e.ColumnIndex == FirstVisibleColumn();
            if (!custom && !tree && cell.Children.Count == 0)
                return;
            if (tree)
                PaintTreeCell(e);
            else
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
            cell.Bounds = e.CellBounds;
            if (cell.Children.Count > 0)
                cell.PaintTree(e.Graphics);
            if (custom)
            {
                // the handlers paint in the cell's own coordinates, its origin at the cell's top left
                System.Drawing.Drawing2D.GraphicsState state = e.Graphics.Save();
                e.Graphics.TranslateTransform(e.CellBounds.X, e.CellBounds.Y);
                cell.Bounds = new Rectangle(Point.Empty, e.CellBounds.Size);
                CellPaint(this, new GridViewCellPaintEventArgs(cell, e.Graphics));
                cell.Bounds = e.CellBounds;
                e.Graphics.Restore(state);
            }
            e.Handled = true;
        }

        private LightVisualElement hovered;

        /// <summary>Hands mouse moves over a header to the child element under the pointer.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            HitTestInfo hit = HitTest(e.X, e.Y);
            LightVisualElement over = null;
            if (hit.Type == DataGridViewHitTestType.ColumnHeader && headers.TryGetValue(base.Columns[hit.ColumnIndex], out GridHeaderCellElement h))
                over = h.ChildAt(e.Location);
            if (over != hovered)
            {
                hovered?.RaiseMouseLeave();
                hovered = over;
                hovered?.RaiseMouseEnter();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (hovered != null)
            {
                hovered.RaiseMouseUp(e);
                return;
            }
            base.OnMouseUp(e);
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (selfKey != null && e.Button == MouseButtons.Left && e.RowIndex >= 0 && e.ColumnIndex == FirstVisibleColumn()
                && e.X < (Depth(e.RowIndex) + 1) * Indent && HasChildren(base.Rows[e.RowIndex]))
            {
                object key = Key(base.Rows[e.RowIndex], selfKey);
                if (!collapsed.Remove(key))
                    collapsed.Add(key);
                ApplyCollapsed();
            }
            base.OnCellMouseClick(e);
            OnCellRightClick(e);
        }

        /// <summary>Mono hands a click on a column header here rather than to OnCellMouseClick.</summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                OnCellRightClick(e);
                return;
            }
            base.OnColumnHeaderMouseClick(e);
        }

        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            if (hovered != null)
                return;
            CellClick?.Invoke(this, new GridViewCellEventArgs(e.RowIndex >= 0 ? GridViewRowInfo.Of(base.Rows[e.RowIndex]) : null,
                e.ColumnIndex >= 0 ? GridViewColumn.Of(base.Columns[e.ColumnIndex]) : null));
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                CellValueChanged?.Invoke(this, new GridViewCellEventArgs(GridViewRowInfo.Of(base.Rows[e.RowIndex]), GridViewColumn.Of(base.Columns[e.ColumnIndex])));
        }

        protected override void OnSorted(EventArgs e)
        {
            base.OnSorted(e);
            if (grouping != null && SortedColumn != groupColumn)
                GroupBy(null);
            SortDescriptors.Clear();
            if (SortedColumn != null)
                SortDescriptors.Add(new SortDescriptor(string.IsNullOrEmpty(SortedColumn.DataPropertyName) ? SortedColumn.Name : SortedColumn.DataPropertyName,
                    SortOrder == SortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending));
            SortChanged?.Invoke(this, new GridViewCollectionChangedEventArgs(MasterTemplate));
        }

        /// <summary>Opens the context menu of the cell under the pointer, after the handlers had their say; a column header's
        /// menu sorts and groups by its column.</summary>
        private void OnCellRightClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            if (e.RowIndex >= 0 ? !MasterTemplate.AllowCellContextMenu : !MasterTemplate.AllowColumnHeaderContextMenu)
                return;
            object provider = e.ColumnIndex >= 0 ? CellElement(e.RowIndex, e.ColumnIndex, e.RowIndex >= 0 ? base.Rows[e.RowIndex].Cells[e.ColumnIndex].Value : null) : null;
            ContextMenuOpeningEventArgs ce = new ContextMenuOpeningEventArgs(provider, new RadDropDownMenu());
            if (e.RowIndex < 0 && e.ColumnIndex >= 0)
                HeaderMenu(base.Columns[e.ColumnIndex], ce.ContextMenu);
            ContextMenuOpening?.Invoke(this, ce);
            if (!ce.Cancel && ce.ContextMenu != null && ce.ContextMenu.Items.Count > 0)
                ce.ContextMenu.Show(this, PointToClient(Cursor.Position));
        }

        private void HeaderMenu(DataGridViewColumn column, RadDropDownMenu menu)
        {
            GridViewDataColumn col = (GridViewDataColumn)GridViewColumn.Of(column);
            if (col.AllowSort && enableSorting)
            {
                // These menu texts are fixed English strings, unlike Telerik, whose header menu
                // takes its texts from the localization provider.
                RadMenuItem up = new RadMenuItem("Sort Ascending"), down = new RadMenuItem("Sort Descending");
                up.Click += (s, e) => Sort(column, ListSortDirection.Ascending);
                down.Click += (s, e) => Sort(column, ListSortDirection.Descending);
                menu.Items.AddRange(up, down);
            }
            if (MasterTemplate.EnableGrouping && col.AllowGroup)
            {
                RadMenuItem group = new RadMenuItem("Group by this column");
                group.Click += (s, e) => GroupBy(column);
                menu.Items.Add(group);
            }
            if (grouping != null)
            {
                RadMenuItem ungroup = new RadMenuItem("Ungroup");
                ungroup.Click += (s, e) => GroupBy(null);
                menu.Items.Add(ungroup);
            }
        }

        #region Grouping

        private GroupDescriptor grouping;
        private DataGridViewColumn groupColumn;

        /// <summary>Groups the rows by a column (null ungroups): they are sorted by it, and a band under each group names its value.</summary>
        internal void GroupBy(DataGridViewColumn column)
        {
            groupColumn = column;
            grouping = column == null ? null : new GroupDescriptor(column.Name);
            if (column != null && column.SortMode != DataGridViewColumnSortMode.NotSortable)
                Sort(column, ListSortDirection.Ascending);
            ApplyGrouping();
        }

        internal DataGroup GroupOf(DataGridViewRow row)
        {
            if (grouping == null || row.Index < 0)
                return null;
            return new DataGroup { GroupDescriptor = grouping, Key = row.Cells[groupColumn.Index].Value };
        }

        /// <summary>The last row of each group gets a band below it (a row's divider is part of its height).</summary>
        private void ApplyGrouping()
        {
            List<DataGridViewRow> rows = base.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow && r.Visible).ToList();
            int band = Font.Height + 6;
            for (int i = 0; i < rows.Count; i++)
            {
                bool last = grouping != null && (i == rows.Count - 1 || !Equals(GroupOf(rows[i]).Key, GroupOf(rows[i + 1]).Key));
                if (last == (rows[i].DividerHeight > 0))
                    continue;
                rows[i].DividerHeight = last ? band : 0;
                rows[i].Height = RowTemplate.Height + rows[i].DividerHeight;
            }
            Invalidate();
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            DataGridViewRow row = base.Rows[e.RowIndex];
            if (grouping == null || row.DividerHeight == 0)
                return;
            object key = GroupOf(row).Key;
            int count = base.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow && r.Visible && Equals(GroupOf(r).Key, key));
            Rectangle band = new Rectangle(e.RowBounds.Left, e.RowBounds.Bottom - row.DividerHeight, e.RowBounds.Width, row.DividerHeight);
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, band);
            TextRenderer.DrawText(e.Graphics, groupColumn.HeaderText + ": " + Convert.ToString(key, CultureInfo.CurrentCulture) + " (" + count + ")",
                Font, band, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }

        #endregion

        /// <summary>The paging strip runs along the bottom edge.</summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            pagingStrip.SetBounds(0, ClientSize.Height - pagingStrip.Height, ClientSize.Width, pagingStrip.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Rows.Count == 0 && !string.IsNullOrEmpty(TableElement.Text))
                TextRenderer.DrawText(e.Graphics, TableElement.Text, Font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            ApplySortMode();
            ApplyCollapsed();
            if (grouping != null && !base.Columns.Contains(groupColumn))
                GroupBy(null);
            else if (grouping != null)
                ApplyGrouping();
            Invalidate();
        }

        #region Self reference

        private const int Indent = 14;
        private readonly HashSet<object> collapsed = new HashSet<object>();

        internal void SetSelfReference(string key, string parent)
        {
            selfKey = key;
            parentKey = parent;
            collapsed.Clear();
            ApplyCollapsed();
            Invalidate();
        }

        private bool HasChildren(DataGridViewRow row)
        {
            object k = Key(row, selfKey);
            return k != null && base.Rows.Cast<DataGridViewRow>().Any(r => Equals(Key(r, parentKey), k));
        }

        /// <summary>Hides the rows under a collapsed parent.</summary>
        private void ApplyCollapsed()
        {
            if (selfKey == null && collapsed.Count == 0)
                return;
            CurrencyManager cm = BindingContext != null && DataSource != null ? (CurrencyManager)BindingContext[DataSource, DataMember] : null;
            cm?.SuspendBinding();
            foreach (DataGridViewRow r in base.Rows)
            {
                if (r.IsNewRow)
                    continue;
                bool hidden = false;
                DataGridViewRow at = r;
                HashSet<DataGridViewRow> seen = new HashSet<DataGridViewRow>();
                while (selfKey != null && seen.Add(at) && (at = ParentOf(at)) != null)
                    hidden |= collapsed.Contains(Key(at, selfKey));
                if (r.Visible == hidden)
                    r.Visible = !hidden;
            }
            cm?.ResumeBinding();
        }

        private DataGridViewRow ParentOf(DataGridViewRow row)
        {
            object p = Key(row, parentKey);
            if (p == null || p is DBNull)
                return null;
            return base.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r != row && Equals(Key(r, selfKey), p));
        }

        /// <summary>Draws the first cell of a tree row: indented by depth, with a +/- box on rows that have children.</summary>
        private void PaintTreeCell(DataGridViewCellPaintingEventArgs e)
        {
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border | DataGridViewPaintParts.SelectionBackground);
            DataGridViewRow row = base.Rows[e.RowIndex];
            int depth = Depth(e.RowIndex);
            Rectangle r = e.CellBounds;
            if (HasChildren(row))
            {
                Rectangle box = new Rectangle(r.X + depth * Indent + 2, r.Y + (r.Height - 9) / 2, 8, 8);
                e.Graphics.FillRectangle(Brushes.White, box);
                e.Graphics.DrawRectangle(Pens.Gray, box);
                e.Graphics.DrawLine(Pens.Black, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
                if (collapsed.Contains(Key(row, selfKey)))
                    e.Graphics.DrawLine(Pens.Black, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
            }
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            Rectangle text = Rectangle.FromLTRB(r.X + (depth + 1) * Indent, r.Y, r.Right - 2, r.Bottom);
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue, CultureInfo.CurrentCulture), e.CellStyle.Font, text,
                selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        private int FirstVisibleColumn()
        {
            DataGridViewColumn c = base.Columns.Cast<DataGridViewColumn>().Where(x => x.Visible).OrderBy(x => x.DisplayIndex).FirstOrDefault();
            return c == null ? -1 : c.Index;
        }

        private object Key(DataGridViewRow row, string column)
        {
            if (column == null || !base.Columns.Contains(column))
                return null;
            return row.Cells[column].Value;
        }

        /// <summary>How many parents a row has, following the parent key through the rows.</summary>
        private int Depth(int rowIndex)
        {
            Dictionary<object, DataGridViewRow> byKey = new Dictionary<object, DataGridViewRow>();
            foreach (DataGridViewRow r in base.Rows)
            {
                object k = Key(r, selfKey);
                if (k != null && !(k is DBNull) && !byKey.ContainsKey(k))
                    byKey[k] = r;
            }
            int depth = 0;
            DataGridViewRow row = base.Rows[rowIndex];
            HashSet<DataGridViewRow> seen = new HashSet<DataGridViewRow>();
            while (seen.Add(row))
            {
                object p = Key(row, parentKey);
                if (p == null || p is DBNull || !byKey.TryGetValue(p, out DataGridViewRow parent))
                    break;
                row = parent;
                depth++;
            }
            return depth;
        }

        #endregion
    }
}
