/*
 * Defines a serializable exception for the mail component that carries a MailExceptionTypeEnum
 * category alongside the usual message and inner exception. Constructors without a category set it
 * to Unknown. The category travels through serialization under the key "type": GetObjectData
 * writes it and the private constructor reads it back, so both must use the same key.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace Com.Sydevan.GET.Exceptions
{
    [Serializable]
    public sealed class MailException : Exception
    {
        private MailExceptionTypeEnum type;

        public MailException()
        {
            this.type = MailExceptionTypeEnum.Unknown;
        }

        public MailException(String message)
            : base(message)
        {
            this.type = MailExceptionTypeEnum.Unknown;
        }

        public MailException(String message, Exception inner)
            : base(message, inner)
        {
            this.type = MailExceptionTypeEnum.Unknown;
        }

        // Ensure Exception is Serializable
        private MailException(SerializationInfo info,
           StreamingContext context)
            : base(info, context)
        {
            // The cast relies on GetObjectData having stored the value under "type"; if that entry
            // is missing, GetValue throws SerializationException.
            this.type = (MailExceptionTypeEnum)info.GetValue("type", typeof(MailExceptionTypeEnum));
        }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand,
           Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("type", this.type);
        }

        /// <summary>
        /// The message is built from the category name; for example, Unknown gives "Mail component
        /// exception Unknown".
        /// </summary>
        public MailException(MailExceptionTypeEnum type)
            : base("Mail component exception " + type.ToString())
        {
            this.type = type;
        }

        public MailException(MailExceptionTypeEnum type, Exception inner)
            : base("Mail component exception " + type.ToString(), inner)
        {
            this.type = type;
        }

        public MailExceptionTypeEnum Type
        {
            get { return this.type; }
        }
    }
}
