/*
 * Shows a paged table of projects returned by a server query for one evolution mode and filter,
 * under a title that states the count, the mode and the period. LoadData, or a click on the
 * table's more-data button, calls QueryNextData, which clears the table and runs the server call
 * on a BackgroundWorker. The worker's completed handler fills the table, sets the paging and
 * rewrites the title through UpdateContent. The filter and mode stored by LoadData are read again
 * on every later page request. When ShowHideBusyBox is set, it is called with true before each
 * query and with false once that query has finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using Com.BelroNex;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.ClientComponents.CmCaseManagement;
using Com.Sydevan.GET.MessagingLayer;
using Model.WelcomeWindow;

namespace Com.Sydevan.GET.ClientApp.Windows.Specific
{
    public partial class EvolutionPanel : GETUserControl
    {
        #region EVENTS
        /// <summary>
        /// Raised with this panel as sender when the close icon is clicked; nothing happens if no
        /// handler is attached.
        /// </summary>
        public event EventHandler CloseCrossClicked;
        #endregion EVENTS

        #region DELEGATE
        /// <summary>
        /// Optional callback, called with true when a query starts and with false when the worker
        /// completes, whether or not rows were loaded; if left null, no busy indicator is driven.
        /// </summary>
        public Action<bool> ShowHideBusyBox;
        #endregion DELEGATE

        #region PROPERTIES
        private Statistics _stat;
        /// <summary>
        /// Sent to the server as an int on each query and used to pick the title wording; set by
        /// both LoadData and UpdateContent.
        /// </summary>
        private EvolutionPanelMode mode;

        public EvolutionPanelMode Mode { get { return mode; } }

        /// <summary>
        /// Read by each server query and by UpdateContent; when it or its Evolution part is null,
        /// the period phrase in the title stays empty.
        /// </summary>
        public WelcomeGlobalFilter GlobalFilter { get; set; }
        #endregion

        #region METHODS
        public EvolutionPanel()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it configures botProjects, which the designer
            // code creates.
            InitializeTableColumns();
            Translate();
            botProjects.IsCustomSortForArrowScoreIcon = true;
        }

        private void InitializeTableColumns()
        {
            // This entity definition is both the table's display type and the source of every
            // column's property. The columns appear in list order: the alert-count marker, the
            // arrow image, two numeric scores, then four read-only properties.
            var entity = BODictionary.GetEntityDef(MessagingSettings.DefaultProjectEntityName);
            botProjects.DisplayType = entity;
            var columns = new List<BOColumn>();
            columns.Add(new BOColumn(BORole.viewer, BOColumnMarker.NbrCaseAlerts));
            columns.Add(new BOColumn(BORole.viewer, entity.Properties["ArrowScoreIcon"], Access.readonly_, SortDirection.None, 0, true, false, false, ColumnType.Image));
            columns.Add(new BOColumn(BORole.viewer, entity.Properties["Score"], Access.readonly_, SortDirection.None, 0, true, false, false, ColumnType.Numeric));
            columns.Add(new BOColumn(BORole.viewer, entity.Properties["OldScore"], Access.readonly_, SortDirection.None, 0, true, false, false, ColumnType.Numeric));
            columns.Add(new BOColumn(BORole.viewer, entity.Properties["MS"], Access.readonly_, SortDirection.None, 0, true, false, false));
            columns.Add(new BOColumn(BORole.viewer, entity.Properties["OPID"], Access.readonly_, SortDirection.None, 0, true, false, false));
            columns.Add(new BOColumn(BORole.viewer, entity.Properties["PRJ_ProjectStatus"], Access.readonly_, SortDirection.None, 0, true, false, false));
            columns.Add(new BOColumn(BORole.viewer, entity.Properties["ProjectCost"], Access.readonly_, SortDirection.None, 0, true, false, false));

            botProjects.SetCustomColumns(columns);
        }

        /// <summary>
        /// Stores the filter, mode and stat, then starts the first query. The query reads these
        /// fields again, so later page requests reuse them.
        /// </summary>
        public void LoadData(WelcomeGlobalFilter globalFilter, Statistics stat, EvolutionPanelMode mode)
        {
            this.mode = mode;
            _stat = stat;
            GlobalFilter = globalFilter;

            QueryNextData();
        }

        public void Reset()
        {
            // Empties the table and rewrites the title with 0 results, which selects the "none"
            // wording. Mode and filter are kept.
            botProjects.Clear();
            UpdateContent(mode, 0);
        }

        private void botProjects_RequestMoreData(object sender, EventArgs e)
        {
            // User record settings are saved only when settings data exists and has the dashboards
            // key; the next query runs either way.
            if (Messaging.SettingsData != null && Messaging.SettingsData.HasKey("Files.Dashboards"))
            {
                botProjects.SaveUserRecordsSettings();
            }
            QueryNextData();
        }

        /// <summary>
        /// Query next data
        /// </summary>
        private void QueryNextData()
        {
            if (ShowHideBusyBox != null)
            {
                ShowHideBusyBox(true);
            }
            // Rows are cleared before the worker starts, so each page replaces the previous one
            // and the table stays empty while the call runs.
            botProjects.Clear();
            // Initiates slave thread for processing
            BackgroundWorker worker = new BackgroundWorker();
            // DoWork runs on a pool thread. RunWorkerCompleted is raised back on the UI thread
            // that started the worker, where the controls can be updated.
            worker.DoWork += new DoWorkEventHandler(OnWorkerLoadData);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnWorkerCompleted);
            worker.WorkerReportsProgress = false;
            worker.WorkerSupportsCancellation = false;

            TraceLog.Append(Severity.Trace, "Dashboard \"{0}\" started background worker", this.Text);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Worker Asynchronous Load Data
        /// </summary>        
        private void OnWorkerLoadData(object sender, DoWorkEventArgs e)
        {
            WorkerResultsPaged records = null;

            // Perform search to server
            records = QueryNextData(sender as BackgroundWorker);

            // Hands the result to OnWorkerCompleted; an exception thrown by the query lands in
            // e.Error instead.
            e.Result = records;
        }

        /// <summary>
        /// Worker Asynchronous Completed
        /// </summary>        
        private void OnWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TraceLog.Append(Severity.Trace, "Dashboard \"{0}\" completed background worker", this.Text);

            // e.Error is checked before e.Result is read, because reading Result after the work
            // threw raises an exception. The disposed check stops a panel closed during the query
            // from being filled.
            if (!this.IsDisposed && e.Error == null)
            {
                WorkerResultsPaged records = e.Result as WorkerResultsPaged;
                // Rows, paging and title change only on an OK status; otherwise the table stays as
                // QueryNextData cleared it.
                if (records.Error.Status == ResponseStatus.OK)
                {
                    botProjects.AddRange(records.Results);

                    botProjects.AssignPagingInformation(records.TotalRows, records.TotalPages);
                    // For example, 42 total rows gives the counted title with 42, while 0 gives
                    // the "none" title.
                    UpdateContent(mode, records.TotalRows);
                }
            }

            // Reached after the checks whether or not data was loaded, so the busy box shown at
            // the start is closed.
            if (ShowHideBusyBox != null)
            {
                ShowHideBusyBox(false);
            }
        }

        private WorkerResultsPaged QueryNextData(BackgroundWorker worker)
        {
            MessagingError eror = null;
            bool fetchAlways = false;
            int totalRowCount = 0;
            int totalPages = 0;

            // The server page number is 1-based. A CurrentPageNumber of 0, meaning not yet paged,
            // asks for page 1, while 3 asks for page 3.
            DataSet result = Messaging.GetProjectsEvolutionPanelMode(GlobalFilter, (int)mode, botProjects.CurrentPageNumber == 0 ? 1 : botProjects.CurrentPageNumber, botProjects.RecordCount, out eror);

            if (result == null)
            {
                // A null DataSet returns the error with no results and zero totals.
                return new WorkerResultsPaged(eror, null, fetchAlways, totalRowCount, totalPages);
            }

            BOList results = BOListMapper.ToBOProjectList(result.Tables[0], MessagingSettings.DefaultProjectEntityName);

            if (result.Tables[0].Rows.Count > 0)
            {
                // Totals come from the first row's __Total_Rows and __Total_Pages columns. With no
                // rows both stay 0, which UpdateContent shows as the "none" title.
                totalRowCount = result.Tables[0].Rows[0].Field<int>("__Total_Rows");
                totalPages = result.Tables[0].Rows[0].Field<int>("__Total_Pages");
            }

            return new WorkerResultsPaged(eror, results, fetchAlways, totalRowCount, totalPages);
        }

        /// <summary>
        /// Public, so callers can change the mode and count in the title without querying. A null
        /// result, or one that is not above 0, picks the "none" format.
        /// </summary>
        public void UpdateContent(EvolutionPanelMode mode, int? results)
        {
            this.mode = mode;
            string fromDate = string.Empty;
            string sModeName = string.Empty;

            if (GlobalFilter != null && GlobalFilter.Evolution != null)
            {
                // Maps the filter's period to a lower-cased translated phrase; a period that is
                // not listed leaves it empty.
                switch (GlobalFilter.Evolution.VersionPeriod)
                {
                    case WelcomeGlobalFilter.EvolutionFilter.VersionPeriodEnum.SinceLastWeek:
                        {
                            fromDate = _T("m_lastWeek").ToLower();
                            break;
                        }
                    case WelcomeGlobalFilter.EvolutionFilter.VersionPeriodEnum.SinceLastMonth:
                        {
                            fromDate = _T("m_lastMonth").ToLower();
                            break;
                        }
                    case WelcomeGlobalFilter.EvolutionFilter.VersionPeriodEnum.SinceCurrentDelivery:
                        {
                            fromDate = _T("m_Scope_LastDelivery").ToLower();
                            break;
                        }
                    case WelcomeGlobalFilter.EvolutionFilter.VersionPeriodEnum.SinceDeliveryDate:
                        {
                            fromDate = string.Format(_T("m_Scope_Since").ToLower());
                            break;
                        }
                }
            }

            // Only the three listed modes get a name; any other value leaves it empty.
            switch (mode)
            {
                case EvolutionPanelMode.LoadedProjects:
                    sModeName = _T(CmCommon.GetEnumDescription(EvolutionPanelMode.LoadedProjects)).ToLower();
                    break;
                case EvolutionPanelMode.ClosedProjects:
                    sModeName = _T(CmCommon.GetEnumDescription(EvolutionPanelMode.ClosedProjects)).ToLower();
                    break;
                case EvolutionPanelMode.CancelledProjects:
                    sModeName = _T(CmCommon.GetEnumDescription(EvolutionPanelMode.CancelledProjects)).ToLower();
                    break;
            }

            if (results.HasValue && results.Value > 0)
            {
                // The placeholders receive, in order, the count, the translation of an empty key,
                // the mode name and the period phrase.
                lblTitle.Text = string.Format(_T("m_m_EvolutionPanelScope"), results.Value,
                        _T(""), sModeName, fromDate);
            }
            else
            {
                lblTitle.Text = string.Format(_T("m_m_EvolutionPanelScopeNone"), sModeName);
            }
        }

        private void pbClose_Click(object sender, EventArgs e)
        {
            if (CloseCrossClicked != null)
            {
                CloseCrossClicked(this, new EventArgs());
            }
        }
        #endregion METHODS
    }
}
