// Stands in for NGenerics (MS-PL graph and collection library, not served by any registry):
// a priority queue, written from the GET client's calls.
using System.Collections.Generic;

namespace NGenerics.DataStructures.Queues
{
    public enum PriorityQueueType
    {
        /// <summary>The lowest priority comes out first.</summary>
        Minimum,
    }

    /// <summary>
    /// Items come out by priority; items of equal priority come out in the order they went in.
    /// </summary>
    public class PriorityQueue<T>
    {
        private readonly List<KeyValuePair<int, T>> items = new List<KeyValuePair<int, T>>();

        public PriorityQueue(PriorityQueueType queueType)
        {
        }

        public int Count
        {
            get { return items.Count; }
        }

        public void Add(T item, int priority)
        {
            int index = items.Count;
            while (index > 0 && items[index - 1].Key > priority)
                index--;
            items.Insert(index, new KeyValuePair<int, T>(priority, item));
        }

        public T Dequeue()
        {
            int priority;
            return Dequeue(out priority);
        }

        public T Dequeue(out int priority)
        {
            if (items.Count == 0)
                throw new System.InvalidOperationException("The queue is empty.");
            KeyValuePair<int, T> first = items[0];
            items.RemoveAt(0);
            priority = first.Key;
            return first.Value;
        }
    }
}
