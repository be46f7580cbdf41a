/*
 * Counts how often each value occurs, keyed in a sorted dictionary ordered by the optional
 * comparer. OrderedValues regroups the counts into lists per count and yields values from least to
 * most frequent. Ties come out in the comparer's order.
 */
using System.Collections.Generic;

namespace Com.Sydevan.Utilities.DataStructures
{
    public class Distribution<T>
    {
        /// <summary>
        /// key = value
        /// value = count
        /// </summary>
        SortedDictionary<T, int> counts = new SortedDictionary<T, int>();

        public Distribution()
        {
            // Replaces the dictionary from the field initializer, so this constructor and the
            // comparer one both start empty.
            counts = new SortedDictionary<T, int>();
        }

        public Distribution(IComparer<T> comparer)
        {
            counts = new SortedDictionary<T, int>(comparer);
        }

        public void Count(T value)
        {
            if (!counts.ContainsKey(value))
                counts.Add(value, 0);

            // A new value is added with 0 and then incremented here, so every stored count is at
            // least 1.
            counts[value]++;
        }

        public void Clear()
        {
            counts.Clear();
        }

        /// <summary>
        /// key = count
        /// value = list of values with that count sorted by count
        /// </summary>
        /// <returns></returns>
        SortedDictionary<int, List<T>> SortedCounts
        {
            get
            {
                // Rebuilt on every access from the current counts. Counting a, b, a gives {1: [b],
                // 2: [a]}.
                SortedDictionary<int, List<T>> countsToValues = new SortedDictionary<int, List<T>>();
                foreach (T value in counts.Keys)
                {
                    if (!countsToValues.ContainsKey(counts[value]))
                        countsToValues.Add(counts[value], new List<T>());

                    countsToValues[counts[value]].Add(value);
                }

                return countsToValues;
            }
        }

        /// <summary>
        /// Returns the values sorted by their number of occurences.
        /// </summary>
        public IEnumerable<T> OrderedValues
        {
            get
            {
                SortedDictionary<int, List<T>> dic = SortedCounts;

                foreach (int occurences in dic.Keys)
                    foreach (T value in dic[occurences])
                        yield return value;

                // Runs only after the caller has enumerated every value. It empties the temporary
                // grouping, not the counts.
                dic.Clear();
            }
        }
    }
}
