/*
 * Turns a CAS-style validation XML reply into a status plus either the user identity and an
 * optional proxy granting ticket, or an error code and message. The XML constructor inspects only
 * the first child of the document element. A failure element, a success element and anything else
 * each map to a status. The string constructor builds a success without XML. ToString gives a
 * one-line summary for each status.
 */
using System;
using System.Xml;

namespace Com.Sydevan.Utilities.ECAS
{
    /// <summary>
    /// Represents the original ECAS validation response xml document.
    /// </summary>
    public class EcasValidationResponse
    {
        private const string EcasXmlAuthenticationError = "cas:authenticationFailure";
        private const string ErrorCodeAttribute = "code";

        private const string EcasXmlAuthenticateSuccess = "cas:authenticationSuccess";
        private const string EcasUser = "cas:user";
        private const string EcasProxyGrantingTicket = "cas:proxyGrantingTicket";

        private string identity;
        private string pgt;
        private string errorCode;
        private string errorMessage;
        private ValidationStatus status;

        public EcasValidationResponse(XmlDocument doc)
        {
            // The status element must be the first child node of the root. A leading comment or
            // whitespace node is not an XmlElement and makes this cast fail.
            XmlElement root = (XmlElement)doc.DocumentElement.FirstChild;
            if (root.Name == EcasXmlAuthenticationError)
            {
                this.errorCode = root.GetAttribute(ErrorCodeAttribute);
                // Only spaces and line breaks are trimmed from the message; tabs remain.
                this.errorMessage = root.InnerText.Trim(' ', '\n', '\r');
                this.status = Com.Sydevan.Utilities.ECAS.ValidationStatus.ValidationFailure;
            }
            else if (root.Name == EcasXmlAuthenticateSuccess)
            {
                // A success element must contain the user element, otherwise the indexer returns
                // null and reading InnerText throws.
                this.identity = root[EcasUser].InnerText;
                XmlElement elPGT = root[EcasProxyGrantingTicket];
                // The proxy granting ticket is optional and stays null when its element is absent.
                if (elPGT != null)
                    this.pgt = elPGT.InnerText;
                this.status = Com.Sydevan.Utilities.ECAS.ValidationStatus.ValidationSuccess;
            }
            else
                this.status = Com.Sydevan.Utilities.ECAS.ValidationStatus.IllegalContent;
        }

        /// <summary>
        /// Special ctor when the user name is specified directly.
        /// </summary>
        /// <param name="identity"></param>
        /// <param name="proxygrantingticket"></param>
        public EcasValidationResponse(string identity, string proxygrantingticket = null)
        {
            this.status = Com.Sydevan.Utilities.ECAS.ValidationStatus.ValidationSuccess;
            this.identity = identity;
            this.pgt = proxygrantingticket;
            this.errorCode = null;
            this.errorMessage = null;
        }

        /// <summary>
        /// Represents the validation status code of this response.
        /// The status Success indicates a successfully authenticated user.
        /// </summary>
        public ValidationStatus Status
        {
            get { return status; }
        }

        public string Identity
        {
            get { return identity; }
        }

        public string ProxyGrantingTicket
        {
            get { return pgt; }
        }

        public string ErrorCode
        {
            get { return errorCode; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
        }

        public override string ToString()
        {
            switch (Status)
            {
                case ValidationStatus.None:
                    return "(uninitialized)";
                case ValidationStatus.ValidationSuccess:
                    return Identity;
                case ValidationStatus.ValidationFailure:
                    // An error code X with message "bad ticket" gives "[X] bad ticket".
                    return String.Format("[{0}] {1}", ErrorCode, ErrorMessage);
                case ValidationStatus.IllegalContent:
                    return "Illegal XML content";
            }
            // Reached for any status value not listed above.
            return String.Empty;
        }
    }
}
