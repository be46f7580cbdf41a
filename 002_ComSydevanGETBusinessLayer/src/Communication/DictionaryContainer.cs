/*
 * Serializes a generic dictionary to XML and back. WriteXml writes a count and the full type names
 * of the key and value types. It then writes an Elements element holding alternating Key and Value
 * elements. ReadXml checks those type names against TKey and TValue and rebuilds a new Dictionary
 * pair by pair. Read and WriteXmlObject convert each single key or value. IXmlSerializable objects
 * go through their own XML methods, strings are copied, and value types are parsed or formatted
 * with the invariant culture, so both sides use the same number format.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.Communication
{
    /// <summary>
    /// Wraps around dictionaries and supports serialization of its Xml tags
    /// </summary>
    /// <typeparam name="TKey">The dictionary key type</typeparam>
    /// <typeparam name="TValue">The dictionary value type</typeparam>
    public class DictionaryContainer<TKey, TValue> : IXmlSerializable
    {
        /// <summary>
        /// Attribute names shared by WriteXml and ReadXml.
        /// </summary>
        private const string xmlAttrCount = "count";
        private const string xmlAttrKeyType = "keytype";
        private const string xmlAttrValueType = "valuetype";

        /// <summary>
        /// The dictionary for output
        /// </summary>
        private IDictionary<TKey, TValue> dictionary;

        /// <summary>
        /// Initializes a new DictionaryContainer
        /// </summary>
        public DictionaryContainer()
        {
            // The empty dictionary lets WriteXml work at once and write count 0.
            this.dictionary = new Dictionary<TKey, TValue>();
        }

        /// <summary>
        /// Initializes a new DictionaryContainer with the given dictionary
        /// </summary>
        /// <param name="dictionary">Dictionary</param>
        public DictionaryContainer(IDictionary<TKey, TValue> dictionary)
        {
            // The caller's dictionary is kept as is, so changes made to it later still show when
            // it is written. A null argument makes WriteXml throw.
            this.dictionary = dictionary;
        }

        /// <summary>
        /// Gets the internal dictionary stored in the container
        /// </summary>
        public IDictionary<TKey, TValue> Dictionary { get { return this.dictionary; } }

        public XmlSchema GetSchema()
        {
            return null;
        }
        /// <summary>
        /// Converts an xml dictionary response to a DictionaryContainer object
        /// </summary>
        /// <param name="reader">Xml data response reader</param>
        public void ReadXml(XmlReader reader)
        {
            // The count attribute is required; int.Parse throws if it is missing.
            int count = int.Parse(reader.GetAttribute(xmlAttrCount));
            string keyType = reader.GetAttribute(xmlAttrKeyType);
            string valueType = reader.GetAttribute(xmlAttrValueType);
            // Any dictionary held before is replaced, even when count is 0.
            this.dictionary = new Dictionary<TKey, TValue>();

            if (count > 0)
            {
                // The type names are checked only when there are entries. They must match exactly,
                // for example "System.Int32" for an int key.
                if (typeof(TKey).FullName != keyType)
                    throw new ArgumentException("Wrong key type detected");
                if (typeof(TValue).FullName != valueType)
                    throw new ArgumentException("Wrong key type detected");

                // Moves the reader down to Elements and then to its first Key, which the loop
                // expects to start on.
                reader.ReadToDescendant("Elements");

                TKey key = default(TKey);
                TValue value = default(TValue);

                reader.ReadToDescendant("Key");
                for (int i = 0; i < count; ++i)
                {
                    // An empty Key or Value element stands for null or default, which
                    // WriteXmlObject writes for a null object. Read then just steps past it.
                    if (!reader.IsEmptyElement)
                    {
                        key = Read<TKey>(reader);
                        reader.ReadEndElement();
                    }
                    else
                    {
                        key = default(TKey);
                        reader.Read();
                    }

                    if (!reader.IsEmptyElement)
                    {
                        value = Read<TValue>(reader);
                        reader.ReadEndElement();
                    }
                    else
                    {
                        value = default(TValue);
                        reader.Read();
                    }

                    // Add throws on a duplicate key, or on a null key such as one read from an
                    // empty Key element.
                    this.dictionary.Add(key, value);
                }
                // Closes Elements and then the container element itself.
                reader.ReadEndElement();
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Reads an XmlSerializable, primitive type or a string and returns it accordingly
        /// </summary>
        /// <typeparam name="TResult">Type to deserialize the object into</typeparam>
        /// <param name="reader">XmlReader</param>
        /// <returns>An object of the specified type</returns>
        public TResult Read<TResult>(XmlReader reader)
        {
            // Only IXmlSerializable types with a public parameterless constructor are built by
            // reflection here. They then read their own content.
            if (typeof(IXmlSerializable).IsAssignableFrom(typeof(TResult)) && typeof(TResult).GetConstructor(new Type[0]) != null)
            {
                var o = (TResult)typeof(TResult).GetConstructor(new Type[0]).Invoke(new object[0]);
                (o as IXmlSerializable).ReadXml(reader);
                return o;
            }

            if (typeof(TResult) == typeof(string))
            {
                return (TResult)Convert.ChangeType(reader.ReadString(), typeof(TResult));
            }

            // Value types are parsed with a static Parse(string, IFormatProvider) and the
            // invariant culture, so "1.5" reads as 1.5 on any machine.
            if (typeof(TResult).IsPrimitive || typeof(TResult).IsValueType)
            {
                var o = reader.ReadString();
                var mInfo = typeof(TResult).GetMethod("Parse", new Type[] { typeof(string), typeof(IFormatProvider) });
                if (mInfo != null)
                {
                    TResult retVal = default(TResult);
                    try
                    {
                        retVal = (TResult)mInfo.Invoke(null, new object[] { o, System.Globalization.CultureInfo.InvariantCulture });
                    }
                    catch (Exception) { }
                    return retVal;
                }
                else
                {
                    TResult retVal;
                    try
                    {
                        // Enums are parsed by name, and other value types go through
                        // Convert.ChangeType. Only InvalidCastException becomes default here; a
                        // FormatException still propagates.
                        retVal = typeof(TResult).IsEnum ? (TResult)Enum.Parse(typeof(TResult), o) : (TResult)Convert.ChangeType(o, typeof(TResult));
                    }
                    catch (InvalidCastException)
                    {
                        retVal = default(TResult);
                    }
                    return retVal;
                }
            }

            // Any other reference type that does not fit the branches above yields default.
            return default(TResult);
        }

        /// <summary>
        /// Write this data response as xml
        /// </summary>
        /// <param name="writer">Output xml writer</param>
        public void WriteXml(XmlWriter writer)
        {
            // The key and value type names are written so ReadXml can refuse data written for
            // other types.
            writer.WriteAttributeString(xmlAttrCount, this.dictionary.Count.ToString());
            writer.WriteAttributeString(xmlAttrKeyType, typeof(TKey).FullName);
            writer.WriteAttributeString(xmlAttrValueType, typeof(TValue).FullName);
            if (this.dictionary.Count > 0)
            {
                writer.WriteStartElement("Elements");
                // Each pair becomes a Key element followed by a Value element, in the dictionary's
                // own enumeration order. Nothing is written under the container when the
                // dictionary is empty.
                foreach (TKey key in this.dictionary.Keys)
                {
                    writer.WriteStartElement("Key");
                    WriteXmlObject(writer, key);
                    writer.WriteEndElement();
                    writer.WriteStartElement("Value");
                    WriteXmlObject(writer, this.dictionary[key]);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes a primitive type or an XmlSerializable object through an xml writer
        /// </summary>
        /// <param name="writer">Xml writer to output to</param>
        /// <param name="obj">Input value</param>
        private void WriteXmlObject(XmlWriter writer, object obj)
        {
            // Null writes nothing, which leaves an empty element that Read turns back into
            // default.
            if (obj == null)
                return;

            var type = obj.GetType();
            
            if (obj is IXmlSerializable)
            {
                IXmlSerializable o = obj as IXmlSerializable;
                o.WriteXml(writer);
                return;
            }

            if (type.IsPrimitive || type.IsValueType)
            {
                // ToString(IFormatProvider) with the invariant culture matches the invariant Parse
                // in Read.
                var mInfo = type.GetMethod("ToString", new Type[] { typeof(IFormatProvider) });

                if (mInfo != null)
                {
                    string o = (string)mInfo.Invoke(obj, new object[] { System.Globalization.CultureInfo.InvariantCulture });
                    writer.WriteString(o);
                    return;
                }

                // Fallback for value types without that overload, such as bool, which writes
                // "True".
                writer.WriteString(obj.ToString());
                return;
            }

            // Strings reach this check only after the value-type test, because string is a
            // reference type.
            if (obj is string)
            {
                writer.WriteString((string)obj);
                return;
            }

            throw new ArgumentException("Object is not serializable through xml and is not a primitive type");
        }
    }
}
