/*
 * Orders objects of type T by one property read through a PropertyDescriptor, using the default
 * comparer for that property's type and flipping the sign for descending order. The constructor
 * and SetPropertyAndDirection both set the descriptor and its comparer together, so the comparer
 * always matches the property being read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Com.Sydevan.Utilities.DataStructures
{
    public class PropertyComparer<T> : IComparer<T>
    {
        #region fields
        /// <summary>
        /// Comparer&lt;PropertyType&gt;.Default, obtained by reflection and held as the non-generic
        /// interface so the boxed values returned by GetValue can be passed in.
        /// </summary>
        private IComparer comparer;
        private PropertyDescriptor propertyDescriptor;
        /// <summary>
        /// Holds 1 for ascending and -1 for descending; multiplying by it flips the sign, so a
        /// comparer result of -1 in ascending order becomes 1 in descending order.
        /// </summary>
        private int reverse;
        #endregion //fields

        #region constructor
        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            this.propertyDescriptor = property;
            Type comparerForPropertyType = typeof(Comparer<>)
                          .MakeGenericType(property.PropertyType);
            this.comparer = (IComparer)comparerForPropertyType.InvokeMember("Default",
                                  BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.Public, null, null, null);
            this.SetListSortDirection(direction);
        }
        #endregion //contructor

        #region Compare
        public int Compare(T x, T y)
        {
            return this.reverse * this.comparer.Compare(this.propertyDescriptor.GetValue(x), this.propertyDescriptor.GetValue(y));
        }
        #endregion //Compare

        #region various properties
        private void SetPropertyDescriptor(PropertyDescriptor descriptor)
        {
            this.propertyDescriptor = descriptor;
            Type comparerForPropertyType = typeof(Comparer<>)
                          .MakeGenericType(descriptor.PropertyType);
            this.comparer = (IComparer)comparerForPropertyType.InvokeMember("Default",
                                  BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.Public, null, null, null);
        }

        private void SetListSortDirection(ListSortDirection direction)
        {
            this.reverse = direction == ListSortDirection.Ascending ? 1 : -1;
        }

        /// <summary>
        /// Lets one instance be reused for a new sort column; the descriptor is set first so the
        /// comparer and the property type stay paired.
        /// </summary>
        public void SetPropertyAndDirection(PropertyDescriptor descriptor, ListSortDirection direction)
        {
            SetPropertyDescriptor(descriptor);
            SetListSortDirection(direction);
        }
        #endregion //various properties
    }
}
