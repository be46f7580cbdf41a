/*
 * Acts as a client-side SOAP proxy: it sends typed requests to a remote data service and returns
 * the service's deserialised replies. Each public method puts its arguments into an object array
 * in the order the service expects, calls Invoke with the operation name, and casts the first
 * result element. Any further result elements carry out parameters. Most methods go through the
 * local Invoke override, which turns transport and SOAP faults into messaging exceptions, while a
 * few call the base Invoke directly and get the framework's own exceptions. The constructor
 * already contacts the service once to read its version string, so building a proxy fails with a
 * messaging exception when the endpoint does not answer.
 */
namespace Com.Sydevan.GET.MessagingLayer
{
    using Com.Sydevan.GET.AdminLayer;
    using Com.Sydevan.GET.BusinessLayer.Communication;
    using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
    using Com.Sydevan.GET.BusinessLayer.Communication.Specific;
    using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
    using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
    using Com.Sydevan.GET.BusinessLayer.Dictionary;
    using Com.Sydevan.GET.BusinessLayer.WoCo;
    using Com.Sydevan.GET.BusinessLayer.Other;
    using Com.Sydevan.GET.Exceptions;
    using Model.Enumerations;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Net;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using WorldComplianceObjects;
    using Com.Sydevan.GET.BusinessLayer.GraphStructure;

    /// <summary>
    /// The binding attribute ties every SoapDocumentMethod below to one SOAP binding, and the
    /// framework's Invoke finds each operation's metadata by the method name it is given. Because
    /// of that, a method's name and the string it passes to Invoke must stay identical, or the call
    /// fails at run time.
    /// </summary>
    [WebServiceBinding(Name="DataServiceSoap", Namespace="http://GET.sydevan.com/"), ToolboxItem(false)]
    internal class DataServiceProxy : SoapHttpClientProtocol
    {
        /// <summary>
        /// Holds the raw version text returned by the service's GetVersion operation, assigned once
        /// in the constructor and parsed on demand by the Version property.
        /// </summary>
        protected string _version;

        /// <summary>
        /// Exposes the service version as a System.Version, or null when the stored text cannot be
        /// parsed.
        /// </summary>
        public Version Version
        {
            get
            {
                try
                {
                    return new Version(this._version);
                }
                catch (global::System.Exception)
                {
                    // A null, empty or malformed version string makes the Version constructor
                    // throw, and any such exception is turned into a null result, so callers must
                    // check for null before comparing versions.
                    return null;
                }
            }
        }

        /// <summary>
        /// Shorthand for a proxy that has no explicit web proxy and uses the default 30-second
        /// timeout.
        /// </summary>
        public DataServiceProxy(string url) : this(url, null, 30)
        {
        }

        /// <summary>
        /// The timeout parameter is given in seconds, while the framework's Timeout property counts
        /// milliseconds.
        /// </summary>
        public DataServiceProxy(string url, IWebProxy proxy, int timeout = 30)
        {
            base.Url = url;
            // The web proxy is passed on exactly as given, including null.
            base.Proxy = proxy;
            // Lets the client accept gzip or deflate compressed responses from the service.
            base.EnableDecompression = true;
            // Converts seconds to milliseconds, so the default 30 becomes 30000 ms and a value of
            // 5 becomes 5000 ms.
            base.Timeout = timeout * 0x3e8;
            // This must run last because GetVersion is a real network call that depends on the
            // Url, Proxy and Timeout set above. Any connection or SOAP failure here escapes from
            // the constructor as a messaging exception.
            this._version = this.GetVersion();
        }

        /// <summary>
        /// Asks the service whether the data for the given client string contains the requested
        /// kind of information, and wraps the yes/no answer in a BooleanContent response.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/DataContainsInformation", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<BooleanContent> DataContainsInformation(string cidstr, DataInformationType type)
        {
            try
            {
                object[] results = this.Invoke("DataContainsInformation", new object[] { cidstr, type });
                // The "as" cast gives null rather than an exception when the first result is not
                // the expected response type.
                return (results[0] as DataResponse<BooleanContent>);
            }
            catch (MessagingException)
            {
                // Only messaging exceptions raised by the local Invoke are caught, and "throw;"
                // rethrows them with their stack trace intact. Any other exception type passes
                // straight through unchanged.
                throw;
            }
        }

