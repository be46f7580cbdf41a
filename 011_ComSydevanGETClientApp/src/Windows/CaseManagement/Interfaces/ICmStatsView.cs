/*
 * View contract for case statistics. The controller fills its DataTable properties with case
 * evolution, average times, oldest outstanding cases, top users and per-project or per-contract
 * outstanding totals, and sets the filter, case, interval type and period value. Its methods fill,
 * refresh, search and reset or reload the filter.
 */
using System.Data;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces
{
    public interface ICmStatsView : ICmView
    {
        DataTable CasesEvolutionPerLongPeriodStatsTable { get; set; }
        DataTable CaseEvolutionPerPeriodStatsTable { get; set; }
        int? CaseId { get; set; }
        DataTable CasesAverageTime { get; set; }
        CaseMgmtFilter CmFilter { get; set; }
        string IntervalType { get; set; }
        DataTable OldestOutStandingCasesTable { get; set; }
        int? PeriodValue { get; set; }
        DataTable TopUsersWithOutStandingCasesTable { get; set; }
        DataTable TotalAndAveragePerPeriodStatsTable { get; set; }
        DataTable OutstandingTotalsPerProject { get; set; }
        DataTable OutstandingTotalsPerContract { get; set; }

        void FillData();
        void Refresh();
        void Search();
        void ResetFilter();
        void ReloadFilter();
        /// <summary>
        /// Takes the general IController, unlike the other case management views here, which take a
        /// concrete controller class.
        /// </summary>
        void SetController(IController controller);
    }
}
