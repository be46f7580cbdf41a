/*
 * Controller contract for the case management home page: loading, resetting, searching, printing a
 * report, and saving or deleting filters, all through members that take no arguments.
 */
namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces
{
    public interface ICmHomeIndexController : IController
    {
        void Load();
        void Reset();
        void PrintReport();
        void SaveFilter();
        void DeleteFilter();
        void Search();
        void FillSearchDetails();
        void FillViewDetails();
    }
}
