using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Com.Sydevan.GET.AdminLayer {
    /// <summary>
    /// Management for simple text log
    /// </summary>
    internal sealed class FileLog : ITraceLog {

        #region Private Members

        private string appName = "My application";
        private Severity sevFilter = Severity.Full;

        #endregion

        private event EventHandler<UnhandledExceptionEventArgs> stdLogAccessFailedHandler;
        public event EventHandler<UnhandledExceptionEventArgs> StdLogAccessFailed { add { stdLogAccessFailedHandler += value; } remove { stdLogAccessFailedHandler -= value; } }

        private event EventHandler<UnhandledExceptionEventArgs> altLogAccessFailedHandler;
        public event EventHandler<UnhandledExceptionEventArgs> AltLogAccessFailed { add { altLogAccessFailedHandler += value; } remove { altLogAccessFailedHandler -= value; } }

        private event EventHandler<LogEventArgs> errorHappened;
        public event EventHandler<LogEventArgs> ErrorHappened { add { errorHappened += value; } remove { errorHappened -= value; } }

        private bool enabled;

        #region Public Methods

        private LockObject lck;

        /// <summary>
        /// Constructor with a full definition
        /// </summary>
        /// <param name="mainPath">(Mandatory) Log directory for st object</param>
        /// <param name="altPath">(Optional: if not null, the same structure)</param>
        /// <param name="nameText">(Mandatory) Text name given to log file</param>
        /// <param name="extension">(Optional: string.empty if not specified) Log extension</param>
        public FileLog(string mainPath, string altPath, string nameText, string extension)
        {
            lck = new LockObject();
            this.mainPath = mainPath;
            this.altPath = altPath;
            this.nameText = nameText;
            this.extension = extension;
        }

        private string mainPath = string.Empty;
        private string altPath = string.Empty;
        private string nameText = "Log-";
        private string extension = "log";

        public void Enable() {
            enabled = true;
        }

        public void Enable(Severity sevFilter) {
            this.sevFilter = sevFilter;
            enabled = true;
        }

        public void Disable() {
            enabled = false;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Allow to set which errors or messages shall pass into the log
        /// </summary>
        public Severity SeverityFilter {
            get { return sevFilter; }
            set { sevFilter = value; }
        }

		/// <summary>
		/// Flags whether the log is currently enabled
		/// </summary>
		public bool Enabled {
			get { return enabled; }
		}

		/// <summary>
        /// Establishes the name of the application.
        /// </summary>
        public string ApplicationName {
            get { return appName; }
            set {
                if (value == null)
                    throw new ArgumentNullException();
                appName = value;
            }
        }

        public void Append(Severity severity, string method, string message) {
            
            // Severity is a bit mask, so an entry passes when it shares at least one bit with the
            // filter. Forced entries always pass, whatever the filter is set to. The enabled flag
            // is not consulted.
            if ((SeverityFilter & severity) > 0 || severity == Severity.Forced ) {
                WriteLine( severity, method, message);
            }
        }

        /// <summary>
        /// Tries to retrieve the current log inmediately from its persistent storage or cache
        /// </summary>
        /// <returns>Returns the complete text of the current log. This call can cause a significant delay and may fail
        /// (returning null) if the storage is not accessible</returns>
        public string GetCurrentLog() {
            var sb = new StringBuilder();

            // Uses the same lock as the writers, so a read never sees a half-written line from
            // this instance. If the file is missing or unreadable, the exception reaches the
            // caller rather than returning null.
            lock(lck) {
                TextReader rdr = new StreamReader(LogPath);
                string p;
                while ((p = rdr.ReadLine()) != null) {
                    sb.AppendLine(p);
                }
                rdr.Close();
            }

            return sb.ToString();
        }

		/// <summary>
		/// Obtains the full path of the current log
		/// </summary>
		public string LogPath {
			get {
                // The file name carries the current local date, for example "Log-" + "2024-01-31"
                // + ".log". As a result, each day starts a new file and the path is worked out
                // again on every call.
                string fileName = string.Format("{0}{1}.{2}", nameText, DateTime.Now.ToString("yyyy-MM-dd"), extension);
                return Path.Combine(mainPath, fileName);
			}
		}

		/// <summary>
		/// Obtains the full path of the alternate log (if defined at contruction)
		/// </summary>
		public string AltLogPath {
			get {
				// A null or empty alternate path turns the fallback off.
				if (string.IsNullOrEmpty(altPath))
					return null;

                string fileName = string.Format("{0}{1}.{2}", nameText, DateTime.Now.ToString("yyyy-MM-dd"), extension);
                return Path.Combine(altPath, fileName);
			}
		}

		#endregion

        #region Private Methods

        /// <summary>
        /// Creates a line in text format
        /// </summary>
        /// <param name="message">The text message</param>
        private string BuildLogEntry(Severity severity, string message, string method)
        {
            //<time>\t<category>\t<message>
            DateTime logTime = DateTime.Now;

            StringBuilder buffer = new StringBuilder();
            buffer.Append(logTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            buffer.Append(TabChar);
            buffer.Append(logTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
            buffer.Append(TabChar);
            buffer.Append(TraceLog.TextCode(severity));
            buffer.Append(TabChar);
            // A null method is written as "?.?()".
            buffer.AppendFormat("{0}()", (method == null ? "?.?" : method));
            buffer.Append(TabChar);
            buffer.Append(message);

            return buffer.ToString();
        }

        /// <summary>
        /// Request from public interface to write a line into log. If an LOG alternate path is specified, and an error appears trying to
        /// access the main log, a copy of the message is written into the alternate LOG.
        /// </summary>
        /// <param name="message">The message to be written in text format</param>
        private void WriteLine(Severity severity, string method, string message)
        {
            // The line is built once, so if the main file fails, the alternate file gets exactly
            // the same text.
            string text = BuildLogEntry(severity, message, method);

            Exception stdEx = null;
            // The alternate file is used only when the main write fails. ErrorHappened fires only
            // when no copy was stored anywhere: either the alternate write also failed, or there
            // is no alternate.
            if (!WriteToLog(LogPath, text, out stdEx)) // Write to standard LOG
            {
                if (stdLogAccessFailedHandler != null)
                    stdLogAccessFailedHandler(null, new UnhandledExceptionEventArgs(stdEx, false));

                if (AltLogPath != null)         // Write to alternate LOG
                {
                    Exception altEx = null;
                    if (!WriteToLog(AltLogPath, text, out altEx))
                    {
                        if (altLogAccessFailedHandler != null)
                            altLogAccessFailedHandler(null, new UnhandledExceptionEventArgs(altEx, false));

                        if (errorHappened != null)
                            errorHappened(null, new LogEventArgs(altEx, message, severity, LogPath, true));
                    }
                }
                else if (errorHappened != null)
                    errorHappened(null, new LogEventArgs(stdEx, message, severity, LogPath, false));
            }
        }

        /// <summary>
        /// Low-level log file writer
        /// </summary>
        /// <param name="fileName">The LOG path</param>
        /// <param name="content">The data to be written</param>
        /// <param name="ex">If an exeption has been occurred the exception value will be returned here</param>
        /// <returns>TRUE if writing operation has been succesful, otherwise (and exception if available) FALSE</returns>
        private bool WriteToLog(string fileName, string content, out Exception ex)
        {
            bool locked = false;
            ex = null;
            TextWriter output = null;

            // All file access from this instance is serialized, so the exists check and the create
            // or append cannot race within the process. Other instances or processes are not
            // covered by this lock.
            lock (lck)
            {
                try
                {
                    // A new daily file gets a start line and a column header before its first
                    // entry.
                    if (!File.Exists(fileName))
                    {
                        output = CreateLog(fileName);
                    }
                    else
                    {
                        output = OpenLog(fileName);
                    }

                    output.WriteLine(content);
                    // Set only after the line has been handed to the writer. Close in the finally
                    // block flushes the data, and always runs, even when opening or writing
                    // throws.
                    locked = true;
                }
                catch (Exception e)
                {
                    ex = e;
                }
                finally
                {
                    if (output != null)
                        output.Close();
                }
            }
            return locked;
        }

        /// <summary>
        /// Creates a completely new LOG, on the origin of time
        /// </summary>
        private TextWriter CreateLog(string fname)
        {
            // Creates missing folders, so the first write to a new path succeeds once the
            // directory can be made.
            if (Path.GetDirectoryName(fname) != null && !Directory.Exists(Path.GetDirectoryName(fname)))
                Directory.CreateDirectory(Path.GetDirectoryName(fname));

            TextWriter output = File.CreateText(fname);

            DateTime now = DateTime.Now;
            // The "hh" format gives a 12-hour time with no AM/PM, unlike the "HH" used in entries.
            // The start line also uses the current culture.
            output.WriteLine("Log started {0} {1}", now.ToString("yyyy-MM-dd"), now.ToString("hh:mm:ss"));
            output.WriteLine();

            // The header columns match the layout built by BuildLogEntry: date, time, category,
            // Class.Method() and message, separated by tabs.
            StringBuilder header = new StringBuilder();
            header.Append("Date");
            header.Append(TabChar);
            header.Append("Time");
            header.Append(TabChar);
            header.Append("Cat");
            header.Append(TabChar);
            header.Append("Class.Method");
            header.Append(TabChar);
            header.Append("Message");

            output.WriteLine(header.ToString());

            return output;

        }

        /// <summary>
        /// Opens an existing LOG for appending
        /// </summary>
        private TextWriter OpenLog(string fname)
        {
            TextWriter output = null;
            try
            {
                output = File.AppendText(fname);
            }
            catch (Exception)
            {
                throw;
            }
            return output;
        }

        private const char TabChar = '\t';

        #endregion
    }
}
