/*
 * Base for case management views: shows a warning with a label and a formatted message and returns
 * a DialogResult.
 */
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces
{
    public interface ICmView
    {
        DialogResult SetWarningMessage(string warningLabel, string formattedWarningMessage);
    }
}
