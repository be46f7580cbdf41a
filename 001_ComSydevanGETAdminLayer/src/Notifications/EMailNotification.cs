using System;
using System.ComponentModel;
using System.Net;
using System.Net.Mail;

namespace Com.Sydevan.GET.AdminLayer.Notifications {
	/// <summary>
	/// Description of Notification.
	/// </summary>
    public sealed class EMailNotification : IDisposable {
        
        #region Private Members

        private Exception error;
        private readonly MailMessage message;
        private readonly SmtpClient client;

        #endregion

        #region Constructors

        public EMailNotification(string from, string[] tos, string title, string body, bool isHtml, SmtpSettings settings)
        {
            // All arguments are checked before anything is allocated, so a rejected call leaves
            // nothing to dispose. An empty "from" is rejected with ArgumentNullException as well.
            if (string.IsNullOrEmpty(from)) throw new ArgumentNullException("from");
            if (tos == null || tos.Length == 0) throw new ArgumentException("tos");
            if (string.IsNullOrEmpty(title)) throw new ArgumentNullException("title");
            if (string.IsNullOrEmpty(body)) throw new ArgumentNullException("body");
            if (settings == null) throw new ArgumentNullException("settings");

            // The first recipient goes through the MailMessage constructor and the rest are added
            // to To. An address with bad syntax makes MailMessage throw a FormatException.
            this.message = new MailMessage(from, tos[0], title, body);
            message.IsBodyHtml = isHtml;
            if (tos.Length > 1)
            {
                for (int i = 1; i < tos.Length; i++)
                {
                    message.To.Add(tos[i]);
                }
            }

            this.client = CreateSmtpClient(settings.Host, settings.Port, settings.Credentials, settings.UseSSL, settings.Timeout);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Holds an exception if one has been raised during the operation
        /// </summary>
        public Exception Error { get { return error; } }

        public MailMessage Message { get { return message; } }

        #endregion

        #region Public Methods

        /// <summary>
        /// Synchronously sends the message.
        /// </summary>
        /// <returns>True if the operation has been succesful, false otherwise</returns>
        public bool Send()
        {
            // Only SMTP failures are captured into Error. Other exceptions, such as the client
            // being disposed or already sending, still reach the caller.
            try
            {
                client.Send(message);
                return true;
            }
            catch (SmtpFailedRecipientsException e)
            {
                error = e;
                return false;
            }
            catch (SmtpException e)
            {
                error = e;
                return false;
            }
        }

        /// <summary>
        /// Sends the message asynchronously. The <see cref="SendComplete" /> will be raised when the send 
        /// operation ends and the error can be examined to see if the operation has succeed.
        /// </summary>
        /// <returns>True if the operation has started, false otherwise</returns>
        public bool SendAsync()
        {
            try
            {
                // Starting a second send before the first completes throws
                // InvalidOperationException, which is not caught here. The outcome arrives through
                // SendComplete, not through Error.
                client.SendAsync(this.message, null);
                return true;
            }
            catch (SmtpFailedRecipientsException e)
            {
                error = e;
                return false;
            }
            catch (SmtpException e)
            {
                error = e;
                return false;
            }
        }

        #endregion

        private SmtpClient CreateSmtpClient(string smtpRelay, int port, ICredentialsByHost credentials, bool useSsl, int timeout)
        {
            SmtpClient client = new SmtpClient(smtpRelay, port);
            // Without credentials, the process's default credentials are used.
            if (credentials == null)
            {
                client.UseDefaultCredentials = true;
            }
            else
            {
                client.Credentials = credentials;
            }
            client.EnableSsl = useSsl;
            client.Timeout = timeout;
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            // Completion is re-raised with this notification as the sender, so handlers never see
            // the SmtpClient itself.
            client.SendCompleted += new SendCompletedEventHandler(OnSmtpClientSendComplete);

            return client;
        }

        private EventHandler<AsyncCompletedEventArgs> SendCompleteHandler;
        /// <summary>
        /// Event handler. Assign one to be able to determine the message send success
        /// </summary>
		public event EventHandler<AsyncCompletedEventArgs> SendComplete { add { SendCompleteHandler += value; } remove { SendCompleteHandler -= value; } }

        private void OnSmtpClientSendComplete(object sender, AsyncCompletedEventArgs e) {
            if (SendCompleteHandler != null)
            {
                SendCompleteHandler(this, e);
            }
        }

        /// <summary>
        /// Disposing while an asynchronous send is still running can cut off that send.
        /// </summary>
        public void Dispose()
        {
            if (client != null)
                client.Dispose();

            if (message != null)
                message.Dispose();
        }
    }

}
