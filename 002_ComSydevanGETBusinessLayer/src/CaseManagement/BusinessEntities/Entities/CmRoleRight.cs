/*
 * Holds a role right that links one CmFunction to one CmRoleType under an optional id, and
 * converts it to and from XML. The id is an attribute of the root element. The function and role
 * type become child elements named Function and RoleType, whose attributes are written and read by
 * those classes' own WriteXml and ReadXml. Serialize and Deserialize go through a lazily built,
 * cached XmlSerializer that calls these two methods.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    
    /// <summary>
    /// Represents CmRoleRight's info
    /// </summary>
    [Serializable()]
    public class CmRoleRight : IXmlSerializable
    {
        [XmlIgnore()]
        private Interfaces.IRoleRight _roleRight;
        private static XmlSerializer _serializer;

        /// <summary>
        /// Both children start non-null, so WriteXml emits Function and RoleType elements for a new
        /// object. ReadXml keeps these defaults when a child element is missing.
        /// </summary>
        public CmRoleRight()
        {
            Function = new CmFunction();
            RoleType = new CmRoleType();
        }

        /// <summary>
        /// GET or SET CmRoleRight's Function property 
        /// </summary>
        public CmFunction Function { get; set; }
        /// <summary>
        /// GET or SET CmRoleRight's RoleRightId property 
        /// </summary>
        public int? RoleRightId { get; set; }
        /// <summary>
        /// GET or SET CmRoleRight's RoleType property 
        /// </summary>
        public CmRoleType RoleType { get; set; }
        
        private static XmlSerializer Serializer
        {
            get
            {
                // Created on first use, then reused for later calls.
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(CmRoleRight));
                }

                return _serializer;
            }
        }
        
        /// <summary>
        /// Serializes current CmRoleRight object into an XML document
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
                // The stream must be rewound before reading, or ReadToEnd would start at the end
                // and return nothing.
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
        /// Serializes current CmRoleRight object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize()
        {
            return Serialize(System.Text.Encoding.UTF8);
        }
        
        /// <summary>
        /// Deserializes workflow markup into an CmRoleRight object
        /// </summary>
        /// <param name="xml">string workflow markup to deserialize</param>
        /// <param name="obj">Output CmRoleRight object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string xml, out CmRoleRight obj, out System.Exception exception)
        {
            // On any failure obj stays null, and the caught exception is handed back along with
            // false.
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

        public static bool Deserialize(string xml, out CmRoleRight obj)
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static CmRoleRight Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                return ((CmRoleRight)(Serializer.Deserialize(XmlReader.Create(stringReader))));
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
            if ((reader.GetAttribute("RoleRightId") != null)) 
            {
                // Parsed before ReadStartElement, because the attributes can only be reached while
                // the reader is on the start tag.
                this.RoleRightId = int.Parse(reader.GetAttribute("RoleRightId").ToString(CultureInfo.InvariantCulture));
            }
            // Steps into the element's content so the checks below see the first child.
            reader.ReadStartElement();
            // Children are matched in the order WriteXml writes them: Function, then RoleType.
            // Each child's ReadXml reads its attributes and moves past the child, leaving the
            // reader on the next sibling. Example: <CmRoleRight RoleRightId="5"><Function
            // FunctionId="2" IsAllowedFunctionByDefault="True" /><RoleType RoleTypeId="3"
            // /></CmRoleRight> yields ids 5, 2 and 3.
            if (reader.IsStartElement("Function"))
            {
                var item = new CmFunction();
                item.ReadXml(reader);
                this.Function = item;
            }
            if (reader.IsStartElement("RoleType"))
            {
                var item = new CmRoleType();
                item.ReadXml(reader);
                this.RoleType = item;
            }
            // Consumes the closing CmRoleRight tag that remains after the last child.
            reader.Read();
        }
        
        public void WriteXml(System.Xml.XmlWriter writer) 
        {
            // Attributes must come before the first child's WriteStartElement, because an
            // XmlWriter cannot add attributes to an element once its content has started.
            if ((this.RoleRightId != null)) 
            {
                writer.WriteAttributeString("RoleRightId", RoleRightId.Value.ToString(CultureInfo.InvariantCulture));
            }
            if (this.Function != null)
            {
                // Wrapping the call in a Function element gives CmFunction.WriteXml, which writes
                // only attributes, an element to put them on.
                writer.WriteStartElement("Function");
                this.Function.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (this.RoleType != null)
            {
                writer.WriteStartElement("RoleType");
                this.RoleType.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
}
