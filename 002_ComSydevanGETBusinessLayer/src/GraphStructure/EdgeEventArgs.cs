using System;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;

namespace Com.Sydevan.GET.BusinessLayer.GraphStructure
{
    /// <summary>
    /// Stores information about an edge that has changed state
    /// </summary>
    public class EdgeEventArgs :EventArgs
    {
        public EdgeEventArgs(INetEdge edge)
        {
            this.edge = edge;
        }

        /// <summary>
        /// Gets the edge whose state changed
        /// </summary>
        public INetEdge Edge { get { return this.edge; } }

        public override string ToString()
        {
            // The edge may be null, so ToString must tolerate it.
            if (edge == null) return "No edge";
            return String.Format("Edge ID {0}", edge.ID);
        }

        protected INetEdge edge;
    }
}
