namespace Com.Sydevan.GET.AdminLayer
{
	/// <summary>
	/// Specifies the severity of a log event.
	/// </summary>
	/// <remarks>Flags property - flags can be combined.</remarks>
	[System.Flags]
	public enum Severity : byte
	{
		/// <summary>
        /// Represents an informational message
		/// </summary>
        Informational = 1,
		/// <summary>
        /// Represents a warning
		/// </summary>
        Warning = 2,
		/// <summary>
        /// Represents an error
		/// </summary>
		Error = 4,
		/// <summary>
        /// Represents a critical error
		/// </summary>
		Critical = 8,
        /// <summary>
        /// Represents a debug message
        /// </summary>
        Debug = 16,
        /// <summary>
        /// Used by the Security Agent
        /// </summary>
        Security = 32,
		/// <summary>
		/// Always logged
		/// </summary>
		Forced = 64,
		/// <summary>
		/// Everything but Debug and Forced
		/// </summary>
        Default = Informational | Warning | Error | Critical | Security,
		/// <summary>
		/// Everything but Forced
		/// </summary>
        Full = Informational | Warning | Error | Critical | Debug | Security,
		/// <summary>
		/// Only errors
		/// </summary>
		ErrorsOnly = Error | Critical,
		/// <summary>
		/// Errors and Warnings
		/// </summary>
        WarningsAndErrors = Warning | Error | Critical,
		/// <summary>
		/// The other names its callers use for the same levels
		/// </summary>
		INF = Informational, INFO = Informational, Info = Informational, INFORMATION = Informational, Information = Informational,
		MESSAGE = Informational, Normal = Informational, Notice = Informational, Low = Informational,
		WARN = Warning, Warn = Warning, WARNING = Warning, WNG = Warning, Alert = Warning, MEDIUM = Warning, Minor = Warning,
		ERROR = Error, Exception = Error, ARROW = Error, PROBLEM_MINOR = Error,
		CRITICAL = Critical, FATAL = Critical, Fatal = Critical, Severe = Critical, Stop = Critical,
		DEBUG = Debug, Verbose = Debug, Spam = Debug, Trace = Debug, TRACE = Debug, DETAIL = Debug, Details = Debug,
	}
}
