/*
 * A serializable MessagingException with the fixed message "Messaging not initialized"; the
 * protected constructor rebuilds it during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Com.Sydevan.GET.Exceptions
{
    [Serializable]
    public class MessagingNotInitializedException : MessagingException
    {
        public MessagingNotInitializedException() : base("Messaging not initialized") { }
        protected MessagingNotInitializedException(SerializationInfo info, StreamingContext context) : base(info, context) { }

    }
}
