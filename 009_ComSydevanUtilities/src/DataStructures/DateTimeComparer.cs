/*
 * Orders DateTime values chronologically, or in reverse when Direction is Descending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Com.Sydevan.Utilities.DataStructures
{
    public class DateTimeComparer : IComparer<DateTime>
    {
        public DateTimeComparer() { }
        public DateTimeComparer(ListSortDirection direction) : this()
        {
            Direction = direction;
        }

        public ListSortDirection Direction { get; private set; }

        public int Compare(DateTime x, DateTime y)
        {
            // Descending negates the result: comparing an earlier x with a later y gives -1
            // ascending but 1 descending.
            int result = DateTime.Compare(x, y) * (Direction == ListSortDirection.Descending ? -1 : 1);
            return (result);
        }
    }
}
