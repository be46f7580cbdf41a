/*
 * A Vertex<VEntity> extended with a status number, a frozen flag and an optional aggregator
 * vertex. aggregatedChildren follows emanating edges to collect the targets that name this vertex
 * as their aggregator. The class also exposes Data as IEntity and implements IVertex by forwarding
 * to the base vertex.
 */
using NGenerics.DataStructures.General;
using System;
using System.Collections.Generic;
using Com.Sydevan.GET.Business.Graph.GraphInterface;

namespace Com.Sydevan.GET.Business.Graph {
    public class LVertex: Vertex<VEntity>, IComparable<LVertex>, IVertex {
        private int Status;
        protected bool Frozen;
        protected Vertex<VEntity> Aggregator;

        public LVertex(VEntity e): base(e){
        }

        public LVertex(IEntity e)
            : base((VEntity)e) {
        } 

        public bool frozen {
            get { return Frozen; }
            set { Frozen = value; }
        }

        public Vertex<VEntity> aggregator {
            get { return Aggregator; }
            set { Aggregator = value; }
        }

        public bool aggregated {
            get { return ! (Aggregator == null); }
        }

        public int status {
            get { return Status; }
            set { Status = value; }
        }

        /// <summary>
        /// Hides the base Data with an IEntity-typed property. Setting a value that is not a
        /// VEntity throws InvalidCastException.
        /// </summary>
        public new IEntity Data {
            get { return base.Data; }
            set { base.Data = (VEntity)value; }
        }

        public bool directedTo(Vertex<VEntity> to) {
            return (GetEmanatingEdgeTo(to) != null);
        }

        public bool linkedWith(Vertex<VEntity> to) {
            return (GetIncidentEdgeWith(to) != null);
        }

        public List<LVertex> aggregatedChildren() { 
            List<LVertex> ret = new List<LVertex>();
            // Both each emanating edge and its target are cast, so they must be an LEdge and an
            // LVertex.
            foreach (LEdge e in EmanatingEdges) {
                if ( ((LVertex) e.ToVertex).aggregator == this) {
                    ret.Add((LVertex)e.ToVertex);
                }
            }
            return ret; 
        }

        public override bool Equals(object o) {
            // Two vertices are equal only when the base comparison holds and their statuses match.
            // GetHashCode ignores Status, so equal vertices still hash alike.
            if (base.Equals(o)) {
                LVertex lv= (LVertex)o;
                return (this.Status == lv.Status);
            } else
                return false;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        #region IComparable<LVertex> Members

        public int CompareTo(LVertex other) {
            // Orders by hash code, so distinct vertices compare as 0 when their hash codes happen
            // to coincide.
            return this.GetHashCode().CompareTo(other.GetHashCode());
        }

        #endregion

        int IVertex.Degree {
            get { return base.Degree; }
        }

        int IVertex.IncomingEdgeCount {
            get { return base.IncomingEdgeCount; }
        }
    }
}
