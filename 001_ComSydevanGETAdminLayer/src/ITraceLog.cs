using System;

namespace Com.Sydevan.GET.AdminLayer
{
	/// <summary>
	/// Interface for Logs.
	/// <para>All Log classes must inherit from this interface</para>
	/// </summary>
	public interface ITraceLog
	{
		/// <summary>
		/// Raised when the log itself fails, so callers learn of failures that Append does not
		/// throw.
		/// </summary>
		event EventHandler<LogEventArgs> ErrorHappened;

		/// <summary>
		/// Enables Logs.
		/// </summary>
		/// <remarks>Enables event logging</remarks>
		void Enable();

		/// <summary>
		/// Enables Logs.
		/// </summary>
		/// <param name="sevFilter">Severities to log</param>
		/// <remarks>Enables event logging</remarks>
		void Enable(Severity sevFilter);

		/// <summary>
		/// Disables Logs.
		/// </summary>
		void Disable();

		/// <summary>
		/// Gets whether or not the Logging is enabled.
		/// </summary>
		bool Enabled
		{
			get;
		}

		/// <summary>
		/// Gets or sets the filter for Log events.
		/// </summary>
		Severity SeverityFilter
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the name of the Log. This practically
		/// represents the application name.
		/// </summary>
		string ApplicationName
		{
			get;
			set;
		}

        /// <summary>
        /// Gets the name of the current log file.
        /// <para>
        /// If not applicable, returns null. 
        /// </para>
        /// </summary>
        string GetCurrentLog();

        /// <summary>
        /// Appends a new report.
        /// </summary>
        /// <param name="severity">Severity</param>
        /// <param name="method">Method</param>
        /// <param name="message">Message</param>
        void Append(Severity severity, string method, string message);
	}
}
