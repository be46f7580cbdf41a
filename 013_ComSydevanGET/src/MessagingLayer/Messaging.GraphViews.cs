/*
 * Loads graph views and historical data for the static Messaging facade, reporting results as
 * MessagingError values rather than exceptions where possible. The graph loaders run
 * EnsureInitialized, pass UserID.Chunk to the proxy and copy a failing DataResponse's status,
 * exception, message and extra value into the returned error. LoadTwoGroupGraph and LoadLocalView
 * build their graphs on the client from several calls (LoadBO, GetNeighbours, GetBOs, LoadBOs) and
 * stop at the first non-Success status. LoadSurroundings and LoadPath receive a ready BONetwork
 * from the server. The DataSet fetchers pass a request name, a stored-procedure name and a
 * backtick-separated "name:value" parameter string to FetchDataSetGeneric, rethrowing any
 * exception to the caller.
 */
using Com.Sydevan.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
using Com.Sydevan.GET.BusinessLayer.Communication.Specific;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;

using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.MessagingLayer;
using Model.WelcomeWindow;
using Com.Sydevan.GET.MessagingLayer.NonGeneric;
using Com.Sydevan.GET.ClientApp.Config;

namespace Com.Sydevan.GET.MessagingLayer
{
    public partial class Messaging
    {
        #region TwoGroupGraph