        /// <summary>
        /// Returns the service's version string; the constructor calls it so that the Version
        /// property has a value.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetVersion", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public string GetVersion()
        {
            try
            {
                object[] results = this.Invoke("GetVersion", new object[0]);
                // A direct cast is used here, so a non-string result raises InvalidCastException,
                // while a null result stays null.
                return (string) results[0];
            }
            catch (MessagingException)
            {
                throw;
            }
        }

        /// <summary>
        /// Fetches business objects by id. Two cases are answered locally without any network
        /// traffic, and only the rest go to the service.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetBOs", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<ArrayContainer<Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO>> GetBOs(string cidstring, string typeName, int[] ids, string[] properties, bool noLimit)
        {
            // An empty id list is answered at once with a SevereFailure response, a null
            // container, a zero duration and an explanatory message. A null ids array throws
            // NullReferenceException at this check instead.
            if (ids.Length == 0)
            {
                return new DataResponse<ArrayContainer<Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO>>(ResponseStatus.SevereFailure, ResponseIsolationStatus.Single, null, new TimeSpan(), "No ID list passed", 0, false, null);
            }
            Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO[] bos = null;
            // The local dictionary lookup decides whether the shortcut below can build objects
            // without the server; a null definition forces the remote call.
            BOEntityDef entityDef = BODictionary.GetEntityDef(typeName);
            // When no properties are requested and the type is known, only identities are needed.
            // For example, ids {5, 9} become two BOEntity objects with ids 5 and 9 and no property
            // values. A null properties array throws NullReferenceException here.
            if ((properties.Length == 0) && (entityDef != null))
            {
                bos = new Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO[ids.Length];
                for (int index = 0; index < ids.Length; index++)
                {
                    // Each stub keeps the position of its id, so the result array lines up index
                    // for index with the ids the caller passed in.
                    bos[index] = new BOEntity(entityDef, ids[index]);
                }
                // This locally built response reports Ok with a zero TimeSpan, since no server
                // time was spent.
                return new DataResponse<ArrayContainer<Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO>>(ResponseStatus.Ok, ResponseIsolationStatus.Single, new ArrayContainer<Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO>(bos), new TimeSpan(), null, 0, false, null);
            }
            try
            {
                // Reached when properties are requested or the type name is unknown to the local
                // dictionary; the server then loads the objects with those properties.
                object[] results = this.Invoke("GetBOs", new object[] { cidstring, typeName, ids, properties, noLimit });
                return (results[0] as DataResponse<ArrayContainer<Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO>>);
            }
            catch (MessagingException)
            {
                throw;
            }
        }

        /// <summary>
        /// Fetches relations of the given type for the listed entities, with the role selecting
        /// which side of the relation the entities play.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetRelations", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<ArrayContainer<BORelation>> GetRelations(string cidstring, string relationType, int[] entityIDs, Com.Sydevan.GET.BusinessLayer.BusinessObjects.BORole role, string[] properties, bool noLimit)
        {
            try
            {
                object[] results = this.Invoke("GetRelations", new object[] { cidstring, relationType, entityIDs, role, properties, noLimit });
                return (results[0] as DataResponse<ArrayContainer<BORelation>>);
            }
            catch (MessagingException)
            {
                throw;
            }
        }

        /// <summary>
        /// Same request shape as GetRelations, except that a BOFilter replaces the noLimit flag, so
        /// the server can narrow the neighbouring entities it returns.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetFilteredNeighbors", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<ArrayContainer<BORelation>> GetFilteredNeighbors(string cidstring, string relationType, int[] entityIDs, Com.Sydevan.GET.BusinessLayer.BusinessObjects.BORole role, string[] properties, BOFilter filter)
        {
            try
            {
                object[] results = this.Invoke("GetFilteredNeighbors", new object[] { cidstring, relationType, entityIDs, role, properties, filter });
                return (results[0] as DataResponse<ArrayContainer<BORelation>>);
            }
            catch (MessagingException)
            {
                throw;
            }
        }

        /// <summary>
        /// Fetches relations between an explicit source id list and destination id list;
        /// sourceAsDest is forwarded unchanged for the server to interpret.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetRelationsEx", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<ArrayContainer<BORelation>> GetRelationsEx(string cidstring, string relationType, int[] srcEntityIds, int[] destEntityIDs, bool sourceAsDest, string[] properties, bool noLimit)
        {
            object[] parameters = new object[] { cidstring, relationType, srcEntityIds, destEntityIDs, sourceAsDest, properties, noLimit };
            try
            {
                object[] results = this.Invoke("GetRelationsEx", parameters);
                // Unlike most methods here, this uses a direct cast, so an unexpected result type
                // raises InvalidCastException instead of returning null.
                return (DataResponse<ArrayContainer<BORelation>>) results[0];
            }
            catch (MessagingException)
            {
                throw;
            }
        }

