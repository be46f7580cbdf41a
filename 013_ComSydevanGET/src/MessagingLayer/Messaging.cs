using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Authentication;
using System.Web.Services;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.Exceptions;

namespace Com.Sydevan.GET.MessagingLayer
{
    public partial class Messaging
    {
        #region Members

        /// <summary>
        /// These handlers and proxies are static, so every caller in the process shares them.
        /// Subscribing in one place affects all messaging calls.
        /// </summary>
        private static EventHandler<MessagingEventArgs> _onAuthenticationRequested;

        private static EventHandler<MessagingEventArgs> _OnBOAddRequestCompleted_WorldComplianceApp;
        private static EventHandler<MessagingEventArgs> _OnBOUpdateRequestCompleted_WorldComplianceApp;
        private static EventHandler<MessagingEventArgs> _OnBOGetRequestCompleted_WorldComplianceApp;
        private static EventHandler<MessagingErrorEventArgs> _OnMessagingErrorOccurred_WorldComplianceApp;
        private static EventHandler<MessagingErrorEventArgs> _OnSecurityErrorWorldComplianceAppOccurred;

        /// <summary>
        /// A single static proxy instance per service serves every call made through this class.
        /// </summary>
        private static DataServiceProxy _dataProxy;
        private static ConfServiceProxy _confProxy;
        private static AuthServiceProxy _authProxy;
        /// <summary>
        /// This setting is read once, when the class is first used. If it is missing, the type
        /// initializer fails and every member of the class becomes unusable.
        /// </summary>
        private static string _globalurl = ConfigurationSettings.GetMandatoryConfigSetting("GlobalWebServiceEndpointUri");

        #endregion

        public static CmCase CreateAndGetCase(BOEntity bo, string title, string description, string opProgId)
        {
            // Every public call refuses to run without a signed-in user. It throws instead of
            // returning an empty result.
            if (!UserConnected) throw new AuthenticationException();

            var response = default(DataResponse<ArrayContainer<CmCase>>);
            CmCase cmcase = null;

            // Inputs are cut to the lengths the service accepts: title 100, description 3000,
            // operational program 300. For example, a 120-character title keeps its first 100
            // characters and logs a warning. A null argument throws here, before any service call.
            if (title.Length > 100)
            {
                title = title.Substring(0, 100);
                TraceLog.Append(Severity.Warn, "Case title exceeds 100 characters, will be truncated");
            }
            if (description.Length > 3000)
            {
                description = description.Substring(0, 3000);
                TraceLog.Append(Severity.Warn, "Case description exceeds 3000 characters, will be truncated");
            }
            if (opProgId.Length > 300)
            {
                opProgId = opProgId.Substring(0, 300);
                TraceLog.Append(Severity.Warn, "Case operational program exceeds 300 characters, will be truncated");
            }

            try
            {
                response = _authProxy.CreateAndGetCase(ClientChunk, bo.TypeName, bo.ID, bo, title, description, opProgId);
                // Only the first element of the returned array is used as the created case. Any
                // further elements are ignored.
                cmcase = (response.Status == ResponseStatus.Success) ? response.Content.Array[0] : null;

                if (cmcase != null && cmcase.TargetBoEntity != null)
                {
                    // Which property holds the amount is configured per entity type name. An empty
                    // or missing setting means the case carries no amount.
                    String column = GET.ClientApp.Config.MessagingSettings.GetEntityAmountColumnName(cmcase.TargetBoEntity.TypeName);

                    if (!String.IsNullOrEmpty(column))
                    {
                        var TargetBOType = cmcase.TargetBoEntity.Type;

                        // The amount column must exist on the entity's type definition first. Only
                        // then is the instance's own property bag checked for a value. If either
                        // is missing, TargetBOAmount keeps whatever value the case already had.
                        if (TargetBOType.Properties.ContainsKey(column))
                        {
                            cmcase.TargetBOAmountProperty = TargetBOType.Properties[column];

                            if (cmcase.TargetBoEntity.Properties.ContainsKey(cmcase.TargetBOAmountProperty.Name))
                            {
                                // Convert.ToSingle returns 0 for a null property value, so NaN
                                // only appears when no amount property was resolved. Callers test
                                // for NaN and show 0 in that case.
                                cmcase.TargetBOAmount = (cmcase.TargetBOAmountProperty != null) ? Convert.ToSingle(cmcase.TargetBoEntity.Properties[cmcase.TargetBOAmountProperty.Name]) : Single.NaN;
                            }
                        }
                    }
                }
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.Failure, ex);
                return null;
            }

