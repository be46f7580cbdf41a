using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.Communication.Upload
{
    /// <summary>
    /// A file uploaded to the server, or chosen for upload: where it comes from, the schema it
    /// is checked against, who sends it and how far its transfer and processing went.
    /// </summary>
    public class DataUpload : IXmlSerializable
    {
        public DataUpload()
        {
            ID = -1;
            CopyOf = -1;
            status = UploadStatus.Pending;
        }

        /// <summary>
        /// Raised when the Status of any upload is set to a new value; the sender is the upload.
        /// </summary>
        public static event EventHandler<DataUploadEventArgs> DataUploadStatusChanged;

        /// <summary>Document id on the server; -1 while the file is only chosen locally.</summary>
        public int ID { get; set; }
        public string FileName { get; set; }
        public string FileUploadPath { get; set; }
        public string Description { get; set; }
        public string OpID { get; set; }
        public int XsdId { get; set; }
        public UploadStatus Status
        {
            get { return status; }
            set
            {
                if (status == value) return;
                UploadStatus previous = status;
                status = value;
                EventHandler<DataUploadEventArgs> handler = DataUploadStatusChanged;
                if (handler != null)
                    handler(this, new DataUploadEventArgs(previous, value));
            }
        }
        private UploadStatus status;
        public string ErrorMessage { get; set; }
        /// <summary>Progress of the current step; null when none is running.</summary>
        public int? ProgressPercentage { get; set; }
        public long FileSize { get; set; }
        /// <summary>Bytes of the file the server already holds.</summary>
        public long Totalbyte { get; set; }
        public byte[] Md5 { get; set; }
        /// <summary>The compressed file content, when the server sends it back.</summary>
        public byte[] Data { get; set; }
        public DateTime FileModificationDate { get; set; }
        public DateTime Filecreationdate { get; set; }
        public DateTime? UploadDate { get; set; }
        public DateTime? TransferDate { get; set; }
        public string UploaderName { get; set; }
        public string UploaderLocalName { get; set; }
        public string UploaderComputerName { get; set; }
        /// <summary>Id of the upload this one was resubmitted from; -1 for none.</summary>
        public int CopyOf { get; set; }
        /// <summary>Whether the connected user sent this file.</summary>
        public bool Owned { get; set; }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            ID = UploadXmlHelper.Int(reader, "id", -1);
            FileName = UploadXmlHelper.Text(reader, "file");
            FileUploadPath = UploadXmlHelper.Text(reader, "path");
            Description = UploadXmlHelper.Text(reader, "desc") ?? string.Empty;
            OpID = UploadXmlHelper.Text(reader, "opid");
            XsdId = UploadXmlHelper.Int(reader, "xsd", 0);
            // Read into the field: a freshly read upload has no status change to report.
            status = UploadXmlHelper.Enum(reader, "status", UploadStatus.Pending);
            ErrorMessage = UploadXmlHelper.Text(reader, "err");
            FileSize = UploadXmlHelper.Long(reader, "size");
            Totalbyte = UploadXmlHelper.Long(reader, "total");
            Md5 = UploadXmlHelper.Bytes(reader, "md5");
            Data = UploadXmlHelper.Bytes(reader, "data");
            FileModificationDate = UploadXmlHelper.Date(reader, "modified") ?? DateTime.MinValue;
            Filecreationdate = UploadXmlHelper.Date(reader, "created") ?? DateTime.MinValue;
            UploadDate = UploadXmlHelper.Date(reader, "uploaded");
            TransferDate = UploadXmlHelper.Date(reader, "transferred");
            UploaderName = UploadXmlHelper.Text(reader, "uploader");
            UploaderLocalName = UploadXmlHelper.Text(reader, "account");
            UploaderComputerName = UploadXmlHelper.Text(reader, "computer");
            CopyOf = UploadXmlHelper.Int(reader, "copyof", -1);
            Owned = UploadXmlHelper.Bool(reader, "owned");
            UploadXmlHelper.End(reader);
        }

        public void WriteXml(XmlWriter writer)
        {
            UploadXmlHelper.Write(writer, "id", ID);
            UploadXmlHelper.Write(writer, "file", FileName);
            UploadXmlHelper.Write(writer, "path", FileUploadPath);
            UploadXmlHelper.Write(writer, "desc", Description);
            UploadXmlHelper.Write(writer, "opid", OpID);
            UploadXmlHelper.Write(writer, "xsd", XsdId);
            UploadXmlHelper.Write(writer, "status", Status);
            UploadXmlHelper.Write(writer, "err", ErrorMessage);
            UploadXmlHelper.Write(writer, "size", FileSize);
            UploadXmlHelper.Write(writer, "total", Totalbyte);
            UploadXmlHelper.Write(writer, "md5", Md5);
            UploadXmlHelper.Write(writer, "data", Data);
            UploadXmlHelper.Write(writer, "modified", FileModificationDate);
            UploadXmlHelper.Write(writer, "created", Filecreationdate);
            UploadXmlHelper.Write(writer, "uploaded", UploadDate);
            UploadXmlHelper.Write(writer, "transferred", TransferDate);
            UploadXmlHelper.Write(writer, "uploader", UploaderName);
            UploadXmlHelper.Write(writer, "account", UploaderLocalName);
            UploadXmlHelper.Write(writer, "computer", UploaderComputerName);
            UploadXmlHelper.Write(writer, "copyof", CopyOf);
            UploadXmlHelper.Write(writer, "owned", Owned);
        }

        #endregion
    }

    /// <summary>
    /// Event data of a DataUpload status change.
    /// </summary>
    public class DataUploadEventArgs : EventArgs
    {
        public DataUploadEventArgs(UploadStatus previousStatus, UploadStatus status)
        {
            PreviousStatus = previousStatus;
            Status = status;
        }

        /// <summary>Status before the change.</summary>
        public UploadStatus PreviousStatus { get; private set; }
        /// <summary>Status after the change.</summary>
        public UploadStatus Status { get; private set; }
    }
}
