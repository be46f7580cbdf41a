using System;

namespace Com.Sydevan.GET.BusinessLayer.GraphStructure
{
    /// <summary>
    /// Stores the network a query has returned
    /// </summary>
    public class NetworkEventArgs : EventArgs
    {
        public NetworkEventArgs(INetwork network)
        {
            this.network = network;
        }

        /// <summary>
        /// Gets the network the query returned
        /// </summary>
        public INetwork Network { get { return this.network; } }

        protected INetwork network;
    }
}
