using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Authentication;
using Com.Sydevan.GET.BusinessLayer.Admin;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.AdminLayer;

namespace Com.Sydevan.GET.MessagingLayer
{
    public partial class Messaging
    {
        /// <summary>
        /// Asks the remote service which state actions lead on from the given state for the given
        /// case. Both identifiers are passed through as nullable values, so any handling of a
        /// missing value belongs to the service. The caller must be connected before any call is
        /// made.
        /// </summary>
        public static List<CmStateAction> GetNextStateActionByTargetStateId(int? caseId, int? stateId)
        {
            // The session check comes before any proxy call, so a disconnected user gets an
            // AuthenticationException rather than a failure result.
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataResponse<ArrayContainer<CmStateAction>> resp = null;
            try
            {
                resp = _authProxy.GetNextStateActionByTargetStateId(ClientChunk, caseId, stateId);

            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return null;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            // Any status other than Success ends the call with null, so callers must tell null
            // apart from an empty list.
            if (resp.Status != ResponseStatus.Success)
            {
                return null;
            }            
            // The logged time is the duration the service reports, not time measured on this side.
            TraceLog.Append(Severity.Debug, "GetNextStateActionByTargetStateId() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);            
            // This copies the returned array into a new list, so changes the caller makes to it do
            // not reach the response object.
            return resp.Content.Array.ToList();
        }

        /// <summary>
        /// Fetches one case by identifier. The out parameter carries the status, exception, message
        /// and extra value of the response, so callers can inspect a failure even when the method
        /// returns null.
        /// </summary>
        public static CmCase GetCaseInformation(int? caseId, out MessagingError err)
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataResponse<ArrayContainer<CmCase>> resp = null;
            try
            {
                // The identifier is read with .Value, so a null caseId throws
                // InvalidOperationException here. That exception is not a MessagingException, so
                // the catch below does not handle it.
                resp = _authProxy.GetCaseInformation(ClientChunk, caseId.Value);

            }
            catch (MessagingException ex)
            {
                err = new MessagingError(ResponseStatus.FailApplication, ex);
                return null;
            }
            // When the proxy call returns, err describes the response as read.
            err = new MessagingError(resp.Status, resp.Exception, resp.Message,  resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                return null;
            }            
            TraceLog.Append(Severity.Debug, "GetCaseInformation() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);
            // Only the first element of the returned array is handed back, even if the service
            // returns several cases.
            return resp.Content.Array[0];
        }

        /// <summary>
        /// Sends every editable field of a case, plus the state transition data and the reason for
        /// the change, in one call. On success it returns the case as the service sends it back.
        /// </summary>
        public static CmCase UpdateCmCase(int? caseId, int? assignedUserId, string caseTitle, string caseDescription,
            int? stateActionId, int? stateId, int? actionId, 
            string mask, string mode, string caseConclusion, CmStateChangeReason stateChangeReason)
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataResponse<ArrayContainer<CmCase>> resp = null;
            try
            {
                // The arguments are passed to the proxy in the same order as this method's
                // parameters. If either signature is reordered, the other must follow, because
                // several neighbouring parameters share the same type and a mismatch would still
                // compile.
                resp = _authProxy.UpdateCmCase(ClientChunk, caseId, assignedUserId, caseTitle, caseDescription, stateActionId, stateId, 
                    actionId, mask, mode, caseConclusion, stateChangeReason);

            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return null;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                return null;
            }
            TraceLog.Append(Severity.Debug, "GetCaseInformation() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);
            // The first element of the response array is taken as the updated case.
            return resp.Content.Array[0];
        }

        /// <summary>
        /// Returns a boolean value indicating if there is any case associated to the business
        /// object Id number informed by the caller.
        /// </summary>
        /// <param name="boId">Business object Id to ask for.</param>
        /// <returns>Returns a boolean value indicating if there is any case associated to the provided 
        /// business object Id.</returns>               
        public static bool IsCaseCreatedForBo(int boId)
        {
            // The start time is taken before the session check, so the logged time also covers
            // that check.
            DateTimeOffset start = DateTimeOffset.Now;

            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            // Call Case Management layer
            try
            {
                // This call returns a BooleanContent directly, and its status is not examined
                // here. Only a MessagingException turns the result into false.
                DataResponse<BooleanContent> resp = _authProxy.IsCaseCreatedForBo(ClientChunk, boId);
                TraceLog.Append(Severity.Debug, "IsCaseCreatedForBo() took {0:##0.000}s.", 
                    (DateTimeOffset.UtcNow - start).TotalSeconds);
                return resp.Content.Value;
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                TraceLog.Append(Severity.Error, "Exception in IsCaseCreatedForBo(). Exception details: {0}", ex);
                // A messaging failure gives the same false as "no case exists", so a false result
                // does not prove that no case exists.
                return false;
            }            
        }

        /// <summary>
        /// Checks if the CaseId send exists on the database
        /// </summary>
        /// <param name="caseId">CaseId</param>        
        public static bool CheckExistsCaseId(int? caseId)
        {
            // The start time is taken before the session check, as in IsCaseCreatedForBo.
            DateTimeOffset start = DateTimeOffset.Now;
            
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }

            try
            {
                // The explicit cast to int throws InvalidOperationException when caseId is null,
                // before any request is sent.
                bool exists = _authProxy.CheckExistsCaseId(ClientChunk, (int) caseId);
                TraceLog.Append(Severity.Debug, "CheckExistsCaseId() took {0:##0.000}s.",
                    (DateTimeOffset.UtcNow - start).TotalSeconds);
                return exists;
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                TraceLog.Append(Severity.Error, "Exception in CheckExistsCaseId(). Exception details: {0}", ex);
                // A messaging failure is reported as "does not exist".
                return false;
            }  
        }

        /// <summary>
        /// Get all the comments and links to the CaseId send
        /// </summary>
        /// <param name="caseId">CaseId</param>        
        /// <returns>DataTable with all the comments and links to a CaseId</returns>
        public static DataTable GetAllCommentsAndLinksToDate(int? caseId)
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            // The identifier is checked for a value only after the session check, so a
            // disconnected caller gets the authentication error first, even when no identifier was
            // given.
            if (!caseId.HasValue)
            {
                throw new ArgumentException("Case identifier must be informed");
            }            
            DataResponse<DataTable> resp = null;                        
            
            try
            {
                resp = _authProxy.GetAllCommentsAndLinksToDate(ClientChunk, caseId);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return null;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                return null;
            }
            TraceLog.Append(Severity.Debug, "GetAllCommentsAndLinksToDate() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);
            // On success the DataTable is handed back as received. Its columns are decided by the
            // service.
            return resp.Content;            
        }

        /// <summary>
        /// Gets the common user information (name, last name, operational unit name, etc), 
        /// for every user that has profile allowed to receive cases assigned for the given CaseOpProgId.
        /// </summary>
        /// <param name="caseOpProgId">Identifier of CaseOpProg information where environment user will be associated to a case.</param>        
        /// <returns>Returns the common user information (name, last name, operational unit name, etc).</returns>
        public static DataTable GetUsersForAssign(string caseOpProgId)
        {
            // The caseOpProgId string is passed through without any check here. Empty or null
            // values are left for the service to handle.
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataResponse<DataTable> resp = null;

            try
            {
                resp = _authProxy.GetUsersForAssign(ClientChunk, caseOpProgId);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return null;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                return null;
            }
            TraceLog.Append(Severity.Debug, "GetUsersForAssign() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);
            return resp.Content;            
        }

        /// <summary>
        /// Save CaseManagement case list user filter information.
        /// </summary>
        /// <param name="cmFilter">CaseManagement case list user filter information.</param>        
        /// <returns>True if changes were saved successfully, false otherwise.</returns>
        public static bool SaveCaseManagementUserFilter(CaseMgmtFilter cmFilter)
        {
            // The filter and its name are validated before the session check, so bad input is
            // rejected even when no one is connected.
            if (cmFilter == null)
            {
                throw new ArgumentException("Case management filter information must be provided.");
            }

            // An empty string counts as a missing name, the same as null.
            if (string.IsNullOrEmpty(cmFilter.FilterName))
            {
                throw new ArgumentException("Case management filter name must be provided.");
            }

            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataResponse<BooleanContent> resp = null;

            try
            {
                resp = _authProxy.SaveCaseManagementUserFilter(ClientChunk, cmFilter);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return false;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                // Any failure status returns false, the same value as a save the service refused.
                return false;
            }
            TraceLog.Append(Severity.Debug, "SaveCaseManagementUserFilter() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);
            return resp.Content.Value;                        
        }

        /// <summary>
        /// Deletes a Config.Filter entity from database.
        /// </summary>
        /// <param name="filterName">Filter identifier name to delete</param>              
        /// <returns>Returns true if the object is successfully deleted from database, false if some error occurred.</returns>
        public static bool DeleteCaseManagementUserFilter(string filterName)
        {
            // The name is the only key sent for deletion. It must be non-empty, and this is
            // checked before the session check.
            if (string.IsNullOrEmpty(filterName))
            {
                throw new ArgumentException("Case management filter name must be provided.");
            }
            
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataResponse<BooleanContent> resp = null;

            try
            {
                resp = _authProxy.DeleteCaseManagementUserFilter(ClientChunk, filterName);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return false;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                return false;
            }
            TraceLog.Append(Severity.Debug, "DeleteCaseManagementUserFilter() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);
            return resp.Content.Value;
        }

        /// <summary>
        /// Gets Case Management user's filter list.
        /// </summary>
        /// <param name="userOpIds">List of user operational program ids.</param>        
        /// <returns>Returns CaseManagement user's filter list.</returns>
        public static List<CaseMgmtFilter> GetCaseManagementUserFilters(List<string> userOpIds)
        {
            // This empty list is the result whenever the response holds no array.
            List<CaseMgmtFilter> retList = new List<CaseMgmtFilter>();
            DataResponse<ArrayContainer<CaseMgmtFilter>> resp = null;            
            
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }

            try
            {
                resp = _authProxy.GetCaseManagementUserFilters(ClientChunk, userOpIds);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return retList;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                // A failure status gives an empty list rather than null, so callers can enumerate
                // the result without a null check.
                return new List<CaseMgmtFilter>(); 
            }
            TraceLog.Append(Severity.Debug, "DeleteCaseManagementUserFilter() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);
            // The null checks guard against a successful response whose content or array is
            // missing, and map that case to an empty list.
            if (resp == null || resp.Content == null || resp.Content.Array == null)
            {
                return retList;
            }

            return resp.Content.Array.ToList<CaseMgmtFilter>();
        }

        /// <summary>
        /// Gets all user information (UserId, Last name, first name and operational unit name) 
        /// that has been included on rows of TbCmCases, as first column.
        /// </summary>
        /// <param name="opidList">List of operational units identifiers</param>        
        /// <returns>Returns all user information (UserId, Last name, first name 
        /// and operational unit name) contained on rows of TbCmCases, as first column.</returns>
        public static List<CmUserInfo> GetCaseCreatorUsers(List<string> opidList)
        {
            // An empty or null list returns an empty result without contacting the service, and
            // this happens even when no user is connected.
            if (opidList == null || opidList.Count == 0)
            {
                return new List<CmUserInfo>();
            }
            
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            // The value stays null unless the proxy call returns, so callers must handle a null
            // list as well as an empty one.
            List<CmUserInfo> retList = null;            

            try
            {
                retList = _authProxy.GetCaseCreatorUsers(ClientChunk, opidList);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
            }
            return retList;
        }

         /// <summary>
         /// Gets all user information (UserId, Last name, first name and operational unit name) 
         /// that has been included on rows of TbCmCases, as AssignedTo.
         /// </summary>
         /// <param name="opidList">List of operational units identifiers</param>        
         /// <returns>Returns all user information (UserId, Last name, first name 
         /// and operational unit name) contained on rows of TbCmCases, as AssignedTo.</returns>
        public static List<CmUserInfo> GetUpdatedByUsers(List<string> opidList)
        {
            // This method has the same short-circuit as GetCaseCreatorUsers: a null or empty list
            // returns an empty result before the session check.
            if (opidList == null || opidList.Count == 0)
            {
                return new List<CmUserInfo>();
            }

            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            List<CmUserInfo> retList = null;

            try
            {
                retList = _authProxy.GetUpdatedByUsers(ClientChunk, opidList);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
            }
            return retList;
        }


        /// <summary>
        /// Gets all user information (UserId, Last name, first name and operational unit id) 
        /// that has been assigned to any case registers of TbCmCases but only once per each operational unit.
        /// </summary>
        /// <returns>Returns all user information (UserId, Last name, first name 
        /// and operational unit id) contained on rows of TbCmCases, as assigned users.</returns>
        public static List<CmUserInfo> GetUsersAssignedToCases()
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            // This method takes no filter. Unless the proxy call returns, the result is null.
            List<CmUserInfo> retList = null;

            try
            {
                retList = _authProxy.GetUsersAssignedToCases(ClientChunk);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
            }
            return retList;
        }

        /// <summary>
        /// Returns the Id of a user and the Case Id are informed and checks 
        /// if the user is assigned to the corresponding Case Id. Returns the User
        /// details if it's assigned. Returns null if it's not assigned to this Case.
        /// </summary>                  
        /// <param name="userId">User's Id</param>  
        /// <param name="caseId">Case Id</param>        
        /// <returns>Returns the User details if it's assigned. Returns null if it's not assigned to this Case.</returns>
        public UserInfo CheckAndGetUserAssignedToCase(int? userId, int? caseId)
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataResponse<UserInfo> resp = null;

            try
            {
                resp = _authProxy.CheckAndGetUserAssignedToCase(ClientChunk, userId, caseId);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return null;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                // A failure status returns null. According to the summary, null also means the
                // user is not assigned, so the two cases cannot be told apart.
                return null;
            }
            TraceLog.Append(Severity.Debug, "CheckAndGetUserAssignedToCase() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);
            return resp.Content;

        }

        /// <summary>
        /// Creates a new TbCmStateChangeReason related information in database related to 
        /// a given caseId and a given caseInstanceId.
        /// </summary>        
        /// <param name="stateChangeReason">CmStateChangeReason entity object to create.</param>   
        /// <returns>Returns true if the entity is successfully created, false otherwise.</returns>
        public static bool CmCreateCaseStateChangeReason(long? caseId, CmStateChangeReason stateChangeReason)
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataResponse<BooleanContent> resp = null;

            try
            {
                resp = _authProxy.CmCreateCaseStateChangeReason(ClientChunk, stateChangeReason);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return false;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                // Any failure status returns false, the same value as a creation the service
                // declined.
                return false;
            }
            TraceLog.Append(Severity.Debug, "CmCreateCaseStateChangeReason() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);
            return resp.Content.Value;
        }

        /// <summary>
        /// Method to Update an existing TbCmStateChangeReason using its Id primary key.
        /// </summary>
        /// <param name="stateChangeReason">Updated entity information to save on database.</param>                
        /// <returns>Returns true if the entity is successfully updated, false otherwise.</returns>
        public static bool CmUpdateCaseStateChangeReason(CmStateChangeReason stateChangeReason)
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataResponse<BooleanContent> resp = null;

            try
            {
                resp = _authProxy.CmUpdateCaseStateChangeReason(ClientChunk, stateChangeReason);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return false;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                // A failure status returns false, the same value as an update the service
                // declined.
                return false;
            }
            TraceLog.Append(Severity.Debug, "CmUpdateCaseStateChangeReason() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);
            return resp.Content.Value;
        }

        /// <summary>
        /// Method to check if logged in User is assigned to a specific case.
        /// </summary>
        /// <param name="caseId">Case identifier</param>                
        /// <returns>Returns true if logged in user is assigned to case identified by caseId, false otherwise.</returns>
        public static bool IsUserAssignedToCase(long? caseId)
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataResponse<BooleanContent> resp = null;

            try
            {
                resp = _authProxy.IsUserAssignedToCase(ClientChunk, caseId);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return false;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                // A failure status is reported as "not assigned".
                return false;
            }
            TraceLog.Append(Severity.Debug, "IsUserAssignedToCase() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);
            return resp.Content.Value;
        }

        /// <summary>
        /// Method to check if logged in User has supervisor profile defined on case management subsystem.
        /// </summary>
        /// <param name="caseId">Case identifier</param>                
        /// <returns>Returns true logged in user has supervisor profile defined, false otherwise.</returns>
        public static bool IsUserCaseSupervisor(long? caseId)
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataResponse<BooleanContent> resp = null;

            try
            {
                resp = _authProxy.IsUserSupervisor(ClientChunk, caseId);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return false;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                // A failure status is reported as "not a supervisor".
                return false;
            }
            // The log label uses the proxy method's name, not this method's name.
            TraceLog.Append(Severity.Debug, "IsUserSupervisor() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);
            return resp.Content.Value;
        }

        /// <summary>
        /// Method to get user details given its identifier.
        /// </summary>
        /// <param name="requiredUserId">Required user identifier</param>                
        /// <param name="caseId">Case identifier</param>                
        /// <returns>Returns user's details of a user by user identifier.</returns>
        public static CmUserInfo GetUserDetails(long? requiredUserId, int? caseId)
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataResponse<CmUserInfo> resp = null;

            try
            {
                // Both identifiers are passed as nullable values, and a missing value is left for
                // the service to interpret.
                resp = _authProxy.GetUserDetails(ClientChunk, requiredUserId, caseId);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return null;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                return null;
            }
            TraceLog.Append(Severity.Debug, "GetUserDetails() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);
            return resp.Content;
        }        

        /// <summary>
        /// Gets oldest outstanding cases list currently in database.
        /// </summary>
        /// <param name="pageNumber">Page number to view</param>
        /// <param name="rowsPerPage">Start row if paging system is used.</param>                
        /// <param name="cmFilter">CaseManagement filter (one filter id only).</param> 
        /// <param name="totalRows">Total of rows in DB.</param> 
        /// <param name="totalPages">Total of pages in DB.</param>        
        /// <returns>Returns oldest outstanding cases list currently in database.</returns>
        public static DataTable GetOldestOutstandingCases(int? pageNumber, int? rowsPerPage, CaseMgmtFilter cmFilter, out int? totalRows, out int? totalPages)
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataResponsePaged<DataTable> resp = null;
            // These default values are what the out parameters keep on any failure: one page, and
            // a row count of -1 meaning unknown.
            totalPages = 1;
            totalRows = -1;

            try
            {
                // Both paging arguments are read with .Value, so null for either throws
                // InvalidOperationException before the request is sent.
                resp = _authProxy.GetOldestOutstandingCases(ClientChunk, pageNumber.Value, rowsPerPage.Value, cmFilter);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return null;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                return null;
            }
            TraceLog.Append(Severity.Debug, "GetOldestOutstandingCasesList() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);

            // The totals are copied only after a successful response. Together with the defaults
            // above, a row count of -1 marks a call whose totals were never filled in.
            totalPages = resp.TotalPages;
            totalRows = resp.TotalRows;
            return resp.Content;
        }

        /// <summary>
        /// Gets users who own more outstanding cases.
        /// </summary>
        /// <returns>Returns a Data Table with the users who own more outstanding cases list currently in database.</returns>
        public static DataTable GetUsersWithMostOutStandingCasesStats(int? orderBy, CaseMgmtFilter cmFilter)
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataResponse<DataTable> resp = null;

            try
            {
                resp = _authProxy.GetUsersWithMostOutStandingCasesStats(ClientChunk, orderBy, cmFilter);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return null;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                return null;
            }
            TraceLog.Append(Severity.Debug, "GetUsersWithMostOutStandingCasesStats() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);
            return resp.Content;
        }

        /// <summary>
        /// Gets totals to fit on entity based statistics graph top zone.
        /// </summary>
        /// <returns>Returns a totals to be used on graphs related to users who own more outstanding cases.</returns>
        public static DataTable TotalsFromUsersWithMostOutstEntityBasedStats(CaseMgmtFilter cmFilter)
        {
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataResponse<DataTable> resp = null;

            try
            {
                resp = _authProxy.TotalsFromUsersWithMostOutstEntityBasedStats(ClientChunk, cmFilter);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.FailApplication, ex);
                return null;
            }
            new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            if (resp.Status != ResponseStatus.Success)
            {
                return null;
            }
            TraceLog.Append(Severity.Debug, "TotalsFromUsersWithMostOutstEntityBasedStats() took {0:##0.000}s.",
                            resp.Duration.TotalSeconds);
            return resp.Content;
        }

        /// <summary>
        /// Gets cases evolution (states transitions) info, grouped by Entity type, or operational program, 
        /// dependig on filter bussiness object value, on a long period (more than one month), based on 
        /// database case audit log records. 
        /// </summary>
        /// <param name="intervalType">Interval type value</param>        
        /// <param name="cmFilter">Filter bussiness entity object.</param>                
        /// <returns>Returns cases evolution (states transitions) info, grouped by entities, 
        /// or operational programs on entities counters, based on database case audit log records.</returns>       
        public static  DataTable GetEvolutionCasesStatsTablePerLongPeriod(string intervalType, CaseMgmtFilter cmFilter, out MessagingError err)
        {
            // All input checks run before the session check. Each list in the filter must contain
            // at least one item, and both dates must be set.
            if (string.IsNullOrEmpty(intervalType))
            {
                throw new ArgumentException("Input interval type parameter  must be informed.");
            }
            if (cmFilter == null)
            {
                throw new ArgumentException("Input filter data must be informed.");
            }
            if (cmFilter.OpIdList == null || !(cmFilter.OpIdList.Any()))
            {
                throw new ArgumentException("Input filter operational programs data must be informed.");
            }
            if (cmFilter.BoTypeNameList == null || !(cmFilter.BoTypeNameList.Any()))
            {
                throw new ArgumentException("Input filter business object type list must be informed.");
            }
            // Only the presence of the dates is checked here. Whether DateFrom comes before DateTo
            // is not checked.
            if (cmFilter.DateFrom == null)
            {
                throw new ArgumentException("Input filter date from must be informed.");
            }
            if (cmFilter.DateTo == null)
            {
                throw new ArgumentException("Input filter date to must be informed.");
            }
            if (!UserConnected)
            {
                throw new AuthenticationException();
            }
            DataTable resp = null;
            // The out parameter is set to null before the call, so a null err together with a
            // non-null table marks success.
            err = null;

            try
            {
                resp = _authProxy.GetEvolutionCasesStatsTablePerLongPeriod(ClientChunk, intervalType, cmFilter);
            }
            catch (SqlException ex)
            {
                throw ex;
            }
            catch (MessagingException ex)
            {
                // On a messaging failure the returned table stays null, and err holds the
                // exception and its message.
                err = new MessagingError(ResponseStatus.FailApplication, ex, ex.Message);                
            }            
            return resp;
        }
    }
}
