/*
 * Immutable event data passed to ErrorHappened subscribers, recording when the failure was
 * reported, the message being written, any exception and where the log lives.
 */
using System;

namespace Com.Sydevan.GET.AdminLayer {
	/// <summary>
	/// Description of LogEventArgs.
	/// </summary>
    public sealed class LogEventArgs : EventArgs{
        
        #region Private Fields

        private readonly DateTime dt;
        private readonly string message;
        private readonly Exception ex;
        private readonly Severity sev;
        private readonly string location;
        private readonly bool alternate;

        #endregion

        public LogEventArgs(Exception ex, string message, Severity sev, string location, bool alternate){
            // Local time taken when the args are built, that is when the failure is reported, not
            // when the entry was first formatted.
            dt = DateTime.Now;
            this.message = message;
            this.ex = ex;
            this.sev = sev;
            this.location = location;
            this.alternate = alternate;
        }
        
        #region Public Properties

        public string Message { get { return message; } }
        public DateTime Timestamp { get { return dt; } }
        public Exception Error { get { return ex; } }
        public Severity Severity { get { return sev; } }
        /// <summary>
        /// In the case of FileLog will be the complete file name pertaining to the affected log
        /// </summary>
        public string LogLocation { get { return location; } }
        public bool AlternateLog { get { return alternate; } }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            // The fields are tab-separated in this order: timestamp, exception message or - when
            // Error is null, message, severity, location, alternate flag. A row-count failure from
            // DatabaseLog therefore shows - in the second column.
            return string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}",
                                Timestamp, ex == null ? "-" : ex.Message,
                                Message, Severity, LogLocation, AlternateLog);
        }
        

        #endregion
    }
}