        /// <summary>
        /// Fetches the business objects that match filter f, loading only the listed properties.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetBOsMatchingEx", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<ArrayContainer<Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO>> GetBOsMatchingEx(string cidstring, string[] properties, BOFilter f, bool noLimit)
        {
            object[] results = null;
            try
            {
                results = this.Invoke("GetBOsMatchingEx", new object[] { cidstring, properties, f, noLimit });
            }
            catch (MessagingException)
            {
                throw;
            }
            // The cast happens after the try block; results is always assigned when execution
            // reaches it, because a failed Invoke leaves the method by throwing.
            return results[0] as DataResponse<ArrayContainer<Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO>>;
        }

        /// <summary>
        /// Works like GetBOsMatchingEx but sends a page offset in place of the noLimit flag, so the
        /// server returns one slice of the matches.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetBOsMatchingExWithPaging", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<ArrayContainer<Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO>> GetBOsMatchingExWithPaging(string cidstring, string[] properties, int pageOfs, BOFilter f)
        {
            object[] results = null;
            try
            {
                results = this.Invoke("GetBOsMatchingExWithPaging", new object[] { cidstring, properties, pageOfs, f });
            }
            catch (MessagingException)
            {
                throw;
            }
            return results[0] as DataResponse<ArrayContainer<Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO>>;
        }

        /// <summary>
        /// Paged search that also reports the total row and page counts through out parameters
        /// taken from the extra reply elements.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetMatchingExWithFilteredPaging", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<ArrayContainer<Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO>> GetMatchingExWithFilteredPaging(RelationsRoleId beneficiaryRoleId, string cidstring, int pagenumber, int rowsperpage, string[] properties, BOFilter filter, out int totalRows, out int totalPages)
        {
            // The out values must be assigned before they can be placed into the request array
            // below, so both start at zero and are sent to the service as zeros.
            totalPages = 0;
            totalRows = 0;
            Object[] results = null;
            try
            {
                // The framework returns the method result at index 0, followed by the values of
                // the out parameters in their declared order.
                results = this.Invoke("GetMatchingExWithFilteredPaging", new object[] { beneficiaryRoleId, cidstring, pagenumber, rowsperpage, properties, filter, totalRows, totalPages });
                // Each count is read with ToString and Int32.Parse, so the reply element can be
                // any value whose text is an integer. For example, a reply of 250 rows at 50 per
                // page gives totalRows 250 and, if the server divides that way, totalPages 5.
                // Non-numeric text raises FormatException, which is not caught here.
                totalRows = Int32.Parse(results[1].ToString());
                totalPages = Int32.Parse(results[2].ToString());
            }
            catch (MessagingException)
            {
                throw;
            }

            return results[0] as DataResponse<ArrayContainer<Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO>>;
        }

        /// <summary>
        /// Relation counterpart of GetBOsMatchingEx: it returns the relations that match a
        /// BORelationFilter, with only the listed properties loaded.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetRelationsMatchingEx", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<ArrayContainer<BORelation>> GetRelationsMatchingEx(string cidstring, string[] properties, BORelationFilter f, bool noLimit)
        {
            try
            {
                object[] results = this.Invoke("GetRelationsMatchingEx", new object[] { cidstring, properties, f, noLimit });
                return (results[0] as DataResponse<ArrayContainer<BORelation>>);
            }
            catch (MessagingException)
            {
                throw;
            }
        }

        /// <summary>
        /// Fetches detail text for one alert id, scoped by the business object definition and
        /// property definition names, and returns it as a StringContent response.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetAlertDetails", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<StringContent> GetAlertDetails(string cidstr, string bodef, string pdef, int alertId)
        {
            try
            {
                object[] results = this.Invoke("GetAlertDetails", new object[] { cidstr, bodef, pdef, alertId });
                return (results[0] as DataResponse<StringContent>);
            }
            catch (MessagingException)
            {
                throw;
            }
        }

