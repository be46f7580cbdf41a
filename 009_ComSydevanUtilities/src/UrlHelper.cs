/*
 * Probes URLs over HTTP through a caller-supplied proxy. UrlIsAvailable sends a HEAD request and
 * classifies the outcome, and GetPageTitle fetches an HTML page and cuts out its title text. Both
 * use short timeouts and turn failures into return values instead of exceptions.
 */
using System;
using System.Net;
using System.Text;

namespace Com.Sydevan.Utilities
{
    public static class UrlHelper
    {
        /// <summary>
        /// Exception means the check itself failed, as opposed to the server answering with an
        /// error status.
        /// </summary>
        public enum UrlAvailability : byte
        {
            Available = 0,
            NotAvailable = 1,
            Exception = 2
        }

		/// <summary>
		/// Check if a URL is available or not.
		/// </summary>
		public static UrlAvailability UrlIsAvailable(Uri url, IWebProxy proxy, out Exception rtnex)
		{
			rtnex = null;
			try
			{
				HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
				request.Method = "HEAD";
				// GetResponse is limited to two seconds; expiry surfaces as a WebException handled
				// below.
				request.Timeout = 2000;
				request.Proxy = proxy;

				HttpWebResponse response = request.GetResponse() as HttpWebResponse;

				rtnex = null;
				int statusCode = (int)response.StatusCode;
				response.Close();

				// A status from 100 to 399 counts as available.
				if (statusCode >= 100 && statusCode < 400) //Good requests
				{
					return UrlAvailability.Available;
				}

				return UrlAvailability.NotAvailable;
			}
			catch (WebException e)
			{
				if (e.Response != null) e.Response.Close();
				// GetResponse throws for error statuses such as 404 or 500; ProtocolError means
				// the server did answer, so the result is NotAvailable rather than Exception.
				if (e.Status == WebExceptionStatus.ProtocolError)
				{
					return UrlAvailability.NotAvailable;
				}

				// Timeouts, name-resolution and connection failures land here and are passed back
				// through rtnex.
				rtnex = e;
				return UrlAvailability.Exception;
			}
			catch (Exception exp)
			{
				rtnex = exp;
				return UrlAvailability.Exception;
			}
		}

		/// <summary>
		/// Get title from server side by a url
		/// </summary>
		/// <param name="uri">URL address.</param>
		/// <param name="proxy">Proxy settings.</param>
		/// <returns>HTML title. If the title does not exist, we will return NULL.</returns>
		public static string GetPageTitle(Uri uri, IWebProxy proxy)
		{
			try
			{
				HttpWebRequest request = WebRequest.Create(uri) as HttpWebRequest;
				request.Method = "GET";
				request.Timeout = 1000;
				request.ReadWriteTimeout = 1000;
				request.Proxy = proxy;

				HttpWebResponse response = request.GetResponse() as HttpWebResponse;

				string content = null;

				// Only responses whose content type includes text/html are read; all others yield
				// null.
				if (response.ContentType.Contains("text/html"))
				{
					string charset = response.CharacterSet;
					// Without a declared charset the body is decoded as UTF-8; an unknown charset
					// name throws and ends in null through the catch.
					System.Text.Encoding encode = String.IsNullOrEmpty(charset) ? System.Text.Encoding.UTF8 : System.Text.Encoding.GetEncoding(charset);
					using (System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream(), encode))
					{
						content = sr.ReadToEnd();
					}

					// Searches case-insensitively for the first <title> and skips its seven
					// characters; for "<TITLE>Home</TITLE>" the result is "Home", returned
					// untrimmed and with entities left as they are.
					int startTagIdx = content.IndexOf("<title>", StringComparison.InvariantCultureIgnoreCase);
					if (startTagIdx != -1)
					{
						startTagIdx += 7;
						int endTagIdx = content.IndexOf("</title>", startTagIdx, StringComparison.InvariantCultureIgnoreCase);
						if (endTagIdx != -1)
						{
							string titleString = content.Substring(
									startTagIdx, endTagIdx - startTagIdx);

							return titleString;
						}
					}

					return null;
				}
				response.Close();
				return null;
			}
			catch (Exception)
			{
				return null;
			}
		}
    }
}
