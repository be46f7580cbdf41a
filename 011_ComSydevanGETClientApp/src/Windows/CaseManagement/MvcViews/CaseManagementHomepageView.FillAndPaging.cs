/*
 * Populates the case management screen's filter, action and user drop-downs, loads its data in the
 * background, pages the main cases grid and handles the copy, display and save-filter commands.
 * Loading starts in ExecuteWorker, which runs LoadView off the UI thread. When it completes, and
 * only if the user is still connected, it refills the grids and reinitializes and translates the
 * screen. Paging works on the PageNumber, TotalPages and CasesTable properties: the click and key
 * handlers set PageNumber and start a search on _caseManagementCtrl, and
 * HandlePagingElementsValues then sets the strip's buttons from the new values. FillFilters always
 * lists the default outstanding-cases filter, and btnSaveItem_Click refuses to save a filter under
 * that name; both work on CmFilter.
 */
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.MessagingLayer;
using Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    /// <summary>
    /// case management screen
    /// </summary>
    public partial class CaseManagementHomepageView : GETEntityWindow, ICmHomeView, ICmView
    {
        #region initialize components

        /// <summary>
        /// Each tooltip text comes from a key passed to _T. The filter buttons, the search fields
        /// with their labels, the date pickers, the cpMyOutstandingCases, cpUnassignedCases and
        /// cpSearchCases controls and the two chart views each get their own key.
        /// </summary>
        private void InitializeToolTips()
        {
            //radio button filter section
            tooltipControl.SetToolTip(btnNewItem, _T("m_tt_NewFilter"));
            tooltipControl.SetToolTip(btnSaveItem, _T("m_TooltipBtnSaveSearchFilter"));
            tooltipControl.SetToolTip(btnEraseItem, _T("m_TooltipBtnEraseSearchFilter"));

            tooltipControl.SetToolTip(radTextBoxCaseID, _T("m_ttCaseId"));
            tooltipControl.SetToolTip(radTextBoxCaseName, _T("m_ttCaseName"));
            tooltipControl.SetToolTip(label8, _T("m_ttCaseId"));
            tooltipControl.SetToolTip(label9, _T("m_ttCaseName"));

            tooltipControl.SetToolTip(radDropDownListActions, _T("m_ttAction"));

            tooltipControl.SetToolTip(radGroupBoxStatus, _T("m_ttStatus"));

            tooltipControl.SetToolTip(radDropDownListCreatedBy, _T("m_ttcreatedBy"));
            tooltipControl.SetToolTip(radDropDownListAssignedTo, _T("m_ttAssignedTo"));
            tooltipControl.SetToolTip(drpUpdatedBy, _T("m_ttupdatedBy"));

            tooltipControl.SetToolTip(radButtonApply, _T("m_ttCmApply"));
            tooltipControl.SetToolTip(radButtonReset, _T(""));

            tooltipControl.SetToolTip(radGroupBox1, _T(""));
            tooltipControl.SetToolTip(radDateTimePickerFrom, _T("m_ttCmDateFrom"));
            tooltipControl.SetToolTip(radDateTimePickerTo, _T("m_ttCmDateTo"));

            tooltipControl.SetToolTip(cpMyOutstandingCases, _T("m_ttMyOutCases"));
            tooltipControl.SetToolTip(cpUnassignedCases, _T("m_ttMyUnassignCases"));
            tooltipControl.SetToolTip(cpSearchCases, _T("m_ttMyMainCases"));

            //tooltip chart component
            tooltipControl.SetToolTip(myOutstandingCasesChartView, _T("m_ttMyMyOutCasesStats"));
            tooltipControl.SetToolTip(unassignedCasesChartView, _T("m_ttUnassignCasesStats"));
        }

        #endregion initialize components

        #region events

        /// <summary>
        /// Runs once the form loads; the grid formatting handlers and the picker formats are all
        /// set before InitializeHomeComponents runs.
        /// </summary>
        private void CaseManagementHomepageWindow_Load(object sender, EventArgs e)
        {
            //Disable auto complete mode
            radDropDownListFilter.AutoCompleteMode = AutoCompleteMode.None;
            rgMyOutstandingCases.CellFormatting += new CellFormattingEventHandler(rgMyOutstandingCases_CellFormatting);
            rgUnassignedEntries.CellFormatting += new CellFormattingEventHandler(rgUnassignedEntries_CellFormatting);
            // With Format set to Custom, both pickers show dd/MM/yyyy whatever the current
            // culture, the same pattern the date warnings print.
            radDateTimePickerFrom.Format = DateTimePickerFormat.Custom;
            radDateTimePickerFrom.CustomFormat = "dd/MM/yyyy";
            radDateTimePickerTo.Format = DateTimePickerFormat.Custom;
            radDateTimePickerTo.CustomFormat = "dd/MM/yyyy";
            InitializeHomeComponents();
        }

        #region ExecuteWorker

        /// <summary>
        /// Loads the whole screen. LoadView runs on a pool thread while a wait window is shown, and
        /// the completion handler then runs back on the UI thread, where the controls can be
        /// filled. Unlike SearchView, the wait window is closed before the connection check, so it
        /// also closes for a user who has disconnected. The grids, page-count label and
        /// translations are updated only for a connected user.
        /// </summary>
        private void ExecuteWorker()
        {
            ShowWaitWindow(_T("m_loadingCmHome"));

            using (var bgw = new BackgroundWorker())
            {
                bgw.WorkerReportsProgress = true;
                bgw.WorkerSupportsCancellation = false;
                // An exception thrown by LoadView is not raised here; BackgroundWorker hands it to
                // the completion handler as ea.Error.
                bgw.DoWork += delegate { LoadView(); };
                bgw.RunWorkerCompleted += delegate (object myobject, RunWorkerCompletedEventArgs ea)
                {
                    CloseWaitWindow();
                    if (Messaging.UserConnected)
                    {
                        FillData();
                        // TotalPages is nullable; when it has no value, the page-count label keeps
                        // its previous text.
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
                        // The error is looked at only after the screen has been refilled, so a
                        // failed load still shows whatever data is present. An Abort answer in the
                        // error dialog ends the application, and the cancelled branch is reached
                        // only when there is no error.
                        if (ea.Error != null)
                        {
                            if (ErrorDialog.ShowException(this, ea.Error, Severity.Stop) == System.Windows.Forms.DialogResult.Abort)
                                Application.Exit();
                        }
                        else if (ea.Cancelled)
                        {
                            GETMessageBox.Show(_T("m_loadingCmHome"), _T("m_OperationCancelledMessage"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                };
                bgw.RunWorkerAsync();
            }
        }

        #endregion ExecuteWorker

        #endregion events

        #region fill methods

        /// <summary>
        /// fill filter combobox
        /// </summary>
        private void FillFilters()
        {
            // The list is rebuilt from scratch and a null FilterList counts as empty. Because the
            // items were just cleared, the Contains check below is false on every call, so the
            // default outstanding-cases filter is added to filtersList each time.
            radDropDownListFilter.Items.Clear();
            var filtersList = FilterList ?? new List<CaseMgmtFilter>();
            RadListDataItem radListItem;

            //remove textchanged or filter does not work
            radDropDownListFilter.SelectedIndexChanged -= new
                Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDropDownListFilter_SelectedIndexChanged);
            // Together with the selection handler above, the text and validation handlers are
            // detached while items are added and the selection is set, so filling the list does
            // not run the filter's own handlers.
            radDropDownListFilter.TextChanged -= new EventHandler(this.radDropDownListFilter_TextChanged);
            radDropDownListFilter.Validated -= new EventHandler(this.radDropDownListFilter_Validated);

            if (!radDropDownListFilter.Items.Contains(_defaultOutstandingCasesFilter.FilterName))
                filtersList.Add(_defaultOutstandingCasesFilter);

            foreach (var item in filtersList)
            {
                radListItem = new RadListDataItem();
                radListItem.Text = item.FilterName;
                radListItem.Value = item;
                if (!radDropDownListFilter.Items.Contains(item.FilterName))
                    radDropDownListFilter.Items.Add(radListItem);
            }

            CaseMgmtFilter filter = null;

            // Three cases choose the selection. With no temporal filter and no named CmFilter, the
            // default filter is selected. With no temporal filter and a named CmFilter, that name
            // is selected by exact match. When a temporal filter applies, nothing is selected
            // (index -1), but CmFilter still supplies the field values. Example: a CmFilter named
            // "Mine" with no temporal filter selects the "Mine" item and loads its values into the
            // fields.
            if (ApplyTemporalFilter == false && (CmFilter == null || string.IsNullOrEmpty(CmFilter.FilterName)))
            {
                radDropDownListFilter.SelectedIndex = radDropDownListFilter.DropDownListElement.FindStringExact(_defaultOutstandingCasesFilter.FilterName);
                filter = _defaultOutstandingCasesFilter;
            }
            else if (ApplyTemporalFilter == false && CmFilter != null && !string.IsNullOrEmpty(CmFilter.FilterName))
            {
                radDropDownListFilter.SelectedIndex = radDropDownListFilter.DropDownListElement.FindStringExact(CmFilter.FilterName);
                filter = CmFilter;
            }
            else
            {
                radDropDownListFilter.SelectedIndex = -1;
                filter = CmFilter;
            }

            SetFilterValues(filter);

            radDropDownListFilter.Invalidate();
            // The handlers are reattached only after SetFilterValues, so setting the fields from
            // the filter does not fire them either. Because the same handlers were removed first,
            // repeated calls do not pile up subscriptions.
            radDropDownListFilter.SelectedIndexChanged += new
                Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDropDownListFilter_SelectedIndexChanged);
            radDropDownListFilter.TextChanged += new EventHandler(this.radDropDownListFilter_TextChanged);
            radDropDownListFilter.Validated += new EventHandler(this.radDropDownListFilter_Validated);
        }

        /// <summary>
        /// Initialized dataSource for Actions
        /// </summary>
        private void InitializeActions()
        {
            // A null ActionList binds an empty list, so the control still has a data source. Each
            // item shows its description member and carries its id member as its value.
            radDropDownListActions.DataSource = ActionList ?? new List<CaseMgmtActionType>();
            radDropDownListActions.DisplayMember = "description";
            radDropDownListActions.ValueMember = "id";
        }

        private void InitializeAssignedTo()
        {
            // The list is bound to an empty table here; FillCaseAssignedTo adds the entries
            // itself, with the user objects as values.
            radDropDownListAssignedTo.DataSource = new DataTable();
            radDropDownListAssignedTo.DisplayMember = "description";
            radDropDownListAssignedTo.ValueMember = "id";
        }

        /// <summary>
        /// Only the display and value member names are set here; FillCaseCreatedBy adds the
        /// entries.
        /// </summary>
        private void InitializeCreatedBy()
        {
            var users = new DataTable();
            radDropDownListCreatedBy.DisplayMember = "description";
            radDropDownListCreatedBy.ValueMember = "id";
        }

        /// <summary>
        /// As for the created-by list, only the member names are set; FillCaseUpdatedBy adds the
        /// entries.
        /// </summary>
        private void InitializeUpdatedBy()
        {
            var users = new DataTable();
            drpUpdatedBy.DisplayMember = "description";
            drpUpdatedBy.ValueMember = "id";
        }

        /// <summary>
        /// A null or empty AssigneesUserList leaves the current entries untouched. Otherwise the
        /// list is rebuilt with a blank entry at index 0, which is selected at the end so that no
        /// assignee is chosen by default. Each later entry shows the user's FullName and carries
        /// the user object as its value. Example: three assignees give four entries, with the blank
        /// one selected.
        /// </summary>
        private void FillCaseAssignedTo()
        {
            if (AssigneesUserList == null || !AssigneesUserList.Any())
                return;

            radDropDownListAssignedTo.Items.Clear();
            radDropDownListAssignedTo.Items.Insert(0, new RadListDataItem(string.Empty, string.Empty));

            foreach (var assigneeUser in AssigneesUserList)
            {
                var item = new RadListDataItem();
                item.Text = assigneeUser.FullName;
                item.Value = assigneeUser;
                radDropDownListAssignedTo.Items.Add(item);
            }
            radDropDownListAssignedTo.SelectedIndex = 0;
        }

        /// <summary>
        /// Same shape as FillCaseAssignedTo, for CreatorsUserList: a null or empty list keeps the
        /// old entries; otherwise a blank first entry is added and selected.
        /// </summary>
        private void FillCaseCreatedBy()
        {
            if (CreatorsUserList == null || !CreatorsUserList.Any())
                return;

            radDropDownListCreatedBy.Items.Clear();
            radDropDownListCreatedBy.Items.Insert(0, new RadListDataItem(string.Empty, string.Empty));

            foreach (var creatorUser in CreatorsUserList)
            {
                var item = new RadListDataItem();
                item.Text = creatorUser.FullName;
                item.Value = creatorUser;
                radDropDownListCreatedBy.Items.Add(item);
            }
            radDropDownListCreatedBy.SelectedIndex = 0;
        }

        /// <summary>
        /// Same rule for UpdatedByUserList on drpUpdatedBy.
        /// </summary>
        private void FillCaseUpdatedBy()
        {
            if (UpdatedByUserList == null || !UpdatedByUserList.Any())
                return;

            drpUpdatedBy.Items.Clear();
            drpUpdatedBy.Items.Insert(0, new RadListDataItem(string.Empty, string.Empty));

            foreach (var updaterUser in UpdatedByUserList)
            {
                var item = new RadListDataItem();
                item.Text = updaterUser.FullName;
                item.Value = updaterUser;
                drpUpdatedBy.Items.Add(item);
            }
            drpUpdatedBy.SelectedIndex = 0;
        }

        #endregion fill methods

        /// <summary>
        /// Jumps to page 1 only when at least one page exists and the current page lies within
        /// 1..TotalPages. Example: on page 3 of 5, PageNumber becomes 1, the controller searches
        /// and fills the details, and HandlePagingElementsValues then disables First and Previous.
        /// After an empty result PageNumber is 0, so nothing is searched and the strip is only
        /// refreshed.
        /// </summary>
        private void FirstButton_Click(object sender, EventArgs e)
        {
            // A null TotalPages counts as zero pages, which fails the check below.
            int totalPages = TotalPages != null ? (int)TotalPages : 0;

            var controller = _caseManagementCtrl;

            if (PageNumber != null && PageNumber > 0 && totalPages > 0 && PageNumber <= TotalPages)
            {
                this.PageNumber = 1;
                controller.Search();
                controller.FillSearchDetails();
            }
            if (CasesTable != null)
                _rgCasesPagingElement.NumberOfPagesLabel.Text = TotalPages.ToString();
            HandlePagingElementsValues();
        }

        /// <summary>
        /// Reads the id from the DataRow bound to the first selected row and parses it as an int.
        /// Callers check that a row is selected, and the row must be bound to a DataRowView. A
        /// non-numeric cell makes Int32.Parse throw.
        /// </summary>
        private int GetCaseIDRowSelected(RadGridView rg, string columnname)
        {
            var ourstandingRow = rg.SelectedRows[0];

            var dataRow = (ourstandingRow.DataBoundItem as System.Data.DataRowView).Row;

            return Int32.Parse(dataRow[columnname].ToString());
        }

        /// <summary>
        /// Same first-selected-row rule, returning the Type column as text.
        /// </summary>
        private string GetCaseTypeRowSelected(RadGridView rg)
        {
            var ourstandingRow = rg.SelectedRows[0];

            var dataRow = (ourstandingRow.DataBoundItem as System.Data.DataRowView).Row;

            return dataRow["Type"].ToString();
        }

        #region Pagination Methods

        /// <summary>
        /// HandlePagingElementsValues calls this with false and then true around its write to the
        /// page text box, so that write does not run the TextChanging and TextChanged handlers.
        /// Removing a handler through a new delegate instance works because delegates to the same
        /// method and target compare equal.
        /// </summary>
        private void HandlePageNumberEvents(bool enable)
        {
            if (enable)
            {
                _rgCasesPagingElement.PageNumberTextBox.TextChanging += new TextChangingEventHandler(this.PageNumberTextBox_TextChanging);
                _rgCasesPagingElement.PageNumberTextBox.TextChanged += new EventHandler(this.PageNumberTextBox_TextChanged);
            }
            else
            {
                _rgCasesPagingElement.PageNumberTextBox.TextChanging -= new TextChangingEventHandler(this.PageNumberTextBox_TextChanging);
                _rgCasesPagingElement.PageNumberTextBox.TextChanged -= new EventHandler(this.PageNumberTextBox_TextChanged);
            }
        }

        /// <summary>
        /// When there is no table, no rows or no page number, PageNumber and TotalPages are reset
        /// to 0 and the strip is emptied, disabled and hidden. Otherwise the buttons follow the
        /// position: First and Previous need a page above 1, and Next and Last need a page below
        /// TotalPages. Example: page 1 of 3 disables First and Previous and enables Next and Last;
        /// page 3 of 3 does the reverse.
        /// </summary>
        private void HandlePagingElementsValues()
        {
            if (CasesTable == null || PageNumber == null || CasesTable.Rows.Count == 0)
            {
                PageNumber = 0;
                TotalPages = 0;
                _rgCasesPagingElement.FirstButton.Enabled = false;
                _rgCasesPagingElement.LastButton.Enabled = false;
                _rgCasesPagingElement.PreviousButton.Enabled = false;
                _rgCasesPagingElement.NextButton.Enabled = false;
                _rgCasesPagingElement.NumberOfPagesLabel.Text = string.Empty;
                _rgCasesPagingElement.PageNumberTextBox.Text = string.Empty;
                _rgCasesPagingElement.Visibility = ElementVisibility.Hidden;
                _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.Text = string.Empty;
                _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.Enabled = false;
                _rgCasesPagingElement.PageNumberTextBox.Invalidate();
                _rgCasesPagingElement.NumberOfPagesLabel.Invalidate();
            }
            else
            {
                _rgCasesPagingElement.Visibility = ElementVisibility.Visible;

                // A null PageNumber or TotalPages disables each control set below.
                _rgCasesPagingElement.PageNumberTextBox.TextBoxElement.TextBoxItem.Enabled = ((PageNumber != null && TotalPages != null && PageNumber >= 1)) ? true : false;
                _rgCasesPagingElement.FirstButton.Enabled = (PageNumber != null && TotalPages != null && PageNumber > 1) ? true : false;
                _rgCasesPagingElement.LastButton.Enabled = (PageNumber != null && TotalPages != null && PageNumber >= 1 && PageNumber < TotalPages) ? true : false;
                _rgCasesPagingElement.PreviousButton.Enabled = (PageNumber != null && TotalPages != null && PageNumber > 1) ? true : false;
                _rgCasesPagingElement.NextButton.Enabled = (PageNumber != null && TotalPages != null && PageNumber >= 1 && PageNumber < TotalPages) ? true : false;
                HandlePageNumberEvents(false);
                // A page box showing "0" is replaced by the current page while the text handlers
                // are detached, so the replacement does not reach them.
                if (_rgCasesPagingElement.PageNumberTextBox.Text == "0" && PageNumber != null)
                {
                    _rgCasesPagingElement.PageNumberTextBox.Text = PageNumber.Value.ToString();
                }
                HandlePageNumberEvents(true);
            }
        }

        /// <summary>
        /// The typed page is accepted only when PageNumber is positive, the text parses as an
        /// integer and the number lies within 1..TotalPages. Example with 4 pages: "7" or "abc"
        /// turns the text red, disables all four navigation buttons and keeps focus in the box,
        /// while "2" turns it black and runs the search.
        /// </summary>
        private void HandlePagingTextBoxBehavior()
        {
            int number = 0;
            var integerPage = PageNumber != null && PageNumber > 0 && int.TryParse(_rgCasesPagingElement.PageNumberTextBox.Text, out number);

            bool numberOK = (integerPage && !(number > TotalPages) && number > 0);
            if (!numberOK)
            {
                _rgCasesPagingElement.PageNumberTextBox.ForeColor = System.Drawing.Color.Red;
                var enable = !(number > TotalPages) && number > 0;
                _rgCasesPagingElement.LastButton.Enabled = enable;
                _rgCasesPagingElement.NextButton.Enabled = enable;
                _rgCasesPagingElement.PreviousButton.Enabled = enable;
                _rgCasesPagingElement.FirstButton.Enabled = enable;
                _rgCasesPagingElement.PageNumberTextBox.Focus();
            }
            else
            {
                _rgCasesPagingElement.PageNumberTextBox.ForeColor = System.Drawing.Color.Black;
                // The current page is taken from PageNumber, not from the text; the key handler
                // sets PageNumber from the text just before it calls this method. The same value
                // is kept in _latestPageNumber.
                CurrentPageNumber = (PageNumber != null) ? (int)PageNumber : 1;
                _latestPageNumber = CurrentPageNumber;
                _caseManagementCtrl.Search();
                _rgCasesPagingElement.PageNumberTextBox.VisibleInStrip = true;
                // Both tooltips are refreshed after the search, from the page box text and the
                // page-count label.
                _rgCasesPagingElement.PageNumberTextBox.ToolTipText = string.Format(UIDictionary.Instance.Translate("m_PageNumber"), _rgCasesPagingElement.PageNumberTextBox.Text);
                _rgCasesPagingElement.NumberOfPagesLabel.ToolTipText = string.Format(UIDictionary.Instance.Translate("m_TotalPages"), _rgCasesPagingElement.NumberOfPagesLabel.ToString());
            }
        }

        /// <summary>
        /// KeyValue 8, 9 and 13 are Backspace, Tab and Enter. Backspace is marked as an input key
        /// so the box receives it. Tab and Enter commit the typed page only while isValidPageNumber
        /// is set: the text is parsed into PageNumber, HandlePagingTextBoxBehavior runs the search,
        /// and the details are then filled. Other keys keep their default handling.
        /// </summary>
        private void HandlePreviewKeyDownEventHandler(object sender, PreviewKeyDownEventArgs e)
        {
            const int BACK_SPACE = 8;
            const int TABULATION = 9;
            const int ENTER = 13;

            switch (e.KeyValue)
            {
                case BACK_SPACE:
                    e.IsInputKey = true;
                    break;

                case TABULATION:
                case ENTER:
                    if (isValidPageNumber)
                    {
                        PageNumber = int.Parse(_rgCasesPagingElement.PageNumberTextBox.Text);
                        HandlePageNumberEvents(false);
                        HandlePagingTextBoxBehavior();

                        _caseManagementCtrl.FillSearchDetails();

                        _rgCasesPagingElement.PageNumberTextBox.Invalidate();
                        e.IsInputKey = true;
                    }
                    break;

                default:
                    break;
            }
        }

        #endregion Pagination Methods

        #region Copy Methods

        /// <summary>
        /// Copies the case id of the first selected unassigned row to the clipboard as text. With
        /// no selection nothing happens, and an empty id leaves the clipboard unchanged.
        /// </summary>
        private void customCopyUnassignedCasesMenuItem_Click(object sender, EventArgs e)
        {
            var caseRow = rgUnassignedEntries.SelectedRows.FirstOrDefault();
            if (caseRow == null) return;

            if (!string.IsNullOrEmpty(caseRow.Cells["m_caseId"].Value.ToString()))
            {
                Clipboard.SetText(caseRow.Cells["m_caseId"].Value.ToString());
            }
        }

        /// <summary>
        /// The three display handlers differ only in the grid they read. The id comes from the
        /// m_caseid column of the bound row, and SetFilterFromSearchFields runs with true here,
        /// whereas the save path passes false, before the detail window opens for that id.
        /// </summary>
        private void customMenuDisplayCase_Click(object sender, EventArgs e)
        {
            if (rgUnassignedEntries.SelectedRows.FirstOrDefault() == null) return;
            var caseid = GetCaseIDRowSelected(rgUnassignedEntries, "m_caseid");

            SetFilterFromSearchFields(true);
            ShowCaseDetailWindow(true, caseid);
        }

        private void customMenuDisplayFromMyOutstandingCases_Click(object sender, EventArgs e)
        {
            if (rgMyOutstandingCases.SelectedRows.FirstOrDefault() == null) return;
            var caseid = GetCaseIDRowSelected(rgMyOutstandingCases, "m_caseid");

            SetFilterFromSearchFields(true);
            ShowCaseDetailWindow(true, caseid);
        }

        private void customMenuDisplayFromResultCase_Click(object sender, EventArgs e)
        {
            if (rgCases.SelectedRows.FirstOrDefault() == null) return;
            var caseid = GetCaseIDRowSelected(rgCases, "m_caseid");

            SetFilterFromSearchFields(true);
            ShowCaseDetailWindow(true, caseid);
        }

        /// <summary>
        /// Same copy rule, for the main cases grid.
        /// </summary>
        private void customMenuItemCasesCopy_Click(object sender, EventArgs e)
        {
            var caseRow = rgCases.SelectedRows.FirstOrDefault();
            if (caseRow == null) return;

            if (!string.IsNullOrEmpty(caseRow.Cells["m_caseId"].Value.ToString()))
            {
                Clipboard.SetText(caseRow.Cells["m_caseId"].Value.ToString());
            }
        }

        /// <summary>
        /// Same copy rule, for the outstanding cases grid.
        /// </summary>
        private void customMenuItemMyOutstandingCasesCopy_Click(object sender, EventArgs e)
        {
            var caseRow = rgMyOutstandingCases.SelectedRows.FirstOrDefault();
            if (caseRow == null) return;

            if (!string.IsNullOrEmpty(caseRow.Cells["m_caseId"].Value.ToString()))
            {
                Clipboard.SetText(caseRow.Cells["m_caseId"].Value.ToString());
            }
        }

        #endregion Copy Methods

        #region reactivation methods

        /// <summary>
        /// Saves the current search as a named filter. The error marker is cleared first. Typing
        /// the default filter's name, even with spaces around it, is rejected with an error and
        /// disables both buttons. ValidateFilter must pass before anything is stored.
        /// </summary>
        private void btnSaveItem_Click(object sender, EventArgs e)
        {
            caseFilterErrorProvider.SetError(radDropDownListFilter, string.Empty);
            if (radDropDownListFilter == null)
                return;

            //verifies not write name with predefined filter names
            if (radDropDownListFilter.Text.TrimStart().TrimEnd().Equals(_defaultOutstandingCasesFilter.FilterName))
            {
                caseFilterErrorProvider.SetError(
                radDropDownListFilter,
                string.Format(_T("m_defInvfilterName"), _defaultOutstandingCasesFilter.FilterName));
                btnSaveItem.Enabled = btnEraseItem.Enabled = false;
                return;
            }

            if (!ValidateFilter(""))
                return;

            SetFilterFromSearchFields(false);

            // CmFilter receives the trimmed text as its name whether or not an item is selected;
            // with no selection and empty text, the name stays as it was.
            if (radDropDownListFilter.SelectedItem != null)
            {
                var selectedFilter = (CaseMgmtFilter)radDropDownListFilter.SelectedItem.Value;
                CmFilter.FilterName = radDropDownListFilter.Text.TrimStart().TrimEnd();
            }
            else if (!String.IsNullOrEmpty(radDropDownListFilter.Text))
                CmFilter.FilterName = radDropDownListFilter.Text.TrimStart().TrimEnd();

            // This is computed before SaveFilter, so it tells whether the name already existed: a
            // match puts the m_updated text in the message, and no match puts m_created. The
            // comparison trims spaces but is case-sensitive, so with an item "Open cases", typing
            // "Open cases " counts as a match while "open cases" does not.
            bool isNameValid = radDropDownListFilter.Items.Where(x => x.Text.TrimStart().TrimEnd().Equals(radDropDownListFilter.Text.TrimStart().TrimEnd())).Count() > 0;

            _caseManagementCtrl.SaveFilter();

            if (isNameValid)
                GETMessageBox.Show(_T("m_cmFilterAction"), string.Format(_T("m_cmFiltActUpdate"), radDropDownListFilter.Text.TrimStart().TrimEnd(), _T("m_updated").ToLower()), MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                GETMessageBox.Show(_T("m_cmFilterAction"), string.Format(_T("m_cmFiltActUpdate"), radDropDownListFilter.Text.TrimStart().TrimEnd(), _T("m_created").ToLower()), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ButtonsStripElement_Click(object sender, EventArgs e)
        {
        }

        #endregion reactivation methods
    }
}
