using System;
using System.Reflection;
using System.Text;
using System.Xml;
using Com.Sydevan.GET.ClientApp.ECAS;
using Com.Sydevan.GET.ClientApp.ECAS.v2;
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
}
