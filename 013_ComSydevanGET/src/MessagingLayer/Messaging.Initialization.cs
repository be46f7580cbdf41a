using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Other;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.Utilities;
using Com.Sydevan.Utilities.DataStructures;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Authentication;

namespace Com.Sydevan.GET.MessagingLayer
{
    /// <summary>
    /// Provides methods for gateway based client-server communication.
    /// </summary>
    /// <remarks>
    /// <para>First try to
    /// <see cref="Initialize(string, string, TriStateEnum, RemoteCertificateValidationCallback)"/> the
    /// messsaging layer and then
    /// check if communication is <see cref="IsInitialized"/> server discovery was successful.
    /// Do not try to connect <see cref="Connect(string, string)"/> until a connection was established before.
    /// </para>
    /// </remarks>
    public partial class Messaging
    {
        // events about connection status updates
        public static event EventHandler<MessagingEventArgs> UserIsConnected;
        public static event EventHandler<MessagingEventArgs> UserIsDisconnected;
        public static event EventHandler<MessagingEventArgs> UserConnectionFailed;
        [Obsolete("Event is never triggered")] public static event EventHandler<MessagingEventArgs> UserConnectionCancelled;
        [Obsolete("Event is never triggered")] public static event EventHandler<MessagingErrorEventArgs> ErrorHappened;
        public static event EventHandler<MessagingErrorEventArgs> MessagingErrorHappened;

