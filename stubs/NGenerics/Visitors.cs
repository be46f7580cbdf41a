// Stands in for NGenerics (MS-PL graph and collection library, not served by any registry):
// the visitors the graph traversals call, written from the GET client's calls.
using System.Collections.Generic;

namespace NGenerics.Visitors
{
    public interface IVisitor<T>
    {
        void Visit(T obj);
    }

    public class CountingVisitor<T> : IVisitor<T>
    {
        public int Count { get; private set; }

        public void ResetCount()
        {
            Count = 0;
        }

        public void Visit(T obj)
        {
            Count++;
        }
    }

    /// <summary>
    /// Records the visited items in visiting order.
    /// </summary>
    public class TrackingVisitor<T> : IVisitor<T>
    {
        private readonly List<T> trackingList = new List<T>();

        public IList<T> TrackingList
        {
            get { return trackingList; }
        }

        public void Visit(T obj)
        {
            trackingList.Add(obj);
        }
    }

    /// <summary>
    /// Hands each item to the wrapped visitor when a depth-first traversal first reaches it,
    /// before the items below it.
    /// </summary>
    public class PreOrderVisitor<T> : IVisitor<T>
    {
        private readonly IVisitor<T> visitor;

        public PreOrderVisitor(IVisitor<T> visitor)
        {
            this.visitor = visitor;
        }

        public void Visit(T obj)
        {
            visitor.Visit(obj);
        }
    }
}
