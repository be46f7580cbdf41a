using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Com.Sydevan.Utilities.DataStructures
{
    /// <summary>
    /// A BindingList that a bound grid can sort by any property, through PropertyComparer.
    /// </summary>
    [Serializable()]
    public class SortableBindingList<T> : BindingList<T>
    {
        #region fields
        private bool isSorted;
        private PropertyDescriptor sortProperty;
        private ListSortDirection sortDirection;
        #endregion //fields

        #region constructor
        public SortableBindingList() { }

        /// <summary>
        /// The items of list are copied, so changing this list leaves the given one as it is.
        /// </summary>
        public SortableBindingList(IList<T> list)
            : base(new List<T>(list))
        {
        }
        #endregion //constructor

        #region sorting
        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return this.isSorted; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return this.sortProperty; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return this.sortDirection; }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // Items is the List<T> given to the base constructor, or the one BindingList makes.
            List<T> items = this.Items as List<T>;
            if (items == null)
                return;

            items.Sort(new PropertyComparer<T>(prop, direction));
            this.sortProperty = prop;
            this.sortDirection = direction;
            this.isSorted = true;
            this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            this.isSorted = false;
            this.sortProperty = null;
        }
        #endregion //sorting
    }
}
