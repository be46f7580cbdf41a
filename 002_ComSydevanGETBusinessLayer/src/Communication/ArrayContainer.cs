using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Reflection;

namespace Com.Sydevan.GET.BusinessLayer.Communication
{
    /// <summary>
    /// A generic container to serialize collections of objects
    /// The collection is serialized as follows:<BR>
    /// - in a non empty collection, each node 'array' has a count attribute equal to the number of elements it contains <BR>
    /// - if the array is not empty, a node 'type' is added with the name of the collection elements type, which in this case have to be known for
    /// deserialization<BR>
    /// - each element of the collection is serialized in a node named 'Elmt'. If the elements are neither of the same type, a type attribute is writen to the
    /// element node indicating the full name of the serialized type.<BR>
    /// </summary>
    /// <typeparam name="T">The underlying container of the collections inside this array inherits from containerType</typeparam>
    public class ArrayContainer<T> : System.Xml.Serialization.IXmlSerializable, IArrayContainer<T> where T : System.Xml.Serialization.IXmlSerializable
    {
        /// <summary>
        /// Null until it is set by a constructor or by ReadXml.
        /// </summary>
        private T[] array;
        /// <summary>
        /// Construct an ArrayContainer
        /// </summary>
        public ArrayContainer()
        {
            this.array = null;
        }

        /// <summary>
        /// Construct an ArrayContainer that contains a reference (not a copy) to the passed array of serializable
        /// objects of type T
        /// </summary>
        /// <param name="array"></param>
        public ArrayContainer(T[] array)
        {
            this.array = array;
        }

        /// <summary>
        /// Constructs array container with only a single content
        /// </summary>
        /// <param name="single"></param>
        public ArrayContainer(T single)
        {
            // Always a one-element array, even when single is null.
            this.array = new T[] { single };
        }

        /// <summary>
        /// Construct an ArrayContainer that contains a copy of the elements in the passed enumeration elements
        /// </summary>
        /// <param name="elements"></param>
        public ArrayContainer(IEnumerable<T> elements)
        {
            // Copies the elements, so later changes to the source do not reach this container; a
            // null source throws.
            List<T> list = new List<T>(elements);
            this.array = list.ToArray();
            list.Clear();
        }

        /// <summary>
        /// Return the internal array
        /// </summary>
        public T[] Array
        {
            get
            {
                return this.array;
            }
        }

        /// <summary>
        /// Return the number of elements held in the internal array
        /// </summary>
        public int Length
        {
            get
            {
                if (this.array != null)
                {
                    return this.array.Length;
                }
                return 0;
            }
        }

        /// <summary>
        /// XmlSchema generation function
        /// </summary>
        /// <returns></returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// True iff the array to serialize contains only elements of the same type
        /// </summary>
        private bool SameType
        {
            get
            {
                // Throws when the array is null.
                if (this.array.Length == 0)
                {
                    return true;
                }
                Type firstType = this.array[0].GetType();
                bool destTypeIdentical = true;
                for (int j = 0; j < this.array.Length; ++j)
                {
                    // Compares exact runtime types, so a subclass counts as a different type, and
                    // a null element throws.
                    if (!firstType.Equals(this.array[j].GetType()))
                    {
                        destTypeIdentical = false;
                        break;
                    }
                }
                return destTypeIdentical;
            }
        }

        /// <summary>
        /// XmlSerialization handler
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // count is required; a missing attribute makes int.Parse throw.
            int destCount = int.Parse(reader.GetAttribute("count"));
            string defaultType = null;
            if (reader.GetAttribute("alltypes") != null)
            {
                defaultType = reader.GetAttribute("alltypes");
            }
            // Moves past the container's start tag onto the first Elmt.
            reader.Read();
            List<T> serializedItems = new List<T>();
            for (int i = 0; i < destCount; ++i)
            {
                // Stops early when fewer Elmt elements exist than count says, so the result can be
                // shorter than count.
                if (!reader.IsStartElement("Elmt"))
                {
                    break;
                }
                else
                {
                    string instanceType = reader.GetAttribute("type");
                    bool isEmpty = reader.IsEmptyElement;
                    if (instanceType == null)
                    {
                        // Elements without their own type attribute use alltypes; if both are
                        // missing, CreateElement throws.
                        instanceType = defaultType;
                    }
                    T newInstance;
                    newInstance = CreateElement(instanceType);
                    serializedItems.Add(newInstance);
                    // The element's own ReadXml decides where it leaves the reader: on an empty
                    // element, on its end tag, or past it (then on the next Elmt, which stays unread).
                    newInstance.ReadXml(reader);
                    if (isEmpty && reader.IsEmptyElement)
                    {
                        reader.Read();
                    }
                    else if (reader.Name == "Elmt" && reader.NodeType == System.Xml.XmlNodeType.EndElement)
                    {
                        reader.ReadEndElement();
                    }
                }
            }
            if (reader.Name == "Elmt" && reader.IsEmptyElement)
            {//Leaves the reader in a consistent state after an empty trailing element
                reader.Read();
            }
            this.array = serializedItems.ToArray();
        }

        /// <summary>
        /// Creates an element of the named type, which must be a T declared in the assembly of T
        /// </summary>
        /// <param name="typeName"></param>
        /// <returns></returns>
        private static T CreateElement(string typeName)
        {
            // The type is resolved only from T's assembly, so subtypes declared in other
            // assemblies cannot be read back.
            Type type = typeof(T).Assembly.GetType(typeName, false);
            // This rejects names that do not resolve to T or a subtype of it, so the XML cannot
            // instantiate unrelated types.
            if (type == null || !typeof(T).IsAssignableFrom(type))
            {
                throw new InvalidOperationException(string.Format("Type {0} cannot be deserialized as {1}", typeName, typeof(T).FullName));
            }
            // Needs a public parameterless constructor, or this throws.
            return (T)Activator.CreateInstance(type);
        }

        /// <summary>
        /// XmlSerialization handler
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Throws when the array is null; the default constructor leaves it null.
            writer.WriteAttributeString("count", array.Length.ToString());
            string commonType = null;
            if (SameType)
            {
                if (array.Length == 0)
                {
                    // With no elements the declared element type is written, for example the full
                    // name of T.
                    commonType = array.GetType().GetElementType().FullName;
                }
                else
                {
                    commonType = array[0].GetType().FullName;
                }
                writer.WriteAttributeString("alltypes", commonType);
            }
            for (int i = 0; i < array.Length; ++i)
            {
                writer.WriteStartElement("Elmt");
                // A per-element type attribute is written only when the elements differ in runtime
                // type.
                if (commonType == null)
                {
                    writer.WriteAttributeString("type", array[i].GetType().FullName);
                }
                array[i].WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
}
