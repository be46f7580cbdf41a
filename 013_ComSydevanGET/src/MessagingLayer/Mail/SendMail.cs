/*
 * Loads an IMailSender implementation at runtime from an assembly file and exposes the instance
 * through MailObject. A missing file raises ArgumentException; failing to find or create the class
 * raises MailException.
 */
using System;
using Com.Sydevan.GET.Exceptions;

namespace Com.Sydevan.GET.MessagingLayer.Mail
{
    public sealed class SendMail
    {
        private IMailSender senderModule;
        #region constructors
        public SendMail(string senderModuleName, string className)
        {
            if (!System.IO.File.Exists(senderModuleName))
                throw new ArgumentException("File does not exist");

            // Assembly.LoadFile requires an absolute path and throws for a relative one.
            System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFile(senderModuleName);

            if (assembly == null)
                throw new MailException("Failed to load assembly module");

            Type senderType = assembly.GetType(className, false, false);

            if (senderType == null)
                throw new MailException("Failed to load mail sender class");

            // Binds to a public parameterless instance constructor; the cast throws
            // InvalidCastException if the class does not implement IMailSender.
            senderModule = (IMailSender)assembly.CreateInstance(senderType.FullName, false, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, null, null, null);
            if (senderModule == null)
                throw new MailException("Failed to instanciate mail sender class");
        }
        #endregion

        public IMailSender MailObject
        {
            get { return senderModule; }
        }
    }
}
