/*
 * Holds the criteria for a case search and writes and reads them as XML by hand. The criteria are
 * identifiers, a name, a date range, status, type and id lists, three CmUserInfo filters and
 * ordering settings. Scalar criteria travel as attributes of the filter element, while the user
 * filters, lists and ordering dictionary travel as child elements in a fixed order, and ReadXml
 * matches those children only in that same order. Both constructors leave every list and the
 * dictionary non-null, and ReadXml adds to those collections rather than replacing them. When
 * writing, an empty OrderByField becomes "m_caseid" and a null OrderByType becomes 0, so those two
 * attributes are always present.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using System.Linq.Expressions;

#endregion

namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter
{
    /// <summary>
    ///   Contains filtering options that can be used while viewing cases details.
    /// </summary>
    [Serializable]
    [XmlRoot(IsNullable = false)]
    public class CaseMgmtFilter : IXmlSerializable
    {
        #region Constructor

        /// <summary>
        ///   Default public constructor to intialize the CaseMgmtFilter class.
        /// </summary>
        public CaseMgmtFilter()
        {
            // Collections start empty rather than null, so ReadXml can add entries without null
            // checks. Because it only adds, reading into a filter that already holds entries
            // accumulates them, and a key already in OrderByTypeDict makes Dictionary.Add throw
            // ArgumentException.
            BoTypeNameList = new List<String>();
            CaseName = String.Empty;
            FilterName = String.Empty;
            StatusList = new List<int>();
            OpIdList = new List<String>();
            // OrderByType starts at 0, the same value WriteXml writes when it is null.
            OrderByType = 0;
            OrderByField = String.Empty;
            OrderByTypeDict = new Dictionary<string, string>();
        }

        /// <summary>
        ///   Constructor to initialize the CaseMgmtFilter class with parameters.
        /// </summary>
        /// <param name = "caseId"></param>
        /// <param name = "caseName"></param>
        /// <param name = "statusList"> Not null or empty list of CaseStatus elements. </param>
        /// <param name = "boTypeList"> Not null or empty list of strings with the name of a BO Type. </param>
        /// <param name="opIdList"> Not null or empty list of strings with the BOs with which the results will be filtered. </param>
        /// <param name="dateFrom"> DateTimeOffset that will be used to filter the cases created after this moment. </param>
        /// <param name="dateTo"> DateTimeOffset that will be used to filter the cases created before this moment. </param>
        /// <param name="actionType"> int value that will be used to filter search results. </param>
        public CaseMgmtFilter(String caseId, string caseName, List<int> statusList, List<string> boTypeList,
                              List<string> opIdList, CmUserInfo caseCreatedByUser, CmUserInfo caseAssignedToUser,
                              CmUserInfo caseUpdateByUser, Dictionary<string, string> orderByTypeDict, 
                              DateTimeOffset? dateFrom = null, DateTimeOffset? dateTo = null, int? actionType = null)
            : this()
        {
            // Null or empty arguments keep the defaults set by this(), so the collections never
            // end up null. Non-empty lists are stored as given, not copied, so later changes made
            // to them by the caller show in the filter.
            if (opIdList != null && opIdList.Any())
            {
                OpIdList = opIdList;
            }
            if (boTypeList != null && boTypeList.Any())
            {
                BoTypeNameList = boTypeList;
            }
            // A null or empty caseId or caseName is ignored, so CaseId stays null and CaseName
            // keeps String.Empty.
            if (!String.IsNullOrEmpty(caseId))
            {
                CaseId = caseId;
            }
            if (!String.IsNullOrEmpty(caseName))
            {
                CaseName = caseName;
            }
            if (statusList != null && statusList.Any())
            {
                StatusList = statusList;
            }
            // A date equal to DateTimeOffset.MinValue counts as no date and leaves DateFrom null.
            // DateTo follows the same rule.
            if (dateFrom.HasValue && dateFrom.Value > DateTimeOffset.MinValue)
            {
                DateFrom = dateFrom;
            }
            if (dateTo.HasValue && dateTo.Value > DateTimeOffset.MinValue)
            {
                DateTo = dateTo;
            }
            if (caseCreatedByUser != null)
            {
                CaseCreatedBy = caseCreatedByUser;
            }
            if (caseUpdateByUser != null)
            {
                CaseUpdatedBy = caseUpdateByUser;
            }
            if (caseAssignedToUser != null)
            {
                CaseAssignedTo = caseAssignedToUser;
            }
            if (actionType != null)
            {
                ActionType = actionType;
            }
            if (orderByTypeDict != null && orderByTypeDict.Any())
            {
                OrderByTypeDict = orderByTypeDict;
            }
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }


        /// <summary>
        /// All attributes are taken while the reader is still on the filter element, before
        /// ReadStartElement moves past it. A missing attribute leaves its property at its current
        /// value, and int.Parse, Int32.Parse and Boolean.Parse throw on malformed text.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.GetAttribute("ActionType") != null)
            {
                ActionType = int.Parse(reader.GetAttribute("ActionType"));
            }

            // ApplyDefaultFilter is read before OrderByField because the fallback below depends on
            // it.
            if (reader.GetAttribute("ApplyDefaultFilter") != null)
            {
                ApplyDefaultFilter = Boolean.Parse(reader.GetAttribute("ApplyDefaultFilter"));
            }

            if (reader.GetAttribute("OrderByField") != null)
            {
                OrderByField = reader.GetAttribute("OrderByField");
            }
            else if (ApplyDefaultFilter != null && ApplyDefaultFilter.Value)
            {
                // With ApplyDefaultFilter="True" and no OrderByField attribute, the field becomes
                // "m_caseid". When the flag is absent or false, the field keeps its previous
                // value, which is an empty string on a new filter.
                OrderByField = "m_caseid";
            }

            if (reader.GetAttribute("OrderByType") != null)
            {
                OrderByType = Int32.Parse(reader.GetAttribute("OrderByType"));
            }

            if (reader.GetAttribute("FilterName") != null)
            {
                FilterName = reader.GetAttribute("FilterName");
            }

            if (reader.GetAttribute("CaseId") != null)
            {
                CaseId = reader.GetAttribute("CaseId");
            }
            if (reader.GetAttribute("CaseName") != null)
            {
                CaseName = reader.GetAttribute("CaseName");
            }
            if (reader.GetAttribute("DateFrom") != null)
            {
                // This is the counterpart of the CmHelper.XmlSerialize call that WriteXml uses for
                // the same attribute.
                DateFrom = CmHelper.XmlDeserialize<DateTimeOffset>(reader.GetAttribute("DateFrom").ToString());
            }
            if (reader.GetAttribute("DateTo") != null)
            {
                DateTo = CmHelper.XmlDeserialize<DateTimeOffset>(reader.GetAttribute("DateTo").ToString());
            }
            if (reader.GetAttribute("MemberStateID") != null)
            {
                MemberStateID = Int32.Parse(reader.GetAttribute("MemberStateID"));
            }
            if (reader.GetAttribute("ManagementAuthorityID") != null)
            {
                ManagementAuthorityID = Int32.Parse(reader.GetAttribute("ManagementAuthorityID"));
            }
            if (reader.GetAttribute("OpID") != null)
            {
                OpID = reader.GetAttribute("OpID");
            }

            // Captured before ReadStartElement, which consumes a self-closing filter element
            // whole. The flag then skips the closing ReadEndElement, which would otherwise find no
            // end tag.
            bool isEmptyFilterElement = reader.IsEmptyElement;
            reader.ReadStartElement();

            // Children are matched only in the order WriteXml emits them. A child that comes after
            // one it should precede is left unread, and the final ReadEndElement then throws
            // because the reader is not on an end tag.
            if (reader.IsStartElement("CaseAssignedTo"))
            {
                CmUserInfo cmAssignedUserInfo = new CmUserInfo();
                // CmUserInfo.ReadXml receives the reader on the CaseAssignedTo wrapper. This
                // mirrors WriteXml, which writes that wrapper itself and lets the user info write
                // inside it.
                cmAssignedUserInfo.ReadXml(reader);
                CaseAssignedTo = cmAssignedUserInfo;
            }

            if (reader.IsStartElement("CaseCreatedBy"))
            {
                CmUserInfo cmCreatedByUserInfo = new CmUserInfo();
                cmCreatedByUserInfo.ReadXml(reader);
                CaseCreatedBy = cmCreatedByUserInfo;
            }

            if (reader.IsStartElement("CaseUpdatedBy"))
            {
                CmUserInfo cmUpdatedByUserInfo = new CmUserInfo();
                cmUpdatedByUserInfo.ReadXml(reader);
                CaseUpdatedBy = cmUpdatedByUserInfo;
            }

            if (reader.IsStartElement("OpIdList"))
            {
                // OpIdList can arrive self-closing, because WriteXml drops empty ids. For example,
                // OpIdList = [""] produces an element with no items, and ReadStartElement then
                // consumes it whole with no end tag left to read.
                bool isEmptyOpIdList = reader.IsEmptyElement;
                reader.ReadStartElement();
                while (reader.IsStartElement("OpIdItem"))
                {
                    // ReadString returns the item's text and stops on its end tag, which
                    // ReadEndElement then consumes.
                    string opId = reader.ReadString();
                    OpIdList.Add(opId);
                    reader.ReadEndElement();
                }
                if (!isEmptyOpIdList)
                {
                    reader.ReadEndElement();
                }
            }

            // This block expects a non-empty element, which WriteXml guarantees by writing
            // StatusList only when it has entries.
            if (reader.IsStartElement("StatusList"))
            {
                reader.ReadStartElement();
                while (reader.IsStartElement("StatusItem"))
                {
                    // Each status must be an integer. Text such as "Open" makes Int32.Parse throw
                    // FormatException.
                    int status = Int32.Parse(reader.ReadString());
                    StatusList.Add(status);
                    reader.ReadEndElement();
                }
                reader.ReadEndElement();
            }

            if (reader.IsStartElement("BoTypeNameList"))
            {
                reader.ReadStartElement();
                while (reader.IsStartElement("BoTypeNameItem"))
                {
                    string boTypeName = reader.ReadString();
                    BoTypeNameList.Add(boTypeName);
                    reader.ReadEndElement();
                }
                reader.ReadEndElement();
            }

            if (reader.IsStartElement("OrderByTypeDict"))
            {
                // Each item holds a key element followed by a value element, in that order, since
                // ReadElementString checks each name. Items are read until the reader reaches the
                // dictionary's end tag.
                reader.ReadStartElement("OrderByTypeDict");
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    reader.ReadStartElement("item");

                    string key = reader.ReadElementString("key");
                    string val = reader.ReadElementString("value");

                    reader.ReadEndElement();

                    // A key repeated in the XML, or one already present in the dictionary, makes
                    // Add throw ArgumentException.
                    OrderByTypeDict.Add(key, val);
                    
                }
                // This closes the OrderByTypeDict element; the filter element itself is closed
                // below.
                reader.ReadEndElement();
            }

            if (!isEmptyFilterElement)
            {
                reader.ReadEndElement();
            }
        }


        /// <summary>
        /// All attributes are written before the first child element, since XmlWriter cannot add
        /// attributes once element content has begun. The child order here must match the order in
        /// which ReadXml checks for them.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (ActionType != null)
            {
                writer.WriteAttributeString("ActionType", ActionType.Value.ToString());
            }

            if (ApplyDefaultFilter != null)
            {
                writer.WriteAttributeString("ApplyDefaultFilter", ApplyDefaultFilter.Value.ToString());
            }

            // A null or empty OrderByField is written as "m_caseid", so a written filter always
            // carries this attribute. ReadXml's ApplyDefaultFilter fallback therefore applies only
            // to XML that lacks it.
            if (!String.IsNullOrEmpty(OrderByField))
            {
                writer.WriteAttributeString("OrderByField", OrderByField);
            }
            else if (String.IsNullOrEmpty(OrderByField))
            {
                writer.WriteAttributeString("OrderByField", "m_caseid");
            }

            // A null OrderByType is written as "0", matching the constructor's default.
            if (OrderByType != null)
            {
                writer.WriteAttributeString("OrderByType", OrderByType.Value.ToString());
            }
            else
            {
                writer.WriteAttributeString("OrderByType", 0.ToString());
            }

            if (!String.IsNullOrEmpty(FilterName))
            {
                writer.WriteAttributeString("FilterName", FilterName);
            }

            if (!String.IsNullOrEmpty(CaseId))
            {
                writer.WriteAttributeString("CaseId", CaseId);
            }

            if (!String.IsNullOrEmpty(CaseName))
            {
                writer.WriteAttributeString("CaseName", CaseName);
            }

            if (DateFrom != null)
            {
                // Only dates strictly between MinValue and MaxValue are written. Either extreme is
                // dropped and reads back as null on a new filter.
                if (DateFrom.Value > DateTimeOffset.MinValue && DateFrom.Value < DateTimeOffset.MaxValue)
                {
                    String tempDateFrom = CmHelper.XmlSerialize(DateFrom);
                    writer.WriteAttributeString("DateFrom", tempDateFrom);
                }
            }

            if (DateTo != null)
            {
                if (DateTo.Value > DateTimeOffset.MinValue && DateTo.Value < DateTimeOffset.MaxValue)
                {
                    String tempDateTo = CmHelper.XmlSerialize(DateTo);
                    writer.WriteAttributeString("DateTo", tempDateTo);
                }
            }

            if (MemberStateID != null)
            {
                writer.WriteAttributeString("MemberStateID", MemberStateID.Value.ToString());
            }

            if (ManagementAuthorityID != null)
            {
                writer.WriteAttributeString("ManagementAuthorityID", ManagementAuthorityID.Value.ToString());
            }

            if (!string.IsNullOrEmpty(OpID))
            {
                writer.WriteAttributeString("OpID", OpID);
            }

            if (CaseAssignedTo != null)
            {
                writer.WriteStartElement("CaseAssignedTo");
                ((IXmlSerializable)CaseAssignedTo).WriteXml(writer);
                writer.WriteEndElement();
            }

            if (CaseCreatedBy != null)
            {
                writer.WriteStartElement("CaseCreatedBy");
                ((IXmlSerializable)CaseCreatedBy).WriteXml(writer);
                writer.WriteEndElement();
            }

            if (CaseUpdatedBy != null)
            {
                writer.WriteStartElement("CaseUpdatedBy");
                ((IXmlSerializable)CaseUpdatedBy).WriteXml(writer);
                writer.WriteEndElement();
            }

            if (OpIdList != null && OpIdList.Any())
            {
                // Null and empty ids are dropped, but the OpIdList element is still written
                // whenever the original list was non-empty. This is how the element can end up
                // with no items.
                List<string> notEmptyOpIds = OpIdList.Where(x => !string.IsNullOrEmpty(x)).ToList();
                writer.WriteStartElement("OpIdList");
                foreach (string opId in notEmptyOpIds)
                {
                    if (!String.IsNullOrEmpty(opId))
                    {
                        writer.WriteStartElement("OpIdItem");
                        writer.WriteString(opId);
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
            }

            // Each list is written only when it has entries, so an empty list reads back as the
            // empty default.
            if (StatusList != null && StatusList.Any())
            {
                writer.WriteStartElement("StatusList");
                foreach (int status in StatusList)
                {
                    writer.WriteStartElement("StatusItem");
                    writer.WriteString(status.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            if (BoTypeNameList != null && BoTypeNameList.Any())
            {
                writer.WriteStartElement("BoTypeNameList");
                foreach (string boTypeName in BoTypeNameList)
                {
                    writer.WriteStartElement("BoTypeNameItem");
                    writer.WriteString(boTypeName);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            if (OrderByTypeDict != null && OrderByTypeDict.Any())
            {
                writer.WriteStartElement("OrderByTypeDict");

                // Each pair becomes an item element with key and value children, the shape ReadXml
                // expects.
                foreach(string key in OrderByTypeDict.Keys)
                {
                    var val = OrderByTypeDict[key];

                    writer.WriteStartElement("item");
                    writer.WriteElementString("key",key);
                    writer.WriteElementString("value",val.ToString());
                    writer.WriteEndElement();    
                }
                writer.WriteEndElement();
            }
        }

        #endregion

        #region Properties

        public int? ActionType { get; set; }

        public Boolean? ApplyDefaultFilter { get; set; }
        public String FilterName { get; set; }

        public string CaseId { get; set; }

        public string CaseName { get; set; }

        public DateTimeOffset? DateFrom { get; set; }

        public DateTimeOffset? DateTo { get; set; }

        public String OrderByField { get; set; }

        public int? OrderByType { get; set; }

        public CmUserInfo CaseAssignedTo { get; set; }

        public CmUserInfo CaseCreatedBy { get; set; }

        public CmUserInfo CaseUpdatedBy { get; set; }

        /// <summary>
        ///  Represents the Member State ID to which the search is restricted.
        /// </summary>
        public int? MemberStateID { get; set; }

        /// <summary>
        ///  Represents the Management Authority ID to which the search is restricted.
        /// </summary>
        public int? ManagementAuthorityID { get; set; }

        public string OpID { get; set; }

        /// <summary>
        /// These XmlArray and XmlArrayItem names do not decide what gets written. Because the class
        /// implements IXmlSerializable, XmlSerializer calls ReadXml and WriteXml instead, and those
        /// use BoTypeNameList and BoTypeNameItem for the type-name list.
        /// </summary>
        [XmlArray("OpIdList")]
        [XmlArrayItem("OpIdItem")]
        public List<String> OpIdList { get; set; }

        [XmlArrayItem("StatusItem")]
        [XmlArray("StatusList")]
        public List<int> StatusList { get; set; }

        [XmlArrayItem("BoTypeItem")]
        [XmlArray("BoTypeList")]
        public List<String> BoTypeNameList { get; set; }

        /// <summary>
        /// A dictionary containing ordering property to ordering column maps.
        /// </summary>
        [XmlArray("OrderByTypeDict")]
        [XmlArrayItem("item")]
        public Dictionary<string, string> OrderByTypeDict { get; set; }
    }

    #endregion
}