        /// <summary>
        /// Fills g in place. It loads both end entities and collects the companies attached to each
        /// through the membership relation. It then keeps only the legal-link relations that join a
        /// left company to a right company, and trims both company lists to the companies taking
        /// part in such a link. Only SuperUser access is allowed. Any failing step returns its
        /// status at once and may leave g partly filled.
        /// </summary>
        public static MessagingError LoadTwoGroupGraph(TwoGroupGraph g)
        {
            EnsureInitialized();

            if (Descriptor.AccessLevel != DataAccessLevel.SuperUser)
            {
                return new MessagingError(ResponseStatus.NotAuthorized);
            }
            MessagingError objStatus = null;

            // objStatus is an out value reset by every LoadBO and GetNeighbours call, so it must
            // be tested right after each call before the next one overwrites it.
            LoadBO(g.SourceEntity, g.SourceEntity.Type.Properties.Values, out objStatus);
            if (objStatus.Status != ResponseStatus.Success) return objStatus;
            LoadBO(g.DestEntity, g.DestEntity.Type.Properties.Values, out objStatus);
            if (objStatus.Status != ResponseStatus.Success) return objStatus;

            // Obtener relaciones entre las partes
            BORelationDef mrr = BODictionary.GetRelationDef(Com.Sydevan.GET.ClientApp.Config.MessagingSettings.DefaultMembershipRelationName);
            // Takes the membership relations around SourceEntity with SourceEntity in the Parent
            // role. The entities that GetEntities extracts from them become the left-hand
            // companies, and the same is then done for DestEntity on the right.
            BORelationList rels = GetNeighbours(mrr, g.SourceEntity, BORole.Parent, null, null, true, out objStatus);
            if (objStatus.Status != ResponseStatus.Success) return objStatus;
            g.LeftCompanies.AddRange(rels.GetEntities(BORole.Neither, true));

            rels = GetNeighbours(mrr, g.DestEntity, BORole.Parent, null, null, true, out objStatus);
            if (objStatus.Status != ResponseStatus.Success) return objStatus;
            g.RightCompanies.AddRange(rels.GetEntities(BORole.Neither, true));

            // Obtener relaciones legales de las compañias de los lados
            BORelationDef llrr = BODictionary.GetRelationDef(Com.Sydevan.GET.ClientApp.Config.MessagingSettings.DefaultLegalLinkRelationName);
            // cuales is the union of both sides, deduplicated with Contains. A company found
            // through both end entities is therefore sent only once in the single legal-link query
            // below.
            BOEntityList cuales = new BOEntityList();

            // Reunir las compañías de ambos lados en un solo BOEntityList
            foreach (BOEntity ent in g.LeftCompanies)
            {
                if (!cuales.Contains(ent)) cuales.Add(ent);
            }
            foreach (BOEntity ent in g.RightCompanies)
            {
                if (!cuales.Contains(ent)) cuales.Add(ent);
            }

            // Obtener las relaciones legales entre estas compañías
            BORelationList llrrs = GetNeighbours(llrr, cuales, BORole.Neither, llrr.Properties.Values, null, true, null, out objStatus);
            if (objStatus.Status != ResponseStatus.Success) return objStatus;


            // Listas de ID de compañias de ambos lados
            IList<int> leftCompIDs = new List<int>();
            IList<int> rightCompIDs = new List<int>();
            foreach (BOEntity ent in g.LeftCompanies)
            {
                leftCompIDs.Add(ent.ID);
            }
            foreach (BOEntity ent in g.RightCompanies)
            {
                rightCompIDs.Add(ent.ID);
            }

            BOEntityList leftCl = new BOEntityList();
            BOEntityList rightCl = new BOEntityList();

            // Seleccionar estrictamente las relaciones entre una compañia de un lado y una de otro,
            // anotándolas en la lista de Link Legales y añadiendo, de paso, las compañias apra cada uno de los lados.
            foreach (BORelation rel in llrrs)
            {
                // si el SourceEntity pertenece a la izquierda y el lado derecho, y el DestEntity igual, OK.
                if (leftCompIDs.Contains(rel.SourceID) && rightCompIDs.Contains(rel.DestID))
                {
                    g.LegalLinks.Add(rel);
                    if (!leftCl.Contains(rel.SourceEntity)) leftCl.Add(rel.SourceEntity);
                    if (!rightCl.Contains(rel.DestEntity)) rightCl.Add(rel.DestEntity);
                }
                // This test is not an else branch, so a link stored right-to-left is also
                // accepted, and its ends are placed into leftCl and rightCl the other way round.
                // If an ID is in both lists, both tests can pass for one relation, which then
                // appears twice in LegalLinks.
                if (leftCompIDs.Contains(rel.DestID) && rightCompIDs.Contains(rel.SourceID))
                {
                    g.LegalLinks.Add(rel);
                    if (!leftCl.Contains(rel.DestEntity)) leftCl.Add(rel.DestEntity);
                    if (!rightCl.Contains(rel.SourceEntity)) rightCl.Add(rel.SourceEntity);
                }

            }
            g.LegalLinks.TrimExcess();

            // actualizar compañías, descartando las que no tienen relaciones
            g.LeftCompanies.Clear();
            // Companies with no cross-side link drop out here. For example, left {1,2,3}, right
            // {4,5} and a single link 2->5 leave left {2} and right {5}.
            g.RightCompanies.Clear();
            g.LeftCompanies.AddRange(leftCl);
            g.RightCompanies.AddRange(rightCl);

            return new MessagingError(ResponseStatus.Success);
        }

        #endregion
        #region Surroundings

        /// <summary>
        /// Asks the server for the network around every origin ID along the given relationships. v2
        /// selects GetSurroundings_V2 instead of GetSurroundings, with identical arguments. Only
        /// MessagingException is turned into ComunnicationError, and other exceptions propagate. On
        /// success the error carries the server message and the network's InsideNodesCount as its
        /// extra value.
        /// </summary>
        public static MessagingError LoadSurroundings(BOList origins, string relationships, string parms, out BONetwork<BOEntity> network, bool v2 = false)
        {
            EnsureInitialized();
            // network stays null on every failing return, so callers must check the status before
            // using it.
            network = null;
            DataResponse<BONetwork<BOEntity>> nResp;

            // origins.IDs is copied into a List here to obtain the int[] the proxy expects.
            List<int> list = new List<int>(origins.IDs);
            try
            {
                if (v2)
                {
                    nResp = _dataProxy.GetSurroundings_V2(UserID.Chunk, origins.Type.Name, list.ToArray(), relationships, parms);
                }
                else
                {
                    nResp = _dataProxy.GetSurroundings(UserID.Chunk, origins.Type.Name, list.ToArray(), relationships, parms);
                    
                }
            }
            catch (MessagingException ex)
            {
                return new MessagingError(ResponseStatus.ComunnicationError, ex, ex.Message);
            }

            if (nResp.Status != ResponseStatus.Success)
            {
                // A server-side failure is passed back with its status, exception, message and
                // extra value unchanged.
                return new MessagingError(nResp.Status, nResp.Exception, nResp.Message, nResp.ExtraValue);
            }
            network = nResp.Content;
            return new MessagingError(ResponseStatus.Success, null, nResp.Message, network.InsideNodesCount);
        }

