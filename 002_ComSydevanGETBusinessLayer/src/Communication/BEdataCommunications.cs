using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
using Com.Sydevan.GET.BusinessLayer.Communication.Upload;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Other;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;

namespace Com.Sydevan.GET.BusinessLayer.Communication
{
    #region WebServices Objects

    #region Common interfaces/abstract classes
    /// <summary>
    /// Contract shared by all service responses. Besides the payload it carries status, timing,
    /// session and notification data. InitializeError is the one member that puts the response into
    /// a failed state.
    /// </summary>
    public interface IDataResponse
    {
        /// <summary>
        /// Takes the status, message and exception together, so that Status, Message and Exception
        /// describe the same failure.
        /// </summary>
        void InitializeError(ResponseStatus status, string message, Exception ex);

        /// <summary>
        /// Gets the response message
        /// </summary>
        /// <value>The response status.</value>
        string Message
        {
            get;
        }

        /// <summary>
        /// Gets an extra value, defined by the WebService to return an information to the client. NEVER TO BE USED OVER DATA.
        /// <para>For example : after an UploadPrepare call, this value contains the Uploaded ID.</para>
        /// </summary>
        /// <value>The extra value.</value>
        int ExtraValue
        {
            get;
        }

        /// <summary>
        /// Gets the response status
        /// </summary>
        /// <value>The response status.</value>
        ResponseStatus Status
        {
            get;
        }

        /// <summary>
        /// Return true if any content exists in this response
        /// </summary>
        bool HasContent
        {
            get;
        }

        /// <summary>
        /// Holds the exception passed to InitializeError, if any.
        /// </summary>
        Exception Exception
        {
            get;
        }

        /// <summary>
        /// Gets the WebService method's computation duration
        /// </summary>
        /// <value>The duration.</value>
        TimeSpan Duration
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the client session id specified as parameter to this service method has been reclaimed by the server session management.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if seat has been reclaimed, <c>false</c> otherwise.
        /// </value>
        bool SeatReclaimed
        {
            get;
        }

        /// <summary>
        /// Notifications are piggy-backed to the client with each successful response.
        /// </summary>
        /// <value>
        /// A collection of <see cref="Notification"/> items.</value>
        ICollection<Notification> Notifications
        {
            get;
        }
    }
    #endregion

    #region Response Types Definitions

    /// <summary>
    /// Enumeration for types of notification that the server can push to the client
    /// </summary>
    public enum NotificationType
    {
        None,
        Information,
        Warning,
        AdminMessage,
        LicenseSeatAvailable,
        ClientRestartNeeded,
        Context,
        Permission,
        SystemError,
        UserWarning
    }

    /// <summary>
    /// Error codes returned by the data layer
    /// </summary>
    [Serializable]
    public enum DataLayerErrorCode
    {
        /// <summary>
        /// Zero value, so any DataLayerErrorCode field that is never assigned reads as Unknown.
        /// </summary>
        Unknown, //< should never occur. Used to initialize a typed object that is not property initialized at creation time
        ExpectedSingleResult, /*< should never occur, but can be returned due to an implementation defect.\n
                               Returned when the total number of rows reaches 0 or 2 or more while executing a scalar command.*/
        DataProxyNotInitialized,   // should never occur, but can be returned due to an implementation defect.\n Returned if a command is executing but the proxy has not been initialized
        DataProxyAlreadyInitialized, // should never occur, but can be returned due to an implementation defect.\n Not used yet
        IllegalQuery, // should never occur, but can be returned due to an implementation defect.\n Returned if a command execution has been requested but the query is not compatible witht the command (in the context of available queries)
        NoActiveConnection, //< should never occur, but can be returned due to an implementation defect.\n Returned if a command execution has been requested but no connection is available.
        CurrentReaderNotClosed, //< should never occur, but can be returned due to an implementation defect.\n Returned if a command execution has been requested but the connection currently has an open reader.
        CannotCreateReader, //< should never occur, but can be returned due to an implementation defect.\n Returned when executing a query that returns a reader; but while the reader is supposed to be open, the connection encounters difficulties in opening it (${inner:Exception.Message}).
        IllegalObject,
        Default = Unknown
    }

