namespace Com.Sydevan.GET.BusinessLayer.Communication.Download
{
    public enum TransferResultCode : byte
    {
        /// <summary>
        /// Backed by a byte. NoError is 0, so a default value means success.
        /// </summary>
        NoError,
        CreationFailed,
        InvalidFileId,
        BlockTransferFailed,
        CommitFailed,
        Exception,
        NoFileInfo,
        InvalidFileLength
    }

    /// <summary>
    /// Type of the Xsd being transfered.
    /// </summary>
    public enum TransferXsdType : short
    {
        #region Data - XSD gzipped file

        /// <summary>
        /// Data Xsd gzip.
        /// </summary>
        Data,
        #endregion

        #region ExAnte - XSD gzipped file

        /// <summary>
        /// Ex-Ante Xsd gzip
        /// </summary>

        ExAnte,

        #endregion

    }
}
