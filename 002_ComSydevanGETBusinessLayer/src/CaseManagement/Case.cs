using System;
using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Admin;
using System.Data.SqlClient;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.Xml;
using System.Globalization;

namespace Com.Sydevan.GET.BusinessLayer.CaseManagement
{
    /// <summary>
    /// Coincides with CASE database table
    /// Contains case tag summary and business object to examine
    /// </summary>
    public sealed class Case : CaseTag
    {
        #region Attributes
        /// <summary>
        /// BO being examined
        /// </summary>
        private BO targetBO;

        /// <summary>
        /// Initial state of BO being examined
        /// </summary>
        private BO initBO;

        /// <summary>
        /// BO attribute that represents amount to controll
        /// </summary>
        private BOPropertyDef amountPdef = null;

        /// <summary>
        /// User case is assigned to
        /// </summary>
        private UserInfo follower;

        /// <summary>
        /// User who created case
        /// </summary>
        private UserInfo creator;

        /// <summary>
        /// Supervisor for investigation
        /// </summary>
        private UserInfo supervisor;

        /// <summary>
        /// Date case was created (opened)
        /// </summary>
        private DateTime created;

        /// <summary>
        /// Date case was assigned to user
        /// </summary>
        private DateTime? assigned = null;

        /// <summary>
        /// Date case was closed
        /// </summary>
        private DateTime closed;

        /// <summary>
        /// Date case was last updated
        /// </summary>
        private DateTime updated;

        /// <summary>
        /// Case group id
        /// </summary>
        private int groupid;

        /// <summary>
        /// Case initial state presented as XML
        /// </summary>
        private string initialstateXml;

        /// <summary>
        /// Case name
        /// </summary>
        private string name;

        /// <summary>
        /// Case description
        /// </summary>
        private string description;

        /// <summary>
        /// Case comments
        /// </summary>
        private List<CaseComment> comments = null;
        #endregion

        #region Properties

        /// <summary>
        /// Date case was assigned to user
        /// </summary>
        public DateTime? Assigned
        {
            get { return assigned; }
            set { assigned = value; }
        }


        /// <summary>
        /// Initial state of BO being examined
        /// </summary>
        public BO InitBO
        {
            get { return initBO; }
        }

        /// <summary>
        /// Initial state of BO being examined as XML
        /// </summary>
        public string InitialstateXml
        {
            get { return initialstateXml; }
        }

        /// <summary>
        /// Date case case was updated
        /// </summary>
        public DateTime Updated
        {
            get { return updated; }
        }

        /// <summary>
        /// Alert score for case target business object
        /// </summary>
        public Nullable<Int32> OverallAlertScore
        {
            get
            {
                // Null means there is no target, the BO type defines no alert property, or the
                // value is not set; a zero score is returned as 0, not null.
                if (TargetBO == null) return null;
                if (TargetBO.Type.AlertProperty == null) return null;
                if (TargetBO.HasPropertyValue(TargetBO.Type.AlertProperty))
                    return (Nullable<Int32>)TargetBO[TargetBO.Type.AlertProperty];
                else return null;
            }
        }

        /// <summary>
        /// Revised alert score for case target business object
        /// </summary>
        public Nullable<Int32> OverallAlertScoreRevised
        {
            get
            {
                if (TargetBO == null) return null;
                if (TargetBO.Type.RevisedAlertProperty == null) return null;
                if (TargetBO.HasPropertyValue(TargetBO.Type.RevisedAlertProperty))
                    return (Nullable<Int32>)TargetBO[TargetBO.Type.RevisedAlertProperty];
                else return null;
            }            
        }

        /// <summary>
        /// Supervisor for investigation
        /// </summary>
        public UserInfo Supervisor
        {
            get { return supervisor; }
            set { supervisor = value; }
        }

        public string SupervisorName
        {
            get
            {
                // An empty string rather than null is returned, so callers can bind it directly as
                // display text.
                if (supervisor == null) return "";
                else return String.Format("{0} {1}", supervisor.FirstName, supervisor.LastName);
            }
        }
        /// <summary>
        /// Case description
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Case name
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Case comments
        /// </summary>
        public List<CaseComment> Comments
        {
            get { return comments; }
            set { comments = value; }
        }

