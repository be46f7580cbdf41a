/*
 * Callback signature for a loaded page; it receives the WebBrowser that loaded it.
 */
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    public delegate void OnPageLoadedDelegate(WebBrowser browser);
}
