using System;

namespace Com.Sydevan.GET.Exceptions
{
    [Serializable]
    public class MessagingNotInitializedException : MessagingException
    {
        /// <summary>
        /// Carries a fixed message; no inner exception.
        /// </summary>
        public MessagingNotInitializedException() : base("Messaging not initialized") { }

    }
}
