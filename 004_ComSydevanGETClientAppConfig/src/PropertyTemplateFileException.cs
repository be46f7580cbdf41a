/*
 * Declares an exception type for property template file errors, offering the standard constructor
 * forms plus a shortcut that wraps an underlying cause.
 */
using System;

namespace Com.Sydevan.GET.ClientApp.Config
{
    public class PropertyTemplateFileException : Exception
    {
        public PropertyTemplateFileException()
        {
        }
        public PropertyTemplateFileException(string msg)
            : base(msg)
        {
        }
        public PropertyTemplateFileException(string msg, Exception inner)
            : base(msg, inner)
        {
        }
        /// <summary>
        /// Lets callers pass only the caught cause; the message is always the fixed loading-error
        /// text, and the cause stays available as InnerException.
        /// </summary>
        public PropertyTemplateFileException(Exception inner)
            : base("Error loading property template", inner)
        {
        }
    }
}
