using System;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.Executors
{
    /// <summary>
    /// Carries a failed messaging call's MessagingError out of an executor's worker as an exception.
    /// </summary>
    public class MessagingErrorWrappedException : Exception
    {
        private readonly MessagingError _error;

        public MessagingErrorWrappedException(MessagingError error)
            : base(error == null ? null : error.ToString())
        {
            _error = error;
        }

        public MessagingError MessagingError
        {
            get { return _error; }
        }
    }
}
