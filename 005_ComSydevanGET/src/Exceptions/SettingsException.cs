using System;
using Com.Sydevan.GET.ConfigurationLayer.Properties;

namespace Com.Sydevan.GET.Exceptions {
    /// <summary>
    /// This class represents exceptions that generically occur while using the
    /// configuration settings service.
    /// </summary>
    [Serializable()]
    public class SettingsException : Exception {

        // private members
        private string _section;
        /// <summary>
        /// Section and key are set only by the section/key constructors. The message-only
        /// constructors leave both null.
        /// </summary>
        private string _key;
        /// <summary>
        /// Status has no setter and is fixed by the constructor used, so callers can branch on it.
        /// </summary>
        private StatusEnum _status;

        /// <summary>
        /// indicates the severity of the start up error or exception
        /// </summary>
        public enum StatusEnum {
            /// <summary>
            /// Both message-only constructors give this value.
            /// </summary>
            Warning,
            Severe,
            /// <summary>
            /// Only the section/key constructors give this value, even when the inner exception
            /// shows a different cause.
            /// </summary>
            KeyNotFound
        }

        /// <summary>
        /// returns the section that the error occurred in
        /// </summary>
        public string Section {
            get {
                return _section;
            }
        }

        /// <summary>
        /// returns the setting that the error occurred with
        /// </summary>
        public string Key {
            get {
                return _key;
            }
        }

        /// <summary>
        /// contains teh status of the errors
        /// </summary>
        public StatusEnum Status {
            get {
                return _status;
            }
        }

        /// <summary>
        /// initialize an error with a message
        /// </summary>
        /// <param name="msg">The message to display</param>
        public SettingsException(String msg) 
            : base(msg) {
                // Defaults to Warning, because the message alone does not identify a setting.
                _status = StatusEnum.Warning;
            }

        /// <summary>
        /// initialize an error with a message and an inner exception
        /// </summary>
        /// <param name="msg">the message to display</param>
        /// <param name="inner">The inner exception</param>
        public SettingsException(String msg, Exception inner)
            : base(msg, inner) {
                _status = StatusEnum.Warning;
            }

        /// <summary>
        /// initialize an error with the section and the key it occurred in
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        public SettingsException(String section, String key)
            : this(section, key, null) {
        }

        /// <summary>
        /// initialize an error with the section, the key it occurred in,
        /// and an inner exception
        /// </summary>
        /// <param name="section">Section containing the error</param>
        /// <param name="key">Key that the error occurred with</param>
        /// <param name="inner">Inner exception</param>
        public SettingsException(String section, String key, Exception inner)
            : base("Error accessing " + section + "/" + key, inner) {
            // The message is built by plain concatenation, so a null section or key shows as an
            // empty string, for example "Error accessing /" when both are null.
            _section = section;
            _key = key;
            
            _status = StatusEnum.KeyNotFound;
        }
    }

    /// <summary>
    /// Thrown when a signature can't be verified in a configuration file
    /// </summary>
    public class SettingsSignatureException : SettingsException {

        /// <summary>
        /// creates a new exception
        /// </summary>
        public SettingsSignatureException()
            : base(Resources._ex_SIGNFAIL) {
        }

        /// <summary>
        /// create a new exception
        /// </summary>
        /// <param name="inner"></param>
        public SettingsSignatureException(Exception inner)
            : base(Resources._ex_SIGNFAIL, inner) {
        }
    }
}
