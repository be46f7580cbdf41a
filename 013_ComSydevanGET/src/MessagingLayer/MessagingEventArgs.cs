using System;
using Com.Sydevan.GET.BusinessLayer.Security;

namespace Com.Sydevan.GET.MessagingLayer
{
    /// <summary>
    /// Data of the messaging layer's connection events: the user descriptor that the server
    /// returned, or the exception that ended the connection.
    /// </summary>
    public class MessagingEventArgs : EventArgs
    {
        private readonly UserDescriptor descriptor;
        private readonly Exception exception;

        public MessagingEventArgs(UserDescriptor descriptor)
        {
            this.descriptor = descriptor;
        }

        public MessagingEventArgs(Exception exception)
        {
            this.exception = exception;
        }

        public MessagingEventArgs(UserDescriptor descriptor, Exception exception)
        {
            this.descriptor = descriptor;
            this.exception = exception;
        }

        public UserDescriptor Descriptor { get { return descriptor; } }

        public Exception Exception { get { return exception; } }

        public bool HasException { get { return exception != null; } }
    }
}
