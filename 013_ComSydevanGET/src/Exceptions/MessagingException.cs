using System;
using System.Runtime.Serialization;

namespace Com.Sydevan.GET.Exceptions
{
    [Serializable]
    public class MessagingException : Exception
    {
        public MessagingException() { }

        public MessagingException(String msg)
            : base(msg) { }

        public MessagingException(String msg, Exception innerException)
            : base(msg, innerException) { }

        protected MessagingException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// The enum name becomes the message text.
        /// </summary>
        public MessagingException(MessagingExceptionStatusEnum status)
            : base(status.ToString())
        {
            Data.Add("Status", status); // exceptions must be seriazable to go between server and client
        }

        public MessagingException(MessagingExceptionStatusEnum status, String message)
            : base(message)
        {
            Data.Add("Status", status); // exceptions must be seriazable to go between server and client
        }

        public MessagingException(MessagingExceptionStatusEnum status, Exception inner)
            : base(status.ToString(), inner)
        {
            Data.Add("Status", status); // exceptions must be seriazable to go between server and client
        }

        /// <summary>
        /// Read back from Data rather than a field, so the status survives serialization without a
        /// custom GetObjectData.
        /// </summary>
        public MessagingExceptionStatusEnum Status
        {
            get
            {
                // Constructors without a status never add the key, so they report NoStatus instead
                // of failing the cast.
                if (this.Data.Contains("Status"))
                    return (MessagingExceptionStatusEnum)this.Data["Status"];
                else
                    return MessagingExceptionStatusEnum.NoStatus;
            }
        }
    }
}
