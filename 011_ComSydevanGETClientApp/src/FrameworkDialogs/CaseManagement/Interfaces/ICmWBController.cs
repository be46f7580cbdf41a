/*
 * Controller contract exposing load, save and cancel operations for a case management screen.
 */
#region Using directives


#endregion

using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Interfaces
{
    public interface ICmWBController : IController
    {
        void Load();
        void Save();
        void Cancel();
    }
}
