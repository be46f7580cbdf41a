/*
 * Collects the search settings from the window's controls, runs the statistics load or search on a
 * BackgroundWorker, and hands the results back to the controller for display.
 * CaseManagementStatisticsView_Load, radButtonApply_Click and BackGroundWorkerSearch share one
 * pattern: validate the inputs, show the wait window, build CmFilter with SetFilter on the UI
 * thread, then call the controller's Load or Search on the worker. When the worker completes,
 * either an exception dialog or the controller's DisplayData and any returned warnings follow.
 * ResetView puts the controls back to their defaults, and the DataTable properties are the state
 * exchanged with the controller.
 */
namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    #region Using Directives

    using Com.Sydevan.GET.ClientApp.Windows.Abstract;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
    using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
    using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
    using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
    using Com.Sydevan.GET.MessagingLayer;
    using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
    using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
    using Telerik.WinControls;
    using Telerik.WinControls.UI;

    #endregion

    /// <summary>
    /// Cases View Class.
    /// </summary>
    public partial class CaseManagementStatisticsView : GETEntityWindow, ICmStatsView, ICmView
    {
        #region Edit Data

        /// <summary>
        /// Initializes the top users with out standing cases.
        /// </summary>
        private void InitializeTopUsersWithOutstandingCases()
        {
            // The columns are built only when the grid has none, so calling this again does not
            // add duplicate columns. Each column uses the same key for its name and bound field,
            // and its header text is the translated key.
            if (rgUsersHavingMostOutstandingCases.ColumnCount == 0)
            {
                this.rgUsersHavingMostOutstandingCases.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;

                this.rgUsersHavingMostOutstandingCases.TableElement.Text = _T("m_gridTableElementDefaultText");
                this.rgUsersHavingMostOutstandingCases.Columns.Add("m_user", _T("m_user"), "m_user");
                this.rgUsersHavingMostOutstandingCases.Columns.Add("m_total", _T("m_total"), "m_total");
                this.rgUsersHavingMostOutstandingCases.Columns.Add("m_project", _T("m_project"), "m_project");
                this.rgUsersHavingMostOutstandingCases.Columns.Add("m_contract", _T("m_contract"), "m_contract");
                this.rgUsersHavingMostOutstandingCases.Columns.Add("m_assigned", _T("m_assigned"), "m_assigned");
                this.rgUsersHavingMostOutstandingCases.Columns.Add("m_open_reopen", _T("m_open_reopen"), "m_open_reopen");
                this.rgUsersHavingMostOutstandingCases.Columns.Add("m_closing", _T("m_closing"), "m_closing");
            }

            // Only the user column is passed for the special alignment. The grid's other columns
            // are not in this list.
            List<GridViewDataColumn> colToformat =
                this.rgUsersHavingMostOutstandingCases.Columns.Where(x => x.Name.Equals("m_user")).ToList();

            ControlExtensions.SetDataGridViewContentAlignment(
                this.rgUsersHavingMostOutstandingCases,
                colToformat,
                ContentAlignment.MiddleLeft,
                ContentAlignment.MiddleLeft,
                ContentAlignment.MiddleCenter,
                ContentAlignment.MiddleCenter);

            // This lookup needs an m_user column, either created above or already present when the
            // grid had columns.
            this.rgUsersHavingMostOutstandingCases.Columns["m_user"].Width = 100;
        }

        /// <summary>
        /// Initializes the total and average stats panel.
        /// </summary>
        private void InitializeTotalAndAverageStatsPanel()
        {
            // Totals start at "0" and averages at "0,0". These are fixed strings and do not follow
            // the current culture's decimal separator.
            radLabelTotalNewCases.Text = "0";
            radLabelAverageNewCases.Text = "0,0";
            radLabelTotalReopenedCases.Text = "0";
            radLabelAverageReopenedCases.Text = "0,0";
            radLabelAverageClosedCases.Text = "0,0";
            radLabelClosedCases.Text = "0";
            radLabelTotalWhiteListed.Text = "0";
            radLabelTotalBlackListed.Text = "0";
            radLabelTotalCancelled.Text = "0";
            radLabelAverageCancelled.Text = "0,0";
            radLabelAverageAssignACase.Text = "0,0";
            radLabelAcceptRefuseACase.Text = "0";
            radLabelProposeClosingOfACase.Text = "0,0";
            radLabelAverageAcceptClosingOfACase.Text = "0,0";
            radLabelAverageLifeCycleTime.Text = "0,0";
        }

        /// <summary>
        /// Initializes the average time stats panel.
        /// </summary>
        private void InitializeAverageTimeStatsPanel()
        {
        }

        /// <summary>
        /// Initializes the window.
        /// </summary>
        private void InitializeWindow()
        {
            // The dd/MM/yyyy display format does not depend on culture. SetFilter still parses the
            // dates through the culture's short date string.
            this.radDateTimePickerFrom.Format = DateTimePickerFormat.Custom;
            this.radDateTimePickerFrom.CustomFormat = "dd/MM/yyyy";
            this.radDateTimePickerTo.Format = DateTimePickerFormat.Custom;
            this.radDateTimePickerTo.CustomFormat = "dd/MM/yyyy";

            this.radCollapsiblePanelSearchForCases.HeaderText = _T("m_SearchCases");
            this.radCollapsiblePanelTop10.HeaderText = _T("m_CaseManagementTopTenOutstanding");
            this.radCollapsiblePanelMostOutstanding.HeaderText = _T("m_usersWithMostOutStandingCases");

            // The label's current text is used as the translation key, and the result replaces it.
            this.radLabelTotal.Text = _T(this.radLabelTotal.Text);
            this.radLblAverage.Text = _T(this.radLblAverage.Text);
        }

        /// <summary>
        /// Initializes the controls.
        /// </summary>
        private void InitializeControls()
        {
            // Search parameters panel
            this.radDateTimePickerFrom.Format = DateTimePickerFormat.Custom;
            // The picker format and translated headers are the same as in InitializeWindow. Load
            // calls this after ResetView, which sets the same picker format again.
            this.radDateTimePickerFrom.CustomFormat = "dd/MM/yyyy";
            this.radDateTimePickerTo.Format = DateTimePickerFormat.Custom;
            this.radDateTimePickerTo.CustomFormat = "dd/MM/yyyy";

            this.radCollapsiblePanelSearchForCases.HeaderText = _T("m_SearchCases");
            this.radCollapsiblePanelTop10.HeaderText = _T("m_CaseManagementTopTenOutstanding");
            this.radCollapsiblePanelMostOutstanding.HeaderText = _T("m_usersWithMostOutStandingCases");

            // The current label text is again the lookup key for the translation.
            this.radLabelTotal.Text = _T(this.radLabelTotal.Text);
            this.radLblAverage.Text = _T(this.radLblAverage.Text);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Reset Button click event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void radButtonReset_Click(object sender, EventArgs e)
        {
            // Resetting only restores the controls and clears the chart. It does not start a new
            // search.
            this.ResetSearchCases();
        }

        private void BackGroundWorkerSearch()
        {
            var errList = new List<MessagingError>();

            // Date validation comes first, and a failing check has already shown its warning and
            // reset a picker.
            if (!this.ValidateDatesPriorCalculateCaseEvolutionMonthOrYear())
            {
                return;
            }

            // A search needs at least one of project or contract. On failure the To picker is set
            // to now, as the check-box handlers do.
            if (!radCheckBoxContract.Checked && !radCheckBoxProject.Checked)
            {
                this.SetWarningMessage(string.Format(_T("m_boentityerr"), _T("m_project"), _T("m_contract")), string.Empty);
                radDateTimePickerTo.DateTimePickerElement.Value = DateTimeOffset.UtcNow.LocalDateTime;
                return;
            }

            this.ShowWaitWindow(_T("m_loadingStats"));

            // Each early return above happens before the worker is created. From here, the worker
            // is configured, the filter is built, and the work starts.
            using (var worker = new BackgroundWorker())
            {
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                worker.DoWork += (a, b) =>
                    {
                        // errList is a captured local, so the list that Search assigns through out
                        // is the one the completion handler reads.
                        this._controller.Search(out errList);
                    };
                worker.RunWorkerCompleted += (a, b) =>
                    {
                        // A failure thrown inside DoWork arrives here as b.Error. The wait window
                        // is closed before the dialog, and an Abort answer ends the application.
                        if (b.Error != null)
                        {
                            CloseWaitWindow();
                            if (ErrorDialog.ShowException(this, b.Error) == DialogResult.Abort) Application.Exit();
                        }
                        else if (Messaging.UserConnected)
                        {
                            // DisplayData runs only while the user is connected. The wait window
                            // is closed after it.
                            this._controller.DisplayData();
                            CloseWaitWindow();
                            if (errList.Any())
                            {
                                foreach (var error in errList)
                                {
                                    // Each controller error is shown as its own warning, one
                                    // message box at a time.
                                    SetWarningMessage(error.Message.ToString(), string.Empty);
                                }
                            }
                        }
                    };

                // The filter reads the controls, so it is set here on the UI thread.
                this.SetFilter();
                // RunWorkerAsync returns at once, so the method ends while the search is still
                // running.
                worker.RunWorkerAsync();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Resets the search cases.
        /// </summary>
        private void ResetSearchCases()
        {
            this.ResetView();
        }

        /// <summary>
        /// Sets the warning message.
        /// </summary>
        /// <param name="warningLabel">
        /// The warning label.
        /// </param>
        /// <param name="formattedWarningMessage">
        /// The formatted warning message.
        /// </param>
        public DialogResult SetWarningMessage(string warningLabel, string formattedWarningMessage)
        {
            // An empty label returns None without showing anything. Callers use this to mean "no
            // warning".
            DialogResult result = DialogResult.None;
            if (string.IsNullOrEmpty(warningLabel))
            {
                return result;
            }

            if (string.IsNullOrEmpty(formattedWarningMessage))
            {
                // The label goes through _T even when callers pass text that is already formatted.
                result = GETMessageBox.Show(_T(warningLabel), null, false).Result;
            }
            else
            {
                // The second argument is inserted into the translated label, so that label needs a
                // {0} placeholder.
                result = GETMessageBox.Show(string.Format(_T(warningLabel), formattedWarningMessage), null, false).Result;
            }

            return result;
        }

        /// <summary>
        /// Sets the filter.
        /// </summary>
        private void SetFilter()
        {
            // The date validation handlers are detached while the filter is built and reattached
            // at the end. Removing before adding keeps one subscription for each picker.
            this.radDateTimePickerFrom.TextChanged -= this.radDateTimePickerFrom_TextChanged;
            this.radDateTimePickerTo.TextChanged -= this.radDateTimePickerTo_TextChanged;
            // A new filter object replaces the old one on every call, so no value from an earlier
            // search carries over.
            this.CmFilter = new CaseMgmtFilter();
            List<string> typeNames = new List<string>();
            // The type names reach the filter as plain strings. With both boxes checked the list
            // is ["Project", "Contract"].
            if (this.radCheckBoxProject.Checked)
            {
                typeNames.Add("Project");
            }

            if (this.radCheckBoxContract.Checked)
            {
                typeNames.Add("Contract");
            }

            this.CmFilter.BoTypeNameList = typeNames;

            // When neither radio button is checked, IntervalType keeps its previous value.
            if (this.radRbtnMonth.CheckState.Equals(CheckState.Checked))
            {
                this.IntervalType = IntervalTimeTypeEnum.Month.ToString();
            }
            else if (this.radRbtnYear.CheckState.Equals(CheckState.Checked))
            {
                this.IntervalType = IntervalTimeTypeEnum.Year.ToString();
            }

            // Both branches set DateFrom and DateTo from the date part of each picker. Converting
            // to a short date string and parsing it back gives midnight of that day.
            if (this.radDateTimePickerFrom != null
                && this.radDateTimePickerFrom.DateTimePickerElement != null
                && this.radDateTimePickerFrom.DateTimePickerElement.Value != null
                && this.radDateTimePickerTo != null
                && this.radDateTimePickerTo.DateTimePickerElement != null
                && this.radDateTimePickerTo.DateTimePickerElement.Value != null
                && this.radDateTimePickerTo.Value != this.radDateTimePickerFrom.Value)
            {
                if (!string.IsNullOrEmpty(this.radDateTimePickerFrom.Value.Date.ToString()))
                {
                    this.CmFilter.DateFrom =
                        DateTimeOffset.Parse(this.radDateTimePickerFrom.Value.Date.ToShortDateString());
                }

                if (!string.IsNullOrEmpty(this.radDateTimePickerTo.Value.Date.ToString()))
                {
                    this.CmFilter.DateTo = DateTimeOffset.Parse(this.radDateTimePickerTo.Value.Date.ToShortDateString());
                }
            }
            else if (this.radDateTimePickerFrom != null
                && this.radDateTimePickerFrom.DateTimePickerElement != null
                && this.radDateTimePickerFrom.DateTimePickerElement.Value != null
                && this.radDateTimePickerTo != null
                && this.radDateTimePickerTo.DateTimePickerElement != null
                && this.radDateTimePickerTo.DateTimePickerElement.Value != null
                && this.radDateTimePickerTo.Value == this.radDateTimePickerFrom.Value)
            {
                this.CmFilter.DateFrom = DateTimeOffset.Parse(this.radDateTimePickerFrom.Value.Date.ToShortDateString());
                this.CmFilter.DateTo = DateTimeOffset.Parse(this.radDateTimePickerTo.Value.Date.ToShortDateString());
            }

            // OpIdList is set only when the selector has at least one op id. Otherwise the new
            // filter's default stays.
            if (this.opIdSelector != null && this.opIdSelector.SelectedOpIds != null
                && this.opIdSelector.SelectedOpIds.Any())
            {
                this.CmFilter.OpIdList = this.opIdSelector.SelectedOpIds.ToList();
            }

            if (this.opIdSelector.SelectedMemberStates != null)
            {
                // A member state goes into the filter only when exactly one is selected. With two
                // or more, MemberStateID is not set.
                if (this.opIdSelector.SelectedMemberStates.Count() == 1)
                {
                    this.CmFilter.MemberStateID = this.opIdSelector.SelectedMemberStates.First();
                    // When the single selected value is null, the first positive value is used
                    // instead.
                    if (!this.CmFilter.MemberStateID.HasValue)
                    {
                        this.CmFilter.MemberStateID =
                            this.opIdSelector.SelectedMemberStates.Where(x => x > 0).First();
                    }
                }
            }

            if (this.opIdSelector.SelectedManagingAuthorities != null)
            {
                // A managing authority likewise goes into the filter only when exactly one is
                // selected.
                if (this.opIdSelector.SelectedManagingAuthorities.Count() == 1)
                {
                    this.CmFilter.ManagementAuthorityID = this.opIdSelector.SelectedManagingAuthorities.First();
                    if (!this.CmFilter.ManagementAuthorityID.HasValue)
                    {
                        this.CmFilter.MemberStateID =
                            this.opIdSelector.SelectedManagingAuthorities.Where(x => x > 0).First();
                    }
                }
            }

            this.radDateTimePickerFrom.TextChanged += this.radDateTimePickerFrom_TextChanged;
            this.radDateTimePickerTo.TextChanged += this.radDateTimePickerTo_TextChanged;
        }

        /// <summary>
        /// Resets the view.
        /// </summary>
        public void ResetView()
        {
            // The handlers are detached because the picker texts are changed below. Otherwise each
            // change would run ValidateFromToDates while the pickers are only half reset.
            this.radDateTimePickerFrom.TextChanged -= this.radDateTimePickerFrom_TextChanged;
            this.radDateTimePickerTo.TextChanged -= this.radDateTimePickerTo_TextChanged;
            this.CaseEvolutionPerPeriodStatsTable = null;
            this.opIdSelector.ResetText();

            // The entity boxes are checked before the dates are set, so the project/contract rule
            // holds throughout the reset.
            this.radCheckBoxContract.Checked = true;
            this.radCheckBoxProject.Checked = true;

            this.radDateTimePickerFrom.Format = DateTimePickerFormat.Custom;
            this.radDateTimePickerFrom.CustomFormat = "dd/MM/yyyy";
            // The default range runs from one year ago to today, both in local time.
            this.radDateTimePickerFrom.Text = DateTimeOffset.UtcNow.LocalDateTime.AddYears(-1).ToShortDateString();
            this.radDateTimePickerFrom.Tag = DateTimeOffset.UtcNow;
            this.radDateTimePickerTo.Format = DateTimePickerFormat.Custom;
            this.radDateTimePickerTo.CustomFormat = "dd/MM/yyyy";
            this.radDateTimePickerTo.Text = DateTimeOffset.UtcNow.LocalDateTime.ToShortDateString();
            this.radDateTimePickerTo.Tag = DateTimeOffset.UtcNow;

            this.radCheckBoxProject.Text = _T("m_project");
            this.radCheckBoxContract.Text = _T("m_contract");
            this.radCheckBoxProject.Checked = true;
            this.radCheckBoxContract.Checked = true;

            this.radRbtnYear.Text = _T("m_Year");
            this.radRbtnMonth.Text = _T("m_Month");
            // Month is checked and Year unchecked, so GetIntervalType and SetFilter both see Month
            // after a reset.
            this.radRbtnMonth.CheckState = CheckState.Checked;

            this.radRbtnYear.CheckState = CheckState.Unchecked;

            this.InitializeTotalAndAverageStatsPanel();

            // Giving the chart an empty table clears the evolution chart.
            this.chartWithGrid1.DataSource = new DataTable();
            this.opIdSelector.ResetSelection();

            this.radDateTimePickerFrom.TextChanged += this.radDateTimePickerFrom_TextChanged;
            this.radDateTimePickerTo.TextChanged += this.radDateTimePickerTo_TextChanged;

            // this.Refresh resolves to this class's Refresh, so only the chart is redrawn after
            // the invalidate.
            this.Invalidate();
            this.Refresh();
        }

        #endregion

        /// <summary>
        /// Initializes the tool tips.
        /// </summary>
        private void InitializeToolTips()
        {
            // Each tooltip text is looked up with its translation key when this method runs.
            this.tooltipControl.SetToolTip(this.radGroupBoxEvolution, _T("m_ttEvolutionPeriod"));

            this.tooltipControl.SetToolTip(this.radLabel8, _T("m_ttStatTotlsAvg"));
            this.tooltipControl.SetToolTip(this.rgUsersHavingMostOutstandingCases, _T("m_ttUsrsMostOutstd"));

            this.tooltipControl.SetToolTip(this.totalsProjectChartView, _T("m_ttCasesProjectGraph"));

            this.tooltipControl.SetToolTip(this.totalsContractChartView, _T("m_ttContractProjectGraph"));

            this.tooltipControl.SetToolTip(this.radCollapsiblePanelTop10, _T("m_ttOldestTopTen"));

            this.tooltipControl.SetToolTip(this.radButtonApply, _T("m_ttCmApply"));
            // The reset button and the entity group box get the translation of an empty key.
            this.tooltipControl.SetToolTip(this.radButtonReset, _T(string.Empty));
            this.tooltipControl.SetToolTip(this.radGrpBoxEntityTypes, _T(string.Empty));

            this.tooltipControl.SetToolTip(this.radDateTimePickerFrom, _T("m_ttCmDateFrom"));
            this.tooltipControl.SetToolTip(this.radDateTimePickerTo, _T("m_ttCmDateTo"));

            this.tooltipControl.SetToolTip(this.radCollapsiblePanelSearchForCases, _T("m_ttSearchStatCases"));
            this.tooltipControl.SetToolTip(this.radPanelTopGraph, _T("m_ttMainGraph"));
        }

        private void CaseManagementStatisticsView_Load(object sender, EventArgs e)
        {
            // The same worker pattern as Apply is used here, with the controller's Load in place
            // of Search.
            var errList = new List<MessagingError>();

            using (var worker = new BackgroundWorker())
            {

                // An empty interval defaults to the Year name. An interval that is already set is
                // kept.
                this.IntervalType = string.IsNullOrEmpty(this.IntervalType)
                    ? CmIntervalTypeEnum.Year.ToString()
                    : this.IntervalType;

                    // SetController casts and stores the existing _controller, so the controller
                    // must be assigned before the window loads.
                    this.SetController(this._controller);
                    this.ResetView();
                    // ResetView runs first so that the controls hold their defaults before the
                    // components are initialized and the filter is read.
                    this.InitializeControls();
                    this.InitializeStatsComponents();
                    this.ShowWaitWindow(_T("m_loadingStats"));
                
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                worker.DoWork += (a, b) =>
                {
                    this._controller.Load(out errList);
                };
                worker.RunWorkerCompleted += (a, b) =>
                {
                    if (b.Error != null)
                    {
                        CloseWaitWindow();
                        if (ErrorDialog.ShowException(this, b.Error) == DialogResult.Abort) Application.Exit();
                    }
                    else if (Messaging.UserConnected)
                    {
                        this._controller.DisplayData();
                        CloseWaitWindow();
                        if (errList.Any())
                        {
                            foreach (var error in errList)
                            {
                                SetWarningMessage(error.Message.ToString(), string.Empty);
                            }
                            // Clearing the list after the warnings are shown means the same errors
                            // are not shown again.
                            errList.Clear();
                        }
                    }
                };

                // The filter is set on the UI thread just before the worker starts, so Load reads
                // the filter built from the reset defaults.
                this.SetFilter();
                worker.RunWorkerAsync();
            }

            // These handlers are attached while the load is still running, after RunWorkerAsync
            // has returned.
            this.rgTopTenOldest.ContextMenuOpening += rgTopTenOldest_ContextMenuOpening;
            this.rgUsersHavingMostOutstandingCases.ContextMenuOpening += rgUsersHavingMostOutstandingCases_ContextMenuOpening;

            this.rgTopTenOldest.ToolTipTextNeeded += rgTopTenOldest_ToolTipTextNeeded;

            this.rgUsersHavingMostOutstandingCases.ToolTipTextNeeded +=
                rgUsersHavingMostOutstandingCases_ToolTipTextNeeded;
        }

        /// <summary>
        /// Only header cells get a tooltip, which is their own text. For other elements
        /// e.ToolTipText is not changed.
        /// </summary>
        private void rgUsersHavingMostOutstandingCases_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            if (sender is GridHeaderCellElement
                && !string.IsNullOrEmpty(((GridHeaderCellElement)sender).Text)
                && ((GridHeaderCellElement)sender).Text.Length > 0)
            {
                e.ToolTipText = ((GridHeaderCellElement)sender).Text;
            }
        }

        private void rgTopTenOldest_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            if (sender is GridHeaderCellElement
                && !string.IsNullOrEmpty(((GridHeaderCellElement)sender).Text)
                && ((GridHeaderCellElement)sender).Text.Length > 0)
            {
                e.ToolTipText = ((GridHeaderCellElement)sender).Text;
            }
        }

        private void rgUsersHavingMostOutstandingCases_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            // This only removes the first default menu item when the grid has rows. Unlike the
            // top-ten grid, no items are added.
            if (this.rgUsersHavingMostOutstandingCases.Rows.Count > 0
                && e.ContextMenu.Items.Count() > 0)
            {
                e.ContextMenu.Items.Remove(e.ContextMenu.Items[0]);
            }
        }

        private void radButtonApply_Click(object sender, EventArgs e)
        {
            // The validation below runs inside the using block, so an early return disposes the
            // worker without starting it.
            var errList = new List<MessagingError>();

            using (var worker = new BackgroundWorker())
            {
                if (!this.radCheckBoxProject.Checked && !this.radCheckBoxContract.Checked)
                {
                    // This key is passed untranslated; SetWarningMessage translates it.
                    this.SetWarningMessage("m_warnChooseEntity", string.Empty);
                    return;
                }

                // The date checks run before any data is cleared, so a rejected apply leaves the
                // current statistics shown.
                if (!this.ValidateDatesPriorCalculateCaseEvolutionMonthOrYear())
                {
                    return;
                }

                if (!radCheckBoxContract.Checked && !radCheckBoxProject.Checked)
                {
                    this.SetWarningMessage(string.Format(_T("m_boentityerr"), _T("m_project"), _T("m_contract")), string.Empty);
                    radDateTimePickerTo.DateTimePickerElement.Value = DateTimeOffset.UtcNow.LocalDateTime;
                    return;
                }

                // The old data is cleared and the components are initialized before the wait
                // window opens and the search starts.
                this.ResetData();
                this.InitializeStatsComponents();
                this.ShowWaitWindow(_T("m_loadingStats"));


                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                worker.DoWork += (a, b) =>
                {
                    // errList is a captured local, so the list that Search assigns through out is
                    // the one the completion handler reads.
                    this._controller.Search(out errList);
                };
                worker.RunWorkerCompleted += (a, b) =>
                {
                    if (b.Error != null)
                    {
                        CloseWaitWindow();
                        // An exception from Search is shown in a dialog, and an Abort answer exits
                        // the application.
                        if (ErrorDialog.ShowException(this, b.Error) == DialogResult.Abort) Application.Exit();
                    }
                    else if (Messaging.UserConnected)
                    {
                        this._controller.DisplayData();
                        CloseWaitWindow();
                        if (errList.Any())
                        {
                            foreach (var error in errList)
                            {
                                // Each returned error is shown as a separate warning, and the list
                                // is then cleared.
                                SetWarningMessage(error.Message.ToString(), string.Empty);
                            }
                            errList.Clear();
                        }
                    }
                };

                // The filter is built on the UI thread from the current control values just before
                // Search runs on the worker.
                this.SetFilter();
                worker.RunWorkerAsync();
            }
        }

        #region Interface members

        /// <summary>
        ///     Gets or sets the case id.
        /// </summary>
        public int? CaseId { get; set; }

        /// <summary>
        ///     Gets or sets the Wait Window.
        /// </summary>
        public WaitWindow WaitWnd { get; set; }

        /// <summary>
        /// Gets or sets the case evolution per period stats table.
        /// </summary>
        public DataTable CaseEvolutionPerPeriodStatsTable { get; set; }

        /// <summary>
        /// Gets or sets the oldest out standing cases table.
        /// </summary>
        public DataTable OldestOutStandingCasesTable { get; set; }

        /// <summary>
        /// Gets or sets the period value.
        /// </summary>
        public Int32? PeriodValue { get; set; }

        /// <summary>
        /// Gets or sets the top users with out standing cases table.
        /// </summary>
        public DataTable TopUsersWithOutStandingCasesTable { get; set; }

        /// <summary>
        /// Gets or sets the total and average per period stats table.
        /// </summary>
        public DataTable TotalAndAveragePerPeriodStatsTable { get; set; }

        /// <summary>
        /// Gets or sets the cases average time.
        /// </summary>
        public DataTable CasesAverageTime { get; set; }

        /// <summary>
        /// Gets or sets the cm filter.
        /// </summary>
        public CaseMgmtFilter CmFilter { get; set; }

        /// <summary>
        /// Gets or sets the type of the interval.
        /// </summary>
        public string IntervalType { get; set; }

        /// <summary>
        /// Gets or sets the cases evolution per long period stats table.
        /// </summary>
        public DataTable CasesEvolutionPerLongPeriodStatsTable { get; set; }

        /// <summary>
        /// Gets or sets the outstanding totals per project.
        /// </summary>
        public DataTable OutstandingTotalsPerProject { get; set; }

        /// <summary>
        /// Gets or sets the outstanding totals per contract.
        /// </summary>
        public DataTable OutstandingTotalsPerContract { get; set; }

        #endregion

        #region Implementation of Interfaces

        /// <summary>
        ///     The fill data.
        /// </summary>
        public void FillData()
        {
            // Filling the view is done entirely by FillComponent.
            this.FillComponent();
        }

        /// <summary>
        ///     The refresh.
        /// </summary>
        public void Refresh()
        {
            // This method does not override Control.Refresh. A call through this class redraws
            // only the chart, while a call through a Control reference reaches the base Refresh.
            this.chartWithGrid1.Invalidate();
            this.chartWithGrid1.Refresh();
        }

        /// <summary>
        ///     The search.
        /// </summary>
        public void Search()
        {
           
        }


        public void ReloadFilter()
        {
        }

        /// <summary>
        ///     Resets the filter.
        /// </summary>
        public void ResetFilter()
        {
        }

        /// <summary>
        ///     Sets the controller.
        /// </summary>
        /// <param name="controller">
        /// The controller.
        /// </param>
        public void SetController(IController controller)
        {
            // Passing an IController of another type throws InvalidCastException, while null is
            // stored as null.
            this._controller = (CaseManagementStatisticsController)controller;
        }

        #endregion
    }
}
