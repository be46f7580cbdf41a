/*
 * Client-side static gateway to the server's web services for user and group lookup, export
 * quotas, client update discovery and case management. Most public methods first check
 * UserConnected, which also clears user filters when the session is incomplete. They then call
 * _authProxy or _dataProxy with the session chunk and turn the DataResponse into a result plus a
 * MessagingError out value, a sentinel such as -1, false, null or an empty table, or a thrown
 * exception. Calls to newer server operations first ask authdisc whether the operation exists,
 * then return null or fall back when it does not. Cases fetched from the server pass through
 * RemapAmountVariable, which binds each target business object's amount property from
 * MessagingSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Security.Authentication;
using System.Security.Principal;
using System.Xml.Serialization;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.Admin;
using Com.Sydevan.GET.BusinessLayer.CaseManagement;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.MessagingLayer.WSDL;
using Com.Sydevan.Utilities;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.Exceptions;

namespace Com.Sydevan.GET.MessagingLayer
{
    public partial class Messaging
    {
        /// <summary>
        /// Disconnect user of username 
        /// </summary>
        public static bool Disconnect(string username)
        {
            // The ClientID is built from the given username rather than the current session, so
            // any user can be targeted, and UserConnected is not checked first.
            ClientID cid = new ClientID(username);


            bool retval = false;

            // Only MessagingException is caught and rewrapped with the username, keeping the
            // original as inner exception; other exception types from the proxy reach the caller
            // unchanged.
            try
            {
                retval = _authProxy.Disconnect(cid.Chunk);
            }
            catch (MessagingException mex)
            {
                throw new MessagingException(string.Format("Failed to unlock user {0}", username), mex);
            }

            return retval;
        }

        public static bool UserConnected
        {
            get
            {
                // Connected means client id, token and descriptor are all set; any one of them
                // missing counts as disconnected.
                bool retVal = (clientid != null) && (token != null) && (descriptor != null);

                // Reading this property has a side effect: each read that finds the session
                // incomplete calls ResetUserFilters.
                if (!retVal)
                {
                    Messaging.ResetUserFilters();
                }
                return retVal;
            }
        }

        public static UserInfo[] GetGroupUsers(out MessagingError err)
        {
            // A disconnected session throws AuthenticationException instead of reporting through
            // err.
            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                DataResponse<ArrayContainer<UserInfo>> response = _authProxy.GetGroupUsers(UserID.Chunk);

                // Branch order matters: Success with content is the only success path, and the
                // next test catches every response without content. A failure status with no
                // content is therefore reported as NotFound and its details are dropped; e.g. an
                // error status with HasContent false gives err NotFound and a null result.
                if ((response.Status == ResponseStatus.Success) && response.HasContent)
                {
                    // On success the error object carries the number of returned users as its
                    // extra value.
                    err = new MessagingError(ResponseStatus.Success, null, null, response.Content.Length);
                    return response.Content.Array;
                }
                else if ((response.Status == ResponseStatus.NotFound) || !response.HasContent)
                {
                    err = new MessagingError(ResponseStatus.NotFound);
                    return null;
                }
                else
                {
                    // Only a response with content and a status other than Success or NotFound
                    // reaches this branch, and its exception, message and extra value are passed
                    // on.
                    err = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
                    return null;
                }

            }
            catch (Exception ex)
            {
                // Every exception inside the try, including transport failures, is logged and
                // reported as ProxyFailure with a null result.
                TraceLog.Append(Severity.ERROR, ex);
                err = new MessagingError(ResponseStatus.ProxyFailure, ex, ex.Message);
                return null;
            }
        }

        public static UserInfo[] GetGroupFollowers() {
            List<UserInfo> ret = new List<UserInfo>();

            return ret.ToArray();
        }

        public static UserGroup[] GetGroupAndChildren(out MessagingError err)
        {
            if (!UserConnected)
                throw new AuthenticationException();

            DataResponse<ArrayContainer<UserGroup>> response = null;
            try
            {
                // Only the remote call sits in the try, so transport failures become ProxyFailure
                // while the response checks below run outside it.
                response = _authProxy.GetGroupAndChildren(UserID.Chunk);
            }
            catch (Exception ex)
            {
                TraceLog.Append(Severity.ERROR, ex);
                err = new MessagingError(ResponseStatus.ProxyFailure, ex, ex.Message);
                return null;
            }

            // Unlike GetGroupUsers, the status is tested before content, so a failing response
            // keeps its own status and details even without content; only Success without content
            // becomes NotFound.
            if (response.Status != ResponseStatus.Success)
            {
                err = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
                return null;
            }
            else if (response.HasContent)
            {
                err = new MessagingError(ResponseStatus.Success, null, null, response.Content.Length);
                return response.Content.Array;
            }
            else
            {
                err = new MessagingError(ResponseStatus.NotFound);
                return null;
            }
        }

        /// <summary>
        /// Retrieves the CurrentUserInfo including additional meta data not seen when doing GetGroupUsers() 
        /// </summary>
        public static UserInfo GetCurrentUserInfo(out MessagingError err)
        {
            if (!UserConnected)
                throw new AuthenticationException();

            // The server's service description is checked first; a server lacking
            // GetCurrentUserInfo yields NotFound and a logged error instead of a failed remote
            // call.
            if (!authdisc.FunctionOrTypeExists("GetCurrentUserInfo")) 
            {
                TraceLog.Append(Severity.ERROR, "Server doesn't know the web service method called GetCurrentUserInfo() - may by an old version");

                err = new MessagingError(ResponseStatus.NotFound);
                return null;
            }

            DataResponse<ArrayContainer<UserInfo>> response = null;
            try
            {
                response = _authProxy.GetCurrentUserInfo(UserID.Chunk);
            }
            catch (Exception ex)
            {
                TraceLog.Append(Severity.ERROR, ex);
                err = new MessagingError(ResponseStatus.ProxyFailure, ex, ex.Message);
                return null;
            }

            if (response.Status != ResponseStatus.Success)
            {
                err = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
                return null;
            }
            else if (response.HasContent)
            {
                // Only the first element of the returned array is used, and no count is put in
                // err.
                err = new MessagingError(ResponseStatus.Success);
                return response.Content.Array[0];
            }
            else
            {
                err = new MessagingError(ResponseStatus.NotFound);
                return null;
            }
        }

        public static bool RequestExports(int exports, out MessagingError err) {
            if (!UserConnected)
                throw new AuthenticationException();

            DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.Containers.BooleanContent> response = null;

            // No try block here, so exceptions from the proxy propagate to the caller.
            response = _authProxy.RequestExports(ClientChunk, exports);

            err = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);

            // True only when the call succeeded and the server answered true; a Success response
            // with a false value returns false while err still shows Success.
            return (response.Status == ResponseStatus.Success && response.Content.Value);
        }

        public static bool ConsumeExports(int exports) {
            if (!UserConnected)
                throw new AuthenticationException();

            // The server's boolean is returned as is; proxy exceptions propagate.
            return _authProxy.ConsumeExports(ClientChunk, exports);
        }

        public static bool AllowClientUpdates
        {
            get
            {
                // EnsureInitialized runs before the session check, so initialization is handled
                // before session state is read.
                EnsureInitialized();

                if (!UserConnected)
                    throw new AuthenticationException();
                    
                // The non-short-circuit & evaluates both lookups; updates are allowed only when
                // the server exposes both LatestReleaseVersion and UpdaterURL.
                return (authdisc.FunctionOrTypeExists("LatestReleaseVersion") &
                        authdisc.FunctionOrTypeExists("UpdaterURL"));
            }
        }

        public static ReleaseDescriptor GetLatestRelease() {
            EnsureInitialized();

            if (!UserConnected)
                throw new AuthenticationException();

            if(_logCalls)
                TraceLog.Append(Severity.DEBUG, "BEGIN Messaging::GetLatestRelease()");
  
            string b64encversion = null;
            try {
                b64encversion = _authProxy.LatestReleaseVersion(ClientChunk);
            }
            catch (Exception) {
                throw;
            }

            ReleaseDescriptor md = null;
            // The server sends the version text Base64-encoded, so it is decoded before parsing.
            string version = Com.Sydevan.Utilities.Util.FromBase64(b64encversion);

            if(_logCalls)
                TraceLog.Append(Severity.DEBUG, "END Messaging::GetLatestRelease()");

            // Text that ReleaseDescriptor.TryParse rejects yields null rather than an exception,
            // so null means no usable release.
            if (ReleaseDescriptor.TryParse(version, out md))
                return md;
            else 
                return null;
        }

        public static ReleaseDescriptor GetLatestPatchForRelease(System.Version version) {
            EnsureInitialized();

            if (!UserConnected)
                throw new AuthenticationException();

            // A server without LatestPatchForRelease yields null; the error is logged only when
            // call logging is enabled.
            if (!authdisc.FunctionOrTypeExists("LatestPatchForRelease"))
            {
                if (_logCalls)
                    TraceLog.Append(Severity.ERROR, "LatestPatchForRelease() not supported by server - returning null");

                return null;                
            }

            if (_logCalls)
                TraceLog.Append(Severity.DEBUG, "BEGIN Messaging::GetLatestPatchForRelease({0})", version);

            string b64encversion = null;

            // The version is sent as its ToString form, and the Base64 reply is decoded and parsed
            // the same way as in GetLatestRelease.
            b64encversion = _authProxy.LatestPatchForRelease(ClientChunk, version.ToString());

            ReleaseDescriptor md = null;
            string v = Com.Sydevan.Utilities.Util.FromBase64(b64encversion);

            if (_logCalls)
                TraceLog.Append(Severity.DEBUG, "END Messaging::GetLatestPatchForRelease()");

            if (ReleaseDescriptor.TryParse(v, out md))
                return md;
            else
                return null;
        }

        public static string GetUpdaterScriptURL()
        {
            EnsureInitialized();

            if (!UserConnected)
                throw new AuthenticationException();

            if(_logCalls)
                TraceLog.Append(Severity.DEBUG, "BEGIN Messaging::GetUpdaterScriptURL()");
  
            string url = null;
            
            try 
            {
                url = _authProxy.UpdaterURL(ClientChunk);
            }
            catch (Exception) 
            {
                throw;
            }

            if(_logCalls)
                TraceLog.Append(Severity.DEBUG, "END Messaging::GetUpdaterScriptURL()");

            // The URL is returned as received, null included, with no Base64 decoding, unlike the
            // version methods.
            if (url != null)
                return url;
            else 
                return null;
        }

        public static string GetUpdaterScriptURL(System.Version version, short patch)
        {
            EnsureInitialized();

            if (!UserConnected)
                throw new AuthenticationException();

            // A server without UpdaterURLForVersion makes this fall back to the parameterless
            // overload, so the caller still gets a URL, but one not tied to the requested version
            // and patch.
            if (!authdisc.FunctionOrTypeExists("UpdaterURLForVersion"))
            {
                if (_logCalls)
                    TraceLog.Append(Severity.ERROR, "UpdaterURLForVersion() not supported by server - returning default updater url");

                return GetUpdaterScriptURL();
            }

            if(_logCalls)
                TraceLog.Append(Severity.DEBUG, "BEGIN Messaging::GetUpdaterScriptURL({0},{1})", version, patch);

            string url = null;

            try
            {
                url = _authProxy.UpdaterURLForVersion(ClientChunk, version.ToString(), patch);
            }
            catch (Exception)
            {
                throw;
            }

            if (_logCalls)
                TraceLog.Append(Severity.DEBUG, "END Messaging::GetUpdaterScriptURL()");

            if (url != null)
                return url;
            else
                return null;
        }

        /// <param name="withComments">if TRUE will retrieve comments, else not</param>
        public static Case GetCaseById(int caseid, bool withComments, out MessagingError err)
        {
            // Initialization is checked before the session, and a disconnected user gets
            // MessagingException here rather than AuthenticationException.
            if (!IsInitialized)
                throw new MessagingNotInitializedException();

            if (!UserConnected)
                throw new MessagingException("User is disconnected");


            DataResponse<ArrayContainer<Case>> response = null;
            try
            {
                // withComments goes straight to the server; only MessagingException is turned into
                // ProxyFailure, and other exceptions propagate.
                response = _authProxy.GetCaseById(UserID.Chunk, caseid, withComments);
            }
            catch (MessagingException messex)
            {
                err = new MessagingError(ResponseStatus.ProxyFailure, messex, string.Empty);
                return null;
            }

            // err is filled before the status test, so a non-success result returns null alongside
            // the server's status and message.
            err = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);

            if (response.Status != ResponseStatus.Success)
                return null;

            AdminLayer.TraceLog.Append(Severity.DEBUG, "GetCaseByID() took {0:##0.000}s.", response.Duration.TotalSeconds);
            
            // The first case in the array is returned after its amount property is bound.
            Case theCase = response.Content.Array[0];

            RemapAmountVariable(theCase);

            return theCase;
        }

        public static bool CaseExists(int boid)
        {
            if (!IsInitialized)
                throw new MessagingNotInitializedException();

            if (!UserConnected)
                throw new MessagingException("User is disconnected");


            try
            {
                // Any exception is logged as a warning and becomes false, so false covers both a
                // missing case and a failed check.
                return _authProxy.CaseExists(UserID.Chunk, boid);
            }
            catch (Exception ex)
            {
                TraceLog.Append(Severity.WARNING, "CaseExists() Exception: {0}", ex.ToString());

                return false;
            }
        }

        private static void RemapAmountVariable(Case c)
        {
            // Cases without a target business object are left unchanged.
            if (c.TargetBO == null)
                return;

            // The amount column name is looked up from client settings by the object's type name;
            // null or empty means none is configured for that type.
            string amountcol = MessagingSettings.GetEntityAmountColumnName(c.TargetBO.TypeName);

            if (!string.IsNullOrEmpty(amountcol))
            {

                BODef def = c.TargetBO.Type;
                // Binding happens only when the type definition has a property of that name; a
                // configured name missing from the definition leaves TargetBOAmountProperty as it
                // was.
                if (def.Properties.ContainsKey(amountcol))
                {
                    c.TargetBOAmountProperty = def.Properties[amountcol];
                }
            }
        }

        public static CaseComment[] GetCaseComments(int caseid, out MessagingError err) {
            if (!UserConnected)
                throw new AuthenticationException();

            try {
                DataResponse<ArrayContainer<CaseComment>> response = _authProxy.GetCaseComments(UserID.Chunk, caseid);

                // err is set from the response here and replaced below on the empty and success
                // paths; an exception carried in the response is thrown next.
                err = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);

                if (response.Exception != null)
                    throw response.Exception;

                // Missing content gives an empty array with NotFound instead of null, so callers
                // can iterate without a null check.
                if (response.Content == null || response.Content.Array == null) {
                    err = new MessagingError(ResponseStatus.NotFound);
                    return new List<CaseComment>().ToArray();
                }

                AdminLayer.TraceLog.Append(Severity.DEBUG, "GetCaseComments() took {0:##0.000}s.", response.Duration.TotalSeconds);

                CaseComment[] comments = response.Content.Array;
                err = new MessagingError(ResponseStatus.Success);

                return adaptLineBreaks(comments);
            } catch (MessagingException messex) {
                // Only MessagingException is logged here before being rethrown; other exception
                // types propagate without this log entry.
                AdminLayer.TraceLog.Append(Severity.ERROR, messex);
                throw;
            }
        }

        private static CaseComment[] adaptLineBreaks(CaseComment[] initialArray) {
            // Each comment's text is changed in place, so the returned array holds the same
            // instances that were passed in.
            List<CaseComment> result = new List<CaseComment>();

            foreach(CaseComment cc in initialArray) {
                // For example, "a\nb" becomes "a\r\nb".
                cc.Comment = cc.Comment.Replace("\n", "\r\n");

                result.Add(cc);
            }

            return result.ToArray();
        }

        public static DataTable GetCaseChanges(int caseId, out MessagingError err) {
            if (!UserConnected)
                throw new AuthenticationException();

            try {
                DataResponse<DataTable> response = _authProxy.GetCaseChanges(UserID.Chunk, caseId);

                err = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);

                // An exception carried in the response is thrown after err is set.
                if (response.Exception != null)
                    throw response.Exception;

                // No content gives an empty DataTable with no columns rather than null.
                if (response.Content == null)
                    return new DataTable();

                AdminLayer.TraceLog.Append(Severity.DEBUG, "GetCaseChanges() took {0:##0.000}s.", response.Duration.TotalSeconds);

                return response.Content;
            } catch (MessagingException messex) {
                AdminLayer.TraceLog.Append(Severity.ERROR, messex);
                throw;
            }
        }
        
        public static DataTable GetCaseAssigns(int caseId, out MessagingError err) {
            if (!UserConnected)
                throw new AuthenticationException();

            try {
                // This follows GetCaseChanges: a response exception is thrown, missing content
                // gives an empty table, and a MessagingException is logged and rethrown.
                DataResponse<DataTable> response = _authProxy.GetCaseAssigns(UserID.Chunk, caseId);

                err = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);

                if (response.Exception != null)
                    throw response.Exception;

                if (response.Content == null)
                    return new DataTable();

                AdminLayer.TraceLog.Append(Severity.DEBUG, "GetCaseChanges() took {0:##0.000}s.", response.Duration.TotalSeconds);

                return response.Content;
            } catch (MessagingException messex) {
                AdminLayer.TraceLog.Append(Severity.ERROR, messex);
                throw;
            }
        }

        public static Case[] GetCases(int topNr, bool excludeClosed)
        {
            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                // The request is identified by ClientChunk rather than UserID.Chunk, and topNr and
                // excludeClosed are forwarded unchanged.
                DataResponse<ArrayContainer<Case>> response = _authProxy.GetCases(ClientChunk, topNr, excludeClosed);

                // The duration is logged before the exception check, so it is recorded even for
                // failed calls.
                AdminLayer.TraceLog.Append(Severity.DEBUG, "GetCases() took {0:##0.000}s.", response.Duration.TotalSeconds);

                if (response.Exception != null)
                    throw response.Exception;

                // Without content the result is null, not an empty array.
                if (response.HasContent)
                {
                    foreach (Case myCase in response.Content.Array)
                        RemapAmountVariable(myCase);

                    return response.Content.Array;
                }
                else
                    return null;

            }
            catch (MessagingException e)
            {
                // A MessagingException becomes null, so null covers both no data and failure;
                // other exception types propagate.
                AdminLayer.TraceLog.Append(Severity.ERROR, e);
                return null;
            }
        }

        /// <summary>
        /// Create a case
        /// </summary>
        /// <returns>-1 if operation failed</returns>
        public static int CreateCase(BOEntity bo, string title, string description, long supervisorID, CaseStatus mainStatus)
        {
            if (!UserConnected)
                throw new AuthenticationException();

            // Text is cut before sending: a 120-character title keeps characters 0 to 99 and logs
            // an error, while the call still goes ahead.
            if (title.Length > 100)
            {
                title = title.Substring(0, 100);
                TraceLog.Append(Severity.ERROR, "Case title exceeds 100 characters, will be truncated");
            }

            if (description.Length > 3000)
            {
                description = description.Substring(0, 3000);
                TraceLog.Append(Severity.ERROR, "Case description exceeds 3000 characters, will be truncated");
            }

            try
            {
                // The object is sent whole and also as type name plus ID, and the status as its
                // int value; any exception is logged and gives -1.
                return _authProxy.CreateCase(ClientChunk, bo.TypeName, bo.ID, bo, title, description, supervisorID, (int) mainStatus);
            }
            catch (Exception ex)
            {
                AdminLayer.TraceLog.Append(Severity.ERROR, ex);
                return -1;
            }
        }


        public static int CreateCaseComment(int caseID, string title, string comment, string reference) {
            if (!UserConnected)
                throw new AuthenticationException();

            try {
                // No length limits are applied here, unlike CreateCase; any exception is logged
                // and gives -1.
                return _authProxy.CreateCaseComment(ClientChunk, caseID, title, comment, reference);
            } catch (Exception ex) {
                AdminLayer.TraceLog.Append(Severity.ERROR, ex);
                return -1;
            }
        }

        public static int CreateAssignCase(BOEntity bo, string title, string description, UserInfo follower, long supervisorID)
        {
            if (!UserConnected)
                throw new AuthenticationException();

            try
            {               
                // The new case is created in WORKING status with the follower's ID, whatever state
                // the caller wants.
                return _authProxy.CreateAssignCase(ClientChunk, bo.TypeName, bo.ID, bo, title, description, follower.ID, supervisorID, CaseStatus.WORKING);
            }
            catch (Exception ex)
            {
                AdminLayer.TraceLog.Append(Severity.ERROR, ex);
                return -1;
            }
        }

        public static bool AssignCase(UserInfo follower, int caseId)
        {
            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                // The follower ID is converted to int for the proxy; a failed conversion is caught
                // with the server errors and gives false.
                int followerId = Convert.ToInt32(follower.ID);
                return _authProxy.AssignCase(ClientChunk, followerId, caseId);
            }
            catch (Exception ex)
            {
                AdminLayer.TraceLog.Append(Severity.ERROR, ex);
                return false;
            }   
        }           

        public static CaseUserRole GetCaseManagementRole()
        {
            try
            {
                // Any exception while reading the descriptor's profile gives NOT_SET; no session
                // check is made here.
                return Messaging.Descriptor.Profile.CaseManagementRole;
            }
            catch 
            {
                return CaseUserRole.NOT_SET;
            }
        }

        public static bool UpdateCaseStatus(int caseId, CaseStatus status, CaseClosedStatus substatus) {

            // Delegates with an empty case comment.
            return UpdateCaseStatus(

                caseId, 
                status, 
                substatus,
                ""
                );
        }

        public static bool UpdateCaseStatus(int caseId, CaseStatus status, CaseClosedStatus substatus, string caseComment)
        {
            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                // A proxy exception is logged and gives false, the same result as a server
                // refusal.
                return _authProxy.UpdateCaseStatus(ClientChunk, caseId, status, substatus, caseComment);
            }
            catch (Exception ex)
            {
                AdminLayer.TraceLog.Append(Severity.ERROR, ex);
                return false;
            }
        }

        public static void SetCaseRevisedMin(int boID, string boTypename, int caseId)
        {
            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                // Only SUPERVISOR sends the request; any other role throws inside the try, so the
                // catch logs it and the caller sees a normal return with nothing changed.
                if (Messaging.Descriptor.Profile.CaseManagementRole == CaseUserRole.SUPERVISOR)
                {
                    _dataProxy.SetCaseRevisedMin(ClientChunk, boID, boTypename, caseId);
                }
                else
                    throw new AuthenticationException("User must be Follower or Supervisor to change a case status");
            }
            catch (Exception ex)
            {
                // Every failure, including the role check, is only logged; the caller gets neither
                // a result nor an exception.
                AdminLayer.TraceLog.Append(Severity.ERROR, ex);
            }        
        }

        public static void SetCaseRevisedMax(int boID, string boTypename, int caseId)
        {
            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                // The role gate and logging match SetCaseRevisedMin; this calls the max variant on
                // the data proxy.
                if (Messaging.Descriptor.Profile.CaseManagementRole == CaseUserRole.SUPERVISOR)
                {
                    _dataProxy.SetCaseRevisedMax(ClientChunk, boID, boTypename, caseId);
                }
                else
                    throw new AuthenticationException("User must be Follower or Supervisor to change a case status");
            }
            catch (Exception ex)
            {
                AdminLayer.TraceLog.Append(Severity.ERROR, ex);
            }
        }

        public static void SetCaseRevisedNone(int boID, string boTypename, int caseId)
        {
            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                // The role gate and logging match SetCaseRevisedMin; this calls the none variant.
                if (Messaging.Descriptor.Profile.CaseManagementRole == CaseUserRole.SUPERVISOR)
                {
                    _dataProxy.SetCaseRevisedNone(ClientChunk, boID, boTypename, caseId);
                }
                else
                    throw new AuthenticationException("User must be Follower or Supervisor to change a case status");
            }
            catch (Exception ex)
            {
                AdminLayer.TraceLog.Append(Severity.ERROR, ex);
            }
        }

        public static Case[] GetCasesByFilter(CaseFilter[] filters, int topNr, out MessagingError err)
        {
            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                // The filters are wrapped in an ArrayContainer so they go to the service as one
                // serializable argument.
                ArrayContainer<CaseFilter> serializableFilters = new ArrayContainer<CaseFilter>(filters); 

                DataResponse<ArrayContainer<Case>> response = _authProxy.GetCasesByFilters(ClientChunk, topNr, serializableFilters);
                err = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);

                if (response == null)
                    return null;
                if (response.Content == null)
                    return null;

                Case[] cases = response.Content.Array;
                
                // Each returned case gets its amount property bound before the array is returned.
                foreach (Case myCase in cases)
                    RemapAmountVariable(myCase);

                return cases;
            }
            catch (Exception ex)
            {
                AdminLayer.TraceLog.Append(Severity.ERROR, ex);
                err = new MessagingError(ResponseStatus.ProxyFailure, ex, ex.Message);
                return null;
            }
        }
        
        public static UserInfo[] GetUsersCasesOutstanding(int nr, out MessagingError err)
        {
            if (!UserConnected)
                throw new AuthenticationException();

            try
            {
                // nr is forwarded as given; a non-success status returns null with err holding the
                // server's details, and any exception becomes ProxyFailure.
                DataResponse<ArrayContainer<UserInfo>> response = _authProxy.GetUsersCasesOutstanding(ClientChunk, nr);
                err = new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);

                if (response.Status != ResponseStatus.Success)
                    return null;

                return response.Content.Array;
            }
            catch (Exception ex)
            {
                AdminLayer.TraceLog.Append(Severity.ERROR, ex);
                err = new MessagingError(ResponseStatus.ProxyFailure, ex, ex.Message);
                return null;
            }
        }



    } // end: class Messaging

}
