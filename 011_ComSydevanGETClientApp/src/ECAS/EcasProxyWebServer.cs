/*
 * Runs a local TCP listener for the ECAS ticket exchange and relays each ticket it reports to this
 * object's subscribers. Start resolves the machine's host name to its first IPv4 address, falling
 * back to localhost. It then tries to bind a socket, moving up one port after each socket or
 * security failure until binding and listening succeed or the port range runs out. The bound
 * socket goes to an EcasHTTPSession, whose ticket event is forwarded through
 * httpSessionTicketRecieved. Stop uses the session and socket that a successful Start creates.
 */
using System;
using System.Linq;
using Com.Sydevan.GET.AdminLayer;
using Com.BelroNex.Helpers;
using System.Net.Sockets;
using System.Net;

namespace Com.Sydevan.GET.ClientApp.ECAS
{
    internal sealed class EcasProxyWebServer : IDisposable
    {
        public event EventHandler<ProxyTicketEventArgs> EventTicketRecieved;

        /// <summary>
        /// This is the first port tried. Start increments it past each port that fails, so
        /// afterwards it holds the bound port, or 65536 if the whole range failed.
        /// </summary>
        private int port = 7001;

        public EcasProxyWebServer(int startPort = 7001)
        {
            port = startPort;
        }

        public string HostName { get { return hostName; } }

        public string LocalUrl { get { return string.Format("http://{0}:{1}", HostName, Port); } }

        public int Port { get { return port; } }

        public EcasProxyWebServerError Start()
        {
            bool found = false;
            hostName = Dns.GetHostName();
            IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
            IPAddress ip = FindAddress(hostEntry.AddressList, AddressFamily.InterNetwork);
            if (ip == null)
            {
                TraceLog.Append(Severity.Warning, "ECAS -- Failed to retrieve valid IP address for host {0}", hostName);
                // Failed to find valid IP address; fallback to use 'localhost'
                hostName = "localhost";
                hostEntry = Dns.GetHostEntry(hostName);
                ip = FindAddress(hostEntry.AddressList, AddressFamily.InterNetwork);
            }

            // Check that we managed to find a valid IP address
            if (ip == null)
            {
                TraceLog.Append(Severity.Warning, "ECAS -- Failed to retrieve valid IP address for host {0}", hostName);
                return EcasProxyWebServerError.NoIpAddressAvailable;
            }

            TraceLog.Append(Severity.Debug, "ECAS -- Binding connection on IP {0}", ip);
            EcasProxyWebServerError status = EcasProxyWebServerError.Success;
            // Any SocketException from creating, binding or listening moves to the next port. For
            // example, starting at 7001 with 7001 and 7002 refused, the port is incremented twice
            // and 7003 is bound. The loop ends once the port passes 65535.
            do
            {
                try
                {
                    var ep = new IPEndPoint(ip, port);
                    serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    serverSocket.Bind(ep);
                    TraceLog.Append(Severity.Info, "ECAS -- Connection bound to {0}", ep);
                    session = new EcasHTTPSession(serverSocket);
                    session.EventTicketRecieved += httpSessionTicketRecieved;
                    session.StartListening();
                    found = true;
                }
                catch (SocketException se)
                {
                    TraceLog.Append(Severity.Debug, "ECAS -- Socket exception of type {2} happened trying to create or bind socket on port {0}: \"{1}\"", port,
                        se.Message, se.SocketErrorCode);
                    // Port is most likely already taken; try next port up
                    port++;
                }
                catch (System.Security.SecurityException se)
                {
                    TraceLog.Append(Severity.Debug, "ECAS -- Security exception happened trying to bind socket on port {0}: \"{1}\"", port, se.Message);
                    // Port is most likely already taken; try next port up
                    port++;
                }
            } while (!found && port <= 65535);

            if (!found)
            {
                // A port above 65535 means every port up to the limit was tried; otherwise the
                // failure is reported as a general connection failure.
                status = (port > 65535) ?
                    EcasProxyWebServerError.NoLocalPortAvailable :
                    EcasProxyWebServerError.ConnectionFailed;
                TraceLog.Append(Severity.Error, "ECAS -- Failed to create HTTP session to ECAS system: {0}", status);
            }

            return status;
        }

        /// <summary>
        /// Returns the first address of the requested family in list order, or null if there is
        /// none. Here it selects IPv4, which matches the InterNetwork socket created in Start.
        /// </summary>
        private IPAddress FindAddress(IPAddress[] addresses, AddressFamily family)
        {
            foreach (IPAddress address in addresses)
            {
                if (address.AddressFamily == family)
                    return address;
            }
            return null;
        }

        public void Stop()
        {
            session.StopListening();
            serverSocket.Close();
        }

        private EcasHTTPSession session;

        private Socket serverSocket;

        private string hostName;

        #region Events

        public void httpSessionTicketRecieved(object sender, ProxyTicketEventArgs e)
        {
            // Re-raises the session's ticket with this server as the sender. The null check skips
            // raising the event when there are no subscribers.
            if (EventTicketRecieved != null)
                EventTicketRecieved(this, e);
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (serverSocket != null) serverSocket.Close();
        }

        #endregion
    }

    public sealed class ProxyTicketEventArgs : EventArgs<string>
    {
        public ProxyTicketEventArgs(string ticket)
            : base(ticket)
        {
        }

        public string Ticket { get { return Content; } }

        public override string ToString() { return Ticket; }
    }
}
