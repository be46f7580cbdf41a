/*
 * Controller contract for the case details screen: loading, adding comments and links, handling
 * case changes, and setting access to state actions.
 */
namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces
{
    public interface ICmUpdateCaseDetailsController : IController
    {
        void AddComment();
        void AddLink();
        void HandleCaseChangeEvolution();
        void Load();
        void SetStateActionsSecurityAccess();
    }
}
