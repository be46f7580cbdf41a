namespace Com.Sydevan.GET.ClientApp.Windows
	{
	public partial class BrowserWindow
		{
		/// <summary>
		/// Defines a handler for URL errors in the embedded IE control
		/// </summary>
		/// <param name="sender">The parent object that posted the event</param>
		/// <param name="e">The error arguments</param>
		public delegate void WebBrowserNavigateErrorEventHandler(object sender, WebBrowserNavigateErrorEventArgs e);
		}
	}
