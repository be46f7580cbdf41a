namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces
{
    /// <summary>
    /// What every controller of the case-management views is: the views take it in SetController
    /// and cast it to the controller they work with.
    /// </summary>
    public interface IController
    {
    }
}
