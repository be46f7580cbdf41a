/*
 * Declares the login status of an account, the reason codes for an authentication failure and the
 * validity status of a user account. Each enum gives its values explicitly, and alias members
 * reuse earlier values.
 */
using System.Security.Principal;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.Security
{
    public enum LoginStatusEnum : byte
    {
        NotFound = 1,
        Disabled = 2,
        Banned = 3,
        Valid = 4,
        /// <summary>
        /// Error is 255, the largest byte value, while Unknown is 0 and therefore the default of an
        /// unset field.
        /// </summary>
        Error = 255,
        Unknown = 0,
        MustChange = 5,
        NotExists = NotFound,
        Locked = Banned
    }

    /// <summary>
    /// Reasons of an authentication failure
    /// </summary>
    public enum AuthenticationFailErrorCodeEnum
    {
        /// <summary>
        /// Codes run from 0 to 22 with no gaps; Success and Normal alias NoError, and
        /// MustChangePassword aliases PasswordExpired (17).
        /// </summary>
        NoError = 0,
        UnknownUserInSystem = 1,
        WrongPasswordForUser = 2,
        UserIsDisabled = 3,
        UserIsBanned = 4,
        CannotGetUserStatus = 5,
        QuotaExceeded = 6,
        NotInStack = 7,
        AlreadyInStack = 8,
        AuthenticationRequired = 9,
        InvalidToken = 10,
        SystemNotInitialized = 11,
        TokenRequestFailed = 12,
        CommandFailed = 13,
        UnknownCommand = 14,
        NoMoreSeat = 15,
        UserExpired = 16,
        PasswordExpired = 17,
        EcasError = 18,
        EcasGrantedTicketEmpty = 19,
        NoCredentials = 20,
        PasswordRetryCountExceeded = 21,
        AccessDeniedEcas = 22,
        Success = NoError,
        Normal = NoError,
        WrongLogin = UnknownUserInSystem,
        AccountLocked = UserIsBanned,
        AccountDisabled = UserIsDisabled,
        MustChangePassword = PasswordExpired,
        ServerIsNotReady = SystemNotInitialized,
        NoLicenseLeft = NoMoreSeat,
        ECAS_ERROR = EcasError,
        UserCurrentlyLoggedIn = AlreadyInStack
    }

    /// <summary>
    /// Validity status of a user account
    /// </summary>
    public enum UserValidityStatus
    {
        /// <summary>
        /// Valid is 0, so default(UserValidityStatus) is Valid.
        /// </summary>
        Valid = 0,
        DateExpired = 1,
        DayCountExpired = 2,
        SessionCountExpired = 3,
        Invalid = 4
    }
}
