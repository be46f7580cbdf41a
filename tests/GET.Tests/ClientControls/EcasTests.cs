/*
 * Tests the client's ECAS sign-in. EcasIdentity and EcasDesktopTicket are checked as they parse
 * CAS service-response elements. Against the GETServer fixture, three more tests cover the
 * EcasListener answering a slow browser, the internal proxy web server passing on a ticket from a
 * request, and a full sign-in whose identity and desktop ticket authenticate with Messaging.
 * Response builds the parsed elements. Each sign-in test calls LoadWindowSettings first, and the
 * last test swaps in a modified ClientSettings file, then loads the original again in its finally
 * block.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.ECAS;
using Com.Sydevan.GET.ClientApp.ECAS.v2;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.ClientControls
{
    public class EcasTests
    {
        /// <summary>
        /// Wraps the fragment in a serviceResponse root that declares the cas prefix, so the
        /// prefixed names parse. It returns the root's first child, the success, failure or proxy
        /// element that the constructors take.
        /// </summary>
        static XmlElement Response(string inner)
        {
            var doc = new XmlDocument();
            doc.LoadXml("<cas:serviceResponse xmlns:cas='http://www.yale.edu/tp/cas'>" + inner + "</cas:serviceResponse>");
            return (XmlElement)doc.DocumentElement.FirstChild;
        }

        [Fact]
        public void IdentityReadsUserAndGrantingTicketOfASuccessResponse()
        {
            var id = new EcasIdentity(Response("<cas:authenticationSuccess><cas:user>alice</cas:user><cas:proxyGrantingTicket>PGT-1</cas:proxyGrantingTicket></cas:authenticationSuccess>"));
            Assert.Equal("alice", id.Identity);
            Assert.Equal("PGT-1", id[EcasIdentityAdditionalInfo.ProxyGrantingTicket]);
            // With no proxyGrantingTicket element, the indexer is expected to give null rather
            // than throw.
            Assert.Null(new EcasIdentity(Response("<cas:authenticationSuccess><cas:user>bob</cas:user></cas:authenticationSuccess>"))[EcasIdentityAdditionalInfo.ProxyGrantingTicket]);
        }

        [Fact]
        public void DesktopTicketReadsTheProxyTicketAndRefusesAFailure()
        {
            Assert.Equal("PT-42", new EcasDesktopTicket(Response("<cas:proxySuccess><cas:proxyTicket>PT-42</cas:proxyTicket></cas:proxySuccess>")).Value);
            // A proxyFailure element must make the constructor throw exactly ArgumentException.
            Assert.Throws<ArgumentException>(() => new EcasDesktopTicket(Response("<cas:proxyFailure code='X'>no</cas:proxyFailure>")));
        }
    }

    [Collection("GETServer")]
    public class EcasSignInTests
    {
        /// <summary>
        /// The fixture is accepted but not stored; the tests reach the server through the static
        /// Messaging and ClientSettings state.
        /// </summary>
        public EcasSignInTests(StandIn server)
        {
        }

        [Fact]
        public void TheListenerAnswersABrowserThatSendsItsRequestAfterConnecting()
        {
            Windows.SignedIn.LoadWindowSettings();
            using (EcasListener listener = new EcasListener(32 * 1024))
            using (TcpClient browser = new TcpClient())
            {
                Assert.True(listener.CreateListenerSocket());
                browser.Connect((IPEndPoint)listener.ListenerSocket.LocalEndPoint); // and sends a moment later
                // The pause makes the request arrive 300 ms after the connection opens, which is
                // the late-sender case this test covers.
                Thread.Sleep(300);
                byte[] request = Encoding.ASCII.GetBytes("GET /favicon.ico HTTP/1.1\r\nHost: localhost\r\n\r\n");
                browser.GetStream().Write(request, 0, request.Length);
                browser.ReceiveTimeout = 10000;
                // ReadToEnd returns only when the listener closes the connection, so the full
                // reply and the close must both come within the 10-second receive timeout.
                string reply = new StreamReader(browser.GetStream()).ReadToEnd();
                Assert.StartsWith("HTTP/1.1 200 OK", reply);
                Assert.Contains("Content-Length: ", reply);
                // Two Environment.NewLine sequences end the headers, and the HTML body must start
                // right after them.
                Assert.Contains(Environment.NewLine + Environment.NewLine + "<!DOCTYPE html>", reply);
            }
        }

        [Fact]
        public void TheProxyWebServerHandsOnTheTicketABrowserBringsBackAndStops()
        {
            Windows.SignedIn.LoadWindowSettings();
            // The server class is internal, so it is looked up by full name in the program's
            // assembly and driven through reflection.
            Type type = typeof(EcasHTTPSession).Assembly.GetType("Com.Sydevan.GET.ClientApp.ECAS.EcasProxyWebServer");
            // twice, so that the first server's accept, ended as it stops, comes back while the second one runs
            for (int run = 0; run < 2; run++)
            {
                // 7001 is the constructor argument; the connection below uses whatever HostName
                // and Port the instance reports.
                object web = Activator.CreateInstance(type, 7001);
                string ticket = null;
                ManualResetEvent received = new ManualResetEvent(false);
                // The handler stores the ticket before signalling, so ticket is set once the wait
                // below succeeds.
                type.GetEvent("EventTicketRecieved").AddEventHandler(web, new EventHandler<ProxyTicketEventArgs>((s, e) => { ticket = e.Ticket; received.Set(); }));
                Assert.Equal("Success", Reflect.Call(web, "Start").ToString());
                using (TcpClient browser = new TcpClient())
                {
                    browser.Connect((string)type.GetProperty("HostName").GetValue(web), (int)type.GetProperty("Port").GetValue(web));
                    byte[] request = Encoding.ASCII.GetBytes("GET /?ticket=ST-1 HTTP/1.1\r\nHost: x\r\n\r\n");
                    browser.GetStream().Write(request, 0, request.Length);
                    // The server has up to 10 seconds to read ST-1 from the query string and raise
                    // the event.
                    Assert.True(received.WaitOne(10000));
                }
                Assert.Equal("ST-1", ticket);
                // The server is stopped and disposed before the next run builds a new one with the
                // same argument.
                Reflect.Call(web, "Stop");
                ((IDisposable)web).Dispose();
            }
        }

        [Fact]
        public void ASignInThroughEcasGivesAnEcasProfile()
        {
            Windows.SignedIn.LoadWindowSettings();
            // the ECAS pages are the stand-in's, as a setting says
            string dir = ClientSettings.ApplicationPath, settings = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // GetLeftPart with UriPartial.Authority keeps only the scheme, host and port of the
            // root service URL.
            string root = new Uri(Messaging.RootServiceUrl).GetLeftPart(UriPartial.Authority);
            // The copy inserts an Authentication section just before the closing Settings tag and
            // leaves the original file untouched.
            File.WriteAllText(settings, File.ReadAllText(Path.Combine(dir, "ClientSettings.xml"))
                .Replace("</Settings>", "<Section name=\"Authentication\"><Value key=\"EcasServerRootUrl\">" + root + "</Value></Section></Settings>"));
            ClientSettings.Load(settings, dir, dir, dir);
            try
            {
                using (EcasListener listener = new EcasListener(32 * 1024))
                {
                    string identity = null, ticket = null;
                    ManualResetEvent done = new ManualResetEvent(false);
                    // Identity comes from validation success. Done fires on either the ticket or
                    // its failure, so a failure ends the wait early and then fails at Authenticate
                    // with a null ticket.
                    listener.TicketValidationSucceeded += (s, e) => identity = e.Content.Identity;
                    listener.DesktopTicketReceived += (s, e) => { ticket = e.Content.Value; done.Set(); };
                    listener.DesktopTicketFailed += (s, e) => done.Set();
                    Assert.True(listener.CreateListenerSocket());
                    // the user signs in on the ECAS page the dialog opens, and the browser goes back to the listener
                    using (WebClient browser = new WebClient())
                    {
                        browser.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                        // EcasLoginUrl is formatted with the listener's local URL, and this form
                        // post plays the user's sign-in on the page the dialog would open.
                        browser.UploadString(string.Format(ClientSettings.EcasLoginUrl, listener.LocalUrl), "username=bruno&password=bruno-pass");
                    }
                    Assert.True(done.WaitOne(20000));

                    // The earlier session is dropped so that Authenticate opens a new one with the
                    // ECAS identity and ticket; the second Disconnect leaves no session behind.
                    Messaging.Disconnect();
                    Assert.True(Messaging.Authenticate(identity, ticket, false, true).Succeeded);
                    Assert.True(Messaging.Descriptor.Profile.ECASProfile);
                    Messaging.Disconnect();
                }
            }
            finally
            {
                // Reloading the original file restores the shared settings for later tests, even
                // when an assertion above has failed.
                ClientSettings.Load(Path.Combine(dir, "ClientSettings.xml"), dir, dir, dir);
                File.Delete(settings);
            }
        }
    }
}
