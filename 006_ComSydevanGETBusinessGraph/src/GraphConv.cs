/*
 * Converts business-layer graphs into NGenerics graphs whose vertex data wraps the source
 * entities, and converts an MEntity graph into a NodeDir graph. Each method first creates one
 * vertex per entity and records it in a dictionary keyed by entity or id. It then walks the
 * relations and looks up both endpoints in that dictionary to add edges. A relation whose endpoint
 * was never added throws KeyNotFoundException.
 */
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.MessagingLayer.NonGeneric;
using NGenerics.DataStructures.General;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using System.Collections.Generic;

namespace Com.Sydevan.GET.Business.Graph {
    public class GraphConv {
        /// <summary>
        /// Always builds an undirected graph, and each BOEntity becomes a one-entity MEntity. An
        /// entity seen twice makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public static Graph<MEntity> CpBoEntity2MEntity(Graph<BOEntity> g) {

            Graph<MEntity> rslt = new Graph<MEntity>(false);

            Dictionary<BOEntity, Vertex<MEntity>> index =
                new Dictionary<BOEntity, Vertex<MEntity>>();

            foreach (BOEntity e in g) {
                MEntity mv = new MEntity();
                mv.AddEntity(e);
                index.Add(e, rslt.AddVertex(mv));
            }

            foreach (Edge<BOEntity> e in g.Edges) {
                rslt.AddEdge(index[e.FromVertex.Data], index[e.ToVertex.Data]);
            }

            return rslt;
        }

        public static Graph<MEntity> CpAffinity2MEntity(AffinityGraph g) {

            Graph<MEntity> rslt = new Graph<MEntity>(false);

            Dictionary<BOEntity, Vertex<MEntity>> index =
                new Dictionary<BOEntity, Vertex<MEntity>>();

            // Companies and people share one index, so an entity that appears in both lists throws
            // ArgumentException.
            foreach (BOEntity e in g.Companies) {
                MEntity mv = new MEntity();
                mv.AddEntity(e);
                index.Add(e, rslt.AddVertex(mv));
            }

            foreach (BOEntity e in g.People) {
                MEntity mv = new MEntity();
                mv.AddEntity(e);
                index.Add(e, rslt.AddVertex(mv));
            }

            // The ContainsEdge check stops a second legal link, or a management link, between
            // vertices that are already linked from adding a parallel edge.
            foreach (BORelation r in g.LegalLinks) {
                if (!rslt.ContainsEdge(index[r.SourceEntity], index[r.DestEntity]))
                    rslt.AddEdge(index[r.SourceEntity], index[r.DestEntity]);
            }

            foreach (BORelation r in g.ManagementLinks) {
                if (!rslt.ContainsEdge(index[r.SourceEntity], index[r.DestEntity]))
                    rslt.AddEdge(index[r.SourceEntity], index[r.DestEntity]);
            }

            return rslt;
        }

        public static Graph<MEntity> CpGroupGroup2MEntity(GroupGroupGraph g, bool directed) {
            
            Graph<MEntity> rslt = new Graph<MEntity>(directed);

            Dictionary<BOEntity, Vertex<MEntity>> index =
                new Dictionary<BOEntity, Vertex<MEntity>>();

            foreach (BOEntity e in g.Groups) {
                MEntity mv = new MEntity();
                mv.AddEntity(e);
                index.Add(e, rslt.AddVertex(mv));
            }

            foreach (BORelation r in g.GroupLegalLinks) {
                // Duplicate relations are not filtered here. Each edge keeps its BORelation in
                // Tag.
                Edge<MEntity> e = rslt.AddEdge(index[r.SourceEntity], index[r.DestEntity]);
                e.Tag = r;
            }

            return rslt;
        }

        public static Graph<VEntity> CpTwoGroup2VEntity(TwoGroupGraph gIn) {
            Graph<VEntity> rslt = new Graph<VEntity>(true);
            Dictionary<int, Vertex<VEntity>> index =
                new Dictionary<int, Vertex<VEntity>>();

            foreach (BOEntity n in gIn.LeftCompanies) {
                VEntity v = new VEntity(n);
                v.level = 1;
                // Keyed by BO.ID, so a company listed on both sides keeps the first vertex added,
                // which has level 1.
                if (!index.ContainsKey(((BO)n).ID))
                    index.Add(((BO)n).ID, rslt.AddVertex(v));
            }

            foreach (BOEntity n in gIn.RightCompanies) {
                VEntity v = new VEntity(n);
                v.level = 2;
                if (!index.ContainsKey(((BO)n).ID))
                    index.Add(((BO)n).ID, rslt.AddVertex(v));
            }

            foreach (BORelation r in gIn.LegalLinks) {
                // Keeps at most one edge per source-destination pair, tagged with the first
                // matching relation.
                if (!rslt.ContainsEdge(index[r.SourceID], index[r.DestID])) {
                    Edge<VEntity> e = rslt.AddEdge(index[r.SourceID], index[r.DestID]);
                    e.Tag = r;
                }
            }

            return rslt;
        }

        public static Graph<NodeDir> CpMEntity2NodeDir(Graph<MEntity> g) {

            Graph<NodeDir> rslt = new Graph<NodeDir>(g.IsDirected);

            Dictionary<MEntity, Vertex<NodeDir>> index =
                new Dictionary<MEntity, Vertex<NodeDir>>();

            foreach (MEntity v in g) {
                NodeDir nv = new NodeDir();
                nv.data = v;
                // Keeps only the X and Y of the position and sets Z to 0. A frozen entity starts
                // out as already placed.
                nv.Orig = new Vector3D(v.Orig.X, v.Orig.Y, 0);
                nv.placed = v.Frozen;
                index.Add(v, rslt.AddVertex(nv));
            }

            foreach (Edge<MEntity> e in g.Edges) {
                MEntity f = e.FromVertex.Data;
                MEntity t = e.ToVertex.Data;
                // Edges are created with the source graph's directedness and keep the original
                // Tag.
                Edge<NodeDir> ne = new Edge<NodeDir>(index[f], index[t], g.IsDirected);
                ne.Tag = e.Tag;
                rslt.AddEdge(ne);
            }

            return rslt;
        }

    }
}
