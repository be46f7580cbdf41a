/*
 * Wraps the ticket taken from a proxy-success XML element so it can be used as a plain string,
 * with equality and hashing based on that string value.
 */
using System;
using System.Xml;

namespace Com.Sydevan.GET.ClientApp.ECAS.v2
{
    /// <summary>
    /// Desktop ticket wrapper class (aka. primary ticket).
    /// </summary>
    public sealed class EcasDesktopTicket
    {
        public const string EcasDesktopTicketSuccess = "cas:proxySuccess";

        public const string EcasDesktopTicketProxyFailure = "cas:proxyFailure";

        private const string EcasDesktopTicketElmt = "cas:proxyTicket";

        private string ticket;

        /// <summary>
        /// Accepts only an element whose name equals the proxy-success constant; any other element
        /// name throws ArgumentException.
        /// </summary>
        public EcasDesktopTicket(XmlElement elmt)
        {
            if (elmt.Name != EcasDesktopTicketSuccess)
                throw new ArgumentException("Element is not of type <cas:proxyTicket>");

            XmlElement values = elmt[EcasDesktopTicketElmt];
            ticket = elmt.InnerText;
        }

        public string Value { get { return ticket; } }

        /// <summary>
        /// Converting a null reference dereferences dt, so it throws NullReferenceException rather
        /// than yielding null.
        /// </summary>
        public static implicit operator string(EcasDesktopTicket dt) { return dt.Value; }

        public override string ToString()
        {
            return Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is EcasDesktopTicket)) return false;
            return Value == (obj as EcasDesktopTicket).Value;
        }
    }
}
