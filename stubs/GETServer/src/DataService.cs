// Stand-in for the GET server: the data service (DataService.asmx), with the web methods the client's
// DataServiceProxy calls: entities and relations of the data file by id, by filter and by neighbourhood, distinct
// values, aggregates, the affinity, group and local graphs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Other;
using Model.Enumerations;

namespace GETServer
{
    [WebService(Namespace = Store.Ns), WebServiceBinding(Name = "DataServiceSoap", ConformsTo = WsiProfiles.None)]
    public partial class DataService : Service
    {
        [WebMethod] public string GetVersion() { return Store.Version; }

        /// <summary>Whether the history procedures have data of that kind to serve: risk scores (AR_...) of projects and
        /// contracts, delivered per operating programme (OPID) for the delivery kinds; the stand-in keeps no XML sources.</summary>
        [WebMethod]
        public DataResponse<BooleanContent> DataContainsInformation(string cidstr, DataInformationType type)
        {
            bool delivery = type == DataInformationType.DataDelivery || type == DataInformationType.DataDeliveryStatistics;
            return Run(cidstr, u => Bool(type != DataInformationType.VerticalizedXml && Graph.OfType("Project").Concat(Graph.OfType("Contract"))
                .Any(b => b.Properties.Any(p => p.Key.StartsWith("AR_") && p.Value != null) && (!delivery || b.HasPropertyValue("OPID") && b["OPID"] != null))));
        }

        static DataResponse<ArrayContainer<BO>> Bos(IEnumerable<BO> bos, string[] properties)
        {
            return Ok(new ArrayContainer<BO>(Graph.Project(bos, properties)));
        }

        /// <summary>A search's matches: none answers no content, which Messaging reads as an empty list (it reads past the
        /// Content of an empty list).</summary>
        static DataResponse<ArrayContainer<BO>> Found(IEnumerable<BO> bos, string[] properties)
        {
            return bos.Any() ? Bos(bos, properties) : Ok<ArrayContainer<BO>>(null);
        }

        static DataResponse<ArrayContainer<BORelation>> Rels(IEnumerable<BORelation> rels, string[] properties)
        {
            return Ok(new ArrayContainer<BORelation>(Graph.Project(rels, properties).Cast<BORelation>().ToArray()));
        }

        [WebMethod]
        public DataResponse<ArrayContainer<BO>> GetBOs(string cidstring, string typeName, int[] ids, string[] properties, bool noLimit)
        {
            return Run(cidstring, u => Bos(Graph.OfType(typeName).Where(b => ids != null && ids.Contains(b.ID)), properties));
        }

        [WebMethod]
        public DataResponse<ArrayContainer<BORelation>> GetRelations(string cidstring, string relationType, int[] entityIDs, BORole role, string[] properties, bool noLimit)
        {
            return Run(cidstring, u => Rels(Graph.Around(relationType, entityIDs, role), properties));
        }

        /// <summary>The relations around the entities whose other end the filter selects.</summary>
        [WebMethod]
        public DataResponse<ArrayContainer<BORelation>> GetFilteredNeighbors(string cidstring, string relationType, int[] entityIDs, BORole role, string[] properties, BOFilter filter)
        {
            return Run(cidstring, u => Rels(Graph.Around(relationType, entityIDs, role).Where(r =>
            {
                BOEntity other = entityIDs.Contains(r.SourceID) ? r.DestEntity : r.SourceEntity;
                return filter == null || other.Type != filter.BOType || Graph.Selects(filter, other);
            }), properties));
        }

        /// <summary>The relations from the first ids to the second; with sourceAsDest the first ids are the destinations too
        /// (the relations among those entities); a side without ids is not restricted.</summary>
        [WebMethod]
        public DataResponse<ArrayContainer<BORelation>> GetRelationsEx(string cidstring, string relationType, int[] srcEntityIds, int[] destEntityIDs, bool sourceAsDest, string[] properties, bool noLimit)
        {
            int[] dest = sourceAsDest ? srcEntityIds : destEntityIDs;
            return Run(cidstring, u => Rels(Graph.OfType(relationType).Cast<BORelation>()
                .Where(r => (srcEntityIds == null || srcEntityIds.Contains(r.SourceID)) && (dest == null || dest.Contains(r.DestID))), properties));
        }

        [WebMethod]
        public DataResponse<ArrayContainer<BO>> GetBOsMatchingEx(string cidstring, string[] properties, BOFilter f, bool noLimit)
        {
            return Run(cidstring, u => Found(Graph.Match(f), properties));
        }

        /// <summary>The matches from the page offset on (pages of the filter's top count, or 50).</summary>
        [WebMethod]
        public DataResponse<ArrayContainer<BO>> GetBOsMatchingExWithPaging(string cidstring, string[] properties, int pageOfs, BOFilter f)
        {
            return Run(cidstring, u =>
            {
                int size = f.TopRecords > 0 ? f.TopRecords : 50;
                f.TopRecords = -1;
                return Found(Graph.Match(f).Skip(pageOfs * size).Take(size), properties);
            });
        }

