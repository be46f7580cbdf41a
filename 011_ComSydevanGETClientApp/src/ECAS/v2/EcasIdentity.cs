/*
 * Reads an authentication-success XML element into a user identity plus optional extra values
 * keyed by EcasIdentityAdditionalInfo. The constructor records only the proxy-granting ticket, and
 * only when that child element is present. Callers test for an entry with Has or read it through
 * the indexer, which returns null for absent entries. Equality and hashing use the user name
 * alone, so two identities with the same user compare equal even when their additional info
 * differs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.AdminLayer;
using System.Xml;

namespace Com.Sydevan.GET.ClientApp.ECAS.v2
{
    /// <summary>
    /// ECAS identity wrapper class.
    /// </summary>
    public sealed class EcasIdentity
    {
        public const string EcasXmlAuthenticateSuccess = "cas:authenticationSuccess";
        private const string EcasUser = "cas:user";
        private const string EcasProxyGrantingTicket = "cas:proxyGrantingTicket";

        private readonly string identity;

        private Dictionary<EcasIdentityAdditionalInfo, string> other;

        private EcasIdentity() { other = new Dictionary<EcasIdentityAdditionalInfo, string>(); }

        public EcasIdentity(XmlElement elmt)
            : this()
        {
            if (elmt.Name != EcasXmlAuthenticateSuccess)
                throw new ArgumentException("Wrong element type");
            // XmlElement's string indexer returns null when there is no cas:user child, so a
            // missing user makes the InnerText access throw NullReferenceException.
            identity = elmt[EcasUser].InnerText;
            
            // Cookies
            XmlElement cookies = elmt[EcasProxyGrantingTicket];
            if (cookies != null)
            {
                string pgt = cookies.InnerText;
                // Add runs at most once per instance, because the dictionary starts empty in the
                // private constructor.
                other.Add(EcasIdentityAdditionalInfo.ProxyGrantingTicket, pgt);
            }
        }

        public string Identity { get { return identity; } }

        /// <summary>
        /// Check if given additional info is present about this identity.
        /// </summary>
        /// <param name="info">Additional local info from ECAS</param>
        /// <returns>True if present</returns>
        public bool Has(EcasIdentityAdditionalInfo info) { return other.ContainsKey(info); }

        public string this[EcasIdentityAdditionalInfo info] { get { return Has(info) ? other[info] : null; } }

        public override string ToString()
        {
            return Identity;
        }

        public override int GetHashCode()
        {
            return Identity.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is EcasIdentity)) return false;
            return Identity == (obj as EcasIdentity).Identity;
        }
    }
}
