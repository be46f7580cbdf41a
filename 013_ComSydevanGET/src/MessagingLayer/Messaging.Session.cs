/*
 * Client-side static wrappers that send business-object queries, distinct-value lookups,
 * group-graph requests and session calls through a data proxy and an authentication proxy.
 * Authenticate creates the shared static state (clientid, token, descriptor, groupmap). The other
 * calls identify the session by sending ClientChunk, and Disconnect, or GetSessionStatus(true)
 * when the server no longer holds the session, wipe that state through ClearLocalSessionState.
 * Most query methods report server outcomes through an out MessagingError and return null when the
 * status is not accepted. Lazily loaded UserInfo and CaseManagementRoleRights are cached in static
 * fields until that same reset clears them.
 */
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.Admin;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.BusinessLayer.Other;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.Utilities;
using Model.Enumerations;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Com.Sydevan.GET.MessagingLayer
{
    public partial class Messaging
    {
        /// <summary>
        /// Several names share one underlying value: Unknown is 0, Present is 1, and Absent and its
        /// four aliases are all 2. ANONYMOUS follows the last alias and so gets 3. Because the
        /// aliases equal Absent, comparing against any of them matches an Absent result, and
        /// ToString on the value 2 may print any one of those names.
        /// </summary>
        public enum SessionStatus
        {
            Unknown,
            Present,
            Absent,
            // The names the windows test for a session that the server no longer holds
            CanceledByServer = Absent,
            NotAuthorized = Absent,
            DISCONNECTED = Absent,
            InvalidSession = Absent,
            // A session without a signed-in user; GetSessionStatus does not report it
            ANONYMOUS
        }

        /// <summary>
        /// Returns null unless the server status is Ok or Warning, with error always set from the
        /// response. On an accepted status with no content it returns an empty list, so callers can
        /// tell a failure (null) from no matches (empty). properties must not be null, because its
        /// Count is read even when logging is off.
        /// </summary>
        public static BOList GetBOsMatchingEx(BOFilter f, ICollection<BOPropertyDef> properties, bool dispfields, out MessagingError error)
        {
            if (!UserConnected)
                throw new System.Security.Authentication.AuthenticationException();
            
            if (_logCalls)
                AdminLayer.TraceLog.Append(AdminLayer.Severity.Trace, "BEGIN Messaging::GetBOsMatchingEx()\t{0}\t{1}", f.ToString(), properties.Count);

            EnsureInitialized();

            BOList l = null;
            // Requested property names come first, then the entity's display fields that are not
            // already listed. For example, properties {Name, Code} with display fields {Code,
            // Label} send [Name, Code, Label].
            List<string> names = new List<string>(properties.Count);
            foreach (BOPropertyDef prop in properties)
                names.Add(prop.Name);

            // Display fields are added only when the caller asks for them and the filter's type is
            // an entity definition; other BOType values send just the requested names.
            if (dispfields && f.BOType is BOEntityDef)
            {
                foreach (BOPropertyDef prop in (f.BOType as BOEntityDef).DisplayFields)
                    if (!names.Contains(prop.Name))
                        names.Add(prop.Name);
            }

            if (!UserConnected)
                throw new System.Security.Authentication.AuthenticationException();

            DataResponse<ArrayContainer<BO>> r = _dataProxy.GetBOsMatchingEx(ClientChunk, names.ToArray(), f, false);
            error = new MessagingError(r.Status, r.Exception, r.Message, r.ExtraValue);

            if (r.Status == ResponseStatus.Ok || r.Status == ResponseStatus.Warning)
            {
                if (r.HasContent)
                    l = new BOList(r.Content.Array);
                else
                    l = new BOList();
            }

            if (_logCalls)
                if (l != null)
                    AdminLayer.TraceLog.Append(AdminLayer.Severity.Trace, "END Messaging::GetBOsMatchingEx()\t{0}", l.Count);
                else
                    AdminLayer.TraceLog.Append(AdminLayer.Severity.Trace, "END Messaging::GetBOsMatchingEx()\t{0}", error);

            return l;
        }

        /// <summary>
        /// Paged variant: it always adds the entity display fields, has no dispfields switch, and
        /// writes only an END trace line, which names GetBOsMatchingExWithFilteredPaging. The two
        /// totals start at zero because out parameters must be assigned, and the proxy call then
        /// overwrites them.
        /// </summary>
        public static BOList GetMatchingEntitySearchWithFilteredPaging(BOFilter f, ICollection<BOPropertyDef> properties, int pageSz, int pageNumber, out MessagingError error, out int totalRows, out int totalPages, RelationsRoleId beneficiaryRoleId = RelationsRoleId.None)
        {
            totalRows = 0;
            totalPages = 0;

            if (!UserConnected)
                throw new System.Security.Authentication.AuthenticationException();
            
            EnsureInitialized();

            // This sets the page size on the caller's filter object, so the same filter keeps
            // TopRecords = pageSz after the call.
            f.TopRecords = pageSz;

            List<string> names = new List<string>();
            foreach (BOPropertyDef prop in properties)
                names.Add(prop.Name);

            if (f.BOType is BOEntityDef)
                foreach (BOPropertyDef prop in (f.BOType as BOEntityDef).DisplayFields)
                    if (!names.Contains(prop.Name))
                        names.Add(prop.Name);

            DataResponse<ArrayContainer<BO>> r = null;

            if (!UserConnected)
                throw new System.Security.Authentication.AuthenticationException();
            
            // beneficiaryRoleId defaults to RelationsRoleId.None and is passed through unchanged.
            // Paging arguments go to the server as given, with no range checks here.
            r = _dataProxy.GetMatchingExWithFilteredPaging(beneficiaryRoleId, ClientChunk, pageNumber, pageSz, names.ToArray(), f, out totalRows, out totalPages);

            BOList l = null;
            error = new MessagingError(r.Status, r.Exception, r.Message, r.ExtraValue);
            if (r.Status == ResponseStatus.Ok || r.Status == ResponseStatus.Warning)
            {
                if (r.HasContent)
                    l = new BOList(r.Content.Array);
                else
                    l = new BOList();
            }
            if (_logCalls)
                if (l != null)
                    AdminLayer.TraceLog.Append(AdminLayer.Severity.Trace, "END Messaging::GetBOsMatchingExWithFilteredPaging()\t{0}", l.Count);
                else
                    AdminLayer.TraceLog.Append(AdminLayer.Severity.Trace, "END Messaging::GetBOsMatchingExWithFilteredPaging()\t{0}", error);

            return l;
        }

        #region BORelation methods
        /// <summary>
        /// Fetches relations with only relProperties, then loads the source and destination
        /// entities of those relations separately with their own property lists. Any exception from
        /// the proxy or from LoadBOs is turned into a Fail error with a null result rather than
        /// being thrown.
        /// </summary>
        public static BORelationList GetRelationsMatching(BORelationFilter f, ICollection<BOPropertyDef> relProperties, ICollection<BOPropertyDef> srcProperties, ICollection<BOPropertyDef> destProperties, out MessagingError err)
        {
            EnsureInitialized();

            if (!UserConnected)
                throw new System.Security.Authentication.AuthenticationException();

            if (_logCalls)
                AdminLayer.TraceLog.Append(AdminLayer.Severity.Trace, "BEGIN Messaging::GetRelationsMatching()\t{0}", f.ToString());

            BORelationList l = null;

            List<string> names = new List<string>(relProperties.Count);
            foreach (BOPropertyDef prop in relProperties)
                names.Add(prop.Name);

            DataResponse<ArrayContainer<BORelation>> r = null;

            if (!UserConnected)
                throw new System.Security.Authentication.AuthenticationException();
            
            try
            {
                r = _dataProxy.GetRelationsMatchingEx(ClientChunk, names.ToArray(), f, false);
            }
            catch (Exception e)
            {
                err = new MessagingError(ResponseStatus.Fail, e, e.Message);
                return null;
            }

            err = new MessagingError(r.Status, r.Exception, r.Message, r.ExtraValue);

            if (r.Status != ResponseStatus.Ok && r.Status != ResponseStatus.Warning)
                return null;

            if (r.HasContent)
                l = new BORelationList(r.Content.Array);
            else
                l = new BORelationList();
            
            // Entities are gathered by role from the relation list just built, so an empty
            // relation list gives empty source and destination lists.
            BOEntityList srcs = l.GetEntities(BORole.Source, true);
            BOEntityList dests = l.GetEntities(BORole.Destination, true);

            try
            {
                err = LoadBOs(srcs, srcProperties);
            }
            catch (Exception e)
            {
                err = new MessagingError(ResponseStatus.Fail, e, e.Message);
                return null;
            }

            // A LoadBOs status other than Ok or Warning stops this method, unless there was nothing
            // to load (LoadBOs reports an empty list as an error); otherwise err is reset to the
            // relation response before the check.
            if (srcs.Count > 0 && err.Status != ResponseStatus.Ok && err.Status != ResponseStatus.Warning)
                return null;
            err = new MessagingError(r.Status, r.Exception, r.Message, r.ExtraValue);
            // The reset err must be exactly Ok to continue. A relation response with Warning
            // passes the earlier Ok-or-Warning check but ends here with null, and err then carries
            // that Warning.
            if (err.Status != ResponseStatus.Ok)
                return null;

            try
            {
                // Destinations are loaded only after the sources have loaded and the relation
                // status has been checked, following the same rules as the source load.
                err = LoadBOs(dests, destProperties);
            }
            catch (Exception e)
            {
                err = new MessagingError(ResponseStatus.Fail, e, e.Message);
                return null;
            }

            if (dests.Count > 0 && err.Status != ResponseStatus.Ok && err.Status != ResponseStatus.Warning)
                return null;

            err = new MessagingError(r.Status, r.Exception, r.Message, r.ExtraValue);
            if (err.Status != ResponseStatus.Ok)
                return null;
            
            if (_logCalls)
                AdminLayer.TraceLog.Append(AdminLayer.Severity.Trace, "END Messaging::GetRelationsMatching()\t{0}", l.Count);

            return l;
        }
        #endregion

        /// <summary>
        /// Unlike the query methods, this one makes no connection check and does not call
        /// EnsureInitialized. A MessagingException from the proxy is rethrown as is, and other
        /// exceptions propagate as well. group.ID identifies the group. Only an Ok or Warning
        /// status returns the graph content.
        /// </summary>
        public static BONetwork<BOEntity> V2_GetGroupGraph(BOEntity group, out MessagingError error)
        {
            DataResponse<BONetwork<BOEntity>> r = null;
            
            try
            {
                r = _dataProxy.V2_GetGroupGraph(ClientChunk, group.ID);
            }
            catch(Exceptions.MessagingException)
            {
                throw;
            }

            error = new MessagingError(r.Status, r.Exception, r.Message, r.ExtraValue);

            if (r != null)
            {
                if (r.Status != ResponseStatus.Ok && r.Status != ResponseStatus.Warning)
                    return null;

                return r.Content;
            }

            return null;
        }

        /// <summary>
        /// An absent connection returns ServiceNotAvailable instead of throwing. There is no server
        /// capability check here, unlike the string variants. pdef must be one of bo's property
        /// values and must have an enum type, or an ArgumentException is thrown before any server
        /// call.
        /// </summary>
        public static int[] GetDistinctEnumPropertyValues(BODef bo, BOPropertyDef pdef, out MessagingError err)
        {
            if (!UserConnected)
            {
                err = new MessagingError(ResponseStatus.ServiceNotAvailable);
                return null;
            }

            if (!bo.Properties.ContainsValue(pdef))
                throw new ArgumentException("Property doesn't belong to BO", "pdef");
            if (!pdef.TypeDef.IsEnum)
                throw new ArgumentException("Property is not an enumeration", "pdef");

            DataResponse<Int32ArrayContainer> r = null;
            try
            {
                r = _dataProxy.GetDistinctEnumPropertyValues(ClientChunk, bo.Name, pdef.Name);
            }
            catch(Exceptions.MessagingException e)
            {
                err = new MessagingError(ResponseStatus.Fail, e, e.Message);
                return null;
            }
            err = new MessagingError(r.Status, r.Exception, r.Message, r.ExtraValue);
            // Only Ok is accepted here, so a Warning response gives null even though err records
            // it.
            if (r.Status != ResponseStatus.Ok)
                return null;
            return r.Content.Array;
        }

        /// <summary>
        /// Checks run in order: connection (returns ServiceNotAvailable), server support for the
        /// function (returns NotImplemented), property membership (throws ArgumentException), then
        /// a second connection check that throws. filter is sent as given, without being validated
        /// here.
        /// </summary>
        public static string[] GetDistinctPropertyValuesFiltered(BODef bo, BOPropertyDef pdef, BOFilter filter, out MessagingError err)
        {
            if (!UserConnected)
            {
                err = new MessagingError(ResponseStatus.ServiceNotAvailable);
                return null;
            }

            if (!disc.FunctionOrTypeExists("GetDistinctPropertyValuesFiltered"))
            {
                err = new MessagingError(ResponseStatus.NotImplemented);
                return null;
            }

            if (!bo.Properties.ContainsValue(pdef))
                throw new ArgumentException("Property doesn't belong to BO", "pdef");

            DataResponse<StringArrayContainer> r = null;

            if (!UserConnected)
                throw new System.Security.Authentication.AuthenticationException();
            
            try
            {
                r = _dataProxy.GetDistinctPropertyValuesFiltered(ClientChunk, bo.Name, pdef.Name, filter);
            }
            catch (Exceptions.MessagingException e)
            {
                err = new MessagingError(ResponseStatus.Fail, e, e.Message);
                return null;
            }
            err = new MessagingError(r.Status, r.Exception, r.Message, r.ExtraValue);
            if (r.Status != ResponseStatus.Ok)
                return null;
            return r.Content.Array;
        }

        /// <summary>
        /// Follows the same order of checks as the filtered variant but sends no filter.
        /// GetConvertedDistinctPropertyValues builds on it.
        /// </summary>
        public static string[] GetDistinctPropertyValues(BODef bo, BOPropertyDef pdef, out MessagingError err)
        {
            if (!UserConnected)
            {
                err = new MessagingError(ResponseStatus.ServiceNotAvailable);
                return null;
            }

            if (!disc.FunctionOrTypeExists("GetDistinctPropertyValues"))
            {
                err = new MessagingError(ResponseStatus.NotImplemented);
                return null;
            }

            if (!bo.Properties.ContainsValue(pdef))
                throw new ArgumentException("Property doesn't belong to BO", "pdef");

            DataResponse<StringArrayContainer> r = null;

            if (!UserConnected)
                throw new System.Security.Authentication.AuthenticationException();
            
            try
            {
                r = _dataProxy.GetDistinctPropertyValues(ClientChunk, bo.Name, pdef.Name);
            }
            catch (Exceptions.MessagingException e)
            {
                err = new MessagingError(ResponseStatus.Fail, e, e.Message);
                return null;
            }
            err = new MessagingError(r.Status, r.Exception, r.Message, r.ExtraValue);
            if (r.Status != ResponseStatus.Ok)
                return null;
            return r.Content.Array;
        }

        /// <summary>
        /// No membership check links the properties to the definitions. The two lists are sent as
        /// names only.
        /// </summary>
        public static EcSelector GetDistinctEcSelectorPropertiesValues(List<BODef> bodefList, List<BOPropertyDef> pdefList, out MessagingError err)
        {
            if (!UserConnected)
            {
                err = new MessagingError(ResponseStatus.ServiceNotAvailable);
                return null;
            }

            if (!disc.FunctionOrTypeExists("GetDistinctEcSelectorPropertiesValues"))
            {
                err = new MessagingError(ResponseStatus.NotImplemented);
                return null;
            }

            DataResponse<EcSelector> r = null;

            if (!UserConnected)
                throw new System.Security.Authentication.AuthenticationException();
            
            try
            {
                // Entries with null or empty names are dropped from each list on its own, so the
                // lists may shrink by different amounts. For example, definitions [A, "", C] send
                // [A, C] while the property list keeps its own positions.
                r = _dataProxy.GetDistinctEcSelectorPropertiesValues(ClientChunk, bodefList.Where(x => (!string.IsNullOrEmpty(x.Name))).Select(x => x.Name).ToList(),
                                    pdefList.Where(x => (!string.IsNullOrEmpty(x.Name))).Select(x => x.Name).ToList());
            }
            catch (Exceptions.MessagingException e)
            {
                err = new MessagingError(ResponseStatus.Fail, e, e.Message);
                return null;
            }
            err = new MessagingError(r.Status, r.Exception, r.Message, r.ExtraValue);
            if (r.Status != ResponseStatus.Ok)
                return null;
            return r.Content;
        }

        /// <summary>
        /// Returns an array containing all the distinct property values converted to the proper type.
        /// If an error occurs, this method returns null.
        /// </summary>
        public static object[] GetConvertedDistinctPropertyValues(BODef bo, BOPropertyDef pdef, out MessagingError err)
        {
            // values is non-null only when the status is Ok. Any other status, Warning included,
            // returns null with err passed through.
            string[] values = GetDistinctPropertyValues(bo, pdef, out err);
            if (err.Status != ResponseStatus.Ok)
                return null;
            
            object[] converted = new object[values.Length];
            try
            {
                for (int i = 0; i < values.Length; i++)
                    converted[i] = Convert.ChangeType(values[i], pdef.TypeDef.BaseCsType, CultureInfo.InvariantCulture);
            }
            catch (InvalidCastException e)
            {
                throw new Exceptions.MessagingException("Cannot convert distinct values into property type", e);
            }
            return converted;
        }

        #region getsessionstatus
        /// <summary>
        /// Gives Unknown when the auth service lacks SessionExists or answers with a status other
        /// than Ok. On Ok, false maps to Absent and true to Present, so ANONYMOUS is never
        /// returned. Exceptions from SessionExists propagate.
        /// </summary>
        public static SessionStatus GetSessionStatus(bool reset = false)
        {
            if (!authdisc.FunctionOrTypeExists("SessionExists"))
            {
                return SessionStatus.Unknown;
            }

            DataResponse<BooleanContent> r = _authProxy.SessionExists(ClientChunk);
            if (r.Status == ResponseStatus.Ok)
            {
                if (r.Content.Value == false)
                {
                    // Session doesn't exist on server, reset local tokens
                    if (reset)
                    {
                        // With reset true, a server answer of false wipes the descriptor, token,
                        // client ID and cached user data. Later calls that send ClientChunk then
                        // work from that cleared state.
                        ClearLocalSessionState();
                    }
                }
                return r.Content.Value == false ? SessionStatus.Absent : SessionStatus.Present;
            }
            return SessionStatus.Unknown;
        }
        #endregion

        public static UserDescriptor ExecuteCommand(string cmd)
        {
            UserDescriptor ud = null;

            // cmd passes through UserID._stod before being sent. UserID is the clientid set by
            // Authenticate and cleared on disconnect.
            ud = _authProxy.ExecuteCommand(ClientChunk, UserID._stod(cmd));
            
            // The stored descriptor is replaced only when the command succeeded and the returned
            // descriptor has a profile; otherwise the caller gets the result and Descriptor keeps
            // its previous value.
            if (ud.Succeeded && ud.HasProfile)
                Messaging.Descriptor = ud;

            return ud;
        }

        /// <summary>
        /// The setter is private, and Authenticate and ClearLocalSessionState also write the
        /// backing field directly, so this is not the only path that changes the value.
        /// </summary>
        public static UserDescriptor Descriptor { get { return Messaging.descriptor; } private set { Messaging.descriptor = value; } }

        #region Custom wrappers around session informations

        /// <summary>
        /// A null cache triggers a load on each read. If loading fails or yields null, the next
        /// read tries again, and once ClearLocalSessionState runs, the next read reloads for the
        /// new session.
        /// </summary>
        public static UserInfo UserInfo
        {
            get
            {
                if (Messaging.userinfo == null)
                {
                    Messaging.LazyLoadUserInfo();
                }
                return Messaging.userinfo;
            }
        }

        private static void LazyLoadUserInfo()
        {
            try
            {
                MessagingError err;
                // The MessagingError from GetCurrentUserInfo is discarded, so a failed server call
                // shows up only as a null UserInfo.
                Messaging.userinfo = Messaging.GetCurrentUserInfo(out err);
            }
            catch (Exception ex)
            {
                Messaging.userinfo = null;
                TraceLog.Append(Severity.Error, ex);
            }
        }

        /// <summary>
        /// Uses the same lazy pattern as UserInfo: null means not loaded or failed, and every read
        /// that finds null calls the server again.
        /// </summary>
        public static List<CmRoleRight> CaseManagementRoleRights
        {
            get
            {
                if (_caseManagementRoleRights == null)
                {
                    LazyLoadCaseManagementRoleRights();
                }
                return _caseManagementRoleRights;
            }
        }

        private static void LazyLoadCaseManagementRoleRights()
        {
            try
            {
                // The argument is passed as null; a thrown exception leaves the cache null and is
                // only logged.
                _caseManagementRoleRights = Messaging.GetCaseManagementRoleRightsFunctions(null);
            }
            catch (Exception ex)
            {
                _caseManagementRoleRights = null;
                TraceLog.Append(Severity.Error, ex);
            }
        }

        /// <summary>
        /// Set by Authenticate. It is null before sign-in, after a dummy or no-seat token, after a
        /// failed authentication call and after ClearLocalSessionState.
        /// </summary>
        public static Token Token
        {
            get { return Messaging.token; }
        }

        /// <summary>
        /// Assigned at the start of every Authenticate that runs while no user is connected, and
        /// stays set even when that attempt returns a failure descriptor.
        /// </summary>
        public static ClientID UserID
        {
            get { return Messaging.clientid; }
        }

        #endregion

        /// <summary>
        /// If a user is already connected, the current descriptor is returned without checking that
        /// login matches. Otherwise steps run in order: check that the login exists, ask for a
        /// token, send the password, then load the group map.
        /// </summary>
        public static UserDescriptor Authenticate(String login, string password, bool limitedAccess, Boolean ecas=false)
        {
            if (UserConnected)
                return descriptor;

            clientid = new ClientID(login);

            // NotExists is the default and also covers a null answer. Only Unknown, Locked,
            // Disabled and MustChange stop here; NotExists and any other value go on to the token
            // request.
            LoginStatusEnum les = LoginStatusEnum.NotExists;
            try
            {
                LoginStatusEnum? rez = (LoginStatusEnum?)_authProxy.LoginExists(clientid.Chunk);
                if (rez != null)
                    les = rez.Value;
            }
            catch(Exceptions.MessagingException e)
            {
                throw new Exceptions.MessagingException("Cannot verify login existence", e);
            }
            if (les == LoginStatusEnum.Unknown)
            {
                return new UserDescriptor(AuthenticationFailErrorCodeEnum.WrongLogin);
            }
            else if (les == LoginStatusEnum.Locked)
            {
                return new UserDescriptor(AuthenticationFailErrorCodeEnum.AccountLocked);
            }
            else if (les == LoginStatusEnum.Disabled)
            {
                return new UserDescriptor(AuthenticationFailErrorCodeEnum.AccountDisabled);
            }
            else if (les == LoginStatusEnum.MustChange)
            {
                return new UserDescriptor(AuthenticationFailErrorCodeEnum.MustChangePassword);
            }


            try
            {
                // Proxy failures are wrapped in a new MessagingException that keeps the original
                // as the inner exception, and nothing is returned.
                token = _authProxy.AskToken(clientid.Chunk);
            }
            catch(Exceptions.MessagingException e)
            {
                throw new Exceptions.MessagingException("Failed to authenticate user", e);
            }
            // A dummy token means the server cannot hand out sessions yet; the token is dropped so
            // UserConnected-style checks do not see a half-open session, and UserConnectionFailed is raised
            // before returning.
            if (token.IsDummy)
            {
                token = null;

                UserDescriptor nready = new UserDescriptor(AuthenticationFailErrorCodeEnum.ServerIsNotReady);

                if (UserConnectionFailed != null)
                    UserConnectionFailed(null, new MessagingEventArgs(nready));

                return nready;
            }
            else if (token.Equals(Token.NoSeatToken))
            {
                // A no-seat token gets the same treatment as a dummy token: the token is dropped,
                // UserConnectionFailed is raised, and NoLicenseLeft is returned.
                token = null;

                UserDescriptor nseat = new UserDescriptor(AuthenticationFailErrorCodeEnum.NoLicenseLeft);

                if (UserConnectionFailed != null)
                    UserConnectionFailed(null, new MessagingEventArgs(nseat));

                return nseat;
            }
            UserDescriptor d = null;

            try
            {
                // With ecas true the password is sent as given; otherwise it is scrambled with the
                // token just received, so the token must be obtained before this step.
                string passwd = ecas == true ? password : token.Scramble(password);

                // The server version string is parsed with System.Version, which compares
                // component by component. Servers at or above FirstVersionWithLicensing receive
                // limitedAccess; older servers use AuthenticateOld, which does not take it.
                if (new Version(_authProxy.GetVersion()) >= AuthServiceProxy.FirstVersionWithLicensing)
                    d = (UserDescriptor)_authProxy.Authenticate(clientid.Chunk, passwd, limitedAccess);
                else
                    d = (UserDescriptor)_authProxy.AuthenticateOld(clientid.Chunk, passwd);
            }
            catch(Exceptions.MessagingException e)
            {
                // On a failed call the token is discarded before rethrowing. Only
                // MessagingException is caught here, so other exceptions propagate and leave the
                // token in place.
                token = null;
                throw new Exceptions.MessagingException("Failed to authenticate user", e);
            }

            // The descriptor is stored only on Success, yet UserIsConnected is raised and the group
            // map is loaded for every returned descriptor, including failures.
            if (d.Error == AuthenticationFailErrorCodeEnum.Success)
                descriptor = d;

            if (UserIsConnected != null)
                UserIsConnected(null, new MessagingEventArgs(d));

            // Loading user groups
            groupmap = new GroupMap();
            if (AuthFunctionExists("GetUserGroupMap"))
            {
                DataResponse<GroupMap> r = null;
                try
                {
                    r = (DataResponse<GroupMap>)_authProxy.GetUserGroupMap(clientid.Chunk);
                }
                catch (MessagingException me)
                {
                    TraceLog.Append(Severity.Error, "Failed to load group map for user {0}", clientid.Login);
                    TraceLog.Append(Severity.Error, me);
                }
                if (r != null && r.Status == ResponseStatus.Ok)
                {
                    groupmap = r.Content;
                }
                else if (r != null)
                {
                    TraceLog.Append(Severity.Error, "Failed to load group map for user {0}, response returned status {1}", clientid.Login, r.Status);
                    // The response exception is logged only for Fail; other non-Ok statuses log
                    // just the status.
                    if (r.Status == ResponseStatus.Fail)
                        TraceLog.Append(Severity.Error, r.Exception);
                }
            }
            else
                TraceLog.Append(Severity.Warning, "GetUserGroupMap() function doesn't exist on web service!");

            return d;
        }

        /// <summary>
        /// With no client ID there is nothing to close: the method returns true without calling the
        /// server. A proxy failure is wrapped and thrown, and local state stays as it was.
        /// </summary>
        public static bool Disconnect()
        {
            if (clientid != null)
            {
                Boolean resp = false;
                try
                {
                    resp = _authProxy.Disconnect(clientid.Chunk);
                }
                catch(Exceptions.MessagingException e)
                {
                    throw new Exceptions.MessagingException("Failed to disconnect", e);
                }
                // Local state is cleared and UserIsDisconnected raised only when the server confirms; on
                // false the client keeps its session data.
                if (resp)
                {
                    ClearLocalSessionState();

                    if (UserIsDisconnected != null)
                        UserIsDisconnected(null, new MessagingEventArgs((Exception)null));
                }

                return resp;
            }

            return true;
        }

        // Clear local session, useful when a user is forced out of session by server for any reason
        private static void ClearLocalSessionState()
        {
            // groupmap is not reset here; it keeps the last user's map until the next Authenticate
            // replaces it. Clearing userinfo and the role rights makes their lazy properties
            // reload on the next read.
            descriptor = null;
            token = null;
            clientid = null;
            userinfo = null;
            userfilters = null;
            _caseManagementRoleRights = null;
        }
    }
}
