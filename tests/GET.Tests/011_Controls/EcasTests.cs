using System;
using System.IO;
using System.Net;
using System.Reflection;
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
            Assert.Null(new EcasIdentity(Response("<cas:authenticationSuccess><cas:user>bob</cas:user></cas:authenticationSuccess>"))[EcasIdentityAdditionalInfo.ProxyGrantingTicket]);
        }

        [Fact]
        public void DesktopTicketReadsTheProxyTicketAndRefusesAFailure()
        {
            Assert.Equal("PT-42", new EcasDesktopTicket(Response("<cas:proxySuccess><cas:proxyTicket>PT-42</cas:proxyTicket></cas:proxySuccess>")).Value);
            Assert.Throws<ArgumentException>(() => new EcasDesktopTicket(Response("<cas:proxyFailure code='X'>no</cas:proxyFailure>")));
        }

        [Fact]
        public void TheListenersReplyToTheBrowserStartsWithItsHttpHeader()
        {
            // the header SendHtmlResponse sends before the page
            MethodInfo header = typeof(EcasHTTPSession).GetMethod("CreateHtmlHeader", BindingFlags.Static | BindingFlags.NonPublic);
            string text = Encoding.ASCII.GetString((byte[])header.Invoke(null, new object[] { "GET Client Listener", "text/html", 42 }));
            Assert.StartsWith("HTTP/1.1 200 OK", text);
            Assert.Contains("Content-Length: 42", text);
            Assert.EndsWith(Environment.NewLine + Environment.NewLine, text);
        }
    }

    [Collection("GETServer")]
    public class EcasSignInTests
    {
        public EcasSignInTests(StandIn server)
        {
        }

        [Fact]
        public void ASignInThroughEcasGivesAnEcasProfile()
        {
            Windows.SignedIn.LoadWindowSettings();
            // the ECAS pages are the stand-in's, as a setting says
            string dir = ClientSettings.ApplicationPath, settings = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string root = new Uri(Messaging.RootServiceUrl).GetLeftPart(UriPartial.Authority);
            File.WriteAllText(settings, File.ReadAllText(Path.Combine(dir, "ClientSettings.xml"))
                .Replace("</Settings>", "<Section name=\"Authentication\"><Value key=\"EcasServerRootUrl\">" + root + "</Value></Section></Settings>"));
            ClientSettings.Load(settings, dir, dir, dir);
            try
            {
                using (EcasListener listener = new EcasListener(32 * 1024))
                {
                    string identity = null, ticket = null;
                    ManualResetEvent done = new ManualResetEvent(false);
                    listener.TicketValidationSucceeded += (s, e) => identity = e.Content.Identity;
                    listener.DesktopTicketReceived += (s, e) => { ticket = e.Content.Value; done.Set(); };
                    listener.DesktopTicketFailed += (s, e) => done.Set();
                    Assert.True(listener.CreateListenerSocket());
                    // the user signs in on the ECAS page the dialog opens, and the browser goes back to the listener
                    using (WebClient browser = new WebClient())
                    {
                        browser.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                        browser.UploadString(string.Format(ClientSettings.EcasLoginUrl, listener.LocalUrl), "username=bruno&password=bruno-pass");
                    }
                    Assert.True(done.WaitOne(20000));

                    Messaging.Disconnect();
                    Assert.True(Messaging.Authenticate(identity, ticket, false, true).Succeeded);
                    Assert.True(Messaging.Descriptor.Profile.ECASProfile);
                    Messaging.Disconnect();
                }
            }
            finally
            {
                ClientSettings.Load(Path.Combine(dir, "ClientSettings.xml"), dir, dir, dir);
                File.Delete(settings);
            }
        }
    }
}
