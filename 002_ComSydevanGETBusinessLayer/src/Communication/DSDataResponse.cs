/*
 * Carries a server response to an event as either a DataSet or an exception, together with a
 * status, an isolation status, a duration, an extra integer, a seat-reclaimed flag and a message,
 * and writes and reads all of it as XML by hand. The two building constructors fill the fields and
 * raise the response-created event with their tag. The parameterless one is left for
 * deserialization, where ReadXml fills the fields and raises the deserialized event instead.
 * WriteXml and ReadXml must agree on one layout: attributes on the response element, then an
 * optional Notifications block, a required Msg element, and last either Exception or
 * DataSetContent depending on the status. Notifications are kept by the base class and reached
 * through Notifications and AddNotification.
 */
using System;
using System.Xml;
using System.Data;
using System.Xml.Serialization;
using System.Globalization;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.BusinessLayer.Communication
{
    /// <summary>DataSet response to an Event</summary>
    [XmlRoot(IsNullable = false)]
    public class DSDataResponse : EventResponseBase, IDataResponse, IXmlSerializable
    {
        #region Serialization constants
        /// <summary>
        /// Attribute and element names of the XML layout, shared by ReadXml and WriteXml, so
        /// renaming one changes what both sides write and expect.
        /// </summary>
        const String xmlAttrStatus = "status";
        const String xmlAttrIsolationStatus = "isolation";
        const String xmlAttrDuration = "dur";
        const String xmlAttrExtraValue = "xval";
        const String xmlAttrType = "type";
        const String xmlElmtMessage = "Msg";
        const String xmlElmtException = "Exception";
        const String xmlElmtContent = "DataSetContent";
        const String xmlElmtNotification = "Notification";
        const String xmlElmtNotifications = "Notifications";
        const String xmlAttrNotifCount = "count";
        const String xmlAttrSeatReclaimed = "reclaim";
        #endregion

        #region Instance members
        DataSet ds;
        ResponseStatus status;
        ResponseIsolationStatus isolation;
        String message;
        Exception ex;
        /// <summary>
        /// Written as a tick count, so a 1.5 second duration travels as 15000000.
        /// </summary>
        TimeSpan duration;
        int extraValue;
        bool seatReclaimed;
        #endregion

        #region Constructors
        /// <summary>Default constructor, used by serialziation subsystem</summary>
        public DSDataResponse()
            : base()
        {
            // Starting values for a response that ReadXml will fill; isolation stays NoStatus and
            // extraValue stays 0 when the XML omits their optional attributes.
            status = ResponseStatus.Unknown;
            isolation = ResponseIsolationStatus.NoStatus;
            ds = null;
            message = null;
            ex = null;
            duration = new TimeSpan();
            extraValue = 0;
        }

        /// <summary>Building constructor</summary>
        public DSDataResponse(ResponseStatus status, ResponseIsolationStatus isolation, DataSet ds, TimeSpan duration, String message, int extraValue, bool seatReclaimed, object tag)
            : base()
        {
            // Only the exception constructor may give the Exception status, and it also stores the
            // exception object; rejecting it here means this constructor never builds an Exception
            // response without one.
            if (status == ResponseStatus.Exception)
                throw new ArgumentException("Status cannot be Exception within this constructor");
            this.ds = ds;
            this.status = status;
            this.isolation = isolation;
            this.message = message;
            this.duration = duration;
            this.extraValue = extraValue;
            this.seatReclaimed = seatReclaimed;
            // raise the response created event
            RaiseResponseCreatedEvent(tag);
        }

        /// <summary>Exception constructor</summary>
        public DSDataResponse(Exception inex, TimeSpan duration, String message, Boolean seatReclaimed, object tag)
            : base()
        {
            // The status is always Exception and there is no DataSet, so HasContent is false;
            // isolation and extraValue are not set here and keep their field defaults.
            status = ResponseStatus.Exception;
            ex = inex;
            ds = null;
            this.message = message;
            this.duration = duration;
            this.seatReclaimed = seatReclaimed;
            // raise the response created event
            RaiseResponseCreatedEvent(tag);
        }

        /// <summary>Override the status values</summary>
        public void InitializeError(ResponseStatus status, String message, Exception ex)
        {
            // Replaces status, message and exception after construction, without touching the
            // DataSet or raising any event.
            this.status = status;
            this.message = message;
            this.ex = ex;
        }
        #endregion

        #region Read-only accessors
        [XmlIgnore]
        public String Message { get { return this.message; } }
        [XmlIgnore]
        public int ExtraValue { get { return extraValue; } }
        [XmlIgnore]
        public ResponseStatus Status { get { return status; } }
        [XmlIgnore]
        public bool HasContent { get { return ds != null; } }
        [XmlIgnore]
        public Exception Exception { get { return ex; } }
        [XmlIgnore]
        public TimeSpan Duration { get { return duration; } }
        [XmlIgnore]
        public bool SeatReclaimed { get { return seatReclaimed; } }
        [XmlIgnore]
        public DataSet DataSet { get { return ds; } }
        #endregion

        #region IXmlSerializable Membres
        /// <summary>
        /// Returning null is the usual IXmlSerializable choice; the layout is fixed by ReadXml and
        /// WriteXml alone.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }
        /// <summary>
        /// Expects the reader on the response start tag, because the attributes are read before
        /// ReadStartElement moves inside; status and dur are required, and a missing one makes
        /// Enum.Parse or long.Parse throw on null.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // start
            this.status = (ResponseStatus)Enum.Parse(typeof(ResponseStatus), reader.GetAttribute(xmlAttrStatus));
            this.duration = TimeSpan.FromTicks(long.Parse(reader.GetAttribute(xmlAttrDuration)));
            // A missing reclaim attribute means false; isolation and xval are optional too, but
            // when absent they keep whatever the fields already hold.
            if (reader.GetAttribute(xmlAttrSeatReclaimed) != null)
                this.seatReclaimed = bool.Parse(reader.GetAttribute(xmlAttrSeatReclaimed));
            else
                this.seatReclaimed = false;
            if (reader.GetAttribute(xmlAttrIsolationStatus) != null)
                this.isolation = (ResponseIsolationStatus)Enum.Parse(typeof(ResponseIsolationStatus), reader.GetAttribute(xmlAttrIsolationStatus));
            if (reader.GetAttribute(xmlAttrExtraValue) != null)
                this.extraValue = int.Parse(reader.GetAttribute(xmlAttrExtraValue));
            // Notification
            reader.ReadStartElement();
            // read notifs
            if (reader.Name == xmlElmtNotification)
            {
                // An empty Notification element stands for no notifications and is simply stepped
                // over.
                if (reader.IsEmptyElement)
                    // no notifications
                    reader.Read();
                else
                {
                    // a single notification
                    Notification notif = new Notification();
                    notif.ReadXml(reader);
                    // add it to the list
                    this.AddNotification(notif, null);
                }
            }
            else if (reader.Name == xmlElmtNotifications)
            {
                // a set of notifications
                int count = int.Parse(reader.GetAttribute(xmlAttrNotifCount));
                // Moves to the first Notification child; the loop then reads exactly the number
                // given in the count attribute, handing the reader to Notification.ReadXml each
                // time.
                reader.ReadToDescendant(xmlElmtNotification);
                for (int i = 0; i < count; i++)
                {
                    Notification notif = new Notification();
                    notif.ReadXml(reader);
                    // add it to the list
                    this.AddNotification(notif, null);
                }
                // Consumes the closing Notifications tag so the reader reaches Msg.
                reader.ReadEndElement();
            }
            // Message
            if (reader.Name != xmlElmtMessage)
                throw new XmlException("<Msg> element required");
            // An empty Msg element, which WriteXml produces for a null message, reads back as
            // null; otherwise ReadString stops on the closing tag, which the following Read steps
            // over.
            if (!reader.IsEmptyElement)
            {
                this.message = reader.ReadString();
            }
            else
                this.message = null;
            // read to next element
            reader.Read();
            // The status read from the attributes decides which of the two final elements must
            // follow.
            if (this.status == ResponseStatus.Exception)
            {
                #region Exception
                // exception element
                if (reader.Name != xmlElmtException)
                    throw new XmlException("<Exception> element required");
                String exType = reader.GetAttribute(xmlAttrType);
                // rebuild the exception from its message
                this.ex = new Exception(reader.ReadString());
                reader.ReadEndElement();
                #endregion
            }
            else
            {
                #region Dataset
                // dataset element
                if (reader.Name != xmlElmtContent)
                    throw new XmlException("<DataSet> element required");

                // A non-empty DataSetContent wraps one DataSet serialized by XmlSerializer, as
                // WriteXml writes it.
                if (!reader.IsEmptyElement)
                {
                    XmlSerializer dsSerializer = new XmlSerializer(typeof(DataSet));
                    reader.ReadStartElement();
                    this.ds = dsSerializer.Deserialize(reader) as DataSet;
                    if (reader.IsEmptyElement)
                        reader.Read();
                    else
                        reader.ReadEndElement();
                }
                else
                {
                    this.ds = null;
                    reader.Read();
                }
                #endregion
            }
            // Consumes the response element's own closing tag, leaving the reader after the whole
            // response.
            reader.ReadEndElement();
            // raise response deserialized event
            RaiseResponseDeserializedEvent();
        }

        /// <summary>
        /// Attributes go on the element the serializer has already opened, so they must all be
        /// written before the first child element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // start
            writer.WriteAttributeString(xmlAttrStatus, this.status.ToString());
            writer.WriteAttributeString(xmlAttrIsolationStatus, this.isolation.ToString());
            // Duration as a tick count; ReadXml rebuilds it with TimeSpan.FromTicks.
            writer.WriteAttributeString(xmlAttrDuration, duration.Ticks.ToString());
            writer.WriteAttributeString(xmlAttrExtraValue, String.Format("{0}", this.extraValue));
            // Gives True or False, which bool.Parse reads back.
            writer.WriteAttributeString(xmlAttrSeatReclaimed, this.seatReclaimed.ToString(CultureInfo.InvariantCulture));
            // Notifications
            if (this.Notifications.Count != 0)
            {
                // Nothing is written when there are no notifications; otherwise the Notifications
                // wrapper always carries a count, even for a single notification, and ReadXml uses
                // that count as its loop bound.
                writer.WriteStartElement(xmlElmtNotifications);
                writer.WriteAttributeString(xmlAttrNotifCount, this.Notifications.Count.ToString());
                foreach (Notification notif in Notifications)
                {
                    writer.WriteStartElement(xmlElmtNotification);
                    notif.WriteXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            // Message
            writer.WriteStartElement(xmlElmtMessage);
            // A null message leaves Msg empty, which ReadXml turns back into null.
            if (message != null)
                writer.WriteString(this.message);
            writer.WriteEndElement();
            // The Exception element is written only when the status is Exception and an exception
            // object is present; every other response gets a DataSetContent element, possibly
            // empty.
            if ((this.status == ResponseStatus.Exception) && (ex != null))
            {
                #region Exception
                if (ex != null)
                {
                    // write exception type and message to xml
                    writer.WriteStartElement(xmlElmtException);
                    writer.WriteAttributeString(xmlAttrType, ex.GetType().FullName);
                    writer.WriteString(ex.Message);
                    // A full end tag keeps the element from collapsing to a self-closing tag when
                    // the message is empty, so there is always an explicit closing tag for
                    // ReadEndElement on the read side.
                    writer.WriteFullEndElement();
                }
                #endregion
            }
            else
            {
                #region Dataset
                // write dataset
                writer.WriteStartElement(xmlElmtContent);
                // With no DataSet the element stays empty, which ReadXml reads back as a null
                // DataSet.
                if (ds != null)
                {
                    XmlSerializer dsSerializer = new XmlSerializer(typeof(DataSet));
                    dsSerializer.Serialize(writer, ds);
                }
                writer.WriteEndElement();
                #endregion
            }
        }
        #endregion
    }

    /// <summary>Dummy data response</summary>
    public class DummyDataResponse : DataResponse<DummyDataResponse.DummyContent>
    {
        /// <summary>Dummy response content</summary>
        public class DummyContent : IXmlSerializable
        {
            /// <summary>
            /// Content that serializes to a single empty DummyContent element and carries no data.
            /// </summary>
            public DummyContent() { }
            #region IXmlSerializable Membres
            public System.Xml.Schema.XmlSchema GetSchema()
            {
                return null;
            }
            public void ReadXml(System.Xml.XmlReader reader)
            {
                // Reads that element and moves past it; any text inside is discarded.
                reader.ReadElementString("DummyContent");
            }
            public void WriteXml(System.Xml.XmlWriter writer)
            {
                writer.WriteElementString("DummyContent", null);
            }
            #endregion
        }
    }
}
