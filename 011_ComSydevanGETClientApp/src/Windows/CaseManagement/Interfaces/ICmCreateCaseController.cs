/*
 * Controller contract for creating a case; Save takes no arguments, so it works from the entity,
 * title and description already set on the controller.
 */
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces
{
    public interface ICmCreateCaseController : IController
    {
        BOEntity BoEntity { get; set; }
        string CaseTitle { get; set; }
        string CaseDescription { get; set; }
        void Save();
    }
}
