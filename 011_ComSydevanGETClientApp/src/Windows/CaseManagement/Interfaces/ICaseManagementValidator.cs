namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces
{
    /// <summary>
    /// Checks the text that the user types into the case management search and filter boxes.
    /// </summary>
    public interface ICaseManagementValidator
    {
        bool IsCaseIdSearchValidInput(string input);
        bool IsCaseNameSearchValidInput(string input);
        bool IsFilterNameValidInput(string input);
    }
}
