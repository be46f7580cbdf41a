/*
 * Defines the exceptions for failed ticket validation: a general exception with several
 * constructors, and a subclass that carries a server error code. FromXmlElement builds the
 * subclass from a failure element. It reads the code attribute and the trimmed element text.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;

namespace Com.Sydevan.GET.ClientApp.ECAS.v2
{
    [Serializable]
    public class EcasException : Exception
    {
        // 생성자들
        public EcasException(string message) : base(message) { }
        /// <summary>
        /// String.Format fills the placeholders in fmt from items, so ("bad {0}", 5) gives "bad 5".
        /// </summary>
        public EcasException(string fmt, params object[] items) : base(String.Format(fmt, items)) { }

        /// <summary>
        /// inner must not be null, because its Message becomes this exception's message.
        /// </summary>
        public EcasException(Exception inner) : base(inner.Message, inner) { }
        public EcasException(string message, Exception inner) : base(message, inner) { }
        public EcasException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class EcasTicketValidationException : EcasException
    {
        public const string EcasXmlAuthenticationError = "cas:authenticationFailure";
        const string ErrorCodeAttribute = "ErrorCode";

        public EcasTicketValidationException(string code, string message)
            : base(message)
        {
            // The code is stored in the Data dictionary, so serialization keeps it through the
            // base class.
            Data.Add(ErrorCodeAttribute, code);
        }

        public string ErrorCode { get { return (string)Data[ErrorCodeAttribute]; } }

        public override string ToString() { return string.Format("[{0}] - {1}", this.ErrorCode, this.Message); }

        public static EcasTicketValidationException FromXmlElement(XmlElement elmt)
        {
            // Name is the qualified name, so the prefix must be exactly "cas".
            if (elmt.Name != EcasXmlAuthenticationError)
                throw new ArgumentException("Element is not <cas:authenticationFailure>");

            var code = elmt.GetAttribute("code");
            // Only spaces, CR and LF are trimmed, so tabs around the text stay in the message.
            var message = elmt.InnerText.Trim(new[] { ' ', '\n', '\r' });

            return new EcasTicketValidationException(code, message);
        }

        public EcasTicketValidationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

}
