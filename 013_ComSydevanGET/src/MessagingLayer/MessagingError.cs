using System;
using Com.Sydevan.GET.BusinessLayer.Communication;

namespace Com.Sydevan.GET.MessagingLayer
{
    /// <summary>
    /// The outcome of a messaging call: the status the service returned (or the one the messaging
    /// layer chose when the call could not be made), with its exception, message and extra value.
    /// </summary>
    public class MessagingError
    {
        private readonly ResponseStatus status;
        private readonly ResponseIsolationStatus isolation;
        private readonly Exception exception;
        private readonly string message;
        private readonly int extraValue;

        /// <summary>
        /// An outcome with the default status and nothing else.
        /// </summary>
        public MessagingError()
        {
        }

        public MessagingError(ResponseStatus status, Exception exception = null, string message = null, int extraValue = 0)
            : this(status, default(ResponseIsolationStatus), exception, message, extraValue)
        {
        }

        public MessagingError(ResponseStatus status, ResponseIsolationStatus isolation, Exception exception = null, string message = null, int extraValue = 0)
        {
            this.status = status;
            this.isolation = isolation;
            this.exception = exception;
            this.message = message;
            this.extraValue = extraValue;
        }

        public ResponseStatus Status { get { return status; } }

        public ResponseIsolationStatus IsolationStatus { get { return isolation; } }

        public Exception Exception { get { return exception; } }

        public string Message { get { return message; } }

        /// <summary>
        /// A number that goes with the status, such as the record count of a too-many-records reply.
        /// </summary>
        public int ExtraValue { get { return extraValue; } }

        public override string ToString()
        {
            return message == null ? status.ToString() : status + ": " + message;
        }
    }
}
