// Stands in for NGenerics (MS-PL graph and collection library, not served by any registry):
// a list kept in ascending order, written from the GET client's calls.
using System.Collections;
using System.Collections.Generic;

namespace NGenerics.DataStructures.General
{
    public class SortedList<T> : IEnumerable<T>
    {
        private readonly List<T> items = new List<T>();

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Inserts after any equal items, so equal items keep the order they came in.
        /// </summary>
        public void Add(T item)
        {
            int index = items.Count;
            while (index > 0 && Comparer<T>.Default.Compare(items[index - 1], item) > 0)
                index--;
            items.Insert(index, item);
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
