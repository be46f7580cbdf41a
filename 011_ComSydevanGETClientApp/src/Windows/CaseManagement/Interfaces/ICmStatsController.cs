/*
 * Controller contract for case statistics; loading, reloading and searching each return failures
 * through an out list of MessagingError, while DisplayData returns none.
 */
using System.Collections.Generic;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces
{
    public interface ICmStatsController : IController
    {
        void Load(out List<MessagingError> errList);
        void Reload(out List<MessagingError> errList);
        void Search(out List<MessagingError> errList);
        void DisplayData();
    }
}
