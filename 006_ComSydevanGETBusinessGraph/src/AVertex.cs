/*
 * Extends LVertex with an ordered list of child vertices. Children are added through addChild and
 * read back through children or countChildren, and addChild does not check for duplicates.
 */
using NGenerics.DataStructures.General;
using System.Collections.Generic;
using Com.Sydevan.GET.Business.Graph.GraphInterface;

namespace Com.Sydevan.GET.Business.Graph {
    public class AVertex : LVertex {
        private List<AVertex> Children;

        public AVertex(VEntity e): base(e) {
            Children = new List<AVertex>();
        }

        public AVertex(IEntity e): base(e) {
            Children = new List<AVertex>();
        }

        /// <summary>
        /// Copies only the entity and the frozen flag from v. The status, the aggregator and the
        /// edges of v are not carried over.
        /// </summary>
        public AVertex(LVertex v): base(v.Data) {
            Children = new List<AVertex>();
            Frozen = v.frozen;
        }

        public IList<AVertex> children { 
            get { return Children; } 
        }

        public int countChildren() {
            return Children.Count;
        }

        public void addChild(AVertex v) {
            Children.Add(v);
        }

    }
}
