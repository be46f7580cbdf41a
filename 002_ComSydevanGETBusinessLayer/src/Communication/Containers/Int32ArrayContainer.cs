using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.Communication;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Com.Sydevan.GET.BusinessLayer.Communication.Containers
{
    /// <summary>
    /// A container to serialize Int32 arrays
    /// </summary>
    public sealed class Int32ArrayContainer : System.Xml.Serialization.IXmlSerializable, IArrayContainer<int>
    {
        private int[] array;

        /// <summary>
        /// Creates a null array container...
        /// </summary>
        public Int32ArrayContainer()
        {
            array = null;
        }

        /// <summary>
        /// Constructs an Int32ArrayContainer with a reference (no copy) on the passed array
        /// </summary>
        /// <param name="array"></param>
        public Int32ArrayContainer(int[] array)
        {
            this.array = array;
        }

        /// <summary>
        /// Holds the internal Int32 array
        /// </summary>
        public int[] Array
        {
            get
            {
                return array;
            }
        }

        /// <summary>
        /// Holds the number of elements in the internaly wrapped array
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
        /// The deserialization call back
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // An empty element leaves the array unchanged rather than setting it to null or empty.
            string content = reader.ReadString();
            if (!string.IsNullOrEmpty(content))
            {
                // Semicolon separated, e.g. "1;-2;3" gives {1, -2, 3}; an empty token such as in
                // "1;;2" makes int.Parse throw.
                string[] integers = content.Split(';');
                array = new int[integers.Length];
                for (int i = 0; i < integers.Length; ++i)
                {
                    // Parsed with the current culture, matching the formatting in WriteXml.
                    array[i] = int.Parse(integers[i]);
                }
            }
        }

        /// <summary>
        /// The serialization call back
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            if (array != null)
            {
                List<string> integers = new List<string>(array.Length);
                foreach (int integer in array)
                {
                    integers.Add(string.Format("{0}", integer));
                }
                // Null and empty arrays both write "", so both come back as a null array.
                writer.WriteString(string.Join(";", integers.ToArray()));
            }
            else
            {
                writer.WriteString("");
            }
        }

        /// <summary>
        /// The XmlSchema generation handler
        /// </summary>
        /// <returns></returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Simple string formatting based on this Int32ArrayContainer information. 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("Int32[] {0} elements", this.Length);
        }
    }
}
