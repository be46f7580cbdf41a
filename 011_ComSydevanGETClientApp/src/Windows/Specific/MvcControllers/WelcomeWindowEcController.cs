/*
 * Controller for the welcome window view that loads broadcast news and open cases into the view,
 * and on request loads project evolution grids and case statistics or opens a dashboard window.
 * The view is the source and sink of all data: each method reads inputs such as GlobalFilter and
 * CmFilter from it, fetches data through the Messaging layer, and writes the results back to view
 * properties. The global filter is stored per user as XML in a user filter that is matched by
 * login and the Search task. SearchCases and LoadCaseStatistics read view.GlobalFilter.OpId
 * directly, so view.GlobalFilter must be set first, for example by LoadGlobalFilterFromSettings.
 */
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.Windows.Specific.Interfaces;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.MessagingLayer;
using Model.WelcomeWindow;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WeifenLuo.WinFormsUI.Docking;


namespace Com.Sydevan.GET.ClientApp.Windows.Specific.MvcControllers
{
    #region WelcomeWindowEcController

    /// <summary>
    /// Holds one view reference. The public properties below only carry state, and of these
    /// SearchCases reads only PageNumber and RowsPerPage.
    /// </summary>
    public class WelcomeWindowEcController : IWelcomeWindowEcController 
    {
        const string SYDEVAN_CONFIG_URI = "http://get.example/Filter.WelcomeWindow";
        const string SYDEVAN_PREFIX = "ds";

        /// <summary>
        /// Assigned once in the constructor. Every method reads its inputs from this view and
        /// writes its results back to it.
        /// </summary>
        private IWelcomeWindowEcView _welcomeWindowEcCmView;
              
