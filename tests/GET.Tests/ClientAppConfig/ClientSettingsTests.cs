/*
 * Loads ClientSettings from XML files written to fresh temporary locations and checks the derived
 * connection values, paths and defaults. ClientSettings is static, so each Load replaces whatever
 * an earlier test set, and every test removes its files in finally.
 */
using System.IO;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.Exceptions;
using Xunit;

namespace GET.Tests.ClientAppConfig
{
    public class ClientSettingsTests
    {
        [Fact]
        public void LoadsServerUrlPortAndProtocolFromTheSettingsFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "ClientSettings.xml");
            // Settings are sections of keyed Value elements; HttpsPort carries the System.Int32
            // type and the others are read as text.
            File.WriteAllText(file, "<Settings><Section name=\"Connection\"><Value key=\"ServerURL\">myhost/GET/</Value>" +
                "<Value key=\"Protocol\">HTTPS</Value><Value key=\"HttpsPort\" type=\"System.Int32\">8443</Value>" +
                "<Value key=\"ConnectionTimeout\">15</Value></Section></Settings>");
            try
            {
                // All three folder arguments point to the temporary folder; the configuration path
                // then comes out as its config subfolder.
                ClientSettings.Load(file, dir, dir, dir);
                Assert.Equal(ClientSettings.ProtocolTypeEnum.HTTPS, ClientSettings.ConnectionProtocol);
                Assert.Equal("https://myhost:8443/GET/", ClientSettings.ServerURL);
                // The authentication service URL is the server URL plus AuthService.asmx.
                Assert.Equal("https://myhost:8443/GET/AuthService.asmx", ClientSettings.AuthenticationWebServiceURL);
                Assert.Equal(15, ClientSettings.ConnectionTimeout);
                Assert.Equal(Path.Combine(dir, "config"), ClientSettings.ConfigurationPath);
                // No branding picture is configured: the built-in one is used.
                Assert.Equal(16, ClientSettings.BrandingPicture.Width);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void WithRemoteConfigurationFilesTheIntroPageIsAskedOfTheServer()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "ClientSettings.xml");
            // Only a server URL and a RemoteHTTP file location are given, so the URL falls back to
            // http on port 80.
            File.WriteAllText(file, "<Settings><Section name=\"Connection\"><Value key=\"ServerURL\">myhost/GET/</Value></Section>" +
                "<Section name=\"Files\"><Value key=\"Location\">RemoteHTTP</Value></Section></Settings>");
            try
            {
                ClientSettings.Load(file, dir, dir, dir);
                // The intro page name carries the language code, introEN.html, and is fetched from
                // the server's config folder.
                Assert.Equal("http://myhost:80/GET/config/introEN.html", ClientSettings.GetIntroHTMLFileName("EN"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AMissingOrBrokenSettingsFileRaisesSettingsExceptionAndNoFileGivesTheDefaults()
        {
            string file = Path.GetTempFileName();
            // Truncated XML, so parsing it fails.
            File.WriteAllText(file, "<Settings><Section>");
            try
            {
                Assert.Throws<SettingsException>(() => ClientSettings.Load(file));
                // A path to a file that does not exist fails as well, unlike a null path.
                Assert.Throws<SettingsException>(() => ClientSettings.Load(file + ".missing"));
                // no file found (null): the defaults, as the program's start promises
                ClientSettings.Load((string)null);
                Assert.Equal("http://localhost:80/", ClientSettings.ServerURL);
            }
            finally
            {
                // Removes the temporary file whatever the outcome.
                File.Delete(file);
            }
        }
    }
}