        /// <summary>
        /// Hides the framework Invoke so that calls made through "this" translate framework
        /// failures into the messaging exception types. Methods that call base.Invoke bypass this
        /// translation and see the raw exceptions.
        /// </summary>
        protected new object[] Invoke(string methodName, object[] parameters)
        {
            try
            {
                return base.Invoke(methodName, parameters);
            }
            catch (InvalidOperationException ex)
            {
                // Connection-level problems surface here; WebException derives from
                // InvalidOperationException, so network failures such as an unreachable host or a
                // timeout become MessagingConnectionException.
                throw new MessagingConnectionException(ex);
            }
            catch (SoapException ex)
            {
                // A SOAP fault returned by the server becomes MessagingTransferException.
                // Exceptions of any other type propagate without translation.
                throw new MessagingTransferException(ex);
            }
        }

        /// <summary>
        /// Requests an affinity graph around one entity, bounded by jump counts and by maximum
        /// numbers of people and companies.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetAffinityGraph", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<Int32ArrayContainer> GetAffinityGraph(string cidstring, int pID, int nAffinityJumps, int nLegalJumps, int maxPeople, int maxComp, out int[] LLIds, out int[] mgIds)
        {
            // There is no try block here, but the translated exceptions from the local Invoke
            // still reach the caller unchanged.
            object[] results = this.Invoke("GetAffinityGraph", new object[] { cidstring, pID, nAffinityJumps, nLegalJumps, maxPeople, maxComp });
            // The two out arrays come back as the second and third reply elements, in the order of
            // the out parameters; the direct casts throw if the types differ.
            LLIds = (int[]) results[1];
            mgIds = (int[]) results[2];
            return (DataResponse<Int32ArrayContainer>) results[0];
        }

        /// <summary>
        /// Builds a graph starting from one group, limited by a jump count, a minimum weight and a
        /// maximum size, and returns the legal link ids through the out array taken from the second
        /// reply element.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetGroupGroupGraph", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<Int32ArrayContainer> GetGroupGroupGraph(string cidstring, int intGroupID, int intNbJumpMax, double dblMinWeight, int intMaxGraphSize, out int[] arGroupLegalLinkId)
        {
            object[] results = this.Invoke("GetGroupGroupGraph", new object[] { cidstring, intGroupID, intNbJumpMax, dblMinWeight, intMaxGraphSize });
            arGroupLegalLinkId = (int[]) results[1];
            return (DataResponse<Int32ArrayContainer>) results[0];
        }

        /// <summary>
        /// Unlike its neighbours, this request carries no client string, only the two group ids. It
        /// returns a plain integer from the first reply element and the legal link ids from the
        /// second.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetTwoGroupGraph", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public int GetTwoGroupGraph(int intLeftGroupID, int intRightGroupID, out int[] arLegalLinkId)
        {
            object[] results = this.Invoke("GetTwoGroupGraph", new object[] { intLeftGroupID, intRightGroupID });
            arLegalLinkId = (int[]) results[1];
            return (int) results[0];
        }

        /// <summary>
        /// Fetches historical values of one property for the given object type and operation ids
        /// since a point in time; the two flags are forwarded for the server to choose which
        /// changes to return.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/FetchHistoricalData", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<ArrayContainer<Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO>> FetchHistoricalData(string cidstr, string bodef, string pdef, string[] opids, DateTime since, bool increases, bool decreases)
        {
            object[] results = this.Invoke("FetchHistoricalData", new object[] { cidstr, bodef, pdef, opids, since, increases, decreases });
            return results[0] as DataResponse<ArrayContainer<Com.Sydevan.GET.BusinessLayer.BusinessObjects.BO>>;
        }

        /// <summary>
        /// Takes the same arguments as FetchHistoricalData but asks for statistics over the history
        /// instead of the individual records.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/FetchHistoricalDataStats", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<EvolutionStatisticalData> FetchHistoricalDataStats(string cidstr, string bodef, string pdef, string[] opids, DateTime since, bool increases, bool decreases)
        {
            object[] results = this.Invoke("FetchHistoricalDataStats", new object[] { cidstr, bodef, pdef, opids, since, increases, decreases });
            return results[0] as DataResponse<EvolutionStatisticalData>;
        }