        /// <summary>
        /// WelcomeWindowController.FilteredOpIds
        /// </summary>
        private List<string> FilteredOpIds
        {
            get
            {
                var view = _welcomeWindowEcCmView;
                Messaging.GetCmUserInfo();
                // Computed again on every read from the view's CmFilter, so each access goes back
                // through the helper.
                return CaseManagementHelper.GetFilteredOpIds(view.CmFilter);
            }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="welcomeWindowEcCmView"></param>
        public WelcomeWindowEcController(IWelcomeWindowEcView welcomeWindowEcCmView)
        {
            // The field is assigned before SetController, so it is already set if the view calls
            // back into this controller.
            _welcomeWindowEcCmView = welcomeWindowEcCmView;
            _welcomeWindowEcCmView.SetController(this);
        }

        /// <summary>
        /// CmFilter
        /// </summary>
        public CaseMgmtFilter CmFilter { get; set; }

        /// <summary>
        /// WelcomeWindowController.OpenCasesTable
        /// </summary>
        public DataTable OpenCasesTable { get; set; }

        /// <summary>
        /// WelcomeWindowController.TotalRows
        /// </summary>
        public int? TotalRows { get; set; }

        /// <summary>
        /// WelcomeWindowController.TotalPages
        /// </summary>
        public int? TotalPages { get; set; }

        /// <summary>
        /// WelcomeWindowController.PageNumber
        /// </summary>
        public int? PageNumber { get; set; }

        /// <summary>
        /// WelcomeWindowController.RowsPerPage
        /// </summary>
        public int? RowsPerPage { get; set; }

        /// <summary>
        /// WelcomeWindowController.PeriodFrom
        /// </summary>
        public DateTimeOffset? PeriodFrom { get; set; }

        /// <summary>
        /// WelcomeWindowController.GlobalFilter
        /// </summary>
        public WelcomeGlobalFilter GlobalFilter { get; set; }

        /// <summary>
        /// We store the waring icon if user has ecdashboard latest sourcing failed
        /// </summary>
        public bool? LastDataSourcing { get; set; }


        /// <summary>
        /// WelcomeWindowController.Load()
        /// </summary>
        public void Load()
        {
            // The two loads are independent, and each one writes only its own view property.
            LoadBroadcasNews();
            LoadOpenCases();
        }

        /// <summary>
        /// WelcomeWindowController.LoadOpenCases()
        /// </summary>
        public void LoadOpenCases()
        {
            SearchCases();
        }

        /// <summary>
        /// WelcomeWindowController.SearchCases()
        /// </summary>
        private void SearchCases()
        {
            var _view = _welcomeWindowEcCmView;

            // Default sort for a newly built filter is m_caseid descending, with the direction
            // stored as the enum member's name string.
            var ordeByDict = new Dictionary<string, string>();
            ordeByDict.Add("m_caseid", Enum.GetName(typeof(OrderDirectionEnum), OrderDirectionEnum.DESC));

            // Makes OpId non-null for the rest of this method and for later callers. GlobalFilter
            // itself must already exist.
            _view.GlobalFilter.OpId =
                _view.GlobalFilter.OpId == null ? new WelcomeGlobalFilter.OpIdFilter() : _view.GlobalFilter.OpId;

            // When the view already has a CmFilter, that same object is used and changed below,
            // and the default ordering applies only to a freshly built filter.
            var cmFilter = _view.CmFilter ?? new CaseMgmtFilter()
            {
                ApplyDefaultFilter = true,
                OrderByTypeDict = ordeByDict,
                OrderByField = "m_caseid"
            };

            // The member state, managing authority and op id list are copied into cmFilter only
            // when the global filter names at least one op id. Otherwise cmFilter keeps its own op
            // id list.
            if (_view.GlobalFilter.OpId != null && _view.GlobalFilter.OpId != null
                && _view.GlobalFilter.OpId.OpIdList != null
                && _view.GlobalFilter.OpId.OpIdList.Any())
            {
                cmFilter.MemberStateID =
                    _view.GlobalFilter.OpId.MemberState.HasValue
                        ? _view.GlobalFilter.OpId.MemberState
                        : default(int?);
                cmFilter.ManagementAuthorityID =
                    _view.GlobalFilter.OpId.ManagingAuthority.HasValue
                        ? _view.GlobalFilter.OpId.ManagingAuthority
                        : default(int?);
                // ToList makes a new list, so the narrowing on the next step does not change the
                // global filter's array.
                cmFilter.OpIdList =
                _view.GlobalFilter.OpId.OpIdList.ToList();
            }

            // Narrows the op ids through the case management helper. A null or empty result means
            // no cases can be shown.
            cmFilter.OpIdList = CaseManagementHelper.GetCmFilteredOpIds(cmFilter.OpIdList);

            // Returns early with an empty table and leaves the totals unchanged.
            if (cmFilter.OpIdList == null || !cmFilter.OpIdList.Any())
            {
                _view.OpenCasesTable = new DataTable();
                return;
            }

            // Pushes the controller's paging values to the view first. A successful search later
            // replaces them with the requested page 1 and -1 rows per page.
            _view.PageNumber = PageNumber;
            _view.RowsPerPage = RowsPerPage;

            // The request asks for page 1 with -1 rows per page. The out parameters of the cases
            // call overwrite ticount and tpages.
            var tpages = new int? (0);
            var ticount = new int? (0);//Total Items Count
            var page = new int? (1);
            var rpages = new int? (-1);//Rows Per page

            DataTable orderedCasesDataTable = new DataTable();

            try
            {
                #region Conditions: not a CmUser

                //Load Cases View
                var cmUserInfo = Messaging.GetCmUserInfo();
                // A user counts as a CM user only if the role dictionary has at least one value
                // above -1. For example, roles {-1, -1} set an empty table and skip the fetch.
                if (cmUserInfo == null || cmUserInfo.OpidRoleDict == null || !cmUserInfo.OpidRoleDict.Any()
                    || cmUserInfo.OpidRoleDict.Values.Count(x => x > -1) == 0)
                {
                    //is not a cm user
                    _view.OpenCasesTable = orderedCasesDataTable;
                    return;
                }
                #endregion

                #region GetWelcomeWindowCasesList

                // A null result becomes an empty table, so the reordering below runs over zero
                // rows.
                var table = Messaging.GetWelcomeWindowCasesList(cmFilter, out ticount, out tpages, page, rpages) ?? new DataTable();

                // Clone copies only the schema. ImportRow below then copies rows from the fetched
                // table into this one.
                orderedCasesDataTable = table.Clone();

                var userId = Messaging.UserInfo.ID;

                //ordering by assignee user
                var listA = new List<DataRow>();

                orderedCasesDataTable.Rows.Clear();
                var castA = table.Rows.Cast<DataRow>().ToList();

                // First group is the rows assigned to the current user. A DBNull cell gives an
                // empty string from ToString and is left out here, while a non-numeric id makes
                // long.Parse throw, which ends in the catch.
                var orderedByUserIdDescA = castA
                    .Where(x => x["m_assignedUserId"] != null && !string.IsNullOrEmpty(x["m_assignedUserId"].ToString())
                        && long.Parse(x["m_assignedUserId"].ToString()).Equals(userId))
                    .ToList();

                // Each group is sorted by m_caseid descending, using the default comparison of the
                // cell values.
                var orderedByIdDescA = orderedByUserIdDescA
                    .OrderByDescending(x => x["m_caseid"])
                    .ToList();

                if (orderedByIdDescA != null && orderedByIdDescA.Count > 0)
                {
                    orderedByIdDescA.ForEach(x => orderedCasesDataTable.ImportRow(x));
                }

                var castB = table.Rows.Cast<DataRow>().ToList();

                // Second group is the unassigned rows plus rows assigned to anyone else, so the
                // two groups hold every row once and the user's own cases come first. Example: for
                // user 7, cases 10 (user 7), 12 (none) and 11 (user 7) come out as 11, 10, 12.
                var orderedByUserIdDescB = castB
                    .Where(x => x["m_assignedUserId"] == null || x["m_assignedUserId"].ToString().Equals(string.Empty)
                        || (x["m_assignedUserId"] != null && !string.IsNullOrEmpty(x["m_assignedUserId"].ToString()) && !long.Parse(x["m_assignedUserId"].ToString()).Equals(userId)))
                    .ToList();

                var orderedByIdDescB = orderedByUserIdDescB
                    .OrderByDescending(x => x["m_caseid"])
                    .ToList();

                if (orderedByIdDescB != null && orderedByIdDescB.Count > 0)
                {
                    orderedByIdDescB.ForEach(x => orderedCasesDataTable.ImportRow(x));
                }

                #endregion

                // Totals come from the service's out values, and the page and rows-per-page are
                // set to the requested 1 and -1.
                _view.OpenCasesTable = orderedCasesDataTable ?? new DataTable();
                _view.TotalRows = ticount;
                _view.TotalPages = tpages;
                _view.PageNumber = page;
                _view.RowsPerPage = rpages;
            }
            catch (Exception)
            {
                // On any failure, including a parse error above, the view only gets a generic
                // warning and keeps its earlier table and totals.
                _view.SetWarningMessage("m_defErrContact", string.Empty);
            }
        }

        /// <summary>
        /// WelcomeWindowController.LoadEvolutionRiskData() - Loads EC Projects grid
        /// </summary>
        /// <param name="err"></param>
        public void LoadEvolutionRiskData(out MessagingError err)
        {
            var _view = _welcomeWindowEcCmView;
            // All four lists are reset before the call, so a failure leaves the grids empty
            // instead of showing the previous data.
            _view.ProjectsEvolutionGrids = new BusinessLayer.BusinessObjects.BOList();
            _view.ProjectsLoaded = new BusinessLayer.BusinessObjects.BOList();
            _view.ProjectsClosed = new BusinessLayer.BusinessObjects.BOList();
            _view.ProjectsCanceled = new BusinessLayer.BusinessObjects.BOList();

            // ProjectsStatistics must already exist on the view, because it is cleared and not
            // replaced.
            _view.ProjectsStatistics.Clear();
            try
            {
                err = new MessagingError();

                // The returned DataSet is read by position: table 0 is the evolution grid, 1 a
                // one-row statistics table, 2 loaded, 3 closed and 4 cancelled projects.
                var dsProjectGrid = Messaging.GetProjectsEvolution(_view.GlobalFilter, out err);

                // A null DataSet or a non-Ok status goes to the else branch, which shows a timeout
                // warning.
                if (dsProjectGrid != null && err.Status == BusinessLayer.Communication.ResponseStatus.Ok)
                {
                    var list = MessagingLayer.BOListMapper.ToBOProjectList(dsProjectGrid.Tables[0], MessagingSettings.DefaultProjectEntityName);
                    // An empty mapped list keeps the empty BOList set above, so the view never
                    // receives null for these grids.
                    if (list != null && list.Any())
                    {
                        _view.ProjectsEvolutionGrids = list;
                    }

                    var tableInfo = dsProjectGrid.Tables[1];
                    if (tableInfo != null && tableInfo.Rows.Count > 0)
                    {
                        // Field<T> needs the exact column type: row counts are read as int and
                        // page counts as short. A different type in the result throws and lands in
                        // the catch.
                        _view.ProjectsStatistics.Loaded_Projects__Total_Rows = tableInfo.Rows[0].Field<int>("Loaded_Projects__Total_Rows");
                        _view.ProjectsStatistics.Loaded_Projects__Total_Pages = tableInfo.Rows[0].Field<short>("Loaded_Projects__Total_Pages");
                        _view.ProjectsStatistics.Opened_Projects__Total_Rows = tableInfo.Rows[0].Field<int>("Opened_Projects__Total_Rows");
                        _view.ProjectsStatistics.Opened_Projects__Total_Pages = tableInfo.Rows[0].Field<short>("Opened_Projects__Total_Pages");
                        _view.ProjectsStatistics.Closed_Projects__Total_Rows = tableInfo.Rows[0].Field<int>("Closed_Projects__Total_Rows");
                        _view.ProjectsStatistics.Closed_Projects__Total_Pages = tableInfo.Rows[0].Field<short>("Closed_Projects__Total_Pages");
                        _view.ProjectsStatistics.Cancelled_Projects__Total_Rows = tableInfo.Rows[0].Field<int>("Cancelled_Projects__Total_Rows");
                        _view.ProjectsStatistics.Cancelled_Projects__Total_Pages = tableInfo.Rows[0].Field<short>("Cancelled_Projects__Total_Pages");
                    }

                    list = MessagingLayer.BOListMapper.ToBOProjectList(dsProjectGrid.Tables[2], MessagingSettings.DefaultProjectEntityName);
                    if (list != null && list.Any())
                    {
                        _view.ProjectsLoaded = list;
                    }

                    list = MessagingLayer.BOListMapper.ToBOProjectList(dsProjectGrid.Tables[3], MessagingSettings.DefaultProjectEntityName);
                    if (list != null && list.Any())
                    {
                        _view.ProjectsClosed = list;
                    }

                    list = MessagingLayer.BOListMapper.ToBOProjectList(dsProjectGrid.Tables[4], MessagingSettings.DefaultProjectEntityName);
                    if (list != null && list.Any())
                    {
                        _view.ProjectsCanceled = list;
                    }
                }
                else
                {
                    _view.SetWarningMessage("m_WebEx_Timeout", string.Empty);
                    _view.ProjectsEvolutionGrids = new BusinessLayer.BusinessObjects.BOList();
                    _view.ProjectsLoaded = new BusinessLayer.BusinessObjects.BOList();
                    _view.ProjectsClosed = new BusinessLayer.BusinessObjects.BOList();
                    _view.ProjectsCanceled = new BusinessLayer.BusinessObjects.BOList();
                }
            }
            catch (Exception ex)
            {
                // The out error records the exception, and the view gets a generic warning.
                err = new MessagingError(Messaging.Status.Fault, ex, ex.Message);
                _view.SetWarningMessage("m_defErrContact", string.Empty);
            }
        }

        /// <summary>
        /// WelcomeWindowController.LoadDetails() - Loads details
        /// </summary>
        public void LoadDetails()
        {
        }

        /// <summary>
        /// WelcomeWindowController.LoadCaseStatistics().
        /// </summary>
        /// <param name="err"></param>
        public void LoadCaseStatistics(out MessagingError err)
        {
            var _view = _welcomeWindowEcCmView;

            // err is given a default value first, so callers get one even when the method returns
            // early.
            err = new MessagingError();

            // When no op ids are chosen, the whole permitted set from FilteredOpIds is used.
            if (_view.GlobalFilter.OpId == null || _view.GlobalFilter.OpId.OpIdList == null
               || !_view.GlobalFilter.OpId.OpIdList.Any())
            {
                // If OpId is null it is created here, as SearchCases does.
                _view.GlobalFilter.OpId = _view.GlobalFilter.OpId ?? new WelcomeGlobalFilter.OpIdFilter();
                _view.GlobalFilter.OpId.OpIdList = FilteredOpIds.ToArray();
            }
            else
            {
                // Otherwise a chosen id is kept only if it contains a permitted id as a substring.
                // For example, permitted "A1" with chosen "A12" and "B2" keeps "A12". A chosen id
                // that matches several permitted ids appears once per match.
                _view.GlobalFilter.OpId.OpIdList = FilteredOpIds.ToList()
                    .SelectMany(x => _view.GlobalFilter.OpId.OpIdList.ToList().Where(y => y.Contains(x))).ToArray();
            }

            // With no remaining op ids, the stats table is set empty and no server call is made.
            if (_view.GlobalFilter.OpId.OpIdList == null || !_view.GlobalFilter.OpId.OpIdList.Any())
            {
                _view.CasesStatsTable = new DataTable();
                return;
            }

            if (_view.GlobalFilter == null)
            {
                _view.SetWarningMessage("m_defErrContact", "Filter selection must be informed.");
            }

            try
            {
                err = new MessagingError();

                // Stats are fetched with the rewritten OpIdList, which also stays on the view's
                // GlobalFilter afterwards.
                var table = Messaging.FetchStatsFmProjectContractCases(_view.GlobalFilter, out err);

                if (err.Status == BusinessLayer.Communication.ResponseStatus.Ok)
                {
                    // On a non-Ok status CasesStatsTable keeps its previous value. A null table
                    // becomes an empty named one.
                    _view.CasesStatsTable = table ?? new DataTable("GetWlcWndCaseStats");
                }
            }
            catch (Exception ex)
            {
                err = new MessagingError(BusinessLayer.Communication.ResponseStatus.Error, ex, ex.Message);
                _view.SetWarningMessage("m_defErrContact", string.Empty);
            }
        }

        /// <summary>
        /// WelcomeWindowController.LoadBroadcasNews() 
        /// </summary>
        public void LoadBroadcasNews()
        {
            var view = _welcomeWindowEcCmView;

            MessagingError err;

            // News is requested for the view's allowed member states. The error is not checked,
            // and a null result becomes an empty list.
            _welcomeWindowEcCmView.BroadcastNews = Messaging.FetchNewsBroadcast(view.AllowedMemebrStates, out err) ?? new List<NewsBroadcast>();
        }

        /// <summary>
        /// WelcomeWindowController.LoadGlobalFilterFromSettings() 
        /// </summary>
        public bool LoadGlobalFilterFromSettings()
        {
            MessagingError err = null;
            var view = _welcomeWindowEcCmView;
            try
            {
                // If no stored filter is found, WelcomeGlobalFilter.Load receives an empty string.
                var filterString = "";
                var userFilter = GetSettingsDataString();
                if (userFilter != null)
                {
                    filterString = userFilter.ContentString;
                }

                view.GlobalFilter = WelcomeGlobalFilter.Load(filterString);
                // Returns true once the view's filter is replaced. Any exception shows its message
                // as a warning and returns false.
                return true;
            }
            catch (Exception ex)
            {
                err = new MessagingError(Messaging.Status.Fault, ex, ex.Message);
                view.SetWarningMessage("m_defErrContact", err.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// WelcomeWindowController.SaveGlobalFilterToUserSettings()
        /// </summary>
        public bool SaveGlobalFilterToUserSettings(out MessagingError err)
        {
            err = new MessagingError();
            // When the view or its GlobalFilter is null, nothing is sent and the method returns
            // true.
            bool retrnVal = true;

            var view = _welcomeWindowEcCmView;
            try
            {
                if (view != null && view.GlobalFilter != null)
                {
                    MessagingError e;

                    // Reuses the user's existing Search filter, so saving updates it rather than
                    // adding another one.
                    var userFilter = GetSettingsDataString();

                    if (userFilter == null)
                    {
                        // A new UserFilter is built from -1, "WWEC", the Search task, the user's
                        // login and the filter XML.
                        userFilter = new Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters.UserFilter(-1,
                            "WWEC",
                            Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters.UserFilterTask.Search,
                            Messaging.UserID.Login,
                            view.GlobalFilter.ToXml());
                    }
                    else
                    {
                        userFilter.ContentString = view.GlobalFilter.ToXml();
                    }

                    // The result depends on the status of this call's own error e. The out err
                    // keeps the default value set at the start.
                    Messaging.CreateUpdateFilter(userFilter, out e);

                    if (e.Status == BusinessLayer.Communication.ResponseStatus.Ok)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                retrnVal = false;
                err = new MessagingError(Messaging.Status.Fault, ex, ex.Message);
                view.SetWarningMessage("m_defErrContact", err.Message.ToString());
            }

            return retrnVal;
        }

        #region Dashboard links

        /// <summary>
        /// WelcomeWindowController.DashboardLinkClick().
        /// </summary>
        /// <param name="err"></param>
        public void DashboardLinkClick(out MessagingError err)
        {
            string descriptionName = "";

            // Maps the selected risk table's name to a dashboard descriptor name. Any other name
            // leaves it empty, which the query below never matches.
            switch (this._welcomeWindowEcCmView.SelectedRiskTable.Name)
            {
                case "botProject":
                    descriptionName = "CE_Projects";
                    break;

                case "botContract":
                    descriptionName = "CE_Contracts";
                    break;

                case "botBeneficiary":
                    descriptionName = "CE_Beneficiaries";
                    break;

                case "botContractor":
                    descriptionName = "CE_Contractors";
                    break;
            }

            IEnumerable<DashboardDescriptor> res = DashboardDescriptor.MenuDescriptors.Where(d =>
                 !string.IsNullOrEmpty(descriptionName)
                 && d.Name == descriptionName
            );

            // Returns IncorrectData when no descriptor matches. If several share the name, the
            // first one is used.
            if (!res.Any())
            {
                err = new MessagingError(Messaging.Status.IncorrectData);
                return;
            }

            DashboardDescriptor desc = res.First();

            err = new MessagingError(Messaging.Status.Ok);
            // err is set to Ok before the session and panel checks. Either check can overwrite it
            // and return without opening a window.
            if (Messaging.GetSessionStatus() == Messaging.SessionStatus.NotAuthorized)
            {
                err = new MessagingError(Messaging.Status.SessionExpired);
                return;
            }

            if (this._welcomeWindowEcCmView.BOFilterRiskPanel == null)
            {
                err = new MessagingError(Messaging.Status.IncorrectData);
                return;
            }

            // The dashboard opens with the risk panel's root condition and sorts, and its
            // double-click default action is taken from client settings.
            var d2 = new DashboardWindow2(desc,
                    this._welcomeWindowEcCmView.BOFilterRiskPanel.RootCondition,
                    _welcomeWindowEcCmView.BOFilterRiskPanel.Sorts)
            {
                EnableDoubleClickDefaultAction = Com.Sydevan.GET.ClientApp.Config.ClientSettings.EnableDashboardDblClickDefaultAction
            };

            // Shown as a document tab in the main window's dock panel.
            d2.Show(Program.MainWindow.frameworkDockPanel, DockState.Document);
        }
        #endregion
        #region Auxiliar methds
        /// <summary>
        /// WelcomeWindowController.GetSettingsDataString().
        /// </summary>
        /// <returns></returns>
        private UserFilter GetSettingsDataString()
        {
            // Returns the first cached user filter whose name equals the login and whose task is
            // Search, or null when none matches or the list is null.
            var filterObjList = Messaging.UserFilters;
            if (filterObjList != null)
            {
                var filterObj = filterObjList.Where(f =>
                    f.Name == Messaging.UserID.Login
                    && f.Task == BusinessLayer.BusinessObjects.Filters.UserFilterTask.Search
                );
                if (filterObj.Any())
                {
                    return filterObj.First();
                }
            }
            return null;
        }
        #endregion

    }


    #endregion
}
