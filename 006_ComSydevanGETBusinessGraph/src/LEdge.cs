/*
 * An edge between VEntity vertices that stores a data weight alongside the path weight Weight =
 * -ln(data weight). The constructor and the dataLinkWeight setter keep the two in step. As a
 * result, the path with the lowest summed Weight is the one with the highest product of data
 * weights. It also carries a processed flag and a Tag that holds the relation object.
 */
using System;
using NGenerics.DataStructures.General;
using Com.Sydevan.GET.Business.Graph.GraphInterface;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.Business.Graph {
    public class LEdge : Edge<VEntity>, IEdge {
        private bool Reversed;
        private bool Processed;
        private double DataLinkWeight;

        public LEdge(Vertex<VEntity> a, Vertex<VEntity> b, double w, bool d, object o) :
            base(a, b, d) {
            DataLinkWeight = w;
            // For w = 0.5, Weight is about 0.693; w = 1 gives 0, and w = 0 gives positive
            // infinity.
            Weight = Math.Log(w) * -1;
            Tag = o;
        }

        public LEdge(IVertex a, IVertex b, double w, bool d, object o)
            : this((Vertex<VEntity>)a, (Vertex<VEntity>)b, w, d, o) {
        } 

        /// <summary>
        /// LVertex is both a Vertex and an IVertex; this form settles which of the two above applies.
        /// </summary>
        public LEdge(LVertex a, LVertex b, double w, bool d, object o)
            : this((Vertex<VEntity>)a, (Vertex<VEntity>)b, w, d, o) {
        }

        /// <summary>
        /// because Path uses weight to rank 
        /// </summary>
        public double dataLinkWeight {
            get { return DataLinkWeight; }
            set {
                DataLinkWeight = value;
                Weight = Math.Log(value) * -1;
            }
        }

        public bool processed {
            get { return Processed; }
            set { Processed = value; }
        }

        public void reversed() {
            Reversed = false;
        }

        public int id {
            // Tag must hold a BORelation; anything else throws InvalidCastException.
            get { return ((BO)(BORelation)Tag).ID; }
        }
    }
}
