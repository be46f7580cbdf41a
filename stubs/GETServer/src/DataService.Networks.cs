// Stand-in for the GET server: the graph web methods of the data service (DataService.asmx) that answer a network
// of entities (nodes) and relations (edges): surroundings, paths and a group's graph, walked over the data file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;

namespace GETServer
{
    public partial class DataService
    {
        /// <summary>The network of the entities reached and the relations walked between them.</summary>
        static BONetwork<BOEntity> Network(IEnumerable<int> reached, IEnumerable<BORelation> walked)
        {
            Dictionary<int, BONode<BOEntity>> nodes = reached.Select(Store.Entity).Where(e => e != null).ToDictionary(e => e.ID, e => new BONode<BOEntity>(e.ID, e));
            List<BOEdge<BORelation>> edges = walked.Where(r => nodes.ContainsKey(r.SourceID) && nodes.ContainsKey(r.DestID))
                .Select(r => new BOEdge<BORelation>(r.ID, r, nodes[r.SourceID], nodes[r.DestID], true, (float)r.Weight)).ToList();
            return new BONetwork<BOEntity>(0, null, 0, nodes.Values.Cast<INetNode>(), edges.Cast<INetEdge>());
        }

        /// <summary>From the entities, along the relationships named ("A+B"; all when none), "depth" steps (1 by default).</summary>
        [WebMethod]
        public DataResponse<BONetwork<BOEntity>> GetSurroundings(string cidstring, string bodef, int[] ids, string relationships, string parms)
        {
            return Run(cidstring, u =>
            {
                List<BORelation> walked = new List<BORelation>();
                HashSet<int> reached = Graph.Walk(ids, Graph.Names(relationships), Graph.Parm(parms, "depth", 1), Graph.Parm(parms, "max", int.MaxValue), walked);
                return Ok(Network(reached, walked));
            });
        }

        [WebMethod]
        public DataResponse<BONetwork<BOEntity>> GetSurroundings_V2(string cidstring, string bodef, int[] ids, string relationships, string parms)
        {
            return GetSurroundings(cidstring, bodef, ids, relationships, parms);
        }

        /// <summary>From the entity, one step along each relation of the path in turn ("A>B>C"), over the relations the
        /// parameters allow ("rel=A+B"; all when none).</summary>
        [WebMethod]
        public DataResponse<BONetwork<BOEntity>> GetPathGraph(string cidstring, string bodef, int id, string pathExpr, string parmString)
        {
            return Run(cidstring, u =>
            {
                List<string> allowed = Graph.Names(parmString);
                List<BORelation> walked = new List<BORelation>();
                HashSet<int> reached = new HashSet<int> { id }, front = new HashSet<int> { id };
                foreach (string step in Graph.Names(pathExpr).Where(s => allowed.Count == 0 || allowed.Contains(s)))
                {
                    front = new HashSet<int>(Graph.Walk(front, new[] { step }, 1, int.MaxValue, walked).Except(front));
                    reached.UnionWith(front);
                }
                return Ok(Network(reached, walked));
            });
        }

        /// <summary>The group, its member companies and the legal links between them, at the depths the hierarchical layout lays
        /// them out by (0 on top, each link pointing down): the group 0, a member one more than the deepest member that owns
        /// it (1 when none does).</summary>
        [WebMethod]
        public DataResponse<BONetwork<BOEntity>> V2_GetGroupGraph(string cidstring, int groupId)
        {
            return Run(cidstring, u =>
            {
                List<BORelation> walked = Graph.Around("MEMBERSHIP", new[] { groupId }, BORole.Dest).ToList();
                HashSet<int> reached = new HashSet<int>(walked.Select(r => r.SourceID)) { groupId };
                List<BORelation> legal = Store.Relations.Where(r => r.TypeName == "Legal Link" && reached.Contains(r.SourceID) && reached.Contains(r.DestID)).ToList();
                walked.AddRange(legal);
                BONetwork<BOEntity> network = Network(reached, walked);
                Func<int, int, int> level = null;
                level = (id, depth) => depth > reached.Count ? depth : 1 + legal.Where(r => r.DestID == id).Select(r => level(r.SourceID, depth + 1)).DefaultIfEmpty(0).Max();
                foreach (BONode<BOEntity> n in network.InsideNodes.Cast<BONode<BOEntity>>())
                    n.Level = n.ID == groupId ? 0 : level(n.ID, 0);
                return Ok(network);
            });
        }
    }
}
