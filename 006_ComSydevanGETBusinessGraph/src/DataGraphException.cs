/*
 * Declares an Exception subclass whose three constructors only pass their message and inner
 * exception to the base.
 */
using System;

namespace Com.Sydevan.GET.Business.Graph
{
    public class DataGraphException : Exception
    {
        public DataGraphException() : base() { }
        public DataGraphException(string msg) : base(msg) { }
        public DataGraphException(string msg, Exception inner) : base(msg, inner) { }
    }
}