    /// <summary>
    /// Error codes returned when a data query fails
    /// </summary>
    public enum DataQueryErrorCode
    {
        /// <summary>
        /// None is the zero value, so an unset field means no query error.
        /// </summary>
        None,
        InvalidFullTextExpression,
        Unknown,
        Default = None
    }

    /// <summary>
    /// Stored as a byte, so at most 256 members fit. NoError is 0, so a default ResponseStatus
    /// reads as success. Values are implicit ordinals, so new members must be appended, not
    /// inserted.
    /// </summary>
    public enum ResponseStatus : byte
    {
        /// <summary>
        /// No error
        /// </summary>
        NoError,
        /// <summary>
        /// Unknown exception during web service invokation
        /// <para>/!\ SHOULD NEVER HAPPEN /!\</para>
        /// </summary>
        Exception,
        /// <summary>
        /// The client session was not found or the specified client session id was not set.
        /// </summary>
        ClientSessionNotFound,
        /// <summary>
        /// The result set contains more elements than the server's instance can accept / create.
        /// <para>Reduce the number of items in your result, and try again.</para>
        /// </summary>
        TooManyRecords,
        /// <summary>
        /// No record were found according to the criteria provided
        /// </summary>
        NoRecord,
        /// <summary>
        /// Unknown error
        /// </summary>
        Unknown,
        /// <summary>
        /// The server is offline; this is returned when the server is in state : OfflineForSetUp or OfflineForReplayUser
        /// </summary>
        ServerOffline,
        /// <summary>
        /// Deprecated
        /// </summary>
        RejectedIP,
        /// <summary>
        /// Not allowed by licensing
        /// </summary>
        NotAllowedByLicensing,
        /// <summary>
        /// An error occured in a wrapped service
        /// </summary>
        WrappedServiceError,
        /// <summary>
        /// Function not available for this installation
        /// </summary>
        FunctionNotAvailable,
        /// <summary>
        /// Function not allowed for this user
        /// </summary>
        AccessForbidden,
        /// <summary>
        /// A licensing error occured
        /// </summary>
        LicensingError,
        /// <summary>
        /// The upload was accepted, with warning
        /// </summary>
        UploadWarning,
        /// <summary>
        /// The upload was rejected, with error
        /// </summary>
        UploadError,
        /// <summary>
        /// SQL Timeout
        /// </summary>
        SqlTimeOut,
        /// <summary>
        /// Case Data not found
        /// </summary>
        CaseDataNotFound,
        /// <summary>
        /// Server error
        /// </summary>
        ServerError,
        /// <summary>
        /// The call failed
        /// </summary>
        Failure,
        /// <summary>
        /// The call succeeded with a warning
        /// </summary>
        Warning,
        /// <summary>
        /// The operation was cancelled
        /// </summary>
        Cancelled,
        /// <summary>
        /// The call was given wrong or missing parameters
        /// </summary>
        BadParameters,
        /// <summary>
        /// The server could not be reached
        /// </summary>
        ComunnicationError,
        /// <summary>
        /// The server's web service version does not match the client's
        /// </summary>
        WSVersion,
        /// <summary>
        /// The user could not be authenticated
        /// </summary>
        AuthenticationError,
        /// <summary>
        /// The seat of the session was lost
        /// </summary>
        AccessLost,
        CouldNotFindAssembly,
        CouldNotInstantiateClass,
        DataException,
        ImpersonationFailed,
        /// <summary>
        /// The messaging layer failed
        /// </summary>
        InternalMessagingError,
        /// <summary>
        /// The server returned no usable data
        /// </summary>
        NoValidDataError,
        /// <summary>
        /// The result goes beyond the requested bounds
        /// </summary>
        OutOfBounds,
        /// <summary>
        /// The requested object was not found
        /// </summary>
        NotFoundError,
        /// <summary>
        /// Only a part of the details is licensed
        /// </summary>
        NotLicensedForFullDetails,

