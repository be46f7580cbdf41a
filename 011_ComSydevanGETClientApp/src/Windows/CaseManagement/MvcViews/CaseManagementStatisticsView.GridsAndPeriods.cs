/*
 * Drives the case statistics window's grids and period controls. It paints a scaled indicator in
 * the overall-score cells of the oldest-cases grid and builds that grid's right-click menu, which
 * can copy a case id or open a case in a modal detail window. When that window closes, the
 * oldest-case and user grids are reloaded on a background worker. Date pickers, project/contract
 * check boxes and month/year radio buttons are checked here: a failing rule shows a warning and
 * resets the offending picker. RotateTableForChart pivots per-date status totals into one row per
 * status and one column per month or year.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Telerik.WinControls.UI;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using System.Data;
using Com.Sydevan.GET.ClientApp.Config;
using System.Globalization;
using Telerik.WinControls;
using Com.Sydevan.GET.MessagingLayer;
using Telerik.WinControls.Data;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using System.ComponentModel;
using Com.BelroNex;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    // This class manages the View for CaseManagement Window

    public partial class CaseManagementStatisticsView : GETEntityWindow, ICmStatsView
    {
        /// <summary>
        /// Draws the score indicator for a data cell. It finds the field name from the column, or
        /// else from the first group descriptor, and paints only when that name is m_overallscore
        /// and the cell has a value.
        /// </summary>
        private void rgTopTenOldest_CellPaint(object sender, GridViewCellPaintEventArgs e)
        {
            // header cells
            if (e.Cell.RowIndex < 0)
            {
                // Header rows have a negative RowIndex and get default painting.
                return;
            }

            // Stays empty when neither the column nor a group names a field, so the score test
            // below fails and nothing is drawn.
            string fieldName = string.Empty;

            if (e.Cell.ColumnInfo != null && string.IsNullOrEmpty(e.Cell.ColumnInfo.Name) == false)
            {
                fieldName = e.Cell.ColumnInfo.Name;
            }
            else if ((e.Cell.RowInfo.Group != null) && (e.Cell.RowInfo.Group.GroupDescriptor != null) && (e.Cell.RowInfo.Group.GroupDescriptor.GroupNames != null) &&
            e.Cell.RowInfo.Group.GroupDescriptor.GroupNames.Any() && (string.IsNullOrEmpty(e.Cell.RowInfo.Group.GroupDescriptor.GroupNames.First().PropertyName) == false))
            {
                fieldName = e.Cell.RowInfo.Group.GroupDescriptor.GroupNames.First().PropertyName;
            }

            // paint the match indicator cell
            if (fieldName == "m_overallscore" && e.Cell.Value != null)
            {
                // Keeps the raw score in the cell's Tag before painting.
                e.Cell.Tag = e.Cell.Value;

                double value;

                // The same row must hold m_os_reverseGrad, m_os_minval and m_os_maxVal cells, and
                // every one of them must parse along with the score. If any check fails, no
                // indicator is drawn for that cell.
                if (rgTopTenOldest.Rows[e.Cell.RowIndex].Cells["m_os_reverseGrad"] != null &&
                    rgTopTenOldest.Rows[e.Cell.RowIndex].Cells["m_os_minval"] != null &&
                    rgTopTenOldest.Rows[e.Cell.RowIndex].Cells["m_os_maxVal"] != null &&
                    double.TryParse(e.Cell.Value.ToString(), out value) &&
                    bool.TryParse(rgTopTenOldest.Rows[e.Cell.RowIndex].Cells["m_os_reverseGrad"].Value.ToString(), out bool reverseGradient) &&
                    double.TryParse(rgTopTenOldest.Rows[e.Cell.RowIndex].Cells["m_os_minval"].Value.ToString(), out double minval) &&
                    double.TryParse(rgTopTenOldest.Rows[e.Cell.RowIndex].Cells["m_os_maxVal"].Value.ToString(), out double maxVal))
                {
                    // Scales the score onto the row's own min..max range, so each row can use a
                    // different scale.
                    double normalized = NormalizeValue(e.Cell.Value, minval, maxVal);

                    // Uses the form's bulletWidth and gradient, with silver as the third colour.
                    // reverseGradient comes from the row's m_os_reverseGrad cell.
                    BOTableControlEx.PaintAlertIndicator(e, bulletWidth, gradient, Color.Silver, normalized, reverseGradient);
                }
            }
        }

        /// <summary>
        /// Maps a value linearly so that the minimum becomes 0 and the maximum becomes 1. It
        /// returns NaN when the value is null or its text is not a number.
        /// </summary>
        private double NormalizeValue(object value, double mininum, double maximum)
        {
            if (value == null)
            {
                return double.NaN;
            }

            double myValue;

            if (!double.TryParse(value.ToString(), out myValue))
            {
                return double.NaN;
            }

            // Example: minimum 10, maximum 110, value 35 gives (35 - 10) / 100 = 0.25. Values
            // outside the range give results below 0 or above 1; they are not clamped.
            return (myValue - mininum) / (maximum - mininum);
        }

        /// <summary>
        /// Warns when both the contract and project boxes are cleared, and clears the warning once
        /// either is checked again. The project box handler below uses the same logic.
        /// </summary>
        private void radCheckBoxContract_CheckStateChanged(object sender, EventArgs e)
        {
            if (!radCheckBoxContract.Checked && !radCheckBoxProject.Checked)
            {
                SetWarningMessage(string.Format(_T("m_boentityerr"), _T("m_project"), _T("m_contract")), string.Empty);
                // Resets the To picker to the current local time while the check boxes are in the
                // invalid state.
                radDateTimePickerTo.DateTimePickerElement.Value = DateTimeOffset.UtcNow.LocalDateTime;
            }
            else
            {
                SetWarningMessage(string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Has the same rule as the contract handler, so the check runs whichever box is toggled.
        /// </summary>
        private void radCheckBoxProject_CheckStateChanged(object sender, EventArgs e)
        {
            if (!radCheckBoxContract.Checked && !radCheckBoxProject.Checked)
            {
                SetWarningMessage(string.Format(_T("m_boentityerr"), _T("m_project"), _T("m_contract")), string.Empty);
                radDateTimePickerTo.DateTimePickerElement.Value = DateTimeOffset.UtcNow.LocalDateTime;
            }
            else
            {
                SetWarningMessage(string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Checks the period before month or year evolution figures are calculated. It returns
        /// false on the first failing rule and leaves a warning set.
        /// </summary>
        private bool ValidateDatesPriorCalculateCaseEvolutionMonthOrYear()
        {
            bool retVal = true;

            // The general From/To rules run first and set their own warning on failure.
            if (!ValidateFromToDates())
            {
                return false;
            }

            RadDateTimePicker dtpFrom = this.radDateTimePickerFrom;
            RadDateTimePicker dtpTo = this.radDateTimePickerTo;
            CheckState csYear = radRbtnYear.CheckState;
            CheckState csMonth = radRbtnMonth.CheckState;

            // The one-day minimum applies only when month or year is selected.
            if (csMonth.Equals(CheckState.Checked) || csYear.Equals(CheckState.Checked))
            {
                //Check if a month or year are selected and the date differente between "From" and "To" 
                //is grather than or equal to 1 day
                int diferenceDays = (DateTime.Parse(radDateTimePickerTo.Value.ToShortDateString()) - DateTime.Parse(radDateTimePickerFrom.Value.ToShortDateString())).Days;

                if (diferenceDays <= 0)
                {
                    SetWarningMessage(string.Format(_T("m_invalidperiods"), dtpFrom.Value.Date.ToShortDateString(), dtpTo.Value.Date.ToShortDateString(), "1", _T("m_days")), string.Empty);
                    // On failure, From moves to one month before now. That gives a positive span
                    // when To is today.
                    dtpFrom.DateTimePickerElement.Value = DateTimeOffset.UtcNow.LocalDateTime.AddMonths(-1);
                    return false;
                }
            }

            // Clears any warning left by an earlier failed check.
            SetWarningMessage(string.Empty, string.Empty);
            return retVal;
        }

        /// <summary>
        /// Applies three rules in order: From not after today, To not after today, and From not
        /// after To. The first that fails shows its warning, resets a picker, focuses it and
        /// returns false, and later rules are not checked.
        /// </summary>
        private bool ValidateFromToDates()
        {
            bool retVal = true;

            RadDateTimePicker dtpFrom = this.radDateTimePickerFrom;
            RadDateTimePicker dtpTo = this.radDateTimePickerTo;

            //DateFrom can not be Greater than now
            if (dtpFrom != null && dtpFrom.Value != null && DateTime.Parse(dtpFrom.Value.Date.ToShortDateString()) > DateTime.Parse(DateTimeOffset.UtcNow.LocalDateTime.Date.ToShortDateString()))
            {
                SetWarningMessage(string.Format(_T("m_dateFromGreaterErr"), dtpFrom.Value.Date.ToShortDateString()), string.Empty);
                // A From date in the future is replaced by one year before now.
                radDateTimePickerFrom.DateTimePickerElement.Value = DateTimeOffset.UtcNow.LocalDateTime.AddYears(-1);
                radDateTimePickerFrom.Focus();
                return false;
            }

            //DateTo can not be Greater than now
            if (dtpTo != null && dtpTo.Value != null && DateTime.Parse(dtpTo.Value.Date.ToShortDateString()) > DateTime.Parse(DateTimeOffset.UtcNow.LocalDateTime.ToShortDateString()))
            {
                // Comparison is by calendar day only, so a later time on today's date still
                // passes.
                SetWarningMessage(string.Format(_T("m_dateToGreaterErr"), dtpTo.Value.Date.ToShortDateString()), string.Empty);
                // Resets a future To date to now.
                radDateTimePickerTo.DateTimePickerElement.Value = DateTimeOffset.UtcNow.LocalDateTime;
                radDateTimePickerTo.Focus();
                return false;
            }

            //DateFrom can not be Greater than DateTo
            if (dtpTo != null && dtpTo.Value != null
                    && dtpFrom != null && DateTime.Parse(dtpTo.Value.Date.ToShortDateString()) < DateTime.Parse(dtpFrom.Value.ToShortDateString()))
            {
                // When From is after To, To moves to now rather than changing From.
                SetWarningMessage(string.Format(_T("m_dateFromGreaterTo"), dtpFrom.Value.Date.ToShortDateString(), dtpTo.Value.Date.ToShortDateString()), string.Empty);
                radDateTimePickerTo.DateTimePickerElement.Value = DateTimeOffset.UtcNow.LocalDateTime;
                radDateTimePickerTo.Focus();
                return false;
            }

            // All three rules passed, so any earlier warning is removed.
            SetWarningMessage(string.Empty, string.Empty);

            return retVal;
        }

        /// <summary>
        /// Builds the oldest-cases grid menu only when the grid has rows; on an empty grid the menu
        /// keeps its default items.
        /// </summary>
        private void rgTopTenOldest_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            if (this.rgTopTenOldest.Rows.Count > 0)
            {
                // Removes only the first default item, if there is one; any other default items
                // stay.
                if (e.ContextMenu.Items.Count() > 0) e.ContextMenu.Items.Remove(e.ContextMenu.Items[0]);

                RadMenuSeparatorItem separator = new RadMenuSeparatorItem();

                var customMenuItemCopy = new RadMenuItem();
                // The leading ampersand makes the first character of the text the menu's access
                // key.
                customMenuItemCopy.Text = "&" + _T("m_copyCaseNumber");
                customMenuItemCopy.Click += customMenuItemTopTenCasesCopy_Click;

                e.ContextMenu.Items.Add(customMenuItemCopy);
                e.ContextMenu.Items.Add(separator);

                var customMenuItemCaseDetail = new RadMenuItem();
                customMenuItemCaseDetail.Text = _T("m_DisplayCase");
                customMenuItemCaseDetail.Click += customMenuDisplayCase_Click;

                e.ContextMenu.Items.Add(customMenuItemCaseDetail);
            }
        }

        /// <summary>
        /// Copies the m_caseId cell of the first selected row to the clipboard. It does nothing
        /// when no row is selected or the cell text is empty.
        /// </summary>
        private void customMenuItemTopTenCasesCopy_Click(object sender, EventArgs e)
        {
            var row = rgTopTenOldest.SelectedRows.FirstOrDefault();
            if (row == null) return;

            if (!string.IsNullOrEmpty(row.Cells["m_caseId"].Value.ToString())) Clipboard.SetText(row.Cells["m_caseId"].Value.ToString());
        }

        /// <summary>
        /// Opens the detail window for the first selected case and returns early when nothing is
        /// selected.
        /// </summary>
        private void customMenuDisplayCase_Click(object sender, EventArgs e)
        {

            if (this.rgTopTenOldest.SelectedRows.FirstOrDefault() == null) return;
            // GetCaseIDRowSelected reads the first selected row, so the null check above keeps it
            // from indexing an empty selection.
            int caseID = GetCaseIDRowSelected(this.rgTopTenOldest, "m_caseid");
            ShowCaseDetailWindow(true, caseID);

        }

        /// <summary>
        /// Creates a case detail window bound to caseID with its controller. With show true, it
        /// blocks on the dialog and then reloads the oldest-cases and user grids in the background.
        /// </summary>
        private void ShowCaseDetailWindow(bool show, int caseID)
        {
            casedetailWnd = new CaseManagementUpdateCaseShowDetailView();
            casedetailWnd.CaseId = caseID;

            // The controller receives both the detail window and this view; no reference to it is
            // kept here.
            new CaseManagementUpdateCaseDetailsController(casedetailWnd, this);

            if (show)
            {
                casedetailWnd.RefreshComponent();
                // ShowDialog blocks, so the reload below starts only after the detail window is
                // closed.
                casedetailWnd.ShowDialog();

                // The wait window stays up until the worker's completed handler closes it.
                ShowWaitWindow(string.Format(_T("m_reloading"), _T("m_topTenOutstdCasesData")));

                
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = false;

                    // Runs the controller's two reloads on a worker thread so the form stays
                    // responsive.
                    worker.DoWork += (object sender, DoWorkEventArgs e) =>
                    {
                        _controller.ReloadOldestOutstandingCases();
                        _controller.ReloadTopUsersWithOutStandingCases();
                    };

                    // When the worker is started from the UI thread, this handler runs on that
                    // thread, so it can fill and refresh the grids directly.
                    worker.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs e) =>
                    {
                        // Grids are refilled and the wait window closed only while Messaging
                        // reports a connected user.
                        if (Messaging.UserConnected)
                        {
                            FillTopTenOldestOutstandingCases();
                            FillUsersHavingMostOutstandingCases();
                            rgTopTenOldest.Refresh();
                            rgTopTenOldest.Invalidate();
                            CloseWaitWindow();
                        }
                    };

                    worker.RunWorkerAsync();
                }
            } // if

            // Repaints the view whether or not the dialog was shown.
            Invalidate();
        } // ShowCaseDetailWindow

        /// <summary>
        /// Reads columnname from the DataRow behind the first selected row and parses it as an int.
        /// This requires at least one selected row and a grid bound to DataRowView items.
        /// </summary>
        private int GetCaseIDRowSelected(RadGridView rg, string columnname)
        {
            GridViewRowInfo selectedRow = rg.SelectedRows[0];
            DataRowView drv = selectedRow.DataBoundItem as DataRowView;
            DataRow row = drv.Row;
            return int.Parse(row[columnname].ToString());
        } // GetCaseIDRowSelected

        /// <summary>
        /// Returns the selected period, with month taking priority over year. When neither button
        /// is on, it checks the month button and returns MONTH, so the UI matches the returned
        /// value.
        /// </summary>
        private IntervalTimeTypeEnum GetIntervalType()
        {
            if (radRbtnMonth.IsChecked)
                return IntervalTimeTypeEnum.MONTH;

            if (radRbtnYear.IsChecked)
                return IntervalTimeTypeEnum.YEAR;
            else
            {
                radRbtnMonth.CheckState = CheckState.Checked;
                return IntervalTimeTypeEnum.MONTH;
            } // else
        } // GetIntervalType

        /// <summary>
        /// Get the column name based on the period selection (month, year)
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="it"></param>
        /// <returns></returns>
        private String GetColumnNameFormatByPeriodSelection(DateTimeOffset dt, IntervalTimeTypeEnum it)
        {

            // Falls back to EN when no language code is set, and upper-cases the code before
            // looking up the culture.
            string userLang = (!String.IsNullOrEmpty(UserSettings.LanguageCode)) ? UserSettings.LanguageCode : "EN";
            CultureInfo culture = CultureInfo.GetCultureInfo(userLang.ToUpper());

            switch (it)
            {
                case IntervalTimeTypeEnum.YEAR:
                    // The year key is culture-independent: just the four-digit year.
                    return dt.ToString("yyyy");

                case IntervalTimeTypeEnum.MONTH:
                    // The abbreviated month name in the user's culture plus the year, upper-cased.
                    // Every date in the same month and year therefore gives the same key.
                    return dt.ToString("MMM yyyy", culture).ToUpper();

                default:
                    return dt.ToString("dd-MM-YYYY");
            }
        }


        /// <summary>
        /// Rotates the DataTable with the following query results: 
        /// m_date | m_newTotalCases | m_reopenTotal | m_closedTotal | m_totalCancelled
        /// m_new | m_reopen | m_closed | m_cancelled
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private DataTable RotateTableForChart(DataTable dt)
        {
            //VALIDATE DATATABLE
            if (dt == null || dt.Rows.Count == 0)
                return null;

            // Obtain the interval type specified by the user
            IntervalTimeTypeEnum it = GetIntervalType();

            //SORT COLUMN BY DATE FIELD ASC
            dt.DefaultView.Sort = string.Format("[{0}] asc", dt.Columns[0].ColumnName);
            // Sorting on column 0 sets the caller's DefaultView sort as a side effect. ToTable
            // then copies the rows in that order, so when column 0 is m_date, period keys are
            // first met in date order.
            DataTable orderedtable = dt.DefaultView.ToTable();

            //CREATE AN STRUCTURE TO CALCULATE THE PIVOT TABLE TO ROTATE THE ORIGINAL DATE ROW (m_date) TO A COLUMN,
            //THIS FORMATED TABLE WILL ACT AS A SHORE TO POPULATE THE TOTALS (m_new, m_reopen, m_closed, m_cancelled) IN THE NEW TABLE
            //THE DATA STRUCTURE IS => { date1 -> { New => n, Reopened => r, Closed => c, Canceled => d}, date2 -> { New => n, Reopened => r, Closed => c, Canceled => d } }, ...}
            Dictionary<string, TimeCaseSnapshotNumbers> tempTable = new Dictionary<string, TimeCaseSnapshotNumbers>();

            //for now we are handling the (New, Reopen, Closed, Cancelled) as Int32.
            foreach (DataRow dr in orderedtable.Rows)
            {
                // m_date is parsed from its text form with DateTimeOffset.Parse.
                DateTimeOffset date = DateTimeOffset.Parse(dr["m_date"].ToString());
                string idxColumn = GetColumnNameFormatByPeriodSelection(date, it);
                TimeCaseSnapshotNumbers tableRow = null;

                // Rows that fall in the same period share one TimeCaseSnapshotNumbers entry.
                // Example in month mode: two rows in one month with m_newTotalCases 3 and 4 give
                // New = 7 under that month's key.
                if (!tempTable.TryGetValue(idxColumn, out tableRow)) tempTable[idxColumn] = tableRow = new TimeCaseSnapshotNumbers();

                // Null totals add zero, so a row with missing counts still creates its period
                // column.
                tableRow.New += dr.IsNull("m_newTotalCases") ? 0 : Convert.ToInt32(dr["m_newTotalCases"]);
                tableRow.Reopened += dr.IsNull("m_reopenTotal") ? 0 : Convert.ToInt32(dr["m_reopenTotal"]);
                tableRow.Closed += dr.IsNull("m_closedTotal") ? 0 : Convert.ToInt32(dr["m_closedTotal"]);
                tableRow.Canceled += dr.IsNull("m_totalCancelled") ? 0 : Convert.ToInt32(dr["m_totalCancelled"]);
            }


            //CREATE A NEW DATATABLE TO OVERRIDE ORIGINAL PARAM, THIS WILL HOLD THE PIVOT TABLE BUILT PREVIOUS (TEMPTABLE)
            DataTable retVal = new DataTable();

            //FIRST COLUMN WILL CONTAIN THE (N) STATUS LIST            
            // Column 0 holds the translated status label; every later column is named by a period
            // key.
            retVal.Columns.Add(new DataColumn(_T("m_casestatus"), typeof(string)));

            //WILL CONTAIN THE (N) DATE COLUMNS (DATE1, DATE2)
            foreach (var orderedItem in tempTable)
            {
                // One Int32 column is added per distinct period key, in the dictionary's
                // enumeration order.
                retVal.Columns.Add(new DataColumn(orderedItem.Key, typeof(Int32)));
            }

            //CREATE THE DATA ROWS N = COUNT DATE COLUMNS (DATE1, DATE2), 4 (NEW, REOPENED, CLOSED, CANCELLED)
            DataRow drNew = retVal.NewRow();
            // Each of the four rows holds, in column 0, the text _T returns for its key; the
            // period columns hold the counts.
            drNew[0] = _T("m_new");

            DataRow drReopened = retVal.NewRow();
            drReopened[0] = _T("m_reopen");

            DataRow drClosed = retVal.NewRow();
            drClosed[0] = _T("m_closed");

            DataRow drCancelled = retVal.NewRow();
            drCancelled[0] = _T("m_cancelled");

            // Rows are added before the period values are set. The row order is new, reopened,
            // closed, cancelled.
            retVal.Rows.Add(drNew);
            retVal.Rows.Add(drReopened);
            retVal.Rows.Add(drClosed);
            retVal.Rows.Add(drCancelled);

            // LOOP THROUGH THE COLUMNS
            foreach (var orderedItem in tempTable)
            {
                // Fills every period column of all four rows, so the result has no empty count
                // cells. Example: two periods give a 4 x 3 table.
                drNew[orderedItem.Key] = orderedItem.Value.New;
                drReopened[orderedItem.Key] = orderedItem.Value.Reopened;
                drClosed[orderedItem.Key] = orderedItem.Value.Closed;
                drCancelled[orderedItem.Key] = orderedItem.Value.Canceled;
            }// foreach

            // Returns null instead of a table when the input was null or had no rows.
            return retVal;
        } // RotateTableForChart


        #region CHARTS

        /// <summary>
        /// Leaves the project chart's context menu unchanged.
        /// </summary>
        void totalsProjectChartView_ContextMenuOpening(object sender, ChartViewContextMenuOpeningEventArgs e)
        {}

        /// <summary>
        /// Leaves the contract chart's context menu unchanged.
        /// </summary>
        void totalsContractChartView_ContextMenuOpening(object sender, ChartViewContextMenuOpeningEventArgs e)
        {}
        #endregion

        /// <summary>
        /// Acts only when the button turns on. Switching from year to month raises Off on year,
        /// which is ignored, and On here, so the refresh happens once.
        /// </summary>
        private void radRbtnMonth_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                IntervalType = CmIntervalTypeEnum.MONTH.ToString();
                // Runs the same refresh as the Apply button, passing on this sender and args.
                radButtonApply_Click(sender, args);
            }
        }

        private void radRbtnYear_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                // The interval is stored as the enum member's name.
                IntervalType = CmIntervalTypeEnum.YEAR.ToString();
                radButtonApply_Click(sender, args);
            }
        }

        /// <summary>
        /// Each text change re-runs the date rules; the result is ignored, and the warning and
        /// picker reset happen as side effects.
        /// </summary>
        private void radDateTimePickerFrom_TextChanged(object sender, EventArgs e)
        {
            ValidateFromToDates();
        }

        private void radDateTimePickerTo_TextChanged(object sender, EventArgs e)
        {
            ValidateFromToDates();
        }

        /// <summary>
        /// Gives each data-row cell a tooltip of its displayed text, once, while the tooltip is
        /// empty. Header and other non-data rows are skipped, and a tooltip set elsewhere is kept.
        /// </summary>
        private void rgTopTenOldest_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.Row is GridViewDataRowInfo && e.CellElement != null && e.CellElement.Value != null && string.IsNullOrEmpty(e.CellElement.ToolTipText))
            {
                e.CellElement.ToolTipText = e.CellElement.Text;
            }
        }

        /// <summary>
        /// Uses the same tooltip rule as the oldest-cases grid, applied to the users grid.
        /// </summary>
        private void rgUsersHavingMostOutstandingCases_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.Row is GridViewDataRowInfo && e.CellElement != null && e.CellElement.Value != null && string.IsNullOrEmpty(e.CellElement.ToolTipText))
            {
                e.CellElement.ToolTipText = e.CellElement.Text;
            }
        }


        #region Properties
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>

        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only on an explicit Dispose, then hands off to the
            // base class in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }// end class CaseManagementStatisticsView

}
