/*
 * Wraps a remote SOAP service in typed client methods. Each method packs its arguments into an
 * object array in the declared parameter order, calls the inherited Invoke with the operation
 * name, and converts the first element of the returned array to the declared result type. Some
 * methods check their arguments first and throw before any request is sent. Transport,
 * serialization and SOAP faults are mostly rethrown as MessagingException with the original as the
 * inner exception, but some methods catch every exception, a few have no WebException clause, and
 * the generic data-set fetch catches nothing. The only instance state is what the constructor sets
 * (endpoint, proxy, decompression, timeout and a server version string fetched during
 * construction), and every call shares it.
 */
namespace Com.Sydevan.GET.MessagingLayer
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Net;
    using System.Data;
    using System.Data.SqlClient;
    using Com.Sydevan.Utilities;
    using Com.Sydevan.GET.AdminLayer;
    using Com.Sydevan.GET.BusinessLayer;
    using Com.Sydevan.GET.BusinessLayer.CaseManagement;
    using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
    using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
    using Com.Sydevan.GET.BusinessLayer.Communication;
    using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
    using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
    using Com.Sydevan.GET.BusinessLayer.Admin;
    using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
    using Com.Sydevan.GET.BusinessLayer.Communication.Upload;
    using Com.Sydevan.GET.BusinessLayer.Helpers;
    using Com.Sydevan.GET.BusinessLayer.Other;
    using Com.Sydevan.GET.BusinessLayer.Security;
    using Com.Sydevan.GET.ConfigurationLayer;
    using Com.Sydevan.GET.Exceptions;

    /// <summary>
    /// The binding name and namespace in this attribute must agree with the SoapDocumentMethod
    /// attribute on each method. Invoke uses those per-method attributes to build the wrapped
    /// literal request envelope and to read the response.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "AuthServiceSoap", Namespace = "http://GET.sydevan.com/")]
    public class AuthServiceProxy : System.Web.Services.Protocols.SoapHttpClientProtocol
    {

        /// <summary>
        /// Holds the server version string that the constructor fetches through GetVersion. The
        /// Version property parses it only when read, so a null or non-numeric value fails at that
        /// point and not during construction.
        /// </summary>
        protected string version;

        /// <summary>
        /// Asks the service whether a case exists. caseId.Value is read while the argument array is
        /// built inside the try, so a null caseId throws InvalidOperationException there and
        /// reaches the caller as a MessagingException, not as an ArgumentException.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/CheckExistsCaseId", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckExistsCaseId(string cid, Nullable<int> caseId)
        {
            // Every catch below rethrows, so this variable is always assigned when the return is
            // reached.
            bool ret;

            try
            {

                // Invoke serializes the array by position against the parameters of this method,
                // so the element order must match the parameter order.
                object[] results = this.Invoke("CheckExistsCaseId", new object[] {
               cid,
               caseId.Value});
                
                // A null result array gives false. Otherwise the first element is unboxed, which
                // throws InvalidCastException if it is not a bool, and no catch clause below
                // handles that type.
                ret = (results == null ? false : (bool)results[0]);
            }
            catch (WebException e)
            {
                // WebException covers transport failures, including a request that runs past the
                // timeout set in the constructor. Wrapping it lets callers handle a single
                // exception type.
                throw new MessagingException("Failed to check if the case exists for the case identifier specified", e);
            }
            catch (InvalidOperationException e)
            {
                // Besides serialization errors, this branch also catches the exception raised by
                // reading Value on a null caseId above.
                throw new MessagingException("Failed to check if the case exists for the case identifier specified", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // A SoapException carries a fault returned by the server. Its fault details stay
                // reachable through the inner exception.
                throw new MessagingException("Failed to check if the case exists for the case identifier specified", e);
            }

            // Reached only when Invoke returned. The value is either the server's answer or false
            // for a missing result array.
            return ret;
        }

        /// <summary>
        /// Creates a case on the server and returns the created case entities. Title and
        /// description go through EncodeToBase64String before they are sent, while the other
        /// strings are sent as given. The method checks none of its arguments.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/CreateAndGetCase", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<BusinessLayer.CaseManagement.BusinessEntities.Entities.CmCase>> CreateAndGetCase(string clientid, string typeName, int boId, BusinessLayer.BusinessObjects.BOEntity bo, string title, string description, string opProgId)
        {
            try
            {
                // The two encoding calls run inside the try before Invoke. Anything they throw
                // that is not one of the three caught types reaches the caller unwrapped.
                object[] results = this.Invoke("CreateAndGetCase", new object[] {
                        clientid,
                        typeName,
                        boId,
                        bo,
                        title.EncodeToBase64String(),
                        description.EncodeToBase64String(),
                        opProgId});
                // The as cast gives null instead of throwing when the payload has another type. A
                // null return can therefore mean either no result array or an unexpected payload.
                return results != null ? results[0] as BusinessLayer.Communication.DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.ArrayContainer<Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities.CmCase>> : null;
            }
            catch (WebException e)
            {
                // All three failure kinds use this same text, so only the inner exception tells a
                // network error from a serialization error or a server fault.
                throw new MessagingException("Failed to create case", e);
            }
            catch (InvalidOperationException e)
            {
                // Serialization of the BOEntity argument happens inside Invoke, so errors in it
                // surface through this branch.
                throw new MessagingException("Failed to create case", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // A fault raised by the server while it creates the case arrives here, wrapped
                // with the same text as the other two branches.
                throw new MessagingException("Failed to create case", e);
            }
        }

        /// <summary>
        /// Sends mask, mode and conclusion strings for a case and returns the server's bool. caseId
        /// is put into the array as a boxed nullable, so a null value is sent as null instead of
        /// being rejected locally.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/CreateBlackWhiteListCase", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CreateBlackWhiteListCase(string clientId, Nullable<int> caseId, string mask, string mode, string caseConclusion)
        {
            bool ret;

            try
            {
                // The argument order clientId, caseId, mask, mode, caseConclusion must match the
                // parameter list, because Invoke maps the array by position.
                object[] results = this.Invoke("CreateBlackWhiteListCase", new object[] {
                        clientId,
                        caseId,
                        mask,
                        mode,
                        caseConclusion
                    });
                // Same rule as the other bool-returning calls: a missing array gives false, and a
                // non-bool first element throws an InvalidCastException that is not wrapped.
                ret = results != null ? (bool)results[0] : false;
            }
            catch (WebException e)
            {
                // The text is the same for all three failure types, and the inner exception keeps
                // the original type and stack.
                throw new MessagingException("Failed to update the case", e);
            }
            catch (InvalidOperationException e)
            {
                throw new MessagingException("Failed to update the case", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                throw new MessagingException("Failed to update the case", e);
            }

            // False can mean either that the server said no or that the result array was missing.
            // Callers cannot tell these apart from the return value.
            return ret;
        }

        /// <summary>
        /// Creates case info with a DateTimeOffset creation date. Unlike UpdateCaseInfo, title and
        /// description are sent as plain strings here, without Base64 encoding.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/CreateCaseInfo", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CreateCaseInfo(string cid, int caseId, System.DateTimeOffset createdDate, string caseTitle, string caseDescription)
        {
            bool ret;

            try
            {
                // The parameters are all non-nullable value types or strings. The only null that
                // can appear in this array is a null string, which the method sends without
                // checking.
                object[] results = this.Invoke("CreateCaseInfo", new object[] {
                        cid,
                        caseId,
                        createdDate,
                        caseTitle,
                        caseDescription});
                // Unboxing to bool needs the first element to be a boxed bool. A null element
                // throws NullReferenceException, which passes through the catch clauses.
                ret = results != null ? (bool)results[0] : false;
            }
            catch (WebException e)
            {
                // Transport failures, including the configured timeout, end here.
                throw new MessagingException("Failed to create the case info", e);
            }
            catch (InvalidOperationException e)
            {
                throw new MessagingException("Failed to create the case info", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                throw new MessagingException("Failed to create the case info", e);
            }

            // Returns the server's answer, or false when the reply had no result array.
            return ret;
        }

        /// <summary>
        /// Adds a titled link to a case. No argument is checked, and the int caseId cannot be null,
        /// so any validation happens on the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/CreateCaseLink", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CreateCaseLink(string clientId, int caseId, string linkTitle, string link)
        {
            bool ret;

            try
            {
                // linkTitle and link are sent unchanged. Neither is Base64-encoded, unlike the
                // title handling in CreateAndGetCase and UpdateCaseInfo.
                object[] results = this.Invoke("CreateCaseLink", new object[] {
               clientId,
               caseId,
               linkTitle,
               link});
                // A missing result array gives false.
                ret = results != null ? (bool)results[0] : false;
            }
            catch (WebException e)
            {
                // Every failure branch of this method uses the same message.
                throw new MessagingException("Failed to create the case link", e);
            }
            catch (InvalidOperationException e)
            {
                throw new MessagingException("Failed to create the case link", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                throw new MessagingException("Failed to create the case link", e);
            }

            // The bool reports the server's result. Exceptions, not false, signal transport or
            // serialization problems.
            return ret;
        }

        /// <summary>
        /// Adds a titled comment to a case. It follows the same pattern as CreateCaseLink: no local
        /// checks and a bool result.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/CreateCmCaseComment", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CreateCmCaseComment(string clientId, int caseId, string commentTitle, string comment)
        {
            bool ret;

            try
            {
                // Comment title and text are sent as raw strings.
                object[] results = this.Invoke("CreateCmCaseComment", new object[] {
               clientId,
               caseId,
               commentTitle,
               comment});
                // The null-array check guards only the array itself; a null first element would
                // still fail to unbox.
                ret = results != null ? (bool)results[0] : false;
            }
            catch (WebException e)
            {
                // Wraps network failures and timeouts for the comment call.
                throw new MessagingException("Failed to create case comment", e);
            }
            catch (InvalidOperationException e)
            {
                throw new MessagingException("Failed to create case comment", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                throw new MessagingException("Failed to create case comment", e);
            }

            // True only when the server returned true.
            return ret;
        }

        /// <summary>
        /// Deletes a named case-management filter. Both strings are checked with IsNullOrEmpty
        /// before any request, so null and empty strings fail fast with ArgumentException, while
        /// whitespace-only values still go to the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/DeleteCaseManagementUserFilter", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<BooleanContent> DeleteCaseManagementUserFilter(string clientId, string filterName)
        {
            // Stays null unless the reply holds exactly one element.
            DataResponse<BooleanContent> ret = null;

            // The client identifier is checked first, so when both arguments are empty the caller
            // sees the client message.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException("Client identifier must be informed.");
            }
            // Only null or empty names are rejected here; whitespace-only names pass.
            if (string.IsNullOrEmpty(filterName))
            {
                throw new ArgumentException("Case management filter name must be informed.");
            }

            try
            {
                // Reached only after both checks pass, so no request is sent for invalid input.
                object[] results = this.Invoke("DeleteCaseManagementUserFilter", new object[] {
                        clientId, 
                        filterName});

                // Only a one-element reply is read. results is not checked for null first, so a
                // null array would throw NullReferenceException, which none of the catch clauses
                // below handle.
                if (results.Length == 1)
                {
                    // This is a direct cast, so a payload of another type throws
                    // InvalidCastException instead of giving null.
                    ret = (DataResponse<BooleanContent>)results[0];
                }
            }
            catch (WebException e)
            {
                // Network and timeout failures during the delete end here.
                throw new MessagingException("Failed to delete case management user filter", e);
            }
            catch (InvalidOperationException e)
            {
                throw new MessagingException("Failed to delete case management user filter", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                throw new MessagingException("Failed to delete case management user filter", e);
            }

            // Null when the reply length was not one; otherwise the server's response object.
            return ret;
        }

        /// <summary>
        /// Fetches a table of the comments and links recorded for one case. Both arguments are
        /// checked before the request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetAllCommentsAndLinksToDate", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<System.Data.DataTable> GetAllCommentsAndLinksToDate(string clientId, Nullable<int> caseId)
        {
            // Null and empty client identifiers are both rejected.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException("Client identifier must be informed.");
            }
            // A null caseId is rejected here, so the value placed in the request always has a
            // value.
            if (caseId == null)
            {
                throw new ArgumentException("Case identifier must be informed.");
            }

            try
            {
                // caseId is boxed from the nullable; because of the check above, this is always a
                // boxed int.
                object[] results = this.Invoke("GetAllCommentsAndLinksToDate", new object[] {
                        clientId, 
                        caseId});

                // The as cast gives null when the payload is not a DataResponse of DataTable, and
                // a null array also gives null.
                return results != null ? results[0] as DataResponse<System.Data.DataTable> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures, including the timeout configured in the constructor.
                throw new MessagingException("Failed to retrieve cases and comments for the case identifier specified ", e);
            }
            catch (InvalidOperationException e)
            {
                // Serialization errors for the DataTable payload surface through this branch.
                throw new MessagingException("Failed to retrieve cases and comments for the case identifier specified", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Server-side faults for this query are wrapped here.
                throw new MessagingException("Failed to retrieve cases and comments for the case identifier specified", e);
            }
        }

        /// <summary>
        /// Fetches a comments table for a case without any local checks. A null caseId is sent to
        /// the server as null.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseCommentsTable", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<System.Data.DataTable> GetCaseCommentsTable(string clientId, Nullable<int> caseId)
        {
            try
            {
                // No validation happens before this call, so empty or null arguments reach the
                // server unchanged.
                object[] results = this.Invoke("GetCaseCommentsTable", new object[] {
               clientId,
               caseId});

                // A null array or a payload of another type both give null.
                return results != null ? results[0] as DataResponse<System.Data.DataTable> : null;
            }
            catch (WebException e)
            {
                // The message names a comments list; the inner exception shows the actual cause.
                throw new MessagingException("Failed to get latest case comments list", e);
            }
            catch (InvalidOperationException e)
            {
                // Deserialization problems with the returned table land here.
                throw new MessagingException("Failed to get latest case comments list", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // A server fault is wrapped with the same text as the other two branches.
                throw new MessagingException("Failed to get latest case comments list", e);
            }
        }

        /// <summary>
        /// Fetches the case entity for one identifier. As in CheckExistsCaseId, caseId.Value is
        /// read inside the try, so a null caseId becomes a wrapped InvalidOperationException and
        /// not an ArgumentException.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseInformation", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<BusinessLayer.CaseManagement.BusinessEntities.Entities.CmCase>> GetCaseInformation(string clientId, Nullable<int> caseId)
        {
            try
            {
                // Only the underlying int is sent, unlike the sibling methods that box the
                // nullable itself.
                object[] results = this.Invoke("GetCaseInformation", new object[] {
                        clientId, 
                        caseId.Value});

                // The as cast returns null on a type mismatch instead of throwing.
                return results != null ? results[0] as DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.ArrayContainer<Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities.CmCase>> : null;
            }
            catch (WebException e)
            {
                // Transport failures, including the timeout, end here.
                throw new MessagingException("Failed to get case information", e);
            }
            catch (InvalidOperationException e)
            {
                // Both serialization errors and the null caseId case reach this branch.
                throw new MessagingException("Failed to get case information", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Server faults for this call are wrapped here.
                throw new MessagingException("Failed to case information", e);
            }
        }

        /// <summary>
        /// Fetches role rights for a role type. roleTypeId may be null and is sent as null.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseManagementRoleRightsFunctions", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<BusinessLayer.CaseManagement.BusinessEntities.Entities.CmRoleRight>> GetCaseManagementRoleRightsFunctions(string clientId, Nullable<int> roleTypeId)
        {
            try
            {
                // No argument is checked, so a null or empty client identifier goes to the server
                // as given.
                object[] results = this.Invoke("GetCaseManagementRoleRightsFunctions", new object[] {
                        clientId,
                        roleTypeId});

                // The typed response holds an array container of role-right entities; a mismatched
                // payload gives null.
                return results != null ? results[0] as DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.ArrayContainer<Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities.CmRoleRight>> : null;
            }
            catch (WebException e)
            {
                // Network failures for this lookup end here.
                throw new MessagingException("Failed to Get case management role rights Functions", e);
            }
            catch (InvalidOperationException e)
            {
                // Serialization errors end here.
                throw new MessagingException("Failed to Get case management role rights Functions", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Server faults end here.
                throw new MessagingException("Failed to Get case management role rights Functions", e);
            }
        }

        /// <summary>
        /// Fetches state actions for a role type. Argument handling matches the role-rights call:
        /// nothing is checked and null passes through.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseManagementStateActions", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<BusinessLayer.CaseManagement.BusinessEntities.Entities.CmStateAction>> GetCaseManagementStateActions(string clientId, Nullable<int> roleTypeId)
        {
            try
            {
                // The nullable roleTypeId is boxed, so a null value is sent as null.
                object[] results = this.Invoke("GetCaseManagementStateActions", new object[] {
                        clientId,
                        roleTypeId});

                // Returns null when the reply is missing or has another type.
                return results != null ? results[0] as DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.ArrayContainer<Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities.CmStateAction>> : null;
            }
            catch (WebException e)
            {
                // Transport failures and timeouts are wrapped here.
                throw new MessagingException("Failed to Get Case Management State Actions", e);
            }
            catch (InvalidOperationException e)
            {
                // Serialization failures are wrapped here.
                throw new MessagingException("Failed to Get Case Management State Actions", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Server faults are wrapped here.
                throw new MessagingException("Failed to Get Case Management State Actions", e);
            }
        }

        /// <summary>
        /// Fetches saved case-management filters for a client, optionally narrowed by user program
        /// identifiers. Only clientId is checked; userOpIds may be null or empty and is sent as
        /// given.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseManagementUserFilters", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<CaseMgmtFilter>> GetCaseManagementUserFilters(
            string clientId, List<string> userOpIds)
        {
            // Null and empty client identifiers are rejected before the request.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException("Client identifier must be informed.");
            }

            try
            {
                // The list is serialized as is, so an empty list and a null list reach the server
                // in different forms.
                object[] results = this.Invoke(
                    "GetCaseManagementUserFilters",
                    new object[] {clientId, userOpIds});

                // This is a direct cast, not as: a payload of another type throws
                // InvalidCastException, which is not wrapped, while a null array still gives null.
                return results != null ? 
                    (DataResponse<ArrayContainer<CaseMgmtFilter>>) results[0]
                    : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures for the filter lookup.
                throw new MessagingException(
                    "Failed to retrieve users' filters for the client identifier specified.",
                    e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException(
                    "Failed to retrieve users' filters for the client identifier specified.",
                    e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults; this message differs from the other two only in spacing, so
                // code should not compare the texts.
                throw new MessagingException(
                    "Failed to retrieve  users' filters for the client identifier specified.",
                    e);
            }
        }

        /// <summary>
        /// Fetches one page of cases as a table. Paging values and the filter are not checked here,
        /// so nulls go to the server as they are.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCasesList", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponsePaged<System.Data.DataTable> GetCasesList(string clientId, Nullable<int> pageNumber, Nullable<int> rowsPerPage,CaseMgmtFilter cmFilter)
        {
            try
            {
                // The order clientId, pageNumber, rowsPerPage, cmFilter must match the parameter
                // list.
                object[] results = this.Invoke("GetCasesList", new object[] {
                        clientId,
                        pageNumber,
                        rowsPerPage,
                        cmFilter});

                // The paged response type carries the table; a mismatched payload gives null.
                return results != null ? results[0] as DataResponsePaged<System.Data.DataTable> : null;
            }
            catch (WebException e)
            {
                // The same text as GetWelcomeWindowCasesList, so messages alone cannot tell which
                // list call failed.
                throw new MessagingException("Failed to Get Cases List", e);
            }
            catch (InvalidOperationException e)
            {
                // Serialization problems with the paged table end here.
                throw new MessagingException("Failed to Get Cases List", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Server faults end here.
                throw new MessagingException("Failed to Get Cases List", e);
            }
        }

        /// <summary>
        /// Fetches the latest comments of a case as entities. caseId may be null and is sent as
        /// null.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetLatestCaseComments", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<BusinessLayer.CaseManagement.BusinessEntities.Entities.CmCaseComment>> GetLatestCaseComments(string clientId, Nullable<int> caseId)
        {
            try
            {
                // No local validation happens before the call.
                object[] results = this.Invoke("GetLatestCaseComments", new object[] {
               clientId,
               caseId});
                // The fully qualified type here is the same generic type as in the method
                // signature, so a matching payload comes back unchanged.
                return results != null ? results[0] as BusinessLayer.Communication.DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.ArrayContainer<Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities.CmCaseComment>> : null;
            }
            catch (WebException e)
            {
                // Transport failures and timeouts are wrapped.
                throw new MessagingException("Failed to get latest case comments list", e);
            }
            catch (InvalidOperationException e)
            {
                // Serialization errors are wrapped.
                throw new MessagingException("Failed to get latest case comments list", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Server faults are wrapped.
                throw new MessagingException("Failed to get latest case comments list", e);
            }
        }

        /// <summary>
        /// Fetches the latest links of a case as entities. It has the same shape as
        /// GetLatestCaseComments, including the null pass-through for caseId.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetLatestCaseLinks", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<BusinessLayer.CaseManagement.BusinessEntities.Entities.CmCaseLink>> GetLatestCaseLinks(string clientId, Nullable<int> caseId)
        {
            try
            {
                // Both arguments are sent unchecked.
                object[] results = this.Invoke("GetLatestCaseLinks", new object[] {
               clientId,
               caseId});
                // A missing array or another payload type gives null.
                return results != null ? results[0] as BusinessLayer.Communication.DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.ArrayContainer<Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities.CmCaseLink>> : null;
            }
            catch (WebException e)
            {
                // Uses the same failure text as GetLatestCaseComments, so the stack trace of the
                // inner exception shows which call failed.
                throw new MessagingException("Failed to get latest case comments list", e);
            }
            catch (InvalidOperationException e)
            {
                // Serialization failures end here.
                throw new MessagingException("Failed to get latest case comments list", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Server faults end here.
                throw new MessagingException("Failed to get latest case comments list", e);
            }
        }

        /// <summary>
        /// Fetches the state actions that lead to a target state for a case. Both ids are nullable
        /// and sent as given.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetNextStateActionByTargetStateId", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<BusinessLayer.CaseManagement.BusinessEntities.Entities.CmStateAction>> GetNextStateActionByTargetStateId(string clientId, Nullable<int> caseId, Nullable<int> stateId)
        {
            try
            {
                // The three arguments go in the order clientId, caseId, stateId.
                object[] results = this.Invoke("GetNextStateActionByTargetStateId", new object[] {
               clientId,
               caseId,
               stateId});
                // Returns null on a missing or mismatched payload.
                return results != null ? results[0] as BusinessLayer.Communication.DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.ArrayContainer<Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities.CmStateAction>> : null;
            }
            catch (WebException e)
            {
                // Transport failures for this lookup end here.
                throw new MessagingException("Failed to get next state actions list", e);
            }
            catch (InvalidOperationException e)
            {
                // Serialization failures end here.
                throw new MessagingException("Failed to get next state actions list", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Server faults end here.
                throw new MessagingException("Failed to get next state actions list", e);
            }
        }


        /// <summary>
        /// Fetches a page of outstanding cases. The filter and both paging values are required and
        /// are checked in a fixed order: filter, rows per page, page number. clientId is not
        /// checked.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetOutstandingCasesList", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponsePaged<System.Data.DataTable> GetOutstandingCasesList(string clientId, Nullable<int> pageNumber, Nullable<int> rowsPerPage, CaseMgmtFilter cmFilter)
        {

            // Checked first: with a null filter and null paging values, the caller sees the filter
            // message.
            if (cmFilter == null)
            {
                throw new ArgumentException("Filter option must be informed.");
            }
            // Only presence is checked, so zero or negative row counts still reach the server.
            if (!rowsPerPage.HasValue)
            {
                throw new ArgumentException("Input parameter 'rows Per Page' must be informed.");
            }
            // Only presence is checked; the range of the page number is left to the server.
            if (!pageNumber.HasValue)
            {
                throw new ArgumentException("Input parameter 'page number' must be informed.");
            }

            try
            {
                // After the checks, both paging values are boxed ints that are never null.
                object[] results = this.Invoke("GetOutstandingCasesList", new object[] {
                        clientId,
                        pageNumber,
                        rowsPerPage,
                        cmFilter});

                // A missing array or another payload type gives null.
                return results != null ? results[0] as DataResponsePaged<System.Data.DataTable> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures and timeouts.
                throw new MessagingException("Failed to Get Outstanding Cases List", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to Get Outstanding Cases List", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to Get Outstanding Cases List", e);
            }
        }

        /// <summary>
        /// Fetches a page of unassigned cases. The checks match GetOutstandingCasesList in both
        /// content and order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetUnassignedCasesList", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponsePaged<System.Data.DataTable> GetUnassignedCasesList(string clientId, Nullable<int> pageNumber, Nullable<int> rowsPerPage, CaseMgmtFilter cmFilter)
        {
            // With every argument missing, this is the first exception raised.
            if (cmFilter == null)
            {
                throw new ArgumentException("Filter option must be informed.");
            }
            // Zero and negative values pass this presence check.
            if (!rowsPerPage.HasValue)
            {
                throw new ArgumentException("Input parameter 'rows Per Page' must be informed.");
            }
            // Checked last, so it is reported only when the filter and row count are present.
            if (!pageNumber.HasValue)
            {
                throw new ArgumentException("Input parameter 'page number' must be informed.");
            }

            try
            {
                // Reached only with a filter and both paging values present.
                object[] results = this.Invoke("GetUnassignedCasesList", new object[] {
                        clientId,
                        pageNumber,
                        rowsPerPage,
                        cmFilter});

                // Returns null on a missing or mismatched payload.
                return results != null ? results[0] as DataResponsePaged<System.Data.DataTable> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get unassigned cases list", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get unassigned cases list", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get unassigned cases list", e);
            }
        }

        /// <summary>
        /// Fetches a table of users that a case can be assigned to for one program identifier. Both
        /// strings must be non-null and non-empty.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetUsersForAssign", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<System.Data.DataTable> GetUsersForAssign(string clientId, string caseOpProgId)
        {
            // Null and empty client identifiers are rejected first.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException("Client identifier must be informed.");
            }
            // Checked after the client, so the client message wins when both are empty.
            if (string.IsNullOrEmpty(caseOpProgId))
            {
                throw new ArgumentException("Case operational program must be provided.");
            }

            try
            {
                // Sent only when both strings have content.
                object[] results = this.Invoke("GetUsersForAssign", new object[] {
                        clientId, 
                        caseOpProgId});

                // The as cast gives null on a type mismatch.
                return results != null ? results[0] as DataResponse<System.Data.DataTable> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException(
                    "Failed to retrieve users for assign action.", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException(
                    "Failed to retrieve users for assign action.", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException(
                    "Failed to retrieve users for assign action.", e);
            }
        }

        /// <summary>
        /// Asks whether a case already exists for a business object id. Its failure messages are
        /// the same as SessionExists, so the inner exception identifies the call.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/IsCaseCreatedForBo", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<BooleanContent> IsCaseCreatedForBo(string cid, int boId)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<BooleanContent> dataResponse = null; 
            // No argument is checked before the request.
            try
            {
                // boId is a plain int, so it is always sent with a value.
                object[] results = this.Invoke("IsCaseCreatedForBo", new object[] {
               cid,
               boId});
                // results is read without a null check; a null array would throw an unwrapped
                // NullReferenceException.
                if (results.Length == 1)
                {
                    // A direct cast, so a payload of another type throws InvalidCastException.
                    dataResponse = (DataResponse<BooleanContent>)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get session status", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get session status", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get session status", e);
            }

            // Null when the reply length was not one.
            return dataResponse;
        }

        /// <summary>
        /// Saves a named case-management filter. The client identifier, the filter object and the
        /// filter's name are checked in that order before sending.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/SaveCaseManagementUserFilter", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<BooleanContent> SaveCaseManagementUserFilter(string clientId, CaseMgmtFilter cmFilter)
        {
            // Stays null unless the reply has exactly one element.
            DataResponse<BooleanContent> ret = null;

            // This check runs first.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException("Client identifier must be informed.");
            }
            // A null filter fails here, before its FilterName is read, so no
            // NullReferenceException can come from the next check.
            if (cmFilter == null)
            {
                throw new ArgumentException("Case management filter must be provided.");
            }
            // Null and empty names are rejected; whitespace-only names pass.
            if (string.IsNullOrEmpty(cmFilter.FilterName))
            {
                throw new ArgumentException("Case management filter name must be informed.");
            }

            try
            {
                // Sent only when the client identifier and the filter name are present.
                object[] results = this.Invoke("SaveCaseManagementUserFilter", new object[] {
                        clientId, 
                        cmFilter});

                // The array is not null-checked before Length is read.
                if (results.Length == 1)
                {
                    // A direct cast, so a mismatched payload throws instead of giving null.
                    ret = (DataResponse<BooleanContent>)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to save case management user filter", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures, including problems serializing the filter object.
                throw new MessagingException("Failed to save case management user filter", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to save case management user filter", e);
            }

            // Null when the reply did not have exactly one element.
            return ret;
        }

        /// <summary>
        /// Updates a case comment and returns the server's bool. The arguments match
        /// CreateCmCaseComment, and no checks happen here.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/UpdateCaseComment", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateCaseComment(string clientId, int caseId, string commentTitle, string comment)
        {
            bool ret;

            try
            {
                // Title and text are sent as raw strings.
                object[] results = this.Invoke("UpdateCaseComment", new object[] {
               clientId,
               caseId,
               commentTitle,
               comment});
                // A missing array gives false; a non-bool element throws an unwrapped
                // InvalidCastException.
                ret = results != null ? (bool)results[0] : false;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to update the case comment", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to update the case comment", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to update the case comment", e);
            }

            // True only when the server returned true.
            return ret;
        }

        /// <summary>
        /// Updates case info. The creation date travels as a caller-formatted string, and title and
        /// description are Base64-encoded, unlike CreateCaseInfo, which sends them raw.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/UpdateCaseInfo", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateCaseInfo(string cid, int caseId, string sCreatedDate, string caseTitle, string caseDescription)
        {
            bool ret;

            try
            {
                // The encoding runs inside the try; anything it throws that is not one of the
                // three caught types reaches the caller unwrapped.
                object[] results = this.Invoke("UpdateCaseInfo", new object[] {
                        cid,
                        caseId,
                        sCreatedDate,
                        caseTitle.EncodeToBase64String(),
                        caseDescription.EncodeToBase64String() });
                // A missing array gives false.
                ret = results != null ? (bool)results[0] : false;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to update the case info", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to update the case info", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to update the case info", e);
            }

            // Returns the server's bool, or false when the array was missing.
            return ret;
        }

        /// <summary>
        /// Updates a case link. It mirrors CreateCaseLink and has no local checks.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/UpdateCaseLink", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateCaseLink(string clientId, int caseId, string linkTitle, string link)
        {
            bool ret;

            try
            {
                // Title and link are sent unchanged.
                object[] results = this.Invoke("UpdateCaseLink", new object[] {
               clientId,
               caseId,
               linkTitle,
               link});
                // A missing array gives false.
                ret = results != null ? (bool)results[0] : false;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to update the case Link", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to update the case Link", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to update the case Link", e);
            }

            // Returns the server's bool.
            return ret;
        }

        /// <summary>
        /// Updates a case through one call that carries assignment, text, state, action, list and
        /// reason fields. Only clientId is checked; every nullable and string goes to the server as
        /// given, and title and description are not Base64-encoded here.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/UpdateCmCase", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<BusinessLayer.CaseManagement.BusinessEntities.Entities.CmCase>> UpdateCmCase(string clientId, Nullable<int> caseId, Nullable<int> assignedUserId, string caseTitle, string caseDescription, Nullable<int> stateActionId, Nullable<int> stateId, Nullable<int> actionId, string mask, string mode, string caseConclusion, CmStateChangeReason stateChangeReason)
        {
            // The only local check; an empty identifier never reaches Invoke.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException("Client identifier must be informed.");
            }

            try
            {
                // The twelve elements must stay in the parameter order, because Invoke maps the
                // array by position.
                object[] results = this.Invoke("UpdateCmCase", new object[] {
               clientId,
               caseId,
               assignedUserId,
               caseTitle,
               caseDescription,
               stateActionId,
               stateId,
               actionId,
               mask,
               mode,
               caseConclusion,
               stateChangeReason});
                // Returns the updated case entities, or null on a missing or mismatched payload.
                return results != null ? results[0] as BusinessLayer.Communication.DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.ArrayContainer<Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities.CmCase>> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to update the case", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures, including those of the state change reason object.
                throw new MessagingException("Failed to update the case", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to update the case", e);
            }
        }

        /// <summary>
        /// Fetches the users who created cases within the given program identifiers. The list must
        /// be non-null and non-empty, and it is checked before the client identifier.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseCreatorUsers", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public List<CmUserInfo> GetCaseCreatorUsers(string clientId, List<string> opidList)
        {
            // Runs first, so a caller passing an empty list and an empty client sees the list
            // message.
            if (opidList == null || opidList.Count == 0)
            {
                throw new ArgumentException("Operating program list must be informed.");
            }
            // Null and empty client identifiers are rejected.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException("Client identifier must be informed.");
            }

            try
            {
                // Sent only with a non-empty list.
                object[] results = this.Invoke(
                    "GetCaseCreatorUsers", 
                    new object[] { clientId, opidList});

                // A payload that is not a List of CmUserInfo gives null through the as cast.
                return results != null ? results[0] as List<CmUserInfo> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException(
                    "Failed to retrieve users that created a case.", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException(
                    "Failed to retrieve users that created a case.", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException(
                    "Failed to retrieve users that created a case.", e);
            }
        }

        /// <summary>
        /// Fetches the users who updated cases within the given programs. Checks, their order and
        /// the failure texts are the same as GetCaseCreatorUsers, so the inner exception's stack
        /// trace identifies the call.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetUpdatedByUsers", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public List<CmUserInfo> GetUpdatedByUsers(string clientId, List<string> opidList)
        {
            // An empty or null list fails before the client identifier is looked at.
            if (opidList == null || opidList.Count == 0)
            {
                throw new ArgumentException("Operating program list must be informed.");
            }
            // Null and empty identifiers are rejected.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException("Client identifier must be informed.");
            }

            try
            {
                // Sent only after both checks pass.
                object[] results = this.Invoke(
                    "GetUpdatedByUsers",
                    new object[] { clientId, opidList});

                // A null array or another payload type gives null.
                return results != null ? results[0] as List<CmUserInfo> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException(
                    "Failed to retrieve users that created a case.", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException(
                    "Failed to retrieve users that created a case.", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException(
                    "Failed to retrieve users that created a case.", e);
            }
        }

        /// <summary>
        /// Fetches the users who are assigned to any case for this client.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetUsersAssignedToCases", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public List<CmUserInfo> GetUsersAssignedToCases(string clientId)
        {
            // The only argument, and it must be non-empty.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException("Client identifier must be informed.");
            }

            try
            {
                // A single-element argument array.
                object[] results = this.Invoke(
                    "GetUsersAssignedToCases",
                    new object[] {clientId});

                // The as cast returns null on a type mismatch.
                return results != null ? results[0] as List<CmUserInfo> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException(
                    "Failed to retrieve users assigned.", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException(
                    "Failed to retrieve users assigned.", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults; the text differs only by a trailing period from the other
                // branches.
                throw new MessagingException(
                    "Failed to retrieve users assigned..", e);
            }
        }

        /// <summary>
        /// Checks whether a user is assigned to a case and returns that user's info. All three
        /// arguments are required and are checked in declaration order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(
            "http://GET.sydevan.com/CheckAndGetUserAssignedToCase", 
            RequestNamespace = "http://GET.sydevan.com/",
            ResponseNamespace = "http://GET.sydevan.com/",
            Use = System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<UserInfo> CheckAndGetUserAssignedToCase(string clientId, Nullable<int> userId, Nullable<int> caseId)
        {
            // Stays null if the reply is missing or of another type.
            DataResponse<UserInfo> ret = null; 
            
            // Checked first.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException("Client identifier must be informed.");
            }
            // Only presence is checked.
            if (!userId.HasValue)
            {
                throw new ArgumentException("User identifier must be provided.");
            }
            // Checked last, so it is reported only when the client and user are present.
            if (!caseId.HasValue)
            {
                throw new ArgumentException("Case identifier must be provided.");
            }

            try
            {
                // Unqualified Invoke is the same inherited method that the other calls reach
                // through this.
                object[] results = Invoke(
                    "CheckAndGetUserAssignedToCase",
                    new object[] { clientId, userId, caseId });

                // Both a null array and a mismatched payload give null.
                ret = results != null ? results[0] as DataResponse<UserInfo> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException(
                    "Failed to retrieve user assigned to the specified case.", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException(
                    "Failed to retrieve user assigned to the specified case.", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException(
                    "Failed to retrieve user assigned to the specified case.", e);
            }

            // The user info response, or null.
            return ret;
        }

        /// <summary>
        /// Records a state change reason for a case. The client identifier and reason object are
        /// required. The failure texts speak of retrieving an assigned user, so the inner exception
        /// is the reliable guide to what failed.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(
            "http://GET.sydevan.com/CmCreateCaseStateChangeReason",
            RequestNamespace = "http://GET.sydevan.com/",
            ResponseNamespace = "http://GET.sydevan.com/",
            Use = System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<BooleanContent> CmCreateCaseStateChangeReason(string clientId, CmStateChangeReason stateChangeReason)
        {
            // Stays null on a missing or mismatched reply.
            DataResponse<BooleanContent> ret = null;

            // Null and empty client identifiers are rejected.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException("Client identifier must be informed.");
            }
            // A null reason object is rejected before any request.
            if (stateChangeReason == null)
            {
                throw new ArgumentException("Case state change reason data must be provided.");
            }

            try
            {
                // The reason object is serialized by Invoke, so its public shape must match what
                // the service expects.
                object[] results = Invoke(
                    "CmCreateCaseStateChangeReason",
                    new object[] {clientId, stateChangeReason});

                // The as cast gives null on a mismatch.
                ret = results != null ? results[0] as DataResponse<BooleanContent> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException(
                    "Failed to retrieve user assigned to the specified case.", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException(
                    "Failed to retrieve user assigned to the specified case.", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException(
                    "Failed to retrieve user assigned to the specified case.", e);
            }

            // The boolean response, or null.
            return ret;
        }

        /// <summary>
        /// Updates a stored state change reason. The checks match the create call, and the three
        /// failure branches use two different texts, so callers should not match on messages.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(
            "http://GET.sydevan.com/CmUpdateCaseStateChangeReason",
            RequestNamespace = "http://GET.sydevan.com/",
            ResponseNamespace = "http://GET.sydevan.com/",
            Use = System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<BooleanContent> CmUpdateCaseStateChangeReason(string clientId, CmStateChangeReason stateChangeReason)
        {
            // Stays null on a missing or mismatched reply.
            DataResponse<BooleanContent> ret = null;

            // Checked first.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException("Client identifier must be informed.");
            }
            // A null reason is rejected here.
            if (stateChangeReason == null)
            {
                throw new ArgumentException("State change reason data must be informed.");
            }

            try
            {
                // Sends the client identifier and the reason object.
                object[] results = Invoke(
                    "CmUpdateCaseStateChangeReason",
                    new object[] {clientId, stateChangeReason});

                // A null array or another type gives null.
                ret = results != null ? results[0] as DataResponse<BooleanContent> : null;
            }
            catch (WebException e)
            {
                // The transport failure text differs from the serialization and fault branches
                // below.
                throw new MessagingException(
                    "Failed to create a state change reason.", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException(
                    "Failed to retrieve user assigned to the specified case.", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException(
                    "Failed to retrieve user assigned to the specified case.", e);
            }

            // The boolean response, or null.
            return ret;
        }

        /// <summary>
        /// Asks whether the current session's user is assigned to a case. The case identifier is a
        /// nullable 64-bit value here, unlike the int identifiers used by most other calls.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(
            "http://GET.sydevan.com/IsUserAssignedToCase",
            RequestNamespace = "http://GET.sydevan.com/",
            ResponseNamespace = "http://GET.sydevan.com/",
            Use = System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<BooleanContent> IsUserAssignedToCase(string clientId, Nullable<Int64> caseId)
        {
            // Stays null on a missing or mismatched reply.
            DataResponse<BooleanContent> ret = null; 
            
            // Null and empty client identifiers are rejected.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException("Client identifier must be informed.");
            }
            // A missing case identifier is rejected before sending.
            if (!caseId.HasValue)
            {
                throw new ArgumentException("Case identifier must be provided.");
            }

            try
            {
                // The nullable long is boxed; after the check it always holds a value.
                object[] results = Invoke(
                    "IsUserAssignedToCase",
                    new object[] { clientId, caseId });

                // The as cast gives null on a mismatch.
                ret = results != null ? results[0] as DataResponse<BooleanContent> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException(
                    "Failed to determine if the logged user is assigned to the specified case.", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException(
                    "Failed to determine if the logged user is assigned to the specified case.", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException(
                    "Failed to determine if the logged user is assigned to the specified case.", e);
            }

            // The boolean response, or null.
            return ret;
        }

        /// <summary>
        /// Asks whether the current session's user is a supervisor. It takes and checks a nullable
        /// 64-bit case identifier the same way as IsUserAssignedToCase.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(
            "http://GET.sydevan.com/IsUserSupervisor",
            RequestNamespace = "http://GET.sydevan.com/",
            ResponseNamespace = "http://GET.sydevan.com/",
            Use = System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<BooleanContent> IsUserSupervisor(string clientId, Nullable<Int64> caseId)
        {
            // Stays null on a missing or mismatched reply.
            DataResponse<BooleanContent> ret = null; 
            
            // Checked first.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException("Client identifier must be informed.");
            }
            // A case identifier must be present even though the question is about the user.
            if (!caseId.HasValue)
            {
                throw new ArgumentException("Case identifier must be provided.");
            }

            try
            {
                // Sends the client identifier and the boxed case identifier.
                object[] results = Invoke(
                    "IsUserSupervisor",
                    new object[] { clientId, caseId });

                // A null array or another type gives null.
                ret = results != null ? results[0] as DataResponse<BooleanContent> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException(
                    "Failed to determine if the logged user is a supervisor.", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException(
                    "Failed to determine if the logged user is a supervisor.", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException(
                    "Failed to determine if the logged user is a supervisor.", e);
            }

            // The boolean response, or null.
            return ret;
        }

        /// <summary>
        /// Fetches case-management details of a user. Only clientId is checked; requiredUserId and
        /// caseId may be null and are sent as null.
        /// </summary>
        [SoapDocumentMethod(
            "http://GET.sydevan.com/GetUserDetails",
            RequestNamespace = "http://GET.sydevan.com/",
            ResponseNamespace = "http://GET.sydevan.com/",
            Use = System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<CmUserInfo> GetUserDetails(string clientId, Nullable<Int64> requiredUserId, Nullable<int> caseId)
        {
            // This initial object is replaced by the assignment below on every path that returns,
            // so callers never receive it.
            DataResponse<CmUserInfo> ret =  new DataResponse<CmUserInfo>();
            
            // Null and empty identifiers are rejected.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentException("Client identifier must be informed.");
            }

            try
            {
                // Both nullable ids are boxed as they are.
                object[] results = Invoke(
                    "GetUserDetails",
                    new object[] { clientId, requiredUserId, caseId });

                // A null array or another payload type gives null.
                ret = results != null ? results[0] as DataResponse<CmUserInfo> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException(
                    "Failed to retrieve the logged user information.", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException(
                    "Failed to retrieve the logged user information.", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException(
                    "Failed to retrieve the logged user information.", e);
            }

            // The user details response, or null.
            return ret;
        }

        /// <summary>
        /// Fetches a page of the oldest outstanding cases. Only the paging values are required;
        /// unlike GetOutstandingCasesList, a null filter is sent to the server unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetOldestOutstandingCases", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponsePaged<System.Data.DataTable> GetOldestOutstandingCases(string clientId, Nullable<int> pageNumber, Nullable<int> rowsPerPage, CaseMgmtFilter cmFilter)
        {

            // Checked first; zero and negative values pass.
            if (!rowsPerPage.HasValue)
            {
                throw new ArgumentException("Input parameter 'rows Per Page' must be informed.");
            }
            // Checked second.
            if (!pageNumber.HasValue)
            {
                throw new ArgumentException("Input parameter 'page number' must be informed.");
            }

            try
            {
                // clientId and cmFilter are sent without checks.
                object[] results = this.Invoke("GetOldestOutstandingCases", new object[] {
                        clientId,
                        pageNumber,
                        rowsPerPage,
                        cmFilter});

                // Null on a missing or mismatched payload.
                return results != null ? results[0] as DataResponsePaged<System.Data.DataTable> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to Get oldest Outstanding Cases List", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to Get oldest Outstanding Cases List", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to Get oldest Outstanding Cases List", e);
            }
        }

        /// <summary>
        /// Fetches per-user statistics of outstanding cases, ordered by a numeric selector that the
        /// server interprets. Only orderBy is required.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetUsersWithMostOutStandingCasesStats", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<System.Data.DataTable> GetUsersWithMostOutStandingCasesStats(string clientId, Nullable<int> orderBy, CaseMgmtFilter cmFilter)
        {
            // Only presence is checked; the meaning and range of the value are left to the server.
            if (!orderBy.HasValue)
            {
                throw new ArgumentException("Input parameter 'order by' must be informed.");
            }

            try
            {
                // A null filter or client identifier goes to the server as given.
                object[] results = this.Invoke("GetUsersWithMostOutStandingCasesStats", new object[] {
                        clientId,
                        orderBy,
                        cmFilter});

                // Null on a missing or mismatched payload.
                return results != null ? results[0] as DataResponse<System.Data.DataTable> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to Get most Outstanding Cases users statistics table", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to Get most Outstanding Cases users statistics table", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to Get most Outstanding Cases users statistics table", e);
            }
        }

        /// <summary>
        /// Fetches totals for the users with the most outstanding cases. The filter object must be
        /// present, but its contents are not checked here.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/TotalsFromUsersWithMostOutstEntityBasedStats", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<System.Data.DataTable> TotalsFromUsersWithMostOutstEntityBasedStats(string clientId, CaseMgmtFilter cmFilter)
        {
            // The message mentions the filter's options, yet only null is tested.
            if (cmFilter == null)
            {
                throw new ArgumentException("Input parameter 'filter' and its options must be informed.");
            }

            try
            {
                // clientId is sent unchecked.
                object[] results = this.Invoke("TotalsFromUsersWithMostOutstEntityBasedStats", new object[] {
                        clientId,
                        cmFilter});

                // Null on a missing or mismatched payload.
                return results != null ? results[0] as DataResponse<System.Data.DataTable> : null;
            }
            catch (WebException e)
            {
                // Shares its failure text with GetUsersWithMostOutStandingCasesStats.
                throw new MessagingException("Failed to Get most Outstanding Cases users statistics table", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to Get most Outstanding Cases users statistics table", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to Get most Outstanding Cases users statistics table", e);
            }
        }

        /// <summary>
        /// Fetches a case evolution statistics table over a period split by interval type. The
        /// filter must carry non-empty program and object-type lists and both dates. SqlException
        /// is logged and rethrown, and SOAP faults whose message mentions a timeout get a
        /// translated message.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetEvolutionCasesStatsTablePerLongPeriod", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataTable GetEvolutionCasesStatsTablePerLongPeriod(string clientId, string intervalType, CaseMgmtFilter cmFilter)
        {

            // Null and empty interval types are rejected first.
            if (string.IsNullOrEmpty(intervalType))
            {
                throw new ArgumentException("Input interval type parameter  must be informed.");
            }
            // Checked before any filter property is read, so the later checks cannot hit a null
            // filter.
            if (cmFilter == null)
            {
                throw new ArgumentException("Input filter data must be informed.");
            }
            // Any() from LINQ requires at least one element; a list that is present but empty
            // fails just like a null one.
            if (cmFilter.OpIdList == null || !cmFilter.OpIdList.Any())
            {
                throw new ArgumentException("Input filter operational programs data must be informed.");
            }
            // Same rule for the business object type names.
            if (cmFilter.BoTypeNameList == null || !cmFilter.BoTypeNameList.Any())
            {
                throw new ArgumentException("Input filter business object type list must be informed.");
                
            }
            // Both ends of the date range must be present; their order is not compared here.
            if (!cmFilter.DateFrom.HasValue)
            { 
                throw new ArgumentException("Input filter date from must be informed.");
            }
            // With DateFrom present but DateTo missing, this is the message the caller sees.
            if (!cmFilter.DateTo.HasValue)
            {
                throw new ArgumentException("Input filter date to must be informed.");
            }

            try
            {
                // Sent only after all six checks pass.
                object[] results = this.Invoke("GetEvolutionCasesStatsTablePerLongPeriod", new object[] {
                        clientId,
                        intervalType,
                        cmFilter});

                // Returns the bare DataTable, not a DataResponse wrapper; a mismatched payload
                // gives null.
                return results != null ? results[0] as DataTable : null;
            }
            catch (SqlException e)
            {
                // Logs the full exception text at error severity before rethrowing, so the detail
                // is kept even if a caller discards it.
                TraceLog.Append(Severity.ERROR, "GetEvolutionCasesStatsTablePerLongPeriod() , Exception: {0}", e.ToString());
                // A bare throw keeps the original stack trace and exception type; this branch is
                // not wrapped in MessagingException.
                throw;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get Evolution Cases Statistics table", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get Evolution Cases Statistics table", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Contains is ordinal and case-sensitive, so only the exact substring Timeout
                // triggers the translated message. That new exception carries no inner exception.
                if (e.Message.Contains("Timeout"))
                    throw new MessagingException(TranslationDictionary.TranslateKey("m_SqlTimeOut_Message"));
                // Other SOAP faults are wrapped with a text that names the total and average
                // statistics table.
                throw new MessagingException("Failed to get total and average time cases statistics table", e);
            }
        }

        /// <summary>
        /// Fetches the single-period variant of the evolution statistics. The checks are the same
        /// as the long-period call, and tempTableName is sent unchecked.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetEvolutionCasesStatsTablePerSinglePeriod", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataTable GetEvolutionCasesStatsTablePerSinglePeriod(string clientId, string intervalType, string tempTableName, CaseMgmtFilter cmFilter)
        {

            // Checked first.
            if (string.IsNullOrEmpty(intervalType))
            {
                throw new ArgumentException("Input interval type parameter  must be informed.");
            }
            // Guards the property reads below.
            if (cmFilter == null)
            {
                throw new ArgumentException("Input filter data must be informed.");
            }
            // An empty list fails as well as a null one.
            if (cmFilter.OpIdList == null || !cmFilter.OpIdList.Any())
            {
                throw new ArgumentException("Input filter operational programs data must be informed.");
            }
            // Same rule for the object type names.
            if (cmFilter.BoTypeNameList == null || !cmFilter.BoTypeNameList.Any())
            {
                throw new ArgumentException("Input filter business object type list must be informed.");

            }
            // The start date must be present.
            if (!cmFilter.DateFrom.HasValue)
            {
                throw new ArgumentException("Input filter date from must be informed.");
            }
            // The end date must be present.
            if (!cmFilter.DateTo.HasValue)
            {
                throw new ArgumentException("Input filter date to must be informed.");
            }

            try
            {
                // The four elements go in the order clientId, intervalType, tempTableName,
                // cmFilter.
                object[] results = this.Invoke("GetEvolutionCasesStatsTablePerSinglePeriod", new object[] {
                        clientId,
                        intervalType,
                        tempTableName,
                        cmFilter});

                // A bare DataTable, or null on a mismatch.
                return results != null ? results[0] as DataTable : null;
            }
            catch (SqlException e)
            {
                // Logged at error severity, then rethrown unchanged.
                TraceLog.Append(Severity.ERROR, "Exception in GetEvolutionCasesStatsTablePerSinglePeriod() , Exception: {0}", e.ToString());
                // Preserves the original SqlException and its stack.
                throw;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get Evolution Cases Statistics single period table", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get Evolution Cases Statistics single period table", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Only messages containing the exact case-sensitive substring take the translated
                // path, which drops the inner exception.
                if (e.Message.Contains("Timeout"))
                    throw new MessagingException(TranslationDictionary.TranslateKey("m_SqlTimeOut_Message"));
                // Other SOAP faults are wrapped with the same text as
                // GetTotalAndAvgStateTimeStats.
                throw new MessagingException("Failed to get total and average time cases statistics table", e);
            }
        }


        /// <summary>
        /// Fetches total and average time-in-state statistics. It has the same validation, logging
        /// and timeout translation as the evolution statistics calls.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetTotalAndAvgStateTimeStats", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataTable GetTotalAndAvgStateTimeStats(string clientId, string intervalType, CaseMgmtFilter cmFilter)
        {

            // Checked first.
            if (string.IsNullOrEmpty(intervalType))
            {
                throw new ArgumentException("Input interval type parameter  must be informed.");
            }
            // Guards the property reads below.
            if (cmFilter == null)
            {
                throw new ArgumentException("Input filter data must be informed.");
            }
            // At least one program identifier is required.
            if (cmFilter.OpIdList == null || !cmFilter.OpIdList.Any())
            {
                throw new ArgumentException("Input filter operational programs data must be informed.");
            }
            // At least one object type name is required.
            if (cmFilter.BoTypeNameList == null || !cmFilter.BoTypeNameList.Any())
            {
                throw new ArgumentException("Input filter business object type list must be informed.");
                
            }
            // The start date must be present.
            if (!cmFilter.DateFrom.HasValue)
            { 
                throw new ArgumentException("Input filter date from must be informed.");
            }
            // The end date must be present.
            if (!cmFilter.DateTo.HasValue)
            {
                throw new ArgumentException("Input filter date to must be informed.");
            }

            try
            {
                // Sent only when all checks pass.
                object[] results = this.Invoke("GetTotalAndAvgStateTimeStats", new object[] {
                        clientId,
                        intervalType,
                        cmFilter});

                // A bare DataTable, or null on a mismatch.
                return results != null ? results[0] as DataTable : null;
            }
            catch (SqlException e)
            {
                // Logs the full exception at error severity.
                TraceLog.Append(Severity.ERROR, "GetTotalAndAvgStateTimeStats() , Exception: {0}", e.ToString());
                // Rethrows without wrapping, keeping the stack trace.
                throw;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get total and average time cases statistics table", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get total and average time cases statistics table", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Only the exact substring Timeout matches, because Contains compares ordinally;
                // the translated message replaces the fault text and carries no inner exception.
                if (e.Message.Contains("Timeout"))
                throw new MessagingException(TranslationDictionary.TranslateKey("m_SqlTimeOut_Message"));
                // Other SOAP faults are wrapped with the table-specific text.
                throw new MessagingException("Failed to get total and average time cases statistics table", e);
            }
        }

        /// <summary>
        /// Fetches a page of cases for a welcome view. Like GetCasesList, it checks nothing and
        /// shares that method's failure text.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetWelcomeWindowCasesList", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponsePaged<System.Data.DataTable> GetWelcomeWindowCasesList(string clientId, Nullable<int> pageNumber, Nullable<int> rowsPerPage, CaseMgmtFilter cmFilter)
        {
            try
            {
                // Nulls in any argument are sent as they are.
                object[] results = this.Invoke("GetWelcomeWindowCasesList", new object[] {
                        clientId,
                        pageNumber,
                        rowsPerPage,
                        cmFilter});

                // Null on a missing or mismatched payload.
                return results != null ? results[0] as DataResponsePaged<System.Data.DataTable> : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to Get Cases List", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to Get Cases List", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to Get Cases List", e);
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCmUserInfo", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CmUserInfo GetCmUserInfo(string clientId, List<string> opIdList, Nullable<int> userId)
        {
            // Stays null on a missing or mismatched reply.
            CmUserInfo ret = null;
            // Unlike every other check in this class, this one throws CaseManagementException
            // instead of ArgumentException, so callers catching ArgumentException will not see it.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new CaseManagementException("Client information must be provided.");
            }

            // Logged at detail severity before the request, so a trace shows the call even when
            // Invoke later throws.
            TraceLog.Append(Severity.DETAIL, "GetCmUserInfo() start");

            try
            {
                // opIdList and userId may be null and are sent as given.
                object[] results = this.Invoke("GetCmUserInfo", new object[] {clientId, opIdList, userId});
                // The as cast gives null on a type mismatch.
                ret = results != null ? results[0] as CmUserInfo : null;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get cm user info", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get cm user info", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get cm user info", e);
            }

            // The user info, or null.
            return ret;
        }

   /// <param name="url">The URL of the web service.</param>
        public AuthServiceProxy(string url)
            : this(url, null, 10)
        {
        }

        /// <summary>
        /// Configures the endpoint and then fetches the server version, so a new instance always
        /// makes one network round trip. timeout is in seconds and defaults to 10.
        /// </summary>
        public AuthServiceProxy(string url, IWebProxy proxy,int timeout = 10)
        {
            // Url must be set before the GetVersion call below, because Invoke sends to whatever
            // Url holds at the time of the call.
            this.Url = url;
            // Also set before GetVersion, so that first request already uses the given proxy.
            this.Proxy = proxy;
            // Lets responses arrive compressed; the framework decompresses them before
            // deserialization.
            EnableDecompression = true;
            // The inherited Timeout is in milliseconds, so seconds are scaled by 1000: the default
            // 10 gives 10000 ms and 30 gives 30000 ms. Values above 2147483 no longer fit in an
            // int after scaling.
            Timeout = 1000 * timeout;
            // GetVersion has no WebException clause, so an unreachable endpoint makes the
            // constructor throw a raw WebException, while SOAP or serialization faults arrive as
            // MessagingException.
            version = GetVersion();
        }

        /// <summary>
        /// Lists the manuals available to a client as a string array container. Every exception
        /// type is caught and wrapped, so even cast errors reach the caller as MessagingException.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetAvailableManuals", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.Containers.StringArrayContainer> GetAvailableManuals(string cidstr)
        {
            // Stays null when the reply array is empty.
            DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.Containers.StringArrayContainer> ret = null;

            try
            {

                // The only argument is the client string.
                object[] results = this.Invoke("GetAvailableManuals", new object[] {
               cidstr});
                // Any non-empty reply is accepted and only the first element is read; a null array
                // throws NullReferenceException, which the catch below wraps.
                if (results.Length > 0)
                    ret = (DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.Containers.StringArrayContainer>)(results[0]);
            }
            catch (Exception ex)
            {
                // The text names a different call than this one, so the inner exception is the
                // only accurate description of the failure.
                throw new MessagingException("Call to InstanceName() failed", ex);
            }

            // The manuals response, or null for an empty reply.
            return ret;
        }

        /// <summary>
        /// Lists the available languages. It takes no arguments, and there is no WebException
        /// clause, so network failures reach the caller unwrapped.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetAvailableLanguages", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.ArrayContainer<Com.Sydevan.GET.BusinessLayer.Other.Language>> GetAvailableLanguages()
        {
            // Stays null for an empty reply.
            DataResponse<ArrayContainer<Language>> ret = null;

            try
            {
                // An empty argument array matches the parameterless signature.
                object[] results = this.Invoke("GetAvailableLanguages", new object[0]);
                // Any non-empty reply is used; the cast is direct and throws on another payload
                // type.
                if (results.Length > 0)
                    ret = (DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.ArrayContainer<Com.Sydevan.GET.BusinessLayer.Other.Language>>)(results[0]);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures; the text names the instance-name call.
                throw new MessagingException("Call to InstanceName() failed", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults with the same text.
                throw new MessagingException("Call to InstanceName() failed", e);
            }


            // The language list response, or null.
            return ret;
        }

        /// <summary>
        /// Fetches the service instance name. Network failures are not wrapped here.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetInstanceName", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetInstanceName()
        {
            // Stays null for an empty reply.
            string ret = null;

            try
            {
                // A parameterless call.
                object[] results = this.Invoke("GetInstanceName", new object[0]);
                // A non-empty reply is cast directly to string; a null first element stays null.
                if (results.Length > 0)
                    ret = (string)(results[0]);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Call to InstanceName() failed", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Call to InstanceName() failed", e);
            }


            // The instance name, or null.
            return ret;
        }

        /// <summary>
        /// Fetches the server status as an enum. The initial Offline value is replaced by the
        /// reply, and failures surface as exceptions, not as Offline.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetServerStatus", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ServerStatus GetServerStatus()
        {
            // Overwritten as soon as Invoke returns.
            ServerStatus ret = ServerStatus.Offline;


            try
            {
                // A parameterless call; WebException is not caught and reaches the caller as is.
                object[] results = this.Invoke("GetServerStatus", new object[0]);
                // Unboxing the first element needs a boxed ServerStatus; a null array or element
                // throws NullReferenceException, which is not wrapped.
                ret = (ServerStatus)(results[0]);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Call to GetServerStatus() failed", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Call to GetServerStatus() failed", e);
            }


            // The status reported by the server.
            return ret;
        }

        /// <summary>
        /// Fetches client validation info with no arguments. Network failures are not wrapped here.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetClientValidationInfo", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ClientValidationInfo> GetClientValidationInfo()
        {
            // Replaced by the reply on success.
            DataResponse<ClientValidationInfo> ret = null;
            try
            {
                // A parameterless call.
                object[] results = this.Invoke("GetClientValidationInfo", new object[0]);
                // The first element is read without a length check and cast directly.
                ret = (DataResponse<ClientValidationInfo>)(results[0]);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Call to GetClientValidationInfo() failed", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Call to GetClientValidationInfo() failed", e);
            }


            // The validation info response.
            return ret;
        }

        /// <summary>
        /// Fetches the server's version string. The constructor calls it, so its exception behavior
        /// is also the constructor's: WebException passes through, while serialization and SOAP
        /// faults are wrapped.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetVersion", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetVersion()
        {
            // Stays null for an empty reply, which later makes the Version property throw.
            string ret = null;

            try
            {
                // A parameterless call.
                object[] results = this.Invoke("GetVersion", new object[0]);
                // Any non-empty reply is used; only the first element is read.
                if (results.Length > 0)
                    ret = (string)(results[0]);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Call to Version() failed", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Call to Version() failed", e);
            }


            // The version string, or null.
            return ret;
        }

        /// <summary>
        /// Sends a command string for a client chunk and returns a user descriptor. The reply is
        /// read after the try block, so failures in reading it are not wrapped.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/ExecuteCommand", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Com.Sydevan.GET.BusinessLayer.Security.UserDescriptor ExecuteCommand(string cidchunk, string command)
        {
            // Assigned only inside the try; each catch rethrows, so it is always set when read
            // below.
            object[] results;

            try
            {
                // There is no WebException clause, so network failures reach the caller as is.
                results = this.Invoke("ExecuteCommand", new object[] {
                    cidchunk, command });
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Cannot execute command", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Cannot execute command", e);
            }

            // Reading index 0 here throws IndexOutOfRangeException for an empty reply; a payload
            // of another type gives null through as.
            return (results[0] as Com.Sydevan.GET.BusinessLayer.Security.UserDescriptor);
        }

        /// <summary>
        /// Parses the version string fetched during construction. A value such as 1.1.0.1523 gives
        /// major 1, minor 1, build 0 and revision 1523, and it can be compared with
        /// FirstVersionWithLicensing.
        /// </summary>
        public System.Version Version
        {
            // Parsed anew on every read, so each access returns a new Version object.
            get
            {
                // System.Version throws ArgumentNullException for null and format or range
                // exceptions for text that is not two to four non-negative numbers.
                return new System.Version(this.version);
            }
        }

        /// <summary>
        /// Asks whether the session for a client string exists.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/SessionExists", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.Containers.BooleanContent> SessionExists(string cidstr)
        {
            // Stays null unless the reply has exactly one element.
            DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.Containers.BooleanContent> dataResponse = null;
            // No argument is checked.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("SessionExists", new object[] {
               cidstr});
                // A reply of any other length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast, so a mismatched payload throws InvalidCastException.
                    dataResponse = (DataResponse<BooleanContent>)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get session status", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get session status", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get session status", e);
            }

            // The session response, or null.
            return dataResponse;
        }

        /// <summary>
        /// Checks a login for a client chunk and returns the server's byte result. When the reply
        /// does not hold exactly one element, it returns 255 instead.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/LoginExists", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte LoginExists(string cidchunk)
        {
            // All three caught exception types are wrapped.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke(
                    "LoginExists",
                    new object[] { cidchunk});
                // Both a null array and a length other than one lead to the fallback value below.
                if (results != null && results.Length == 1)
                {
                    // Unboxing requires a boxed byte; another numeric type throws
                    // InvalidCastException.
                    return (byte)results[0];
                }
                // The fallback value for a reply that could not be read.
                return 255;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to verify login", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to verify login", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to verify login", e);
            }
        }

        /// <summary>
        /// Requests a token for a client chunk.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/AskToken", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Com.Sydevan.Utilities.Token AskToken(string cidchunk)
        {
            // Stays null unless exactly one element comes back.
            Com.Sydevan.Utilities.Token dataItem = null;
            // All three caught types are wrapped.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke(
                    "AskToken",
                    new object[] { cidchunk});
                // results is not null-checked before Length is read.
                if (results.Length == 1)
                {
                    // A direct cast to the token type.
                    dataItem = (Token)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get token", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get token", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get token", e);
            }

            // The token, or null.
            return dataItem;
        }

        /// <summary>
        /// Authenticates with a client chunk, a password string as given, and a limited-access
        /// flag, and returns the user descriptor.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/Authenticate", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Com.Sydevan.GET.BusinessLayer.Security.UserDescriptor Authenticate(string cidchunk, string scrambledpwd, bool requestLimitedAccess)
        {
            // Stays null unless exactly one element comes back.
            Com.Sydevan.GET.BusinessLayer.Security.UserDescriptor dataItem = null;
            // All three caught types are wrapped.
            try
            {
                // The three elements must stay in the order of the signature.
                object[] results = this.Invoke(
                    "Authenticate",
                    new object[] { cidchunk, scrambledpwd, requestLimitedAccess});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast, so a mismatched payload throws InvalidCastException.
                    dataItem = (Com.Sydevan.GET.BusinessLayer.Security.UserDescriptor)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to authenticate user", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to authenticate user", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to authenticate user", e);
            }

            // The user descriptor, or null.
            return dataItem;
        }

        /// <summary>
        /// authentication function with systems having no licensing engine - kept for compatibility but shouldn't be used anymore
        /// </summary>
        [System.Obsolete("authentication function with systems having no licensing engine - kept for compatibility but shouldn't be used anymore")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/Authenticate", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Com.Sydevan.GET.BusinessLayer.Security.UserDescriptor AuthenticateOld(string cidchunk, string scrambledpwd)
        {
            // Stays null unless exactly one element comes back.
            Com.Sydevan.GET.BusinessLayer.Security.UserDescriptor dataItem = null;
            // Marked obsolete, so callers get a compiler warning. It invokes the same operation
            // name as Authenticate, with two arguments instead of three.
            try
            {
                // Sends only the chunk and the password string.
                object[] results = this.Invoke(
                    "Authenticate",
                    new object[] { cidchunk, scrambledpwd});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the descriptor type.
                    dataItem = (Com.Sydevan.GET.BusinessLayer.Security.UserDescriptor)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to authenticate user", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to authenticate user", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to authenticate user", e);
            }

            // The user descriptor, or null.
            return dataItem;
        }

        /// <summary>
        /// Ends the session for a client chunk and returns the server's bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/Disconnect", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Disconnect(string cidchunk)
        {
            // Stays false unless exactly one element comes back.
            bool dataItem = false;
            // All three caught types are wrapped.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("Disconnect", new object[] {
               cidchunk});
                // False is returned for a reply of any other length.
                if (results.Length == 1)
                {
                    // Unboxed directly, so a non-bool element throws InvalidCastException.
                    dataItem = (bool)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to disconnect user", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to disconnect user", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to disconnect user", e);
            }

            // The server's answer, or false.
            return dataItem;
        }

        /// <summary>
        /// Fetches the license mode as an enum. Unspecified is replaced by the reply, and failures
        /// surface as exceptions.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetLicenseMode", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Com.Sydevan.GET.BusinessLayer.Security.LicenseMode GetLicenseMode()
        {
            // Overwritten once Invoke returns.
            LicenseMode dataItem = LicenseMode.Unspecified;
            // All three caught types are wrapped.
            try
            {

                // An empty argument array matches the parameterless signature.
                object[] results = this.Invoke("GetLicenseMode", new object[] {
                });
                // The first element is read without a length check and unboxed to the enum.
                dataItem = (Com.Sydevan.GET.BusinessLayer.Security.LicenseMode)results[0];
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to request license mode", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to request license mode", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to request license mode", e);
            }

            // The license mode reported by the server.
            return dataItem;
        }

        /// <summary>
        /// Fetches the user group map for a client string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetUserGroupMap", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<GroupMap> GetUserGroupMap(string cidstr)
        {
            // Replaced by the reply on success.
            DataResponse<GroupMap> ret = null;
            // All three caught types are wrapped.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("GetUserGroupMap", new object[] {
               cidstr});
                // The first element is cast directly with no length check.
                ret = ((DataResponse<GroupMap>)(results[0]));
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to request group map", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to request group map", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to request group map", e);
            }

            // The group map response.
            return ret;
        }

        /// <summary>
        /// Asks the server to allow a number of exports for a client chunk; the count is sent
        /// unchecked.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/RequestExports", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.Containers.BooleanContent> RequestExports(string cidchunk, int exports)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.Containers.BooleanContent> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // The chunk and the export count are sent in signature order.
                object[] results = this.Invoke("RequestExports", new object[] {
               cidchunk,
               exports});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the boolean response type.
                    dataResponse = (DataResponse<BooleanContent>)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to request export", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to request export", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to request export", e);
            }

            // The export response, or null.
            return dataResponse;
        }

        /// <summary>
        /// Reports a number of exports as consumed and returns the server's bool. The proxy keeps
        /// no count, so matching it with RequestExports is the caller's job.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/ConsumeExports", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ConsumeExports(string cidchunk, int exports)
        {
            // Stays false unless exactly one element comes back.
            bool dataItem = false;
            // All three caught types are wrapped.
            try
            {
                // The chunk and the export count are sent as given.
                object[] results = this.Invoke("ConsumeExports", new object[] {
               cidchunk,
               exports});
                // A reply of another length gives false.
                if (results.Length == 1)
                {
                    // Unboxed directly to bool.
                    dataItem = (bool)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to consume export", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to consume export", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to consume export", e);
            }

            // The server's answer, or false.
            return dataItem;
        }

        /// <summary>
        /// Fetches the latest release version string for a client. The reply is read after the try,
        /// so errors in reading it are not wrapped.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/LatestReleaseVersion", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LatestReleaseVersion(string clientid)
        {
            // Assigned only in the try; each catch rethrows.
            object[] results;

            try
            {
                // A single-element argument array.
                results = this.Invoke("LatestReleaseVersion", new object[] {
                   clientid});
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get latest release information", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get latest release information", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get latest release information", e);
            }

            // Index 0 throws IndexOutOfRangeException for an empty reply; a non-string element
            // throws InvalidCastException.
            return ((string)(results[0]));
        }

        /// <summary>
        /// Fetches the latest patch for a given release. Inside this method, version means the
        /// parameter, which hides the instance field of the same name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/LatestPatchForRelease", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LatestPatchForRelease(string clientid, string version)
        {
            // Assigned only in the try.
            object[] results;

            try
            {
                // Sends the caller's version string, not the server version stored by the
                // constructor.
                results = this.Invoke("LatestPatchForRelease", new object[] {
                    clientid,
                    version});
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get latest patch information", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get latest patch information", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get latest patch information", e);
            }

            // The first element, read after the try without a length check.
            return ((string)(results[0]));
        }

        /// <summary>
        /// Fetches the updates script URL for a client. The reply is read after the try.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/UpdaterURL", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdaterURL(string clientid)
        {
            // Assigned only in the try.
            object[] results;

            try
            {
                // A single-element argument array.
                results = this.Invoke("UpdaterURL", new object[] {
                   clientid});
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get updates script URL", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get updates script URL", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get updates script URL", e);
            }

            // The first element cast to string; an empty reply throws an unwrapped
            // IndexOutOfRangeException.
            return ((string)(results[0]));
        }

        /// <summary>
        /// Fetches the updates script URL for a given release and patch. As in
        /// LatestPatchForRelease, the version parameter hides the field.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/UpdaterURLForVersion", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdaterURLForVersion(string clientid, string version, short patch)
        {
            // Assigned only in the try.
            object[] results;

            try
            {
                // patch is a short and is sent as such, so it cannot be null.
                results = this.Invoke("UpdaterURLForVersion", new object[] {
                    clientid,
                    version, 
                    patch});
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get updates script URL", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get updates script URL", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get updates script URL", e);
            }

            // The first element, read after the try.
            return ((string)(results[0]));
        }

        /// <summary>
        /// Fetches the comments of a case as a typed array container.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseComments", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<CaseComment>> GetCaseComments(string clientid, int caseid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<CaseComment>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // caseid is a plain int and always has a value.
                object[] results = this.Invoke("GetCaseComments", new object[] {
               clientid,
               caseid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast, so another payload type throws InvalidCastException.
                    dataResponse = (DataResponse<ArrayContainer<CaseComment>>)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get case comments", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get case comments", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get case comments", e);
            }

            // The comments response, or null.
            return dataResponse;
        }

        /// <summary>
        /// Fetches a table of changes for a case. Any exception, including cast errors, is rethrown
        /// as a plain Exception, not a MessagingException.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseChanges", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<DataTable> GetCaseChanges(string clientid, int caseid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<DataTable> dataResponse = null;
            // The catch below takes every exception type.
            try
            {
                // A two-element argument array.
                object[] results = this.Invoke("GetCaseChanges", new object[] {
               clientid,
               caseid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the table response.
                    dataResponse = (DataResponse<DataTable>)results[0];
                }
            }
            catch (Exception ex)
            {
                // Callers must catch Exception here, because MessagingException handlers will not
                // match.
                throw new Exception("Failed to get case changes", ex);
            }

            // The changes table response, or null.
            return dataResponse;
        }

        /// <summary>
        /// Fetches a table of assignments for a case. Like GetCaseChanges, it rethrows every
        /// failure as a plain Exception.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseAssigns", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<DataTable> GetCaseAssigns(string clientid, int caseid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<DataTable> dataResponse = null;
            // The catch below takes every exception type.
            try
            {
                // A two-element argument array.
                object[] results = this.Invoke("GetCaseAssigns", new object[] {
               clientid,
               caseid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the table response.
                    dataResponse = (DataResponse<DataTable>)results[0];
                }
            }
            catch (Exception ex)
            {
                // Wrapped in a plain Exception whose inner exception holds the cause.
                throw new Exception("Failed to get CaseAssigns changes", ex);
            }

            // The assignments table response, or null.
            return dataResponse;
        }

        /// <summary>
        /// Fetches up to a given number of cases, optionally without closed ones; both values are
        /// sent unchecked.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCases", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<Case>> GetCases(string clientid, int topNr, bool excludeClosed)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<Case>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // The order clientid, topNr, excludeClosed must match the signature.
                object[] results = this.Invoke("GetCases", new object[] {
               clientid,
               topNr,
               excludeClosed});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the case array response.
                    dataResponse = (DataResponse<ArrayContainer<Case>>)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get cases", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get cases", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get cases", e);
            }

            // The cases response, or null.
            return dataResponse;
        }

        /// <summary>
        /// Creates a case and returns the id the server reports. Title and description are sent raw
        /// here, unlike CreateAndGetCase.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/CreateCase", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CreateCase(string clientid, string typeName, int boId, Com.Sydevan.GET.BusinessLayer.BusinessObjects.BOEntity bo, string title, string description, long supervisorID, int mainStatus)
        {
            // -1 is returned when the reply does not hold exactly one element.
            int id = -1;
            // All three caught types are wrapped.
            try
            {
                // The eight elements must stay in signature order; supervisorID goes as a long and
                // mainStatus as an int.
                object[] results = this.Invoke("CreateCase", new object[] {
               clientid,
               typeName,
               boId,
               bo,
               title,
               description,
               supervisorID,
               mainStatus});
                // Only a one-element reply replaces the -1 default.
                if (results.Length == 1)
                {
                    // Unboxed directly, so an element that is not an int throws
                    // InvalidCastException.
                    id = (int)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to create case", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures, including those of the BOEntity argument.
                throw new MessagingException("Failed to create case", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to create case", e);
            }

            // The new id, or -1.
            return id;
        }

        /// <summary>
        /// Asks whether a case exists for a business object id. The default is true, so a reply
        /// without exactly one element reads as existing.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/CaseExists", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CaseExists(string clientid, int boid)
        {
            // Starting at true is what makes an unreadable reply count as existing.
            bool bValue = true;
            // The catch below takes every exception and rethrows it as a plain Exception.
            try
            {
                // A two-element argument array.
                object[] results = this.Invoke("CaseExists", new object[] {
               clientid,
               boid});
                // Only a one-element reply replaces the default.
                if (results.Length == 1)
                {
                    // Unboxed directly to bool.
                    bValue = (bool)results[0];
                }
                // Returned from inside the try.
                return bValue;
            }
            catch (Exception Ex)
            {
                // Callers must catch Exception, not MessagingException, for this call.
                throw new Exception("Failed CaseExists", Ex);
            }
        }

        /// <summary>
        /// Fetches a case by id, optionally with its comments.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseById", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<Case>> GetCaseById(string clientid, int caseid, bool withComments)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<Case>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // withComments is a plain bool and always sent.
                object[] results = this.Invoke("GetCaseById", new object[] {
               clientid,
               caseid,
               withComments});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // Uses as, so another payload type gives null instead of throwing.
                    dataResponse = (results[0] as DataResponse<ArrayContainer<Case>>);
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get case", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get case", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get case", e);
            }

            // The case response, or null.
            return dataResponse;
        }

        /// <summary>
        /// Creates a case and assigns it in one call, returning the new id or -1.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/CreateAssignCase", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CreateAssignCase(string clientid, string typeName, int boId, Com.Sydevan.GET.BusinessLayer.BusinessObjects.BOEntity bo, string title, string description, long followerID, long supervisorID, CaseStatus status)
        {
            // -1 is the result when the reply does not have exactly one element.
            int id = -1;
            // All three caught types are wrapped.
            try
            {
                // The nine elements follow the signature: follower and supervisor go as longs,
                // status as the CaseStatus enum.
                object[] results = this.Invoke("CreateAssignCase", new object[] {
               clientid,
               typeName,
               boId,
               bo,
               title,
               description,
               followerID,
               supervisorID,
               status});
                // Only a one-element reply replaces the default.
                if (results.Length == 1)
                {
                    // Unboxed directly to int.
                    id = (int)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to create-assign case", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to create-assign case", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to create-assign case", e);
            }

            // The new id, or -1.
            return id;
        }

        /// <summary>
        /// Adds a comment with a reference to a case and returns the server's id. The fallback here
        /// is 0, not -1 as in the case creation calls.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/CreateCaseComment", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CreateCaseComment(string clientid, int caseID, string title, string comment, string reference)
        {
            // 0 is returned when the reply does not have exactly one element.
            int id = 0;
            // All three caught types are wrapped.
            try
            {
                // Title, comment and reference are sent as raw strings.
                object[] results = this.Invoke("CreateCaseComment", new object[] {
               clientid,
               caseID,
               title,
               comment,
               reference});
                // Only a one-element reply replaces the default.
                if (results.Length == 1)
                {
                    // Unboxed directly to int.
                    id = (int)results[0];
                }
            }
            catch (WebException e)
            {
                // The text says case creation even though a comment is being added.
                throw new MessagingException("Failed to create case", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to create case", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to create case", e);
            }

            // The comment id, or 0.
            return id;
        }

        /// <summary>
        /// Fetches the group supervisor for a client as a string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetGroupSupervisor", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetGroupSupervisor(string clientid)
        {
            // Returned unchanged when the reply does not have exactly one element.
            string supervisor = "";
            // All three caught types are wrapped.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("GetGroupSupervisor", new object[] {
               clientid});
                // Only a one-element reply is read.
                if (results.Length == 1)
                {
                    // ToString is called on the element, so a non-string payload still yields
                    // text, while a null element throws an unwrapped NullReferenceException.
                    supervisor = (string)results[0].ToString();
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get group supervisor", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get group supervisor", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get group supervisor", e);
            }

            // The supervisor text, or the initial value.
            return supervisor;
        }

        /// <summary>
        /// Assigns a case to a follower and returns whether the server saved it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/AssignCase", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AssignCase(string clientid, int followerID, int caseId)
        {
            // Stays false unless exactly one element comes back.
            bool isSaved = false;
            // All three caught types are wrapped.
            try
            {
                // The follower id comes before the case id in the request.
                object[] results = this.Invoke("AssignCase", new object[] {
               clientid,
               followerID,
               caseId});
                // A reply of another length gives false.
                if (results.Length == 1)
                {
                    // Unboxed directly to bool.
                    isSaved = (bool)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to assign case", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to assign case", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to assign case", e);
            }

            // The saved flag from the server, or false.
            return isSaved;
        }

        /// <summary>
        /// Changes a case's status and closed sub-status with an accompanying comment, and returns
        /// the server's bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/UpdateCaseStatus", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateCaseStatus(string clientid, int caseId, CaseStatus status, CaseClosedStatus substatus, string caseComment)
        {
            // Stays false unless exactly one element comes back.
            bool blnOK = false;
            // All three caught types are wrapped.
            try
            {
                // Both enums are serialized by Invoke using their names.
                object[] results = this.Invoke("UpdateCaseStatus", new object[] {
               clientid,
               caseId,
               status,
               substatus,
               caseComment});
                // A reply of another length gives false.
                if (results.Length == 1)
                {
                    // Unboxed directly to bool.
                    blnOK = (bool)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to UpdateCaseStatus", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to UpdateCaseStatus", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to UpdateCaseStatus", e);
            }

            // The server's answer, or false.
            return blnOK;
        }

        /// <summary>
        /// Fetches cases by a filter, limited to a count and sorted by a property name and
        /// direction that are passed through as strings.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCasesByFilter", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<Case>> GetCasesByFilter(string clientid, CaseFilter filter, int topNr, string orderByProperty, string sortDirection)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<Case>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // The sort property and direction are sent unchecked; the server decides what they
                // mean.
                object[] results = this.Invoke("GetCasesByFilter", new object[] {
               clientid,
               filter,
               topNr,
               orderByProperty,
               sortDirection});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the case array response.
                    dataResponse = (DataResponse<ArrayContainer<Case>>)results[0];
                }
                // Returned from inside the try.
                return dataResponse;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get cases by filter", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures, including those of the filter object.
                throw new MessagingException("Failed to get cases by filter", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get cases by filter", e);
            }
        }

        /// <summary>
        /// Fetches cases that match a container of filters, limited to a count. It shares its
        /// failure text with GetCasesByFilter.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCasesByFilters", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<Case>> GetCasesByFilters(string clientid, int topNr, ArrayContainer<CaseFilter> filters)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<Case>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // The count comes before the filters here, the reverse of the single-filter call.
                object[] results = this.Invoke("GetCasesByFilters", new object[] {
               clientid,
               topNr,
               filters});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the case array response.
                    dataResponse = (DataResponse<ArrayContainer<Case>>)results[0];
                }
                // Returned from inside the try.
                return dataResponse;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get cases by filter", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get cases by filter", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get cases by filter", e);
            }
        }

        /// <summary>
        /// Fetches the case statuses as an integer array container.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseStatuses", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.Containers.Int32ArrayContainer> GetCaseStatuses(string clientid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.Containers.Int32ArrayContainer> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("GetCaseStatuses", new object[] {
               clientid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the integer array response.
                    dataResponse = (DataResponse<Com.Sydevan.GET.BusinessLayer.Communication.Containers.Int32ArrayContainer>)results[0];
                }
                // Returned from inside the try.
                return dataResponse;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to GetCaseStatuses", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to GetCaseStatuses", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to GetCaseStatuses", e);
            }
        }

        /// <summary>
        /// Fetches outstanding-case info for a number of users given by nr, sent unchecked.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetUsersCasesOutstanding", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<UserInfo>> GetUsersCasesOutstanding(string clientid, int nr)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<UserInfo>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // A two-element argument array.
                object[] results = this.Invoke("GetUsersCasesOutstanding", new object[] {
               clientid,
               nr});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the user info array response.
                    dataResponse = (DataResponse<ArrayContainer<UserInfo>>)results[0];
                }
                // Returned from inside the try.
                return dataResponse;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to GetUsersCasesOutstanding", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to GetUsersCasesOutstanding", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to GetUsersCasesOutstanding", e);
            }
        }

        /// <summary>
        /// Fetches the current user's info. Every failure, whatever its type, becomes a
        /// MessagingException built from the Undefined status and not from a text.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCurrentUserInfo", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<UserInfo>> GetCurrentUserInfo(string clientid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<UserInfo>> dataResponse = null;
            // The catch below takes every exception type.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("GetCurrentUserInfo", new object[] {
               clientid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast; an InvalidCastException here is also wrapped by the catch
                    // below.
                    dataResponse = (DataResponse<ArrayContainer<UserInfo>>)results[0];
                }
                // Returned from inside the try.
                return dataResponse;
            }
            catch (Exception Ex)
            {
                // Uses the status overload instead of a message, so callers get a status value
                // plus the inner exception.
                throw new MessagingException(MessagingExceptionStatusEnum.Undefined, Ex);
            }
        }

        /// <summary>
        /// Fetches case counts keyed by entity name as a dictionary container.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseEntities", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<DictionaryContainer<string, int>> GetCaseEntities(string clientid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<DictionaryContainer<string, int>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("GetCaseEntities", new object[] {
               clientid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // Uses as, so another payload type gives null.
                    dataResponse = results[0] as DataResponse<DictionaryContainer<string, int>>;
                }
                // Returned from inside the try.
                return dataResponse;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to GetCaseEntities stats", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to GetCaseEntities stats", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to GetCaseEntities stats", e);
            }
        }

        /// <summary>
        /// Fetches per-entity average statistics for cases.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetEntityAvg", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<CaseEntityStat>> GetEntityAvg(string clientid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<CaseEntityStat>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("GetEntityAvg", new object[] {
               clientid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // Uses as, so another payload type gives null.
                    dataResponse = results[0] as DataResponse<ArrayContainer<CaseEntityStat>>;
                }
                // Returned from inside the try.
                return dataResponse;
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to GetEntityAvg stats", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to GetEntityAvg stats", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to GetEntityAvg stats", e);
            }
        }

        /// <summary>
        /// Asks whether a case belongs to the current session's user. Every exception type is
        /// wrapped.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/CaseIsMine", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CaseIsMine(string clientid, int caseId)
        {
            // Stays false unless exactly one element comes back.
            bool isMine = false;
            // The catch below takes every exception type.
            try
            {
                // A two-element argument array.
                object[] results = this.Invoke("CaseIsMine", new object[] {
               clientid,
               caseId});
                // A reply of another length gives false.
                if (results.Length == 1)
                {
                    // A failed unbox here is also wrapped by the catch below.
                    isMine = (bool)results[0];
                }
            }
            catch (Exception Ex)
            {
                // All failures share this text; the inner exception holds the cause.
                throw new MessagingException("Failed to verify CaseIsMine", Ex);
            }

            // The server's answer, or false.
            return isMine;
        }

        /// <summary>
        /// Fetches the users of the client's group.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetGroupUsers", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<UserInfo>> GetGroupUsers(string clientid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<UserInfo>> ret = null;
            // All three caught types are wrapped.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("GetGroupUsers", new object[] {
               clientid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the user info array response.
                    ret = (DataResponse<ArrayContainer<UserInfo>>)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get group users", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get group users", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get group users", e);
            }

            // The group users response, or null.
            return ret;
        }

        /// <summary>
        /// Fetches the client's group and its child groups. It shares its failure text with
        /// GetGroupUsers.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetGroupAndChildren", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<UserGroup>> GetGroupAndChildren(string clientid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<UserGroup>> ret = null;
            // All three caught types are wrapped.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("GetGroupAndChildren", new object[] {
               clientid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the user group array response.
                    ret = (DataResponse<ArrayContainer<UserGroup>>)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get group users", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get group users", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get group users", e);
            }

            // The groups response, or null.
            return ret;
        }

        /// <summary>
        /// Fetches case counts per status for a report. Every failure is wrapped.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseReportStatusCount", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<CaseReportStatusCount>> GetCaseReportStatusCount(string clientid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<CaseReportStatusCount>> dataResponse = null;

            // The catch below takes every exception type.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("GetCaseReportStatusCount", new object[] {
               clientid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // Uses as, so another payload type gives null.
                    dataResponse = results[0] as DataResponse<ArrayContainer<CaseReportStatusCount>>;
                }
                // Returned from inside the try.
                return dataResponse;
            }
            catch (Exception ex)
            {
                // All failures share this text.
                throw new MessagingException("Failed to GetCaseReportStatusCount report items", ex);
            }
        }

        /// <summary>
        /// Fetches closing figures per group for a report. Every failure is wrapped.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseReportClosingByGroup", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<CaseReportClosingByGroup>> GetCaseReportClosingByGroup(string clientid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<CaseReportClosingByGroup>> dataResponse = null;

            // The catch below takes every exception type.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("GetCaseReportClosingByGroup", new object[] {
               clientid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // Uses as, so another payload type gives null.
                    dataResponse = results[0] as DataResponse<ArrayContainer<CaseReportClosingByGroup>>;
                }
                // Returned from inside the try.
                return dataResponse;
            }
            catch (Exception ex)
            {
                // All failures share this text.
                throw new MessagingException("Failed to GetCaseReportClosingByGroup report items", ex);
            }
        }

        /// <summary>
        /// Fetches time figures per group for a report. Every failure is wrapped.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseReportTimeByGroup", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<CaseReportTimeByGroup>> GetCaseReportTimeByGroup(string clientid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<CaseReportTimeByGroup>> dataResponse = null;

            // The catch below takes every exception type.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("GetCaseReportTimeByGroup", new object[] {
               clientid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // Uses as, so another payload type gives null.
                    dataResponse = results[0] as DataResponse<ArrayContainer<CaseReportTimeByGroup>>;
                }
                // Returned from inside the try.
                return dataResponse;
            }
            catch (Exception ex)
            {
                // All failures share this text.
                throw new MessagingException("Failed to GetCaseReportTimeByGroup report items", ex);
            }
        }

        /// <summary>
        /// Fetches open-case figures for a report. Every failure is wrapped.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseReportOpenCases", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<CaseReportOpenCases>> GetCaseReportOpenCases(string clientid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<CaseReportOpenCases>> dataResponse = null;
            // The catch below takes every exception type.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("GetCaseReportOpenCases", new object[] {
               clientid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // Uses as, so another payload type gives null.
                    dataResponse = results[0] as DataResponse<ArrayContainer<CaseReportOpenCases>>;
                }
                // Returned from inside the try.
                return dataResponse;
            }
            catch (Exception ex)
            {
                // All failures share this text.
                throw new MessagingException("Failed to GetCaseReportOpenCases report items", ex);
            }
        }

        /// <summary>
        /// Fetches assigned-case figures for a report, typed with the same item class as the
        /// closing-by-group report. A payload of a different item type therefore comes back as
        /// null.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetCaseReportAssignedCases", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<CaseReportClosingByGroup>> GetCaseReportAssignedCases(string clientid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<CaseReportClosingByGroup>> dataResponse = null;
            // The catch below takes every exception type.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("GetCaseReportAssignedCases", new object[] {
               clientid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // Uses as, so a payload whose type does not match the declared container gives
                    // null.
                    dataResponse = results[0] as DataResponse<ArrayContainer<CaseReportClosingByGroup>>;
                }
                // Returned from inside the try.
                return dataResponse;
            }
            catch (Exception ex)
            {
                // All failures share this text.
                throw new MessagingException("Failed to GetCaseReportAssignedCases report items", ex);
            }
        }

        // first client version that supports the new license mode feature!
        private static System.Version _firstverlicensing = new System.Version(1, 1, 0, 1523);

        /// <summary>
        /// Exposes the fixed version 1.1.0.1523 for comparison with the Version property; that
        /// version has major 1, minor 1, build 0 and revision 1523.
        /// </summary>
        public static System.Version FirstVersionWithLicensing
        {
            // Returns the same shared static instance on every call.
            get { return _firstverlicensing; }
        }

        /// <summary>
        /// Starts an upload by sending file metadata and a checksum, and returns upload status
        /// info. The proxy keeps no upload state, so the document id for later chunks has to come
        /// from the returned status.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/BeginDataUpload", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<UploadStatusInfo>> BeginDataUpload(string cidstr, string filename, string file_upload_path, long file_size, string uploader_ad_credentials, string uploader_computer_name, int xsdid, string desc, byte[] checksum, DateTime file_modification_date, DateTime file_create_date)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<UploadStatusInfo>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // The eleven elements follow the signature order, ending with the checksum bytes
                // and both file dates.
                object[] results = this.Invoke("BeginDataUpload", new object[] {
               cidstr,
               filename,
               file_upload_path,
               file_size,
               uploader_ad_credentials,
               uploader_computer_name,
               xsdid,
               desc,
               checksum,
               file_modification_date,
               file_create_date});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the upload status response.
                    dataResponse = (DataResponse<ArrayContainer<UploadStatusInfo>>)results[0];
                }
            }
            catch (WebException e)
            {
                // Only this branch puts the inner message into the outer text, so transport errors
                // show their cause without opening the inner exception.
                throw new MessagingException(string.Format("Failed to begin upload, {0}", e.Message), e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to begin upload", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to begin upload", e);
            }

            // The upload status response, or null.
            return dataResponse;
        }

        /// <summary>
        /// Starts an upload like BeginDataUpload with an added program identifier placed before the
        /// checksum. Every failure is wrapped here, not just the three usual types.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/BeginDataUpload2", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<UploadStatusInfo>> BeginDataUpload2(string cidstr, string filename, string file_upload_path, long file_size, string uploader_ad_credentials, string uploader_computer_name, int xsdid, string desc, string opid, byte[] checksum, DateTime file_modification_date, DateTime file_create_date)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<UploadStatusInfo>> dataResponse = null;
            // The catch below takes every exception type.
            try
            {
                // opid sits between desc and checksum, so the array order differs from
                // BeginDataUpload.
                object[] results = this.Invoke("BeginDataUpload2", new object[] {
                        cidstr,
                        filename,
                        file_upload_path,
                        file_size,
                        uploader_ad_credentials,
                        uploader_computer_name,
                        xsdid,
                        desc,
                        opid,
                        checksum,
                        file_modification_date,
                        file_create_date});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A failed cast here is also wrapped by the catch below.
                    dataResponse = (DataResponse<ArrayContainer<UploadStatusInfo>>)results[0];
                }
            }
            catch (Exception ex)
            {
                // All failures share this text; the inner exception holds the cause.
                throw new MessagingException("Failed to begin upload", ex);
            }

            // The upload status response, or null.
            return dataResponse;
        }

        /// <summary>
        /// Sends one chunk of file bytes at a given offset for a document. The proxy does not track
        /// offsets, so the caller must advance them between calls.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/UploadDataChunk", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<UploadStatusInfo>> UploadDataChunk(string cidstr, byte[] data, long offset, int documentid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<UploadStatusInfo>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // The byte array is serialized into the request together with its offset and
                // document id.
                object[] results = this.Invoke("UploadDataChunk", new object[] {
               cidstr,
               data,
               offset,
               documentid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the upload status response.
                    dataResponse = (DataResponse<ArrayContainer<UploadStatusInfo>>)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures; a large chunk that runs past the configured timeout
                // ends here.
                throw new MessagingException("Failed to upload chunk", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to upload chunk", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to upload chunk", e);
            }

            // The chunk status response, or null.
            return dataResponse;
        }

        /// <summary>
        /// Lists uploaded files for a schema type id.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetUploadedFilesList", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<DataUpload>> GetUploadedFilesList(string cidstr, int xsd_type)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<DataUpload>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // A two-element argument array.
                object[] results = this.Invoke("GetUploadedFilesList", new object[] {
               cidstr,
               xsd_type});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the upload list response.
                    dataResponse = (DataResponse<ArrayContainer<DataUpload>>)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get upload file", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get upload file", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get upload file", e);
            }

            // The file list response, or null.
            return dataResponse;
        }

        /// <summary>
        /// Lists uploaded files with a flag that the server applies, placed between the client
        /// string and the schema type.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetUploadedFilesList2", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<DataUpload>> GetUploadedFilesList2(string cidstr, bool forgroups, int xsd_type)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<DataUpload>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // The flag comes second, so the order differs from GetUploadedFilesList.
                object[] results = this.Invoke("GetUploadedFilesList2", new object[] {
               cidstr,
               forgroups,
               xsd_type});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the upload list response.
                    dataResponse = (DataResponse<ArrayContainer<DataUpload>>)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get upload file", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get upload file", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get upload file", e);
            }

            // The file list response, or null.
            return dataResponse;
        }

        /// <summary>
        /// Finishes an upload for a document by sending a checksum, and returns the final status.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/EndDataUpload", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<UploadStatusInfo>> EndDataUpload(string cidstr, int documentid, byte[] checksum)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<UploadStatusInfo>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // The checksum bytes are sent as given; the proxy does not compute them.
                object[] results = this.Invoke("EndDataUpload", new object[] {
               cidstr,
               documentid,
               checksum});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the upload status response.
                    dataResponse = (DataResponse<ArrayContainer<UploadStatusInfo>>)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to finish upload", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to finish upload", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to finish upload", e);
            }

            // The final status response, or null.
            return dataResponse;
        }

        /// <summary>
        /// Deletes an uploaded document and returns the upload status response.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/DeleteUploadedFile", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<UploadStatusInfo>> DeleteUploadedFile(string cidstr, int documentid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<UploadStatusInfo>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // A two-element argument array.
                object[] results = this.Invoke("DeleteUploadedFile", new object[] {
               cidstr,
               documentid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the upload status response.
                    dataResponse = (DataResponse<ArrayContainer<UploadStatusInfo>>)results[0];
                }

                new DataResponse<UploadStatusInfo>(dataResponse.Status, dataResponse.IsolationStatus, dataResponse.Content.Array[0], new TimeSpan(0), dataResponse.Message, dataResponse.ExtraValue, dataResponse.SeatReclaimed, new object());
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to delete upload ", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to delete upload", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to delete upload", e);
            }

            // The status response from the server.
            return dataResponse;
        }

        /// <summary>
        /// Resubmits an uploaded document and returns the upload status response.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/ResubmitUploadedFile", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<UploadStatusInfo>> ResubmitUploadedFile(string cidstr, int documentid)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<UploadStatusInfo>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // A two-element argument array.
                object[] results = this.Invoke("ResubmitUploadedFile", new object[] {
               cidstr,
               documentid});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the upload status response.
                    dataResponse = (DataResponse<ArrayContainer<UploadStatusInfo>>)results[0];
                }

                new DataResponse<UploadStatusInfo>(dataResponse.Status, dataResponse.IsolationStatus, dataResponse.Content.Array[0], new TimeSpan(0), dataResponse.Message, dataResponse.ExtraValue, dataResponse.SeatReclaimed, new object());
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to resubmit upload ", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to resubmit upload", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to resubmit upload", e);
            }

            // The status response from the server.
            return dataResponse;
        }

        /// <summary>
        /// Lists the upload schema definitions available to a client.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetUploadXsd", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<UploadXsd>> GetUploadXsd(string cidstr)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<UploadXsd>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("GetUploadXsd", new object[] {
               cidstr});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the schema array response.
                    dataResponse = (DataResponse<ArrayContainer<UploadXsd>>)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures with the shared upload text.
                throw new MessagingException("Failed to get upload file", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get upload file", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get upload file", e);
            }

            // The schema list response, or null.
            return dataResponse;
        }

        /// <summary>
        /// Fetches upload schema definitions by id; the result is still an array container.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetUploadXsdById", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<UploadXsd>> GetUploadXsdById(string cidstr, int id)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<UploadXsd>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // A two-element argument array.
                object[] results = this.Invoke("GetUploadXsdById", new object[] {
               cidstr,
               id});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the schema array response.
                    dataResponse = (DataResponse<ArrayContainer<UploadXsd>>)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get upload file", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get upload file", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get upload file", e);
            }

            // The schema response, or null.
            return dataResponse;
        }

        /// <summary>
        /// Fetches the map elements of a schema type.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetXsdMapElements", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<XsdMapElement>> GetXsdMapElements(string cidstr, int xsd_type)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<XsdMapElement>> dataResponse = null;
            // All three caught types are wrapped.
            try
            {
                // A two-element argument array.
                object[] results = this.Invoke("GetXsdMapElements", new object[] {
               cidstr,
               xsd_type});
                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // A direct cast to the map element array response.
                    dataResponse = (DataResponse<ArrayContainer<XsdMapElement>>)results[0];
                }
            }
            catch (WebException e)
            {
                // Wraps transport failures.
                throw new MessagingException("Failed to get upload file", e);
            }
            catch (InvalidOperationException e)
            {
                // Wraps serialization failures.
                throw new MessagingException("Failed to get upload file", e);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Wraps server faults.
                throw new MessagingException("Failed to get upload file", e);
            }

            // The map elements response, or null.
            return dataResponse;
        }

        #region SETTINGS
        /// <summary>
        /// Loads the user's settings data. Every failure is wrapped.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/GetUserSettings", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<SettingsData> GetUserSettings(string clientId)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<SettingsData> ret = null; 
            
            // The catch below takes every exception type.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("GetUserSettings", new object[] {clientId});

                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // Uses as, so another payload type gives null.
                    ret = results[0] as DataResponse<SettingsData>;
                }
                // Returned from inside the try.
                return ret;
            }
            catch (Exception Ex)
            {
                // All failures share this text.
                throw new MessagingException("Failed to load user settings data", Ex);
            }
        }

        /// <summary>
        /// Saves a full settings object and returns the settings response from the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/SaveUserSettings", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<SettingsData> SaveUserSettings(string clientId, SettingsData settings)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<SettingsData> ret = null;
            
            // The catch below takes every exception type.
            try
            {
                // The settings object is serialized whole, so every public member it exposes is
                // sent.
                object[] results = this.Invoke(
                    "SaveUserSettings",
                    new object[] { clientId, settings });

                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // Uses as, so another payload type gives null.
                    ret = results[0] as DataResponse<SettingsData>;
                }
                // Returned from inside the try.
                return ret;
            }
            catch (Exception Ex)
            {
                // All failures share this text.
                throw new MessagingException("Failed to save user settings data", Ex);
            }
        }

        /// <summary>
        /// Updates a single setting by key name and returns the server's int, or -1 when the reply
        /// does not have exactly one element.
        /// </summary>
        [SoapDocumentMethod(
            "http://GET.sydevan.com/UpdateUserSettings",
            RequestNamespace = "http://GET.sydevan.com/",
            ResponseNamespace = "http://GET.sydevan.com/",
            Use = System.Web.Services.Description.SoapBindingUse.Literal, 
            ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateUserSettings(string clientId, string keyname, string value)
        {
            // -1 is the fallback when the reply cannot be read.
            int ret = -1;

            // The catch below takes every exception type.
            try
            {
                // Key and value are sent as raw strings.
                object[] results = this.Invoke(
                    "UpdateUserSettings",
                    new object[] {clientId, keyname, value});

                // Only a one-element reply replaces the fallback.
                if (results.Length == 1)
                {
                    // An unbox failure here is also wrapped by the catch below.
                    ret = (int) results[0];
                }
                // Returned from inside the try.
                return ret;
            }
            catch (Exception Ex)
            {
                // Shares its text with SaveUserSettings.
                throw new MessagingException("Failed to save user settings data", Ex);
            }
        }

        #endregion SETTINGS

        #region USER FILTERS PRESETS

        /// <summary>
        /// Loads the saved filter presets for a client. Every failure is wrapped.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/LoadUserFilters", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<ArrayContainer<UserFilter>> LoadUserFilters(string cidstr)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<ArrayContainer<UserFilter>> ret = null;
            
            // The catch below takes every exception type.
            try
            {
                // A single-element argument array.
                object[] results = this.Invoke("LoadUserFilters", new object[] { cidstr });

                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // Uses as, so another payload type gives null.
                    ret = results[0] as DataResponse<ArrayContainer<UserFilter>>;
                }
                // Returned from inside the try.
                return ret;
            }
            catch (Exception Ex)
            {
                // All failures share this text.
                throw new MessagingException("Failed to load user filter presets", Ex);
            }
        }

        /// <summary>
        /// Creates or updates a filter preset through one operation and returns the stored preset;
        /// whether it creates or updates depends on the server's handling of filterid.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/CreateUpdateFilter", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataResponse<UserFilter> CreateUpdateFilter(string cidstr, int filterid, string name, UserFilterTask task, string target, string content)
        {
            // Stays null unless exactly one element comes back.
            DataResponse<UserFilter> ret = null;

            // The catch below takes every exception type.
            try
            {
                // The six elements follow the signature; task is an enum and is serialized by
                // name.
                object[] results = this.Invoke(
                    "CreateUpdateFilter",
                    new object[] { cidstr, filterid, name, task, target, content });

                // A reply of another length leaves the result null.
                if (results.Length == 1)
                {
                    // Uses as, so another payload type gives null.
                    ret = results[0] as DataResponse<UserFilter>;
                }
                // Returned from inside the try.
                return ret;
            }
            catch (Exception Ex)
            {
                // All failures share this text.
                throw new MessagingException("Failed to create / update user filter preset", Ex);
            }
        }

        /// <summary>
        /// Removes a filter preset by id and returns the server's bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/RemoveFilter", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RemoveFilter(string cidstr, int filterid)
        {
            // Stays false unless exactly one element comes back.
            bool ret = false;
            
            // The catch below takes every exception type.
            try
            {
                // A two-element argument array.
                object[] results = this.Invoke("RemoveFilter", new object[] { cidstr, filterid });

                // A reply of another length gives false.
                if (results.Length == 1)
                {
                    // An unbox failure here is also wrapped by the catch below.
                    ret = (bool)results[0];
                }
                // Returned from inside the try.
                return ret;
            }
            catch (Exception Ex)
            {
                // All failures share this text.
                throw new MessagingException("Failed to remove user filter preset", Ex);
            }
        }

        #endregion USER FILTERS PRESETS

        #region SQL EXECUTION

        /// <summary>
        /// Asks the server to run a named stored procedure with a parameter string and returns the
        /// resulting data set. Nothing is checked or caught, so every exception from Invoke reaches
        /// the caller unwrapped.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://GET.sydevan.com/FetchDataSetGeneric", RequestNamespace = "http://GET.sydevan.com/", ResponseNamespace = "http://GET.sydevan.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataSet FetchDataSetGeneric(string cidstr, string opDesc, string spName, string spParams)
        {

            // The procedure name and parameter string are forwarded as given; the proxy builds no
            // SQL itself.
            object[] results = this.Invoke("FetchDataSetGeneric", new object[] {
                        cidstr,
                        opDesc,
                        spName,
                        spParams});
            // Reads the first element without a null or length check; a payload that is not a
            // DataSet gives null through as.
            return (results[0] as DataSet);
        }

        #endregion SQL EXECUTION
    }
}