        // Other names the code uses for the statuses above
        Ok = NoError,
        OK = NoError,
        Success = NoError,
        SUCCESS = NoError,
        Normal = NoError,
        Norm = NoError,
        Passed = NoError,
        RequestSucceeded = NoError,
        NoData = NoRecord,
        NothingFound = NoRecord,
        NotFound = NoRecord,
        EmptyResult = NoRecord,
        DbNoRecordsFound = NoRecord,
        ERR_NO_RECORDS = NoRecord,
        EmptyDescriptorResult = NoRecord,
        EntityDoesNotExist = NotFoundError,
        ToManyRecords = TooManyRecords,
        MaxRecords = TooManyRecords,
        WarningTooManyRecords = TooManyRecords,
        OK_BUT_TRUNCATED = TooManyRecords,
        UnknownError = Unknown,
        Offline = ServerOffline,
        InternalError = ServerError,
        InvalidSession = ClientSessionNotFound,
        NotLogged = ClientSessionNotFound,
        SESSION_DOWN = ClientSessionNotFound,
        NotAuthorized = AccessForbidden,
        PermissionDeniedError = AccessForbidden,
        RejectedByPolicy = RejectedIP,
        NotLicensed = NotAllowedByLicensing,
        Unlicensed = NotAllowedByLicensing,
        NotImplemented = FunctionNotAvailable,
        NotSupported = FunctionNotAvailable,
        ServerMethodNotImplementedError = FunctionNotAvailable,
        NOT_CONFIGURED = FunctionNotAvailable,
        ERR_XSD_NF_4_UPLOAD = UploadError,
        Fail = Failure,
        FAIL = Failure,
        Failed = ClientSessionNotFound,
        Error = Failure,
        OperationCancelled = Cancelled,
        ValueMissing = BadParameters,
        InvalidQuery = BadParameters,
        ConnectionRefused = ComunnicationError,
        ServiceNotAvailable = ComunnicationError,
        UnableToPerformOperationOnWebService = ComunnicationError,
        ProxyFailure = ComunnicationError,
        WSE = ComunnicationError,
        WrappedServiceAuthenticationError = AuthenticationError,
        MessagingFatalError = InternalMessagingError,
        FailApplication = InternalMessagingError,
        SevereFailure = InternalMessagingError,
    }

    /// <summary>
    /// Enumeration server status code
    /// </summary>
    public enum ServerStatus : byte
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Online : fully accessible
        /// </summary>
        Online = 1,
        /// <summary>
        /// Offline for maintenance. No changes in the data are expected, data analysts are replaying their user profile in the application.
        /// </summary>
        OfflineForMaintenance = 2,
        /// <summary>
        /// Offline for update. The server is waiting for some change in the data. 
        /// </summary>
        OfflineForUpdate = 3,
        Offline = 4
    }

    /// <summary>
    /// The response isolation status.
    /// </summary>
    public enum ResponseIsolationStatus : byte
    {
        /// <summary>
        /// The value has not yet been filled.
        /// </summary>
        NoStatus,

        /// <summary>
        /// The parts of the response matching the client's request have been extracted from it. The response does not contain them anymore.
        /// </summary>
        PartialListRejected,

        /// <summary>
        /// The response has been validated as not violating anything, but containing data that is restricted from this client. The response does not contain any restricted data and is empty, except of the response status fields.
        /// </summary>
        FullListRejected,

        /// <summary>
        /// The response contains no restricted data.
        /// </summary>
        Accepted,
        Single,
        None = NoStatus,
        Partial = PartialListRejected,
        Success = Accepted,
        NoResultForIsolationFilter = FullListRejected
    }
    #endregion

    #endregion
}
