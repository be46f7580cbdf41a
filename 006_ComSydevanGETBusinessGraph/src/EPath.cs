/*
 * A list of edges that forms a path. Its helpers pick one edge from it: the first stored edge, or
 * the least-weighted edge by Weight or by LEdge data weight.
 */
using NGenerics.DataStructures.General;
using System.Collections.Generic;

namespace Com.Sydevan.GET.Business.Graph {
    public class EPath : List<Edge<VEntity>>{
        public EPath() {
        }

        public EPath(IList<Edge<VEntity>> es) {
            AddRange(es);
        }

        public Edge<VEntity> lastEdge {
            get { return this[0]; }//should be this.Count-1, but the order in the generated list is reverse
        }

        public Edge<VEntity> lastLeastWeightedEdge {
            get {
                // Starts from the final element, then scans every edge with <=. Among equal
                // minimum weights, the one latest in list order wins. An empty path throws
                // ArgumentOutOfRangeException.
                Edge<VEntity> rslt = this[this.Count - 1];
                foreach (Edge<VEntity> e in this) {
                    if (e.Weight <= rslt.Weight)
                        rslt = e;
                }
                return rslt;
            }
        }

        public Edge<VEntity> lastLeastDataWeightedEdge {
            get {
                // The seed and the loop both cast to LEdge, so every element must be an LEdge.
                LEdge rslt = (LEdge)this[this.Count - 1];
                foreach (LEdge e in this) {
                    if (e.dataLinkWeight <= rslt.dataLinkWeight)
                        rslt = e;
                }
                return rslt;
            }
        }

        public IList<Edge<VEntity>> path {
            get { return this; }
            // The setter appends rather than replaces, so assigning to a non-empty path keeps its
            // old edges.
            set { AddRange(value); }
        }

    }
}
