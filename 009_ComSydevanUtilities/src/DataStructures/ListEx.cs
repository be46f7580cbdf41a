using System;
using System.Collections.Generic;
using System.Collections;

namespace Com.Sydevan.Utilities.DataStructures
{
    [Serializable()]
    public class ListEx<T> : List<T>
    {
        /// <summary>
        /// On an empty list this returns default(T), which cannot be told apart from a stored
        /// default value.
        /// </summary>
        public T First
        {
            get
            {

                if (Count > 0)
                    return this[0];
                return (default(T));
            }
        }
        /// <summary>
        /// On an empty list this returns default(T), as First does.
        /// </summary>
        public T Last
        {
            get
            {
                if (Count > 0)
                    return this[Count - 1];
                return (default(T));
            }
        }
        public void Prepend(T item)
        {
            Insert(0, item);
        }

        public ListEx(IEnumerable<T> collection) : base(collection) { }
        public ListEx(int capacity) : base(capacity) { }

        /// <summary>
        /// For ListEx&lt;int&gt;, a single int argument binds to the capacity constructor, not this
        /// one.
        /// </summary>
        public ListEx(params T[] p)
        {
            AddRange(p);
        }

        /// <summary>
        /// Convert the content of a list to instances of another type.
        /// </summary>
        /// <typeparam name="TOut"><br/>Type to convert the list to. Must inherit from or convertible to T.</br></typeparam>
        /// <returns>an enumeration of type TOut</returns>        
        public IEnumerable<TOut> Enumerate<TOut>()
        {
            // The conversion runs lazily, per element. An element that is neither already TOut nor
            // IConvertible throws during enumeration.
            foreach (T elmt in this)
                yield return (TOut)Convert.ChangeType(elmt, typeof(TOut));
        }

        public IEnumerable<T> Reversed
        {
            get
            {
                if (Count == 0)
                    yield break;

                for (int i = Count - 1; i >= 0; i--)
                    yield return this[i];
            }
        }

        /// <summary>
        /// Enumerates the list until it finds the specifed item
        /// </summary>
        /// <param name="item">the item to look for</param>
        /// <returns>enumeration of elements up to the specified element.</returns>
        public IEnumerable<T> EnumerateUntil(int index, T item)
        {
            // Because this is an iterator, these checks run only when enumeration starts, not when
            // the method is called.
            if (!Contains(item))
                throw new ArgumentException("Item must be an element in the list", "item");

            // Contains searches the whole list. If item occurs only before index, every element
            // from index to the end is yielded.
            if (index < 0 || index > Count - 1)
                throw new ArgumentException("Index must be valid", "index");

            for (int i = index; i < Count; i++)
            {
                if (this[i].Equals(item))
                    yield break;

                yield return this[i];
            }
        }

        /// <summary>
        /// Yields the elements before the first occurrence of limit, and throws if limit is absent.
        /// </summary>
        public IEnumerable<T> EnumerateUntil(T limit)
        {
            foreach (T item in EnumerateUntil(0, limit))
                yield return item;
        }

        /// <summary>
        /// The item itself is excluded. From b in [a,b,c,d] this yields c and d. With duplicates,
        /// enumeration starts after the first match.
        /// </summary>
        public IEnumerable<T> EnumerateFrom(T item)
        {
            int idx = this.IndexOf(item);
            if (idx == -1)
                throw new ArgumentException("Item must be an element in the list", "item");

            for (int i = idx + 1; i < Count; i++)
                yield return this[i];
        }

    }
}
