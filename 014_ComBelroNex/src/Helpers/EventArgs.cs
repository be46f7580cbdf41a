using System;

namespace Com.BelroNex.Helpers
{
    /// <summary>
    /// Event data carrying a single value of type T.
    /// </summary>
    /// <typeparam name="T">Type of the carried value</typeparam>
    public class EventArgs<T> : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of this class
        /// </summary>
        /// <param name="content">The value the event carries</param>
        public EventArgs(T content)
        {
            this.content = content;
        }

        /// <summary>
        /// Gets the value the event carries
        /// </summary>
        public T Content
        {
            get { return this.content; }
        }

        private readonly T content;
    }
}
