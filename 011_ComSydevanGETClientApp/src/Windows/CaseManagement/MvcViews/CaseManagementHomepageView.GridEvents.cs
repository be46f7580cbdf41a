/*
 * Backs the case management home view's grids and filter panel. ReloadData runs LoadView on a
 * BackgroundWorker. Its completion handler then rebuilds components, data and the filter list,
 * restores any filter the case detail window carried back, and reports errors. The grid handlers
 * set cell text, tooltips and custom painting for rgCases, build context menus for the three
 * grids, and turn a sort change into a new search from page 1. SetFilterValues writes a
 * CaseMgmtFilter into every filter control, while ValidateFilter and the page and date validators
 * decide whether save, erase and page entry are allowed. CmFilter is the shared state that reload,
 * sorting and the detail window read and replace.
 */
namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    using Com.Sydevan.GET.AdminLayer;
    using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities;
    using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
    using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
    using Com.Sydevan.GET.ClientApp.Controls;
    using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
    using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
    using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
    using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
    using Com.Sydevan.GET.MessagingLayer;
    using Com.Sydevan.GET.ClientApp.Windows.Abstract;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using Telerik.WinControls;
    using Telerik.WinControls.UI;

    public partial class CaseManagementHomepageView : GETEntityWindow, ICmHomeView, ICmView
    {
        /// <summary>
        /// Shows the wait window, then sets CmFilter to tempFilter, or keeps the current filter
        /// when tempFilter is null, and starts the background load. The completion handler closes
        /// the wait window after the view is rebuilt.
        /// </summary>
        private void ReloadData(CaseMgmtFilter tempFilter)
        {
            ShowWaitWindow(_T("m_loadingCmHome"));

            CmFilter = tempFilter ?? CmFilter;
            using (var backgroundWorker = new BackgroundWorker())
            {
                backgroundWorker.WorkerReportsProgress = true;
                backgroundWorker.WorkerSupportsCancellation = false;
                // LoadView runs on a worker thread, so all control updates are left to
                // RunWorkerCompleted. BackgroundWorker raises that event on the thread that
                // started it.
                backgroundWorker.DoWork += (sender, e) => { LoadView(); };
                backgroundWorker.RunWorkerCompleted += (sender1, e1) =>
                    {
                        // When the user is no longer connected the handler stops here. No controls
                        // are rebuilt and no error from LoadView is shown.
                        if (!Messaging.UserConnected)
                        {
                            return;
                        }

                        InitializeHomeComponents();
                        FillData();
                        ReloadFilters();

                        // A filter that ShowCaseDetailWindow stored on the detail window is
                        // restored here. The drop-down selects the item named by its FilterName,
                        // or index 0 when IndexOf gives -1. The values go into the controls, and
                        // the reference is cleared so the next reload does not apply it again.
                        if (casedetailWnd != null && casedetailWnd.CMFilter != null)
                        {
                            radDropDownListFilter.SelectedIndex = radDropDownListFilter.Items.IndexOf(casedetailWnd.CMFilter.FilterName) > -1 ? radDropDownListFilter.Items.IndexOf(casedetailWnd.CMFilter.FilterName) : 0;
                            SetFilterValues(casedetailWnd.CMFilter);
                            casedetailWnd.CMFilter = null;
                        }
                        // CmFilter is replaced by the object behind the selected drop-down item,
                        // so a tempFilter only lasts through LoadView. This line needs a selected
                        // item.
                        CmFilter = (CaseMgmtFilter)radDropDownListFilter.SelectedItem.Value;
                        Translate();
                        CloseWaitWindow();
                        Update();
                        Refresh();
                        Invalidate();
                        // Errors from LoadView are reported only after the view has been
                        // refreshed. An Abort result from the error dialog exits the application.
                        if (e1.Error != null)
                        {
                            if (ErrorDialog.ShowException(this, e1.Error, Severity.Low) == DialogResult.Abort)
                            {
                                Application.Exit();
                            }

                            return;
                        }

                        // A cancelled run shows an exclamation message box that uses the loading
                        // key as its title.
                        if (e1.Cancelled)
                        {
                            GETMessageBox.Show(_T("m_loadingCmHome"), _T("m_OperationCancelledMessage"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, null, false);
                        }
                    };
                backgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Clears the view, then selects the default outstanding-cases filter in the drop-down by
        /// its name.
        /// </summary>
        private void ResetSearchCases()
        {
            ResetView(true);
            radDropDownListFilter.SelectedIndex = radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName);
        }

        /// <summary>
        /// Formats rgCases data rows only, from column index 1 on. A cell whose row value is null
        /// keeps its default look.
        /// </summary>
        private void rgCases_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.ColumnIndex >= 1 && e.RowIndex >= 0)
            {
                if (e.Row.Cells[e.ColumnIndex].Value == null)
                {
                    return;
                }

                if (e.Column.Name.Equals("m_casetitle"))
                {
                    ((LightVisualElement)e.CellElement).TextAlignment = ContentAlignment.MiddleLeft;
                }
                else if (e.Column.Name.Equals("m_casestatus"))
                {
                    // The status key is "m_" followed by the cell value, so a value X is shown as
                    // the _T result for m_X.
                    e.CellElement.Text = _T($"m_{e.CellElement.Value}");
                }
                else if (e.Column.Name.Equals("m_entitytype"))
                {
                    // The entity type uses the key pattern m_entity_{0} with the cell value.
                    e.CellElement.Text = _T("m_entity_{0}", e.CellElement.Value);
                }
                else if (e.Column.Name.Equals("m_overallscore"))
                {
                    ((LightVisualElement)e.CellElement).TextAlignment = ContentAlignment.MiddleRight;
                }
                else if (e.Column.Name.Equals("m_blackwhitelistedind"))
                {
                    ((LightVisualElement)e.CellElement).DrawText = false;

                    // The two checks are separate. Tag "W" sets the m_closed_w tooltip, tag "B"
                    // sets m_closed_b, and any other tag leaves the tooltip unchanged.
                    if (e.CellElement.Tag != null && !string.IsNullOrEmpty(e.CellElement.Tag.ToString())
                        && e.CellElement.Tag.ToString().Equals("W"))
                    {
                        e.CellElement.ToolTipText = _T("m_closed_w");
                    }

                    if (e.CellElement.Tag != null && !string.IsNullOrEmpty(e.CellElement.Tag.ToString())
                        && e.CellElement.Tag.ToString().Equals("B"))
                    {
                        e.CellElement.ToolTipText = _T("m_closed_b");
                    }
                }
                else
                {
                    // For every other column the tooltip repeats the displayed text, so a cut-off
                    // value can be read in full.
                    e.CellElement.ToolTipText = e.CellElement.Text;
                }
            }
        }

        /// <summary>
        /// Paints extra content in rgCases data rows. The column name comes from the cell's column
        /// or, failing that, from the first group name of a group row's descriptor. Black/white
        /// list cells holding White or Black get a small flag. Overall score cells get an alert
        /// indicator built from hidden helper cells in the same row.
        /// </summary>
        private void rgCases_CellPaint(object sender, GridViewCellPaintEventArgs e)
        {
            if (e.Cell.RowIndex < 0)
            {
                return;
            }

            var colName = string.Empty;

            if (e.Cell.ColumnInfo != null && !string.IsNullOrEmpty(e.Cell.ColumnInfo.Name))
            {
                colName = e.Cell.ColumnInfo.Name;
            }
            else if (e.Cell.RowInfo.Group != null && e.Cell.RowInfo.Group.GroupDescriptor != null
                && e.Cell.RowInfo.Group.GroupDescriptor.GroupNames != null && e.Cell.RowInfo.Group.GroupDescriptor.GroupNames.Any()
                && !string.IsNullOrEmpty(e.Cell.RowInfo.Group.GroupDescriptor.GroupNames.First().PropertyName))
            {
                colName = e.Cell.RowInfo.Group.GroupDescriptor.GroupNames.First().PropertyName;
            }

            if (colName == "m_blackwhitelistedind" && e.Cell.Value != null)
            {
                if (e.Cell.Value.Equals(BLackWhiteListEnum.White.ToString()) ||
                    e.Cell.Value.Equals(BLackWhiteListEnum.Black.ToString()))
                {
                    // The raw value is copied into the cell's Tag before drawing.
                    e.Cell.Tag = e.Cell.Value;
                    e.Graphics.InterpolationMode = InterpolationMode.Bicubic;

                    SolidBrush brush = new SolidBrush(Color.Blue);
                    FillMode fill = System.Drawing.Drawing2D.FillMode.Winding;
                    // The flag is a triangle at (10,5), (20,10), (10,13), relative to the cell's
                    // graphics. It is filled white or black and outlined in black, with a pole
                    // drawn from (10,13) down to (10,17).
                    PointF point1 = new PointF(10.0f, 5.0f);
                    PointF point2 = new PointF(20.0f, 10.0f);
                    PointF point3 = new PointF(10.0f, 13.0f);
                    PointF point4 = new PointF(10.0f, 17.0f);
                    PointF[] starPoints = { point1, point2, point3 };

                    if (e.Cell.Tag.ToString().Equals(BLackWhiteListEnum.White.ToString()))
                    {
                        brush = new SolidBrush(Color.White);
                    }
                    else
                    {
                        brush = new SolidBrush(Color.Black);
                    }

                    e.Graphics.FillPolygon(brush, starPoints, fill);
                    e.Graphics.DrawLine(Pens.Black, point3, point4);

                    e.Graphics.DrawPolygon(Pens.Black, starPoints);
                    // Interpolation goes back to Default before returning, so later painting on
                    // the same Graphics is not affected.
                    e.Graphics.InterpolationMode = InterpolationMode.Default;
                    return;
                }
            }

            // The indicator is drawn only when the m_os_reverseGrad, m_os_minval and m_os_maxVal
            // cells exist and all four values parse. If any parse fails, no indicator is drawn.
            if (colName == "m_overallscore" && e.Cell.Value != null)
            {
                e.Cell.Tag = e.Cell.Value;

                if (rgCases.Rows[e.Cell.RowIndex].Cells["m_os_reverseGrad"] != null
                    && rgCases.Rows[e.Cell.RowIndex].Cells["m_os_minval"] != null
                    && rgCases.Rows[e.Cell.RowIndex].Cells["m_os_maxVal"] != null
                    && double.TryParse(e.Cell.Value.ToString(), out var angle)
                    && bool.TryParse(rgCases.Rows[e.Cell.RowIndex].Cells["m_os_reverseGrad"].Value.ToString(), out var reverse)
                    && double.TryParse(rgCases.Rows[e.Cell.RowIndex].Cells["m_os_minval"].Value.ToString(), out var minVal)
                    && double.TryParse(rgCases.Rows[e.Cell.RowIndex].Cells["m_os_maxVal"].Value.ToString(), out var maxVal))
                {
                    // NormalizeValue gets the raw cell value with the row's minimum and maximum.
                    // Its result goes to the indicator painter together with the reverse flag and
                    // the view's bulletWidth and gradient fields.
                    var currValMod = NormalizeValue(e.Cell.Value, minVal, maxVal);

                    BOTableControlEx.PaintAlertIndicator(e, bulletWidth, gradient, Color.Silver, currValMod, reverse);
                }
            }
        }

        /// <summary>
        /// Only when rgCases has rows, the default menu is cleared and replaced by copy case
        /// number, a separator and display case. With no rows the menu is left as it is. The
        /// leading "&amp;" marks an access key in the item text.
        /// </summary>
        private void rgCases_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            if (rgCases.Rows.Count > 0)
            {
                e.ContextMenu.Items.Clear();
                var separator = new RadMenuSeparatorItem();

                RadMenuItem menuContextCasesCopy = new RadMenuItem();
                menuContextCasesCopy.Text = "&" + _T("m_copyCaseNumber");
                menuContextCasesCopy.Click += customMenuItemCasesCopy_Click;
                e.ContextMenu.Items.Add(menuContextCasesCopy);
                e.ContextMenu.Items.Add(separator);

                RadMenuItem menuContextCaseDisplay = new RadMenuItem();
                menuContextCaseDisplay.Text = "&" + _T("m_DisplayCase");
                menuContextCaseDisplay.Click += customMenuDisplayFromResultCase_Click;
                e.ContextMenu.Items.Add(menuContextCaseDisplay);
            }
        }

        private void rgCases_CustomSorting(object sender, GridViewCustomSortingEventArgs e)
        {
            string caseFieldName = rgCases.CurrentColumn.Name;
        }

        private void rgCases_FilterChanged(object sender, GridViewCollectionChangedEventArgs e)
        {
        }

        private void rgCases_PageChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Turns a grid sort into a new search, and only the first sort descriptor is used. If
        /// CmFilter is null, the default outstanding-cases filter is written into the controls and
        /// used. Paging then restarts at page 1 with 10 rows before Search and FillSearchDetails
        /// run.
        /// </summary>
        private void rgCases_SortChanged(object sender, GridViewCollectionChangedEventArgs e)
        {
            if (e.GridViewTemplate.SortDescriptors.Any() && !string.IsNullOrEmpty(e.GridViewTemplate.SortDescriptors.First().PropertyName))
            {
                var fieldName = e.GridViewTemplate.SortDescriptors.First().PropertyName;
                var direction = e.GridViewTemplate.SortDescriptors.First().Direction;

                if (CmFilter == null)
                {
                    SetFilterValues(_defaultOutstandingCasesFilter);
                    CmFilter = _defaultOutstandingCasesFilter;
                }

                // Clearing first means each sort replaces the previous one instead of adding to
                // it.
                CmFilter.OrderByTypeDict.Clear();

                if (CmFilter != null && CmFilter.OrderByTypeDict != null && !CmFilter.OrderByTypeDict.Keys.Contains(fieldName))
                {
                    // The direction is compared by name with Descending, and any other direction
                    // becomes ascending. The dictionary stores GetEnumDescription values, so
                    // sorting m_casetitle descending gives m_casetitle with the Descending
                    // description.
                    CmFilter.OrderByTypeDict.Add(fieldName, direction.ToString().Equals(OrderDirectionEnum.Descending.ToString()) ? CaseManagementCommon.GetEnumDescription(OrderDirectionEnum.Descending) : CaseManagementCommon.GetEnumDescription(OrderDirectionEnum.Ascending));

                    // m_caseId ascending is added as a second ordering unless it is already the
                    // sort field, so it never appears twice.
                    if (!CmFilter.OrderByTypeDict.Keys.Contains("m_caseId"))
                    {
                        CmFilter.OrderByTypeDict.Add("m_caseId", CaseManagementCommon.GetEnumDescription(OrderDirectionEnum.Ascending));
                    }
                }

                PageNumber = 1;
                RowsPerPage = 10;

                _caseManagementCtrl.Search();
                _caseManagementCtrl.FillSearchDetails();

                // With no results the page box shows 0. The page count label also shows 0 when
                // TotalPages has no value.
                if (rgCases.Rows != null && rgCases.Rows.Count == 0)
                {
                    _rgCasesPagingElement.PageNumberTextBox.Text = "0";
                }

                _rgCasesPagingElement.NumberOfPagesLabel.Text = TotalPages.HasValue ? TotalPages.Value.ToString() : "0";

                HandlePagingElementsValues();
            }
        }

        private void rgMyOutstandingCases_CellFormatting(object sender, CellFormattingEventArgs e)
        {
        }

        /// <summary>
        /// Builds the same copy, separator and display menu for rgMyOutstandingCases, wired to its
        /// own copy and display handlers, and only when the grid has rows.
        /// </summary>
        private void rgMyOutstandingCases_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            if (rgMyOutstandingCases.Rows.Count > 0)
            {
                e.ContextMenu.Items.Clear();
                var separator = new RadMenuSeparatorItem();

                RadMenuItem menuContextCasesCopy = new RadMenuItem();
                menuContextCasesCopy.Text = "&" + _T("m_copyCaseNumber");
                menuContextCasesCopy.Click += customMenuItemMyOutstandingCasesCopy_Click;
                e.ContextMenu.Items.Add(menuContextCasesCopy);
                e.ContextMenu.Items.Add(separator);

                RadMenuItem menuContextCaseDisplay = new RadMenuItem();
                menuContextCaseDisplay.Text = _T("m_DisplayCase");
                menuContextCaseDisplay.Click += customMenuDisplayFromMyOutstandingCases_Click;
                e.ContextMenu.Items.Add(menuContextCaseDisplay);
            }
        }

        private void rgUnassignedEntries_CellFormatting(object sender, CellFormattingEventArgs e)
        {
        }

        /// <summary>
        /// Builds the same menu for rgUnassignedEntries, with its own copy and display handlers,
        /// and only when the grid has rows.
        /// </summary>
        private void rgUnassignedEntries_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            if (rgUnassignedEntries.Rows.Count > 0)
            {
                e.ContextMenu.Items.Clear();
                var separator = new RadMenuSeparatorItem();

                RadMenuItem menuContextCasesCopy = new RadMenuItem();
                menuContextCasesCopy.Text = "&" + _T("m_copyCaseNumber");
                menuContextCasesCopy.Click += customCopyUnassignedCasesMenuItem_Click;
                e.ContextMenu.Items.Add(menuContextCasesCopy);
                e.ContextMenu.Items.Add(separator);

                RadMenuItem menuContextCaseDisplay = new RadMenuItem();
                menuContextCaseDisplay.Text = _T("m_DisplayCase");
                menuContextCaseDisplay.Click += customMenuDisplayCase_Click;
                e.ContextMenu.Items.Add(menuContextCaseDisplay);
            }
        }

        /// <summary>
        /// A null filter returns without touching the controls. Otherwise ResetView(true) runs
        /// first and each field is written over it. The filter passed in is changed: a null
        /// BoTypeNameList or StatusList is replaced with an empty list.
        /// </summary>
        private void SetFilterValues(CaseMgmtFilter cmFilter)
        {
            if (cmFilter == null)
            {
                return;
            }

            ResetView(true);

            cmFilter.BoTypeNameList = cmFilter.BoTypeNameList ?? new List<string>();
            if (cmFilter.BoTypeNameList.Any())
            {
                // The checkbox handlers are detached while Checked is set, so these changes do not
                // run their change logic, and they are attached again afterwards. This happens
                // only for a non-empty type list. An empty list leaves the checkboxes as ResetView
                // set them.
                radCheckBoxProject.CheckStateChanged -= radCheckBoxProject_CheckStateChanged;
                radCheckBoxContract.CheckStateChanged -= radCheckBoxContract_CheckStateChanged;
                radCheckBoxProject.Checked = false;
                radCheckBoxContract.Checked = false;

                foreach (var item in cmFilter.BoTypeNameList)
                {
                    // Only the exact, case-sensitive names "Project" and "Contract" tick a box,
                    // and other names are ignored.
                    if (item.Equals("Project"))
                    {
                        radCheckBoxProject.Checked = true;
                    }
                    else if (item.Equals("Contract"))
                    {
                        radCheckBoxContract.Checked = item.Equals("Contract");
                    }
                }

                radCheckBoxProject.CheckStateChanged += radCheckBoxProject_CheckStateChanged;
                radCheckBoxContract.CheckStateChanged += radCheckBoxContract_CheckStateChanged;
            }

            if (cmFilter.ActionType != null)
            {
                // ActionType is converted to a CaseMgmtActionType value for selection. If that
                // leaves index 0 selected, both date pickers are cleared. A null ActionType
                // selects index 0 but does not clear the dates.
                radDropDownListActions.SelectedValue = Enum.ToObject(typeof(CaseMgmtActionType), cmFilter.ActionType.Value);

                if (radDropDownListActions.SelectedIndex == 0)
                {
                    radDateTimePickerFrom.NullableValue = null;
                    radDateTimePickerTo.NullableValue = null;
                }

                radDropDownListActions.Invalidate();
            }
            else
            {
                radDropDownListActions.SelectedIndex = 0;
            }

            var s = radDateTimePickerFrom.Value.GetDateTimeFormats(new CultureInfo("fr-FR"));

            // A date that is present is shown as dd/MM/yyyy. Its DateTime part goes through
            // ToString and DateTime.Parse under the current culture. A missing date leaves its
            // picker as it is.
            if (cmFilter.DateFrom != null && cmFilter.DateFrom.HasValue)
            {
                radDateTimePickerFrom.Format = DateTimePickerFormat.Custom;
                radDateTimePickerFrom.CustomFormat = "dd/MM/yyyy";
                radDateTimePickerFrom.Value = DateTime.Parse(cmFilter.DateFrom.Value.DateTime.ToString());
                radDateTimePickerFrom.Invalidate();
                radDateTimePickerFrom.Refresh();
            }

            if (cmFilter.DateTo != null && cmFilter.DateTo.HasValue)
            {
                radDateTimePickerTo.Format = DateTimePickerFormat.Custom;
                radDateTimePickerTo.CustomFormat = "dd/MM/yyyy";
                radDateTimePickerTo.Value = DateTime.Parse(cmFilter.DateTo.Value.DateTime.ToString());
                radDateTimePickerTo.Invalidate();
            }

            radTextBoxCaseID.Text = !string.IsNullOrEmpty(cmFilter.CaseId) ? cmFilter.CaseId : string.Empty;
            radTextBoxCaseID.Invalidate();

            radTextBoxCaseName.Text = !string.IsNullOrEmpty(cmFilter.CaseName) ? cmFilter.CaseName : string.Empty;
            radTextBoxCaseName.Invalidate();

            cmFilter.StatusList = cmFilter.StatusList ?? new List<int>();
            // The checked indices are copied into an ArrayList first, because unchecking items
            // changes CheckedIndices while it is being enumerated.
            foreach (int i in new System.Collections.ArrayList(checkedListBoxStatus.CheckedIndices))
            {
                checkedListBoxStatus.SetItemCheckState(i, CheckState.Unchecked);
            }

            // Each status number is compared with every item's Value, parsed as a
            // CaseMgmtStateFilter name, and the first match is ticked. Statuses with no matching
            // item are skipped. Each item must be a ListItem for the cast to succeed.
            foreach (var item in cmFilter.StatusList)
            {
                for (var i = 0; i < checkedListBoxStatus.Items.Count; i++)
                {
                    if (item.Equals((int)Enum.Parse(typeof(CaseMgmtStateFilter), ((System.Web.UI.WebControls.ListItem)checkedListBoxStatus.Items[i]).Value)))
                    {
                        checkedListBoxStatus.SetItemChecked(i, true);
                        break;
                    }
                }
            }

            checkedListBoxStatus.Invalidate();

            // Users are matched by FullName against the drop-down items. A null user selects index
            // 0, the first entry.
            if (cmFilter.CaseCreatedBy != null)
            {
                radDropDownListCreatedBy.SelectedIndex = radDropDownListCreatedBy.Items.IndexOf(cmFilter.CaseCreatedBy.FullName);
                radDropDownListCreatedBy.Invalidate();
            }
            else
            {
                radDropDownListCreatedBy.SelectedIndex = 0;
            }

            if (cmFilter.CaseAssignedTo != null)
            {
                radDropDownListAssignedTo.SelectedIndex = radDropDownListAssignedTo.Items.IndexOf(cmFilter.CaseAssignedTo.FullName);
                radDropDownListAssignedTo.Invalidate();
            }
            else
            {
                radDropDownListAssignedTo.SelectedIndex = 0;
            }

            if (cmFilter.CaseUpdatedBy != null)
            {
                drpUpdatedBy.SelectedIndex = drpUpdatedBy.Items.IndexOf(cmFilter.CaseUpdatedBy.FullName);
                drpUpdatedBy.Invalidate();
            }
            else
            {
                drpUpdatedBy.SelectedIndex = 0;
            }

            // Resolves one operator id: a single OpIdList entry is used as is, and more than one
            // entry gives null. Otherwise a non-empty OpID is used, else the empty string. For
            // example, {"A","B"} gives null, and an empty list with OpID "X" gives "X".
            string opIdResult = string.Empty;
            if (cmFilter.OpIdList != null && cmFilter.OpIdList.Count == 1)
            {
                opIdResult = cmFilter.OpIdList != null && cmFilter.OpIdList.Count == 1 ? cmFilter.OpIdList.First() : string.IsNullOrEmpty(cmFilter.OpID) ? null : cmFilter.OpID;
            }
            else if (cmFilter.OpIdList != null && cmFilter.OpIdList.Count > 1)
            {
                opIdResult = null;
            }
            else if (!string.IsNullOrEmpty(cmFilter.OpID))
            {
                opIdResult = cmFilter.OpID;
            }

            // The member state, the management authority and the resolved id go to opIdSelector
            // together.
            opIdSelector.SetValues(cmFilter.MemberStateID, cmFilter.ManagementAuthorityID, opIdResult);
        }

        /// <summary>
        /// Creates a new detail window on every call, replacing casedetailWnd, and gives it the
        /// current CmFilter so ReloadData can restore it later. A controller is created with that
        /// window and this view. Only when show is true is the window shown modally. OK returns
        /// without searching, and any other result runs SearchView.
        /// </summary>
        private void ShowCaseDetailWindow(bool show, int caseID)
        {
            casedetailWnd = new CaseManagementUpdateCaseShowDetailView();
            casedetailWnd.CMFilter = CmFilter;
            casedetailWnd.CaseId = caseID;
            new CaseManagementUpdateCaseDetailsController(casedetailWnd, this);

            if (show && casedetailWnd != null)
            {
                casedetailWnd.RefreshComponent();
                DialogResult dr = casedetailWnd.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    return;
                }

                SearchView();
            }
        }

        /// <summary>
        /// int.Parse throws on text that is not a number, so it runs only when isValidPageNumber is
        /// true and the grid has rows.
        /// </summary>
        private void TextBoxItem_Validated(object sender, EventArgs e)
        {
            if (rgCases != null && rgCases.Rows.Count > 0 && isValidPageNumber)
            {
                PageNumber = int.Parse(_rgCasesPagingElement.PageNumberTextBox.Text);

                HandlePageNumberEvents(false);
                HandlePagingTextBoxBehavior();

                _rgCasesPagingElement.PageNumberTextBox.Invalidate();
            }
        }

        /// <summary>
        /// Cancelling keeps the page box from losing validation while the number is invalid and
        /// rows exist. With an empty grid any text is accepted.
        /// </summary>
        private void TextBoxItem_Validating(object sender, CancelEventArgs e)
        {
            if (rgCases != null && rgCases.Rows.Count > 0 && !isValidPageNumber)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Replaces each row's description column in place with its _T result. The table must have
        /// a "description" column.
        /// </summary>
        private void TranslateDataTable(DataTable dt)
        {
            foreach (DataRow r in dt.Rows)
            {
                r["description"] = _T(r["description"].ToString());
            }
        }

        /// <summary>
        /// Checks, in order, a name longer than 50 characters, a name equal to the default filter's
        /// name, then the pattern check. The first failure disables save and erase and returns
        /// false; for example, a 51-character name stops at the first check. On success both
        /// buttons are enabled only for a non-blank name.
        /// </summary>
        private bool ValidateFilter(string filterName = "")
        {
            var isValid = true;

            caseFilterErrorProvider.SetError(radDropDownListFilter, string.Empty);

            if (radDropDownListFilter.Text.Length > 50)
            {
                caseFilterErrorProvider.SetError(radDropDownListFilter, string.Format(_T("m_filterInvalidLength"), 50));
                btnSaveItem.Enabled = btnEraseItem.Enabled = false;
                return false;
            }

            if (radDropDownListFilter.Text.Equals(_defaultOutstandingCasesFilter.FilterName))
            {
                caseFilterErrorProvider.SetError(radDropDownListFilter, string.Format(_T("m_defInvfilterName"), _defaultOutstandingCasesFilter.FilterName));
                btnSaveItem.Enabled = btnEraseItem.Enabled = false;
                return false;
            }

            // If IsValidTextFromCaseName returns false, the buttons are disabled without this
            // method setting an error itself.
            if (!IsValidTextFromCaseName(caseFilterErrorProvider, radDropDownListFilter, _T("m_filterNameValues"), @"([^(*|%)+.\w(\s)+.(*|%|\-)]){1,}"))
            {
                btnSaveItem.Enabled = btnEraseItem.Enabled = false;
                return false;
            }

            caseFilterErrorProvider.SetError(radDropDownListFilter, string.Empty);
            var enableButtons = !string.IsNullOrEmpty(radDropDownListFilter.Text.Trim()) && !radDropDownListFilter.Text.Equals(_defaultOutstandingCasesFilter.FilterName);
            btnSaveItem.Enabled = btnEraseItem.Enabled = enableButtons;

            return isValid;
        }

        private void checkedListBoxStatus_Click(object sender, EventArgs e)
        {
        }

        private void myOutstandingCasesChartView_ContextMenuOpening(object sender, ChartViewContextMenuOpeningEventArgs e)
        {
        }

        private void radDateTimePickerFrom_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Save and erase follow the ValidateFromToDates result, overriding whatever ValidateFilter
        /// last set.
        /// </summary>
        private void radDateTimePickerFrom_Validated(object sender, EventArgs e)
        {
            var isValid = ValidateFromToDates();
            btnSaveItem.Enabled = isValid;
            btnEraseItem.Enabled = isValid;
        }
    }
}