        /// <summary>
        /// BO being examined
        /// </summary>
        public BO TargetBO
        {
            get { return targetBO; }
            set { targetBO = value; }
        }

        /// <summary>
        /// Type name of BO being examined
        /// </summary>
        public string TargetBOType
        {
            get
            {
                if (TargetBO == null)
                    return string.Empty;

                return TargetBO.TypeName;
            }
        }

        /// <summary>
        /// Name of BO being examined
        /// </summary>
        public string TargetBOName
        {
            get
            {
                if (TargetBO == null)
                    return string.Empty;

                return TargetBO.Name;
            }
        }

        /// <summary>
        /// Amount related to case
        /// </summary>
        public float TargetBOAmount
        {
            get
            {
                // NaN rather than 0 signals that no amount can be determined, so callers must test
                // with float.IsNaN instead of comparing against a number.
                if (TargetBO == null || TargetBOAmountProperty == null)
                    return float.NaN;

                return Convert.ToSingle(TargetBO.Properties[TargetBOAmountProperty.Name]);
            }
        }

        /// <summary>
        /// BO attribute that represents amount to controll
        /// </summary>
        public BOPropertyDef TargetBOAmountProperty
        {
            get { return amountPdef; }
            set
            {
                // The amount property must belong to the target BO's type definition. The check is
                // skipped while TargetBO is null, so the setter can be called before a target is
                // attached.
                if (TargetBO != null && !targetBO.Type.Properties.ContainsValue(value))
                    throw new ArgumentOutOfRangeException();

                amountPdef = value;
            }
        }

        /// <summary>
        /// Date when case was closed
        /// </summary>
        public DateTime Closed
        {
            get { return closed; }
            set { closed = value; }
        }

        /// <summary>
        /// Date when case was crated
        /// </summary>
        public DateTime Created
        {
            get { return created; }
            set { created = value; }
        }

        /// <summary>
        /// User, who created the case
        /// </summary>
        public UserInfo Creator
        {
            get { return creator; }
            set { creator = value; }
        }

        /// <summary>
        /// User who case assigned to
        /// </summary>
        public UserInfo Follower
        {
            get { return follower; }
            set { follower = value; }
        }

        /// <summary>
        /// Case group id
        /// </summary>
        public int Groupid
        {
            get { return groupid; }
            set { groupid = value; }
        }

