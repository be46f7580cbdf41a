using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.Utilities.DataStructures;
using Xunit;

namespace GET.Tests.GETServer
{
    /// <summary>Starts the server stand-in on a free port, points the client's settings at it and initializes Messaging.</summary>
    public sealed class StandIn : IDisposable
    {
        /// <summary>
        /// repo is the repository root and script is the stubs/GETServer folder that holds the run
        /// and stop scripts. port is the chosen port as text; it is passed to both scripts and
        /// written into the client settings.
        /// </summary>
        readonly string repo, script, port;
        /// <summary>
        /// Set by Configure to a fresh temporary folder and deleted recursively by Dispose.
        /// </summary>
        string dir;

        public StandIn()
        {
            DirectoryInfo root = new DirectoryInfo(Environment.CurrentDirectory);
            // Walks up the parents of the current directory until one contains
            // stubs/GETServer/run, so the tests work from any folder below the repository.
            // Reaching the filesystem root without finding it leaves root null.
            while (root != null && !File.Exists(Path.Combine(root.FullName, "stubs", "GETServer", "run")))
                root = root.Parent;
            if (root == null)
                throw new InvalidOperationException("Run the tests from the repository (stubs/GETServer/run not found)");
            repo = root.FullName;
            script = Path.Combine(repo, "stubs", "GETServer");
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port.ToString();
            l.Stop();
            Run("run");
            try
            {
                Configure();
            }
            catch
            {
                Run("stop");
                throw;
            }
        }

        void Configure()
        {
            dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "config"));
            File.WriteAllText(Path.Combine(dir, "ClientSettings.xml"), "<Settings><Section name=\"Connection\"><Value key=\"ServerURL\">127.0.0.1/</Value>" +
                "<Value key=\"HttpPort\" type=\"System.Int32\">" + port + "</Value></Section></Settings>");
            // the client's own MessagingSettings.xml, which names the stand-in's types and properties
            File.Copy(Path.Combine(repo, "011_ComSydevanGETClientApp", "Runtime", "MessagingSettings.xml"), Path.Combine(dir, "MessagingSettings.xml"));
            // The temporary folder is passed for all three remaining path arguments.
            ClientSettings.Load(Path.Combine(dir, "ClientSettings.xml"), dir, dir, dir);
            Messaging.Initialize(Path.Combine(dir, "MessagingSettings.xml"), "GET.Tests ", TriStateEnum.False, null);
        }

        void Run(string command)
        {
            // Runs the script through bash with the port as its only argument and blocks until it
            // exits. A nonzero exit code becomes an InvalidOperationException that names the
            // command.
            Process p = Process.Start(new ProcessStartInfo("bash", Path.Combine(script, command) + " " + port) { UseShellExecute = false });
            p.WaitForExit();
            if (p.ExitCode != 0)
                throw new InvalidOperationException(command + " failed");
        }

        /// <summary>Signs in as the data file's first user and loads the server's business dictionary.</summary>
        public void SignIn()
        {
            Assert.True(Messaging.Authenticate("alice", "alice-pass", false).Succeeded);
            Messaging.CheckDictionary();
        }

        public void Dispose()
        {
            // Stops the server first, then removes the temporary folder and the settings files in
            // it.
            Run("stop");
            Directory.Delete(dir, true);
        }
    }

    /// <summary>
    /// xUnit creates a single StandIn for every class marked [Collection("GETServer")] and disposes
    /// it after the last of them.
    /// </summary>
    [CollectionDefinition("GETServer", DisableParallelization = true)]
    public class GETServerCollection : ICollectionFixture<StandIn>
    {
    }

    [Collection("GETServer")]
    public class GETServerTests
    {
        readonly StandIn server;

        /// <summary>
        /// xUnit injects the shared fixture. This class never reads it, but requesting it makes
        /// sure the server is running.
        /// </summary>
        public GETServerTests(StandIn server)
        {
            this.server = server;
        }

        [Fact]
        public void SignsInADataFileUserAndRefusesAWrongPassword()
        {
            // Disconnects first so that the attempt does not start from an earlier test's session.
            // A wrong password for a known user must report WrongPasswordForUser, and the later
            // correct one must yield a profile named after that user.
            Messaging.Disconnect();
            UserDescriptor wrong = Messaging.Authenticate("bruno", "not-his", false);
            Assert.False(wrong.Succeeded);
            Assert.Equal(AuthenticationFailErrorCodeEnum.WrongPasswordForUser, wrong.Error);
            UserDescriptor right = Messaging.Authenticate("bruno", "bruno-pass", false);
            Assert.True(right.Succeeded);
            Assert.Equal("bruno", right.Profile.Name);
            // Ends the session so that later tests do not inherit this user's sign-in.
            Messaging.Disconnect();
        }
    }
}
