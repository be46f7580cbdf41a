// Stand-in for the client's updater, Updater.exe, which no build of the client ships. FrameworkWindow.PerformUpdate
// starts it from the program folder with the address of a release (a zip the server names) and then the client's own
// start arguments. It downloads the zip, writes each of its files beside the program as NAME.updated and lists NAME in
// postupdate.lst (the client's next start puts them in place: FrameworkWindow.PostUpdate), then, once the client that
// started it has ended (it goes on running, and its files are in use until then), starts the client again with its
// arguments.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;

namespace Updater
{
    static class Program
    {
        /// <summary>The client's program, beside the updater.</summary>
        const string Client = "011_ComSydevanGETClientApp";

        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Updater RELEASE-URL [client arguments]");
                return 2;
            }
            Process starter = Starter();
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            byte[] release;
            using (WebClient web = new WebClient())
                release = web.DownloadData(args[0]);

            using (ZipArchive zip = new ZipArchive(new MemoryStream(release)))
            using (StreamWriter list = File.AppendText(Path.Combine(folder, "postupdate.lst")))
            {
                foreach (ZipArchiveEntry entry in zip.Entries.Where(e => e.Name.Length > 0))
                {
                    string target = Path.Combine(folder, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (Stream from = entry.Open())
                    using (Stream to = File.Create(target + ".updated"))
                        from.CopyTo(to);
                    list.WriteLine(entry.FullName);
                }
            }
            Console.WriteLine("Updater: {0} downloaded beside {1}", args[0], Client);

            string exe = Path.Combine(folder, Client + ".exe");
            if (!File.Exists(exe))
                return 1;
            Console.WriteLine("Updater: {0} starts again once the running one has ended", Client);
            while (starter != null && !starter.HasExited)
                System.Threading.Thread.Sleep(500);
            string arguments = string.Join(" ", args.Skip(1).Select(a => a.Contains(" ") ? "\"" + a + "\"" : a));
            Process.Start(new ProcessStartInfo(exe, arguments) { WorkingDirectory = folder, UseShellExecute = false });
            return 0;
        }

        /// <summary>The process that started the updater (the client), where the system tells it (/proc), else null.</summary>
        static Process Starter()
        {
            try
            {
                string stat = File.ReadAllText("/proc/self/stat"); // pid (name) state ppid ...
                return Process.GetProcessById(int.Parse(stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1]));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
