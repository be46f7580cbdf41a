using NGenerics.DataStructures.General;

namespace Com.Sydevan.GET.Business.Graph
{
    /// <summary>
    /// Layout particle for one graph node: the node's data, its position and what the spring
    /// layouts and their coarsening keep about it.
    /// </summary>
    public class NodeDir
    {
        public object data;
        public Vector3D Orig;
        public Vector3D velo;
        /// <summary>
        /// Set once the node has a position that later layout levels keep.
        /// </summary>
        public bool placed;
        /// <summary>
        /// A frozen node is not moved by the spring layouts.
        /// </summary>
        public bool Frozen;
        /// <summary>
        /// Weight of the node in the octree's repulsion; each node counts once.
        /// </summary>
        public double mass = 1;
        /// <summary>
        /// Raised by coarsening for every neighbour folded into this node.
        /// </summary>
        public int weigthCoarse;
    }
}
