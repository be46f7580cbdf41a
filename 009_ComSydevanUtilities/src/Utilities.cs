/*
 * Checks files against stored MD5 signatures and finds other running copies of a process. SigFile
 * pairs a file with a signature file beside it; the first line of that file holds the hash that
 * Create wrote, and IsValid hashes the file again and compares the two. SingleInstance looks for
 * another process with the current process's name, optionally in the same session, and RaiseWindow
 * sends two show commands to a process's main window.
 */
using Microsoft.Win32;
using System;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Com.Sydevan.Utilities
{
    public sealed class SigFile
    {
        public const string _SIGEXT = "sig";
        private string md5;
        private string file;

        // constructor that opens the signature file
        public SigFile(string filename)
        {
            md5 = null;

            // open the signature file (verify filename is valid)
            if (filename == null)
            {
                throw new ArgumentNullException();
            }

            if (!File.Exists(filename))
            {
                throw new System.IO.IOException(string.Format("File does not exist: {0}",
                    filename));
            }

            // Only the extension changes, so data.bin maps to data.sig, and files whose names
            // differ only by extension share one signature file.
            string sig = Path.ChangeExtension(filename, _SIGEXT);

            if (!File.Exists(sig))
            {
                throw new IOException(string.Format("Signature file does not exist for {0}",
                    filename));
            }

            TextReader reader = new StreamReader(sig, System.Text.Encoding.ASCII);
            // Only the first line is kept, and an empty signature file leaves md5 null.
            md5 = reader.ReadLine();
            reader.Close();
            file = filename;
        }
    
        // returns true if the specified file matches the signature
        public bool IsValid
        {
            get
            {
                // The hash is computed again on every access, so the result follows the file's
                // current contents and each call reads the whole file.
                string md5Actual = Util.GetMD5Hash(file);
                return (md5Actual == md5);
            }
        }

        // creates a signature for the specified file
        public static void Create(string filename, bool overwrite)
        {
            if (filename == null)
            {
                throw new ArgumentNullException();
            }

            // make sure the specified file exists
            if (!File.Exists(filename))
            {
                throw new System.IO.IOException(string.Format("File does not exist: {0}",
                    filename));
            }

            // make sure the signature file doesn't already exist
            string sig = Path.ChangeExtension(filename, _SIGEXT);
            // When overwrite is set, an existing signature is replaced, because the writer below
            // opens with append set to false and truncates the file.
            if (!overwrite && File.Exists(sig))
            {
                throw new System.IO.IOException(string.Format("Signature file already exists for {0}",
                    filename));
            }

            // create the signature
            TextWriter writer = new StreamWriter(sig, false, System.Text.Encoding.ASCII);
            writer.WriteLine(Util.GetMD5Hash(filename));
            writer.Close();
        }
    }

    public static class SingleInstance
    {
        #region Methods
        [DllImport("User32.dll")]
        public static extern int ShowWindowAsync(IntPtr hWnd, int swCommand);

        public static void RaiseWindow(Process p)
        {
            if (p != null)
            {
                IntPtr hWnd = p.MainWindowHandle;

                // The two show commands are sent in this order, and ShowWindowAsync posts each one
                // and returns without waiting for the target window.
                ShowWindowAsync(hWnd, 2);
                ShowWindowAsync(hWnd, 9);
            }
        }

        public static Process OtherInstanceRunning(Process current)
        {
            return OtherInstanceRunning(current, false);
        }

        public static Process OtherInstanceRunning(Process current, bool userIsolation)
        {
 
            // Processes are matched by name only, so any process with the same name counts; the Id
            // check skips the caller's own entry.
            Process[] processes = Process.GetProcessesByName(current.ProcessName);

            Process otherInstance = null;

            foreach (Process process in processes)
            {
                if (process.Id != current.Id)
                {
                    // With userIsolation set, processes in other sessions are skipped. The first
                    // match is returned, or null when there is none.
                    if (userIsolation)
                    {
                        if (process.SessionId != current.SessionId)
                            continue;

                        otherInstance = process;
                        break;
                    }
                    else
                    {
                        otherInstance = process;
                        break;
                    }
                }
            }

            return otherInstance;
        }
        #endregion
    }

}
