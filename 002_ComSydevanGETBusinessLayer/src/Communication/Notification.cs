/*
 * Carries one server notification: a type, a title, an optional text and a timestamp, plus a local
 * read flag. Two notifications are equal when their type and title match, whatever their time,
 * text or read flag. The XML form puts type and time in attributes and title and text in child
 * elements. The caller writes the enclosing element, and ReadXml consumes its end tag.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Globalization;

namespace Com.Sydevan.GET.BusinessLayer.Communication
{
    /// <summary>Represents an informational notification from the server, to be displayed on GUI</summary>
    public sealed class Notification : IXmlSerializable
    {
        #region Serialization constants
        const String _xmlAttrWhen = "when";
        const String _xmlAttrType = "type";
        const String _xmlElementTitle = "Title";
        const String _xmlElementText = "Text";
        #endregion

        #region Instance members

        DateTime when;
        String title;
        String text;
        NotificationType type;
        bool read;

        /// <summary>Default constructor, used by serialziation subsystem</summary>
        public Notification()
        {
            this.text = null;
            this.title = null;
            // A notification built this way stays at MinValue and None until ReadXml fills it.
            this.when = DateTime.MinValue;
            this.type = NotificationType.None;
        }

        /// <summary>Building constructor</summary>
        public Notification(NotificationType type, String title, String text)
        {
            this.type = type;
            this.text = text;
            this.title = title;
            // Stamped with local time at construction.
            this.when = DateTime.Now;
        }

        public Notification Clone()
        {
            // The private setters are reached through the initializer. Read is not set, so the
            // clone starts unread.
            Notification n = new Notification() {
                Text = this.Text,
                Title = this.Title,
                When = this.When,
                NotificationType = NotificationType,
            };
            return n;
        }

        #endregion

        #region Standard overrides
        public override String ToString()
        {
            return String.Format("{0}: {1}", NotificationType, Title);
        }
        public override int GetHashCode()
        {
            // Built from the same two fields Equals compares, so equal notifications hash alike.
            return NotificationType.GetHashCode()
                ^ this.Title.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // An exact type check; because Notification is sealed, it only rejects other types.
            if (obj.GetType() != typeof(Notification))
                return false;
            Notification n = obj as Notification;
            return n.NotificationType == this.NotificationType
                    && n.Title == this.Title;
        }
        #endregion

        /// <summary>
        /// Held only in memory: it is neither serialized nor part of equality.
        /// </summary>
        public bool Read
        {
            get
            {
                return read;
            }
            set
            {
                read = value;
            }
        }

        #region IXmlSerializable Membres

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Time is parsed with invariant culture to match WriteXml. The type text must name a
            // NotificationType member, or Enum.Parse throws.
            this.when = DateTime.Parse(reader.GetAttribute(_xmlAttrWhen), CultureInfo.InvariantCulture);
            this.type = (NotificationType)Enum.Parse(typeof(NotificationType), reader.GetAttribute(_xmlAttrType));
            // read to title
            reader.ReadToDescendant(_xmlElementTitle);
            // An empty Title element has no end tag, so one Read skips it instead of ReadString
            // plus ReadEndElement, and the title stays null.
            if (!reader.IsEmptyElement)
            {
                this.title = reader.ReadString();
                reader.ReadEndElement();
            }
            else
            {
                reader.Read();
            }
            // read to text element
            if (reader.Name == _xmlElementText)
            {
                // Text is optional. If the next node is not Text, this block is skipped and the
                // reader already sits on the closing tag that the final ReadEndElement consumes.
                if (!reader.IsEmptyElement)
                {
                    this.text = reader.ReadString();
                    reader.ReadEndElement();
                }
                else
                {
                    reader.Read();
                }
            }
            // end element
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString(_xmlAttrType, this.NotificationType.ToString());
            // The invariant format written here keeps whole seconds but not fractions of a second,
            // so a round trip can shift When slightly.
            writer.WriteAttributeString(_xmlAttrWhen, this.when.ToString(CultureInfo.InvariantCulture));
            writer.WriteStartElement(_xmlElementTitle);
            writer.WriteString(this.Title);
            writer.WriteEndElement();
            writer.WriteStartElement(_xmlElementText);
            writer.WriteString(this.Text);
            writer.WriteEndElement();
        }
        #endregion

        #region properties

        public NotificationType NotificationType
        {
            get { return type; }
            private set { type = value; }
        }

        public DateTime When
        {
            get { return when; }
            private set { when = value; }
        }

        public String Title
        {
            get { return title; }
            private set { title = value; }
        }

        public String Text
        {
            get { return text; }
            private set { text = value; }
        }

        #endregion
    }

}
