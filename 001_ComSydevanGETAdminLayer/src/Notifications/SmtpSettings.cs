/*
 * Plain holder for SMTP connection settings, filled through its properties or the Create factory
 * and read by EMailNotification when it builds its SmtpClient.
 */
using System.Net;
using System.Text;

namespace Com.Sydevan.GET.AdminLayer.Notifications {
    public sealed class SmtpSettings {

        #region Private Variables

        private string host;
        private int port;
        private ICredentialsByHost credentials;
        private bool useSsl;
        private int timeout;

        #endregion

        #region Public Properties

        public string Host { get { return host; } set { host = value; } }
        public int Port { get { return port; } set { port = value; } }
        public ICredentialsByHost Credentials { get { return credentials; } set { credentials = value; } }
        public bool UseSSL { get { return useSsl; } set { useSsl = value; } }
        /// <summary>
        /// Passed unchanged to SmtpClient.Timeout, so the value is in milliseconds, and an instance
        /// built without setting it keeps 0.
        /// </summary>
        public int Timeout { get { return timeout; } set { timeout = value; } }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // For Host relay, Port 25, SSL on, credentials set and Timeout 100000 this yields
            // relay:25;SSL;AUTH;Timeout=100000. The credentials themselves are never written out.
            sb.AppendFormat("{0}:{1}", Host, Port);
            if (UseSSL) sb.Append(";SSL");
            if (Credentials != null) sb.Append(";AUTH");
            sb.AppendFormat(";Timeout={0}", Timeout);

            return sb.ToString();
        }
        
        #endregion

        #region Factory Methods

        /// <summary>
        /// Create a SmtpSettings instance easily
        /// </summary>
        /// <param name="host">If not specified, the SmtpSettings instance will contain all needed default values</param>
        /// <param name="port">Optional</param>
        /// <param name="useDfltCredentials">Optional</param>
        /// <param name="smtpLogin">Optional</param>
        /// <param name="smtpPwd">Optional</param>
        /// <param name="useSsl"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static SmtpSettings Create(string host, int port, bool useSsl, int timeout, bool useDfltCredentials=true, string smtpLogin=null, string smtpPwd=null) {
            var cnf = new SmtpSettings();
            cnf.Host = host;
            cnf.Port = port;
            cnf.UseSSL = useSsl;
            cnf.Timeout = timeout;

            // This branch ignores smtpLogin and smtpPwd entirely.
            if (useDfltCredentials) {
                cnf.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
            } else {
                NetworkCredential cred = null;
                // A null or empty login leaves Credentials null, which EMailNotification turns
                // into UseDefaultCredentials = true on its client.
                if (!string.IsNullOrEmpty(smtpLogin)) {
                    cred = new NetworkCredential(smtpLogin, smtpPwd);
                }

                cnf.Credentials = cred;
            }

            return cnf;
        }
        #endregion
    }
}
