/*
 * Wraps the client's web-service calls for user settings, user filters, upload schemas, languages,
 * manuals, alert details and data-information checks, and adds plain HTTP helpers for fetching
 * release notes and testing whether a page exists. Most service wrappers share one shape: ask a
 * discovery object whether the service exposes the function, require a connected user, call a
 * proxy, and turn the DataResponse or any exception into a MessagingError out parameter instead of
 * throwing. Shared static state ties the calls together: settings and backup hold the current
 * settings object, and userfilters and supportsUserFilters are filled lazily by FetchUserFilters.
 * Release notes are fetched once, then fetched again if the page declares its own charset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Authentication;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
using Com.Sydevan.GET.BusinessLayer.Communication.Upload;
using Com.Sydevan.GET.BusinessLayer.Other;
using Com.Sydevan.GET.AdminLayer;
using System.Net;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.MessagingLayer.WSDL;
using Com.Sydevan.Utilities;
using System.Xml.Linq;
using System.Text;

namespace Com.Sydevan.GET.MessagingLayer
{
    public partial class Messaging
    {
        /// <summary>
        /// Asks the authentication proxy for the upload schema with the given id and returns the
        /// first element of the returned array, with the outcome reported through err.
        /// </summary>
        public static Com.Sydevan.GET.BusinessLayer.Communication.Upload.UploadXsd GetUploadXsdById(out MessagingError err, int id)
        {
            err = null;

            // The capability check runs before the connection check, so an unsupported service
            // yields NotSupported without throwing, even when no user is connected.
            if (!authdisc.FunctionOrTypeExists("GetUploadXsdById"))
            {
                TraceLog.Append(Severity.DEBUG, "Web service doesn't expose GetUploadXdById() method");
                err = new MessagingError(ResponseStatus.NotSupported, null);
                return null;
            }

            // A missing connection is thrown as AuthenticationException rather than reported
            // through err, so callers must handle both channels.
            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                DataResponse<ArrayContainer<Com.Sydevan.GET.BusinessLayer.Communication.Upload.UploadXsd>> res = _authProxy.GetUploadXsdById(UserID.Chunk, id);

                // On success the array length goes into err as its extra value, so callers can see
                // how many schemas matched even though only one is returned.
                if (res.Status == ResponseStatus.Ok && res.HasContent)
                {
                    err = new MessagingError(res.Status, null, null, res.Content.Length);
                    // An empty array makes this index throw, and the catch below turns that into a
                    // Failed error with a null result.
                    return res.Content.Array[0];
                }
                else if (res.Status == ResponseStatus.AuthenticationError || !res.HasContent)
                {
                    // Any response without content lands here even when its status is not an
                    // authentication error; for example, Ok with no content is reported as
                    // AuthenticationError.
                    err = new MessagingError(ResponseStatus.AuthenticationError, null);
                    return null;
                }
                else
                {
                    // Remaining statuses carry content but are not Ok; the server's exception,
                    // message and extra value are passed through unchanged.
                    err = new MessagingError(res.Status, res.Exception, res.Message, res.ExtraValue);
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Network or deserialization exceptions from the proxy are absorbed into a Failed
                // error using the exception's message, and the method returns null instead of
                // rethrowing.
                err = new MessagingError(ResponseStatus.Failed, ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Determines if the web service provides / supports UserSettings functionality.
        /// </summary>
        public static bool SupportsUserSettings
        {
            // The answer is cached in the nullable supset field: the first read queries the
            // discovery object, and later reads return the stored value without asking again.
            get
            {
                if (!supset.HasValue)
                    supset = authdisc.FunctionOrTypeExists("GetUserSettings");
                return supset.Value;
            }
        }

        /// <summary>
        /// Fetch settings and return false if fetching failed. 
        /// </summary>
        /// <param name="err"></param>
        /// <returns></returns>
        public static bool GetUserSettings(out MessagingError err)
        {
            // On success the fetched object becomes the shared settings field, which the
            // parameterless SaveUserSettings and BackupUserSettings then read.
            err = null;

            if (!SupportsUserSettings)
            {
                TraceLog.Append(Severity.DEBUG, "Web service doesn't expose GetUserSettings() method");
                err = new MessagingError(ResponseStatus.NotSupported, null);
                return false;
            }

            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                // Identifies the caller with ClientChunk, whereas GetUploadXsdById and the manuals
                // and data calls use UserID.Chunk.
                DataResponse<SettingsData> res = _authProxy.GetUserSettings(ClientChunk);

                if (res.Status == ResponseStatus.Ok && res.HasContent)
                {
                    err = new MessagingError(res.Status);
                    // Replaces the shared reference outright; an existing backup is unaffected
                    // because it holds its own clone.
                    settings = res.Content;
                    return true;
                }
                else if (res.Status == ResponseStatus.AuthenticationError || !res.HasContent)
                {
                    // Same mapping as the other wrappers: a missing body or an authentication
                    // status both become AuthenticationError, and settings keeps its previous
                    // value.
                    err = new MessagingError(ResponseStatus.AuthenticationError, null);
                    return false;
                }
                else
                {
                    err = new MessagingError(res.Status, res.Exception, res.Message, res.ExtraValue);
                    return false;
                }
            }
            catch (Exception ex)
            {
                err = new MessagingError(ResponseStatus.Failed, ex, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Takes a clone so that later edits to settings cannot reach the snapshot. Settings must
        /// already be loaded, because a null settings field makes the Clone call throw.
        /// </summary>
        public static void BackupUserSettings()
        {
            backup = (SettingsData)settings.Clone();
        }

        /// <summary>
        /// Restores from a clone and then clears backup, so each backup can be restored only once;
        /// a second call without a new BackupUserSettings does nothing.
        /// </summary>
        public static void RestoreUserSettings()
        {
            if (backup != null)
            {
                settings = (SettingsData)backup.Clone();
                backup = null;
            }
        }

        /// <summary>
        /// Saves user settings and returns false if saving failed. 
        /// </summary>
        /// <param name="err"></param>
        /// <returns></returns>
        public static bool SaveUserSettings(out MessagingError err)
        {
            // Sends the shared settings object, meaning whatever GetUserSettings loaded plus any
            // edits made to it since.
            return SaveUserSettings(settings, out err);
        }

        /// <summary>
        /// Save passed SettingsData instance.
        /// </summary>
        /// <param name="sd"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public static bool SaveUserSettings(SettingsData sd, out MessagingError err)
        {
            // Only success or failure is reported; the SettingsData the server sends back is not
            // stored into the shared settings field.
            err = null;

            if (!authdisc.FunctionOrTypeExists("SaveUserSettings"))
            {
                TraceLog.Append(Severity.DEBUG, "Web service doesn't expose SaveUserSettings() method");
                err = new MessagingError(ResponseStatus.NotSupported, null);
                return false;
            }

            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                DataResponse<SettingsData> res = _authProxy.SaveUserSettings(ClientChunk, sd);

                // Success needs the response to carry content even though that content is not
                // used; Ok with no content is reported as an authentication error below.
                if (res.Status == ResponseStatus.Ok && res.HasContent)
                {
                    err = new MessagingError(res.Status);
                    return true;
                }
                else if (res.Status == ResponseStatus.AuthenticationError || !res.HasContent)
                {
                    err = new MessagingError(ResponseStatus.AuthenticationError, null);
                    return false;
                }
                else
                {
                    err = new MessagingError(res.Status, res.Exception, res.Message, res.ExtraValue);
                    return false;
                }
            }
            catch (Exception ex)
            {
                err = new MessagingError(ResponseStatus.Failed, ex, ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Updates a single user setting.
        /// </summary>
        /// <param name="err"></param>
        /// <param name="keyname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool UpdateUserSettings(out MessagingError err, string keyname, string value)
        {
            // Sends a single key and value to the service; the locally cached settings object is
            // not changed, so it can differ from the server until the next GetUserSettings.
            err = null;

            if (!authdisc.FunctionOrTypeExists("UpdateUserSettings"))
            {
                TraceLog.Append(Severity.DEBUG, "Web service doesn't expose UpdateUserSettings() method");
                err = new MessagingError(ResponseStatus.NotSupported, null);
                return false;
            }

            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                // The service returns an int; 1 means success. Any other value falls through to the
                // code after the try and is treated as an authentication error, with false returned.
                int res = _authProxy.UpdateUserSettings(ClientChunk, keyname, value);
                if (res == 1)
                {
                    err = new MessagingError(ResponseStatus.Ok);
                    return true;
                }
            }
            catch (Exception ex)
            {
                err = new MessagingError(ResponseStatus.Failed, ex, ex.Message);
                return false;
            }

            // Reached for any result other than 1.
            err = new MessagingError(ResponseStatus.AuthenticationError, null);
            return false;
        }



        #region User filtering


        /// <summary>
        /// Loads lazily on first read. Because FetchUserFilters creates the list before calling the
        /// service, a failed load or a disconnected user yields an empty list rather than null, and
        /// that empty list stays cached until ResetUserFilters clears it.
        /// </summary>
        public static List<UserFilter> UserFilters
        {
            get
            {
                if (userfilters == null)
                    FetchUserFilters();

                return userfilters;
            }            
        }

        /// <summary>
        /// Resets the UserFilters collection.
        /// </summary>
        private static void ResetUserFilters()
        {
            // Clearing the field makes the next read of UserFilters or SupportsUserFilters call
            // the service again.
            userfilters = null;
        }

        
        /// <summary>
        /// Determines if the web service supports the LoadUserFilters function.
        /// </summary>
        public static bool SupportsUserFilters
        {
            // Triggers the same lazy fetch because supportsUserFilters is set only as a side
            // effect of FetchUserFilters; when no user is connected the fetch skips the service
            // and the flag keeps whatever value it already had.
            get
            {
                if (userfilters == null)
                    FetchUserFilters();

                return supportsUserFilters;
            }
        }

        /// <summary>
        /// With reload set, the existing list is cleared in place, so references callers already
        /// hold see the new contents; otherwise a fresh list replaces the field before the service
        /// is called.
        /// </summary>
        private static void FetchUserFilters(bool reload = false)
        {
            if (reload)
                userfilters.Clear();
            else
                userfilters = new List<UserFilter>();

            // Without a connection nothing is requested and no event is raised, leaving an empty
            // list.
            if (UserConnected)
            {
                try
                {
                    MessagingError err;
                    UserFilter[] filters = LoadUserFilters(out err);

                    // Every status except NotSupported, Failed included, counts as support, so a
                    // transient failure does not hide the feature.
                    supportsUserFilters = !(err.Status == ResponseStatus.NotSupported);

                    if (err.Status == ResponseStatus.Ok)
                    {
                        userfilters.AddRange(filters);
                    }
                    else
                    {
                        // Service errors are not returned to the caller of UserFilters; they are
                        // raised through MessagingErrorHappened with a null sender, and the list
                        // stays empty.
                        if (MessagingErrorHappened != null)
                            MessagingErrorHappened(null, 
                                new MessagingErrorEventArgs(Descriptor, err));
                    }                    
                }
                catch (Exception ex)
                {
                    // Unexpected exceptions, such as the AuthenticationException that
                    // LoadUserFilters throws when the user is not connected, are reported through
                    // the event and then rethrown to whoever read the property.
                    if (MessagingErrorHappened != null)
                        MessagingErrorHappened(null, 
                            new MessagingErrorEventArgs(Descriptor, ex, "Error while loading user filters"));                    
                    throw;
                }
            }
        }

        /// <summary>
        /// Unlike the settings methods, err always mirrors the server's status here, and on Ok the
        /// array is returned without checking HasContent.
        /// </summary>
        public static UserFilter[] LoadUserFilters(out MessagingError err)
        {
            err = null;

            if (!authdisc.FunctionOrTypeExists("LoadUserFilters"))
            {
                TraceLog.Append(Severity.DEBUG, "Web service doesn't expose LoadUserFilters() method");
                err = new MessagingError(ResponseStatus.NotSupported, null);
                return null;
            }

            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                DataResponse<ArrayContainer<UserFilter>> res = _authProxy.LoadUserFilters(ClientChunk);

                // The error object is built before the status test, so non-Ok responses keep the
                // server's exception and message for the caller.
                err = new MessagingError(res.Status, res.Exception, res.Message, res.ExtraValue);

                if (res.Status == ResponseStatus.Ok)
                    return res.Content.Array;
                return null;
            }
            catch (Exception ex)
            {
                err = new MessagingError(ResponseStatus.Failed, ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Sends the filter's ID, Name, Task, TargetString and ContentString as separate arguments
        /// and returns the filter object the server sends back; the cached UserFilters list is not
        /// modified here.
        /// </summary>
        public static UserFilter CreateUpdateFilter(UserFilter uf, out MessagingError err)
        {
            err = null;

            if (!authdisc.FunctionOrTypeExists("CreateUpdateFilter"))
            {
                TraceLog.Append(Severity.DEBUG, "Web service doesn't expose CreateUpdateFilter() method");
                err = new MessagingError(ResponseStatus.NotSupported, null);
                return null;
            }

            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                DataResponse<UserFilter> res = _authProxy.CreateUpdateFilter(ClientChunk,
                    uf.ID, uf.Name, uf.Task, uf.TargetString, uf.ContentString);

                err = new MessagingError(res.Status, res.Exception, res.Message, res.ExtraValue);

                // Ok without content returns null while err still reports Ok, so callers must test
                // the returned value and not only err.
                if (res.Status == ResponseStatus.Ok && res.HasContent)
                    return res.Content;

                return null;
            }
            catch (Exception ex)
            {
                err = new MessagingError(ResponseStatus.Failed, ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Checks the discovery object for RemoveFilter and sends only the filter ID. err is set to
        /// Ok whenever the call returns, even if the service answered false, so the boolean result
        /// is the real outcome.
        /// </summary>
        public static bool RemoveUserFilter(UserFilter uf, out MessagingError err)
        {
            err = null;

            if (!authdisc.FunctionOrTypeExists("RemoveFilter"))
            {
                TraceLog.Append(Severity.DEBUG, "Web service doesn't expose CreateUpdateFilter() method");
                err = new MessagingError(ResponseStatus.NotSupported, null);
                return false;
            }

            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                bool res = _authProxy.RemoveFilter(ClientChunk, uf.ID);

                err = new MessagingError(ResponseStatus.Ok);

                return res;
            }
            catch (Exception ex)
            {
                err = new MessagingError(ResponseStatus.Failed, ex, ex.Message);
                return false;
            }
        }

        #endregion


        /// <summary>
        /// relUrlTemplate is a composite format string whose {0} receives the upper-cased language
        /// code; for example, "notes/{0}.html" with "en" gives "notes/EN.html". The result is
        /// resolved against ClientSettings.ServerURL by standard URI rules: a base path ending in
        /// "/app/" yields ".../app/notes/EN.html", while a base path without the trailing slash
        /// replaces the "app" segment.
        /// </summary>
        public static bool GetReleaseNotes(string relUrlTemplate, string lgCode, out string htmlContent)
        {
            // An empty string is rejected the same way as null, both with ArgumentNullException.
            if (String.IsNullOrEmpty(lgCode))
                throw new ArgumentNullException("lgCode");

            string relUrl = String.Format(relUrlTemplate, lgCode.ToUpper());

            Uri uri;

            // The base Uri constructor sits outside TryCreate, so a ServerURL that is not a valid
            // absolute URI throws here instead of reaching the failure branch.
            if (Uri.TryCreate(new Uri(ClientSettings.ServerURL), relUrl, out uri))
            {
                Encoding readEncoding = null;

                // The first fetch decodes with the HTTP header's charset, or the reader's default,
                // and reports any charset the page declares in a meta tag.
                bool ret = GetHtmlPageContent(uri, null, out htmlContent, out readEncoding);

                // When the page declares a charset, it is downloaded a second time and decoded
                // with that encoding, and the second result replaces the first; otherwise the
                // first result is kept as is.
                if (ret && readEncoding != null)
                {
                    Encoding detectedEnconding;

                    ret = GetHtmlPageContent(uri, readEncoding, out htmlContent, out detectedEnconding);
                }

                return ret;
            }
            else
            {
                TraceLog.Append(Severity.CRITICAL, "Failed to create url {0} with server url {1}",
                   relUrl, ClientSettings.ServerURL);
                htmlContent = null;
                return false;
            }           
        }

        /// <summary>
        /// Chooses the decoding in this order: the readEncoding argument, then the response's
        /// CharacterSet, then StreamReader's default of UTF-8 with byte-order-mark detection.
        /// detectedEnconding is set only for text/html responses.
        /// </summary>
        public static bool GetHtmlPageContent(Uri url, Encoding readEncoding, out string htmlContent, out Encoding detectedEnconding)
        {
            WebRequest wr = WebRequest.Create(url);
            // Uses the shared proxy and user-agent helpers, so page requests go through the same
            // network settings as the rest of the client.
            wr.Proxy = GetWebProxy();

            if (wr is HttpWebRequest)
            {
                (wr as HttpWebRequest).AllowAutoRedirect = true;
                (wr as HttpWebRequest).UserAgent = GetUserAgent();
            }

            try
            {
                WebResponse hwr = wr.GetResponse();

                // For HttpWebRequest, 4xx and 5xx responses throw WebException and reach the catch
                // below; this branch sees the other non-200 statuses that GetResponse still
                // returns.
                if (hwr is HttpWebResponse &&
                    (hwr as HttpWebResponse).StatusCode != HttpStatusCode.OK)
                {
                    TraceLog.Append(Severity.CRITICAL, "HTTP request failed with status {0} - {1}", 
                        (hwr as HttpWebResponse).StatusCode, 
                        (hwr as HttpWebResponse).StatusDescription);

                    htmlContent = null;
                    detectedEnconding = null;
                    return false;
                }


                Encoding read = readEncoding;

                // An unrecognised charset name makes GetEncoding throw, and the catch turns that
                // into a false return.
                if (hwr is HttpWebResponse && read == null)
                    read = Encoding.GetEncoding((hwr as HttpWebResponse).CharacterSet);

                detectedEnconding = null;

                using (Stream stream = hwr.GetResponseStream())
                using (StreamReader reader = read == null ? 
                    new StreamReader(stream) : new StreamReader(stream, read))
                {
                    htmlContent = reader.ReadToEnd();
                }

                // Only HTML responses are searched for a meta charset; for any other content type
                // detectedEnconding stays null, and GetReleaseNotes then skips its second fetch.
                if (hwr.ContentType.StartsWith("text/html"))
                    detectedEnconding = FindHtmlEncoding(htmlContent);

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, whether request, decoding or meta parsing, is logged with the URL
                // and the exception, and both out values are set to null.
                TraceLog.Append(Severity.CRITICAL, "Failed to load HTML page {0}", url.ToString());
                TraceLog.Append(Severity.CRITICAL, ex);

                htmlContent = null;
                detectedEnconding = null;
                return false;
            }
        }

        /// <summary>
        /// Finds the first http-equiv content-type meta tag in lower-cased text, cuts it off at the
        /// next "&gt;", and makes it self-closing so XElement can parse it. For example,
        /// content="text/html; charset=utf-8" splits on ';' and ' ' into "text/html", "" and
        /// "charset=utf-8", and the text after "=" gives "utf-8". The tag must start exactly as
        /// searched, with double quotes, or this branch is skipped.
        /// </summary>
        private static Encoding FindHtmlEncoding(string htmlContent)
        {
            Encoding enc = null;

            int idx = htmlContent.ToLowerInvariant().IndexOf("<meta http-equiv=\"content-type\"");
            if (idx >= 0)
            {
                int end = htmlContent.ToLowerInvariant().IndexOf(">", idx + 1);

                // The cut snippet ends at the first ">", so the Replace below rewrites only that
                // closing bracket.
                string meta = htmlContent.ToLowerInvariant().Substring(idx, 1 + end - idx);

                if (!meta.EndsWith("/>")) meta = meta.Replace(">", "/>");
                // XElement.Parse needs well-formed XML; a tag it cannot parse throws out of this
                // method and into GetHtmlPageContent's catch, which then returns false.
                XElement el = XElement.Parse(meta);

                string[] values = el.Attribute("content").Value.Split(new char[] { ';', ' ' });
                string charset = values.FirstOrDefault((e) => { return e.StartsWith("charset="); });

                if (!String.IsNullOrEmpty(charset))
                {
                    string cs = charset.Substring(1 + charset.IndexOf("="));
                    enc = Encoding.GetEncoding(cs);
                }
            }
            else if ((idx = htmlContent.ToLowerInvariant().IndexOf("<meta charset=")) >= 0)
            {
                int end = htmlContent.ToLowerInvariant().IndexOf(">", idx + 1);

                string meta = htmlContent.ToLowerInvariant().Substring(idx, 1 + end - idx);

                if (!meta.EndsWith("/>")) meta = meta.Replace(">", "/>");
                XElement el = XElement.Parse(meta);

                string charset = el.Attribute("charset").Value;

                enc = Encoding.GetEncoding(charset);
            }

            return enc;
        }

        /// <summary>
        /// Sends a HEAD request and returns true only for status 200. err carries the HTTP status
        /// whenever one is available, and ServiceUnavailable otherwise, including for a null URL.
        /// </summary>
        public static bool HtmlPageExists(Uri url, out HttpStatusCode err)
        {
            if (url == null)
            {
                TraceLog.Append(Severity.DEBUG, "Null url passed to function!");
                err = HttpStatusCode.ServiceUnavailable;
                return false;
            }

            HttpWebRequest wr = null;
            try
            {
                // WebRequest.Create returns a non-HTTP request for schemes such as file or ftp, so
                // this cast throws; the catch logs the error, and wr stays null, which is handled
                // just below.
                wr = (HttpWebRequest)HttpWebRequest.Create(url);
            }
            catch (Exception ex)
            {
                if (ex is WebException && ((WebException)ex).Response is HttpWebResponse)
                    err = ((HttpWebResponse)((WebException)ex).Response).StatusCode;
                else
                    err = HttpStatusCode.ServiceUnavailable;

                TraceLog.Append(Severity.DEBUG, "Checking existence of URL {0} failed with Exception {1}: {2}", 
                    url, ex.GetType().Name, ex.Message);
            }

            if (wr == null)
            {
                TraceLog.Append(Severity.CRITICAL, "Unable to create HTTP request for url {0}", url);
                // Overwrites whatever status the catch above set, so creation failures always
                // report ServiceUnavailable.
                err = HttpStatusCode.ServiceUnavailable;
                return false;
            }

            wr.Proxy = GetWebProxy();
            wr.AllowAutoRedirect = true;
            wr.UserAgent = GetUserAgent();
            // HEAD asks for headers only, so a page's existence is checked without downloading its
            // body.
            wr.Method = "HEAD";

            bool retVal = false;

            try
            {
                HttpWebResponse hwr = (HttpWebResponse)wr.GetResponse();

                if (hwr != null)
                {
                    err = hwr.StatusCode;                     

                    // Logged for every response, including 200.
                    TraceLog.Append(Severity.DEBUG, "Request returned HTTP error {0}", hwr.StatusCode);

                    retVal = hwr.StatusCode == HttpStatusCode.OK;

                    hwr.Close();
                }
                else
                {
                    err = HttpStatusCode.ServiceUnavailable;
                    retVal = false;
                }
            }
            catch (Exception ex)
            {
                // Error statuses arrive as WebException with the response attached; for example, a
                // 404 sets err to NotFound and the method returns false.
                if (ex is WebException && ((WebException)ex).Response is HttpWebResponse)
                    err = ((HttpWebResponse)((WebException)ex).Response).StatusCode;
                else
                    err = HttpStatusCode.ServiceUnavailable;

                TraceLog.Append(Severity.DEBUG, "Checking existence of URL {0} failed with Exception {1}: {2}",
                    url, ex.GetType().Name, ex.Message);
            }


            return retVal;
        }

        /// <summary>
        /// Neither checks for a connected user nor passes a user identifier, so it can be called
        /// before logging in; on success the array is copied into a new List.
        /// </summary>
        public static ICollection<Language> GetAvailableLanguages(out MessagingError err)
        {
            err = null;

            if (!authdisc.FunctionOrTypeExists("GetAvailableLanguages"))
            {
                TraceLog.Append(Severity.DEBUG, "Web service doesn't expose GetAvailableLanguages() method");
                err = new MessagingError(ResponseStatus.NotSupported, null);
                return null;
            }

            try
            {
                DataResponse<ArrayContainer<Language>> res = _authProxy.GetAvailableLanguages();

                err = new MessagingError(res.Status, res.Exception, res.Message, res.ExtraValue);

                if (res.Status == ResponseStatus.Ok && res.HasContent)
                    return new List<Language>(res.Content.Array);

                return null;
            }
            catch (Exception ex)
            {
                TraceLog.Append(Severity.CRITICAL, ex);

                err = new MessagingError(ResponseStatus.Failed, ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Also skips the connection check but identifies the caller with UserID.Chunk.
        /// </summary>
        public static ICollection<string> GetAvailableManuals(out MessagingError err)
        {
            err = null;

            if (!authdisc.FunctionOrTypeExists("GetAvailableManuals"))
            {
                TraceLog.Append(Severity.DEBUG, "Web service doesn't expose GetAvailableManuals() method");
                err = new MessagingError(ResponseStatus.NotSupported, null);
                return null;
            }

            try
            {
                DataResponse<StringArrayContainer> res = _authProxy.GetAvailableManuals(UserID.Chunk);

                err = new MessagingError(res.Status, res.Exception, res.Message, res.ExtraValue);

                if (res.Status == ResponseStatus.Ok && res.HasContent)
                    return new List<string>(res.Content.Array);

                return null;
            }
            catch (Exception ex)
            {
                TraceLog.Append(Severity.CRITICAL, ex);

                err = new MessagingError(ResponseStatus.Failed, ex, ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Uses the data service's discovery object and proxy rather than the authentication ones,
        /// and identifies the alert by the definition name, the property name and alertId.
        /// </summary>
        public static string LoadAlertDetails(BODef def, BOPropertyDef pdef, int alertId, out MessagingError err)
        {
            err = null;

            if (!disc.FunctionOrTypeExists("GetAlertDetails"))
            {
                TraceLog.Append(Severity.DEBUG, "Web service doesn't expose GetAlertDetails() method");
                err = new MessagingError(ResponseStatus.NotSupported, null);
                return null;
            }

            DataResponse<StringContent> res = null;

            try
            {
                res = _dataProxy.GetAlertDetails(UserID.Chunk, def.Name, pdef.Name, alertId);
                err = new MessagingError(res.Status, res.Exception, res.Message, res.ExtraValue);
            }
            catch (Exception ex)
            {
                TraceLog.Append(Severity.CRITICAL, ex);

                err = new MessagingError(ResponseStatus.Failed, ex, ex.Message);
                return null;
            }

            if (res != null)
            {
                // The value is returned whenever content is present, whatever the status; the
                // status is available only through err.
                if (!res.HasContent)
                    return null;

                return res.Content.Value;
            }

            return null;
        }


        /// <summary>
        /// Asks the data service whether the data holds information of the given type; capability
        /// and call errors both yield false, so err distinguishes "no" from "could not tell".
        /// </summary>
        public static bool DataContainsInformation(DataInformationType type, out MessagingError err)
        {
            err = null;

            if (!disc.FunctionOrTypeExists("DataContainsInformation"))
            {
                TraceLog.Append(Severity.DEBUG, "Web service doesn't expose DataContainsInformation() method");
                err = new MessagingError(ResponseStatus.NotSupported, null);
                return false;
            }

            DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.Containers.BooleanContent> res = null;

            try
            {
                res = _dataProxy.DataContainsInformation(UserID.Chunk, type);
                err = new MessagingError(res.Status, res.Exception, res.Message, res.ExtraValue);
            }
            catch (Exception ex)
            {
                TraceLog.Append(Severity.CRITICAL, ex);

                err = new MessagingError(ResponseStatus.Failed, ex, ex.Message);
                return false;
            }

            // Content is read only for an Ok response with content; otherwise false is returned
            // with err describing the response.
            if (res.Status != ResponseStatus.Ok || !res.HasContent)
                return false;
            return res.Content.Value;
        }
    }
}
