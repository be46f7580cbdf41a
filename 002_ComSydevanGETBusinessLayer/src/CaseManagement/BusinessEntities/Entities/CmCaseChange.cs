/*
 * Holds the ids, dates, flags, assigned and modifying users, the state action taken and the state
 * actions that may follow for one change of a case, and converts it to and from XML. The static
 * Serialize and Deserialize helpers run one cached XmlSerializer, which for this IXmlSerializable
 * type wraps WriteXml and ReadXml inside a CmCaseChange root element. WriteXml writes the scalar
 * values as attributes and then the nested objects as child elements in a fixed order. ReadXml
 * takes the attributes first and expects the children in that same order. The nested users and
 * state actions write and read their own content through their own WriteXml and ReadXml.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.IO;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Interfaces;
using System.Globalization;


namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities
{
    /// <summary>
    /// Scalar members are nullable so an unset value can be told apart from a real one: WriteXml
    /// leaves out each null scalar, and ReadXml leaves a property unchanged when its attribute is
    /// absent.
    /// </summary>
    [Serializable]
    public class CmCaseChange : IXmlSerializable
    {
        #region Constructors

        /// <summary>
        /// Starts with an empty state action and an empty follow-up list. A fresh instance
        /// therefore writes a CmStateAction child but no NextStateActions element, and a read that
        /// finds neither child keeps these defaults.
        /// </summary>
        public CmCaseChange()
        {
            StateAction = new CmStateAction();
            NextStateActions = new List<CmStateAction>();
        }

        #endregion Constructors

        #region Attributes
        IStateAction _stateAction;
        #endregion Attributes

        #region Properties


        #region CaseId
        /// <summary>
        /// Provides/Sets Id of the case i.e. CaseId.
        /// </summary>
        public Int32? CaseId { get; set; }
        #endregion CaseId

        #region CaseChangeDate
        /// <summary>
        /// Provides/Sets Change Date of Case i.e. CaseChangeDate.
        /// </summary>
        public DateTimeOffset? CaseChangeDate { get; set; }
        #endregion CaseChangeDate

        #region CaseChangeId
        /// <summary>
        /// Provides/Sets Id of the case change i.e. CaseChangeId.
        /// </summary>
        public Int32? CaseChangeId { get; set; }
        #endregion CaseChangeId

        #region TreatAsAssigned

        /// <summary>
        /// Written with bool.ToString as "True" or "False" and read back with Convert.ToBoolean,
        /// which accepts those words in any letter case.
        /// </summary>
        public bool? TreatAsAssigned { get; set; }

        #endregion TreatAsAssigned

        #region AssignmentDate
        /// <summary>
        /// Provides/Sets assignment date i.e. AssignmentDate.
        /// </summary>
        public DateTimeOffset? AssignmentDate { get; set; }
        #endregion AssignmentDate

        #region HasHistoricVisibility

        /// <summary>
        /// Round-trips through the same "True"/"False" text as TreatAsAssigned.
        /// </summary>
        public bool? HasHistoricVisibility { get; set; }

        #endregion HasHistoricVisibility

        #region StateActionId
        /// <summary>
        /// Provides/Sets id of the state action i.e. StateActionId.
        /// </summary>
        public Int32? StateActionId { get; set; }
        #endregion StateActionId

        #region StateId
        /// <summary>
        /// Provides/Sets id of the state i.e. StateId.
        /// </summary>
        public Int32? StateId { get; set; }
        #endregion StateId

        #region Assigned User Info
        /// <summary>
        /// Provides/Sets user info i.e. UserInfo.
        /// </summary>
        public CmUserInfo AssignedUser { get; set; }
        /// <summary>
        /// Builds "LastName FirstName" and adds the separating space only when both parts are
        /// non-empty. With LastName "B" and FirstName "A" the result is "B A"; with only FirstName
        /// "A" it is "A"; with no assigned user it is an empty string, not null.
        /// </summary>
        public string AssignedUserFullName
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (AssignedUser != null)
                {
                    if (!String.IsNullOrEmpty(AssignedUser.FirstName) || !String.IsNullOrEmpty(AssignedUser.LastName))
                    {
                        if (!string.IsNullOrEmpty(AssignedUser.LastName))
                        {
                            sb.Append(AssignedUser.LastName);
                        }
                        if (!string.IsNullOrEmpty(AssignedUser.FirstName))
                        {
                            if (!string.IsNullOrEmpty(AssignedUser.LastName))
                            {
                                sb.Append(" ");
                            }
                            sb.Append(AssignedUser.FirstName);
                        }

                    }
                }
                return sb.ToString();
            }
        }
        #endregion

        #region ModifiedBy
        /// <summary>
        /// Provides/Sets user info who has modified the case i.e. ModifiedBy.
        /// </summary>
        public CmUserInfo ModifiedBy { get; set; }
        /// <summary>
        /// Uses the same last-name-first layout as AssignedUserFullName, so LastName "B" alone
        /// gives "B". It is read-only and WriteXml does not output it.
        /// </summary>
        public string ModifiedByFullName
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                if (ModifiedBy != null)
                {
                    if (!String.IsNullOrEmpty(ModifiedBy.LastName))
                    {
                        sb.Append(ModifiedBy.LastName);
                    }
                    if (!string.IsNullOrEmpty(ModifiedBy.FirstName))
                    {
                        if (!String.IsNullOrEmpty(ModifiedBy.LastName))
                        {
                            sb.Append(" ");
                        }
                        sb.Append(ModifiedBy.FirstName);
                    }
                }

                return sb.ToString();
            }
        }
        #endregion ModifiedBy

        #region StateAction
        /// <summary>
        /// Provides/Sets StateAction for CaseChange.
        /// </summary>
        public CmStateAction StateAction { get; set; }
        #endregion StateAction

        #region NextStateActions
        /// <summary>
        /// Provides/Sets list of NextStateActions for CaseChange.
        /// </summary>
        public List<CmStateAction> NextStateActions { get; set; }
        #endregion NextStateActions

        #endregion Properties
        
        
        
        #region Private/Protected Methods

        #region Serialize and Deserialize

        /// <summary>
        /// Built on first use and then shared by every instance. Because it is typed to
        /// CmCaseChange, it drives this class's own ReadXml and WriteXml.
        /// </summary>
        private static XmlSerializer _serializer;
        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(CmCaseChange));
                }
                return _serializer;
            }
        }

        /// <summary>
        /// Writes the object through the shared serializer into memory and returns the XML as a
        /// string. The chosen encoding sets both the declaration and the bytes, and a StreamReader
        /// then decodes those bytes from a byte-order mark if one is present, otherwise as UTF-8.
        /// </summary>
        public virtual string Serialize(Encoding encoding)
        {
            StreamReader streamReader = null;
            MemoryStream memoryStream = null;
            try
            {
                memoryStream = new MemoryStream();
                XmlWriterSettings settings = new XmlWriterSettings()
                {
                    Encoding = encoding
                };
                XmlWriter xmlWriter = XmlWriter.Create(memoryStream, settings);
                Serializer.Serialize(xmlWriter, this);
                // Rewinds so ReadToEnd starts at the first written byte rather than at the end of
                // the stream.
                memoryStream.Seek(0, SeekOrigin.Begin);
                streamReader = new StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                // The reader is disposed first; disposing the memory stream afterwards is still
                // allowed even though it is already closed.
                if (streamReader != null)
                    (streamReader).Dispose();

                if (memoryStream != null)
                    (memoryStream).Dispose();
            }
        }

        /// <summary>
        /// Convenience overload that serializes with UTF-8.
        /// </summary>
        public virtual string Serialize()
        {
            return this.Serialize(Encoding.UTF8);
        }

        /// <summary>
        /// Non-throwing form: returns true with the parsed object, or false with obj left null and
        /// the caught exception. One example is a FormatException from an Int32.Parse in ReadXml,
        /// which arrives wrapped in the InvalidOperationException that XmlSerializer raises.
        /// </summary>
        public static bool Deserialize(string xml, out CmCaseChange obj, out Exception exception)
        {
            exception = null;
            obj = null;

            try
            {
                obj = Deserialize(xml);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Same as the three-argument overload but discards the exception.
        /// </summary>
        public static bool Deserialize(string xml, out CmCaseChange obj)
        {
            Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        /// <summary>
        /// Throwing form. XmlSerializer creates the instance with the parameterless constructor and
        /// then calls ReadXml with the reader on the root element.
        /// </summary>
        public static CmCaseChange Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                return ((CmCaseChange)(Serializer.Deserialize(XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null)
                    ((IDisposable)stringReader).Dispose();
            }
        }

        #endregion Serialize and Deserialize

        #endregion Private/Protected Methods

        #region Public Methods

        #region Serialization

        #region IXmlSerializable
        /// <summary>
        /// Returns null, the value IXmlSerializable expects when a type supplies no schema.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return (null);
        }

        /// <summary>
        /// Attributes must be read while the reader is still on the start element, because
        /// ReadStartElement moves past them. Int32.Parse throws on non-numeric or out-of-range text
        /// such as "3000000000".
        /// </summary>
        public void ReadXml(XmlReader reader)
        {            
            if (reader.GetAttribute("CaseId") != null)
            {
                CaseId = Int32.Parse(reader.GetAttribute("CaseId"));
            }
            if (reader.GetAttribute("CaseChangeDate") != null)
            {
                // This date is parsed with the invariant culture to match the invariant ToString
                // in WriteXml, whereas AssignmentDate goes through CmHelper in both directions.
                this.CaseChangeDate = DateTimeOffset.Parse(
                        reader.GetAttribute("CaseChangeDate"),
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None);
            }
            if (reader.GetAttribute("CaseChangeId") != null)
            {
                CaseChangeId = Int32.Parse(reader.GetAttribute("CaseChangeId"));
            }
            if (reader.GetAttribute("TreatAsAssigned") != null)
            {
                TreatAsAssigned = Convert.ToBoolean(reader.GetAttribute("TreatAsAssigned"));
            }
            if (reader.GetAttribute("AssignmentDate") != null)
            {
                AssignmentDate = CmHelper.XmlDeserialize<DateTimeOffset>(reader.GetAttribute("AssignmentDate").ToString());
            }
            if (reader.GetAttribute("HasHistoricVisibility") != null)
            {
                HasHistoricVisibility = Convert.ToBoolean(reader.GetAttribute("HasHistoricVisibility"));
            }
            if (reader.GetAttribute("StateActionId") != null)
            {
                StateActionId = Int32.Parse(reader.GetAttribute("StateActionId"));
            }
            if (reader.GetAttribute("StateId") != null)
            {
                StateId=Int32.Parse(reader.GetAttribute("StateId"));
            }
            // read element
            bool isEmptyElement = reader.IsEmptyElement;
            // The empty flag is captured before this call because ReadStartElement on a
            // self-closing <CmCaseChange .../> consumes the whole element, leaving no children and
            // no end tag to read.
            reader.ReadStartElement();
            if (isEmptyElement)
            {
                return;
            }

            //<AssignedUser>
            if (reader.IsStartElement("AssignedUser"))
            {
                // IsStartElement skips whitespace and tests the next element's name. Each optional
                // child is therefore read only if it comes in WriteXml's order: AssignedUser,
                // ModifiedBy, CmStateAction, NextStateActions. An element out of that order is
                // left unread, and the final ReadEndElement then throws.
                CmUserInfo assignedUser = new CmUserInfo();
                // The nested ReadXml gets the reader on <AssignedUser> and has to consume it
                // through its end tag so the next check sees the following sibling.
                assignedUser.ReadXml(reader);
                AssignedUser = assignedUser;
            }


            //<ModifiedBy>
            if (reader.IsStartElement("ModifiedBy"))
            {
                CmUserInfo modifiedBy = new CmUserInfo();
                modifiedBy.ReadXml(reader);
                ModifiedBy = modifiedBy;
            }

            //<CmStateAction>
            if (reader.IsStartElement("CmStateAction"))
            {
                // This single CmStateAction is told apart from the list entries of the same name
                // only by its position, which is before the NextStateActions wrapper.
                CmStateAction stateAction = new CmStateAction();
                stateAction.ReadXml(reader);
                StateAction = stateAction;                
            }

            //<NextStateActions>
            if (reader.IsStartElement("NextStateActions"))
            {
                // Entries are gathered in a local list and then copied into a new NextStateActions
                // list, replacing the constructor's empty one.
                List<CmStateAction> nextStateActions = new List<CmStateAction>();

                // Steps inside the wrapper. WriteXml writes this wrapper only when the list has at
                // least one item.
                reader.ReadStartElement();

                // iterate inside
                while (reader.IsStartElement("CmStateAction"))
                {
                    // Each CmStateAction child becomes one entry in document order. The loop ends
                    // at the first element with another name or at the wrapper's end tag.
                    CmStateAction stateAction = new CmStateAction();
                    stateAction.ReadXml(reader);
                    nextStateActions.Add(stateAction);
                }
                // Closes </NextStateActions> before the root's end tag is read.
                reader.ReadEndElement();
                NextStateActions = new List<CmStateAction>();
                NextStateActions.AddRange(nextStateActions);               
            }
            // Consumes </CmCaseChange>, so the caller's reader is left after this object.
            reader.ReadEndElement();
        }
        /// <summary>
        /// Emits every attribute before any child element, since XmlWriter accepts no attributes
        /// after element content. The outer CmCaseChange element is opened and closed by the
        /// caller, here the XmlSerializer.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            string value;

            //CaseId
            if (this.CaseId != null)
            {
                writer.WriteAttributeString("CaseId", this.CaseId.ToString());
            }

            //CaseChangeDate
            if (this.CaseChangeDate != null && this.CaseChangeDate.Value != DateTimeOffset.MinValue)
            {
                // A DateTimeOffset.MinValue date is treated like null and not written, so it reads
                // back as null. Any other value is written as invariant-culture text that ReadXml
                // parses.
                writer.WriteAttributeString(
                       "CaseChangeDate",
                       this.CaseChangeDate.Value.ToString(
                           CultureInfo.InvariantCulture));
            }

            //CaseChangeId
            if (this.CaseChangeId != null)
            {
                writer.WriteAttributeString("CaseChangeId", this.CaseChangeId.ToString());
            }

            //TreatAsAssigned
            if (this.TreatAsAssigned != null)
            {
                // bool.ToString gives "True" or "False".
                writer.WriteAttributeString("TreatAsAssigned", this.TreatAsAssigned.ToString());
            }
            //AssignmentDate
            if (this.AssignmentDate != null && this.AssignmentDate.Value != DateTimeOffset.MinValue)
            {
                // The text comes from CmHelper.XmlSerialize; ReadXml turns it back with
                // CmHelper.XmlDeserialize<DateTimeOffset>.
                value = CmHelper.XmlSerialize(this.AssignmentDate);
                writer.WriteAttributeString("AssignmentDate", value);
            }
            
            //HasHistoricVisibility
            if (this.HasHistoricVisibility != null)
            {
                writer.WriteAttributeString("HasHistoricVisibility", this.HasHistoricVisibility.ToString());
            }

            //StateActionId
            if (this.StateActionId != null)
            {
                writer.WriteAttributeString("StateActionId", this.StateActionId.ToString());
            }

            //StateId
            if (this.StateId != null)
            {
                writer.WriteAttributeString("StateId", this.StateId.ToString());
            }

            //AssignedUser
            if (this.AssignedUser != null)
            {
                // Each nested object writes its content inside a wrapper element named after the
                // property, which is the name ReadXml checks for.
                writer.WriteStartElement("AssignedUser");
                ((IXmlSerializable)AssignedUser).WriteXml(writer);
                writer.WriteEndElement();
            }

            //ModifiedBy
            if (this.ModifiedBy != null)
            {
                writer.WriteStartElement("ModifiedBy");
                ((IXmlSerializable)ModifiedBy).WriteXml(writer);
                writer.WriteEndElement();
            }

            //StateAction
            if (this.StateAction != null)
            {
                // Written unless StateAction was set to null, because the constructor always
                // supplies one.
                writer.WriteStartElement("CmStateAction");
                ((IXmlSerializable)StateAction).WriteXml(writer);
                writer.WriteEndElement();
            }

            //NextStateActions
            if (this.NextStateActions!=null && this.NextStateActions.Any())
            {
                // Skipped when the list is null or empty, so an empty list reads back as the
                // constructor's empty list.
                writer.WriteStartElement("NextStateActions");

                foreach (CmStateAction nextStateAction in this.NextStateActions)
                {
                    writer.WriteStartElement("CmStateAction");
                    ((IXmlSerializable)nextStateAction).WriteXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }
        #endregion

        #endregion Serialization

        #endregion Public Methods
    }
 }
