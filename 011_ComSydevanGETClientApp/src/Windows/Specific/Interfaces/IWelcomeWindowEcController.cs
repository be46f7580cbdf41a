/*
 * Controller contract for the welcome window. It holds the case filter, global filter and open
 * cases table, and loads news, details, open cases, case statistics and risk evolution data. It
 * reads or saves the global filter through user settings, with both calls returning a bool, and
 * several calls return a MessagingError through an out parameter.
 */
using System.Data;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.MessagingLayer;
using Model.WelcomeWindow;

namespace Com.Sydevan.GET.ClientApp.Windows.Specific.Interfaces
{
    public interface IWelcomeWindowEcController : IController
    {
        CaseMgmtFilter CmFilter { get; set; }
        WelcomeGlobalFilter GlobalFilter { get; set; }
        DataTable OpenCasesTable { get; set; }

        void Load();
        void LoadBroadcasNews();
        void LoadCaseStatistics(out MessagingError err);
        void LoadDetails();
        bool LoadGlobalFilterFromSettings();
        void LoadOpenCases();
        bool SaveGlobalFilterToUserSettings(out MessagingError err);

        void LoadEvolutionRiskData(out MessagingError err);
        void DashboardLinkClick(out MessagingError err);
    }
}
