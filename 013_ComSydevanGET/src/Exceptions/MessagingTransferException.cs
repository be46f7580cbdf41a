/*
 * A serializable MessagingException that wraps a SOAP fault as its inner exception, with either a
 * caller's message or the fault's own message, which needs a non-null fault.
 */
using System;
using System.Runtime.Serialization;

namespace Com.Sydevan.GET.Exceptions
{

    [Serializable]
    public class MessagingTransferException : MessagingException
    {
        public MessagingTransferException(string message, System.Web.Services.Protocols.SoapException innerException) : base(message, innerException) { }
        public MessagingTransferException(System.Web.Services.Protocols.SoapException innerException) : base(innerException.Message, innerException) { }
        protected MessagingTransferException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

}
