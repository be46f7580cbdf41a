/*
 * Exception for user interface errors that records a numeric category under the Data key "type",
 * which is the framework category unless a type is passed in.
 */
using System;
namespace Com.Sydevan.GET.Exceptions
{
    [Serializable]
    public class UserInterfaceException : Exception
    {
        public UserInterfaceException(String iMessage)
            : base(iMessage)
        {
            Data.Add("type", UserInterfaceException.typeFramework);
        }
        public UserInterfaceException(String iMessage, Exception innerException)
            : base(iMessage, innerException)
        {
            Data.Add("type", UserInterfaceException.typeFramework);
        }
        /// <summary>
        /// With iExType 2 and message "x", the message becomes "[UI Type 2] x".
        /// </summary>
        public UserInterfaceException(int iExType, String iMessage)
            : base("[UI Type " + iExType + "] " + iMessage)
        {
            Data.Add("type", iExType);
        }
        public UserInterfaceException(int iExType, String iMessage, Exception innerException)
            : base("[UI Type " + iExType + "] " + iMessage, innerException)
        {
            Data.Add("type", iExType);
        }

        /// <summary>
        /// Unboxes the stored entry, so it throws if "type" was removed or replaced by a non-int.
        /// </summary>
        public int ExType { get {return (int)Data["type"];}}
        public const int typeComponent = 1;
        public const int typeWindow = 2;
        public const int typeFramework = 3;
    }
}
