/*
 * Carries the URL that matched an intercept entry to UrlIntercepted handlers.
 */
using System;

namespace Com.Sydevan.GET.ClientApp.Windows
	{
	public partial class BrowserWindow
		{
		/// <summary>
		/// Event arguments for URL intercepted calls. Returns the intercepted URL.
		/// </summary>
		public class UrlInterceptedEventArgs : EventArgs
			{
			private Uri url;

			/// <summary>
			/// Creates a new instance of the UrlInterceptedEventArgs object
			/// </summary>
			/// <param name="url">The intercepted URL</param>
			public UrlInterceptedEventArgs(Uri url)
				{
				this.url = url;
				}
			/// <summary>
			/// Gets the intercepted URL
			/// </summary>
			public Uri Url { get { return url; } }

			/// <summary>
			/// Never returns null; an absent URL prints as the text "null".
			/// </summary>
			public override string ToString()
				{
				if (url != null)
					return url.ToString();
				else return "null";
				}
			}
		}
	}
