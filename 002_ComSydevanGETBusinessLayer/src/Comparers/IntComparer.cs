using System.Collections.Generic;

namespace Com.Sydevan.GET.BusinessLayer.Comparers
{
    /// <summary>
    /// Integer comparers for sorted collections.
    /// </summary>
    public static class IntComparer
    {
        /// <summary>
        /// Orders integers from highest to lowest.
        /// </summary>
        public static IComparer<int> CreateReverseComparer()
        {
            return Comparer<int>.Create((a, b) => b.CompareTo(a));
        }
    }
}
