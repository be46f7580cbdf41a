/*
 * Holds one state action and converts it to and from XML. It has an optional id, two optional ids
 * of following state actions, a deleted flag, and four nested objects: action, role type, current
 * state and target state. Scalar values become attributes of the root element, and each nested
 * object becomes a child element whose attributes are handled by that class's own WriteXml and
 * ReadXml. Serialize and Deserialize go through a lazily cached XmlSerializer that calls WriteXml
 * and ReadXml on the root element. ReadXml expects the children in the same order WriteXml writes
 * them.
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
    /// Represents CmStateAction's info
    /// </summary>
    [Serializable()]
    public class CmStateAction : IXmlSerializable
    {
        [XmlIgnore()]
        private Interfaces.IStateAction _stateAction;
        private static XmlSerializer _serializer;

        /// <summary>
        /// Every nested object starts non-null, so WriteXml emits all four child elements for a
        /// fresh object. ReadXml keeps these defaults for any child it does not find.
        /// </summary>
        public CmStateAction()
        {
            RoleType = new CmRoleType();
            Action = new CmAction();
            CurrentState = new CmState();
            TargetState = new CmState();
            RoleType = new CmRoleType();
        }

        /// <summary>
        /// GET or SET CmStateAction's StateActionId property 
        /// </summary>
        public int? StateActionId { get; set; }
        /// <summary>
        /// GET or SET CmStateAction's NextFirstStateAction property 
        /// </summary>
        public int? NextFirstStateAction { get; set; }
        /// <summary>
        /// GET or SET CmStateAction's NextSecondStateAction property 
        /// </summary>
        public int? NextSecondStateAction { get; set; }
        /// <summary>
        /// GET or SET CmStateAction's Deleted property 
        /// </summary>
        public bool Deleted { get; set; }
        /// <summary>
        /// GET or SET CmStateAction's Action property 
        /// </summary>
        public CmAction Action { get; set; }
        /// <summary>
        /// GET or SET CmStateAction's RoleType property 
        /// </summary>
        public CmRoleType RoleType { get; set; }
        /// <summary>
        /// GET or SET CmStateAction's CurrentState property 
        /// </summary>
        public CmState CurrentState { get; set; }
        /// <summary>
        /// GET or SET CmStateAction's TargetState property 
        /// </summary>
        public CmState TargetState { get; set; }
        
        private static XmlSerializer Serializer
        {
            get
            {
                // Built on first use and cached in the static field for every later call.
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(CmStateAction));
                }

                return _serializer;
            }
        }
        
        /// <summary>
        /// Serializes current CmStateAction object into an XML document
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
                // Rewinds so the reader starts from the beginning of what the XmlWriter put into
                // the stream.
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
        /// Serializes current CmStateAction object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize()
        {
            // Uses UTF-8 when no encoding is given.
            return Serialize(System.Text.Encoding.UTF8);
        }
        
        /// <summary>
        /// Deserializes workflow markup into an CmStateAction object
        /// </summary>
        /// <param name="xml">string workflow markup to deserialize</param>
        /// <param name="obj">Output CmStateAction object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string xml, out CmStateAction obj, out System.Exception exception)
        {
            // Both outputs are set up front, so a failure reports false with obj null. Any
            // exception, including one from a nested ReadXml, is returned in exception.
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

        public static bool Deserialize(string xml, out CmStateAction obj)
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static CmStateAction Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                return ((CmStateAction)(Serializer.Deserialize(XmlReader.Create(stringReader))));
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
            // All four scalar attributes must be read here, before ReadStartElement moves the
            // reader off the start tag where they are stored.
            if ((reader.GetAttribute("StateActionId") != null)) 
            {
                this.StateActionId = int.Parse(reader.GetAttribute("StateActionId").ToString(CultureInfo.InvariantCulture));
            }
            if ((reader.GetAttribute("NextFirstStateAction") != null)) 
            {
                this.NextFirstStateAction = int.Parse(reader.GetAttribute("NextFirstStateAction").ToString(CultureInfo.InvariantCulture));
            }
            if ((reader.GetAttribute("NextSecondStateAction") != null)) 
            {
                this.NextSecondStateAction = int.Parse(reader.GetAttribute("NextSecondStateAction").ToString(CultureInfo.InvariantCulture));
            }
            if ((reader.GetAttribute("Deleted") != null)) 
            {
                // bool.Parse accepts "True" or "False" in any case; any other text throws
                // FormatException.
                this.Deleted = bool.Parse(reader.GetAttribute("Deleted"));
            }
            // Steps into the element's content; the checks below then test the next node against
            // each child name.
            reader.ReadStartElement();
            // The Action element is handed to CmAction.ReadXml, which must leave the reader past
            // that element for the RoleType check to match.
            if (reader.IsStartElement("Action"))
            {
                var item = new CmAction();
                item.ReadXml(reader);
                this.Action = item;
            }
            if (reader.IsStartElement("RoleType"))
            {
                var item = new CmRoleType();
                item.ReadXml(reader);
                this.RoleType = item;
            }
            // CurrentState and TargetState share the CmState type and are told apart only by
            // element name and position. Example: the children <Action .../><RoleType
            // RoleTypeId="3" /><CurrentState StateId="1" /><TargetState StateId="2" /> give
            // CurrentState.StateId 1 and TargetState.StateId 2.
            if (reader.IsStartElement("CurrentState"))
            {
                var item = new CmState();
                item.ReadXml(reader);
                this.CurrentState = item;
            }
            if (reader.IsStartElement("TargetState"))
            {
                var item = new CmState();
                item.ReadXml(reader);
                this.TargetState = item;
            }
            // Requires the reader to be on the closing CmStateAction tag. A child that the checks
            // above did not match, such as one out of order, makes it throw XmlException.
            reader.ReadEndElement();
        }
        
        public void WriteXml(System.Xml.XmlWriter writer) 
        {
            // Attributes are written before the first WriteStartElement, because once a child
            // element starts, no more attributes can be added to this element.
            if ((StateActionId != null)) 
            {
                writer.WriteAttributeString("StateActionId", StateActionId.Value.ToString());
            }
            if ((NextFirstStateAction != null)) 
            {
                writer.WriteAttributeString("NextFirstStateAction", NextFirstStateAction.Value.ToString());
            }
            if ((NextSecondStateAction != null)) 
            {
                writer.WriteAttributeString("NextSecondStateAction", NextSecondStateAction.Value.ToString());
            }
            // Deleted is always written, so ReadXml always sees it.
            writer.WriteAttributeString("Deleted", Deleted.ToString());
            // The child order here (Action, RoleType, CurrentState, TargetState) is the order
            // ReadXml checks; changing only one side breaks reading.
            if (this.Action != null)
            {
                writer.WriteStartElement("Action");
                this.Action.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (this.RoleType != null)
            {
                writer.WriteStartElement("RoleType");
                this.RoleType.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (this.CurrentState != null)
            {
                // Each nested object writes only its attributes, so the wrapping element gives
                // them a named place to sit.
                writer.WriteStartElement("CurrentState");
                this.CurrentState.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (this.TargetState != null)
            {
                writer.WriteStartElement("TargetState");
                this.TargetState.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
}
