using System;

namespace Com.Sydevan.GET.BusinessLayer.GraphStructure
{
    /// <summary>
    /// Stores information about a node that has changed state
    /// </summary>
    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(INetNode node)
        {
            this.node = node;
        }

        /// <summary>
        /// Gets the node whose state changed
        /// </summary>
        public INetNode Node { get { return this.node; } }

        public override string ToString()
        {
            if (node == null) return "No node";
            return String.Format("Node ID {0}", node.ID);
        }

        protected INetNode node;
    }
}
