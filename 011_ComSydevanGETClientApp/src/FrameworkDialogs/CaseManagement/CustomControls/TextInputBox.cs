using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.CustomControls;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    /// <summary>
    /// Asks the user for a short text (e.g. the name of a new filter): the editable CmTextInputBox.
    /// </summary>
    public static class TextInputBox
    {
        /// <summary>
        /// On OK, result holds the text typed; else it is empty.
        /// </summary>
        public static DialogResult Show(Form parent, string title, string contentText, string defaultText, int maxlen, out string result)
        {
            return Show(parent, title, contentText, defaultText, maxlen, false, out result);
        }

        /// <param name="onmouse">Opens the box at the pointer rather than over the parent.</param>
        public static DialogResult Show(Form parent, string title, string contentText, string defaultText, int maxlen, bool onmouse, out string result)
        {
            return CmTextInputBox.Show(parent, title, contentText, defaultText, maxlen, onmouse, out result);
        }
    }
}