        static void EventResponseBase_ResponseDeserialized(object sender, ResponseEventArgs e)
        {
            // Only responses implementing IDataResponse carry seat information; all other
            // responses leave the access level untouched.
            if (e.Response is IDataResponse)
            {
                IDataResponse tse = e.Response as IDataResponse;
                // A reclaimed seat restores ReadWrite only when access is currently None, so a
                // reclaim flag arriving while access is already held changes nothing.
                if (tse.SeatReclaimed && descriptor.AccessLevel == DataAccessLevel.None)
                {
                    TraceLog.Append(Severity.Debug, "A seat was successfully reclaimed by request!");
                    descriptor.ForceAccessLevel(DataAccessLevel.ReadWrite);
                }
                else
                {
                    // Access is dropped to None only from ReadWrite; an AccessLost status seen
                    // while already at None or any other level is ignored, so the two branches
                    // move between None and ReadWrite and never touch other levels.
                    if (tse.Status == ResponseStatus.AccessLost && descriptor.AccessLevel == DataAccessLevel.ReadWrite)
                    {
                        TraceLog.Append(Severity.Debug, "A seat has been lost during idle time or disconnection");

                        descriptor.ForceAccessLevel(DataAccessLevel.None);                        
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves the Evolution Cases Statistics for a single time during a period
        /// </summary>
        /// <param name="intervalType">Interval type char (D - Day; W - Weekly,  M - Month,  Q - Quarter, Y - Year)</param>
        /// <param name="cmFilter">The given filter to query the data.</param>
        public static DataTable GetEvolutionCasesStatsTablePerSinglePeriod(string intervalType, string tempTableName, CaseMgmtFilter cmFilter, out MessagingError err)
        {
            if (String.IsNullOrEmpty(intervalType))
            {
                throw new ArgumentException("Input interval type parameter  must be informed.");
            }

            if (cmFilter == null)
            {
                throw new ArgumentException("Input filter data must be informed.");
            }

            if (cmFilter.OpIdList == null || cmFilter.OpIdList.Any() == false)
            {
                throw new ArgumentException("Input filter operational programs data must be informed.");
            }

            if (cmFilter.BoTypeNameList == null || cmFilter.BoTypeNameList.Any() == false)
            {
                throw new ArgumentException("Input filter business object type list must be informed.");
            }

            // These null checks only have effect if DateFrom and DateTo are nullable; the filter
            // must also hold at least one operational program and one business object type.
            if (cmFilter.DateFrom == null)
            {
                throw new ArgumentException("Input filter date from must be informed.");
            }

            if (cmFilter.DateTo == null)
            {
                throw new ArgumentException("Input filter date to must be informed.");
            }

            // The connection check runs only after all argument checks, so bad input is reported
            // as ArgumentException even when no user is connected.
            if (UserConnected == false)
            {
                throw new AuthenticationException();
            }

            err = null;
            
            DataTable resultEntities = null;

            try
            {
                // Only SqlException and MessagingException are handled; SqlException is rethrown
                // to the caller here, while a MessagingException is returned through err with a
                // null table.
                resultEntities = _authProxy.GetEvolutionCasesStatsTablePerSinglePeriod(ClientChunk, intervalType, tempTableName, cmFilter);                
            }
            catch (System.Data.SqlClient.SqlException e)
            {                
                throw e;
            }
            catch(MessagingException me)
            {
                err = new MessagingError(ResponseStatus.Unknown, me);
            }

            return resultEntities;
        }


        /// <summary>
        /// Retrieves the total and Average State Time Statistics for a single state during a period
        /// </summary>
        /// <param name="intervalType">Interval type char (D - Day; W - Weekly,  M - Month,  Q - Quarter, Y - Year)</param>
        /// <param name="cmFilter">The given filter to query the data.</param>
        public static DataTable GetTotalAndAvgStateTimeStats(string intervalType, CaseMgmtFilter cmFilter, out MessagingError err)
        {
            if (String.IsNullOrEmpty(intervalType))
            {
                throw new ArgumentException("Input interval type parameter  must be informed.");
            }

            if (cmFilter == null)
            {
                throw new ArgumentException("Input filter data must be informed.");
            }

            if (cmFilter.OpIdList == null || cmFilter.OpIdList.Any() == false)
            {
                throw new ArgumentException("Input filter operational programs data must be informed.");
            }

            if (cmFilter.BoTypeNameList == null || cmFilter.BoTypeNameList.Any() == false)
            {
                throw new ArgumentException("Input filter business object type list must be informed.");
            }

            if (cmFilter.DateFrom == null)
            {
                throw new ArgumentException("Input filter date from must be informed.");
            }

            if (cmFilter.DateTo == null)
            {
                throw new ArgumentException("Input filter date to must be informed.");
            }

            if (UserConnected == false)
            {
                throw new AuthenticationException();
            }

            // err is set only after validation passes, so when an argument or authentication
            // exception is thrown err is never assigned.
            err = null;
            DataTable resultEntities = null;

            try
            {
                resultEntities = _authProxy.GetTotalAndAvgStateTimeStats(ClientChunk, intervalType, cmFilter);
            }            
            catch (System.Data.SqlClient.SqlException)
            {
                // Unlike the single-period statistics call, a SqlException here is not rethrown
                // but reported through err as a translated timeout message, and the table is null.
                err = new MessagingError(ResponseStatus.Unknown, null, TranslationDictionary.TranslateKey("m_SqlTimeOut_Message"));
            }
            catch (MessagingException me)
            {
                err = new MessagingError(ResponseStatus.Unknown, me);
            }

            return resultEntities;
        }
    

        /// <summary>
        /// Retrieves the Welcome Window List of Cases. <para/>
        /// Retrieves the data needed to fill the Welcome Window List of Cases (Dashboard Module). <para/>
        /// It is possible to implement paging while obtaining this data.
        /// </summary>
        /// <param name="cmFilter">The given filter to query the data.</param>
        /// <param name="totalRows">Total number of rows returned in the query.</param>
        /// <param name="totalPages">Number of pages returned in the query.</param>
        /// <param name="pageNumber">Page number the use wants to display.</param>
        /// <param name="rowsPerPage">Rows per page the user wants to display pah page.</param>
        /// <returns>A DataTable with the List of Cases, or NULL if an error ocurred.</returns>
        public static DataTable GetWelcomeWindowCasesList(CaseMgmtFilter cmFilter, out int? totalRows, out int? totalPages, int? pageNumber = 1, int? rowsPerPage = -1)
        {
            // The defaults ask for page 1 with rowsPerPage -1; how the service interprets -1 is
            // decided by the auth proxy.
            if (UserConnected == false)
            {
                throw new AuthenticationException();
            }

            // totalRows and totalPages start at zero and are only replaced on an Ok response, so
            // callers see 0/0 whenever null is returned.
            DataResponsePaged<DataTable> result = null;
            totalPages = 0;
            totalRows = 0;

            try
            {
                result = _authProxy.GetWelcomeWindowCasesList(ClientChunk, pageNumber, rowsPerPage, cmFilter);
            }
            catch (MessagingException me)
            {
                new MessagingError(ResponseStatus.Unknown, me);
            }

            // A null result covers both a caught MessagingException and a proxy that returned
            // nothing; neither case reports an error to the caller.
            if (result == null)
            {
                return null;
            }

            new MessagingError(result.Status, result.Exception, result.Message, result.ExtraValue);

            // Any status other than Ok yields null with zero totals; the status details are not
            // passed back to the caller.
            if (result.Status != ResponseStatus.Ok)
            {
                return null;
            }
            else
            {
                TraceLog.Append(Severity.Debug, "GetWelcomeWindowCasesList() took {0:##0.000}s.", result.Duration.TotalSeconds);
                totalPages = result.TotalPages;
                totalRows = result.TotalRows;
                return result.Content;
            }
        }

        /// <summary>
        /// Method that retrieves the mapping between OP and CM Role
        /// </summary>
        /// <param name="opIdTag">The tag of the Operational Program</param>
        public static GroupMap GetCmRoleFromGroupMapOpId(String opIdTag, out int? cmRole)
        {
            int roleId = -1;

            cmRole = null;
            GroupMap map = null;

            // Content is read without a null check on the response, and no exception is handled
            // here, so proxy failures reach the caller.
            map = _authProxy.GetUserGroupMap(ClientChunk).Content;
            if (map != null)
            {
                if (!String.IsNullOrEmpty(opIdTag))
                {
                    // RoleIdForTag results of -1 or lower leave cmRole null; an empty or null tag
                    // also leaves cmRole null while the map is still returned.
                    roleId = map.RoleIdForTag(opIdTag);

                    if (roleId > -1)
                    {
                        cmRole = roleId;
                    }
                }
            }

            return map;
        }

        /// <summary>
        /// Retrieves the Cm User Information for a particular user
        /// </summary>
        public static CmUserInfo GetCmUserInfo(int? userId = null, List<string> opIdList = null)
        {
            CmUserInfo response = null;

            TraceLog.Append(Severity.Debug, "GetCmUserInfo() start");
            try
            {
                // Any exception from the proxy is swallowed and the method returns null, so null
                // means either no data or a failed call.
                response = _authProxy.GetCmUserInfo(ClientChunk, opIdList, userId);
            }
            catch (System.Exception e)
            {
                new MessagingError(ResponseStatus.Unknown, e);
            }

            return response;
        }

        #region Getters
        /// <summary>
        /// Yields null before a client id is assigned; calls made then pass a null chunk to the
        /// service.
        /// </summary>
        private static string ClientChunk
        {
            get
            {
                if (clientid != null)
                {
                    return clientid.Chunk;
                }
                else
                {
                    return null;
                }
            }
        }

        public static SettingsData SettingsData
        {
            get { return settings; }
            set { settings = value; }
        }

        public static GroupMap GroupMap
        {
            get { return groupmap; }
        }
        #endregion

        #region Version checking

        /// <summary>
        /// Retrieves the Web service version that is stored in the local instance
        /// </summary>
        /// <param name="service">The service to retrieve the version for</param>
        /// <returns>The current Version of the specified service, or NULL if the Version is not known</returns>
        public static Version GetVersion(WebServiceEnum service)
        {
            // Throws MessagingNotInitializedException before any proxy is read, so the switch
            // never dereferences a missing data proxy.
            EnsureInitialized();

            switch (service)
            {
                case WebServiceEnum.Config:
                    return _confProxy.Version;
                case WebServiceEnum.Data:
                    return _dataProxy.Version;
                // The admin service has no requester here, so its version is always unknown and
                // its URL is always empty.
                case WebServiceEnum.Admin:
                    return null;
                case WebServiceEnum.Auth:
                    return _authProxy.Version;
                default:
                    throw new ArgumentException("No such web service: " + service);
            }
        }
        #endregion


        /// <summary>
        /// Returns the URL of the Web Service indicated by the <c>service</c> parameter
        /// </summary>
        /// <param name="service">The service to retrieve the URL for</param>
        /// <returns>The URL the requester uses to establish a connection, or <see cref="string.Empty"/> if it cannot be determined</returns>
        /// <exception cref="System.ArgumentException">Thrown if an illegal WebServiceEnum value was passed. Should never happen.</exception>
        public static string GetServiceURL(WebServiceEnum service)
        {
            switch (service)
            {
                case WebServiceEnum.Config:
                    return ClientSettings.ConfigurationWebServiceURL;
                case WebServiceEnum.Data:
                    return ClientSettings.DataWebServiceURL;
                case WebServiceEnum.Auth:
                    return ClientSettings.AuthenticationWebServiceURL;
                case WebServiceEnum.Admin:
                    return string.Empty;
                default:
                    throw new ArgumentException("No such web service: " + service);
            }
        }

        #region helpers

        /// <summary>
        /// Retrieves the Instance Name from the Authentication DB
        /// </summary>
        /// <returns>A string of the database instance name</returns>
        public static String GetInstanceName()
        {
            // Guarded by the auth discovery object, so an auth service without GetInstanceName
            // yields null instead of a failed call; authdisc must exist, which holds only after
            // initialization has passed the discovery step.
            if (authdisc.FunctionOrTypeExists("GetInstanceName"))
            {
                return _authProxy.GetInstanceName();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Indicates whether the messaging layer is initialized.  Checks if the data service requester <see cref="_dataProxy"/> is set
        /// </summary>
        /// <returns>True if messaging object is initialized, false otherwise</returns>
        public static Boolean IsInitialized
        {
            get
            {
                // Only the data proxy is tested, so this reads true from the moment the data proxy
                // is assigned, before discovery and version checks finish, and reads false again
                // only after a failed discovery or version check clears it.
                return _dataProxy != null;
            }
        }

        static void EnsureInitialized()
        {
            if (_logCalls)
            {
                TraceLog.Append(Severity.Debug, "Explicitly called EnsureInitialized()");
            }
            if (!IsInitialized)
            {
                throw new MessagingNotInitializedException();
            }
        }

        #endregion
    
        #region initialization
        /// <summary>
        /// Initializes the messaging object by preparing the web service requester instances.
        /// </summary>
        /// <remarks>
        /// <para>This method sets the user agent and then calls
        /// <see cref="Initialize(string, TriStateEnum, RemoteCertificateValidationCallback, bool)"/></para>
        /// </remarks>
        /// <param name="path">Path to the deserialisable xml file that contains all the necessary settings</param>
        /// <param name="enableEcas">If true, requires support for ECAS from the authentication web service</param>
        /// <param name="userAgent">Information related to user</param>
        /// <param name="uicertvalidation">Callback used to validate the server certificate</param>
        /// <exception cref="MessagingException">Thrown if setup is unsucessful. 
        /// Look for an inner exception to find out why.</exception>
        public static void Initialize(string path, string userAgent, TriStateEnum enableEcas, RemoteCertificateValidationCallback uicertvalidation)
        {           
            // The assembly version is appended straight after the caller's user agent with no
            // separator, so the caller must supply any needed delimiter.
            _userAgent = userAgent;

            #region set message layer vesrion
            //We don't show any realease information in User agent-it is only shown in version information.
            Assembly asmb = Assembly.GetAssembly(typeof(Messaging));
            string vers = "unknown";
            // When the assembly cannot be found the version part reads "unknown".
            if (asmb != null)
                vers = asmb.GetName().Version.ToString();
            _userAgent += String.Format("MessagigVersion={0}", vers); 
            #endregion

            
            try
            {
                Initialize(path, enableEcas, uicertvalidation, true);
            }
            catch (MessagingException me)
            {
                if (_logCalls)
                {
                    TraceLog.Append(Severity.Error, me);
                }
                throw;
            }
        }

        /// <summary>
        /// Every call adds another subscription to EventResponseBase.ResponseDeserialized,
        /// including calls that return early because the layer is already initialized, so repeated
        /// calls run the seat handler once per subscription for each response.
        /// </summary>
        public static void Initialize(string path, TriStateEnum enableEcas, RemoteCertificateValidationCallback uicheckdelegate, bool verbose = true)
        {
            // subscribe for dynamic role changes
            EventResponseBase.ResponseDeserialized += new EventHandler<ResponseEventArgs>(EventResponseBase_ResponseDeserialized);

            _enableEcas = enableEcas;
            if (uicheckdelegate != null)
            {
                if (verbose)
                {
                    TraceLog.Append(Severity.Debug, ("Enabling SSL Validation callback function"));
                }
                // The callback is assigned to ServicePointManager, so it affects every HTTPS
                // connection in the process, not just these services; passing null leaves any
                // existing callback in place.
                ServicePointManager.ServerCertificateValidationCallback = uicheckdelegate;
            }

            try
            {
                // Settings are loaded before the IsInitialized check, so a bad path throws even
                // when the layer was already initialized.
                MessagingSettings.Initialize(path);
            }
            catch (SettingsException se)
            {
                if (_logCalls)
                {
                    TraceLog.Append(Severity.Critical, "Failed to load messaging settings: {0}", path);
                }
                throw new MessagingException(
                    String.Format("Failed to load messaging settings: {0}", path), se);
            }

            //we need not to reinitialize the messaging layer.
            if (IsInitialized)
                return;

           // Proxies are built only on the first successful call; later calls still reload
           // settings and re-register the certificate callback, but return before this point
           // because IsInitialized is already true.
           switch (ClientSettings.ConnectionProtocol)
            {
                case ClientSettings.ProtocolTypeEnum.HTTPS:
                    ServicePointManager.SecurityProtocol = ClientSettings.SecurityProtocolType;
                    // HTTPS first sets the process-wide security protocol on ServicePointManager,
                    // then falls through to the same requester setup used for plain HTTP.
                    goto case ClientSettings.ProtocolTypeEnum.HTTP;

                case ClientSettings.ProtocolTypeEnum.HTTP:
                    //initialize webproxy if needed.
                    IWebProxy webproxy = GetWebProxy();
                    try
                    {
                        _confProxy = new ConfServiceProxy(ClientSettings.ConfigurationWebServiceURL,
                            webproxy, ClientSettings.ConnectionTimeout);
                    }
                    catch (MessagingException me)
                    {
                        TraceLog.Append(Severity.Critical, me);
                        throw new MessagingException("Failed to initialize configuration service requester",
                            me);
                    }
                    _confProxy.UserAgent = GetUserAgent();

                    try
                    {
                        _authProxy = new AuthServiceProxy(ClientSettings.AuthenticationWebServiceURL,
                             webproxy, ClientSettings.ConnectionTimeout);
                    }
                    catch (MessagingException me)
                    {
                        TraceLog.Append(Severity.Critical, me);
                        throw new MessagingException("Failed to initialize authentication service requester",
                            me);
                    }
                    if (_authProxy != null) _authProxy.UserAgent = GetUserAgent();
                    try
                    {
                        // The data service gets three times the configured timeout; for example a
                        // 30 second setting gives the data requester 90 seconds.
                        _dataProxy = new DataServiceProxy(ClientSettings.DataWebServiceURL,
                            webproxy, 3 * ClientSettings.ConnectionTimeout);
                    }
                    catch (MessagingException me)
                    {
                        TraceLog.Append(Severity.Critical, me);
                        throw new MessagingException("Failed to initialize data service requester", me);
                    }
                    if (_dataProxy != null) _dataProxy.UserAgent = GetUserAgent();

                    // IsInitialized reads only _dataProxy, so the configuration proxy is checked
                    // here as well before discovery and version checks dereference it.
                    if (_confProxy == null || _dataProxy == null)
                        throw new MessagingNotInitializedException();

                    //Before we can use the methods in the disciovered classes, we must setup the discovered types
                    //according to the discovered services!!! This is done using reflection
                    //Since we gracefully degrade when a function is not present in the service,
                    //the discovery object must be a member of the action implementations classes (DataService, AuthenticationService etc.)
                    try
                    {
                        // Discovery objects are built after all three proxies exist; any discovery
                        // failure is wrapped as DiscoveryError and clears the proxies, so
                        // IsInitialized reads false and the next call retries.
                        disc = new WSDL.Discovery(ClientSettings.DataWebServiceURL, webproxy, GetUserAgent());
                    }
                    catch (Exception e)
                    {
                        _authProxy = null; _confProxy = null; _dataProxy = null;
                        throw new MessagingException(MessagingExceptionStatusEnum.DiscoveryError, e);
                    }
                    try
                    {
                        authdisc = new WSDL.Discovery(ClientSettings.AuthenticationWebServiceURL, webproxy, GetUserAgent());
                    }
                    catch (Exception e)
                    {
                        _authProxy = null; _confProxy = null; _dataProxy = null;
                        throw new MessagingException(MessagingExceptionStatusEnum.DiscoveryError, e);
                    }
                    try
                    {
                        confdisc = new WSDL.Discovery(ClientSettings.ConfigurationWebServiceURL, webproxy, GetUserAgent());
                    }
                    catch (Exception e)
                    {
                        _authProxy = null; _confProxy = null; _dataProxy = null;
                        throw new MessagingException(MessagingExceptionStatusEnum.DiscoveryError, e);
                    }

                    //check to see that service versions match
                    //Check by leveraging the InstanceSpecificProxy Implementation version property.
                    //The assumption is that the IP base class as well as proxy base class are constantly in sync
                    //so the implementation version of the instance proxy is the same as the one advertised by the wsdl documment
                    Version dataversion = new Version(_dataProxy.GetVersion());
                    // Each version check runs only after all three discovery objects exist, and a
                    // failing check clears all three proxies so IsInitialized reads false and the
                    // next Initialize call rebuilds everything instead of returning early.
                    if (dataversion < _MIN_DATA_SERVICE_VERSION)
                    {
                        _authProxy = null;
                        _confProxy = null;
                        _dataProxy = null;
                        MessagingException vme = new MessagingException(MessagingExceptionStatusEnum.ServiceVersionMismatch);
                        vme.Data.Add("WebService", "m_DataService");
                        vme.Data.Add("CurrentVersion", dataversion);
                        vme.Data.Add("RequiredVersion", _MIN_DATA_SERVICE_VERSION);
                        throw vme;
                    }
                    Version confversion = new Version(_confProxy.GetVersion());
                    if (confversion < _MIN_CONF_SERVICE_VERSION)
                    {
                        _authProxy = null;
                        _confProxy = null;
                        _dataProxy = null;
                        MessagingException vme = new MessagingException(MessagingExceptionStatusEnum.ServiceVersionMismatch);
                        vme.Data.Add("WebService", "m_ConfigurationService");
                        vme.Data.Add("CurrentVersion", confversion);
                        vme.Data.Add("RequiredVersion", _MIN_CONF_SERVICE_VERSION);
                        throw vme;
                    }
                    // The auth service gets its own minimum: unless ECAS is explicitly Disabled,
                    // the stricter ECAS minimum applies, so an unset TriStateEnum value also
                    // requires the ECAS-capable version.
                    Version authversion = new Version(_authProxy.GetVersion());
                    // Any TriStateEnum value other than Disabled selects the ECAS minimum.
                    Version minauthversion = _enableEcas != TriStateEnum.Disabled ? _MIN_AUTH_SERVICE_VERSION_ECAS : _MIN_AUTH_SERVICE_VERSION;
                    if (authversion < minauthversion)
                    {
                        _authProxy = null;
                        _confProxy = null;
                        _dataProxy = null;
                        MessagingException vme = new MessagingException(MessagingExceptionStatusEnum.ServiceVersionMismatch);
                        vme.Data.Add("WebService", "m_AuthenticationService");
                        vme.Data.Add("CurrentVersion", authversion);
                        vme.Data.Add("RequiredVersion", minauthversion);
                        throw vme;
                    }

                    // RootServiceUrl is derived from the auth service URL and is set only after
                    // every version check passes.
                    _globalurl = Util.GetRootSiteAddress(new Uri(_authProxy.Url));
                    break;
                // TCP and unknown protocol values throw before any proxy is created, so the layer
                // stays uninitialized.
                case ClientSettings.ProtocolTypeEnum.TCP:
                    throw new NotImplementedException("TCP protocol is not supported in this version");
                default:
                    throw new MessagingConnectionException("Uknown protocol type", null);
            }
        }

        #endregion       

        #region Properties
        public static string RootServiceUrl
        {
            get { return _globalurl; }
        }
        #endregion
    }
}
