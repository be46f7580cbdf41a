/*
 * Collects descriptive facts about a server instance and renders them as one key=value string:
 * names, application path, operating system and IP addresses. Callers fill the string properties
 * and call SetIPs. IPv4Addresses and IPv6Addresses filter the stored list by address family again
 * on every enumeration, and ToString reports only the IPv4 ones.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Com.Sydevan.GET.AdminLayer {
	/// <summary>
	/// Metadata information for the server instance
	/// </summary>
    public class ServerInformation {
        #region Constructor

        public ServerInformation() {
            // The list is created here so that IPs, the filters and ToString work, yielding
            // nothing, before SetIPs is ever called.
            ips = new List<IPAddress>();
        }

        #endregion

        #region Public Properties

        public string MachineName { get { return machineName; } set { machineName = value; } }
        public string HostName { get { return hostName; } set { hostName = value; } }

        public void SetIPs(IEnumerable<IPAddress> ips) {
            // Replaces rather than merges. The old addresses are cleared first, so passing null
            // leaves the list empty when AddRange throws.
            this.ips.Clear();
            this.ips.AddRange(ips);
        }

        public string ApplicationName { get { return appName; } set { appName = value; } }
        public string ApplicationPath { get { return appPath; } set { appPath = value; } }
        public string OperatingSystem { get { return opSys; } set { opSys = value; } }
        #endregion

        public IEnumerable<IPAddress> IPs {
            // Returns the stored list itself, so a later SetIPs changes what an earlier reference
            // enumerates.
            get { return ips; }
        }

        public IEnumerable<IPAddress> IPv4Addresses {
            get
            {
                foreach (IPAddress ip in IPs) {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)                     
                        yield return ip;
                }
            }
        }

        public IEnumerable<IPAddress> IPv6Addresses {
            get
            {
                foreach (IPAddress ip in IPs)
                {
                    if (ip.AddressFamily == AddressFamily.InterNetworkV6)
                        yield return ip;
                }
            }
        }

        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SVR={0};", MachineName);
            sb.AppendFormat("HOST={0};", HostName);

            var ipaddress = new List<string>();
            foreach (IPAddress ip in IPv4Addresses) {
                ipaddress.Add(ip.ToString());
            }
            // With no IPv4 addresses this writes IPADDR=; and with two it writes both joined by a
            // comma. Null string properties print as empty values.
            sb.AppendFormat("IPADDR={0};", string.Join(",", ipaddress.ToArray()));
            sb.AppendFormat("NAME={0};", ApplicationName);
            sb.AppendFormat("PATH={0};", ApplicationPath);
            sb.AppendFormat("OS={0}", OperatingSystem);

            return sb.ToString();
        }

        #region Private Fields

        private string machineName;
        private string hostName;
        private List<IPAddress> ips ;
        private string appName;
        private string appPath;
        private string opSys;
        #endregion
    }
}