        [WebMethod]
        public DataResponse<ArrayContainer<BO>> GetMatchingExWithFilteredPaging(RelationsRoleId beneficiaryRoleId, string cidstring, int pagenumber, int rowsperpage, string[] properties, BOFilter filter, out int totalRows, out int totalPages)
        {
            int rows = 0, pages = 0;
            DataResponse<ArrayContainer<BO>> r = Run(cidstring, u =>
            {
                List<BO> all = Graph.Match(filter);
                int size = rowsperpage > 0 ? rowsperpage : Math.Max(all.Count, 1);
                rows = all.Count;
                pages = (rows + size - 1) / size;
                return Found(all.Skip((Math.Max(pagenumber, 1) - 1) * size).Take(size), properties);
            });
            totalRows = rows;
            totalPages = pages;
            return r;
        }

        [WebMethod]
        public DataResponse<ArrayContainer<BORelation>> GetRelationsMatchingEx(string cidstring, string[] properties, BORelationFilter f, bool noLimit)
        {
            return Run(cidstring, u => Rels(Graph.Match(f).Cast<BORelation>(), properties));
        }

        /// <summary>From a person: each affinity jump goes from the people reached to their companies and on to those
        /// companies' people, over the management links (AFFINITY, person to company), at most maxPeople people and
        /// maxComp companies; then the legal jumps (Legal Link) from those companies. The answer holds the number of
        /// affinity jumps made (fewer when nothing new is reached); out, the legal and the management links walked.</summary>
        [WebMethod]
        public DataResponse<Int32ArrayContainer> GetAffinityGraph(string cidstring, int pID, int nAffinityJumps, int nLegalJumps, int maxPeople, int maxComp, out int[] LLIds, out int[] mgIds)
        {
            int[] ll = new int[0], mg = new int[0];
            DataResponse<Int32ArrayContainer> r = Run(cidstring, u =>
            {
                HashSet<int> people = new HashSet<int> { pID }, companies = new HashSet<int>();
                List<BORelation> management = new List<BORelation>();
                int jumps = 0;
                while (jumps < nAffinityJumps)
                {
                    int before = people.Count + companies.Count;
                    foreach (BORelation m in Store.Relations.Where(x => x.TypeName == "AFFINITY" && people.Contains(x.SourceID)).ToList())
                        if (companies.Contains(m.DestID) || companies.Count < maxComp && companies.Add(m.DestID))
                            management.Add(m);
                    foreach (BORelation m in Store.Relations.Where(x => x.TypeName == "AFFINITY" && companies.Contains(x.DestID)).ToList())
                        if (people.Contains(m.SourceID) || people.Count < maxPeople && people.Add(m.SourceID))
                            management.Add(m);
                    if (people.Count + companies.Count == before)
                        break;
                    jumps++;
                }
                List<BORelation> legal = new List<BORelation>();
                Graph.Walk(companies, new[] { "Legal Link" }, nLegalJumps, companies.Count + maxComp, legal);
                ll = legal.Select(x => x.ID).ToArray();
                mg = management.Distinct().Select(x => x.ID).ToArray();
                return Ok(new Int32ArrayContainer(new[] { jumps }));
            });
            LLIds = ll;
            mgIds = mg;
            return r;
        }

        /// <summary>From the group over Group-to-group links of at least the weight, intNbJumpMax jumps and intMaxGraphSize
        /// groups at most: the answer holds the number of jumps made; out, the links walked.</summary>
        [WebMethod]
        public DataResponse<Int32ArrayContainer> GetGroupGroupGraph(string cidstring, int intGroupID, int intNbJumpMax, double dblMinWeight, int intMaxGraphSize, out int[] arGroupLegalLinkId)
        {
            int[] links = new int[0];
            DataResponse<Int32ArrayContainer> r = Run(cidstring, u =>
            {
                HashSet<int> groups = new HashSet<int> { intGroupID };
                List<BORelation> walked = new List<BORelation>();
                int jumps = 0;
                for (; jumps < intNbJumpMax; jumps++)
                {
                    int before = walked.Count;
                    foreach (BORelation x in Store.Relations.Where(x => x.TypeName == "Group-to-group" && x.Weight >= dblMinWeight && !walked.Contains(x)
                        && (groups.Contains(x.SourceID) || groups.Contains(x.DestID))).ToList())
                        if (groups.Contains(x.SourceID) && groups.Contains(x.DestID) || groups.Count < intMaxGraphSize && groups.Add(groups.Contains(x.SourceID) ? x.DestID : x.SourceID))
                            walked.Add(x);
                    if (walked.Count == before)
                        break;
                }
                links = walked.Select(x => x.ID).ToArray();
                return Ok(new Int32ArrayContainer(new[] { jumps }));
            });
            arGroupLegalLinkId = links;
            return r;
        }

        [WebMethod]
        public DataResponse<Int32ArrayContainer> GetDistinctEnumPropertyValues(string cidstring, string boName, string propName)
        {
            return Run(cidstring, u => Ok(new Int32ArrayContainer(Values(Graph.OfType(boName), propName).Select(Convert.ToInt32).Distinct().OrderBy(i => i).ToArray())));
        }