            // The MessagingError is built after every call that returns, successful or not, using the status
            // the service returned. A failed call makes the method return null instead of a case.
            new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
            if (response.Status != ResponseStatus.Success) return null;

            // This elapsed time comes from the response itself, not from a local clock.
            TraceLog.Append(Severity.Info, "GetCaseByID() took {0:##0.000}s.", response.Duration.TotalSeconds);
            return cmcase;
        }

        /// <summary>Gets the list of all cases according to filter and data pageability information. </summary>
        /// <param name="cmFilter">The case filter object. </param>
        /// <param name="totalRows">Total rows returned so far. Used if paging is applied. </param>
        /// <param name="totalPages">Total pages retrieved by the query in the data laeyr. </param>
        /// <param name="pageNumber">Page number to retrieve if data pagination is applied. </param>
        /// <param name="rowsPerPage">Number of rows per page to retrieve if data pagination is applied. </param>
        /// <returns>The case management cases as DataTable format.</returns>
        public static DataTable GetCasesList(
            CaseMgmtFilter cmFilter,
            out int? totalRows,
            out int? totalPages,
            int? pageNumber = 1,
            int? rowsPerPage = -1)
        {
            if (!UserConnected) throw new AuthenticationException();

            var response = default(DataResponsePaged<DataTable>);
            // These out values hold when the call fails. Callers then receive zero pages and zero
            // rows together with a null table.
            totalPages = 0;
            totalRows = 0;

            try
            {
                // The nullable paging values go to the service as they are, without being cast.
                response = _authProxy.GetCasesList(ClientChunk, pageNumber, rowsPerPage, cmFilter);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.Failure, ex);
                return null;
            }

            new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
            if (response.Status != ResponseStatus.Success) return null;

            TraceLog.Append(Severity.Info, "GetOutstandingCasesList() took {0:##0.000}s.", response.Duration.TotalSeconds);

            // The paging totals are copied only after a successful response, so they always
            // describe the returned page.
            totalPages = response.TotalPages;
            totalRows = response.TotalRows;

