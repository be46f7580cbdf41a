/*
 * Static messaging helpers for a client that talks to remote services through an authentication
 * proxy, a configuration proxy and a data proxy. Before calling an optional server function, the
 * code asks the matching discovery object whether the server exposes it, and falls back to a
 * default, a null result or an error value when it does not. CheckDictionary keeps the local
 * business-object dictionary in step with the server by comparing hashes. LoadBOs fills in missing
 * property values on a list of business objects with one batched GetBOs call, then copies the
 * returned values onto the caller's own objects. Configuration calls send the connected user's
 * chunk, or "?" when no user is connected, and results come back wrapped in MessagingError values
 * that carry the response status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Security.Authentication;
using System.Net;
using System.Collections;
using System.Reflection;
using System.Security;
using Com.Sydevan.Utilities;
using Com.Sydevan.Utilities.DataStructures;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.MessagingLayer.WSDL;
using Com.Sydevan.GET.ClientApp.Config;

namespace Com.Sydevan.GET.MessagingLayer
{
    public partial class Messaging
    {
        #region Atomic methods

        /// <summary>
        /// Picks the proxy from the three-state UseProxy setting. No returns null at once. Yes
        /// builds an explicit WebProxy from the settings. Unknown asks the operating system for its
        /// proxy and then attaches credentials to it.
        /// </summary>
        public static IWebProxy GetWebProxy()
        {
            if (ClientSettings.UseProxy == TriStateEnum.No) { return null; }

            IWebProxy proxy = null;

            if (ClientSettings.UseProxy == TriStateEnum.Yes)
            {
                // The true argument is WebProxy's bypass-on-local flag, so local addresses are
                // reached directly rather than through the proxy.
                System.Net.WebProxy wp = new System.Net.WebProxy(ClientSettings.ProxyFullURL, true);
                if (!ClientSettings.ProxyDefaultAuthentication)
                {
                    wp.UseDefaultCredentials = false;
                    // When default authentication is off, the user, password and domain from
                    // client settings are used instead of the current process credentials.
                    wp.Credentials = new NetworkCredential(ClientSettings.ProxyAuthenticationUser, ClientSettings.ProxyAuthenticationPassword, ClientSettings.ProxyAuthenticationDomain);
                }
                else
                {
                    wp.UseDefaultCredentials = true;
                }
                proxy = wp;

            }
            else if (ClientSettings.UseProxy == TriStateEnum.Unknown) // need to auto-detect
            {
                TraceLog.Append(Severity.Info, "Trying to discover system proxy settings");
                // A discovery failure is logged and swallowed. The proxy then stays null, and the
                // else branch below logs that the connection will go ahead without a proxy.
                try
                {
                    proxy = WebRequest.GetSystemWebProxy();
                }
                catch (Exception e)
                {
                    TraceLog.Append(Severity.Error, "Failed to discover system proxy settings : {0}", e.Message);
                    TraceLog.Append(Severity.Error, e);
                }

                if (proxy != null)
                {
                    // The data web service URL is the address used to probe the discovered proxy.
                    // The Uri constructor throws if this setting is not a valid absolute URI.
                    Uri url = new Uri(ClientSettings.DataWebServiceURL);
                    TraceLog.Append(Severity.Info, "Default proxy found: {0}", proxy.GetProxy(url));
                    TraceLog.Append(Severity.Info, "Discovering proxy using url={0}", url);
                    // IsBypassed only changes what is logged; credentials are attached below
                    // whether or not the service address bypasses the proxy.
                    if (!proxy.IsBypassed(url))
                    {
                        TraceLog.Append(Severity.Info, "Detected proxy is {0}", proxy.GetProxy(url));
                    }
                    else
                    {
                        TraceLog.Append(Severity.Info, "Detected proxy can be bypassed to contact web service");
                    }
                    if (ClientSettings.ProxyDefaultAuthentication)
                    {
                        NetworkCredential credentials = CredentialCache.DefaultNetworkCredentials;
                        proxy.Credentials = credentials;
                        TraceLog.Append(Severity.Info, "Using proxy default authentication Domain={0} User={1}", credentials.Domain, credentials.UserName);
                    }
                    else
                    {
                        proxy.Credentials = new NetworkCredential(ClientSettings.ProxyAuthenticationUser, ClientSettings.ProxyAuthenticationPassword, ClientSettings.ProxyAuthenticationDomain);
                        TraceLog.Append(Severity.Info, "Using proxy credentials from client settings");
                    }
                }
                else
                {
                    TraceLog.Append(Severity.Info,
                        "Proxy detection system didn't find any proxy configuration - trying to connect without proxy");
                }
            }
            // activeProxy is shared static state. The No branch returns before reaching this line,
            // so on that path activeProxy keeps whatever value it held before the call.
            activeProxy = proxy;
            return proxy;
        }

        public static ServerStatus GetServerStatus()
        {
            try
            {
                // Passes the server's status straight through. The bare throw below rethrows any
                // exception from the proxy with its original stack trace.
                return _authProxy.GetServerStatus();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static ClientValidationInfo GetClientValidationInfo(out MessagingError err)
        {
            // When the server does not expose the function, err is set to MessagingFatalError with
            // a message and null is returned, without any remote call.
            if (!AuthFunctionExists("GetClientValidationInfo"))
            {
                err = new MessagingError(ResponseStatus.MessagingFatalError, null,
                                         "Cannot find server function GetClientValidationInfo()", 0);
                return null;
            }
            DataResponse<ClientValidationInfo> response = _authProxy.GetClientValidationInfo();
            // err is filled from the response even on success, so callers must check err.Status
            // rather than only test the result for null.
            err = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
            if (response.Status == ResponseStatus.Ok)
            {
                return response.Content;
            }

            return null;
        }

        /// <summary>
        /// Used prior to login, for old-style WCF issued license tokens.
        /// </summary>
        public static LicenseMode GetLicenseMode()
        {
            // Asks the server only when it exposes the function; otherwise the per-user mode is
            // assumed.
            if (AuthFunctionExists("GetLicenseMode"))
            {
                return _authProxy.GetLicenseMode();
            }
            else
            {
                //Pre-V4.3 WCF License Tokens are per-user.
                return LicenseMode.PerUser;
            }
        }

		/// <summary>
		/// Each of these three lookups returns false while its discovery object is null, so every
		/// optional server function counts as unavailable until discovery has been set up.
		/// </summary>
		private static bool FunctionExists(string fn)
        {
            if (disc == null)
            {
                return false;
            }
            return disc.FunctionOrTypeExists(fn);
        }

        private static bool AuthFunctionExists(string fn)
        {
            if (authdisc == null)
            {
                return false;
            }
            return authdisc.FunctionOrTypeExists(fn);
        }

        private static bool ConfFunctionExists(string fn)
        {
            if (confdisc == null)
            {
                return false;
            }

            return confdisc.FunctionOrTypeExists(fn);
        }

        public static void EnableLogging(bool enable)
        {
            // _logCalls gates only the BEGIN and END trace lines in CheckDictionary and LoadBOs.
            // The GetBOs timing line and the error traces are written whatever this flag is.
            _logCalls = enable;
        }

        public static string GetUserAgent()
        {
            // Built on the first call from the entry and executing assemblies, then cached in
            // _userAgent and returned unchanged on every later call.
            if (_userAgent == null)
            {
                Assembly entry = Assembly.GetEntryAssembly();
                Assembly local = Assembly.GetExecutingAssembly();
                _userAgent = Com.Sydevan.Utilities.UserAgent.BuildUserAgentString(entry, "en", 'U', local);
            }
            return _userAgent;
        }

        /// <exception cref="Com.Sydevan.GET.Exceptions.MessagingException">Any Exception using enum</exception>
        public static bool CheckDictionary()
        {
            if (_logCalls)
                TraceLog.Append(Severity.Spam, "BEGIN Messaging::CheckDictionary()");


            // The local dictionary's hash is compared with the server's. When the two are equal,
            // nothing is downloaded and the method returns true.
            string instanceHash = BODictionary.InstanceHash;

            DataResponse<StringContent> response = null;

            // A hash request that does not come back Ok is turned into a BOTranslation
            // MessagingException, so the caller gets an exception here rather than a false return.
            response = _confProxy.GetBusinessDictionaryHash_v2(UserConnected ? UserID.Chunk : "?");
            if (response.Status != ResponseStatus.Ok)
            {
                throw new MessagingException(MessagingExceptionStatusEnum.BOTranslation, response.Exception);
            }
            string remoteHash = response.Content.Value;

            if (instanceHash != remoteHash)
            {
                // The full dictionary is fetched only when the hashes differ. A non-Ok status
                // throws, passing on the server exception when one is present and otherwise the
                // error message.
                BODictionary dict = _confProxy.GetBusinessDictionary_v2(UserConnected ? UserID.Chunk : "?");
                if (dict.Status != ResponseStatus.Ok)
                {
                    if (dict.Status == ResponseStatus.Exception && dict.Exception != null)
                    {
                        throw new MessagingException(MessagingExceptionStatusEnum.BOTranslation, dict.Exception);
                    }
                    throw new MessagingException(MessagingExceptionStatusEnum.BOTranslation, dict.ErrorMessage);
                }

                // The downloaded dictionary replaces the shared instance before the status check
                // that follows and before the file copy is saved.
                BODictionary.Instance = dict;
                if (BODictionary.Instance.Status != ResponseStatus.Ok)
                {
                    // Maps dictionary statuses to exception kinds: ImpersonationFailed becomes
                    // ProxyAccess, InvalidSession becomes InvalidLicense, the data, assembly,
                    // class and internal errors become BOTranslation, Exception becomes
                    // ServerInternalError, and any other status becomes a plain
                    // unknown-return-code exception.
                    switch (BODictionary.Instance.Status)
                    {
                        case ResponseStatus.ImpersonationFailed:
                            throw new MessagingException(MessagingExceptionStatusEnum.ProxyAccess);
                        case ResponseStatus.InvalidSession:
                            throw new MessagingException(MessagingExceptionStatusEnum.InvalidLicense, BODictionary.Instance.ErrorMessage);
                        case ResponseStatus.DataException:
                        case ResponseStatus.CouldNotFindAssembly:
                        case ResponseStatus.CouldNotInstantiateClass:
                        case ResponseStatus.InternalMessagingError:
                            throw new MessagingException(MessagingExceptionStatusEnum.BOTranslation, BODictionary.Instance.ErrorMessage);
                        case ResponseStatus.Exception:
                            throw new MessagingException(MessagingExceptionStatusEnum.ServerInternalError, BODictionary.Instance.ErrorMessage);
                        default:
                            throw new MessagingException("Unknown return code");
                    }
                }
                //Copy dictionary data to site
                try
                {
                    // Only UnauthorizedAccessException is caught here; any other failure while
                    // saving propagates to the caller. On that caught path the new dictionary is
                    // already live in memory, but false reports that no file copy was written.
                    BODictionary.Save(ClientSettings.BusinessDictionaryFileName);
                }
                catch (UnauthorizedAccessException e)
                {
                    TraceLog.Append(Severity.Warning, "Cannot create meta-data cache copy - exception occurred: {0}",
                                    e.Message);
                    TraceLog.Append(Severity.Warning, e);
                    return false;
                }
            }

            if (_logCalls)
                TraceLog.Append(Severity.Spam, "END Messaging::CheckDictionary()");
            return true;
        }

        public static DescriptionPair[] GetPropertyDescriptionPairs(string langCode, out MessagingError err)
        {
            // Unlike the helpers above, this checks confdisc directly, so confdisc must be
            // non-null before the method is called.
            if (!confdisc.FunctionOrTypeExists("GetPropertyDescriptions"))
            {
                // A missing server function yields MessagingFatalError with no message and a null
                // array.
                err = new MessagingError(ResponseStatus.MessagingFatalError, null, null, 0);
                return null;
            }
            DataResponse<ArrayContainer<DescriptionPair>> response =
                _confProxy.GetPropertyDescriptions(UserConnected ? UserID.Chunk : "?", langCode);
            err = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
            if (response.Status == ResponseStatus.Ok)
            {
                return response.Content.Array;
            }
            return null;
        }

        public static DescriptionPair[] GetHtmlAlertPropertyDescriptionsPairs(string langCode, out MessagingError err)
        {
            // Works the same way as GetPropertyDescriptionPairs, but for HTML alert property
            // descriptions.
            if (!confdisc.FunctionOrTypeExists("GetHtmlAlertPropertyDescriptions"))
            {
                err = new MessagingError(ResponseStatus.MessagingFatalError, null, null, 0);
                return null;
            }
            DataResponse<ArrayContainer<DescriptionPair>> response =
                _confProxy.GetHtmlAlertPropertyDescriptions(UserConnected ? UserID.Chunk : "?", langCode);
            err = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
            if (response.Status == ResponseStatus.Ok)
            {
                return response.Content.Array;
            }
            return null;
        }

        [Obsolete("kept for backward compatibility only")]
        private static bool HasBOTranslationUpdate(string langCode, string localChecksum)
        {
            // Each of these obsolete helpers returns false or null when the configuration service
            // does not expose its function, and otherwise forwards the call to the proxy
            // unchanged.
            if (!ConfFunctionExists("HasBOTranslationUpdate"))
            {
                return false;
            }
            return _confProxy.HasBOTranslationUpdate(langCode, localChecksum);
        }

        [Obsolete("kept for backward compatibility only")]
        private static bool HasBOTTTranslationUpdate(string langCode, string localChecksum)
        {
            if (!ConfFunctionExists("HasBOTTTranslationUpdate"))
            {
                return false;
            }
            return _confProxy.HasBOTTTranslationUpdate(langCode, localChecksum);
        }

        /// <summary>
        /// Obsolete
        /// </summary>
        [Obsolete("kept for backward compatibility only")]
        private static string GetBOTranslationLocation(string langCode)
        {
            if (!ConfFunctionExists("GetBOTranslationLocation"))
            {
                return null;
            }
            return _confProxy.GetBOTranslationLocation(langCode);
        }

        /// <summary>
        /// Obsolete
        /// </summary>
        [Obsolete("kept for backward compatibility only")]
        private static string GetBOTTTranslationLocation(string langCode)
        {
            if (!ConfFunctionExists("GetBOTTTranslationLocation"))
            {
                return null;
            }
            return _confProxy.GetBOTTTranslationLocation(langCode);
        }

        public static bool TranslationFileUpdateAvailable(string fileName, string localDateStr, string localChecksum,
                                                          out string path)
        {
            // Both server functions must exist. path is set only when an update is reported; in
            // every other case it is null and the method returns false.
            if (ConfFunctionExists("HasTranslationFileUpdate") && ConfFunctionExists("GetTranslationFileUpdateLocation"))
            {
                bool update = _confProxy.HasTranslationFileUpdate(fileName, localDateStr, localChecksum);
                if (update)
                {
                    path = _confProxy.GetTranslationFileUpdateLocation(fileName);
                    return true;
                }
                path = null;
                return false;
            }
            path = null;
            return false;
        }

        /// <exception cref="System.Security.Authentication.AuthenticationException"></exception>
        public static void LoadBO(BO obj, ICollection<BOPropertyDef> properties, out MessagingError err)
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            // Wraps the single object in a temporary list and delegates to LoadBOs. The lock on
            // obj serialises this load against any other code that locks the same object, and the
            // list is cleared afterwards.
            BOList bols = new BOList();
            bols.Add(obj);
            lock (obj)
            {
                err = LoadBOs(bols, properties);
            }
            bols.Clear();
        }

        /// <exception cref="System.Security.Authentication.AuthenticationException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="Com.Sydevan.GET.Exceptions.MessagingException">Any Exception using enum</exception>
        public static MessagingError LoadBOs(Com.Sydevan.GET.BusinessLayer.BusinessObjects.BOList objs,
                                             ICollection<BOPropertyDef> properties)
        {
            EnsureInitialized();
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            if (_logCalls)
                TraceLog.Append(Severity.Spam, "BEGIN Messaging::LoadBOs()\t{0}", objs.ToString());
            // An empty list returns an InternalMessagingError rather than throwing.
            if (objs.Count == 0)
            {
                return new MessagingError(ResponseStatus.InternalMessagingError, null, null, 0);
            }


            // A null property collection is treated as empty. Entity lists still get their display
            // fields added below, so a load can happen even then.
            if (properties == null)
            {
                properties = new BOPropertyDef[0];
            }
            // The type name is taken from the first object. The loop further down throws
            // ArgumentException if any other object has a different type.
            string typeName = objs[0].Type.Name;
            bool isRelation = objs.Status == BOListTypeEnum.Relation;

            if (!isRelation)
            {
                // Example: requested {A} with display fields {A, B} gives {A, B}. The cast below
                // throws InvalidCastException if the first object's type is not an entity
                // definition.
                List<BOPropertyDef> tmpList = new List<BOPropertyDef>(properties);
                BOEntityDef bt = (BOEntityDef)(objs[0].Type);
                foreach (BOPropertyDef p in bt.DisplayFields)
                {
                    if (!tmpList.Contains(p))
                    {  //Add the property used by the search GUI even if not specified in the property list
                        tmpList.Add(p);
                    }
                }
                properties = tmpList;
            }
            else
            {
                BOPropertyDef weightVariable = (objs[0].Type as BORelationDef).WeightVariable;
                // For relations, the weight variable is appended when it is not already requested.
                // For example, {A} with weight W becomes {A, W}.
                if (weightVariable != null && !properties.Contains(weightVariable))
                {
                    List<BOPropertyDef> tmpList = new List<BOPropertyDef>(properties.Count + 1);
                    tmpList.AddRange(properties);
                    tmpList.Add(weightVariable);
                    properties = tmpList;
                }
            }

            // The server is skipped entirely only when nothing at all is required, such as a
            // relation with no weight variable and no requested properties.
            if (properties.Count == 0)
            {
                if (_logCalls)
                    TraceLog.Append(Severity.Spam, "END GetBOs (No property required)\t0");
                return new MessagingError(ResponseStatus.Ok, null, null, 0);
            }

            // entries are BO.ID and must be unique for server call
            Dictionary<int, BO> idToBO = new Dictionary<int, BO>(objs.Count);
            foreach (BO o in objs)
            {
                if (o.Type.Name != typeName)
                {
                    throw new ArgumentException("Mixed BO types", "objs");
                }
                if (o.Status == BOSyncStatus.Undefined)
                {
                    throw new ArgumentException("Undefined BO", "objs");
                }

                bool needsLoading = false;
                // Local objects are never sent to the server. They simply get null placeholders
                // for each missing property, so later checks see them as complete.
                if (o.Status == BOSyncStatus.Local)
                {
                    foreach (BOPropertyDef pt in properties)
                    {
                        if (!o.ContainsValue(pt.Name))
                        {
                            o.Properties.Add(pt.Name, null);
                        }
                    }
                    continue;
                }
                // Any other object is queued as soon as one requested property is missing. An
                // object that already holds every property is left out of the request.
                foreach (BOPropertyDef pt in properties)
                {
                    if (!o.ContainsValue(pt.Name))
                    {
                        needsLoading = true;
                        break;
                    }
                }
                if (needsLoading)
                {
                    // When several objects share an ID, only the first is mapped. The server is
                    // asked for the ID once, and only that first object receives the returned
                    // values.
                    if (!idToBO.ContainsKey(o.ID))
                    {
                        idToBO.Add(o.ID, o);
                    }
                }
            }

            // the properties are unique too
            List<String> propNames = new List<string>(properties.Count);

            // Every requested property must be defined on the type, or ArgumentException is
            // thrown. A property is sent only if at least one object still lacks it. For example,
            // with X holding {A}, Y holding {A, B} and a request for {A, B}, only B is sent.
            foreach (BOPropertyDef pt in properties)
            {
                if (!objs[0].Type.Properties.ContainsKey(pt.Name))
                {
                    throw new ArgumentException(string.Format("Property '{0}' is not a valid property for {1}", pt.Name,
                                                              typeName));
                }

                bool add = false;
                foreach (BO o in objs)
                {
                    if (!o.ContainsValue(pt.Name))
                    {
                        add = true;
                        break;
                    }
                }

                if (add)
                {
                    propNames.Add(pt.Name);
                }
            }

            int[] ids = new int[idToBO.Count];
            idToBO.Keys.CopyTo(ids, 0);

            BO[] retValues = null;
            // With no IDs to fetch, no remote call is made and the method still returns Ok.
            if (ids.Length > 0)
            {
                DateTime tick = DateTime.Now;
                // The connection is checked again immediately before the remote call.
                if (!UserConnected)
                {
                    throw new AuthenticationException();
                }

                DataResponse<ArrayContainer<BO>> response = _dataProxy.GetBOs(UserID.Chunk, typeName, ids, propNames.ToArray(), false);

                TimeSpan loadTime = (DateTime.Now - tick);
                TraceLog.Append(Severity.Spam, "DataProxy.GetBOs({1} items, {2} properties) call took {0:#0.000}s.", loadTime.TotalSeconds, ids.Length, propNames.Count);

                // A non-Ok response is returned as an error without throwing, and the caller's
                // objects are left untouched.
                if (response.Status != ResponseStatus.Ok)
                {
                    return new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
                }
                if (!response.HasContent)
                {
                    return new MessagingError(ResponseStatus.InternalMessagingError, null, null, 0);
                }
                retValues = response.Content.Array;

                Dictionary<int, BO> idToCreatedBO = new Dictionary<int, BO>();

                // ReferenceEquals ensures that only the exact object mapped for an ID is tracked,
                // so duplicate-ID objects are never removed from the list.
                foreach (BO o in objs)
                {
                    // Only objects with a real ID (not -1) that were sent to the server are tracked;
                    // any still left here after the loop below got no row back from the server and
                    // are then dropped from the list.
                    if (o.ID != -1 && idToBO.ContainsKey(o.ID) && ReferenceEquals(idToBO[o.ID], o) && !idToCreatedBO.ContainsKey(o.ID))
                    {
                        idToCreatedBO.Add(o.ID, o);
                    }
                }

                BO orig = null;
                foreach (BO ret in retValues)
                {
                    // Each returned row removes its ID from the tracking map, so objects the
                    // server answered for stay in the list.
                    idToCreatedBO.Remove(ret.ID);

                    if (idToBO.Keys.Contains(ret.ID))
                    {
                        orig = idToBO[ret.ID];
                    }
                    if (isRelation)
                    {
                        // Relation endpoint IDs are copied only where no endpoint entity object is
                        // attached, so endpoint entities that are already attached are kept.
                        BORelation relOrig = (BORelation)orig;
                        if (relOrig.SourceEntity == null)
                            relOrig.SourceID = ((BORelation)ret).SourceID;
                        if (relOrig.DestEntity == null)
                            relOrig.DestID = ((BORelation)ret).DestID;
                    }
                    //check userbased configuration extra props
                    orig.CaseStatus = ret.CaseStatus;
                    orig.CaseID = ret.CaseID;
                    orig.CaseBlackWhiteListedIndicator = ret.CaseBlackWhiteListedIndicator;
                    // Every sent name is written, even if orig already held it: the value is
                    // copied when the server returned it and the type defines it, and set to null
                    // otherwise. For example, with {B, C} sent and B=5 returned, the result is B=5
                    // and C=null.
                    foreach (String propName in propNames)
                    {
                        if (ret.ContainsValue(propName) && orig.Type.Properties.ContainsKey(propName))
                        {
                            orig[propName] = ret[propName];
                        }
                        else
                        {
                            orig[propName] = null;
                        }
                    }

                    // Removing answered IDs here leaves idToBO holding only the IDs the server
                    // never returned, which are logged below.
                    idToBO.Remove(ret.ID);
                }

                // Boids but missing retValues

                if (idToCreatedBO.Count > 0)
                {

                    // Objects that got no row back are removed from the caller's list, so the list
                    // can be shorter when the method returns.
                    foreach (BO retValuesUnfound in idToCreatedBO.Values)
                    {
                        objs.Remove(retValuesUnfound);
                    }

                }
            }
            else
            {
                TraceLog.Append(Severity.Spam, "No BO identified for loading process");
            }

            // Missing IDs are logged at error level, followed by a detail line such as "Person 12
            // 40". The type name comes from the list's type, or from the first missing object's
            // type when the list has none.
            if (idToBO.Count > 0)
            {
                TraceLog.Append(Severity.Error, "Some BO ids were not found in the database!");
                StringBuilder sb = new StringBuilder(
                        objs.Type == null ? idToBO.Values.First().Type.Name : objs.Type.Name
                           );
                foreach (int id in idToBO.Keys)
                {
                    sb.AppendFormat(" {0}", id);
                }
                TraceLog.Append(Severity.Spam, sb.ToString());
            }

            if (_logCalls)
                TraceLog.Append(Severity.Spam, "END Messaging::LoadBOs()\t{0}", retValues == null ? 0 : retValues.Length);
            // Ok is returned even when some IDs were missing or some objects were dropped, so
            // callers must compare list contents to detect this.
            return new MessagingError(ResponseStatus.Ok, null, null, 0);
        }


        /// <summary>
        /// This convenient method is equivalent to LoadBOs(bolist, (ICollection&lt;BOPropertyDef&gt;)listed)
        /// </summary>
        /// <exception cref="System.ArgumentException"></exception>
        public static MessagingError LoadBOs(BOList bolist, BOPropertyDef property)
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            // A null property leaves the list null, and LoadBOs then treats it as an empty
            // request.
            List<BOPropertyDef> properties = null;
            if (property != null)
            {
                properties = new List<BOPropertyDef>(1);
                properties.Add(property);
            }
            return LoadBOs(bolist, properties);
        }

        public static BORelationList GetNeighbours(BORelationDef relType, BOEntity e, BORole role,
                                                    ICollection<BOPropertyDef> relProperties,
                                                   ICollection<BOPropertyDef> neighboursProperties,
                                                   bool noLimit, out MessagingError error)
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            // The single entity is wrapped in a one-element list and passed to the overload with
            // the extra filter argument, with a null filter.
            BOEntityList el = new BOEntityList(1);
            el.Add(e);
            return GetNeighbours(relType, el, role, relProperties,
                                            neighboursProperties, noLimit, null, out error);
        }

        /// <summary>
        /// The list overload without a filter: all the neighbours of the given entities.
        /// </summary>
        public static BORelationList GetNeighbours(BORelationDef relType, BOEntityList entities, BORole role,
                                                    ICollection<BOPropertyDef> relProperties,
                                                   ICollection<BOPropertyDef> neighboursProperties,
                                                   bool noLimit, out MessagingError error)
        {
            // Forwards with a null filter. Unlike the single-entity overload, this one does not
            // check the connection before delegating.
            return GetNeighbours(relType, entities, role, relProperties,
                                            neighboursProperties, noLimit, null, out error);
        }
        #endregion
    }
}
