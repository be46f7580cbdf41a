/*
 * Holds a state (an optional id, name and description) and converts it to and from XML as
 * attributes on one element. Serialize and Deserialize pass through a lazily cached XmlSerializer,
 * which calls WriteXml and ReadXml on the root element. CmStateAction calls the same pair directly
 * for its CurrentState and TargetState children, so the element must carry attributes only.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    
    /// <summary>
    /// Represents CmState's info
    /// </summary>
    [Serializable()]
    public class CmState : IXmlSerializable
    {
        private static XmlSerializer _serializer;

        public CmState()
        {
        }

        /// <summary>
        /// GET or SET CmState's Description property 
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// GET or SET CmState's Name property 
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// GET or SET CmState's StateId property 
        /// </summary>
        public int? StateId { get; set; }
        
        private static XmlSerializer Serializer
        {
            get
            {
                // Constructed on first access and reused afterwards.
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(CmState));
                }

                return _serializer;
            }
        }
        
        /// <summary>
        /// Serializes current CmState object into an XML document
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
                // Without this rewind, ReadToEnd would begin at the end of the stream and return
                // an empty string.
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
        /// Serializes current CmState object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize()
        {
            return Serialize(System.Text.Encoding.UTF8);
        }
        
        /// <summary>
        /// Deserializes workflow markup into an CmState object
        /// </summary>
        /// <param name="xml">string workflow markup to deserialize</param>
        /// <param name="obj">Output CmState object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string xml, out CmState obj, out System.Exception exception)
        {
            // Wraps the throwing Deserialize: success gives true and the object, while any
            // exception gives false, a null obj and the exception itself.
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

        public static bool Deserialize(string xml, out CmState obj)
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static CmState Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                return ((CmState)(Serializer.Deserialize(XmlReader.Create(stringReader))));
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
            // Attributes are read from the current start tag; absent ones leave the properties as
            // they are.
            if ((reader.GetAttribute("StateId") != null)) 
            {
                // Parses with the current culture's number rules; text such as "x" throws
                // FormatException.
                this.StateId = int.Parse(reader.GetAttribute("StateId"));
            }
            if ((reader.GetAttribute("Name") != null)) 
            {
                this.Name = reader.GetAttribute("Name");
            }
            if ((reader.GetAttribute("Description") != null)) 
            {
                this.Description = reader.GetAttribute("Description");
            }
            // Moves past the element, which is complete when it has no children, so that
            // CmStateAction.ReadXml next sees the following sibling.
            reader.Read();
        }
        
        public void WriteXml(System.Xml.XmlWriter writer) 
        {
            if ((StateId != null)) 
            {
                // Written with the current culture's formatting, matching the int.Parse call in
                // ReadXml.
                writer.WriteAttributeString("StateId", StateId.Value.ToString());
            }
            // Empty strings are treated like null and not written, so a Description of "" reads
            // back as null.
            if ((!string.IsNullOrEmpty(Name))) 
            {
                writer.WriteAttributeString("Name", Name);
            }
            if ((!string.IsNullOrEmpty(Description))) 
            {
                writer.WriteAttributeString("Description", Description);
            }
        }
    }
}
