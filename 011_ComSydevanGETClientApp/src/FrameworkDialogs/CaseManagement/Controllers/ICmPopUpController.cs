using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Controllers
{
    /// <summary>
    /// This is an empty IController implementation with no members of its own.
    /// </summary>
    public class ICmPopUpController : IController
    {
    }
}
