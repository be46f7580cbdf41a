using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.Communication;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Com.Sydevan.GET.BusinessLayer.Communication.Containers
{
    /// <summary>
    /// A container to serialize Int64 arrays
    /// </summary>
    public sealed class Int64ArrayContainer : System.Xml.Serialization.IXmlSerializable, IArrayContainer<long>
    {
        private long[] array;

        /// <summary>
        /// Constructs a null Int64ArrayContainer
        /// </summary>
        public Int64ArrayContainer()
        {
            array = null;
        }

        /// <summary>
        /// Constructs an Int64ArrayContainer with a reference (without copy) on the passed array
        /// </summary>
        /// <param name="array"></param>
        public Int64ArrayContainer(long[] array)
        {
            this.array = array;
        }

        /// <summary>
        /// Holds the internal Int64 array
        /// </summary>
        public long[] Array
        {
            get
            {
                return array;
            }
        }

        /// <summary>
        /// Holds the number of elements in Array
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
        /// Deserialization callback
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // An empty element leaves the array unchanged.
            string content = reader.ReadString();
            if (!string.IsNullOrEmpty(content))
            {
                // Semicolon separated, e.g. "5;6" gives {5, 6}.
                string[] longs = content.Split(';');
                array = new long[longs.Length];
                for (int i = 0; i < longs.Length; ++i)
                {
                    // Throws on a value outside the Int64 range.
                    array[i] = long.Parse(longs[i]);
                }
            }
        }

        /// <summary>
        /// Serialization callback
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            if (array == null)
            {
                // Null and empty arrays both write "", and reading "" back leaves the array null.
                writer.WriteString("");
                return;
            }
            List<string> longs = new List<string>(array.Length);
            foreach (long longue in array)
            {
                longs.Add(string.Format("{0}", longue));
            }
            writer.WriteString(string.Join(";", longs.ToArray()));
        }

        /// <summary>
        /// XmlSchema generation handler
        /// </summary>
        /// <returns></returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Formats a string consistent with the number of element in the internal array
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("Int64[] {0} elements", this.Length);
        }
    }
}
