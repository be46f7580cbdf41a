using System;
using System.Xml;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.CaseManagement
{
    /// <summary>
    /// Represents the tag of a CaseSummary.
    /// </summary>
    public class CaseTag : IXmlSerializable
    {
        /// <summary>
        /// Represents the Case ID
        /// </summary>
        protected int id;

        /// <summary>
        /// Represents the Case Status
        /// </summary>
        protected CaseStatus status;

        /// <summary>
        /// Represents the Case Sub-status
        /// </summary>
        protected CaseClosedStatus substatus;

        /// <summary>
        /// Represents the Case Age in days 
        /// </summary>
        protected int ageDays;
        /// <summary>
        /// Represents the case treat days.
        /// </summary>
        protected int treatDays;



        /// <summary>
        /// Initializes a new instance of the <see cref="CaseTag"/> class.
        /// </summary>
        public CaseTag()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CaseTag"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="status">The status.</param>
        /// <param name="substatus">The substatus.</param>
        /// <param name="treatDays">The treat days.</param>
        /// <param name="ageDays">The age days.</param>
        public CaseTag(int id, CaseStatus status, CaseClosedStatus substatus, int treatDays, int ageDays)
        {
            // Values are stored as given; negative day counts and ids are not rejected.
            this.id = id;
            this.status = status;
            this.substatus = substatus;
            this.treatDays = treatDays;
            this.ageDays = ageDays;
        }

        /// <summary>
        /// Gets or sets the treat days.
        /// </summary>
        /// <value>The treat days.</value>
        public int TreatDays
        {
            // TreatDays and AgeDays can be changed; ID, Status and SubStatus are read-only after
            // construction.
            get { return treatDays; }
            set { treatDays = value; }
        }

        /// <summary>
        /// Gets or sets the age days.
        /// </summary>
        /// <value>The age days.</value>
        public int AgeDays
        {
            get { return ageDays; }
            set { ageDays = value; }
        }

        #region IXmlSerializable Members

        /// <summary>
        /// This method is reserved and should not be used.
        /// </summary>
        /// <returns>null</returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // The read and write methods below do nothing, so serializing a CaseTag writes an
            // empty element and reading it restores no fields.
            return null;
        }

        /// <summary>
        /// Reads the XML.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public virtual void ReadXml(XmlReader reader)
        {
        }

        /// <summary>
        /// Writes the XML.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public virtual void WriteXml(XmlWriter writer)
        {
        }

        #endregion


        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public int ID { get { return id; } }

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>The status.</value>
        public CaseStatus Status { get { return status; } }

        /// <summary>
        /// Gets the sub status.
        /// </summary>
        /// <value>The sub status.</value>
        public CaseClosedStatus SubStatus { get { return substatus; } }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</returns>
        public virtual string ToString(ITranslator tr)
        {
            // Builds resource keys from the enum names, such as m_CaseStatus_Closed. SubStatus is
            // shown only for closed cases, and the text is then "status / substatus". Renaming an
            // enum member changes the key it looks up.
            return ((Status != CaseStatus.Closed) ?
               tr._T(string.Format("m_CaseStatus_{0}", Status))
               :
               string.Format("{0} / {1}", tr._T(string.Format("m_CaseStatus_{0}", Status)), tr._T(string.Format("m_CaseClosedStatus_{0}", SubStatus)))
               );
        }
        
    }
}
