/*
 * Contracts for assigning a case to a user. The controller carries an OpProgId and can load users.
 * The view holds the case id, the chosen user id and a table of users. It receives its controller
 * through SetController and can close itself.
 */
#region Using directives


#endregion

using System;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using System.Data;
using Com.Sydevan.GET.BusinessLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Interfaces
{
    public interface ICmCaseAssignController : IController
    {
        String OpProgId { get; set; }
        void LoadUsers();
    }

    public interface ICmCaseAssignView : ICmView
    {
        Int32? CaseId { get; set; }
        String OpProgId { get; set; }
        Int32? AssignedUserId { get; set; }
        DataTable UserForAssignTable { get; set; }

        void LoadUsers();
        void SetController(IController controller);
        void CloseWindow();
    }
}
