/*
 * Carries the result of a file transfer call. The result is a file ID on success or an error code
 * with a message otherwise, and XmlSerializer maps each one to an attribute. Each constructor
 * fills one side and clears the other to an empty string. ToString picks which side to show from
 * the error code's numeric value.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.CodeDom.Compiler;

namespace Com.Sydevan.GET.BusinessLayer.Communication.Download
{
    /// <summary>
    ///     Stores the general response after a file transfer operation has been requested by the
    ///     client on a file repository web service.
    /// </summary>
    [XmlRootAttribute("TransferResponse", Namespace = "http://transfer.sydevan.com/")]
    public sealed class TransferResponse
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public TransferResponse()
        {
        }

        /// <summary>
        /// Initializes a new TransferResponse object (this constructor indicates a successful response)
        /// </summary>
        /// <param name="fileid">File ID to respond with</param>
        public TransferResponse(string fileid) : this()
        {
            // This constructor sets the error side to NoError and an empty message.
            this.FileID = fileid;
            this.errcode = TransferResultCode.NoError;
            this.errmsg = string.Empty;
        }

        /// <summary>
        /// Initializes a new TransferResponse object (this constructor indicates an RPC exception response)
        /// </summary>
        /// <param name="errcode">Error code</param>
        /// <param name="errmsg">Error message</param>
        public TransferResponse(TransferResultCode errcode, string errmsg)
        {
            // The error constructor does not chain to this(), but that constructor is empty, so
            // both paths start from the same state.
            this.errcode = errcode;
            this.errmsg = errmsg;
            // FileID is set to an empty string, not null, on error.
            this.fileid = string.Empty;
        }

        private TransferResultCode errcode;
        /// <summary>
        ///     Transfer error XML response entity
        /// </summary>
        [XmlAttribute("errc")]
        public TransferResultCode ErrorCode
        {
            get { return this.errcode; }
            set { this.errcode = value; }
        }

        private string errmsg;
        /// <summary>
        ///     Response message
        /// </summary>
        [XmlAttribute("errm")]
        public string ErrorMessage
        {
            get { return this.errmsg; }
            set { this.errmsg = value; }
        }

        private string fileid;
        /// <summary>
        ///     Transfer file ID XML response entity
        /// </summary>
        [XmlAttribute("fileid")]
        public string FileID
        {
            get { return this.fileid; }
            set { this.fileid = value; }
        }

        /// <summary>
        ///     Returns the file ID if valid and the error cod, error message via string representation.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The code is compared as a byte with 0. A zero code shows only the file ID; any other
            // code shows, for example, "[code] message".
            return ((byte)this.ErrorCode == 0) ? this.FileID : string.Format("[{0}] {1}", this.ErrorCode, this.ErrorMessage);
        }
    }
}
