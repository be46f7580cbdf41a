using System;

namespace Com.Sydevan.GET.Exceptions
{
    /// <summary>
    /// Category of a <see cref="MailException"/>.
    /// </summary>
    [Serializable]
    public enum MailExceptionTypeEnum
    {
        Unknown
    }
}
