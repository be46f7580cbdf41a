using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace Com.Sydevan.GET.AdminLayer
{
	/// <summary>
	/// This class utilizes the Singleton pattern.
	/// So you can use the static members of this class
	/// at any time.
	/// </summary>
    public static class TraceLog
    {
        /// <summary>
        /// Occurs when the log class can not access the log
        /// </summary>
        public static event EventHandler<UnhandledExceptionEventArgs> LogAccessFailed;

        /// <summary>
        /// Occurs when a log event is triggered. Only events matching the trigger severity filter are triggered.
        /// </summary>
        public static event EventHandler<LogEventArgs> TriggeredEventLogged;

        /// <summary>
        /// Occurs when an error happens in the log itself.
        /// </summary>
        public static event EventHandler<LogEventArgs> ErrorHappened;

		/// <summary>
		/// Holds the one and only instance
		/// of this class.
		/// <para>
		/// This is the "Singleton" part of the implementation.
		/// </para>
		/// </summary>
        private static ITraceLog instance = null;

		/// <summary>
		/// Gets the current instance
		/// of ITraceLog.
		/// </summary>
        public static ITraceLog Instance
		{
			get { return instance; }
		}
		
		/// <summary>
		/// Enables logging.
		/// </summary>
        public static void Enable()
        {
            if (instance == null)
            {
                throw new Exception("Instance not initialized!");
            }
            instance.Enable();
        }

		/// <summary>
		/// Enables logging for the specific severity level.
		/// </summary>
		public static void Enable(Severity sevFilter)
		{
            if (instance == null)
            {
                throw new Exception("Instance not initialized!");
            }
            instance.Enable(sevFilter);
		}

		/// <summary>
		/// Disables logging.
		/// </summary>
		public static void Disable()
		{
            if (instance == null)
            {
                throw new Exception("Instance not initialized!");
            }
            instance.Disable();
		}

		/// <summary>
		/// Gets or sets the name of the current application.
		/// </summary>
        public static string ApplicationName
		{
			get
			{
                if (instance == null)
                {
                    throw new Exception("Instance not initialized!");
                }
                return instance.ApplicationName;
			}
			set
			{
                if (instance == null)
                {
                    throw new Exception("Instance not initialized!");
                }
                instance.ApplicationName = value;
			}
		}

        /// <summary>
        /// Holds the flag for logging to Event Viewer.
        /// </summary>
        private static bool _logToEventViewer = false;

        /// <summary>
        /// Determines whether or not TraceLog should log to Event Viewer.
        /// </summary>
        public static bool LogToEventViewer
        {
            get
            {
                return _logToEventViewer;
            }
            set
            {
                _logToEventViewer = value;
            }
        }
        /// <summary>
        /// Gets or sets the severity filter for this class.
        /// </summary>
        private static Severity SeverityFilter
        {
            get
            {
                if (instance == null)
                {
                    throw new Exception("Instance not initialized!");
                }
                return instance.SeverityFilter;
            }
            set
            {
                if (instance == null)
                {
                    throw new Exception("Instance not initialized!");
                }
                instance.SeverityFilter = value;
            }
        }

        /// <summary>
        /// Holds the severity filter for LogEvents.
        /// </summary>
        private static Severity _sevEventFilter = Severity.Critical;

        /// <summary>
        /// Gets or sets the severity filter for firing Log Events.
        /// </summary>
        public static Severity TriggerEventSeverityFilter
        {
            get
            {
                return _sevEventFilter;
            }
            set
            {
                _sevEventFilter = value;
            }
        }

        /// <summary>
        /// Holds the flag for determining whether or not
        /// TraceLog should locate the calling method automatically.
        /// </summary>
        private static bool _enableMethodFind = true;

		/// <summary>
		/// Gets or sets whether or not TraceLog should locate 
		/// the calling method.
		/// </summary>
        public static bool EnableMethodFind
		{
            get { return _enableMethodFind; }
            set { _enableMethodFind = value; }
		}
		
		/// <summary>
		/// Initializes the class. Instance is now accessible.
		/// </summary>
        public static bool Init(string logDir, string altLogDir, string logPfx, string extension)
		{
			// A second call keeps the first instance and returns false; the new directories are
			// ignored.
			if (instance != null)
				return false;

            FileLog log = new FileLog(logDir, altLogDir, logPfx, extension);
            // The FileLog events are forwarded to the static events, so subscribers do not need
            // the instance.
            log.AltLogAccessFailed += new EventHandler<UnhandledExceptionEventArgs>(fl_AltLogAccessFailed);
            log.StdLogAccessFailed += new EventHandler<UnhandledExceptionEventArgs>(fl_StdLogAccessFailed);
            log.ErrorHappened += new EventHandler<LogEventArgs>(fl_ErrorHappened);
            instance = log;

			return true;
		}

        /// <summary>
        /// Handles the ErrorHappened event of the fl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LogEventArgs"/> instance containing the event data.</param>
        private static void fl_ErrorHappened(object sender, LogEventArgs e)
        {
            if(ErrorHappened != null)
            {
                ErrorHappened(sender, e);
            }
        }

        /// <summary>
        /// Handles the StdLogAccessFailed event of the fl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.UnhandledExceptionEventArgs"/> instance containing the event data.</param>
        private static void fl_StdLogAccessFailed(object sender, UnhandledExceptionEventArgs e)
        {
            if (LogAccessFailed != null)
            {
                LogAccessFailed(sender, e);
            }
        }

        /// <summary>
        /// Handles the AltLogAccessFailed event of the fl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.UnhandledExceptionEventArgs"/> instance containing the event data.</param>
        private static void fl_AltLogAccessFailed(object sender, UnhandledExceptionEventArgs e)
        {
            if (LogAccessFailed != null)
            {
                LogAccessFailed(sender, e);
            }
        }
		
		/// <summary>
		/// Gets the name of the current
		/// Log type.
		/// </summary>
		public static string LogType
		{
            get
            {
                if (instance == null)
                    return "None";
                else
                    return instance.GetType().Name;
            }
		}
		
		/// <summary>
		/// Gets whether or not the Log Is Initialized.
		/// </summary>
		public static bool IsInitialized
		{
            get { return instance != null; }
		}
		
		/// <summary>
		/// Appends a new report.
		/// </summary>
		/// <param name="severity">Severity</param>
		/// <param name="message">Message</param>
		public static void Append(Severity severity, string message)
		{
            // The trigger event runs before the enabled check in AppendInternal, so it fires even
            // while logging is disabled or no instance exists.
            HandleEventLoggedEvent(severity, message, null);
            AppendInternal(severity, message);
		}

        /// <summary>
        /// Formats the message and then appends the report.
        /// </summary>
        /// <param name="severity">The severity.</param>
        /// <param name="format">The format string.</param>
        /// <param name="args">The format arguments.</param>
		public static void Append(Severity severity, string format , params object[] args) 
		{
			// With null args the format string is logged as given, so braces in it are not parsed.
			string message = (args == null) ? format : string.Format( format , args);

            HandleEventLoggedEvent(severity, message, null);
            AppendInternal(severity, message);
        }

        /// <summary>
        /// Converts the exception to string and then appends the report.
        /// </summary>
        /// <param name="severity">The severity.</param>
        /// <param name="ex">The ex.</param>
        public static void Append(Severity severity, Exception ex)
        {
            // Subscribers get only the exception message, while the log file gets the full
            // formatted text.
            HandleEventLoggedEvent(severity, (ex == null) ? "No exception" : ex.Message, ex);
            AppendInternal(severity, (ex == null) ? "No exception" : FormatException(ex));
        }

        /// <summary>
        /// Internal logging function
        /// </summary>
        private static void AppendInternal(Severity severity, string message)
        {
            // Without an instance the entry is dropped and only a Warning is raised through
            // ErrorHappened.
            if (instance == null)
            {
                if (ErrorHappened != null)
                {
                    ErrorHappened(null, new LogEventArgs(null, "Log instance not created", Severity.Warning, "AppendInternal()", false));
                }
                return;
            }

            if (!instance.Enabled)
                return;

            string method = null;
            if (_enableMethodFind)
                method = FindCallingMethod();

            instance.Append(severity, method, message);
        }

        /// <summary>
        /// Handles the event logged event.
        /// </summary>
        /// <param name="severity">The severity.</param>
        /// <param name="msg">The MSG.</param>
        /// <param name="ex">The ex.</param>
        private static void HandleEventLoggedEvent(Severity severity, string msg, Exception ex)
        {
            // Only severities matching the trigger filter go further, and nothing at all happens
            // when no handler is subscribed to TriggeredEventLogged, so with no subscriber the
            // event log is never written either. The filter defaults to Critical only.
            if ((TriggerEventSeverityFilter & severity) > 0 && TriggeredEventLogged != null)
            {
                if (LogToEventViewer)
                {
                    WriteToEventLog(severity, msg);
                }

                // Only an exact Debug value is held back here; a combined value that includes
                // Debug still raises the event.
                if (severity != Severity.Debug && TriggeredEventLogged != null)
                {
                    TriggeredEventLogged(null, new LogEventArgs(ex, msg, severity, null, false));
                }
            }
        }
		
		/// <summary>
		/// Formats an exception to string.
		/// </summary>
		public static string FormatException(Exception ex)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(ex.GetType().FullName);
			sb.Append("{Fn={");
			// TargetSite is null when the exception was never thrown, for example one that was
			// only constructed.
			sb.Append((ex.TargetSite == null) ? "(none)" : ex.TargetSite.DeclaringType.FullName);
			sb.Append(".");
			sb.Append((ex.TargetSite == null) ? "(none)" : ex.TargetSite.Name);
			sb.Append("}");
			if (ex.Data.Count > 0)
			{
				sb.Append(";Data={");
				int extraDataIdx = 1;
				foreach (object extraKey in ex.Data.Keys)
				{
					sb.Append(extraKey);
					sb.Append("=");
					sb.Append(ex.Data[extraKey]);
					// A separator goes between entries only, so none follows the last pair.
					if (extraDataIdx < ex.Data.Count)
					{
						sb.Append(";");
					}
					extraDataIdx++;
				}
				sb.Append("};");
			}
			sb.Append("StackTrace={");
			sb.Append(ex.StackTrace);
			sb.Append("};Source={");
			sb.Append(ex.Source);
			sb.Append("};Message={");
			sb.Append(ex.Message);
			sb.Append("}");

			// Inner exceptions are formatted recursively and nested inside this one's braces.
			if (ex.InnerException != null)
			{
				sb.Append(";Inner={");
				sb.Append(FormatException(ex.InnerException));
				sb.Append("}");
			}

			sb.Append("}");
			return sb.ToString();
		}
		
		/// <summary>
        /// Returns the code corresponding to the severity level.
		/// </summary>
		internal static string TextCode(Severity severity)
		{
			// Only single flags map to a code; a combined value such as ErrorsOnly gives "???".
			switch (severity)
			{
				case Severity.Forced:
					return "SYS";
				case Severity.Critical:
					return "CRI";
				case Severity.Debug:
					return "DBG";
				case Severity.Error:
					return "ERR";
				case Severity.Informational:
					return "INF";
				case Severity.Warning:
					return "WRN";
                case Severity.Security:
                    return "SEC";
				default:
					return "???";
			}
		}

        private static void WriteToEventLog(Severity severity, string message)
        {
            // The calling method is taken from inside this helper, so the stack walk still passes
            // through TraceLog frames before it finds the caller.
            if (instance == null)
                return;

            string log = BuildLogEntry(severity, message, FindCallingMethod());

            //check to see if the source exists
            if (!EventLog.SourceExists(ApplicationName))
            {
                EventLog.CreateEventSource(ApplicationName, "Application");
            }


            EventLogEntryType type = EventLogEntryType.Information;

            // Debug and any combined flags fall to the default branch and return without writing,
            // even though the entry was already built.
            switch (severity)
            {
                case Severity.Forced:
                case Severity.Informational:
                    type = EventLogEntryType.Information;
                    break;
                case Severity.Warning:
                    type = EventLogEntryType.Warning;
                    break;
                case Severity.Error:
                case Severity.Critical:
                    type = EventLogEntryType.Error;
                    break;
                case Severity.Security:
                    type = EventLogEntryType.SuccessAudit;
                    break;
                default:
                    return;
            }

            // The severity byte value is used as the event ID, e.g. Error becomes 4.
            EventLog.WriteEntry(ApplicationName, log, type, (int)severity);

        }
        private static string BuildLogEntry(Severity severity, string message, string method)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Type={0}", TextCode(severity));
            sb.Append(" ");
            sb.Append(message);

            if (!String.IsNullOrEmpty(method))
            {
                sb.AppendFormat(" in [{0}]", method);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets the app identity.
        /// </summary>
        internal static string GetEntryAssemblyIdentity()
        {

            Assembly asm = Assembly.GetEntryAssembly();
            // GetEntryAssembly is null when the process was started from unmanaged code, so this
            // falls back to the assembly holding this class.
            if (asm == null)
                asm = Assembly.GetExecutingAssembly();

            AssemblyName asmName = asm.GetName();
            return string.Format("{0} v{1}", asmName.Name, asmName.Version);
        }
		
		/// <summary>
		/// Locates the calling method name.
		/// </summary>
        private static string FindCallingMethod()
        {
            string name = null;

            // Skipping 2 frames drops FindCallingMethod itself and its direct caller; the loop
            // then also skips any remaining TraceLog frames, so the result is the first method
            // outside this class.
            StackTrace trace = new StackTrace(2);
            foreach (StackFrame frame in trace.GetFrames())
            {
                MethodBase method = frame.GetMethod();
                Type type = method.ReflectedType;

                // The match is on the simple type name, so any class named TraceLog in another
                // namespace is skipped too.
                if (type.Name != "TraceLog")
                {
                    // A '*' before the method name marks a static method, e.g. "Program.*Main".
                    name = String.Format("{0}.{1}{2}", type.Name, (method.IsStatic ? "*" : ""), method.Name);
                    break;
                }
            }

            if (name == null)
                return "(Unknown method)";

            return name;
        }

        /// <summary>
        /// Gets the name of the current logfile
        /// </summary>
        public static string GetCurrentLog()
        {
            if (instance == null)
                return null;
            return instance.GetCurrentLog();
        }
    }
}
