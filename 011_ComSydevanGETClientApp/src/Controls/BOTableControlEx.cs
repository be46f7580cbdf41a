using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Com.BelroNex;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.MessagingLayer;
using Telerik.WinControls.UI;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// The table of the dashboards: a BOTableControl that also pages its rows (CurrentPageNumber,
    /// RecordCount rows a page; each page asked through MoreDataButtonClicked), shows the child
    /// objects of a row (QueryChildElementsFunction, in the child columns) when its row header is
    /// clicked, and lets a column's related columns be shown or hidden by a double click on its
    /// header (EnableExpandCollapseColumns).
    /// </summary>
    public class BOTableControlEx : BOTableControl
    {
        private const string RecordsPerPageKey = "Tables.RecordsPerPage";
        private static readonly int[] PageSizes = { 25, 50, 100, 200 };

        private readonly ToolStripButton btnPrevious;
        private readonly ToolStripButton btnNext;
        private readonly ToolStripLabel lblPage;
        private readonly ToolStripComboBox comboRecords;
        private readonly Dictionary<BO, List<DataGridViewRow>> expanded = new Dictionary<BO, List<DataGridViewRow>>();
        private List<BOColumn> childColumns;
        private BODef childType;
        private int currentPage;
        private int totalPages;
        private int totalRows;

        public BOTableControlEx()
        {
            btnPrevious = new ToolStripButton("<");
            btnPrevious.Click += (s, e) => GoToPage(currentPage - 1);
            lblPage = new ToolStripLabel();
            btnNext = new ToolStripButton(">");
            btnNext.Click += (s, e) => GoToPage(currentPage + 1);
            comboRecords = new ToolStripComboBox();
            comboRecords.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (int size in PageSizes)
                comboRecords.Items.Add(size);
            int saved = Messaging.SettingsData == null ? PageSizes[0] : Messaging.SettingsData.GetValueOrDefault(RecordsPerPageKey, PageSizes[0]);
            comboRecords.SelectedItem = PageSizes.Contains(saved) ? saved : PageSizes[0];
            comboRecords.SelectedIndexChanged += (s, e) => GoToPage(1);
            toolbar.Items.AddRange(new ToolStripItem[] { new ToolStripSeparator(), btnPrevious, lblPage, btnNext, comboRecords });
            EnableExpandCollapseColumns = true;
            grid.RowHeaderMouseClick += OnRowHeaderClick;
            grid.ColumnHeaderMouseDoubleClick += OnColumnHeaderDoubleClick;
            UpdatePager();
        }

        /// <summary>
        /// The image lists of the icon libraries, by library name.
        /// </summary>
        public static IDictionary<string, ImageList> ImageLibraries { get; set; }

        #region Appearance
        [DefaultValue(false)]
        public bool ShowToolBar
        {
            get { return ShowToolbar; }
            set { ShowToolbar = value; }
        }

        /// <summary>
        /// Shows the toolbar with its page buttons only.
        /// </summary>
        public void ShowToolbarWithPaginationOnly()
        {
            foreach (ToolStripItem item in toolbar.Items)
                item.Visible = item == btnPrevious || item == lblPage || item == btnNext || item == comboRecords;
            ShowToolbar = true;
        }

        [DefaultValue(false)]
        public bool ShowRowHeaderColumn
        {
            get { return grid.RowHeadersVisible; }
            set { grid.RowHeadersVisible = value; }
        }

        /// <summary>
        /// The font of the numeric cells.
        /// </summary>
        public Font MonospaceFont { get; set; }

        [DefaultValue(true)]
        public bool EnableExpandCollapseColumns { get; set; }

        /// <summary>
        /// Sorts the image columns by the values the images stand for.
        /// </summary>
        [DefaultValue(false)]
        public bool IsCustomSortForArrowScoreIcon { get; set; }
        #endregion

        #region Paging
        /// <summary>
        /// The page shown, from 1 (0 before any paging information came).
        /// </summary>
        [DefaultValue(0)]
        public int CurrentPageNumber
        {
            get { return currentPage; }
            set
            {
                currentPage = value;
                UpdatePager();
            }
        }

        /// <summary>
        /// The number of rows of a page.
        /// </summary>
        [Browsable(false)]
        public int RecordCount
        {
            get { return (int)comboRecords.SelectedItem; }
        }

        /// <summary>
        /// Tells the pager how many rows and pages the whole result has.
        /// </summary>
        public void AssignPagingInformation(int totalRows, int totalPages)
        {
            this.totalRows = totalRows;
            this.totalPages = totalPages;
            if (currentPage == 0 && totalPages > 0)
                currentPage = 1;
            UpdatePager();
        }

        /// <summary>
        /// Keeps the chosen page size in the user's settings.
        /// </summary>
        public void SaveUserRecordsSettings()
        {
            if (Messaging.SettingsData != null)
                Messaging.SettingsData.SetValue(RecordsPerPageKey, RecordCount);
        }

        private void GoToPage(int page)
        {
            if (page < 1 || (totalPages > 0 && page > totalPages))
                return;
            currentPage = page;
            UpdatePager();
            OnMoreDataRequested();
        }

        private void UpdatePager()
        {
            lblPage.Text = string.Format("{0} / {1} ({2})", currentPage, totalPages, totalRows);
            btnPrevious.Enabled = currentPage > 1;
            btnNext.Enabled = currentPage < totalPages;
        }
        #endregion

        #region Child rows and columns
        /// <summary>
        /// Gives the child objects of a row; null when rows have none.
        /// </summary>
        [Browsable(false), DefaultValue(null)]
        public Func<BO, IEnumerable<BO>> QueryChildElementsFunction { get; set; }

        /// <summary>
        /// The columns in which child objects of the given type are shown.
        /// </summary>
        public void SetChildCustomColumns(BODef childType, List<BOColumn> columns)
        {
            this.childType = childType;
            childColumns = columns;
        }

        private void OnRowHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || QueryChildElementsFunction == null || childColumns == null)
                return;
            BO parent = grid.Rows[e.RowIndex].Tag as BO;
            if (parent == null)
                return;
            List<DataGridViewRow> rows;
            if (expanded.TryGetValue(parent, out rows))
            {
                foreach (DataGridViewRow r in rows)
                    grid.Rows.Remove(r);
                expanded.Remove(parent);
                return;
            }
            rows = new List<DataGridViewRow>();
            int index = e.RowIndex;
            foreach (BO child in QueryChildElementsFunction(parent) ?? new BO[0])
            {
                if (childType != null && child.Type != childType)
                    continue;
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(grid);
                for (int i = 0; i < childColumns.Count && i < row.Cells.Count; i++)
                    row.Cells[i].Value = CellValue(childColumns[i], child);
                row.Tag = child;
                row.DefaultCellStyle.BackColor = SystemColors.Control;
                grid.Rows.Insert(++index, row);
                rows.Add(row);
            }
            expanded.Add(parent, rows);
        }

        private void OnColumnHeaderDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            BOColumn col = grid.Columns[e.ColumnIndex].Tag as BOColumn;
            if (!EnableExpandCollapseColumns || col == null || !col.RelatedColumns.Any())
                return;
            foreach (DataGridViewColumn c in grid.Columns)
            {
                BOColumn related = c.Tag as BOColumn;
                if (related != null && col.IsRelatedColumn(related))
                    c.Visible = !c.Visible;
            }
        }
        #endregion

        protected override void OnSortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            BOColumn col = e.Column.Tag as BOColumn;
            if (IsCustomSortForArrowScoreIcon && e.CellValue1 is Image && col != null && col.PropertyDef != null)
            {
                IComparable a = (grid.Rows[e.RowIndex1].Tag as BO)[col.PropertyDef.Name] as IComparable;
                object b = (grid.Rows[e.RowIndex2].Tag as BO)[col.PropertyDef.Name];
                e.SortResult = a == null ? (b == null ? 0 : -1) : b == null ? 1 : a.CompareTo(b);
                e.Handled = true;
                return;
            }
            base.OnSortCompare(sender, e);
        }

        protected override void AddRow(BO bo)
        {
            base.AddRow(bo);
            if (MonospaceFont != null)
            {
                foreach (DataGridViewCell cell in grid.Rows[grid.Rows.Count - 1].Cells)
                    if (cell.Value is int || cell.Value is double || cell.Value is decimal)
                        cell.Style.Font = MonospaceFont;
            }
        }

        /// <summary>
        /// Paints an alert bullet in a grid cell: a disc of the given width, coloured along the
        /// gradient by the value normalized to 0..1 (read from the other end unless reverse, as the
        /// business card does), or in nullColor when there is no value.
        /// </summary>
        public static void PaintAlertIndicator(GridViewCellPaintEventArgs e, int bulletWidth, ColorGradient gradient, Color nullColor, double? normalizedValue, bool reverse)
        {
            Color color = nullColor;
            if (normalizedValue.HasValue && !double.IsNaN(normalizedValue.Value))
            {
                double v = Math.Max(0, Math.Min(1, normalizedValue.Value));
                color = gradient.GetColor(reverse ? v : 1 - v);
            }
            Rectangle cell = e.Cell.Bounds;
            Rectangle bullet = new Rectangle(cell.Left + 2, cell.Top + (cell.Height - bulletWidth) / 2, bulletWidth, bulletWidth);
            SmoothingMode old = e.Graphics.SmoothingMode;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (Brush b = new SolidBrush(color))
                e.Graphics.FillEllipse(b, bullet);
            e.Graphics.DrawEllipse(Pens.Gray, bullet);
            e.Graphics.SmoothingMode = old;
        }
    }
}
