/*
 * Keeps a reference to the ICmWBView passed in at construction, for the controller interface
 * members Load, Save and Cancel.
 */
#region Referenced Assemblies

using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;


using Com.Sydevan.GET.ConfigurationLayer;


#endregion

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcControllers
{
    public class CaseManagementWBCaseController : ICmWBController, IController
    {
        #region Construstors

        public CaseManagementWBCaseController(ICmWBView view)
        {
            // Unlike the assign controller, this one does not call SetController on the view, so
            // the view is not handed this controller here.
            this._view = view;
        }

        #endregion

        #region Interface Methods

        public void Load()
        {

        }

        public void Save()
        {

        }

        public void Cancel()
        {

        }

        #endregion

        #region Props

        private ICmWBView _view;

        #endregion
    }
}