            return response.Content;
        }


        /// <summary>Fills additional information to the case table. </summary>
        /// <param name="casesTable">List of cases.</param>
        private static void FillAdditionalCaseInfo(DataTable casesTable)
        {
            // A null table is accepted and left untouched, so callers need not check for it first.
            if (casesTable == null) return;

            // Allow changes in the DataTable
            foreach (DataColumn dc in casesTable.Columns)
            {
                // Tables arriving from the service may have read-only columns. They are unlocked
                // first, because every write below would otherwise throw.
                dc.ReadOnly = false;
            }
            // The name and type columns are limited to 300 characters. A longer value written into
            // them makes DataTable raise an exception.
            casesTable.Columns["m_targetname"].MaxLength = 300;
            casesTable.Columns["m_targettype"].MaxLength = 300;

            int? caseId;
            MessagingError me;

            foreach (DataRow row in casesTable.Rows)
            {
                // m_caseid is parsed from its text form. A value that is not numeric makes
                // int.Parse throw and stops filling the rest of the rows.
                caseId = row["m_caseid"] == null
                             ? null
                             : (int?) int.Parse(row["m_caseid"].ToString());

                if (caseId.HasValue)
                {
                    // The extra case details are fetched with one service call per row. A page of
                    // 50 cases therefore costs 50 further round trips.
                    CmCase cmCase = GetCaseInformation(
                        int.Parse(row["m_caseid"].ToString()),
                        out me);

                    // Rows whose case has no target entity are left exactly as the service
                    // returned them.
                    if (cmCase.TargetBoEntity != null)
                    {
                        if (row["m_amount"] != null)
                        {
                            // An amount of NaN, meaning none was resolved, is stored as 0 so the
                            // column holds a number.
                            row["m_amount"] = (!float.IsNaN(cmCase.TargetBOAmount)) ? cmCase.TargetBOAmount : 0;
                        }

                        if (row["m_overallscore"] != null)
                        {
                            // A lifted comparison with null yields false, so a null score and a
                            // score of zero or less both become 0.
                            row["m_overallscore"] = (cmCase.OverallAlertScore > 0 && cmCase.OverallAlertScore != null)
                                                        ? cmCase.OverallAlertScore
                                                        : 0;
                        }

                        if (row["m_overallscorerevised"] != null)
                        {
                            // Uses the same rule as the overall score: only positive revised
                            // scores are kept, and anything else becomes 0.
                            row["m_overallscorerevised"] = (cmCase.OverallAlertScoreRevised > 0 && cmCase.OverallAlertScoreRevised != null)
                                                    ? cmCase.OverallAlertScoreRevised
                                                    : 0;
                        }

                        if (row["m_targetname"] != null)
                        {
                            row["m_targetname"] = (row["m_targetname"] != null && !string.IsNullOrEmpty(cmCase.TargetBOName))
                                                      ? cmCase.TargetBOName
                                                      : string.Empty;
                        }

                        if (row["m_targettype"] != null)
                        {
                            row["m_targettype"] = (row["m_targettype"] != null && !string.IsNullOrEmpty(cmCase.TargetBoEntity.TypeName))
                                                      ? cmCase.TargetBoEntity.TypeName
                                                      : string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>Gets the list of outstanding cases.</summary>
        /// <param name="pageNumber">The page to be retrieved.</param>
        /// <param name="rowsPerPage">The number of rows to be retrived.</param>
        /// <param name="cmFilter">The filter. </param>
        /// <param name="totalRows">The total rows.</param>
        /// <param name="totalPages">The total pages.</param>
        /// <returns>The list of outstanding cases in DataTable format.</returns>
        public static DataTable GetOutstandingCasesList(
            int? pageNumber,
            int? rowsPerPage,
            CaseMgmtFilter cmFilter,
            out int? totalRows,
            out int? totalPages)
        {
            if (!UserConnected) throw new AuthenticationException();

            var response = default(DataResponsePaged<DataTable>);
            // On failure this method reports one page and -1 rows, which differs from the other
            // list methods. Callers reading these values after a null result get these figures.
            totalPages = 1;
            totalRows = -1;

            try
            {
                // Both paging arguments are cast to int before the call. Passing null throws
                // InvalidOperationException, which the MessagingException handler does not catch.
                response = _authProxy.GetOutstandingCasesList(ClientChunk, (int) pageNumber, (int) rowsPerPage, cmFilter);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.Failure, ex);
                return null;
            }

            new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
            if (response.Status != ResponseStatus.Success) return null;

            TraceLog.Append(Severity.Info, "GetOutstandingCasesList() took {0:##0.000}s.", response.Duration.TotalSeconds);

            totalPages = response.TotalPages;
            totalRows = response.TotalRows;

            return response.Content;
        }

        /// <summary>Gets the  case comment(s) information by case ID. </summary>
        /// <param name="caseId">The case ID. </param>
        /// <returns>The list of case comments.</returns>
        public static DataTable GetCaseCommentsTable(int? caseId)
        {
            if (!UserConnected) throw new AuthenticationException();

            var response = default(DataResponse<DataTable>);

            try
            {
                response = _authProxy.GetCaseCommentsTable(ClientChunk, caseId);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.Failure, ex);
                return null;
            }

            new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
            if (response.Status != ResponseStatus.Success) return null;

            TraceLog.Append(Severity.Info, "GetCaseCommentsTable() took {0:##0.000}s.", response.Duration.TotalSeconds);

            return response.Content;
        }

        /// <summary>Gets the list of unassigned cases.</summary>
        /// <param name="pageNumber">The page to be retrieved.</param>
        /// <param name="rowsPerPage">The number of rows to be retrived.</param>
        /// <param name="cmFilter">The filter. </param>
        /// <param name="totalRows">The total rows.</param>
        /// <param name="totalPages">The total pages.</param>
        /// <returns>The list of unssigned cases in DataTable format.</returns>
        public static DataTable GetUnassignedCasesList(
            int? pageNumber,
            int? rowsPerPage,
            CaseMgmtFilter cmFilter,
            out int? totalRows,
            out int? totalPages)
        {
            if (!UserConnected) throw new AuthenticationException();

            var response = default(DataResponsePaged<DataTable>);
            totalPages = 0;
            totalRows = 0;

            try
            {
                response = _authProxy.GetUnassignedCasesList(ClientChunk, pageNumber, rowsPerPage, cmFilter);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.Failure, ex);
                return null;
            }

            new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
            if (response.Status != ResponseStatus.Success) return null;

            TraceLog.Append(Severity.Info, "GetUnsassignedCasesList() took {0:##0.000}s.", response.Duration.TotalSeconds);

            totalPages = response.TotalPages;
            totalRows = response.TotalRows;

            return response.Content;
        }


        /// <summary>Gets a list of pre-defined case management sataes and optional action links. </summary>
        /// <returns>A list of pre-defined case states.</returns>
        public static List<CmStateAction> GetCaseManagementStateActions(int? roleTypeId)
        {
            if (!UserConnected) throw new AuthenticationException();

            var response = default(DataResponse<ArrayContainer<CmStateAction>>);

            try
            {
                response = _authProxy.GetCaseManagementStateActions(ClientChunk, roleTypeId);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.Failure, ex);
                return null;
            }

            new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
            if (response.Status != ResponseStatus.Success) return null;

            TraceLog.Append(Severity.Info, "GetCaseManagementStateActions() took {0:##0.000}s.", response.Duration.TotalSeconds);

            // The returned array is copied into a new List, so callers can change the list without
            // touching the response.
            return response.Content.Array.ToList();
        }

        /// <summary>Gets a list of pre-defined case management role rights functions. </summary>
        /// <returns>A list of pre-defined case management role rights functions.</returns>
        public static List<CmRoleRight> GetCaseManagementRoleRightsFunctions(int? roleTypeId)
        {
            if (!UserConnected) throw new AuthenticationException();

            var response = default(DataResponse<ArrayContainer<CmRoleRight>>);

            try
            {
                response = _authProxy.GetCaseManagementRoleRightsFunctions(ClientChunk, roleTypeId);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.Failure, ex);
                return null;
            }

            new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
            if (response.Status != ResponseStatus.Success) return null;

            TraceLog.Append(Severity.Info, "GetCaseManagementStateActions() took {0:##0.000}s.", response.Duration.TotalSeconds);

            // The log text here repeats the state-actions name, so timings for both calls appear
            // under one label.
            return response.Content.Array.ToList();
        }

        /// <summary>Creates a new comment related to a case.</summary>
        /// <param name="caseId">The case ID. </param>
        /// <param name="commentTitle">The comment title. </param>
        /// <param name="comment">The comment description.</param>
        /// <returns>True if the comment was created. False otherwise.</returns>
        public static Boolean CreateCmCaseComment(int? caseId, string commentTitle, string comment)
        {
            if (!UserConnected) throw new AuthenticationException();

            DateTimeOffset start = DateTimeOffset.Now;

            try
            {
                Boolean commentCreated;

                // A null caseId makes the cast throw InvalidOperationException. That exception is
                // not a MessagingException, so it propagates to the caller instead of yielding
                // false.
                commentCreated = _authProxy.CreateCmCaseComment(ClientChunk, (int)caseId, commentTitle, comment);

                // The duration is measured locally, from just before the call to just after it
                // returns.
                TraceLog.Append(Severity.Info, "CreateCaseComment() took {0:##0.000}s.", (DateTimeOffset.UtcNow - start).TotalSeconds);

                return commentCreated;
            }
            catch (MessagingException ex)
            { 
                // Transport failures are reported through MessagingError and logged as fatal. The
                // caller only sees false, and cannot tell that result apart from the service
                // declining the request.
                new MessagingError(ResponseStatus.Failure, ex);
                TraceLog.Append(Severity.Fatal, "Exception in CreateCaseComment(). Exception details: {0}", ex);
                return false;
            }
        }

        /// <summary>Creates a new case in the Blacklist or the Whitelist.</summary>
        /// <param name="caseId">The case ID. </param>
        /// <param name="mask">The mask for blacklist item. </param>
        /// <param name="mode">The mode. 'B'-Black or 'W'-White. </param>
        /// <param name="caseConclusion">The conclusion of the case. Must be one of the possible enumerator.</param>
        /// <returns>True if the case was created. False otherwise.</returns>
        public static Boolean CreateBlackWhiteListCase(int? caseId, string mask, string mode, string caseConclusion)
        {
            if (!UserConnected) throw new AuthenticationException();

            #region Functions checks

            // All four arguments are checked before the clock starts and before the service is
            // reached. An empty string is rejected in the same way as null.
            if (!caseId.HasValue)
            {
                throw new ArgumentException("Case identifier must be informed.");
            }

            if (string.IsNullOrEmpty(mask))
            {
                throw new ArgumentException("Mask must be informed.");
            }

            // Mode is only checked for being present here. Any other validation of its value is
            // left to the service.
            if (string.IsNullOrEmpty(mode))
            {
                throw new ArgumentException("Blacklisted or Whitelisted mode must be informed.");
            }

            if (string.IsNullOrEmpty(caseConclusion))
            {
                throw new ArgumentException("Case conclusion details must be informed.");
            }

            #endregion

            DateTimeOffset start = DateTimeOffset.Now;

            try
            {
                // The cast to int cannot fail here, because the HasValue check above has already
                // rejected null.
                var creationResponse = _authProxy.CreateBlackWhiteListCase(
                                                                                    ClientChunk,
                                                                                    (int)caseId,
                                                                                    mask,
                                                                                    mode,
                                                                                    caseConclusion);

                TraceLog.Append(Severity.Info, "CreateBlackWhiteListCase() took {0:##0.000}s.", (DateTimeOffset.UtcNow - start).TotalSeconds);

                return creationResponse;
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.Failure, ex);
                TraceLog.Append(Severity.Fatal, "Exception in CreateBlackWhiteListCase(). Exception details: {0}", ex);
                return false;
            }
        }

        /// <summary>Updates a comment related to a case.</summary>
        /// <param name="caseId">The case ID. </param>
        /// <param name="commentTitle">The comment title. </param>
        /// <param name="comment">The comment description.</param>
        /// <returns>True if the comment was updated. False otherwise.</returns>
        public static Boolean UpdateCaseComment(int? caseId, string commentTitle, string comment)
        {
            if (!UserConnected) throw new AuthenticationException();

            DateTimeOffset start = DateTimeOffset.Now;

            try
            {
                Boolean commentUpdated = _authProxy.UpdateCaseComment(ClientChunk, (int) caseId, commentTitle, comment);

                TraceLog.Append(Severity.Info, "UpdateCaseComment() took {0:##0.000}s.", (DateTimeOffset.UtcNow - start).TotalSeconds);

                return commentUpdated;
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.Failure, ex);
                TraceLog.Append(Severity.Fatal, "Exception in UpdateCaseComment(). Exception details: {0}", ex);
                return false;
            }
        }

        /// <summary>Creates a new Link related to a case.</summary>
        /// <param name="caseId">The case ID. </param>
        /// <param name="linkTitle">The link title. </param>
        /// <param name="link">The link.</param>
        /// <returns>True if the link was created. False otherwise.</returns> 
        public static Boolean CreateCaseLink(int? caseId, string linkTitle, string link)
        {
            if (!UserConnected) throw new AuthenticationException();


            DateTimeOffset start = DateTimeOffset.Now;

            try
            {
                Boolean linkCreated = _authProxy.CreateCaseLink(ClientChunk, (int)caseId, linkTitle, link);

                TraceLog.Append(Severity.Info, "CreateCaseLink() took {0:##0.000}s.", (DateTimeOffset.UtcNow - start).TotalSeconds);

                return linkCreated;
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.Failure, ex);
                TraceLog.Append(Severity.Fatal, "Exception in CreateCaseLink(). Exception details: {0}", ex);
                return false;
            }
        }


        /// <summary>Updates a link related to a case.</summary>
        /// <param name="caseId">The case ID. </param>
        /// <param name="linkTitle">The link title. </param>
        /// <param name="link">The link.</param>
        /// <returns>True if the link was updated. False otherwise.</returns>
        public static Boolean UpdateCaseLink(int? caseId, string linkTitle, string link)
        {
            if (!UserConnected) throw new AuthenticationException();

            DateTimeOffset start = DateTimeOffset.Now;

            try
            {
                Boolean linkUpdated = _authProxy.UpdateCaseLink(ClientChunk, (int)caseId, linkTitle, link);

                TraceLog.Append(Severity.Info, "UpdateCaseLink() took {0:##0.000}s.", (DateTimeOffset.UtcNow - start).TotalSeconds);

                return linkUpdated;
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.Failure, ex);
                TraceLog.Append(Severity.Fatal, "Exception in UpdateCaseLink(). Exception details: {0}", ex);
                return false;
            }
        }

        /// <summary>Creates a new case info related to a case.</summary>
        /// <param name="caseId">The case ID to add case infos</param>
        /// <param name="createdDate">The date the case info was created. Optional.</param>
        /// <param name="caseTitle">A title, for example "case"</param>
        /// <param name="caseDescription">A description, for example "very suspicious case."</param>
        /// <returns>True if the case info was created. False otherwise.</returns>
        public static Boolean CreateCaseInfo(int? caseId, DateTimeOffset? createdDate, string caseTitle, string caseDescription)
        {
            if (!UserConnected) throw new AuthenticationException();

            DateTimeOffset start = DateTimeOffset.Now;

            // A missing creation date defaults to the start time of this call. Here only null is
            // treated as missing; MinValue is passed through unchanged.
            if (createdDate == null) createdDate = start;

            try
            {
                Boolean caseInfoCreated = _authProxy.CreateCaseInfo(
                    ClientChunk, 
                    (Int32)caseId, 
                    (DateTimeOffset)createdDate, 
                    caseTitle, 
                    caseDescription);

                // The log records only the call time. The resolved creation date is not written to
                // it.
                TraceLog.Append(Severity.Info, "CreateCaseInfo() took {0:##0.000}s.", (DateTimeOffset.UtcNow - start).TotalSeconds);

                return caseInfoCreated;
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.Failure, ex);
                TraceLog.Append(Severity.Fatal, "Exception in CreateCaseInfo(). Exception details: {0}", ex);
                return false;
            }
        }


        /// <summary>Updates a case info related to a case.</summary>
        /// <param name="caseId">The case ID to add case infos</param>
        /// <param name="createdDate">The date the case was created. Optional.</param>
        /// <param name="caseTitle">A title, for example "case"</param>
        /// <param name="caseDescription">A description, for example "very suspicious case."</param>
        /// <returns>True if the case info was updated. False otherwise.</returns>
        public static Boolean UpdateCaseInfo(int? caseId, DateTimeOffset? createdDate, string caseTitle, string caseDescription)
        {
            if (!UserConnected) throw new AuthenticationException();

            DateTimeOffset start = DateTimeOffset.Now;

            // DateTimeOffset.MinValue counts as "not given", the same as null. Either one is
            // replaced by the moment the call started.
            if (createdDate == null || createdDate.Value == DateTimeOffset.MinValue) createdDate = start;

            // The "r" pattern writes RFC 1123 text in GMT, so the offset is converted away before
            // sending. For example, 14:30 at +02:00 is sent as "... 12:30:00 GMT", whatever offset
            // the caller passed.
            String createdDateAsUniversalTimeString = createdDate.Value.ToString("r");

            try
            {
                Boolean caseInfoUpdated = _authProxy.UpdateCaseInfo(
                    ClientChunk,
                    (Int32)caseId,
                    createdDateAsUniversalTimeString,
                    caseTitle,
                    caseDescription);

                // The time logged includes only the service call. The date formatting above
                // happens before the try block.
                TraceLog.Append(Severity.Info, "UpdateCaseInfo() took {0:##0.000}s.", (DateTimeOffset.UtcNow - start).TotalSeconds);

                return caseInfoUpdated;
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.Failure, ex);
                TraceLog.Append(Severity.Fatal, "Exception in UpdateCaseInfo(). Exception details: {0}", ex);
                return false;
            }
        }

        /// <summary>Gets the latest comments assiciated with the case. </summary>
        /// <param name="caseId">The case ID. </param>
        /// <returns>The list of latest comments in List format.</returns>
        public static List<CmCaseComment> GetLatestCaseComments(int? caseId)
        {
            if (!UserConnected) throw new AuthenticationException();

            var response = default(DataResponse<ArrayContainer<CmCaseComment>>);

            try
            {
                // A null caseId throws on this cast before any request is sent.
                response = _authProxy.GetLatestCaseComments(ClientChunk, (int)caseId);

            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.Failure, ex);
                return null;
            }

            new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
            if (response.Status != ResponseStatus.Success) return null;

            TraceLog.Append(Severity.Info, "GetLatestCaseComments() took {0:##0.000}s.", response.Duration.TotalSeconds);

            // An empty array from the service gives an empty list. Null is returned only when the
            // call fails.
            return response.Content.Array.ToList();
        }

        /// <summary>Gets the latest links assiciated with the case. </summary>
        /// <param name="caseId">The case ID. </param>
        /// <returns>The list of latest links in List format.</returns>
        public static List<CmCaseLink> GetLatestCaseLinks(int? caseId)
        {
            if (!UserConnected) throw new AuthenticationException();

            var response = default(DataResponse<ArrayContainer<CmCaseLink>>);

            try
            {
                response = _authProxy.GetLatestCaseLinks(ClientChunk, (int)caseId);
            }
            catch (MessagingException ex)
            {
                new MessagingError(ResponseStatus.Failure, ex);
                return null;
            }

            new MessagingError(response.Status, response.Exception, response.Message, response.ExtraValue);
            if (response.Status != ResponseStatus.Success) return null;

            TraceLog.Append(Severity.Info, "GetLatestCaseLinks() took {0:##0.000}s.", response.Duration.TotalSeconds);

            // An empty array from the service gives an empty list. Null is returned only when the
            // call fails.
            return response.Content.Array.ToList();
        }
    }
}
