using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.Communication;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Globalization;

namespace Com.Sydevan.GET.BusinessLayer.Communication.Containers
{
    /// <summary>
    /// Manages the serialization of arrays of floats (single)
    /// </summary>
    public sealed class SingleArrayContainer : System.Xml.Serialization.IXmlSerializable, IArrayContainer<float>
    {
        private float[] array;

        /// <summary>
        /// Constructs a null array wrapper container
        /// </summary>
        public SingleArrayContainer()
        {
            array = null;
        }

        /// <summary>
        /// Constructs an array wrapper with a reference (no copy) of the passed array.
        /// </summary>
        /// <param name="array"></param>
        public SingleArrayContainer(float[] array)
        {
            this.array = array;
        }

        /// <summary>
        /// Holds the internal array (as float[])
        /// </summary>
        public float[] Array
        {
            get
            {
                return array;
            }
        }

        /// <summary>
        /// Holds the lenth of the internal array (number of elements it contains)
        /// </summary>
        public int Length
        {
            get
            {
                if (array != null)
                {
                    return array.Length;
                }
                return 0;
            }
        }

        /// <summary>
        /// The deserialization callback
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // An empty element leaves the array unchanged.
            string content = reader.ReadString();
            if (!string.IsNullOrEmpty(content))
            {
                // Semicolons keep values apart; a comma could not serve, as it is a decimal
                // separator in some cultures.
                string[] singles = content.Split(';');
                array = new float[singles.Length];
                for (int i = 0; i < singles.Length; ++i)
                {
                    // The invariant culture is used here and in WriteXml, so a value such as "1.5"
                    // reads the same on every machine.
                    array[i] = float.Parse(singles[i], NumberStyles.Float, CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// The serialization callback
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            if (array == null)
            {
                writer.WriteString("");
                return;
            }
            List<string> singles = new List<string>(array.Length);
            foreach (float single in array)
            {
                float singl = (float) single;
                // Nine significant digits are always enough for a float to read back as the
                // same value.
                singles.Add(singl.ToString("G9", CultureInfo.InvariantCulture));
            }
            writer.WriteString(string.Join(";", singles.ToArray()));
        }

        /// <summary>
        /// The callback involved into XmlSchema generation
        /// </summary>
        /// <returns></returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Formats a string consistent with this Single Array container
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("Single[] {0} elements", this.Length);
        }
    }
}