        /// <summary>
        /// Forwards a stored procedure name, with its parameters packed into a single string and a
        /// descriptive label, and returns the resulting DataSet, or null when the reply is not a
        /// DataSet.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/FetchDataSetGeneric", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataSet FetchDataSetGeneric(string cidstr, string opDesc, string spName, string spParams)
        {
            object[] results = this.Invoke("FetchDataSetGeneric", new object[] { cidstr, opDesc, spName, spParams });
            return (results[0] as DataSet);
        }

        /// <summary>
        /// Returns the distinct values of an enumeration-typed property as integers.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetDistinctEnumPropertyValues", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<Int32ArrayContainer> GetDistinctEnumPropertyValues(string cidstring, string boName, string propName)
        {
            try
            {
                object[] results = this.Invoke("GetDistinctEnumPropertyValues", new object[] { cidstring, boName, propName });
                return (results[0] as DataResponse<Int32ArrayContainer>);
            }
            catch (MessagingException ex)
            {
                // Unlike the earlier methods, this group records each messaging failure at
                // Critical severity in the trace log before rethrowing it, so every failure is
                // both logged and seen by the caller.
                TraceLog.Append(Severity.Critical, ex);
                throw;
            }
        }

        /// <summary>
        /// String counterpart of GetDistinctEnumPropertyValues, returning the distinct property
        /// values as text.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetDistinctPropertyValues", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<StringArrayContainer> GetDistinctPropertyValues(string cidstring, string boName, string propName)
        {
            try
            {
                object[] results = this.Invoke("GetDistinctPropertyValues", new object[] { cidstring, boName, propName });
                return (results[0] as DataResponse<StringArrayContainer>);
            }
            catch (MessagingException ex)
            {
                TraceLog.Append(Severity.Critical, ex);
                throw;
            }
        }

        /// <summary>
        /// Sends lists of type names and property names in one request and gets back a single
        /// EcSelector with their distinct values.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetDistinctEcSelectorPropertiesValues", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<EcSelector> GetDistinctEcSelectorPropertiesValues(string cidstring, List<string> boNameList, List<string> propNames)
        {
            try
            {
                object[] results = this.Invoke("GetDistinctEcSelectorPropertiesValues", new object[] { cidstring, boNameList, propNames });
                return (results[0] as DataResponse<EcSelector>);
            }
            catch (MessagingException ex)
            {
                TraceLog.Append(Severity.Critical, ex);
                throw;
            }
        }

        /// <summary>
        /// Like GetDistinctPropertyValues, but only over the objects that match the given filter.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetDistinctPropertyValuesFiltered", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<StringArrayContainer> GetDistinctPropertyValuesFiltered(string cidstring, string boName, string propName, BOFilter filter)
        {
            try
            {
                object[] results = this.Invoke("GetDistinctPropertyValuesFiltered", new object[] { cidstring, boName, propName, filter });
                return (results[0] as DataResponse<StringArrayContainer>);
            }
            catch (MessagingException ex)
            {
                TraceLog.Append(Severity.Critical, ex);
                throw;
            }
        }

        /// <summary>
        /// Asks the server to apply the named operation to one property over the filtered
        /// selection, grouped by a second property. Failures here are not logged.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetAggregatedValue", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<AggregatedValues> GetAggregatedValue(string cidstring, string botype, string operation, string propName, string gbPropName, BOFilter selection)
        {
            object[] results = this.Invoke("GetAggregatedValue", new object[] { cidstring, botype, operation, propName, gbPropName, selection });
            return (results[0] as DataResponse<AggregatedValues>);
        }

        /// <summary>
        /// Fetches the network of entities around the given ids, with the relationships and extra
        /// parameters sent as strings for the server to interpret.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetSurroundings", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<BONetwork<BOEntity>> GetSurroundings(string cidstring, string bodef, int[] ids, string relationships, string parms)
        {
            try
            {
                object[] results = this.Invoke("GetSurroundings", new object[] { cidstring, bodef, ids, relationships, parms });
                return results[0] as DataResponse<BONetwork<BOEntity>>;
            }
            catch (MessagingException ex)
            {
                TraceLog.Append(Severity.Critical, ex);
                throw;
            }
        }

        /// <summary>
        /// Same request and response shapes as GetSurroundings, sent to a separate service
        /// operation.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetSurroundings_V2", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<BONetwork<BOEntity>> GetSurroundings_V2(string cidstring, string bodef, int[] ids, string relationships, string parms)
        {
            try
            {
                object[] results = this.Invoke("GetSurroundings_V2", new object[] { cidstring, bodef, ids, relationships, parms });
                return results[0] as DataResponse<BONetwork<BOEntity>>;
            }
            catch (MessagingException ex)
            {
                TraceLog.Append(Severity.Critical, ex);
                throw;
            }
        }

