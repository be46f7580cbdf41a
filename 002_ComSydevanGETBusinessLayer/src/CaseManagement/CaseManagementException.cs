using System;
using System.Runtime.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.CaseManagement
{
    /// <summary>
    /// Raised when a case management operation cannot be carried out.
    /// </summary>
    [Serializable]
    public class CaseManagementException : Exception
    {
        public CaseManagementException(string message) : base(message) { }
        public CaseManagementException(string message, Exception inner) : base(message, inner) { }
        protected CaseManagementException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
