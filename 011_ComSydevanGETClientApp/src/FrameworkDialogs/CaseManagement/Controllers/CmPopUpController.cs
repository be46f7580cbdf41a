using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Controllers
{
    /// <summary>
    /// The controller of the case management pop-up views (add a link, open a link): an IController with no
    /// members of its own. The views create it and are handed it through SetController.
    /// </summary>
    public class CmPopUpController : IController
    {
    }
}
