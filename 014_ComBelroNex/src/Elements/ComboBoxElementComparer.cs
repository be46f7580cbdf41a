using System.Collections.Generic;

namespace Com.BelroNex.Elements
{
    /// <summary>
    /// This class can be used as the comparer object passed to combo boxes
    /// </summary>
    public class ComboBoxElementComparer : System.Collections.Generic.IComparer<IComboBoxElement>
    {
        #region IComparer<IComboBoxElement> Members

        /// <summary>
        /// Compares two instances of <see cref="ComboBoxElement"/>
        /// </summary>
        /// <param name="x">The source value</param>
        /// <param name="y">The destination value</param>
        /// <returns>The comparison result</returns>
        public int Compare(IComboBoxElement x, IComboBoxElement y)
        {
            // Ordering is by the culture-sensitive, case-sensitive key text; null keys sort before
            // any other key.
            return string.Compare(x.Key, y.Key);
        }

        #endregion
    }

    /// <summary>
    /// This class can be used to compare two <see cref="ComboBoxElement&lt;T&gt;"/> instances
    /// </summary>
    /// <typeparam name="T">The type of value contained in the combo box element</typeparam>
    public class ComboBoxElementComparer<T> : System.Collections.Generic.IComparer<ComboBoxElement<T>>
    {
        #region IComparer<ComboBoxElement<T>> Members

        /// <summary>
        /// Compares two instances of <see cref="ComboBoxElement&lt;T&gt;"/>
        /// </summary>
        /// <param name="x">The source value</param>
        /// <param name="y">The destination value</param>
        /// <returns>The comparison result</returns>
        public int Compare(ComboBoxElement<T> x, ComboBoxElement<T> y)
        {
            // Orders by value, not label, using IComparable<T> or IComparable on T; a T that
            // implements neither throws when compared.
            return Comparer<T>.Default.Compare(x.Value, y.Value);
        }

        #endregion
    }
}