        /// <summary>
        /// Fetches a network starting from one entity, following a path expression that the server
        /// evaluates.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetPathGraph", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<BONetwork<BOEntity>> GetPathGraph(string cidstring, string bodef, int id, string pathExpr, string parmString)
        {
            try
            {
                object[] results = this.Invoke("GetPathGraph", new object[] { cidstring, bodef, id, pathExpr, parmString });
                return results[0] as DataResponse<BONetwork<BOEntity>>;
            }
            catch (MessagingException ex)
            {
                TraceLog.Append(Severity.Critical, ex);
                throw;
            }
        }

        /// <summary>
        /// Fetches the entity network of a single group as a BONetwork.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/V2_GetGroupGraph", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<BONetwork<BOEntity>> V2_GetGroupGraph(string cidstring, int groupId)
        {
            try
            {
                object[] results = this.Invoke("V2_GetGroupGraph", new object[] { cidstring, groupId });
                return results[0] as DataResponse<BONetwork<BOEntity>>;
            }
            catch (MessagingException ex)
            {
                TraceLog.Append(Severity.Critical, ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the ids of the nodes within a given depth of a centre entity, capped at
        /// maxNodes, filtered, and sorted by the named property definition.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/GetLocalView", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<Int32ArrayContainer> GetLocalView(string cidstring, int centerID, int depth, int maxNodes, BOFilter filter, string pdefSort)
        {
            object[] results = this.Invoke("GetLocalView", new object[] { cidstring, centerID, depth, maxNodes, filter, pdefSort });
            return results[0] as DataResponse<Int32ArrayContainer>;
        }

        /// <summary>
        /// Sends a revision request for one case and returns the service's boolean answer.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/SetCaseRevisedMin", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public bool SetCaseRevisedMin(string clientid, int boID, string boTypename, int caseId)
        {
            bool response = false;
            object[] parameters = new object[] { clientid, boID, boTypename, caseId };
            // This calls base.Invoke, so failures arrive as the raw InvalidOperationException or
            // SoapException rather than as messaging exceptions.
            object[] results = base.Invoke("SetCaseRevisedMin", parameters);
            // Any reply that does not have exactly one element leaves the answer at false instead
            // of throwing.
            if (results.Length == 1)
            {
                response = (bool) results[0];
            }
            return response;
        }

        /// <summary>
        /// Same flow as SetCaseRevisedMin, sent to the SetCaseRevisedMax operation, also through
        /// base.Invoke and with the same false default.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/SetCaseRevisedMax", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public bool SetCaseRevisedMax(string clientid, int boID, string boTypename, int caseId)
        {
            bool response = false;
            object[] parameters = new object[] { clientid, boID, boTypename, caseId };
            object[] results = base.Invoke("SetCaseRevisedMax", parameters);
            if (results.Length == 1)
            {
                response = (bool) results[0];
            }
            return response;
        }

        /// <summary>
        /// Same flow as SetCaseRevisedMin, sent to the SetCaseRevisedNone operation, with the same
        /// single-element check and false default.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/SetCaseRevisedNone", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public bool SetCaseRevisedNone(string clientid, int boID, string boTypename, int caseId)
        {
            bool response = false;
            object[] parameters = new object[] { clientid, boID, boTypename, caseId };
            object[] results = base.Invoke("SetCaseRevisedNone", parameters);
            if (results.Length == 1)
            {
                response = (bool) results[0];
            }
            return response;
        }

        /// <summary>
        /// Looks up the article linked to an origin entity and returns it wrapped in an
        /// ArticleWrapper response.
        /// </summary>
        [SoapDocumentMethod("http://GET.sydevan.com/FindArticle", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped, RequestNamespace="http://GET.sydevan.com/", ResponseNamespace="http://GET.sydevan.com/")]
        public DataResponse<ArticleWrapper> FindArticle(string cidstring, int originEntityId)
        {
            object[] parameters = new object[] { cidstring, originEntityId };
            // This also goes through base.Invoke, so connection and SOAP failures are not turned
            // into messaging exceptions here.
            object[] results = base.Invoke("FindArticle", parameters);
            return results[0] as DataResponse<ArticleWrapper>;
        }
    }
}
