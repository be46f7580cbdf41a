/*
 * Holds a role type (an optional id, name and description) and converts it to and from XML,
 * storing all three values as attributes on a single element. Serialize and Deserialize use a
 * lazily cached XmlSerializer, which invokes WriteXml and ReadXml on the root element. CmRoleRight
 * and CmStateAction call the same two methods directly for their nested RoleType elements, so the
 * element must stay attribute-only.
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
    /// Represents CmRoleType's info
    /// </summary>
    [Serializable()]
    public class CmRoleType : IXmlSerializable
    {
        private static XmlSerializer _serializer;

        public CmRoleType()
        {
        }

        /// <summary>
        /// GET or SET CmRoleType's Description property 
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// GET or SET CmRoleType's Name property 
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// GET or SET CmRoleType's RoleTypeId property 
        /// </summary>
        public int? RoleTypeId { get; set; }
        
        private static XmlSerializer Serializer
        {
            get
            {
                // Built once on first access, then shared by all calls.
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(CmRoleType));
                }

                return _serializer;
            }
        }
        
        /// <summary>
        /// Serializes current CmRoleType object into an XML document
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
                // Rewinds the stream so ReadToEnd returns the written XML from its first byte.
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
        /// Serializes current CmRoleType object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize()
        {
            return Serialize(System.Text.Encoding.UTF8);
        }
        
        /// <summary>
        /// Deserializes workflow markup into an CmRoleType object
        /// </summary>
        /// <param name="xml">string workflow markup to deserialize</param>
        /// <param name="obj">Output CmRoleType object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string xml, out CmRoleType obj, out System.Exception exception)
        {
            // Returns false instead of throwing. On failure, for example with malformed XML, obj
            // is null and exception holds the cause.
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

        public static bool Deserialize(string xml, out CmRoleType obj)
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static CmRoleType Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                // The XmlSerializer positions on the root element and calls ReadXml there; the
                // cast yields the object it created.
                return ((CmRoleType)(Serializer.Deserialize(XmlReader.Create(stringReader))));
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
            // Each missing attribute leaves the matching property untouched, so an element with no
            // attributes gives an object whose three values are all null.
            if ((reader.GetAttribute("RoleTypeId") != null)) 
            {
                // Non-numeric or out-of-range text makes int.Parse throw; for example,
                // "3000000000" overflows Int32 and raises OverflowException.
                this.RoleTypeId = int.Parse(reader.GetAttribute("RoleTypeId").ToString(CultureInfo.InvariantCulture));
            }
            if ((reader.GetAttribute("Name") != null)) 
            {
                this.Name = reader.GetAttribute("Name");
            }
            if ((reader.GetAttribute("Description") != null)) 
            {
                this.Description = reader.GetAttribute("Description");
            }
            // Advances past this element so that a caller such as CmRoleRight.ReadXml finds the
            // next sibling; any child content would be left unread.
            reader.Read();
        }
        
        public void WriteXml(System.Xml.XmlWriter writer) 
        {
            // When every value is null or empty, no attribute is written; the result is still a
            // valid empty element that ReadXml accepts.
            if ((RoleTypeId != null)) 
            {
                writer.WriteAttributeString("RoleTypeId", RoleTypeId.Value.ToString(CultureInfo.InvariantCulture));
            }
            // An empty Name is not written, so it reads back as null.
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
