/*
 * Lets any welcome window be used as a GETWindow through AsGETWindow.
 */
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientApp.Windows.Specific;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    public interface IWelcomeWindow
    {
        GETWindow AsGETWindow();
    }
}
