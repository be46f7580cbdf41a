// Stands in for NGenerics (MS-PL graph and collection library, not served by any registry):
// a dictionary holding a list of values per key, written from the GET client's calls.
using System.Collections.Generic;

namespace NGenerics.DataStructures.General
{
    public class HashList<TKey, TValue> : Dictionary<TKey, IList<TValue>>
    {
        /// <summary>
        /// Appends value to the list of key, starting the list on first use.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            IList<TValue> values;
            if (!TryGetValue(key, out values))
            {
                values = new List<TValue>();
                base.Add(key, values);
            }
            values.Add(value);
        }
    }
}
