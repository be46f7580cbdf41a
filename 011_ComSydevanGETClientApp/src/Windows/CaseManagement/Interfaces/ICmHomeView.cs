/*
 * View contract for the case management home page. The controller reads and writes the screen's
 * state through properties: paging values, user and state lists for filter choices, saved filters,
 * the current filter and case, and three case tables. Its methods let the controller trigger
 * loading, searching, resetting, filling and refreshing of the screen.
 */
using System.Collections.Generic;
using System.Data;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces
{
    public interface ICmHomeView : ICmView
    {
        /// <summary>
        /// Paging values are nullable, so each one may be absent.
        /// </summary>
        int? TotalPages { get; set; }
        int? TotalRows { get; set; }
        List<CaseMgmtActionType> ActionList { get; set; }
        bool ApplyDefaultFilter { get; set; }
        List<CmUserInfo> AssigneesUserList { get; set; }
        CmCase Case { get; set; }
        int? Caseid { get; set; }
        DataTable CasesTable { get; set; }
        CaseMgmtFilter CmFilter { get; set; }
        List<CmUserInfo> CreatorsUserList { get; set; }
        List<CmUserInfo> UpdatedByUserList { get; set; }
        List<CaseMgmtFilter> FilterList { get; set; }
        DataTable OutstandingCasesTable { get; set; }
        int? PageNumber { get; set; }
        int? RowsPerPage { get; set; }
        List<CaseMgmtStateFilter> StateList { get; set; }
        DataTable UnassignedCasesTable { get; set; }

        void SetController(CaseManagementHomePageController controller);
        void LoadView();
        void SearchView();
        /// <summary>
        /// The flag chooses whether the reset also clears the Opid control.
        /// </summary>
        void ResetView(bool resetOpidControl);
        void ReloadFilters();
        void FillData();
        void FillMainCasesGrid();
        void RefreshComponents();
    }
}
