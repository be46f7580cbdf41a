using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Com.Sydevan.GET.BusinessLayer.Communication
{
    public sealed class ClientValidationInfo : System.Xml.Serialization.IXmlSerializable
    {
        /// <summary>
        /// Null after the default constructor until ReadXml sets it; WriteXml then throws.
        /// </summary>
        private Version requiredVer;
        private bool isGetClient;
        private bool validVersion;
        private bool isLatestCV;

        /// <summary>
        /// Deserialization constructor
        /// </summary>
        public ClientValidationInfo()
        {
        }

        /// <summary>
        /// Constructs a ClientValidationInfo object that must be serialized back to the server
        /// to inform him about the fact that the client was invalid
        /// </summary>
        /// <param name="isGetClient"></param>
        /// <param name="validVersion"></param>
        /// <param name="requiredVer"></param>
        /// <param name="isLatestCV"></param>
        public ClientValidationInfo(bool isGetClient, bool validVersion, Version requiredVer, bool isLatestCV)
        {
            this.isGetClient = isGetClient;
            this.requiredVer = requiredVer;
            this.validVersion = validVersion;
            this.isLatestCV = isLatestCV;
        }

        /// <summary>
        /// True if the remote client is a GET client
        /// </summary>
        public bool IsGETClient
        {
            get
            {
                return this.isGetClient;
            }
        }

        /// <summary>
        /// True if the remote client complies with the required version provided by the server
        /// </summary>
        public bool IsValidVersion
        {
            get
            {
                return this.validVersion;
            }
        }

        /// <summary>
        /// True if the remote client is the latest available
        /// </summary>
        public bool IsLatestCV
        {
            get
            {
                return this.isLatestCV;
            }
        }

        /// <summary>
        /// The version required to have a valid client
        /// </summary>
        public Version RequiredVersion
        {
            get
            {
                return this.requiredVer;
            }
        }

        /// <summary>
        /// Gives a human readable indication about the validity of the client
        /// </summary>
        /// <returns>Valid, invalid</returns>
        public override string ToString()
        {
            if (this.IsGETClient)
            {
                if (this.IsValidVersion)
                {
                    return "Valid";
                }
                // Reached only for a GET client whose version is not valid.
                return string.Format("Invalid (Required version = {0})", this.RequiredVersion);
            }
            return "Not a valid GET client application";
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // getclient, vok and reqver are required; a missing one makes the parse throw.
            this.isGetClient = bool.Parse(reader.GetAttribute("getclient"));
            this.validVersion = bool.Parse(reader.GetAttribute("vok"));
            this.requiredVer = new Version(reader.GetAttribute("reqver"));
            // clientlv is optional and reads as false when absent.
            this.isLatestCV = reader.GetAttribute("clientlv") != null && bool.Parse(reader.GetAttribute("clientlv"));
            // Consumes the ToString text written by WriteXml, and on an empty element moves the
            // reader past it.
            reader.ReadString(); //Last instruction's read the empty element ending or the string data according to last write to stream...
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("getclient", this.IsGETClient.ToString());
            writer.WriteAttributeString("vok", this.validVersion.ToString());
            // Throws when requiredVer is null.
            writer.WriteAttributeString("reqver", this.requiredVer.ToString());
            writer.WriteAttributeString("clientlv", this.isLatestCV.ToString());
            // The readable text is for display only; ReadXml reads it and discards it.
            writer.WriteString(this.ToString());
        }

        #endregion
    }
}
