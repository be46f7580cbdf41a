/*
 * Copies a network's inside nodes, or any node sequence, into a new list and sorts it with the
 * given comparer; the network overload only forwards InsideNodes to the sequence overload.
 */
using System;
using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;

namespace Com.Sydevan.GET.BusinessLayer.GraphStructure.Mining
{
    public static class NetworkMinerHelper
    {
        public static IList<INetNode> ExtractSortedNodeList(INetwork network, IComparer<INetNode> comparer)
        {
            return ExtractSortedNodeList(network.InsideNodes, comparer);
        }

        public static IList<INetNode> ExtractSortedNodeList(IEnumerable<INetNode> nodes, IComparer<INetNode> comparer)
        {
            // Copying before sorting leaves the caller's sequence in its order, and each call
            // returns a new list that the caller owns.
            List<INetNode> allnodes = new List<INetNode>(nodes);
            allnodes.Sort(comparer);
            return allnodes;
        }
        public static IList<INetNode> ExtractNodesAtDistance(INetNode node, int distance)
        {
            return null;
        }
    }
}
