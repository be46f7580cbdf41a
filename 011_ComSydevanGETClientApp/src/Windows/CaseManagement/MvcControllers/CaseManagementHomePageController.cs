namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers
{
    using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
    using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
    using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
    using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
    using Com.Sydevan.GET.ConfigurationLayer;
    using Com.Sydevan.GET.MessagingLayer;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public class CaseManagementHomePageController : ICmHomeIndexController, IController
    {
        #region Fields
        /// <summary>
        /// Maintains a reference of the cm home view.
        /// </summary>
        private ICmHomeView _cmHomeView;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CaseManagementHomePageController" /> class.
        /// </summary>
        /// <param name="cmView">The cm view.</param>
        public CaseManagementHomePageController(ICmHomeView cmView)
        {
            _cmHomeView = cmView;
            // The view gets this controller before anything else is loaded, so calls it makes back
            // into the controller find it set.
            _cmHomeView.SetController(this);
            // Stores the op id list computed from the view's filter when the controller is
            // created; the property is static, so every instance shares the last value.
            FilteredOpIds = _filteredOpIds;
        }
        #endregion


        #region PrivateMethodes

        /// <summary>
        /// Gets the opids list which user is authorized to view.
        /// </summary>
        /// <returns>
        /// OpIds list.
        /// </returns>
        private List<string> _filteredOpIds
        {
            get
            {
                return CaseManagementHelper.GetFilteredOpIds(_cmHomeView.CmFilter, null);
            }
        }

        #endregion

        #region PrivateProperties

        /// <summary>
        /// Gets or sets the filtered op ids.
        /// </summary>
        /// <value>
        /// The filtered op ids.
        /// </value>
        private static List<string> FilteredOpIds { get; set; }

        #endregion

        /// <summary>
        /// Deletes the case management filter.
        /// </summary>
        public void DeleteFilter()
        {
            // Only a filter with a name can be deleted, because the name is the only key sent to
            // the delete call.
            if (_cmHomeView.CmFilter == null || string.IsNullOrEmpty(_cmHomeView.CmFilter.FilterName))
            {
                return;
            }

            var retVal = Messaging.DeleteCaseManagementUserFilter(_cmHomeView.CmFilter.FilterName);
            // A failed delete only shows a warning; the filter is still cleared and the list
            // reloaded afterwards.
            if (!retVal)
                _cmHomeView.SetWarningMessage("m_defErrContact", string.Empty);

            // The view's filter is cleared before the list reload, so LoadFilterList creates a
            // fresh empty filter rather than reusing the deleted one.
            _cmHomeView.CmFilter = null;
            LoadFilterList();
            _cmHomeView.ReloadFilters();
        }

        /// <summary>
        /// Fills the created by.
        /// </summary>
        /// <returns></returns>
        public DataTable FillCreatedBy()
        {
            var table = new DataTable("Created By");
            table.Columns.Add("id");
            table.Columns.Add("description");

            return table;
        }

        /// <summary>
        /// Fills the state actions.
        /// </summary>
        /// <param name="roleTypeId">The role type identifier.</param>
        public void FillStateActions(int roleTypeId)
        {
            List<CmStateAction> cmStateActionList = Messaging.GetCaseManagementStateActions(roleTypeId);
            var table = new DataTable("Status");
            table.Columns.Add("id");
            table.Columns.Add("description");
            foreach (CmStateAction cmStateAction in cmStateActionList)
            {
                // Status names are lower-cased and prefixed with "m_" to form translation keys in
                // the description column.
                table.Rows.Add(cmStateAction.CurrentState.StateId, ("m_" + cmStateAction.CurrentState.Name.ToLower()));
            }

        }

        /// <summary>
        /// Fills the unassigned cases.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="rowsPerPage">The rows per page.</param>
        /// <param name="totalPages">The total pages.</param>
        /// <param name="totalRows">The total rows.</param>
        public void FillUnassignedCases(int? pageNumber, int? rowsPerPage, int? totalPages, int? totalRows)
        {
            var newUnassignedCasesDt = new DataTable("UnassignedCases");
           
            // The table is assigned to itself, so the view receives an empty table with no columns
            // and the paging arguments are ignored.
            newUnassignedCasesDt = newUnassignedCasesDt;
            _cmHomeView.UnassignedCasesTable = newUnassignedCasesDt;
        }


        /// <summary>
        /// Gets the cases statistics.
        /// </summary>
        /// <param name="dtSearch">The dt search.</param>
        /// <param name="property">The property.</param>
        /// <returns>Statistics.</returns>
        public Dictionary<string, double> GetCasesStatistics(DataTable dtSearch, string property)
        {
            var resStats = new Dictionary<string, double>();

            // With no column name or no table there is nothing to group by, so an empty dictionary
            // is returned rather than null.
            if (string.IsNullOrEmpty(property) || dtSearch == null)
            {
                return resStats;
            }

            (from DataRow row in dtSearch.Rows select row).ToList().ForEach(
                x =>
                {
                    // A key that is present is counted up; anything else, including a null cell,
                    // goes to Add, whose ToString call on a null would throw.
                    if (x[property] != null && resStats.ContainsKey(x[property].ToString()))
                    {
                        resStats[(x[property].ToString())] += 1;
                    }
                    else
                    {
                        resStats.Add(x[property].ToString(), 1);
                    }
                });

            return resStats;
        }

        /// <summary>
        /// Loads this instance.
        /// </summary>
        public void Load()
        {
            // The outstanding and unassigned lists are loaded before the main list, and the pick
            // lists and saved filters follow them.
            LoadOutStandingCasesList();
            //Load the Unassigned Cases for those opIds remove currently opened Op Id's
            LoadUnassignedCasesList();
            //Load the Cases for those for the remaining opIds
            LoadMainCasesList();
            LoadActionFilterList();
            LoadStateActionsFilter();
            // Loading the saved filters gives the view a non-null filter if it had none.
            LoadFilterList();
            LoadCreatedByUsers();
            LoadAssignedToUsers();
            LoadUpdatedByUsers();
        }

        /// <summary>
        /// Loads the results.
        /// </summary>
        public void FillViewDetails()
        {
            _cmHomeView.FillData();
        }

        /// <summary>
        /// Reloads the view after delete/save operation
        /// </summary>
        public void ReloadExternal()
        {
            Load();
        }

        /// <summary>
        /// Reloads the view after delete/save operation
        /// </summary>
        public void Reload()
        {
            LoadOutStandingCasesList();
            // The main case list is not reloaded here; it changes only when the user searches
            // again.
            LoadUnassignedCasesList();
            //We don't need to reload Cases list since we don't need to see the Bincrement status grey out
            //until user clicks on search button.
        }

        /// <summary>
        /// Prints the report.
        /// </summary>
        public void PrintReport()
        {
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public void Save()
        {
            // Not Used for this page
        }

        /// <summary>
        /// Saves the filter.
        /// </summary>
        public void SaveFilter()
        {
            var retVal = Messaging.SaveCaseManagementUserFilter(_cmHomeView.CmFilter);
            // On failure the filter list is left as it was; it is reloaded only after a successful
            // save.
            if (!retVal)
                _cmHomeView.SetWarningMessage("m_defErrContact", string.Empty);
            else
            {
                LoadFilterList();
                _cmHomeView.ReloadFilters();
            }
        }

        /// <summary>
        /// Reloads the view and searches.
        /// </summary>
        public void ReloadAndSearch()
        {
            Reload();
            // Search follows Reload, so the outstanding and unassigned lists are refreshed before
            // the main list is queried.
            Search();
        }
        /// <summary>
        /// Searches this instance.
        /// </summary>
        public void Search()
        {

            // Each read of _filteredOpIds calls the helper again with the view's current filter,
            // so the list tested here and the one assigned below come from separate calls.
            if (_filteredOpIds == null || !_filteredOpIds.Any())
            {
                _cmHomeView.CasesTable = new DataTable();
                return;
            }


            if (_cmHomeView.CmFilter == null)
            {
                _cmHomeView.CasesTable = new DataTable();
                return;
            }

            // The search always runs over the op ids the user may view, replacing any list already
            // on the saved or edited filter.
            _cmHomeView.CmFilter.OpIdList = _filteredOpIds;

            int? totalRows = 0;
            int? totalPages = 0;
            _cmHomeView.CasesTable = Messaging.GetCasesList(_cmHomeView.CmFilter, out totalRows, out totalPages, _cmHomeView.PageNumber, _cmHomeView.RowsPerPage);

            _cmHomeView.TotalRows = totalRows;
            _cmHomeView.TotalPages = totalPages;
            // The page number and rows per page are written back unchanged, so the view keeps the
            // values it sent.
            _cmHomeView.PageNumber = _cmHomeView.PageNumber;
            _cmHomeView.RowsPerPage = _cmHomeView.RowsPerPage;
        }

        /// <summary>
        /// Fills the search details.
        /// </summary>
        public void FillSearchDetails()
        {
            _cmHomeView.FillMainCasesGrid();
        }

        /// <summary>
        /// Initializes the operating program controls.
        /// </summary>
        private void InitializeOperatingProgramControls()
        {
       
        }
        #region PrivateMethods

        /// <summary>
        /// Loads the action filter list.
        /// </summary>
        private void LoadActionFilterList()
        {
            _cmHomeView.ActionList = Enum.GetValues(typeof(CaseMgmtActionType)).Cast<CaseMgmtActionType>().ToList();
        }

        /// <summary>
        /// Loads the assigned to grid.
        /// </summary>
        private void LoadAssignedToUsers()
        {
             // A null reply from the service becomes an empty list.
             _cmHomeView.AssigneesUserList =  Messaging.GetUsersAssignedToCases() ?? new List<CmUserInfo>();
          
        }

        /// <summary>
        /// Loads the created by grid.
        /// </summary>
        private void LoadCreatedByUsers()
        {
            //Only the opids which the user is authorized to view
            var _authorizedOpids = _filteredOpIds;
            var users = new List<CmUserInfo>();
            // This branch sets an empty list early, but the assignment at the end of the method
            // always runs and sets the final value.
            if (_authorizedOpids == null || !_authorizedOpids.Any())
            {
                _cmHomeView.CreatorsUserList = new List<CmUserInfo>();
               
            }

            if (_authorizedOpids != null && _authorizedOpids.Count > 0)
            {
                users = Messaging.GetCaseCreatorUsers(_authorizedOpids);
            }
            // A null reply from the service becomes an empty list, so the view never holds null.
            _cmHomeView.CreatorsUserList = users ?? new List<CmUserInfo>();
        }

        /// <summary>
        /// Loads the updated by grid.
        /// </summary>
        private void LoadUpdatedByUsers()
        {

            //Only the opids which the user is authorized to view
            var _authorizedOpids = _filteredOpIds;
            var users = new List<CmUserInfo>();

            // As with the creators list, the assignment at the end of the method sets the final
            // value.
            if (_authorizedOpids == null || !_authorizedOpids.Any())
            {
                _cmHomeView.UpdatedByUserList = new List<CmUserInfo>();
            }

            if (_authorizedOpids != null && _authorizedOpids.Count > 0)
            {
                users = Messaging.GetUpdatedByUsers(_authorizedOpids);
            }
            _cmHomeView.UpdatedByUserList = users ?? new List<CmUserInfo>();
        }
        /// <summary>
        /// Loads the filter list.
        /// </summary>
        public void LoadFilterList()
        {
            // A missing filter is replaced by an empty one so that its op id list can be read for
            // the request below; the view keeps this new filter.
            _cmHomeView.CmFilter = _cmHomeView.CmFilter ?? new CaseMgmtFilter();

            // A null reply becomes an empty list so the view never receives a null filter list.
            _cmHomeView.FilterList = Messaging.GetCaseManagementUserFilters(_cmHomeView.CmFilter.OpIdList) ?? new List<CaseMgmtFilter>();
        }

        /// <summary>
        /// Loads the grid view.
        /// </summary>
        private void LoadMainCasesList()
        {
            // Order by CaseId asc.
            var orderingField = new Dictionary<string, string> { { "m_caseid", Enum.GetName(typeof(OrderDirectionEnum), OrderDirectionEnum.Ascending) } };

            // If no Child Opids are available return a 0 record DataTable
            if (_filteredOpIds == null || !_filteredOpIds.Any())
            {
                _cmHomeView.CasesTable = new DataTable();
                return;
            }
            // An existing view filter is used with the authorized op id list, and with the
            // six-state status list when it has none; the default ordering applies only when the
            // view has no filter yet.
            var defaultFilter = new CaseMgmtFilter
              {
                  ApplyDefaultFilter = true,
                  OrderByTypeDict = orderingField,
                  OpIdList = _filteredOpIds,
                  StatusList = new List<int> { 
                           (int)(CaseManagementConstants.CaseStateId.AssignedCaseTransferred),
                           (int)(CaseManagementConstants.CaseStateId.Assigned),
                           (int)(CaseManagementConstants.CaseStateId.Completed),
                           (int)(CaseManagementConstants.CaseStateId.Reassigned),
                           (int)(CaseManagementConstants.CaseStateId.Unassigned),
                           (int)(CaseManagementConstants.CaseStateId.UnassignedCaseTransferred)
                       }
              };
            CaseMgmtFilter _cmFilter = _cmHomeView.CmFilter ?? defaultFilter;
            _cmFilter.OpIdList = defaultFilter.OpIdList;
            if (_cmFilter.StatusList == null || !_cmFilter.StatusList.Any())
                _cmFilter.StatusList = defaultFilter.StatusList;
            int? totalRows = 0; int? totalPages = 0;
            // The first load always shows page 1 with 10 rows, whatever paging the view held
            // before.
            int? currentPage = 1;
            int? rowsPerPage = 10;

            _cmHomeView.CasesTable = Messaging.GetCasesList(_cmFilter, out totalRows, out totalPages, currentPage, rowsPerPage) ?? new DataTable();
            _cmHomeView.TotalRows = totalRows;
            _cmHomeView.TotalPages = totalPages;
            _cmHomeView.PageNumber = currentPage;
            _cmHomeView.RowsPerPage = rowsPerPage;
        }

        /// <summary>
        /// Loads the grid view.
        /// </summary>
        private void LoadOutStandingCasesList()
        {
            int? totalRows;
            int? totalPages;
            // Order by CaseId asc.
            int currentPage = 1;
            // A rows-per-page of -1 is passed through to the messaging call for the outstanding
            // list, unlike the fixed 10 used for the main list.
            int rowsPerPage = -1;

            var orderingField = new Dictionary<string, string> { { "m_caseid", Enum.GetName(typeof(OrderDirectionEnum), OrderDirectionEnum.Ascending) } };

            // If no Child Opids are available return a 0 record DataTable
            if (_filteredOpIds == null || !_filteredOpIds.Any())
            {
                _cmHomeView.OutstandingCasesTable = new DataTable();
                return;
            }

            var _cmFilter = new CaseMgmtFilter
            {
                ApplyDefaultFilter = true,
                OrderByTypeDict = orderingField,
                OrderByField = "m_caseid"
            };
            // The filter is passed in here but the returned list is discarded, so the request
            // below carries whatever op id list the new filter already holds.
            CaseManagementHelper.GetFilteredOpIds(_cmFilter, null);

            _cmHomeView.OutstandingCasesTable = Messaging.GetOutstandingCasesList(new Nullable<int>(currentPage), new Nullable<int>(rowsPerPage), _cmFilter, out totalRows, out totalPages) ?? new DataTable();
        }
        /// <summary>
        /// Loads the state actions filter.
        /// </summary>
        private void LoadStateActionsFilter()
        {
            _cmHomeView.StateList = Enum.GetValues(typeof(CaseMgmtStateFilter)).Cast<CaseMgmtStateFilter>().ToList();
        }

        /// <summary>
        /// Loads the unassigned viewer.
        /// </summary>
        private void LoadUnassignedCasesList()
        {
            int? totalRows;
            int? totalPages;

            // Order by CaseId desc.
            int currentPage = 1;
            // As with the outstanding list, -1 rows per page is passed with page 1; the returned
            // totals are not shown on the view.
            int rowsPerPage = -1;
            totalRows = new Nullable<int>(0);
            totalPages = new Nullable<int>(0);

            var orderingField = new Dictionary<string, string> { { "m_caseid", Enum.GetName(typeof(OrderDirectionEnum), OrderDirectionEnum.Descending) } };
            var _cmFilter = new CaseMgmtFilter
            {
                ApplyDefaultFilter = false,
                OrderByTypeDict = orderingField,
                OrderByField = "m_caseid"
            };
            
            // The returned op id list is discarded here as well; the guard below reads the
            // property afresh, which queries the helper again with the view's current filter.
            CaseManagementHelper.GetFilteredOpIds(_cmFilter, null);

            if (_filteredOpIds == null || !_filteredOpIds.Any())
            {
                _cmHomeView.UnassignedCasesTable = new DataTable();
                return;
            }
            _cmHomeView.UnassignedCasesTable = Messaging.GetUnassignedCasesList(new Nullable<int>(currentPage), new Nullable<int>(rowsPerPage), _cmFilter, out totalRows, out totalPages) ?? new DataTable();
        }

        /// <summary>
        /// Saves the filter.
        /// </summary>
        /// <param name="cmFilter">The cm filter.</param>
        private void SaveFilter(CaseMgmtFilter cmFilter)
        {
            // The filter is stamped with the op ids the user may view before it is saved; the
            // result of the save is not checked.
            cmFilter.OpIdList = _filteredOpIds;
            Messaging.SaveCaseManagementUserFilter(cmFilter);
        }


        #endregion

        #region Translation

        /// <summary>
        /// Translates/Gets the specified string from Config Layer
        /// </summary>
        /// <param name="name">The key.</param>
        /// <returns></returns>
        private string _T(string name)
        {
            return TranslationDictionary.TranslateKey(name);
        }

        #endregion Translation
    }
}
