#region Using directives


#endregion

using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Telerik.WinControls.UI;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Views
{
    /// <summary>
    /// Contrat d'implementation de toute les vues correspondantes au onglet RBWT de 
    /// Case Management 
    /// </summary>
    public interface ICmPopUpView : ICmView
    {
        /// <summary>
        /// Every popup view is handed its controller through SetController rather than building it,
        /// which keeps view and controller interchangeable.
        /// </summary>
        void SetController(IController controller);
    }

}