        [WebMethod]
        public DataResponse<StringArrayContainer> GetDistinctPropertyValues(string cidstring, string boName, string propName)
        {
            return Run(cidstring, u => Ok(Distinct(Graph.OfType(boName), propName)));
        }

        [WebMethod]
        public DataResponse<StringArrayContainer> GetDistinctPropertyValuesFiltered(string cidstring, string boName, string propName, BOFilter filter)
        {
            return Run(cidstring, u => Ok(Distinct(filter == null ? Graph.OfType(boName) : Graph.Match(filter), propName)));
        }

        /// <summary>The distinct (member state, managing authority, operating programme) of the entities of those types, read
        /// from the three properties named.</summary>
        [WebMethod]
        public DataResponse<EcSelector> GetDistinctEcSelectorPropertiesValues(string cidstring, List<string> boNameList, List<string> propNames)
        {
            return Run(cidstring, u =>
            {
                EcSelector sel = new EcSelector();
                Func<BO, int, object> at = (b, i) => propNames.Count > i && b.HasPropertyValue(propNames[i]) ? b[propNames[i]] : null;
                foreach (var g in boNameList.SelectMany(Graph.OfType).Select(b => new { ms = at(b, 0), ma = at(b, 1), op = at(b, 2) })
                    .Where(x => x.ms != null || x.ma != null || x.op != null).Distinct())
                    sel.EcSelectorList.Add(new EcSelectorItem(g.ms == null ? (int?)null : Convert.ToInt32(g.ms), g.ma == null ? (int?)null : Convert.ToInt32(g.ma), g.op == null ? null : g.op.ToString()));
                return Ok(sel);
            });
        }

        static IEnumerable<object> Values(IEnumerable<BO> bos, string prop)
        {
            return bos.Where(b => b.HasPropertyValue(prop) && b[prop] != null).Select(b => b[prop]);
        }

        static StringArrayContainer Distinct(IEnumerable<BO> bos, string prop)
        {
            return new StringArrayContainer(Values(bos, prop).Select(v => v.ToString()).Distinct().OrderBy(s => s).ToArray());
        }

        /// <summary>The operation (Average, Sum, Minimum, Maximum, Count) over the property of the selection, per value of the
        /// group-by property (one group keyed DBNull without it).</summary>
        [WebMethod]
        public DataResponse<AggregatedValues> GetAggregatedValue(string cidstring, string botype, string operation, string propName, string gbPropName, BOFilter selection)
        {
            return Run(cidstring, u =>
            {
                BODef def = BODictionary.GetBODef(botype);
                AggregateOperationCode op = (AggregateOperationCode)Enum.Parse(typeof(AggregateOperationCode), operation, true);
                bool grouped = !string.IsNullOrEmpty(gbPropName);
                AggregatedValues result = new AggregatedValues(def, grouped ? def.Properties[gbPropName] : null, op);
                IEnumerable<BO> bos = selection != null ? Graph.Match(selection) : Graph.OfType(botype);
                foreach (var g in bos.GroupBy(b => grouped && b.HasPropertyValue(gbPropName) ? b[gbPropName] ?? DBNull.Value : DBNull.Value))
                {
                    double[] v = Values(g, propName).Select(Convert.ToDouble).ToArray();
                    result.Set(g.Key, op == AggregateOperationCode.Count ? g.Count() : v.Length == 0 ? 0 : op == AggregateOperationCode.Sum ? v.Sum()
                        : op == AggregateOperationCode.Minimum ? v.Min() : op == AggregateOperationCode.Maximum ? v.Max() : v.Average());
                }
                return Ok(result);
            });
        }

        /// <summary>The legal links (Legal Link relations) walked from the centre, depth steps at most and reaching at most
        /// maxNodes entities, whose ends the filter (if any) selects, sorted by that property of their ends when one is given:
        /// the client loads them as legal links.</summary>
        [WebMethod]
        public DataResponse<Int32ArrayContainer> GetLocalView(string cidstring, int centerID, int depth, int maxNodes, BOFilter filter, string pdefSort)
        {
            return Run(cidstring, u =>
            {
                List<BORelation> links = new List<BORelation>();
                Graph.Walk(new[] { centerID }, new[] { "Legal Link" }, depth, maxNodes > 0 ? maxNodes : int.MaxValue, links);
                Func<BOEntity, bool> keep = e => e.ID == centerID || filter == null || e.Type != filter.BOType || Graph.Selects(filter, e);
                IEnumerable<BORelation> near = links.Where(r => keep(r.SourceEntity) && keep(r.DestEntity));
                if (!string.IsNullOrEmpty(pdefSort))
                    near = near.OrderBy(r => r.DestEntity.HasPropertyValue(pdefSort) ? r.DestEntity[pdefSort] : null);
                return Ok(new Int32ArrayContainer(near.Select(r => r.ID).ToArray()));
            });
        }

        [WebMethod] public System.Data.DataSet FetchDataSetGeneric(string cidstr, string opDesc, string spName, string spParams) { return Do(cidstr, u => Procedures.Run(spName, spParams)); }
    }
}
