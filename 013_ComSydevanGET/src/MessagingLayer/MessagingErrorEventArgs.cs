using System;
using Com.Sydevan.GET.BusinessLayer.Security;

namespace Com.Sydevan.GET.MessagingLayer
{
    /// <summary>
    /// Data of the messaging layer's error events: the signed-in user's descriptor with either the
    /// failed call's <see cref="MessagingError"/> or an exception and a message.
    /// </summary>
    public class MessagingErrorEventArgs : MessagingEventArgs
    {
        private readonly string message;

        public MessagingErrorEventArgs(UserDescriptor descriptor, MessagingError error)
            : base(descriptor, error != null ? error.Exception : null)
        {
            this.message = error != null ? error.Message : null;
        }

        public MessagingErrorEventArgs(UserDescriptor descriptor, Exception exception, string message)
            : base(descriptor, exception)
        {
            this.message = message;
        }

        public string Message { get { return message; } }
    }
}
