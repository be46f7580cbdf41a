/*
 * View contract for the welcome window. The controller sets the case filter, paging, period, news,
 * global filter, project lists and statistics, and the case statistics table, and reads the risk
 * panel's state back. SetController binds the controller, and WelcomeWindowEC_Load runs the view's
 * load step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Model.WelcomeWindow;

namespace Com.Sydevan.GET.ClientApp.Windows.Specific.Interfaces
{
    public interface IWelcomeWindowEcView : ICmView
    {
        CaseMgmtFilter CmFilter { get; set; }
        DataTable OpenCasesTable { get; set; }
        int? TotalRows { get; set; }
        int? TotalPages { get; set; }
        int? PageNumber { get; set; }
        int? RowsPerPage { get; set; }
        DateTimeOffset? PeriodFrom { get; set; }
        bool? LastDataSourcing { get; set; }
        /// <summary>
        /// Write-only, so the controller can push news in but cannot read it back.
        /// </summary>
        IList<NewsBroadcast> BroadcastNews { set; }
        WelcomeGlobalFilter GlobalFilter { get; set; }
        BOList ProjectsEvolutionGrids { get; set; }
        BOList ProjectsLoaded { get; set; }
        Statistics ProjectsStatistics { get; set; }
        BOList ProjectsClosed { get; set; }
        BOList ProjectsCanceled { get; set; }
        DataTable CasesStatsTable { get; set; }
        BOTableControlEx SelectedRiskTable { get; }

        /// <summary>
        /// These read-only members let the controller read back the risk panel's filter, items, row
        /// and page totals and allowed states.
        /// </summary>
        BOFilter BOFilterRiskPanel { get; }
        BOList BOFilterRiskItems { get; }
        int RiskTotalRows { get; }
        int RiskTotalPages { get; }
        string[] AllowedMemebrStates { get; }


        void SetController(IWelcomeWindowEcController controller);
        void WelcomeWindowEC_Load();
    }
}
