using System;

namespace Com.Sydevan.GET.Exceptions
{
    /// <summary>
    /// Why a <see cref="MessagingException"/> was raised. The name becomes the exception message when
    /// no other text is given.
    /// </summary>
    [Serializable]
    public enum MessagingExceptionStatusEnum
    {
        /// <summary>The exception was built without a status.</summary>
        NoStatus,
        Unknown,
        Undefined,
        /// <summary>The server cannot be reached.</summary>
        ServerUnreachable,
        /// <summary>The server answers but is offline.</summary>
        ServerIsOffLine,
        /// <summary>The server refuses this client.</summary>
        Forbidden,
        /// <summary>The client is too old for the server.</summary>
        ClientObsolete,
        /// <summary>A service is older than the minimum version the client needs.</summary>
        ServiceVersionMismatch,
        /// <summary>The service description of a service could not be read.</summary>
        DiscoveryError,
        ProxyAccess,
        BOTranslation,
        InvalidLicense,
        ServerInternalError
    }
}
