using System;

namespace Com.BelroNex.Elements
{
    /// <summary>
    /// Represents an item in a combo box. This class is and should be
    /// used to add items to <see cref="ComboBoxEx"/> controls.
    /// </summary>
    /// <typeparam name="T">The type of the value to display and manage</typeparam>
    public class ComboBoxElement<T> : IComboBoxElement
    {
        private T value;
        private string label;
        /// <summary>
        /// Set to -1 by the constructors when there is no image.
        /// </summary>
        private int imgIdx;

        /// <summary>
        /// Initializes a new instance of this class
        /// </summary>
        /// <param name="value">The value to be stored in this instance</param>
        public ComboBoxElement(T value)
        {
            this.value = value;
            this.imgIdx = -1;

            if (this.value == null)
            {
                // A null value is labelled with this fixed text rather than an empty string, so
                // Key and the displayed text still have content.
                this.label = "m_Null";
            }
            else
            {
                // Without an explicit label, the value's ToString supplies both the displayed text
                // and Key.
                this.label = this.value.ToString();
            }
        }

        /// <summary>
        /// Initializes a new instance of this class
        /// </summary>
        /// <param name="value">The value to be stored in this instance</param>
        /// <param name="label">The label to be displayed in the combo box</param>
        /// <param name="imgIdx">The index of the image to be displayed when this item is shown in the combo box</param>
        public ComboBoxElement(T value, string label, int imgIdx)
        {
            this.value = value;
            this.label = label;
            this.imgIdx = imgIdx;
        }

        /// <summary>
        /// Initializes a new instance of this class
        /// </summary>
        /// <param name="value">The value to be stored in this instance</param>
        /// <param name="label">The label to be displayed in the combo box</param>
        public ComboBoxElement(T value, string label)
            : this(value, label, -1)
        {
        }

        /// <summary>
        /// Initializes a new instance of this class with a label and a null value
        /// </summary>
        /// <param name="label">The label to be displayed in the combo box</param>
        public ComboBoxElement(string label)
            : this(default(T), label, -1)
        {
        }

        /// <summary>
        /// Returns a string representation of this object
        /// </summary>
        /// <returns>The string which represents this object</returns>
        public override string ToString()
        {
            return this.label;
        }

        /// <summary>
        /// Gets the key associated with this item
        /// </summary>
        public string Key
        {
            get
            {
                return this.label;
            }
        }

        /// <summary>
        /// Gets the value associated with this item
        /// </summary>
        public T Value
        {
            get
            {
                return this.value;
            }
        }

        /// <summary>
        /// Checks if the value of this element has a null or a default value
        /// </summary>
        public bool IsNullValue
        {
            get
            {
                // For generic types such as Nullable<T> the element counts as null when it equals
                // default(T); other value types are never reported as null here.
                if (typeof(T).IsGenericType)
                {
                    T def = default(T);
                    // The static comparison also handles a reference generic type whose default is null.
                    return object.Equals(def, this.value);
                }

                return this.value == null;
            }
        }

        /// <summary>
        /// Gets or sets the index of the image to be displayed with this element
        /// </summary>
        public int ImageIndex
        {
            get
            {
                return imgIdx;
            }
            set
            {
                imgIdx = value;
            }
        }

        /// <summary>
        /// Explicit implementation exposes the typed value boxed as object to code that only knows
        /// IComboBoxElement.
        /// </summary>
        object IComboBoxElement.Value
        {
            get { return this.value; }
        }
    }
}
