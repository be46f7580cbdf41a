using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.Communication
{
    /// <summary>
    /// Represents a DataResponse object that is able to serialize and deserialize itself as xml
    /// </summary>
    /// <typeparam name="T">Object type serialized in the response</typeparam>
    [XmlRoot(IsNullable = false)]
    public class DataResponse<T> : EventResponseBase, IDataResponse, IXmlSerializable
        where T : IXmlSerializable
    {
        private const string xmlAttrStatus = "status";
        private const string xmlAttrIsolationStatus = "isolation";
        private const string xmlAttrDuration = "dur";
        private const string xmlAttrExtraValue = "xval";
        private const string xmlAttrType = "type";
        private const string xmlElmtMessage = "Msg";
        private const string xmlElmtException = "Exception";
        private const string xmlElmtContent = "Content";
        private const string xmlElmtNotification = "Notification";
        private const string xmlElmtNotifications = "Notifications";
        private const string xmlAttrNotifCount = "count";
        private const string xmlAttrSeatReclaimed = "reclaim";

        private T content;
        private ResponseStatus status;
        private ResponseIsolationStatus isolation;
        private string message;
        private Exception ex;
        private TimeSpan duration;
        private int extraValue;
        private bool seatReclaimed;

        /// <summary>
        /// Default constructor
        /// </summary>
        public DataResponse()
            : base()
        {
            this.status = ResponseStatus.Unknown;
            this.isolation = ResponseIsolationStatus.NoStatus;
            this.content = default(T);
            this.message = null;
            this.ex = null;
            this.duration = new TimeSpan(0);
            this.extraValue = 0;
        }

        /// <summary>
        /// Initializes a new DataResponse
        /// </summary>
        /// <param name="status">Status value of the data response (not Exception)</param>
        /// <param name="content">Content of the data response</param>
        /// <param name="duration">Execution duration</param>
        /// <param name="message">Response message</param>
        /// <param name="extraValue">An extra status value related to the response (specific to method)</param>
        /// <param name="tag">A response tag that is passed to response events</param>
        public DataResponse(ResponseStatus status, ResponseIsolationStatus isolation, T content, TimeSpan duration, string message, int extraValue, bool seatReclaimed, object tag)
        {
            if (status == ResponseStatus.Exception)
            {
                throw new ArgumentException("Status cannot be Exception within this constructor");
            }

            this.content = content;
            this.status = status;
            this.isolation = isolation;
            this.message = message;
            this.duration = duration;
            this.extraValue = extraValue;
            this.seatReclaimed = seatReclaimed;
            this.RaiseResponseCreatedEvent(tag);
        }

        /// <summary>
        /// Initializes a new DataResponse
        /// </summary>
        /// <param name="inex">Exception thrown</param>
        /// <param name="duration">Execution duration</param>
        /// <param name="message">Response message</param>
        /// <param name="tag">A response tag that is passed to response events</param>
        public DataResponse(Exception inex, TimeSpan duration, string message, bool seatReclaimed, object tag)
        {
            this.status = ResponseStatus.Exception;
            this.ex = inex;
            this.content = default(T);
            this.message = message;
            this.duration = duration;
            this.seatReclaimed = seatReclaimed;
            this.RaiseResponseCreatedEvent(tag);
        }

        /// <summary>
        /// Gets whether the seat has been reclaimed
        /// </summary>
        [XmlIgnore]
        public bool SeatReclaimed
        {
            get { return this.seatReclaimed; }
        }

        /// <summary>
        /// Gets the extra value as stored in the response
        /// </summary>
        [XmlIgnore]
        public int ExtraValue { get { return this.extraValue; } }

        /// <summary>
        /// Gets the response status
        /// </summary>
        [XmlIgnore]
        public ResponseStatus Status
        {
            get
            {
                return this.status;
            }
        }

        /// <summary>
        /// Gets the response content
        /// </summary>
        [XmlIgnore]
        public T Content
        {
            get
            {
                return this.content;
            }
        }

        /// <summary>
        /// Gets whether the response has content
        /// </summary>
        [XmlIgnore]
        public bool HasContent
        {
            get
            {
                return this.content != null;
            }
        }

        /// <summary>
        /// Get the response message
        /// </summary>
        [XmlIgnore]
        public string Message
        {
            get { return this.message; }
        }

        /// <summary>
        /// Gets the thrown exception body in the case it has thrown and you are on the client side
        /// If the response is exception and you are on the server side gets the former exception you sent
        /// </summary>
        [XmlIgnore]
        public Exception Exception
        {
            get { return this.ex; }
        }

        /// <summary>
        /// Gets the amount of time the response took on serverside to process the request
        /// </summary>
        [XmlIgnore]
        public TimeSpan Duration
        {
            get { return this.duration; }
        }

        /// <summary>
        /// Gets whether the response has notifications
        /// </summary>
        [XmlIgnore]
        public bool HasNotifications
        {
            get { return this.Notifications.Count > 0; }
        }

        /// <summary>
        /// Gets the transaction isolation level on the server
        /// </summary>
        [XmlIgnore]
        public ResponseIsolationStatus IsolationStatus
        {
            get { return this.isolation; }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Converts an xml data response to a DataResponse object
        /// </summary>
        /// <param name="reader">Xml data response reader</param>
        public void ReadXml(XmlReader reader)
        {
            this.status = (ResponseStatus)Enum.Parse(typeof(ResponseStatus), reader.GetAttribute(DataResponse<T>.xmlAttrStatus));
            this.duration = TimeSpan.FromTicks(long.Parse(reader.GetAttribute(DataResponse<T>.xmlAttrDuration)));

            if (reader.GetAttribute(DataResponse<T>.xmlAttrSeatReclaimed) != null)
            {
                this.seatReclaimed = bool.Parse(reader.GetAttribute(DataResponse<T>.xmlAttrSeatReclaimed));
            }
            else
            {
                this.seatReclaimed = false;
            }

            if (reader.GetAttribute(DataResponse<T>.xmlAttrIsolationStatus) != null)
            {
                this.isolation = (ResponseIsolationStatus)Enum.Parse(typeof(ResponseIsolationStatus), reader.GetAttribute(DataResponse<T>.xmlAttrIsolationStatus));
            }


            if (reader.GetAttribute(DataResponse<T>.xmlAttrExtraValue) != null)
            {
                this.extraValue = int.Parse(reader.GetAttribute(DataResponse<T>.xmlAttrExtraValue));
            }

            string valueTypeFromAttr = reader.GetAttribute(DataResponse<T>.xmlAttrType);

            reader.ReadStartElement();

            if (reader.Name == DataResponse<T>.xmlElmtNotification)
            {
                // There is only one notification
                if (!reader.IsEmptyElement)
                {
                    Notification notif = new Notification();
                    notif.ReadXml(reader);
                    this.AddNotification(notif, null);
                }
                else
                {
                    reader.Read();
                }
            }
            else if (reader.Name == DataResponse<T>.xmlElmtNotifications)
            {
                // There are multiple notifications
                int notifcount = int.Parse(reader.GetAttribute(DataResponse<T>.xmlAttrNotifCount));
                reader.ReadToDescendant(DataResponse<T>.xmlElmtNotification);
                for (int i = 0; i < notifcount; ++i)
                {
                    Notification notif = new Notification();
                    notif.ReadXml(reader);
                    this.AddNotification(notif, null);
                }

                reader.ReadEndElement();
            }

            if (reader.Name != DataResponse<T>.xmlElmtMessage)
            {
                throw new XmlException("<Msg> element required");
            }

            if (!reader.IsEmptyElement)
            {
                this.message = reader.ReadString();
            }
            else
            {
                this.message = null;
            }
            reader.Read();

            if (this.status == ResponseStatus.Exception)
            {
                if (reader.Name != DataResponse<T>.xmlElmtException)
                {
                    throw new XmlException("<Exception> element required");
                }
                string exptype = reader.GetAttribute(DataResponse<T>.xmlAttrType);
                // We can actually deserialize the exception!
                byte[] exsrc = Convert.FromBase64String(reader.ReadString());
                MemoryStream exstream = new MemoryStream(exsrc);
                IFormatter exformatter = new BinaryFormatter();

                // NOTE: Must have the permission to deserialize the exception or this WILL throw exceptions
                this.ex = exformatter.Deserialize(exstream) as Exception;

                exstream.Close();

                reader.ReadEndElement();
            }
            else
            {
                if (reader.Name != DataResponse<T>.xmlElmtContent)
                {
                    throw new XmlException("<Content> element required");
                }

                if (valueTypeFromAttr != null)
                {
                    if (reader.HasAttributes || !reader.IsEmptyElement)
                    {
                        Type foundType = null;

                        foundType = Type.GetType(valueTypeFromAttr);

                        if (typeof(T).FullName == "System.Data.DataTable")
                        {
                            this.content = (T)typeof(T).Assembly.CreateInstance(typeof(T).FullName);
                        }
                        else
                        {
                            if (!typeof(T).Equals(foundType))
                            {
                                throw new XmlException("Internal content types do not match");
                            }

                            this.content = (T)typeof(T).Assembly.CreateInstance(typeof(T).FullName);
                        }

                        this.content.ReadXml(reader);

                        if (!reader.IsEmptyElement)
                        {
                            reader.ReadEndElement();
                        }
                        else
                        {
                            reader.Read();
                        }
                    }
                    else
                    {
                        this.content = default(T);
                        reader.Read();
                    }
                }
                else
                {
                    this.content = default(T);
                    reader.Read();
                }
            }

            reader.ReadEndElement();

            this.RaiseResponseDeserializedEvent();
        }

        /// <summary>
        /// Write this data response as xml
        /// </summary>
        /// <param name="writer">Output xml writer</param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(DataResponse<T>.xmlAttrStatus, this.status.ToString());
            writer.WriteAttributeString(DataResponse<T>.xmlAttrIsolationStatus, this.isolation.ToString());
            writer.WriteAttributeString(DataResponse<T>.xmlAttrDuration, this.duration.Ticks.ToString());
            writer.WriteAttributeString(DataResponse<T>.xmlAttrExtraValue, string.Format("{0}", this.extraValue));
            writer.WriteAttributeString(DataResponse<T>.xmlAttrType, typeof(T).FullName);
            writer.WriteAttributeString(DataResponse<T>.xmlAttrSeatReclaimed, this.seatReclaimed.ToString(CultureInfo.InvariantCulture));

            if (this.Notifications.Count > 0)
            {
                writer.WriteStartElement(DataResponse<T>.xmlElmtNotifications);
                writer.WriteAttributeString(DataResponse<T>.xmlAttrNotifCount, this.Notifications.Count.ToString());
                foreach (Notification notif in this.Notifications)
                {
                    writer.WriteStartElement(DataResponse<T>.xmlElmtNotification);
                    notif.WriteXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            writer.WriteStartElement(DataResponse<T>.xmlElmtMessage);
            if (this.message != null)
            {
                writer.WriteString(this.message);
            }
            writer.WriteEndElement();

            if (this.status == ResponseStatus.Exception && this.ex != null)
            {
                Stream exstream = new MemoryStream();
                IFormatter exformat = new BinaryFormatter();
                exformat.Serialize(exstream, this.ex);
                exstream.Seek(0, SeekOrigin.Begin);
                byte[] exbody = new byte[exstream.Length];
                exstream.Read(exbody, 0, exbody.Length);
                exstream.Close();
                writer.WriteStartElement(DataResponse<T>.xmlElmtException);
                writer.WriteAttributeString(DataResponse<T>.xmlAttrType, this.ex.GetType().FullName);
                writer.WriteBase64(exbody, 0, exbody.Length);
                writer.WriteEndElement();
            }
            else
            {
                writer.WriteStartElement(DataResponse<T>.xmlElmtContent);

                if (this.content != null)
                {
                    this.content.WriteXml(writer);
                }

                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Function handles a response failure from the server
        /// </summary>
        /// <param name="status">Response status</param>
        /// <param name="message">Response message</param>
        /// <param name="ex">Exception to store and reject back to the client</param>
        public void InitializeError(ResponseStatus status, String message, Exception ex)
        {
            this.status = status;
            this.message = message;
            this.ex = ex;
            this.extraValue = 0;
            this.content = default(T);

            this.duration = new TimeSpan(0);
        }
    }

    // BooleanContent and StringContent stand here again over the ones in Containers/, which
    // are the copies built (they hold everything these add); files that use both namespaces
    // could not name them otherwise.
#if COMMUNICATION_CONTENT_REPEATS
    /// <summary>
    /// Obsolete but kept for backwards compatibility
    /// </summary>
    [Obsolete("Kept for compatibility", false)]
    public class BooleanContent : Containers.BooleanContent
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public BooleanContent()
        {
        }

        /// <summary>
        /// Initializes a new BooleanContent with the given arguments
        /// </summary>
        /// <param name="value">Boolean value</param>
        public BooleanContent(bool value)
        {
            this.Value = value;
        }
    }

    /// <summary>
    /// Obsolete but kept for backwards compatibility
    /// </summary>
    [Obsolete("Kept for compatibility", false)]
    public class StringContent : Containers.StringContent
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public StringContent()
        {
        }
    }
#endif
}
