/*
 * Unit tests of messaging pieces that need no server: reading and using a Token, finding names in
 * a service description with Discovery, and turning a failed DataResponse into a MessagingError.
 * Each XmlReader is built over literal XML and positioned on its root element before ReadXml is
 * called.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.MessagingLayer.WSDL;
using Com.Sydevan.Utilities;
using Xunit;

namespace GET.Tests.MessagingLayer
{
    public class MessagingLayerTests
    {
        static XmlReader Reader(string xml)
        {
            XmlReader r = XmlReader.Create(new StringReader(xml));
            // Moves the reader past any leading non-content, so ReadXml starts on the root
            // element.
            r.MoveToContent();
            return r;
        }

        [Fact]
        public void AskTokenReplyScramblesThePasswordAndDummyTokenIsRecognised()
        {
            // The token as AskToken returns it; Authenticate sends Base64(UTF-16LE password XOR token bytes).
            Token token = new Token();
            // Here the Token element is wrapped in an AskTokenResult element, as the reply to
            // AskToken carries it.
            token.ReadXml(Reader("<AskTokenResult><Token birth=\"2024;3;1;10;20;30;40\">0A1B2C3D</Token></AskTokenResult>"));
            Assert.False(token.IsDummy);
            byte[] key = { 0x0A, 0x1B, 0x2C, 0x3D };
            byte[] pwd = Encoding.Unicode.GetBytes("pass");
            // The expected value is computed independently. Each byte of the UTF-16LE password is
            // XORed with the key bytes taken in turn, so "pass" (8 bytes) uses the 4-byte key
            // twice.
            for (int i = 0; i < pwd.Length; i++)
                pwd[i] ^= key[i % key.Length];
            Assert.Equal(Convert.ToBase64String(pwd), token.Scramble("pass"));

            Token notReady = new Token();
            // A bare Token element with this birth value and content is read as a dummy.
            notReady.ReadXml(Reader("<Token birth=\"1;1;1;0;0;0;0\">DEADBEEFDEADBEEF</Token>"));
            Assert.True(notReady.IsDummy);
        }

        [Fact]
        public void DiscoveryListsTheOperationsAndTypesOfAServiceDescriptionFile()
        {
            // A Guid makes the file name unique, and the finally block deletes the file even when
            // an assertion fails.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wsdl");
            File.WriteAllText(path,
                "<definitions xmlns='http://schemas.xmlsoap.org/wsdl/' xmlns:s='http://www.w3.org/2001/XMLSchema' targetNamespace='http://GET.sydevan.com/'>" +
                "<types><s:schema targetNamespace='http://GET.sydevan.com/'><s:element name='GetVersionResponse'/><s:complexType name='Token'/></s:schema></types>" +
                "<portType name='AuthServiceSoap'><operation name='GetVersion'/><operation name='GetUserSettings'/></portType></definitions>");
            try
            {
                // UriBuilder turns the temporary path into a file URI, so Discovery reads the
                // description from disk.
                Discovery d = new Discovery(new UriBuilder("file", "", 0, path).Uri.AbsoluteUri, null, "test");
                // Names are found among portType operations, schema elements and schema
                // complexTypes alike.
                Assert.True(d.FunctionOrTypeExists("GetUserSettings"));
                Assert.True(d.FunctionOrTypeExists("GetVersionResponse"));
                Assert.True(d.FunctionOrTypeExists("Token"));
                Assert.False(d.FunctionOrTypeExists("GetLicenseMode"));
                // The lookup is case-sensitive: the lowercase form of an existing operation is not
                // found.
                Assert.False(d.FunctionOrTypeExists("getusersettings"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void MessagingErrorFromAFailedResponseCarriesItsStatusAndMessage()
        {
            DataResponse<StringContent> r = new DataResponse<StringContent>();
            // The status attribute becomes Status, xval becomes ExtraValue and Msg becomes
            // Message. dur is not checked.
            r.ReadXml(Reader("<GetAlertDetailsResult status=\"NotFound\" dur=\"10\" xval=\"-1\"><Msg>No such alert</Msg><Content/></GetAlertDetailsResult>"));

            MessagingError e = new MessagingError(r.Status, r.IsolationStatus, r.Exception, r.Message, r.ExtraValue);
            Assert.Equal(ResponseStatus.NotFound, e.Status);
            Assert.Equal("No such alert", e.Message);
            Assert.Equal(-1, e.ExtraValue);
            // The XML carries no exception, so Exception must be null.
            Assert.Null(e.Exception);
        }
    }
}
