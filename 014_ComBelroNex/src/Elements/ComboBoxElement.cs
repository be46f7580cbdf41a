using System;
using System.Collections.Generic;

namespace Com.BelroNex.Elements
{
    /// <summary>
    /// <para>
    /// Represents an item that can be added to a ComboBox control.
    /// </para>
    /// <para>
    /// This class is and should be used to add items to <see cref="ComboBoxEx"/> controls.
    /// Item value should be a primitive type (i.e.: an enum, char, int...)
    /// </para>
    /// </summary>
    public class ComboBoxElement : IComparable, IComboBoxElement
    {
        string key;
        object value;

        /// <summary>
        /// -1 means no image is associated with the element.
        /// </summary>
        int imgIdx = -1;

        /// <summary>
        /// Gets the key of this element
        /// </summary>
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// Gets the value of this element
        /// </summary>
        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Gets or sets the image index that should be displayed with this element
        /// </summary>
        public int ImageIndex
        {
            get { return imgIdx; }
            set { imgIdx = value; }
        }

        /// <summary>
        /// Creates a new instance of this class
        /// </summary>
        /// <param name="key">Key to associate with this value</param>
        /// <param name="value">Value to be associated with the key</param>
        /// <exception cref="T:System.ArgumentNullException">If key is not defined, an <see cref="T:System.ArgumentNullException"/> exception is raised</exception>
        public ComboBoxElement(string key, object value)
            : this(key, value, -1)
        {
        }

        /// <summary>
        /// Creates a new instance of this class
        /// </summary>
        /// <param name="key">Key to associate with this value</param>
        /// <param name="value">Value to be associated with the key</param>
        /// <param name="imgIdx">Index of the image to the associated with this value</param>
        /// <exception cref="T:System.ArgumentNullException">If key is not defined, an <see cref="T:System.ArgumentNullException"/> exception is raised</exception>
        public ComboBoxElement(string key, object value, int imgIdx)
        {
            // The key is mandatory because ToString, sorting and the comparers all read it; the
            // value may be null.
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            this.key = key;
            this.value = value;
            this.imgIdx = imgIdx;
        }

        /// <summary>
        /// String casting operator
        /// </summary>
        /// <returns><see cref="T:System.String"/></returns>
        public override string ToString()
        {
            return key;
        }

        #region IComparable Members

        /// <summary>
        /// Compares an object of kind ComboBoxElement with the current instance
        /// </summary>
        /// <param name="obj">The object to be compared with the current instance</param>
        /// <returns>int which represents the comparison</returns>
        public int CompareTo(object obj)
        {
            // Comparing with null or any other type throws instead of ordering it.
            if (!(obj is ComboBoxElement))
            {
                throw new ArgumentException();
            }

            // Sorting with this method gives ascending keys.
            return Key.CompareTo(((ComboBoxElement)obj).Key);
        }

        #endregion

        /// <summary>
        /// Generates an ICollection of ComboBoxElements wich represent the possible
        /// values in an enumeration
        /// </summary>
        /// <typeparam name="TEnum">The type of the enumeration to be proccessed. If the object is not a Enum type the method will throw an ArgumentException</typeparam>
        /// <returns>ICollection</returns>
        public static ICollection<ComboBoxElement> FromEnum<TEnum>()
        {
            List<ComboBoxElement> elements = new List<ComboBoxElement>();

            // C# 5 cannot constrain a type parameter to Enum, so the check is made at run time.
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("Type must be an enumeration");
            }

            Array enumValues = Enum.GetValues(typeof(TEnum));

            // Enum.GetValues returns values in their numeric order; several names sharing one
            // value all receive the first matching name from GetName.
            foreach (object v in enumValues)
            {
                string key = Enum.GetName(typeof(TEnum), v);
                // The value is stored boxed as TEnum, so callers can cast Value back to the
                // enumeration type.
                ComboBoxElement element = new ComboBoxElement(key, (TEnum)v);
                elements.Add(element);
            }

            return elements;
        }
    }
}
