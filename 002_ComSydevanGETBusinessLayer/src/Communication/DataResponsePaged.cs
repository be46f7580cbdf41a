/*
 * Extends DataResponse with optional page and row totals, which are carried as extra attributes on
 * the response element. The class lists IXmlSerializable again, so the interface maps to the new
 * ReadXml and WriteXml here. Both methods handle the two totals and then hand over to the base
 * methods. The base methods handle status, notifications, message, and content.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.Communication
{
    /// <summary>
    /// Paged result class to serialize and deserialize total pages and rows
    /// </summary>
    [XmlRoot(IsNullable = false)]
    public class DataResponsePaged<T> : DataResponse<T>, IXmlSerializable
        where T : IXmlSerializable
    {
        /// <summary>
        /// Attribute names for the totals; they sit on the same element as the base response
        /// attributes.
        /// </summary>
        private const string xmlAttrTotalPages = "TotalPages";
        private const string xmlAttrTotalRows = "TotalRows";

        /// <summary>
        /// Default constructor
        /// </summary>
        public DataResponsePaged()
            : base()
        {
            // The default constructor starts both totals at 0, not null.
            this.TotalPages = 0;
            this.TotalRows = 0;
        }

        /// <summary>
        /// Intializes the response
        /// </summary>
        /// <param name="status">Response status</param>
        /// <param name="isolation">Transaction isolation</param>
        /// <param name="content">Table content</param>
        /// <param name="duration">Duration of response</param>
        /// <param name="message">Message</param>
        /// <param name="extraValue">Extra value specific to the method</param>
        /// <param name="seatReclaimed">Whether the seat has been reclaimed</param>
        /// <param name="tag">Optional response tag</param>
        /// <param name="totalPages">Total pages</param>
        /// <param name="totalRows">Total rows</param>
        public DataResponsePaged(ResponseStatus status, ResponseIsolationStatus isolation, T content, TimeSpan duration, string message, int extraValue, bool seatReclaimed, object tag, int? totalPages, int? totalRows)
            : base(status, isolation, content, duration, message, extraValue, seatReclaimed, tag)
        {
            // Null is allowed and means the total is not known. WriteXml then leaves that
            // attribute out.
            this.TotalPages = totalPages;
            this.TotalRows = totalRows;
        }

        /// <summary>
        /// The total
        /// </summary>
        public int? TotalPages
        {
            get;
            set;
        }

        public int? TotalRows
        {
            get;
            set;
        }

        /// <summary>
        /// Read as xml
        /// </summary>
        public new void ReadXml(XmlReader reader)
        {
            // Attributes are read before base.ReadXml, because that call moves the reader past the
            // start element. A missing attribute becomes 0, so a null total written by WriteXml
            // comes back as 0.
            this.TotalPages = reader.GetAttribute(xmlAttrTotalPages) != null ? int.Parse(reader.GetAttribute(xmlAttrTotalPages)) : 0;
            this.TotalRows = reader.GetAttribute(xmlAttrTotalRows) != null ? int.Parse(reader.GetAttribute(xmlAttrTotalRows)) : 0;

            // The base call consumes the rest of the element, including its end tag.
            base.ReadXml(reader);
        }

        /// <summary>
        /// Write as xml
        /// </summary>
        public new void WriteXml(XmlWriter writer)
        {
            // Writes only totals that have a value.
            if (this.TotalPages != null)
            {
                writer.WriteAttributeString(xmlAttrTotalPages, this.TotalPages.Value.ToString());
            }

            if (this.TotalRows != null)
            {
                writer.WriteAttributeString(xmlAttrTotalRows, this.TotalRows.Value.ToString());
            }

            // Called last because the base writes child elements. All attributes must be written
            // before the first child element.
            base.WriteXml(writer);
        }
    }
}
