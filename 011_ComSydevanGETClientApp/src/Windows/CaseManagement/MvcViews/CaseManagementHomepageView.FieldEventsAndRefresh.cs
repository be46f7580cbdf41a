/*
 * Handles the search-panel field events of the case-management homepage and reloads its case data.
 * Most filter-field handlers share one rule: the save and erase buttons are enabled unless the
 * filter drop-down shows the default outstanding-cases filter. The date pickers and the
 * project/contract checkboxes add validation that writes to the shared warning message and can
 * reset a picker. SearchView reloads on a background worker and then refills the three case grids
 * on the UI thread. The firstLoad and alwaysRefresh flags decide whether an activation calls
 * ExecuteWorker directly, asks the user first, or does nothing.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.MessagingLayer;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    public partial class CaseManagementHomepageView : GETEntityWindow, ICmHomeView
    {
        private void radDateTimePickerTo_Click(object sender, EventArgs e)
        {
           
            // Clicking the To picker enables save and erase only once an action has been chosen;
            // while the action list shows no text, the buttons stay as they are.
            if (radDropDownListActions.SelectedText.Equals(string.Empty))
            {
                return;
            }
           
            btnSaveItem.Enabled = true;
            btnEraseItem.Enabled = true;
           
        }

        private void radDateTimePickerTo_Validated(object sender, EventArgs e)
        {
            // The buttons follow the validation result, so an invalid range disables both. When
            // validation fails it has already reset the picker and shown a warning.
            bool isFromToValidated = this.ValidateFromToDates();
            btnSaveItem.Enabled = isFromToValidated;
            btnEraseItem.Enabled = isFromToValidated;
        }

        private void radDropDownListActions_SelectedIndexChanging(object sender, PositionChangingCancelEventArgs e)
        {
            // This fires before the selection moves. It only acts when no action was selected yet
            // and the target is past the first entry with a non-empty value, so the first entry
            // never pre-fills dates.
            if (radDropDownListActions.SelectedText.Equals(string.Empty) && radDropDownListActions.Items != null && e.Position > 0 && !radDropDownListActions.Items[e.Position].Value.Equals(string.Empty) && (radDropDownListActions.Items.IndexOf(radDropDownListActions.Items[e.Position]) > 0))
            {
                // Pre-fills a seven-day range ending now in UTC. For example, choosing an action
                // at 10:00 UTC on the 15th gives From = the 8th at 10:00 and To = the 15th at
                // 10:00.
                radDateTimePickerFrom.Value = DateTime.UtcNow.AddDays(-7);
                radDateTimePickerTo.Value = DateTime.UtcNow;

                radDateTimePickerFrom.Enabled = radDateTimePickerTo.Enabled = true;
           
            }
        }

        private void radDropDownListAssignedTo_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            // The current selection is compared with the index Items reports for the default
            // outstanding-cases filter's name. When the default filter is shown, there is nothing
            // to save or erase, so both buttons are disabled. The same test is repeated in the
            // other filter-field handlers below.
            if (!radDropDownListFilter.SelectedIndex.Equals(radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName)))
            {
                btnSaveItem.Enabled = true;
                btnEraseItem.Enabled = true;
            }
            else
            {
                btnSaveItem.Enabled = false;
                btnEraseItem.Enabled = false;
            }
        }

        private void radDropDownListCreatedBy_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            if (!radDropDownListFilter.SelectedIndex.Equals(radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName)))
            {
                btnSaveItem.Enabled = true;
                btnEraseItem.Enabled = true;
            }
            else
            {
                btnSaveItem.Enabled = false;
                btnEraseItem.Enabled = false;
            }
        }


        private void unassignedCasesChartView_ContextMenuOpening(object sender, ChartViewContextMenuOpeningEventArgs e)
        {

        }

        /// <summary>
        /// The checks run in a fixed order and stop at the first failure: From after today, then To
        /// after today, then To before From. Each failure shows a formatted warning, resets the
        /// picker involved, gives it focus and returns false. Success clears the warning.
        /// </summary>
        private bool ValidateFromToDates()
        {
            bool isValid = true;
            RadDateTimePicker actualDateFromPicker = radDateTimePickerFrom;           
            RadDateTimePicker actualDateToPicker = radDateTimePickerTo;
           
            if (actualDateFromPicker != null) 
            {
                if (actualDateFromPicker.Value != null) 
                {
                    DateTime fromDate = radDateTimePickerFrom.Value;
                    var from = fromDate.Date;
                    // Both sides are reduced to calendar dates by formatting and re-parsing the
                    // short date string, so the time of day is ignored. Today here is the local
                    // date, not the UTC date.
                    if (DateTime.Parse(from.ToShortDateString()) > DateTime.Parse(DateTimeOffset.UtcNow.LocalDateTime.Date.ToShortDateString()))
                    {
                        SetWarningMessage(string.Format(_T("m_dateFromGreaterErr"), actualDateFromPicker.Value.Date.ToString("dd/MM/yyyy")), string.Empty);
                        // The From picker is reset to seven days before the current local time.
                        // For example, with today being the 10th and From set to the 12th, From
                        // becomes the 3rd.
                        radDateTimePickerFrom.DateTimePickerElement.Value = DateTimeOffset.UtcNow.LocalDateTime.AddDays(-7);
                        radDateTimePickerFrom.Focus();
                        return false;
                    }
                }
             }

            if (actualDateToPicker != null) 
            {
                if (actualDateToPicker.Value != null) 
                {
                    // Condition to check To Date is greater than today
                    DateTime toDate = actualDateToPicker.Value;
                    var to = toDate.Date;
                    // As with From, only the date parts are compared, so a To value later today
                    // still passes.
                    if (DateTime.Parse(to.ToShortDateString()) > DateTime.Parse(DateTimeOffset.UtcNow.LocalDateTime.ToShortDateString()))
                    {
                        SetWarningMessage(string.Format(_T("m_dateToGreaterErr"), actualDateToPicker.Value.Date.ToString("dd/MM/yyyy")), string.Empty);
                        radDateTimePickerTo.DateTimePickerElement.Value = DateTimeOffset.UtcNow.LocalDateTime;
                        radDateTimePickerTo.Focus();
                        return false;
                    }
                }
            }
            if (actualDateToPicker != null)
            {
                if (actualDateToPicker.Value != null)
                {
                    if (actualDateFromPicker != null)
                    {
                        // Condition to check To Date is less than From Date
                        DateTime selectDate = actualDateToPicker.Value;
                        var select= selectDate.Date;
                        // An equal From and To passes, because only a strictly earlier To date
                        // fails. For example, From on the 5th and To on the 4th fails, and To is
                        // reset to now.
                        if (DateTime.Parse(select.ToShortDateString()) < DateTime.Parse(actualDateFromPicker.Value.Date.ToShortDateString()))
                        {
                            SetWarningMessage(string.Format(_T("m_dateFromGreaterTo"), actualDateFromPicker.Value.Date.ToString("dd/MM/yyyy"), actualDateToPicker.Value.Date.ToString("dd/MM/yyyy")), string.Empty);
                            radDateTimePickerTo.DateTimePickerElement.Value = DateTimeOffset.UtcNow.LocalDateTime;
                            radDateTimePickerTo.Focus();
                            return false;
                        }
                    }
                }
            }
           
            // If the validation is correct, no error should appear on the label
            this.SetWarningMessage(string.Empty, string.Empty);
            return isValid;
        }

        private void radTextBoxCaseID_TextChanged_1(object sender, EventArgs e)
        {
            // Both branches enable the buttons. Any change to the case ID text therefore enables
            // save and erase, whichever filter is selected.
            if (!radDropDownListFilter.SelectedIndex.Equals(radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName)))
            {
                btnSaveItem.Enabled = true;
                btnEraseItem.Enabled = true;
            }
            else
            {
                btnSaveItem.Enabled = true;
                btnEraseItem.Enabled = true;
            }
        }

        private void radTextBoxCaseName_TextChanged_1(object sender, EventArgs e)
        {
            // As with the case ID box, a change to the case name enables both buttons regardless
            // of the selected filter.
            if (!radDropDownListFilter.SelectedIndex.Equals(radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName)))
            {
                btnSaveItem.Enabled = true;
                btnEraseItem.Enabled = true;
            }
            else
            {
                btnSaveItem.Enabled = true;
                btnEraseItem.Enabled = true;
            }
        }

        private void checkedListBoxStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the status list selection follows the default-filter rule.
            if (!radDropDownListFilter.SelectedIndex.Equals(radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName)))
            {
                btnSaveItem.Enabled = true;
                btnEraseItem.Enabled = true;
            }
            else
            {
                btnSaveItem.Enabled = false;
                btnEraseItem.Enabled = false;
            }
        }

        private void radCheckBoxProject_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (!radDropDownListFilter.SelectedIndex.Equals(radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName)))
            {
                btnSaveItem.Enabled = true;
                btnEraseItem.Enabled = true;
            }
            else
            {
                btnSaveItem.Enabled = false;
                btnEraseItem.Enabled = false;
            }
        }

        private void radCheckBoxContract_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (!radDropDownListFilter.SelectedIndex.Equals(radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName)))
            {
                btnSaveItem.Enabled = true;
                btnEraseItem.Enabled = true;
            }
            else
            {
                btnSaveItem.Enabled = false;
                btnEraseItem.Enabled = false;
            }
        }

        private void radDateTimePickerFrom_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (!radDropDownListFilter.SelectedIndex.Equals(radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName)))
            {
                btnSaveItem.Enabled = true;
                btnEraseItem.Enabled = true;
            }
            else
            {
                btnSaveItem.Enabled = false;
                btnEraseItem.Enabled = false;
            }
        }

        private void radDateTimePickerTo_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (!radDropDownListFilter.SelectedIndex.Equals(radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName)))
            {
                btnSaveItem.Enabled = true;
                btnEraseItem.Enabled = true;
            }
            else
            {
                btnSaveItem.Enabled = false;
                btnEraseItem.Enabled = false;
            }
        }

        private void radCheckBoxContract_CheckStateChanged(object sender, EventArgs e)
        {
            // At least one of project or contract must stay checked. With both cleared, a warning
            // naming the two entities is shown, the To picker is reset to now, and both buttons
            // are disabled until one box is checked again.
            if (!radCheckBoxContract.Checked && !radCheckBoxProject.Checked)
            {
                this.SetWarningMessage(string.Format(_T("m_boentityerr"), _T("m_project"), _T("m_contract")), string.Empty);
                radDateTimePickerTo.DateTimePickerElement.Value = DateTimeOffset.UtcNow.LocalDateTime;
                btnEraseItem.Enabled = btnSaveItem.Enabled = false;
            }
            else
            {
                this.SetWarningMessage(string.Empty, string.Empty);
                btnEraseItem.Enabled = btnSaveItem.Enabled = true;
            }

       }

        private void radCheckBoxProject_CheckStateChanged(object sender, EventArgs e)
        {
            // This is the same check as in the contract handler, but it leaves the save and erase
            // buttons as they are.
            if (!radCheckBoxContract.Checked && !radCheckBoxProject.Checked)
            {
                this.SetWarningMessage(string.Format(_T("m_boentityerr"), _T("m_project"), _T("m_contract")), string.Empty);
                radDateTimePickerTo.DateTimePickerElement.Value = DateTimeOffset.UtcNow.LocalDateTime;
            }
            else
            {
                this.SetWarningMessage(string.Empty, string.Empty);
            }

        }

        private void rgUnassignedEntries_CellFormatting_1(object sender, CellFormattingEventArgs e)
        {
            // The cast leaves out rows that are not data rows, such as header rows. The tooltip is
            // set only when the cell has a value and no tooltip yet, so an existing tooltip is
            // never overwritten.
            var item = e.Row as GridViewDataRowInfo;
            if ((item != null) && (e.CellElement != null))
            {
                if ((e.CellElement.Value != null) && String.IsNullOrEmpty(e.CellElement.ToolTipText))
                    e.CellElement.ToolTipText = e.CellElement.Text;
            }
        }

        private void rgMyOutstandingCases_CellFormatting_1(object sender, CellFormattingEventArgs e)
        {
            // This gives the outstanding-cases grid the same tooltip behaviour as the unassigned
            // grid: each data cell's displayed text becomes its tooltip.
            var item = e.Row as GridViewDataRowInfo;
            if ((item != null) && (e.CellElement != null))
            {
                if ((e.CellElement.Value != null) && String.IsNullOrEmpty(e.CellElement.ToolTipText))
                    e.CellElement.ToolTipText = e.CellElement.Text;
            }   
        }

        private void drpUpdatedBy_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            if (!radDropDownListFilter.SelectedIndex.Equals(radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName)))
            {
                btnSaveItem.Enabled = true;
                btnEraseItem.Enabled = true;
            }
            else
            {
                btnSaveItem.Enabled = false;
                btnEraseItem.Enabled = false;
            }
        }

        /// <summary>
        /// Runs a search from the current filter fields. It first requires at least one entity type
        /// and one status to be checked; otherwise it shows a warning and returns without loading.
        /// Paging is reset to page 1 with 10 rows before the reload starts.
        /// </summary>
        public void SearchView()
        {
            if (!radCheckBoxProject.Checked && !radCheckBoxContract.Checked)
            {
                SetWarningMessage("m_warnChooseEntity", string.Empty);
                return;
            }
            var isStatusTypeChecked = (checkedListBoxStatus.CheckedIndices.Count > 0);
            if (!isStatusTypeChecked)
            {
                SetWarningMessage("m_warnStatusChecked", string.Empty);
                return;
            }

            // The controller is copied into a local variable so the worker delegate uses the
            // instance captured at this point.
            var actualCtrl = _caseManagementCtrl;
            PageNumber = 1;
            RowsPerPage = 10;
            ShowWaitWindow(_T("m_loading"));
            using (var worker = new BackgroundWorker())
            {
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                // This runs off the UI thread. The search fields are copied into the filter and
                // the controller reloads and searches. An exception thrown here arrives in
                // RunWorkerCompleted as b.Error.
                worker.DoWork += (a, b) =>
                    {
                        SetFilterFromSearchFields(false);
                        actualCtrl.ReloadAndSearch();
                    };
                // Because the worker is started from the UI thread, this handler runs back on that
                // thread, which allows the grids and controls to be touched.
                worker.RunWorkerCompleted += (a, b) =>
                    {
                        // If the user is no longer connected, the handler stops here, before any
                        // grid fill, wait-window closing or error handling.
                        if (!Messaging.UserConnected) return;

                        FillOutstandingCasesGrid();
                        FillUnassignedCasesGrid();
                        FillMainCasesGrid();
                        
                        // An empty or missing table shows a placeholder text in its grid in place
                        // of rows.
                        if ((CasesTable == null) || (CasesTable.Rows.Count == 0))
                        {
                            rgCases.TableElement.Text = _T("m_NoCases");
                        }
                        if ((UnassignedCasesTable == null) || (UnassignedCasesTable.Rows.Count == 0))
                        {
                            rgUnassignedEntries.TableElement.Text = _T("m_NoUnassigned");
                        }
                        if ((OutstandingCasesTable == null) || (OutstandingCasesTable.Rows.Count == 0))
                        {
                            rgMyOutstandingCases.TableElement.Text = _T("m_NoOutstanding");
                        }

                        Update();
                        Refresh();
                        Invalidate();
                        CloseWaitWindow();

                        // Errors are shown only after the grids are refilled and the wait window
                        // is closed. If the error dialog returns Abort, the whole application
                        // exits.
                        if (b.Error != null)
                        {
                            if (ErrorDialog.ShowException(this, b.Error, Severity.Error) == DialogResult.Abort)
                            {
                                Application.Exit();
                            }
                            return;
                        }

                        if (b.Cancelled)
                        {
                            GETMessageBox.Show(_T("m_loadingCmHome"),
                                                                  _T("m_OperationCancelledMessage"), MessageBoxButtons.OK,
                                                                  MessageBoxIcon.Warning, null, false);
                        }
                        
                    };
                worker.RunWorkerAsync();
            }
        }

        private void CaseManagementHomepageView_Activated(object sender, EventArgs e)
        {
            // The first activation loads immediately and clears the flag. Every later activation,
            // such as returning to the window, goes through AskForRefresh after a short delay.
            if (firstLoad)
            {
                ExecuteWorker();
                firstLoad = false;
            }
            else
            {
                // The delayed prompt is marshalled back to the thread that owns the form through the
                // form's own Invoke (Mono's WPF Dispatcher.Invoke is not implemented).
                var task = new Task(() =>
                {
                    // Waits 250 ms on a pool thread before the prompt is raised on the UI thread.
                    Thread.Sleep(250);
                    Invoke(new AskForRefreshDelegate(AskForRefresh), new object[] { });
                    
                });
                task.Start();
            }

        }

        /// <summary>
        /// When alwaysRefresh is set, no prompt is shown and the data is reloaded directly.
        /// Otherwise a Yes/No box with an "always refresh" checkbox is shown.
        /// </summary>
        private void AskForRefresh()
        {
            DialogResultEx result = null;
            if (!alwaysRefresh)
                result = GETMessageBox.Show(_T("m_loadingCmHome"),
                                                      _T("m_CmAskForContentRefresh"), MessageBoxButtons.YesNo,
                                                      MessageBoxIcon.Question, _T("m_CmAlwaysRefresh"), alwaysRefresh);
            if (alwaysRefresh || (result != null && result.Result == DialogResult.Yes))
            {
                // The checkbox state is stored only on Yes. Answering No leaves alwaysRefresh
                // unchanged, so the prompt appears again on the next activation.
                if (result != null) alwaysRefresh = result.Checked;
                ExecuteWorker();
            }
        }

        private void tripBtnRefresh_Click(object sender, EventArgs e)
        {
            // A manual refresh always reloads, without asking and whatever the alwaysRefresh
            // setting.
            ExecuteWorker();
        }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not from the finalizer path,
            // before the base form releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
