/*
 * Carries one function record (an optional id, name, description and an allowed-by-default flag)
 * and converts it to and from XML. Serialize runs the cached XmlSerializer, which writes a
 * CmFunction root element and calls WriteXml to put each value on it as an attribute. Deserialize
 * feeds a string through the same serializer, which calls ReadXml on that root to read the
 * attributes back. CmRoleRight calls ReadXml and WriteXml directly for its nested Function
 * element, so both methods must keep reading and writing attributes only.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    
    /// <summary>
    /// Represents CmFunction's info
    /// </summary>
    [Serializable()]
    public class CmFunction : IXmlSerializable
    {
        /// <summary>
        /// Shared by all instances; the Serializer property fills it lazily and never resets it.
        /// </summary>
        private static XmlSerializer _serializer;

        public CmFunction()
        {
        }

        /// <summary>
        /// GET or SET CmFunction's Description property 
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// GET or SET CmFunction's FunctionId property 
        /// </summary>
        public int? FunctionId { get; set; }
        /// <summary>
        /// GET or SET CmFunction's IsAllowedFunctionByDefault property 
        /// </summary>
        public bool IsAllowedFunctionByDefault { get; set; }
        /// <summary>
        /// GET or SET CmFunction's Name property 
        /// </summary>
        public string Name { get; set; }
        
        private static XmlSerializer Serializer
        {
            get
            {
                // Built on first use, then reused by every later Serialize and Deserialize call on
                // this type.
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(CmFunction));
                }

                return _serializer;
            }
        }
        
        /// <summary>
        /// Serializes current CmFunction object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize(Encoding encoding)
        {
            StreamReader streamReader = null;
            MemoryStream memoryStream = null;
            try
            {
                memoryStream = new MemoryStream();

                var settings = new XmlWriterSettings {Encoding = encoding};

                var xmlWriter = XmlWriter.Create(memoryStream, settings);
                Serializer.Serialize(xmlWriter, this);
                // Rewinds to the start so the reader returns the whole document the writer
                // produced, instead of nothing from the end position.
                memoryStream.Seek(0, SeekOrigin.Begin);
                streamReader = new StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                if (streamReader != null)
                    streamReader.Dispose();
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }
        
        /// <summary>
        /// Serializes current CmFunction object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize()
        {
            // UTF-8 is used when the caller names no encoding.
            return Serialize(System.Text.Encoding.UTF8);
        }
        
        /// <summary>
        /// Deserializes workflow markup into an CmFunction object
        /// </summary>
        /// <param name="xml">string workflow markup to deserialize</param>
        /// <param name="obj">Output CmFunction object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string xml, out CmFunction obj, out System.Exception exception)
        {
            // Both outputs are set first, so on failure obj is null and exception holds the cause.
            // Any exception, including one from a null xml or an unparsable attribute, becomes a
            // false result.
            exception = null;
            obj = null;
            try
            {
                obj = Deserialize(xml);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Works like the three-argument form but drops the exception, keeping only the true/false
        /// result and obj.
        /// </summary>
        public static bool Deserialize(string xml, out CmFunction obj)
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static CmFunction Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                // A null xml makes the StringReader constructor throw ArgumentNullException, which
                // this method lets propagate.
                stringReader = new StringReader(xml);
                return ((CmFunction)(Serializer.Deserialize(XmlReader.Create(stringReader))));
            }
            finally
            {
                if ((stringReader != null))
                {
                    stringReader.Dispose();
                }
            }
        }
        
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }
        
        public void ReadXml(System.Xml.XmlReader reader) 
        {
            // Reads only the attributes of the element the reader stands on. An absent attribute
            // leaves the property at its current value, for example null for FunctionId on a new
            // object.
            if ((reader.GetAttribute("FunctionId") != null)) 
            {
                // Text that is not an integer, such as "abc", makes int.Parse throw
                // FormatException.
                this.FunctionId = int.Parse(reader.GetAttribute("FunctionId").ToString(CultureInfo.InvariantCulture));
            }
            if ((reader.GetAttribute("Name") != null)) 
            {
                this.Name = reader.GetAttribute("Name");
            }
            if ((reader.GetAttribute("Description") != null)) 
            {
                this.Description = reader.GetAttribute("Description");
            }
            if ((reader.GetAttribute("IsAllowedFunctionByDefault") != null)) 
            {
                // bool.Parse accepts the "True"/"False" text that WriteXml produces, ignoring
                // case; any other text throws.
                this.IsAllowedFunctionByDefault = bool.Parse(reader.GetAttribute("IsAllowedFunctionByDefault"));
            }
            // Moves past the element. This assumes the element has no child content, which holds
            // because WriteXml writes only attributes.
            reader.Read();
        }
        
        public void WriteXml(System.Xml.XmlWriter writer) 
        {
            if ((FunctionId != null)) 
            {
                writer.WriteAttributeString("FunctionId", FunctionId.Value.ToString(CultureInfo.InvariantCulture));
            }
            // Empty strings are skipped like nulls, so a Name of "" comes back as null after a
            // round trip through ReadXml.
            if ((!string.IsNullOrEmpty(Name))) 
            {
                writer.WriteAttributeString("Name", Name);
            }
            if ((!string.IsNullOrEmpty(Description))) 
            {
                writer.WriteAttributeString("Description", Description);
            }
            // The flag is always written, so ReadXml always finds it; bool.ToString gives "True"
            // or "False".
            writer.WriteAttributeString("IsAllowedFunctionByDefault", IsAllowedFunctionByDefault.ToString());
        }
    }
}
