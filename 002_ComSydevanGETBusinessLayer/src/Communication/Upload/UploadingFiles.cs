using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.Other;

namespace Com.Sydevan.GET.BusinessLayer.Communication.Upload
{
    #region Enumerations

    /// <summary>
    /// Listing of error codes encountered during the upload process
    /// </summary>
    public enum UploadErrorCode
    {
        /// <summary>
        /// Gaps between the groups (1, 100, 200, 300) leave room for further codes in each range
        /// without renumbering.
        /// </summary>
        UNKNOWN = 0,
        FILE_EXISTS = 1,
        CREATIONFAILED = 100,
        DELETE_FAILED = 200,
        RESUBMIT_FAILED = 300,
    }

    /// <summary>
    /// This enumeration gives the status code of the uploaded file
    /// </summary>
    public enum UploadStatus
    {
        /// <summary>
        /// Non-negative values are the progress stages in numeric order. Negative values are
        /// terminal failure or removal states, so a check for a value below zero identifies them.
        /// </summary>
        Pending=0,
        Validating=1,
        Validated=2,
        Compressing=3,
        Uploading=4,
        Uploaded=5,
        Archived=6,
        Processed=7,
        Aborted = -1,
        Deleted = -2,
        Error = -3,
        Processing = 8,
        Timeout = 9,
        Cancelled = Aborted,
        Fail = Error,
        Success = Processed,
        Done = Processed,
        Created = Pending,
        Queued = Pending,
        Waiting = Pending,
        InProgress = Uploading,
        Sending = Uploading,
        Transfer = Uploading,
        Compress = Compressing,
        CheckingSchema = Validating,
        CheckedSchema = Validated
    }
    #endregion

}
