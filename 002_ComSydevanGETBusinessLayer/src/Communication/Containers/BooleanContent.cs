using Com.Sydevan.GET.BusinessLayer.Communication;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Globalization;

namespace Com.Sydevan.GET.BusinessLayer.Communication.Containers
{
    /// <summary>
    /// Utility container to serialize a single boolean
    /// </summary>
    public class BooleanContent : System.Xml.Serialization.IXmlSerializable
    {
        private bool content;
        
        /// <summary>
        /// Constructs the BooleanContent with a false content
        /// </summary>
        public BooleanContent()
        {
            this.content = false;
        }

        /// <summary>
        /// Constructs a BooleanContent with the provided content
        /// </summary>
        /// <param name="value"></param>
        public BooleanContent(bool value)
        {
            this.content = value;
        }

        /// <summary>
        /// Holds the content of this BooleanContent
        /// </summary>
        public bool Value
        {
            get
            {
                return this.content;
            }
            protected set
            {
                this.content = value;
            }
        }

        #region IXmlSerializable Members

        /// <summary>
        /// XmlSchema generation handler
        /// </summary>
        /// <returns></returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// XmlSerializer deserialization handler
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // The element's text must be "True" or "False", in any case; an empty element makes
            // bool.Parse throw.
            this.content = bool.Parse(reader.ReadString());
        }

        /// <summary>
        /// XmlSerializer serialization handler
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Boolean formatting ignores culture, so this always writes "True" or "False".
            writer.WriteString(this.content.ToString(CultureInfo.InvariantCulture));
        }

        #endregion
    }
}
