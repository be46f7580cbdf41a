/*
 * View contract for the case details screen. It holds the case, the comment and link being added,
 * the next state actions with the chosen one and its reason, the assigned user, conclusion, mode,
 * property definitions and mapped values, and tables for case elements and entity risk evolution.
 * Its methods set user access, load risk evolution and history, and refresh the details.
 */
using System.Collections.Generic;
using System.Data;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces
{
    public interface ICmUpdateCaseDetailsView : ICmView
    {
        bool AreStateActionsEnabled { get; set; }
        int? AssignedUserId { get; set; }
        CmCaseComment CaseComment { get; set; }
        DataTable CaseElementsDetailsTable { get; set; }
        DataTable CaseEntityRiskEvolutionTable { get; set; }
        CmCaseLink CaseLink { get; set; }
        CmCase CmCaseDetail { get; set; }
        CmStateAction UpdateStateAction { get; set; }
        int? CaseId { get; set; }
        List<CmStateAction> NextStateActions { get; set; }
        CmStateChangeReason StateActionChangeReason { get; set; }
        string Mode { get; set; }
        string CaseConclusion { get; set; }
        List<BOPropertyDef> Pdefs { get; set; } 

        void SetUserSecurityAccess();
        Dictionary<string, string> MappedValues { get; set; }
        CaseMgmtFilter CMFilter { get; set; }

        /// <summary>
        /// Bound to the concrete controller class, not to ICmUpdateCaseDetailsController.
        /// </summary>
        void SetController(CaseManagementUpdateCaseDetailsController controller);
        void LoadRiskEvolution();
        void LoadHistory();
        void RefreshDetails();
    }
}