        #endregion
        #region Path

        /// <summary>
        /// Follows the same pattern as LoadSurroundings for a single origin and a path expression.
        /// GetPathGraph receives the origin's type name, its ID, path and parmString. On success no
        /// message is returned, only InsideNodesCount.
        /// </summary>
        public static MessagingError LoadPath(BO origin, string path, bool includeNeighbors, string parmString, out BONetwork<BOEntity> network)
        {
            EnsureInitialized();
            network = null;
            DataResponse<BONetwork<BOEntity>> nResp;
            try
            {
                nResp = _dataProxy.GetPathGraph(UserID.Chunk, origin.Type.Name, origin.ID, path, parmString);
            }
            catch (MessagingException ex)
            {
                return new MessagingError(ResponseStatus.ComunnicationError, ex, ex.Message);
            }

            if (nResp.Status != ResponseStatus.Success)
            {
                return new MessagingError(nResp.Status, nResp.Exception, nResp.Message, nResp.ExtraValue);
            }
            network = nResp.Content;
            return new MessagingError(ResponseStatus.Success, null, null, network.InsideNodesCount);
        }

        #endregion
        #region LocalView
        
        /// <summary>
        /// Convenience overload that forwards null for both the filter and the sort property.
        /// </summary>
        public static MessagingError LoadLocalView(int centerId, int depth, int maxNodes, out BONetwork<BOEntity> network)
        {
            return LoadLocalView(centerId, depth, maxNodes, null, null, out network);
        }
        /// <summary>
        /// Works in two phases, restricted to SuperUser access. First, GetLocalView returns an
        /// array of IDs for centerId, depth, maxNodes, the filter and the sort name. Those IDs are
        /// then fetched as legal-link relations, their end companies are loaded, and a BONetwork is
        /// built on centerId with one node per company and one weighted edge per relation.
        /// </summary>
        public static MessagingError LoadLocalView(int centerId, int depth, int maxNodes, BOFilter filter, BOPropertyDef pdefSort, out BONetwork<BOEntity> network)
        {
            EnsureInitialized();
            if (Descriptor.AccessLevel != DataAccessLevel.SuperUser)
            {
                network = null;
                return new MessagingError(ResponseStatus.NotAuthorized);
            }
            int[] ids = null;
            network = null;
            string pdefSortName = null;
            // Only the property name is sent to the proxy, and a null pdefSort sends null.
            if (pdefSort != null) pdefSortName = pdefSort.Name;
            DataResponse<Int32ArrayContainer> lvResp = null;

            try
            {
                lvResp = _dataProxy.GetLocalView(UserID.Chunk, centerId, depth, maxNodes, filter, pdefSortName);

            }
            catch (MessagingException ex)
            {
                return new MessagingError(ResponseStatus.ComunnicationError, ex, ex.Message);
            }

            if (lvResp.Status != ResponseStatus.Success)
            {
                return new MessagingError(lvResp.Status, lvResp.Exception, lvResp.Message, lvResp.ExtraValue);
            }
            ids = lvResp.Content.Array;

            #region LegalLinks
            BORelationDef legalLinkDef = BODictionary.GetRelationDef(Com.Sydevan.GET.ClientApp.Config.MessagingSettings.DefaultLegalLinkRelationName);

            // The IDs from GetLocalView are read as legal-link relation IDs, and only the
            // definition's weight variable is requested. This call is outside the try block, so a
            // MessagingException raised here reaches the caller.
            DataResponse<ArrayContainer<BO>> resp = _dataProxy.GetBOs(UserID.Chunk, legalLinkDef.Name, ids, new string[] { legalLinkDef.WeightVariable.Name }, true);

            if (resp.Status != ResponseStatus.Success)
            {
                return new MessagingError(resp.Status, resp.Exception, resp.Message, resp.ExtraValue);
            }
            BO[] nodes = resp.Content.Array;

            // a BORelationList out of the list of relations

            BORelationList rels = (BORelationList)new BOList(nodes);

            // gather companies
            Dictionary<int, BOEntity> companyDict = new Dictionary<int, BOEntity>(rels.Count * 2); // let's be hopeful

            // Shares one entity object per company ID. The first BOEntity seen for an ID is
            // stored, and every later relation touching that ID is repointed to it, so a single
            // LoadBOs over companyDict.Values fills the ends of all relations. For example,
            // relations 10->20 and 20->30 end up sharing one object for 20.
            foreach (BORelation rel in rels)
            {
                if (companyDict.ContainsKey(rel.SourceID))
                {
                    rel.SourceEntity = companyDict[rel.SourceID];
                }
                else
                {
                    companyDict.Add(rel.SourceID, rel.SourceEntity);
                }

                if (companyDict.ContainsKey(rel.DestID))
                {
                    rel.DestEntity = companyDict[rel.DestID];
                }
                else
                {
                    companyDict.Add(rel.DestID, rel.DestEntity);
                }
            }

            // Cargar entidades
            MessagingError myerr = LoadBOs(new BOList(companyDict.Values), (BOPropertyDef)null);

            // A failure while loading the companies aborts before any network is built, and
            // network stays null.
            if (myerr.Status != ResponseStatus.Success)
            {
                return myerr;
            }

            // The center gets its own entity of the default company type. It becomes the center
            // argument of the BONetwork rather than one of the nodes added from companyDict.
            BOEntity centerEnt = new BOEntity(Com.Sydevan.GET.ClientApp.Config.MessagingSettings.DefaultCompanyEntityName, centerId);
            LoadBO(centerEnt, null, out myerr);

            network = new BONetwork<BOEntity>(centerId, centerEnt);
            foreach (BOEntity ent in companyDict.Values)
            {
                // Nodes must be added before edges, because each edge looks up its endpoints by ID
                // through InsideNode.
                network.Add(new BONode<BOEntity>(ent.ID, ent));
            }

            foreach (BORelation rel in rels)
            {
                // Each edge reuses the relation's ID, and its weight is rel.Weight converted to
                // float.
                network.Add(new BOEdge<BORelation>(rel.ID, rel, network.InsideNode(rel.SourceID), network.InsideNode(rel.DestID), true, Convert.ToSingle(rel.Weight)));
            }

            // Hacer navegables solo las entidades que son contrapartes
            foreach (BONode<BOEntity> node in network.InsideNodes)
            {
                // The test compares IDs, so a company node whose ID equals centerId stays
                // non-navigable, while every other inside node becomes navigable.
                if (node.ID != centerEnt.ID) node.IsNavigable = true;
            }
            #endregion
            // The extra value returned to the caller is the network's InsideNodesCount.
            return new MessagingError(ResponseStatus.Success, null, null, network.InsideNodesCount);
        }

