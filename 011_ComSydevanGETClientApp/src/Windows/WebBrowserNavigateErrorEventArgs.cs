/*
 * Carries the values of a COM NavigateError event after they have been unboxed into a URL, a frame
 * name, an integer status code and a cancel flag. All four are settable, so handlers can change
 * them on the shared instance that every subscriber receives.
 */
using System;

namespace Com.Sydevan.GET.ClientApp.Windows
	{
	public partial class BrowserWindow
		{
		/// <summary>
		/// Error arguments for browser navigation errors
		/// </summary>
		public class WebBrowserNavigateErrorEventArgs : EventArgs
			{
			/// <summary>
			/// The backing fields hold exactly the constructor arguments until a property setter
			/// replaces them.
			/// </summary>
			private string urlValue;
			private string frameValue;
			/// <summary>
			/// The integer status code as reported by the browser control, stored without being
			/// interpreted.
			/// </summary>
			private int statusCodeValue;
			private bool cancelValue;

			/// <summary>
			/// Create a new set of navigation error event arguments
			/// </summary>
			/// <param name="url"></param>
			/// <param name="frame"></param>
			/// <param name="statusCode"></param>
			/// <param name="cancel"></param>
			public WebBrowserNavigateErrorEventArgs(string url, string frame,
				int statusCode, bool cancel)
				{
				urlValue = url;
				frameValue = frame;
				statusCodeValue = statusCode;
				cancelValue = cancel;
				}

			/// <summary>Gets or sets the URL where the error occurred.</summary>
			/// <returns>A <see cref="T:System.String"/> object representing the URL where the navigation error occurred.</returns>
			public string Url
				{
				get { return urlValue; }
				set { urlValue = value; }
				}

				   /// <summary>Gets or sets the name of the target frame where the error occurred.</summary>
				   /// <returns>A <see cref="T:System.String"/> containing the name of the target frame where the navigation error occurred.</returns>
			public string Frame
				{
				get { return frameValue; }
				set { frameValue = value; }
				}

				   /// <summary>Gets or sets a value that indicates the navigation error that occurred.</summary>
				   /// <returns>An integer that indicates the reason for the navigation error.</returns>
			public int StatusCode
				{
				get { return statusCodeValue; }
				set { statusCodeValue = value; }
				}

				  /// <summary>Gets or sets a value indicating whether the navigation is to be stopped before it is sent.</summary>
				  /// <returns>true if the navigation is to be stopped before it is sent; otherwise, false.</returns>
			public bool Cancel
				{
				// Holds the cancel value the event arrived with; changing it only changes this
				// object.
				get { return cancelValue; }
				set { cancelValue = value; }
				}
			}
		}
	}