        /// <summary>
        /// Follower name
        /// </summary>
        public string FollowerName
        {
            get
            {
                // The full name is used only when both names are present; otherwise the login is
                // returned. For example, FirstName "A" with an empty LastName yields the login.
                if (follower != null)
                    if (!String.IsNullOrEmpty(follower.FirstName) && !String.IsNullOrEmpty(follower.LastName))
                        return String.Format("{0} {1}", follower.FirstName, follower.LastName);
                    else
                        return follower.Login;
                else
                    return "";
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public Case() : base() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">ID of the Case</param>
        /// <param name="status">Case status</param>
        /// <param name="substatus">Case substatus (closed with disposition)</param>
        public Case(Int32 id, CaseStatus status, CaseClosedStatus substatus) : base(id, status, substatus, 0, 0) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">ID of the Case</param>
        /// <param name="targetBO">BO being examined </param>
        /// <param name="status">Case status</param>
        /// <param name="substatus">Case substatus (closed with disposition)</param>
        /// <param name="creator">Case creator</param>
        /// <param name="follower">Case follower</param>
        /// <param name="supervisor">Case supervisor</param>
        /// <param name="created">Case created dat</param>
        /// <param name="assigned">Date case was assigned to follower</param>
        /// <param name="updated">Case updated date</param>
        /// <param name="name">Case name</param>
        /// <param name="description">Case description</param>
        /// <param name="groupid">Case group id</param>
        /// <param name="treatDays">Number of days to treat case</param>
        /// <param name="ageDays">Number of days to age case</param>
        /// <param name="initialstateXml">Initial state of the case represented as XML</param>
        public Case(Int32 id, BO targetBO, CaseStatus status, CaseClosedStatus substatus, UserInfo creator, UserInfo follower, UserInfo supervisor, int groupid, DateTime created, DateTime updated, DateTime assigned, string name, string description, string initialstateXml, int treatDays, int ageDays) : base(id, status, substatus, treatDays, ageDays)
        {
            this.targetBO = targetBO;
            this.creator = creator;
            // A supervisor-role creator becomes the case supervisor, and the supervisor argument
            // is ignored. A null creator throws a NullReferenceException here.
            if (creator.CaseManagementRole == CaseUserRole.Supervisor)
            {
                this.supervisor = creator;
            }
            else
            {
                this.supervisor = supervisor;
            }
            this.follower = follower;
            this.groupid = groupid;
            this.created = created;
            this.updated = updated;
            // DateTime.MinValue is treated as "not assigned", which lets callers pass a
            // non-nullable date.
            if (assigned != DateTime.MinValue)
                this.assigned = assigned;
            else
                this.assigned = null;
            this.name = name;
            this.description = description;
            this.initialstateXml = initialstateXml;
        }
        #endregion

        #region Utils
        #region IXmlSerializable
        /// <summary>
        /// If inner nodes exists, only case tag wil be read. 
        /// User should read Case business object first, and then case inner nodes
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            // The id attribute is required; Int32.Parse throws when it is absent. All other
            // attributes are optional and leave the current field value when missing.
            id = Int32.Parse(reader.GetAttribute("id"));

            if (reader.GetAttribute("groupid") != null)
                groupid = Int32.Parse(reader.GetAttribute("groupid"));

            if (reader.GetAttribute("name") != null)
                name = reader.GetAttribute("name");

            if (reader.GetAttribute("description") != null)
                description = reader.GetAttribute("description");

            // Status values are stored as their byte value, matching the byte cast in WriteXml, so
            // enum values must stay within 0..255.
            if (reader.GetAttribute("status") != null)
                status = (CaseStatus)Byte.Parse(reader.GetAttribute("status"));

            if (reader.GetAttribute("substatus") != null)
                substatus = (CaseClosedStatus)Byte.Parse(reader.GetAttribute("substatus"));

            if (reader.GetAttribute("ageDays") != null)
                this.ageDays = Int32.Parse(reader.GetAttribute("ageDays"));

            if (reader.GetAttribute("closed") != null)
                closed = DateTime.Parse(reader.GetAttribute("closed"), CultureInfo.InvariantCulture);

            if (reader.GetAttribute("created") != null)
                created = DateTime.Parse(reader.GetAttribute("created"), CultureInfo.InvariantCulture);

            if (reader.GetAttribute("updated") != null)
                updated = DateTime.Parse(reader.GetAttribute("updated"), CultureInfo.InvariantCulture);

            // When the attribute is absent, assigned keeps its previous value and is not reset to
            // null.
            if (reader.GetAttribute("assigned") != null)
                assigned = DateTime.Parse(reader.GetAttribute("assigned"), CultureInfo.InvariantCulture);

            // All attributes must be read before this call, since ReadStartElement moves the
            // reader into the content and the Case attributes can no longer be read.
            reader.ReadStartElement();

            //
            // Reading Targe BO if exists:
            if (reader.IsStartElement("TargetBO"))
            {
                // IsEmptyElement has to be captured before BO.ReadXml runs, because that call
                // moves the reader off the TargetBO start tag; for an empty element the reader is
                // then advanced past it here.
                bool isEmptyElement = reader.IsEmptyElement;
                string boType = reader.GetAttribute("type");
                if (boType != null)
                {
                    //
                    // Read inner xml of TargetBO
                    BO bo = CreateBOInstance(boType);
                    bo.ReadXml(reader);
                    targetBO = bo;
                    if (isEmptyElement)
                        reader.Read();
                }
            }

            //
            // Reading Case comments
            if (reader.IsStartElement("CaseComments"))
            {
                List<CaseComment> tlist = new System.Collections.Generic.List<CaseComment>();
                bool commentsEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();
                while (reader.IsStartElement("CaseComment"))
                {
                    CaseComment tag = new CaseComment();
                    tag.ReadXml(reader);
                    tlist.Add(tag);
                }
                if (!commentsEmpty)
                    reader.ReadEndElement();

                // Comments are replaced only when a CaseComments element is present; otherwise any
                // existing list, possibly null, is kept.
                comments = new List<CaseComment>();
                comments.AddRange(tlist);
            }

            //
            // Reading Follower if exists
            if (reader.IsStartElement("Follower"))
            {
                UserInfo ui = new UserInfo();
                ui.ReadXml(reader);
                follower = ui;
            }
            //
            // Reading Creator if exists
            if (reader.IsStartElement("Creator"))
            {
                UserInfo ui = new UserInfo();
                ui.ReadXml(reader);
                creator = ui;
            }
            //
            // Reading Supervisor if exists
            if (reader.IsStartElement("Supervisor"))
            {
                UserInfo ui = new UserInfo();
                ui.ReadXml(reader);
                supervisor = ui;
            }
            //
            // Reading BO InitialState if exists
            if (reader.IsStartElement("initialstateXml"))
            {
                if (targetBO != null)
                {
                    // The initial-state BO is built as the same runtime type as the target BO, so
                    // TargetBO must be read before this element; without a target the inner XML is
                    // kept only as text and InitBO stays null.
                    BO bo = (BO)typeof(BO).Assembly.CreateInstance(targetBO.GetType().FullName);
                    initialstateXml = reader.ReadInnerXml();
                    using (XmlReader stateReader = XmlReader.Create(new System.IO.StringReader(initialstateXml)))
                    {
                        stateReader.MoveToContent();
                        bo.ReadXml(stateReader);
                    }
                    initBO = bo;
                }
                else
                {
                    initBO = null;
                    initialstateXml = reader.ReadInnerXml();
                }
                if (reader.IsEmptyElement)
                    reader.Read();
            }

            //
            // Reading Case element end tag
            reader.ReadEndElement();
        }

        /// <summary>
        /// Creates business object of given type name from business layer assembly
        /// </summary>
        private static BO CreateBOInstance(string typeName)
        {
            // Only types from the assembly that defines BO are resolved, and abstract or non-BO
            // types are rejected with an XmlException, so the "type" attribute cannot create
            // arbitrary objects.
            Type type = typeof(BO).Assembly.GetType(typeName);
            if (type == null || type.IsAbstract || !typeof(BO).IsAssignableFrom(type))
                throw new XmlException(String.Format("Unknown business object type '{0}'", typeName));
            return (BO)Activator.CreateInstance(type);
        }


        /// <summary>
        /// WriteXml
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("id", this.id.ToString());
            writer.WriteAttributeString("groupid", this.groupid.ToString());
            writer.WriteAttributeString("name", this.name);
            writer.WriteAttributeString("description", this.description);
            writer.WriteAttributeString("status", ((byte)this.status).ToString());
            writer.WriteAttributeString("substatus", ((byte)this.substatus).ToString());
            writer.WriteAttributeString("ageDays", this.ageDays.ToString());
            // Dates are written with the invariant culture so that the invariant-culture
            // DateTime.Parse in ReadXml round-trips them regardless of the server locale.
            writer.WriteAttributeString("closed", this.closed.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("created", this.created.ToString(CultureInfo.InvariantCulture));
            // An unassigned case omits the attribute entirely; both null and DateTime.MinValue
            // mean unassigned, in line with the constructor that maps MinValue to null.
            if (assigned != null)
                if (assigned != DateTime.MinValue)
                    writer.WriteAttributeString("assigned", this.assigned.Value.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("updated", this.updated.ToString(CultureInfo.InvariantCulture));

            //
            // Writing Target BO
            if (targetBO != null)
            {
                writer.WriteStartElement("TargetBO");
                writer.WriteAttributeString("type", this.targetBO.GetType().FullName);
                this.targetBO.WriteXml(writer);
                writer.WriteEndElement();
            }

            //
            // Writing comments
            if (comments != null)
            {
                writer.WriteStartElement("CaseComments");
                foreach (CaseComment tag in comments)
                {
                    writer.WriteStartElement("CaseComment");
                    tag.WriteXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            //
            // Writing Follower if exists
            if (follower != null)
            {
                writer.WriteStartElement("Follower");
                follower.WriteXml(writer);
                writer.WriteEndElement();
            }

            //
            // Writing Creator if exists
            if (creator != null)
            {
                writer.WriteStartElement("Creator");
                creator.WriteXml(writer);
                writer.WriteEndElement();
            }

            //
            // Writing Supervisor if exists
            if (supervisor != null)
            {
                writer.WriteStartElement("Supervisor");
                supervisor.WriteXml(writer);
                writer.WriteEndElement();
            }
            //
            // Writing InitialXml
            if (!String.IsNullOrEmpty(initialstateXml))
            {
                writer.WriteStartElement("initialstateXml");
                // WriteRaw emits the stored string unescaped, so initialstateXml must already be
                // well-formed XML holding a BO element that ReadXml can parse back into InitBO.
                writer.WriteRaw(initialstateXml);
                writer.WriteEndElement();
            }
        }
        #endregion
        #endregion
    }



    /// <summary>
    /// Case statistics for an entity
    /// </summary>
    public sealed class CaseEntityStat : System.Xml.Serialization.IXmlSerializable
    {
        #region Attributes
        /// <summary>
        /// Number of entity (subject BO) related cases
        /// </summary>
        private int countEntityCases;
        /// <summary>
        /// Number of cases in different statuses
        /// </summary>
        private Dictionary<CaseStatus, int> countByStatus = null;

        /// <summary>
        /// Average of BO alert scores
        /// </summary>
        private Nullable<decimal> avgScoreBefore = null;
        private Nullable<decimal> avgScoreAfter = null;
        /// <summary>
        /// name of BO class of cases statistics is calculated for
        /// </summary>
        private string entityName = null;
        #endregion

        #region Properties
        /// <summary>
        /// Number of cases in different statuses
        /// </summary>
        public Dictionary<CaseStatus, int> CountByStatus
        {
            get { return countByStatus; }
            set { countByStatus = value; }
        }

        /// <summary>
        /// Number os cases with "Unassigned" status. 
        /// Contains zero if there are no such cases.
        /// </summary>
        public int Unassigned
        {
            get
            {
                // Statuses missing from the dictionary count as zero. A null CountByStatus, which
                // the setter or constructor can assign, throws here.
                if (!countByStatus.ContainsKey(CaseStatus.Unassigned))
                    return 0;
                else
                    return countByStatus[CaseStatus.Unassigned];
            }
        }

        /// <summary>
        /// Number os cases with "Opened" status. 
        /// Contains zero if there are no such cases.
        /// </summary>
        public int Opened
        {
            get
            {
                if (!countByStatus.ContainsKey(CaseStatus.Opened))
                    return 0;
                else
                    return countByStatus[CaseStatus.Opened];
            }
        }

        /// <summary>
        /// Number os cases with "Ongoing" status. 
        /// Contains zero if there are no such cases.
        /// </summary>
        public int Ongoing
        {
            get
            {
                if (!countByStatus.ContainsKey(CaseStatus.Ongoing))
                    return 0;
                else
                    return countByStatus[CaseStatus.Ongoing];
            }
        }

        /// <summary>
        /// Number os cases with "Closing" status. 
        /// Contains zero if there are no such cases.
        /// </summary>
        public int Closing
        {
            get
            {
                if (!countByStatus.ContainsKey(CaseStatus.Closing))
                    return 0;
                else
                    return countByStatus[CaseStatus.Closing];
            }
        }

        /// <summary>
        /// Number os cases with "Closed" status. 
        /// Contains zero if there are no such cases.
        /// </summary>
        public int Closed
        {
            get
            {
                if (!countByStatus.ContainsKey(CaseStatus.Closed))
                    return 0;
                else
                    return countByStatus[CaseStatus.Closed];
            }
        }

        /// <summary>
        /// Number of entity (subject BO) related cases
        /// </summary>
        public int CountEntityCases
        {
            get { return countEntityCases; }
            set { countEntityCases = value; }
        }

        /// <summary>
        /// Average of BO revised alert scores
        /// </summary>
        public Nullable<decimal> AvgScoreAfter
        {
            get { return avgScoreAfter; }
            set { avgScoreAfter = value; }
        }

        /// <summary>
        /// Average of BO alert scores
        /// </summary>
        public Nullable<decimal> AvgScoreBefore
        {
            get { return avgScoreBefore; }
            set { avgScoreBefore = value; }
        }

        /// <summary>
        /// Name of BO class of cases statistics is calculated for
        /// </summary>
        public string EntityName
        {
            get { return entityName; }
            set { entityName = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public CaseEntityStat()
        {
            this.entityName = "";
            // Averages start at 0, not null, so a default instance writes avgScoreBefore="0" and
            // avgScoreAfter="0".
            this.avgScoreBefore = 0;
            this.avgScoreAfter = 0;
            this.countEntityCases = 0;
            this.countByStatus = new Dictionary<CaseStatus, int>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="entityName">Entities name</param>
        /// <param name="avgScoreBefore">Average of BO alert scores</param>
        /// <param name="avgScoreAfter">Average of BO alert scores</param>
        /// <param name="countEntityCases">Number of entity (subject BO) related cases</param>
        /// <param name="countByStatus">Number of cases in different statuses</param>
        public CaseEntityStat(string entityName, Nullable<decimal> avgScoreBefore, Nullable<decimal> avgScoreAfter, int countEntityCases, Dictionary<CaseStatus, int> countByStatus)
            : this()
        {
            this.entityName = entityName;
            this.avgScoreBefore = avgScoreBefore;
            this.avgScoreAfter = avgScoreAfter;
            this.countEntityCases = countEntityCases;
            this.countByStatus = countByStatus;
        }
        #endregion

        #region Utils
        #region IXmlSerializable

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Deserialize case entity statistics
        /// </summary>
        /// <param name="reader">XML reader</param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            if (reader.GetAttribute("entityName") != null)
                entityName =
                reader.GetAttribute("entityName");
            // A missing average attribute yields null, so reading XML that WriteXml wrote for null
            // averages restores null rather than the constructor's 0.
            avgScoreBefore = reader.GetAttribute("avgScoreBefore") == null ? null : (Nullable<decimal>)decimal.Parse(reader.GetAttribute("avgScoreBefore"), CultureInfo.InvariantCulture);
            avgScoreAfter = reader.GetAttribute("avgScoreAfter") == null ? null : (Nullable<decimal>)decimal.Parse(reader.GetAttribute("avgScoreAfter"), CultureInfo.InvariantCulture);
            if (reader.GetAttribute("countEntityCases") != null)
                countEntityCases = Int32.Parse(reader.GetAttribute("countEntityCases"), 
                    CultureInfo.InvariantCulture);

            //
            // Count by status
            foreach (CaseStatus status in Enum.GetValues(typeof(CaseStatus)))
            {
                string attrname = String.Format("countByStatus_{0}", status.ToString());
                if (reader.GetAttribute(attrname) != null)
                {
                    int cnt = Int32.Parse(reader.GetAttribute(attrname));
                    // Add throws on a duplicate key, so ReadXml is expected to run on a fresh
                    // instance whose dictionary is empty; a second call on the same instance fails
                    // on any status already present.
                    countByStatus.Add(status, cnt);
                }
            }
            // The reader is advanced past the element only when countEntityCases is present, which
            // WriteXml always writes; XML without that attribute leaves the reader on the element.
            if (reader.GetAttribute("countEntityCases") != null)
                reader.Read();
        }

        /// <summary>
        ///  Serialize case entity statistics
        /// </summary>
        /// <param name="writer">XML writer</param>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // A null entityName is written as an empty attribute value.
            writer.WriteAttributeString("entityName", entityName);
            if (avgScoreBefore != null)
                writer.WriteAttributeString("avgScoreBefore", avgScoreBefore.Value.ToString(CultureInfo.InvariantCulture));
            if (avgScoreAfter != null)
                writer.WriteAttributeString("avgScoreAfter", avgScoreAfter.Value.ToString(CultureInfo.InvariantCulture));
            
            writer.WriteAttributeString("countEntityCases", countEntityCases.ToString());

            //
            // Count by status
            foreach (KeyValuePair<CaseStatus, int> item in countByStatus)
                writer.WriteAttributeString(String.Format("countByStatus_{0}", item.Key.ToString()), item.Value.ToString());
        }
        #endregion
        #endregion
    }
}
