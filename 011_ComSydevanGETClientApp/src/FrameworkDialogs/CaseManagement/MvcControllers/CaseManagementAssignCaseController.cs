/*
 * Backs the case-assignment dialog. The constructor registers the controller with its view through
 * SetController, so the view can call back into it. LoadUsers chooses a program id, fetches the
 * assignable users through Messaging, stores the table on the view and then asks the view to
 * render it. Close hands closing to the view.
 */
#region Referenced Assemblies

using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;

using System.Data;

#endregion

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcControllers
{
    #region Using Directives

    #endregion

    public class CaseManagementAssignCaseController : ICmCaseAssignController, IController
    {
        #region Fields

        private ICmCaseAssignView _cmCaseAssignView;

        #endregion

        #region Public Properties

        public string OpProgId { get; set; }

        #endregion

        #region Constructors and Destructors

        public CaseManagementAssignCaseController(ICmCaseAssignView caseAssignView)
        {
            _cmCaseAssignView = caseAssignView;
            // The view's Load handler calls this controller's LoadUsers, so this registration has
            // to happen before the form loads.
            _cmCaseAssignView.SetController(this);
        }

        #endregion

        #region Public Methods

        public void LoadUsers()
        {
            // The controller's own OpProgId wins, and the view's value is used only when it is
            // null or empty.
            string opProgId = string.IsNullOrEmpty(OpProgId) ? _cmCaseAssignView.OpProgId : OpProgId;
            if (string.IsNullOrEmpty(opProgId))
            {
                // Only a warning is raised here; loading still continues with the empty id.
                _cmCaseAssignView.SetWarningMessage("m_defErrContact", string.Empty);
            }
            // A null result becomes an empty table, so the view never receives a null
            // UserForAssignTable.
            _cmCaseAssignView.UserForAssignTable = Messaging.GetUsersForAssign(opProgId) ?? new DataTable("UsersForAssign");
            _cmCaseAssignView.LoadUsers();
        }

        public void Close()
        {
            _cmCaseAssignView.CloseWindow();
        }

        #endregion
    }
}
