/*
 * View contract for case creation, bound to the concrete CaseManagementCreateCaseController, not
 * to a controller interface.
 */
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces
{
    public interface ICmCreateCaseView : ICmView
    {
        void SetController(CaseManagementCreateCaseController controller);
    }
}
