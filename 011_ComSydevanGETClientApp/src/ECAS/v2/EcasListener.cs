/*
 * Opens a local TCP port for ECAS callbacks and turns each service ticket it receives into a
 * validated identity and then a desktop proxy ticket. CreateListenerSocket resolves the IPv4
 * address of localhost and binds the first free port in the configured range. It hands the socket
 * to an EcasHTTPSession, whose ticket event feeds ServiceTicketReceived. The class's own handler
 * on that event stores the ticket and calls the validation service, and a successful reply leads
 * straight into the desktop ticket request. Each outcome is reported through an event, and
 * failures also leave their exception in LastError.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using Com.BelroNex.Helpers;
using Com.Sydevan.Utilities.ECAS;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.MessagingLayer;


namespace Com.Sydevan.GET.ClientApp.ECAS.v2
{
    public sealed class EcasListener : IDisposable
    {
        /// <summary>
        /// Host name used both for DNS resolution of the bind address and as the host part of
        /// LocalUrl.
        /// </summary>
        private const string LOCAL_HOST = "localhost";

        /// <summary>
        /// The constructor subscribes this class first, so its own handler stores and validates the
        /// ticket, including the desktop ticket request, before any handler added later runs.
        /// </summary>
        public event EventHandler<EventArgs<string>> ServiceTicketReceived;
        public event EventHandler ListenerActivated;
        public event EventHandler ListenerActivationFailed;
        public event EventHandler<ProgressChangedEventArgs> ListenerActivating;
        public event EventHandler TicketValidationFailed;
        public event EventHandler<EventArgs<EcasIdentity>> TicketValidationSucceeded;
        public event EventHandler<EventArgs<EcasDesktopTicket>> DesktopTicketReceived;
        public event EventHandler DesktopTicketFailed;

        /// <summary>
        /// Inclusive bounds of the port scan; a start above the end makes the scan try nothing and
        /// fail.
        /// </summary>
        private readonly int minPort;
        private readonly int maxPort;

        public EcasListener(int startPort, int endPort = 65535)
        {
            minPort = startPort;
            maxPort = endPort;
            // This subscription drives validation; without it a received ticket would only be
            // passed on to outside subscribers.
            ServiceTicketReceived += OnServiceTicketReceived;
        }

        /// <summary>
        /// Holds the exception from the most recent failing step; it is cleared only when a desktop
        /// ticket is received.
        /// </summary>
        public Exception LastError { get; private set; }

        /// <summary>
        /// Written through the out parameter of TryCreateListenerSocket; it stays null when no port
        /// could be bound.
        /// </summary>
        private Socket listener;

        public Socket ListenerSocket
        {
            get { return listener; }
        }

        private EcasHTTPSession session;

        private string serviceTicket;

        public string ServiceTicket
        {
            get { return serviceTicket; }
            private set { serviceTicket = value; }
        }

        public string LocalUrl
        {
            get
            {
                if (ListenerSocket == null)
                {
                    TraceLog.Append(Severity.Debug, "ECAS - No listener socket present!");
                    if (LastError != null)
                    {
                        TraceLog.Append(Severity.Debug, "Last known error: {0} / {1}",
                            LastError.GetType().Name, LastError.Message);
                    }
                    return null;
                }

                var localEndPoint = ListenerSocket.LocalEndPoint as IPEndPoint;
                if (localEndPoint == null)
                {
                    TraceLog.Append(Severity.Debug, "ECAS - Cannot get listener socket local end point");
                    if (LastError != null)
                    {
                        TraceLog.Append(Severity.Debug, "Last known error: {0} / {1}",
                            LastError.GetType().Name, LastError.Message);
                    }
                    return null;
                }

                var result = string.Format(
                    "http://{0}:{1}", LOCAL_HOST, localEndPoint.Port);

                return result;
            }
        }

        /// <summary>
        /// Public entry point; it reports no progress because no worker is passed, and it raises
        /// exactly one of the activated or failed events.
        /// </summary>
        public bool CreateListenerSocket()
        {
            var result = CreateListenerSocketInternal();
            if (result && ListenerActivated != null)
            {
                ListenerActivated(this, new EventArgs());
            }
            else if (!result && ListenerActivationFailed != null)
            {
                ListenerActivationFailed(this, new EventArgs());
            }
            return result;
        }

        private bool CreateListenerSocketInternal(BackgroundWorker worker = null)
        {
            // A null address means localhost did not resolve to any IPv4 entry or DNS threw;
            // LastError is set in the second case.
            var addr = GetLocalHostIPAddr();
            if (addr == null) return false;

            if (TryCreateListenerSocket(addr, minPort, maxPort, out listener, worker))
            {
                try // Create session now
                {
                    // The session is created only after binding succeeded; if construction or
                    // StartListening throws, the socket stays assigned to the listener field but
                    // false is returned.
                    session = new EcasHTTPSession(listener);
                    // This is the only link from incoming HTTP data to the ticket events of this
                    // class.
                    session.EventTicketRecieved += HttpSessionTicketReceived;
                    session.StartListening();
                }
                catch (Exception ex)
                {
                    LastError = ex;
                    TraceLog.Append(Severity.Debug, ex);
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Attempts to create a socket on which the ECAS listener will send data to this client.
        /// The method attempts the ports from <paramref name="minPort"/> to 
        /// <paramref name="maxPort"/> until one of them can be bound.
        /// </summary>
        /// <param name="addr">The local host machine IP address to bind to.</param>
        /// <param name="worker">An optional <see cref="BackgroundWorker"/>, that if specified 
        /// will be informed of the method's progress</param>
        /// <returns><c>true</c> if the operation succeeds, <c>false</c> otherwise.</returns>
        private bool TryCreateListenerSocket(IPAddress addr, int minPort,
            int maxPort, out Socket listener, BackgroundWorker worker = null)
        {
            // Scans ports in ascending order and keeps the first socket whose Bind succeeds; each
            // failed Bind is recorded in LastError and the next port is tried.
            TraceLog.Append(Severity.Verbose,
                "ECAS - Finding free port for {0} on range [{1} -> {2}]",
                addr, minPort, maxPort);

            Socket sock = null;

            // Range size counts both ends, so 8000 to 8099 gives 100.
            int portRange = 1 + maxPort - minPort;
            int progress = 0, lastProgress = 0;

            for (var endpt = minPort; endpt <= maxPort; endpt++)
            {
                if (worker != null && worker.WorkerReportsProgress)
                {
                    lastProgress = progress;
                    // Integer percentage of ports already tried; with 100 ports, port 8050 gives
                    // 100 * 50 / 100 = 50. Reporting only on an increase keeps the number of
                    // reports to about one per percent.
                    progress = 100 * (endpt - minPort) / portRange;

                    if (progress > lastProgress)
                    {
                        worker.ReportProgress(progress);
                    }
                }

                try
                {
                    var endpoint = new IPEndPoint(addr, endpt);
                    sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    if (sock != null)
                    {
                        // Only binds; the socket is not put into listening state in this method.
                        sock.Bind(endpoint);
                        break;
                    }
                }
                catch (SocketException se)
                {
                    // Clearing the local after a failure makes a scan that never binds end with a
                    // null listener and a false result.
                    sock = null;
                    LastError = se;
                    continue;
                }
            }

            listener = sock;

            // A final 100 is sent to every worker, even one that does not report progress, and
            // even when no port was bound.
            if (worker != null)
            {
                worker.ReportProgress(100);
            }

            if (sock != null)
            {
                TraceLog.Append(Severity.Information,
                    "ECAS - Listener initialized on {0}:{1}",
                    ((IPEndPoint)sock.LocalEndPoint).Address,
                    ((IPEndPoint)sock.LocalEndPoint).Port);
            }

            return (sock != null);
        }

        /// <summary>
        /// Converts the session's ProxyTicketEventArgs into the string payload of
        /// ServiceTicketReceived.
        /// </summary>
        private void HttpSessionTicketReceived(object sender, ProxyTicketEventArgs e)
        {
            if (ServiceTicketReceived != null)
            {
                var eventArgs = new EventArgs<string>(e.Ticket);
                if (ServiceTicketReceived != null)
                {
                    ServiceTicketReceived(this, eventArgs);
                }
            }
        }

        private void OnServiceTicketReceived(object sender, EventArgs<string> e)
        {
            // The ticket is stored before validation, so ServiceTicket holds it even if validation
            // later fails.
            ServiceTicket = e.Content;

            ValidateServiceTicket(e.Content);
        }

        /// <summary>
        /// Calls the configured validation service and maps each outcome to an event: no local URL,
        /// network error, null or unreadable response, unparsable XML, failure element or unknown
        /// element all raise TicketValidationFailed.
        /// </summary>
        private void ValidateServiceTicket(string serviceTicket)
        {
            var ecasValidationServiceUrl = ClientSettings.EcasTicketValidationServiceUrl;
            var localUrl = this.LocalUrl;

            if (localUrl == null)
            {
                TraceLog.Append(Severity.Debug, "ECAS - Cannot validate service ticket!");
                if (TicketValidationFailed != null)
                {
                    TicketValidationFailed(this, new EventArgs());
                }
                return;
            }

            // The configured template receives the local URL as its first placeholder and the
            // ticket as its second.
            var serviceFullUrl = string.Format(
                ecasValidationServiceUrl, localUrl, serviceTicket);

            TraceLog.Append(Severity.Information, "ECAS - Validating service ticket");
            TraceLog.Append(Severity.Verbose, "ECAS - Calling {0}", serviceFullUrl);

            // The request carries the messaging layer's user agent and proxy settings.
            var req = (HttpWebRequest)System.Net.WebRequest.Create(serviceFullUrl);
            req.UserAgent = Messaging.GetUserAgent();
            req.Proxy = Messaging.GetWebProxy();

            HttpWebResponse resp = null;

            try
            {
                resp = (HttpWebResponse)req.GetResponse();
            }
            catch (System.Net.ProtocolViolationException ex)
            {
                LastError = ex;
                TraceLog.Append(Severity.Debug, ex);
                if (TicketValidationFailed != null)
                {
                    TicketValidationFailed(this, new EventArgs());
                }
                return;
            }
            catch (WebException ex)
            {
                LastError = ex;
                TraceLog.Append(Severity.Debug, ex);
                if (TicketValidationFailed != null)
                {
                    TicketValidationFailed(this, new EventArgs());
                }
                return;
            }

            if (resp == null)
            {
                TraceLog.Append(Severity.Debug, "ECAS - Ticket validation operation returned a null response");

                LastError = new NullReferenceException("Ticket validation operation returned a null response");

                if (TicketValidationFailed != null)
                {
                    TicketValidationFailed(this, new EventArgs());
                }
                return;
            }

            string content;
            // The helper returns false for an empty or unreadable body, which is treated like a
            // missing response.
            if (!TryGetHttpWebResponseString(resp, out content))
            {
                TraceLog.Append(Severity.Debug, "ECAS - Ticket validation operation returned an empty response");
                LastError = new NullReferenceException("Ticket validation operation returned an empty response");

                if (TicketValidationFailed != null)
                {
                    TicketValidationFailed(this, new EventArgs());
                }
                return;
            }

            XmlDocument reply = null;
            try
            {
                reply = new XmlDocument();
                // Setting XmlResolver to null means LoadXml resolves no external resources while
                // parsing the reply.
                reply.XmlResolver = null;
                reply.LoadXml(content);
            }
            catch (XmlException ex)
            {
                LastError = ex;
                TraceLog.Append(Severity.Debug, ex);
                if (TicketValidationFailed != null)
                {
                    TicketValidationFailed(this, new EventArgs());
                }
                return;
            }

            // The first child of the root element chooses the branch, following the CAS reply
            // layout of a success or failure element.
            XmlElement pt = (XmlElement)reply.DocumentElement.FirstChild;

            if (pt.Name == "cas:authenticationSuccess")
            {
                var ident = new EcasIdentity(pt);
                TraceLog.Append(Severity.Trace, "ECAS - Identity found: {0}", ident);

                // The proxy granting ticket is only logged here; GetDesktopTicket reads it from
                // the identity.
                if (ident.Has(EcasIdentityAdditionalInfo.ProxyGrantingTicket))
                {
                    TraceLog.Append(Severity.Trace, "ECAS - Proxy granting ticket found");
                }

                if (TicketValidationSucceeded != null)
                {
                    TicketValidationSucceeded(this,
                        new EventArgs<EcasIdentity>(ident));
                }

                // The desktop ticket is requested after the success event, so
                // TicketValidationSucceeded handlers run before any desktop ticket event.
                GetDesktopTicket(ident);
                
                return;
            }
            else if (pt.Name == "cas:authenticationFailure")
            {
                // The failure element becomes an exception that is stored and logged, not thrown.
                var ident = EcasTicketValidationException.FromXmlElement(pt);
                LastError = ident;
                TraceLog.Append(Severity.Debug, ident);
                if (TicketValidationFailed != null)
                {
                    TicketValidationFailed(this, new EventArgs());
                }
                return;
            }
            else
            {
                LastError = new EcasException(
                    "ECAS - Unknown XML response from ECAS validation service");
                TraceLog.Append(Severity.Debug, LastError);

                if (TicketValidationFailed != null)
                {
                    TicketValidationFailed(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Exchanges the proxy granting ticket for a desktop ticket and raises
        /// DesktopTicketReceived or DesktopTicketFailed. Network errors, empty bodies and unknown
        /// replies leave DesktopTicket unchanged.
        /// </summary>
        private void GetDesktopTicket(EcasIdentity identity)
        {
            TraceLog.Append(Severity.Information, "ECAS - Fetching desktop ticket for {0}", identity);

            string ecasDesktopTicketPrvdr = ClientSettings.EcasDesktopTicketProviderUrl;
            string proxyGrantingTicket = identity[EcasIdentityAdditionalInfo.ProxyGrantingTicket];
            string rootServiceUrl = Messaging.RootServiceUrl;

            TraceLog.Append(Severity.Verbose, "ECAS - Service name = {0}", rootServiceUrl);

            // A non-empty forced service name replaces the root service URL as the service the
            // ticket is requested for.
            if (!string.IsNullOrEmpty(ClientSettings.EcasForcedServiceName))
            {
                rootServiceUrl = ClientSettings.EcasForcedServiceName;
                TraceLog.Append(Severity.Information, "ECAS - Service name forced to {0}", rootServiceUrl);
            }

            // The provider template receives the proxy granting ticket first and the service name
            // second.
            var url = string.Format(ecasDesktopTicketPrvdr, proxyGrantingTicket, rootServiceUrl);

            // The logged URL puts asterisks in place of the proxy granting ticket, so it is not
            // written to the trace.
            TraceLog.Append(Severity.Verbose, "Calling {0}",
                string.Format(ecasDesktopTicketPrvdr, "***", rootServiceUrl));

            var req = (HttpWebRequest)System.Net.WebRequest.Create(url);

            HttpWebResponse resp = null;
            try
            {
                resp = (HttpWebResponse)req.GetResponse();
            }
            catch (System.Net.ProtocolViolationException ex)
            {
                LastError = ex;
                TraceLog.Append(Severity.Debug, ex);
                if (DesktopTicketFailed != null)
                {
                    DesktopTicketFailed(this, new EventArgs());
                }
                return;
            }
            catch (WebException ex)
            {
                LastError = ex;
                TraceLog.Append(Severity.Debug, ex);
                if (DesktopTicketFailed != null)
                {
                    DesktopTicketFailed(this, new EventArgs());
                }
                return;
            }
            
            if (resp != null)
            {
                string content;
                if (!TryGetHttpWebResponseString(resp, out content))
                {
                    TraceLog.Append(Severity.Debug, "Desktop ticket query operation returned an empty response");
                    LastError = new NullReferenceException("Desktop ticket query operation returned an empty response");

                    if (DesktopTicketFailed != null)
                    {
                        DesktopTicketFailed(this, new EventArgs());
                    }
                    return;
                }

                XmlDocument reply = new XmlDocument();
                reply.XmlResolver = null;
                reply.LoadXml(content);

                // The reply's first child decides between success and failure, as in the
                // validation reply.
                if (reply.DocumentElement.FirstChild.Name == "cas:proxySuccess")
                {
                    var desktopTicket = new EcasDesktopTicket(
                        (XmlElement)reply.DocumentElement.FirstChild);

                    TraceLog.Append(Severity.Information, "ECAS - Desktop proxy ticket received: {0}", desktopTicket);

                    if (DesktopTicketReceived != null)
                    {
                        DesktopTicketReceived(this, new EventArgs<EcasDesktopTicket>(desktopTicket));
                    }

                    // The property is set after DesktopTicketReceived is raised, so handlers
                    // reading DesktopTicket still see the earlier value.
                    LastError = null;
                    DesktopTicket = desktopTicket;

                    return;
                }
                else if (reply.DocumentElement.FirstChild.Name == "cas:proxyFailure")
                {
                    // The failure's code attribute goes into the exception message and its text is
                    // kept under the "Message" data key.
                    XmlNode failure = reply.DocumentElement.FirstChild;
                    string code = failure.Attributes["code"].Value;
                    string msg = failure.InnerText;
                    var ex = new EcasException("ECAS Proxy failure: {0}", code);
                    ex.Data.Add("Message", msg);
                    LastError = ex;

                    if (DesktopTicketFailed != null)
                    {
                        DesktopTicketFailed(this, new EventArgs());
                    }

                    // An explicit proxy failure clears any earlier desktop ticket, unlike the
                    // other failure paths.
                    DesktopTicket = null;

                    return;
                }
                else
                {
                    TraceLog.Append(Severity.Debug, "Desktop ticket query operation returned an unknown information");
                    TraceLog.Append(Severity.Verbose, content);
                    LastError = new NullReferenceException("Desktop ticket query operation returned an unknown information");

                    if (DesktopTicketFailed != null)
                    {
                        DesktopTicketFailed(this, new EventArgs());
                    }
                    return;
                }
            }
            else
            {
                LastError = new EcasException("Desktop ticket service returned an empty response");
                TraceLog.Append(Severity.Debug, LastError);

                if (DesktopTicketFailed != null)
                {
                    DesktopTicketFailed(this, new EventArgs());
                }
            }
        }

        private EcasDesktopTicket desktopTicket;

        /// <summary>
        /// Set only by GetDesktopTicket: replaced on success, cleared on a proxy failure.
        /// </summary>
        public EcasDesktopTicket DesktopTicket
        {
            get { return desktopTicket; }
            private set { desktopTicket = value; }
        }

        /// <summary>
        /// Finds and returns the IPv4 address of the local host.
        /// </summary>
        /// <returns>An <see cref="IPAddress"/> of the local host.</returns>
        private IPAddress GetLocalHostIPAddr()
        {
            // Resolves localhost and picks the first IPv4 entry, so the listener binds to an IPv4
            // loopback address even when IPv6 entries come first.
            try
            {
                IPHostEntry localHostInfo = Dns.GetHostEntry(LOCAL_HOST);
                var addr = FindAddress(localHostInfo.AddressList, AddressFamily.InterNetwork);
                return addr;
            }
            catch (SocketException ex)
            {
                LastError = ex;
                return null;
            }
        }

        /// <summary>
        /// Returns the first address of the requested family in array order, or null when none
        /// matches or the array is empty.
        /// </summary>
        private static IPAddress FindAddress(IPAddress[] addresses, AddressFamily family)
        {
            foreach (IPAddress addr in addresses)
            {
                if (addr.AddressFamily == family) return addr;
            }
            return null;
        }

        /// <summary>
        /// Delegates to the shared ECAS helper and logs its exception only when it reports failure
        /// with one; closeResponse is passed on and defaults to true.
        /// </summary>
        private static bool TryGetHttpWebResponseString(HttpWebResponse response, out string respContent, bool closeResponse = true)
        {
            Exception ex;
            var res = Com.Sydevan.Utilities.ECAS.EcasHelper.TryGetHttpWebResponseString(
                response, out respContent, out ex, closeResponse);

            if (!res && ex != null)
            {
                TraceLog.Append(Severity.Debug, ex);
            }

            return res;
        }

        #region IDisposable Members

        /// <summary>
        /// Makes repeated Dispose calls no-ops.
        /// </summary>
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                // Managed resources disposal
                if (session != null)
                {
                    // The session is stopped before the socket is touched.
                    session.StopListening();
                    session = null;
                }

                if (listener != null)
                {
                    // Disconnect and Dispose run only for a connected socket; otherwise the
                    // reference is just dropped.
                    if (listener.Connected)
                    {
                        TraceLog.Append(Severity.Verbose, "ECAS - Disposing listener socket");
                        listener.Disconnect(false);
                        listener.Dispose();
                    }
                    listener = null;
                }
            }
            disposed = true;
        }

        #endregion
    }
}
