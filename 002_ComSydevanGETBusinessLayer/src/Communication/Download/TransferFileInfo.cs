/*
 * Holds the metadata for one transfer file and maps it to XML attributes and elements through
 * XmlSerializer attributes. Identity depends only on DbId. Equals and GetHashCode both use it, so
 * two objects with the same DbId count as the same file whatever their other fields hold.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Xml.Schema;
using System.CodeDom.Compiler;
using System.IO;

namespace Com.Sydevan.GET.BusinessLayer.Communication.Download
{
    /// <summary>
    ///     Stores a file to transfer and its metadata that is stored in the database of the tier
    /// </summary>
    [XmlRootAttribute("TransferFileInfo", Namespace = "http://transfer.sydevan.com/")]
    public sealed class TransferFileInfo
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public TransferFileInfo()
        {
            // Starts DbId at -1 instead of 0. Until DbId is set, every new instance is equal to
            // every other.
            dbid = -1;
        }
        
        // db info
        private int dbid;
        /// <summary>
        ///     Unique primary key row index of the file in the transfer database table
        /// </summary>
        [XmlAttribute("dbid")]
        public int DbId
        {
            get { return this.dbid; }
            set { this.dbid = value; }
        }

        private string user;
        /// <summary>
        ///     Name of the user who uploaded the file
        /// </summary>
        [XmlAttribute("uname")]
        public string UserName
        {
            get { return this.user; }
            set { this.user = value; }
        }

        private string fileName;
        /// <summary>
        ///     Name of the file stored in the remote file system
        /// </summary>
        [XmlAttribute("fname")]
        public string FileName
        {
            get { return this.fileName; }
            set { this.fileName = value; }
        }

        /// <summary>
        ///     Gets the zipped filename of the current filename
        /// </summary>
        [XmlIgnore()]
        public string ZipFileName
        {
            get
            {
                // Swaps only the extension, for example "report.txt" becomes "report.zip". A null
                // FileName gives null.
                return Path.ChangeExtension(FileName, "zip");
            }
        }

        private string desc;
        /// <summary>
        ///     Description of the file recorded by the uploader
        /// </summary>
        [XmlElement("Desc")]
        public string Description
        {
            get { return this.desc; }
            set { this.desc = value; }
        }

        private DateTime creation;
        /// <summary>
        ///     Creation date of the transfer file entry on the tier
        /// </summary>
        [XmlAttribute("cdate")]
        public DateTime Created
        {
            get { return this.creation; }
            set { this.creation = value; }
        }

        private long size;
        /// <summary>
        ///     File size in bytes
        /// </summary>
        [XmlAttribute("sz")]
        public long Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        private string dbRowDumpXml;
        /// <summary>
        /// Gets or sets the row dump for the given request
        /// </summary>
        [XmlAttribute("dbRowDumpXml")]
        public string RowDumpXml
        {
            // The row dump goes into an XML attribute, so any markup in it is escaped as attribute
            // text and is not nested elements.
            get { return this.dbRowDumpXml; }
            set { this.dbRowDumpXml = value; }
        }

        /// <summary>
        ///     Overrides GetHashCode() to generate specific transfer file IDs
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Uses the same field as Equals, so equal objects always share a hash code and work as
            // dictionary keys.
            return this.dbid.GetHashCode();
        }

        /// <summary>
        ///     Indicates whether this file transfer metadata object is the same as another one
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Requires the exact type. Any other object, or null, is never equal.
            if (obj.GetType() != typeof(TransferFileInfo))
            {
                return false;
            }

            return (obj as TransferFileInfo).DbId == this.DbId;
        }

        /// <summary>
        ///     Returns the formatted file id and filename of the object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // For example, DbId 12 and FileName "a.txt" give "[12] a.txt".
            return string.Format("[{0}] {1}", this.DbId, this.FileName);
        }
    }
}
