/*
 * Wraps connection failures as a serializable MessagingException. The one-argument constructors
 * either reuse the inner InvalidOperationException's message or use the fixed text "Internal
 * exception" for any other exception.
 */
using System;
using System.Runtime.Serialization;

namespace Com.Sydevan.GET.Exceptions
{
    [Serializable]
    public class MessagingConnectionException : MessagingException
    {
        public MessagingConnectionException(string message, System.InvalidOperationException innerException) : base(message, innerException) { }
        /// <summary>
        /// innerException must not be null, because its Message is read before the base constructor
        /// runs.
        /// </summary>
        public MessagingConnectionException(System.InvalidOperationException innerException) : base(innerException.Message, innerException) { }
        public MessagingConnectionException(Exception inner) : base("Internal exception", inner) { }
        protected MessagingConnectionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