        #endregion
        #region HistoricalData
        /// <summary>
        /// err mirrors the response's status, isolation status, exception, message and extra value.
        /// A BOList is returned only when the status is Success and HasContent is true, and null
        /// otherwise.
        /// </summary>
        public static BOList FetchHistoricalData(WelcomeGlobalFilter f, out MessagingError err)
        {
            try
            {
                DataResponse<ArrayContainer<BO>> resp = null;
                resp = new DataResponse<ArrayContainer<BO>>();


                err = new MessagingError(resp.Status, resp.IsolationStatus, resp.Exception, resp.Message, resp.ExtraValue);
                if (resp.Status == ResponseStatus.Success && resp.HasContent)
                {
                    return new BOList(resp.Content.Array);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                err = new MessagingError(ResponseStatus.ComunnicationError, ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Same pattern as FetchHistoricalData but returns the content itself. Any exception is
        /// reported through err as ComunnicationError, with a null return.
        /// </summary>
        public static EvolutionStatisticalData FetchHistoricalDataStats(WelcomeGlobalFilter f, out MessagingError err)
        {
            try
            {
                DataResponse<EvolutionStatisticalData> resp = null;

                err = new MessagingError(resp.Status, resp.IsolationStatus, resp.Exception, resp.Message, resp.ExtraValue);
                if (resp.Status == ResponseStatus.Success && resp.HasContent)
                {
                    return resp.Content;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                err = new MessagingError(ResponseStatus.ComunnicationError, ex, ex.Message);
                return null;
            }
        }

        #endregion
        /// <summary>
        /// targetType is spliced into both the request name and the procedure name. For example,
        /// targetType "Project", targetId "42" and isWeekly true call
        /// dbo.sp_Hist_GetProjectRiskEvolution with "ProjectId:42`isWeekly:Y", and false sends "N".
        /// </summary>
        public static System.Data.DataSet FetchRiskEvolution(string targetType, string targetId, bool isWeekly)
        {
            try
            {
                return _dataProxy.FetchDataSetGeneric(UserID.Chunk, "FetchRiskEvolution_" + targetType, string.Format("dbo.sp_Hist_Get{0}RiskEvolution", targetType), string.Format("{2}Id:{0}`isWeekly:{1}", targetId, isWeekly ? "Y" : "N", targetType));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static System.Data.DataSet FetchOperationHistory(string memberState, string managingAuth, string operatingProgram, string startDay, string endDay, string allowedOPIDs)
        {
            try
            {
                // Sends six pairs in a fixed order. The keys in the string are spelt differently
                // from the C# parameter names and are sent exactly as written.
                return _dataProxy.FetchDataSetGeneric(UserID.Chunk, "FetchOperationHistory", "dbo.sp_Hist_GetOP_History", string.Format("memberState:{0}`manageingAth:{1}`operationProgram:{2}`startDay:{3}`endDay:{4}`allowedOPIDs:{5}", memberState, managingAuth, operatingProgram, startDay, endDay, allowedOPIDs));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static System.Data.DataSet FetchOPProjectNumber(string OPID, int versionFrom, int versionTo)
        {
            try
            {
                // Unlike the others, these keys carry an '@' prefix. For example, OPID "7" with
                // versions 3 to 5 gives "@OPID:7`@versionFrom:3`@versionTo:5".
                return _dataProxy.FetchDataSetGeneric(UserID.Chunk, "FetchOPProjectNumber", "dbo.sp_Hist_Get_Project_TopN", string.Format("@OPID:{0}`@versionFrom:{1}`@versionTo:{2}", OPID, versionFrom.ToString(), versionTo.ToString()));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static System.Data.DataSet FetchOPProjectList(string OPID, string strType, int versionFrom, int versionTo)
        {
            try
            {
                // Mixes '@'-prefixed keys with a bare FLG key that carries strType.
                return _dataProxy.FetchDataSetGeneric(UserID.Chunk, "FetchOPProjectList", "dbo.sp_Hist_Get_Project_TopN_Lst", string.Format("@OPID:{0}`FLG:{1}`@versionFrom:{2}`@versionTo:{3}", OPID, strType, versionFrom.ToString(), versionTo.ToString()));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static System.Data.DataSet FetchRiskEvolutionTargetInfo(string targetType, string targetId)
        {
            try
            {
                // The procedure name is fixed here, but targetType still goes into the request
                // name and into the TargetType pair.
                return _dataProxy.FetchDataSetGeneric(UserID.Chunk, "FetchRiskEvolutionTargetInfo_" + targetType, "dbo.sp_Hist_GetRiskEvolutionTargetInfo", string.Format("TargetType:{0}`TargetId:{1}", targetType, targetId));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Project History
        public static System.Data.DataSet FetchProjectList(string OPID)
        {
            try
            {
                // The project-history fetchers share the OPID, ProjectID, ContractID and
                // ProjectDate keys and add them as their level narrows.
                return _dataProxy.FetchDataSetGeneric(UserID.Chunk, "FetchProjectList", "dbo.sp_Hist_Get_ProjectNameLst", string.Format("OPID:{0}", OPID));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static System.Data.DataSet FetchContractList(string OPID, string projectID)
        {
            try
            {
                return _dataProxy.FetchDataSetGeneric(UserID.Chunk, "FetchContractList", "dbo.sp_Hist_Get_ContractNameLst", string.Format("OPID:{0}`ProjectID:{1}", OPID, projectID));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static System.Data.DataSet FetchProjectHistory(string OPID, string projectID, string projectDate)
        {
            try
            {
                return _dataProxy.FetchDataSetGeneric(UserID.Chunk, "FetchProjectHistory", "dbo.sp_Hist_Get_ProjectHistory", string.Format("OPID:{0}`ProjectID:{1}`ProjectDate:{2}", OPID, projectID, projectDate));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static System.Data.DataSet FetchContractHistory(string OPID, string projectID, string contractID, string projectDate)
        {
            try
            {
                return _dataProxy.FetchDataSetGeneric(UserID.Chunk, "FetchContractHistory", "dbo.sp_Hist_Get_ContractHistory", string.Format("OPID:{0}`ProjectID:{1}`ContractID:{2}`ProjectDate:{3}", OPID, projectID, contractID, projectDate));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static System.Data.DataSet FetchProjectDateList(string OPID, string projectID, string contractID, string projectDate)
        {
            try
            {
                // Sends the same four pairs as FetchContractHistory, and only the procedure
                // differs.
                return _dataProxy.FetchDataSetGeneric(UserID.Chunk, "FetchProjectDateList", "dbo.sp_Hist_Get_ProjectDateLst", string.Format("OPID:{0}`ProjectID:{1}`ContractID:{2}`ProjectDate:{3}", OPID, projectID, contractID, projectDate));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static System.Data.DataSet FetchContractDateList(string OPID, string projectID, string contractID, string projectDate)
        {
            try
            {
                // Again sends the same four pairs, this time to the contract date-list procedure.
                return _dataProxy.FetchDataSetGeneric(UserID.Chunk, "FetchContractDateList", "dbo.sp_Hist_Get_ContractDateLst", string.Format("OPID:{0}`ProjectID:{1}`ContractID:{2}`ProjectDate:{3}", OPID, projectID, contractID, projectDate));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        

        #endregion

        /// <summary>
        /// Goes through _authProxy rather than _dataProxy. The msCollection values are comma-joined
        /// inside brackets, so {"ES","PT"} gives "msList:[ES,PT]". Any exception, including a null
        /// msCollection or a DataSet with no tables, returns null with ComunnicationError.
        /// </summary>
        public static IList<NewsBroadcast> FetchNewsBroadcast(string[] msCollection, out MessagingError err)
        {
            try
            {
                DataSet ds = _authProxy.FetchDataSetGeneric(UserID.Chunk, "FetchProjectDataList", "dbo.sp_GetNewsBroadcastByMS", string.Format("msList:[{0}]", string.Join(",", msCollection)));
                // The success error uses the default isolation status, a null exception and
                // message, and 0 as its extra value.
                err = new MessagingError(ResponseStatus.Success, default(ResponseIsolationStatus), null, null, 0);
                // Only the first table is mapped into NewsBroadcast objects, and any further
                // tables are ignored.
                return DataTableMapper.ToList<NewsBroadcast>( ds.Tables[0]);
            }
            catch (Exception ex)
            {
                err = new MessagingError(ResponseStatus.ComunnicationError, ex, ex.Message);
                return null;
            }
        }
    }
}
