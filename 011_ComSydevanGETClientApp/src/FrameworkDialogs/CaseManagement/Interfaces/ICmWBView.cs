/*
 * View contract whose only added member attaches a controller to it.
 */
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Interfaces
{
    public interface ICmWBView : ICmView
    {
        void SetController(IController controller);
    }
}
