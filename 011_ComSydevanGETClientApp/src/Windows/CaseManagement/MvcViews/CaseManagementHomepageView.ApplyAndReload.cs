/*
 * Handles paging, applying a search, reloading data and setting up the unassigned-entries grid on
 * the case management homepage, and validates the case ID and case name boxes. The paging buttons
 * change the shared PageNumber, ask the controller to Search and then FillSearchDetails, refresh
 * the paging element's text box and page-count label, and finish with HandlePagingElementsValues.
 * Apply, ReloadExternal and ReloadData show a wait window and do the slow work (building the
 * filter, searching, loading the view) on a BackgroundWorker. They fill the grids in its
 * completion handler, which does nothing unless Messaging.UserConnected is true. The page-number
 * text box handlers limit what can be typed and set the box's colour and focus from
 * isValidPageNumber, and the filter and text box handlers turn the save and erase buttons on or
 * off.
 */
#region Using Directives

using System;

using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Data;

using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using System.Drawing;
using System.ComponentModel;

using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

#endregion

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    public partial class CaseManagementHomepageView : GETEntityWindow, ICmHomeView
    {
        /// <summary>
        /// Rebuilds the unassigned-entries grid with auto-generation off, so only the eight listed
        /// fields appear, each with a header translated through _T. An existing data source is kept
        /// and an empty DataTable is bound only when there is none, so calling this again does not
        /// drop rows already loaded.
        /// </summary>
        private void InitializeUnassignedCases()
        {
            rgUnassignedEntries.AutoGenerateColumns = false;
            // Clearing first stops a repeated call from adding a second set of columns with the
            // same names.
            rgUnassignedEntries.Columns.Clear();
            // In Fill mode the grid stretches its columns to its own width, so the widths set
            // below act as relative proportions rather than fixed pixel sizes.
            rgUnassignedEntries.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            rgUnassignedEntries.Columns.Add("m_caseid", _T("m_caseid"), "m_caseid");
            this.rgUnassignedEntries.Columns.Add("m_casetitle", _T("m_CaseName"), "m_casetitle");
            this.rgUnassignedEntries.Columns.Add("m_entitytype", _T("m_Type"), "m_entitytype");
            this.rgUnassignedEntries.Columns.Add("m_targetname", _T("m_targetname"), "m_targetname");
            this.rgUnassignedEntries.Columns.Add("m_createdby", _T("m_CreatedBy"), "m_createdby");
            this.rgUnassignedEntries.Columns.Add("m_creationdate", _T("m_creationdate"), "m_creationdate");
            rgUnassignedEntries.Columns["m_creationdate"].SetDisplayDateFormat();
            this.rgUnassignedEntries.Columns.Add("m_new_reopen", _T("m_new_reopen"), "m_new_reopen");
            this.rgUnassignedEntries.Columns.Add("m_amount", _T("m_amount"), "m_amount");
            // The amount column always uses the fr-FR culture name for its currency format,
            // whatever culture the user has.
            rgUnassignedEntries.Columns["m_amount"].SetCurrencyFormat("fr-FR");
            this.rgUnassignedEntries.Columns["m_caseid"].Width = 20;
            this.rgUnassignedEntries.Columns["m_caseid"].Width = 20;
            this.rgUnassignedEntries.Columns["m_casetitle"].Width = 100;
            this.rgUnassignedEntries.Columns["m_entitytype"].Width = 25;
            this.rgUnassignedEntries.Columns["m_targetname"].Width = 100;
            this.rgUnassignedEntries.Columns["m_creationdate"].Width = 35;
            cpUnassignedCases.HeaderText = _T("m_UnassignedEntries");
            // The null-coalescing keeps any table that is already bound, so this only supplies an
            // empty table the first time.
            this.rgUnassignedEntries.DataSource = rgUnassignedEntries.DataSource ?? new DataTable();
            rgCases.SetDataGridViewContentAlignment(null, ContentAlignment.MiddleLeft,
                                                        ContentAlignment.MiddleLeft, ContentAlignment.MiddleLeft,
                                                        ContentAlignment.MiddleLeft);
            // The ID is right-aligned under a left-aligned header. Amount, new/reopen and creation
            // date headers are centred, and amount values are right-aligned.
            rgUnassignedEntries.Columns["m_caseid"].HeaderTextAlignment = ContentAlignment.MiddleLeft;
            rgUnassignedEntries.Columns["m_caseid"].TextAlignment = ContentAlignment.MiddleRight;
            rgUnassignedEntries.Columns["m_amount"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
            rgUnassignedEntries.Columns["m_amount"].TextAlignment = ContentAlignment.MiddleRight;
            rgUnassignedEntries.Columns["m_new_reopen"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
            rgUnassignedEntries.Columns["m_new_reopen"].TextAlignment = ContentAlignment.MiddleCenter;
            rgUnassignedEntries.Columns["m_creationdate"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
            rgUnassignedEntries.Columns["m_creationdate"].TextAlignment = ContentAlignment.MiddleCenter;
            rgUnassignedEntries.Columns["m_createdby"].HeaderTextAlignment = ContentAlignment.MiddleCenter;
            rgUnassignedEntries.Columns["m_createdby"].TextAlignment = ContentAlignment.MiddleLeft;
            rgUnassignedEntries.Invalidate();

            // When the grid has no rows, the table element shows the translated m_NoUnassigned
            // text in place of an empty body.
            if (!rgUnassignedEntries.Rows.Any())
            {
                rgUnassignedEntries.TableElement.Text = _T("m_NoUnassigned");
            }
        }
 
        /// <summary>
        /// Returns true when the case ID text is acceptable. The regular expression lists what is
        /// forbidden, so a match means the text is invalid. On a match the error provider shows
        /// errMessageText on the control; otherwise the error is cleared by setting it to an empty
        /// string. Empty text returns true at once and leaves any earlier error on the control as
        /// it was.
        /// </summary>
        private bool IsValidTextFromCaseId(ErrorProvider errProvider, Control control, String errMessageText, String regularExpression)
        {
            if (control.Text.Equals(String.Empty))
            {
                return true;
            }

            var isInvalidText = Regex.IsMatch(control.Text, regularExpression);

            if (isInvalidText)
            {
                errProvider.SetError(control, errMessageText);
                return false;
            }
            else
            {
                errProvider.SetError(control, String.Empty);
                return true;
            }
        }
        /// <summary>
        /// Works like IsValidTextFromCaseId but has no shortcut for empty text. Empty text cannot
        /// match a pattern that needs one or more characters, so it still counts as valid and the
        /// error is cleared.
        /// </summary>
        private bool IsValidTextFromCaseName(ErrorProvider errProvider, Control control, String errMessageText, String regularExpression)
        {
            var isInvalidText = Regex.IsMatch(control.Text, regularExpression);

            if (isInvalidText)
            {
                errProvider.SetError(control, errMessageText);
                return false;
            }
            else
            {
                errProvider.SetError(control, String.Empty);
                return true;
            }
        }

        /// <summary>
        /// Jumps to the last page by setting PageNumber to TotalPages, or to 0 when TotalPages is
        /// unknown. A search runs only when the page lies between 1 and TotalPages, so 0 skips it.
        /// For example, with TotalPages 7 the page becomes 7, passes the check, and page 7 is
        /// fetched.
        /// </summary>
        private void LastButton_Click(object sender, EventArgs e)
        {
            PageNumber = TotalPages ?? 0;

            ICmHomeIndexController controller = _caseManagementCtrl;

            if (PageNumber != null && PageNumber > 0 && PageNumber <= TotalPages)
            {
                // When no filter is set yet, one is built from the search fields so that Search
                // has criteria to use.
                if (CmFilter == null)
                {
                    SetFilterFromSearchFields(false);
                }
                controller.Search();
                controller.FillSearchDetails();
                _rgCasesPagingElement.PageNumberTextBox.Text = PageNumber.Value.ToString();
                 _rgCasesPagingElement.NumberOfPagesLabel.Text = TotalPages.Value.ToString();
            }

            // This runs whether or not a search ran. If TotalPages is null, calling ToString on
            // the nullable gives an empty string, so the label is blanked.
            if (CasesTable != null)
            {
                _rgCasesPagingElement.NumberOfPagesLabel.Text = TotalPages.ToString();
            }

            // Called on every path so the paging controls match the current values even when no
            // search ran.
            HandlePagingElementsValues();
        }

        /// <summary>
        /// Sets both date pickers to a day/month/year format and then loads the view, all on the
        /// calling thread. The page-count label is set only when TotalPages is known. Afterwards
        /// the home components are initialised and the texts translated.
        /// </summary>
        private void LoadWindow()
        {
            radDateTimePickerFrom.Format = DateTimePickerFormat.Custom;
            radDateTimePickerFrom.CustomFormat = "dd/MM/yyyy";
            radDateTimePickerTo.Format = DateTimePickerFormat.Custom;
            radDateTimePickerTo.CustomFormat = "dd/MM/yyyy";
            LoadView();
            
            if (TotalPages != null)
            {
                _rgCasesPagingElement.NumberOfPagesLabel.Text = TotalPages.Value.ToString();
            }

            InitializeHomeComponents();
            Translate();
            
        }

        /// <summary>
        /// Moves forward one page. A null TotalPages or PageNumber reads as 0, which fails the
        /// check, so the page only changes when it is at least 1 and below the last page. For
        /// example, page 3 of 5 becomes 4, while page 5 of 5 runs no search. Unlike the Previous
        /// and Last handlers, this does not build a filter when CmFilter is null.
        /// </summary>
        private void NextButton_Click(object sender, EventArgs e)
        {
            var totalPages = TotalPages != null ? (int)TotalPages : 0;
            var pageNumber = PageNumber != null ? (int)PageNumber : 0;
            var controller = _caseManagementCtrl;

            if (totalPages > 0 && pageNumber > 0 && pageNumber < totalPages)
            {
                PageNumber = pageNumber + 1;
                controller.Search();
                controller.FillSearchDetails();
                _rgCasesPagingElement.PageNumberTextBox.Text = PageNumber.ToString();
                // TotalPages.ToString is called on the nullable itself, so a null value would give
                // an empty label instead of throwing.
                _rgCasesPagingElement.NumberOfPagesLabel.Text = TotalPages.ToString();
            }

            if (CasesTable != null)
            {
                _rgCasesPagingElement.NumberOfPagesLabel.Text = TotalPages.ToString();
            }

            HandlePagingElementsValues();
            
        }

        /// <summary>
        /// Maps a value onto a scale where minimum becomes 0 and maximum becomes 1. A null value or
        /// text that does not parse as a double in the current culture returns NaN. For example,
        /// with minimum 10 and maximum 20, "15" gives 0.5 and "25" gives 1.5, because the result is
        /// not clamped. If maximum equals minimum, the double division does not throw and gives
        /// infinity or NaN.
        /// </summary>
        private double NormalizeValue(object value, double mininum, double maximum)
         {
             if (value == null)
             {
                 return double.NaN;
             }

             double typedValue;
             if (!double.TryParse(value.ToString(), out typedValue))
             {
                 return double.NaN;
             }

             return (typedValue - mininum) / (maximum - mininum);

         }

        /// <summary>
        /// Only records that the selection changed; the flag is read elsewhere.
        /// </summary>
        private void opIdSelector_SelectionChanged(object sender, EventArgs e)
        {
            _opidSelectorChanged = true;
        }

        /// <summary>
        /// Backspace, Tab and Enter always return early, and Handled is reset to false for them
        /// only while the page number is valid. For other keys, GetKeyValue maps the key code to a
        /// number, and Handled and SuppressKeyPress share one flag, so a key is either blocked
        /// completely or passed on to KeyPress.
        /// </summary>
        private void PageNumberTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Back ||
                e.KeyValue == (int)Keys.Tab ||
                e.KeyValue == (int)Keys.Enter)
            {
                if (isValidPageNumber)
                {
                    e.Handled = false;
                }
                return;
            }

            int pagenumber = 0;
            int keyvalue = GetKeyValue(e.KeyValue);

            // The flag needs the mapped number to be at most zero and, at the same time, at least
            // TotalPages.
            var flagHandleEvent = int.TryParse(keyvalue.ToString(), out pagenumber) &&
                                  this.TotalPages != null && pagenumber <= 0 &&
                                  pagenumber >= this.TotalPages.Value;

            e.Handled = flagHandleEvent;
            e.SuppressKeyPress = flagHandleEvent;

        }

        /// <summary>
        /// Filters characters typed into the page-number box. Enter and Tab write the current
        /// PageNumber back into the box, refresh the paging controls and consume the key. Digits
        /// and Backspace follow the computed flag, and every other character is swallowed so it
        /// never reaches the box.
        /// </summary>
        private void PageNumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {

            int pagenumber = 0;

            var flagHandleEvent = !(e.KeyChar.ToString()).Equals(string.Empty) &&
                                      !int.TryParse(e.KeyChar.ToString(), out pagenumber) &&
                                      this.TotalPages != null && pagenumber > 0 && pagenumber <= this.TotalPages.Value;


            switch (e.KeyChar)
            {
                case (char)Keys.Back:
                    {
                        e.Handled = flagHandleEvent;
                        break;
                    }
                case (char)Keys.Enter:
                case (char)Keys.Tab:
                    {
                        // Any partly typed text is replaced by the current PageNumber. If
                        // PageNumber is null, ToString on the nullable leaves the box empty.
                        _rgCasesPagingElement.PageNumberTextBox.Text = this.PageNumber.ToString();
                        HandlePagingElementsValues();
                        e.Handled = true;
                        // The key is marked handled before HandlePageNumberEvents runs, so Enter
                        // or Tab is not also processed as a normal keystroke.
                        HandlePageNumberEvents(true);
                        break;
                    }
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    {
                        e.Handled = flagHandleEvent;
                        break;
                    }
                default:
                    {
                        // Letters, punctuation and all other characters are blocked outright.
                        e.Handled = true;
                        break;
                    }

            } //end switch

        }
        
        /// <summary>
        /// While the grid has rows and the page number is invalid, focus goes back to the box, so
        /// the user cannot leave it until the value is corrected.
        /// </summary>
        private void PageNumberTextBox_LostFocus(object sender, EventArgs e)
        {
            if(rgCases != null && rgCases.Rows.Count > 0 && !isValidPageNumber)
            {
                _rgCasesPagingElement.PageNumberTextBox.Focus();
            }
        }

        /// <summary>
        /// Colours the page-number text red when the grid has rows and the number is invalid, and
        /// black otherwise. Both branches give focus back to the inner text item, so typing can
        /// continue.
        /// </summary>
        private void PageNumberTextBox_TextChanged(object sender, System.EventArgs e)
        {
            if (rgCases != null && rgCases.Rows.Count > 0 && !isValidPageNumber)
            {
                _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.ForeColor = Color.Red;
                _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.Focus();
            }
            else
            {
                _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.ForeColor = Color.Black;
                _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.Focus();
            }
        }

        /// <summary>
        /// Runs before the text changes and can veto the change. An empty value is always allowed,
        /// so the box can be cleared before a new number is typed. Any other value must parse as a
        /// non-negative integer while isValidPageNumber is true; otherwise the change is cancelled
        /// and the old text stays. For example, "12" is accepted, while "-1" and "1a" are rejected.
        /// </summary>
        private void PageNumberTextBox_TextChanging(object sender, TextChangingEventArgs e)
        {
            var typedNumber = -1;
            // The test typedNumber > -1 lets 0 through, so this check alone does not rule out page
            // zero.
            var flagTextChanging = (Int32.TryParse(e.NewValue.ToString(), out typedNumber) && typedNumber > -1);

            if (e.NewValue == string.Empty)
            {
                e.Cancel = false;
            }
            else if (!flagTextChanging || !isValidPageNumber)
            {
                _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.Focus();
                e.Cancel = true;
                return;
            }

            _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.ForeColor = Color.Black;
            _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.Focus();
        }

        /// <summary>
        /// Moves back one page, but only from page 2 or later and never past TotalPages. For
        /// example, page 4 of 5 becomes 3, while page 1 runs no search. Like the Last handler, it
        /// builds the filter from the search fields when there is none before searching.
        /// </summary>
        private void PreviousButton_Click(object sender, EventArgs e)
        {
            var totalPages = TotalPages != null ? (int)TotalPages : 0;
            var pageNumber = PageNumber != null ? (int)PageNumber : 0;
            var controller = _caseManagementCtrl;

            if (PageNumber != null && PageNumber > 1 && totalPages > 0 && pageNumber <= totalPages)
            {
                PageNumber = pageNumber - 1;

                if (CmFilter == null)
                {
                    SetFilterFromSearchFields(false);
                }

                controller.Search();
                controller.FillSearchDetails();
                _rgCasesPagingElement.PageNumberTextBox.Text = PageNumber.Value.ToString();
                _rgCasesPagingElement.NumberOfPagesLabel.Text = TotalPages.Value.ToString();
            }

            if (CasesTable != null)
            {
                _rgCasesPagingElement.NumberOfPagesLabel.Text = TotalPages.ToString();
            }

            HandlePagingElementsValues();
                
        }

        /// <summary>
        /// Starts a new search from the criteria on screen. The user's column sorting is cleared,
        /// at least one entity checkbox and one status must be checked, and otherwise a warning is
        /// shown and nothing runs. Paging goes back to page 1 with 10 rows per page, because a new
        /// result set starts at its beginning.
        /// </summary>
        private void radButtonApply_Click(object sender, System.EventArgs e)
        {
            rgCases.SortDescriptors.Clear();

            if (!(radCheckBoxProject.Checked || radCheckBoxContract.Checked))
            {
                this.SetWarningMessage("m_warnChooseEntity");
                return;
            }

            var isCheckedStatus = checkedListBoxStatus.CheckedIndices.Count > 0;

            if (!isCheckedStatus)
            {
                this.SetWarningMessage("m_warnStatusChecked");
                return;
            }

            var controller = _caseManagementCtrl;

            PageNumber = 1;
            RowsPerPage = 10;
            ShowWaitWindow(_T("m_loading"));

            // DoWork builds the filter and runs the search away from the UI thread.
            // BackgroundWorker raises RunWorkerCompleted on the UI thread it was started from, so
            // filling the grids and showing dialogs belong there.
            BackgroundWorker workerApplySearchCriteria = new BackgroundWorker();
            try
            {
                workerApplySearchCriteria.WorkerReportsProgress = true;
                workerApplySearchCriteria.WorkerSupportsCancellation = false;
                workerApplySearchCriteria.DoWork += (a, b) =>
                {
                    SetFilterFromSearchFields(false);
                    controller.Search();
                };
                workerApplySearchCriteria.RunWorkerCompleted += (a, b) =>
                {
                    // Nothing is filled or reported when the messaging layer says the user is no
                    // longer connected.
                    if (Messaging.UserConnected)
                    {
                        FillMainCasesGrid();

                        // With no table or no rows, the cases grid shows the translated m_NoCases
                        // text instead of an empty body.
                        if (CasesTable == null || CasesTable.Rows.Count == 0)
                        {
                            rgCases.TableElement.Text = _T("m_NoCases");
                        }

                        Update();
                        Refresh();
                        Invalidate();
                        CloseWaitWindow();
                        // Errors are reported after the wait window has closed. If the user
                        // answers the error dialog with Abort, the whole application exits.
                        if (b.Error != null)
                        {
                            if (
                                ErrorDialog.ShowException(this, b.Error, Severity.Error) ==
                                System.Windows.Forms.DialogResult.Abort)
                            {
                                Application.Exit();
                            }
                        }
                        else if (b.Cancelled)
                        {
                            GETMessageBox.Show(_T("m_loadingCmHome"), _T("m_OperationCancelledMessage"),
                                               MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                };
                workerApplySearchCriteria.RunWorkerAsync();
            }
            finally
            {
                if (workerApplySearchCriteria != null) workerApplySearchCriteria.Dispose();
            }
        }

        private void radButtonReset_Click(object sender, EventArgs e)
        {
            ResetSearchCases();
        }

        /// <summary>
        /// Choosing the first action clears and disables both date pickers. Any other action
        /// enables them and turns on the save and erase buttons.
        /// </summary>
        private void radDropDownListActions_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            if (radDropDownListActions.SelectedIndex == 0)
            {
                this.radDateTimePickerFrom.SetToNullValue();
                this.radDateTimePickerTo.SetToNullValue();
                this.radDateTimePickerFrom.Enabled = false;
                this.radDateTimePickerTo.Enabled = false;
            }
            else
            {
                btnSaveItem.Enabled = true;
                btnEraseItem.Enabled = true;
                this.radDateTimePickerFrom.Enabled = true;
                this.radDateTimePickerTo.Enabled = true;
            }
        }

        /// <summary>
        /// Clears any error on the filter dropdown first. Choosing the default outstanding-cases
        /// filter resets the view and makes that filter current. Any other selection loads the
        /// values of its CaseMgmtFilter into the search fields; the cast throws if the item's value
        /// is a different type. Save and erase are then enabled only for a filter that is not the
        /// default and whose text is not empty.
        /// </summary>
        private void radDropDownListFilter_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            caseFilterErrorProvider.SetError(radDropDownListFilter, string.Empty);

            if (radDropDownListFilter.SelectedIndex == radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName))
            {
                ResetView(true);
                // CmFilter is assigned after ResetView(true), so it ends up holding the default
                // filter whatever ResetView did to it.
                CmFilter = _defaultOutstandingCasesFilter;
            }
            else if (radDropDownListFilter.SelectedIndex > -1)
            {
                SetFilterValues((CaseMgmtFilter) radDropDownListFilter.SelectedItem.Value);
                this.Invalidate();
            }

            btnEraseItem.Enabled = radDropDownListFilter.SelectedIndex != radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName) && !string.IsNullOrEmpty(radDropDownListFilter.Text);
            btnSaveItem.Enabled = radDropDownListFilter.SelectedIndex != radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName) && !string.IsNullOrEmpty(radDropDownListFilter.Text);

        }

        /// <summary>
        /// Any text edit in the dropdown clears its error and turns both buttons on, even when the
        /// default filter was selected and SelectedIndexChanged had turned them off.
        /// </summary>
        private void radDropDownListFilter_TextChanged(object sender, EventArgs e)
        {
            caseFilterErrorProvider.SetError(radDropDownListFilter, string.Empty);
            btnSaveItem.Enabled = true;
            btnEraseItem.Enabled = true;
        }

        private void radDropDownListFilter_Validated(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// For top-level groups of the cases grid, the summary shows TotalRows, which can be larger
        /// than the rows on the current page. The format string contains no placeholder, so the
        /// number is shown as literal text.
        /// </summary>
        private void radGridView1_GroupSummaryEvaluate(object sender, Telerik.WinControls.UI.GroupSummaryEvaluationEventArgs e)
        {
            if (e.Parent == this.rgCases.MasterTemplate)
            {
                e.FormatString = string.Format(" {0} ", TotalRows);
            }
        }

        private void radTextBoxCaseID_TextChanged(object sender, System.EventArgs e)
        {
            // The character-class pattern forbids anything outside its listed set. Both branches
            // of the following if enable the same buttons, so any edit turns on save and erase
            // whatever filter is selected.
            IsValidTextFromCaseId(caseIdErrorProvider, radTextBoxCaseID, _T("m_numericvaluesonly"), @"([^(*|%).\d.(*|%)]){1,}");
            if (radDropDownListFilter.SelectedIndex.Equals(radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName)))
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

        private void radTextBoxCaseID_Validated(object sender, System.EventArgs e)
        {
            // Runs the same check again when the box is left, so the error indicator matches the
            // final text.
            IsValidTextFromCaseId(caseIdErrorProvider, radTextBoxCaseID, _T("m_numericvaluesonly"), @"([^(*|%).\d.(*|%)]){1,}");

            if (radDropDownListFilter.SelectedIndex.Equals(radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName)))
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

        private void radTextBoxCaseName_TextChanged(object sender, System.EventArgs e)
        {

            // The case name check uses a wider character class than the case ID check, which also
            // admits word characters, whitespace and a hyphen.
            IsValidTextFromCaseName(caseNameErrorProvider, radTextBoxCaseName, _T("m_alphanumericvaluesonly"), @"([^(*|%)+.\w(\s)+.(*|%|\-)]){1,}");
            
            if (radDropDownListFilter.SelectedIndex.Equals(radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName)))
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

        private void radTextBoxCaseName_Validated(object sender, System.EventArgs e)
        {
            // Repeats the name check when focus leaves the box.
            IsValidTextFromCaseName(caseNameErrorProvider, radTextBoxCaseName, _T("m_alphanumericvaluesonly"), @"([^(*|%)+.\w(\s)+.(*|%|\-)]){1,}");

            if (radDropDownListFilter.SelectedIndex.Equals(radDropDownListFilter.Items.IndexOf(_defaultOutstandingCasesFilter.FilterName)))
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

        /// <summary>
        /// Runs the form's load handler again with null event arguments, so that handler must not
        /// read its EventArgs.
        /// </summary>
        public void Reload()
        {
            CaseManagementHomepageWindow_Load(this, null);
        }

        /// <summary>
        /// Reloads the homepage for callers outside the form. Autocomplete is turned off, the
        /// cell-formatting handlers are attached, the wait window is shown and the date formats are
        /// set before LoadView runs on a background thread. Each call attaches the handlers again
        /// with +=.
        /// </summary>
        public void ReloadExternal()
        {
            radDropDownListFilter.AutoCompleteMode = AutoCompleteMode.None;
            /* adding CellFormatting after load the window, do not add this on designer */
            rgMyOutstandingCases.CellFormatting += new CellFormattingEventHandler(rgMyOutstandingCases_CellFormatting);
            rgUnassignedEntries.CellFormatting += new CellFormattingEventHandler(rgUnassignedEntries_CellFormatting);
            ShowWaitWindow(_T("m_loadingCmHome"));
            radDateTimePickerFrom.Format = DateTimePickerFormat.Custom;
            radDateTimePickerFrom.CustomFormat = "dd/MM/yyyy";
            radDateTimePickerTo.Format = DateTimePickerFormat.Custom;
            radDateTimePickerTo.CustomFormat = "dd/MM/yyyy";
            // The components are initialised once before loading and again in the completion
            // handler, after FillData has supplied the data.
            InitializeHomeComponents();

            BackgroundWorker workerApplySearchCriteria = new BackgroundWorker();
            try
            {
                workerApplySearchCriteria.WorkerReportsProgress = true;
                workerApplySearchCriteria.WorkerSupportsCancellation = false;
                workerApplySearchCriteria.DoWork += (a, b) =>
                                                        {
                                                            LoadView();
                                                        };
                workerApplySearchCriteria.RunWorkerCompleted += (a, b) =>
                {
                    if (Messaging.UserConnected)
                    {
                        FillData();
                        if (TotalPages != null)
                        {
                            _rgCasesPagingElement.NumberOfPagesLabel.Text = TotalPages.Value.ToString();
                        }

                        InitializeHomeComponents();
                        Translate();

                        CloseWaitWindow();
                        Update();
                        Refresh();
                        Invalidate();
                        if (b.Error != null)
                        {
                            if (ErrorDialog.ShowException(this, b.Error, Severity.Error) == System.Windows.Forms.DialogResult.Abort)
                            {
                                Application.Exit();
                            }
                            // On an error or a cancellation the handler returns early, so the
                            // filter dropdown's SelectedIndexChanged handler is never attached on
                            // those paths.
                            return;
                        }
                        else if (b.Cancelled)
                        {
                            GETMessageBox.Show(_T("m_loadingCmHome"), _T("m_OperationCancelledMessage"), MessageBoxButtons.OK,
                                               MessageBoxIcon.Exclamation);
                            return;
                        }
                        // The selection handler is attached last, so selections made while the
                        // filter list is being filled during loading do not run filter logic.
                        radDropDownListFilter.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDropDownListFilter_SelectedIndexChanged);
                    }
                };
                workerApplySearchCriteria.RunWorkerAsync();
            }
            finally
            {
                if (workerApplySearchCriteria != null)
                {
                    workerApplySearchCriteria.Dispose();
                }
            }
            
        }

        /// <summary>
        /// Works like Apply with the same checks and the reset to page 1 with 10 rows per page, but
        /// it does not clear the grid's sorting. The background step also reloads the view, and the
        /// completion handler refills the outstanding, unassigned and main cases grids instead of
        /// only the main one.
        /// </summary>
        private void ReloadData()
        {
        
            if (!(radCheckBoxProject.Checked || radCheckBoxContract.Checked))
            {
                this.SetWarningMessage("m_warnChooseEntity");
                return;
            }

            var isCheckedStatus = checkedListBoxStatus.CheckedIndices.Count > 0;

            if (!isCheckedStatus)
            {
                this.SetWarningMessage("m_warnStatusChecked");
                return;
            }

            var controller = _caseManagementCtrl;

            PageNumber = 1;
            RowsPerPage = 10;
            ShowWaitWindow(_T("m_loading"));

            BackgroundWorker workerApplySearchCriteria = new BackgroundWorker();
            try
            {
                workerApplySearchCriteria.WorkerReportsProgress = true;
                workerApplySearchCriteria.WorkerSupportsCancellation = false;
                workerApplySearchCriteria.DoWork += (a, b) =>
                {
                    // ReloadView runs before SetFilterFromSearchFields, so the filter is read from
                    // the fields as they stand after the view reload.
                    ReloadView();
                    SetFilterFromSearchFields(false);
                    controller.Search();
                };
                workerApplySearchCriteria.RunWorkerCompleted += (a, b) =>
                {
                    if (Messaging.UserConnected)
                    {
                        // The grids are filled on the UI thread in the order outstanding,
                        // unassigned, then main cases, and the empty-result text is applied to the
                        // main grid only.
                        FillOutstandingCasesGrid();

                        FillUnassignedCasesGrid();

                        FillMainCasesGrid();

                        if (CasesTable == null || CasesTable.Rows.Count == 0)
                        {
                            rgCases.TableElement.Text = _T("m_NoCases");
                        }

                        Update();
                        Refresh();
                        Invalidate();
                        CloseWaitWindow();
                        if (b.Error != null)
                        {
                            if (
                                ErrorDialog.ShowException(this, b.Error, Severity.Error) ==
                                System.Windows.Forms.DialogResult.Abort)
                            {
                                Application.Exit();
                            }
                        }
                        else if (b.Cancelled)
                        {
                            GETMessageBox.Show(_T("m_loadingCmHome"), _T("m_OperationCancelledMessage"),
                                               MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                };
                workerApplySearchCriteria.RunWorkerAsync();
            }
            finally
            {
                if (workerApplySearchCriteria != null)
                {
                    workerApplySearchCriteria.Dispose();
                }
            }
        }
    }
}
