/*
 * Describes one state change of a case: identifiers, a timestamp, a list of CmStateChangeDetail
 * entries and a CmUserInfo. It serializes all of this through IXmlSerializable. Scalar values
 * travel as attributes of the reason element, and the detail list and user info follow as child
 * elements in a fixed order that ReadXml expects in the same order. Each detail is wrapped in a
 * CmStateChangeDetail element around the element XmlSerializer itself produces, and ReadXml
 * unwraps that same double nesting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Globalization;

namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities
{
    [Serializable]
    public class CmStateChangeReason : IXmlSerializable
    {
        #region Constructor
        /// <summary>
        /// The list starts empty so callers can add details without a null check. ReadXml replaces
        /// it when the XML carries a detail list.
        /// </summary>
        public CmStateChangeReason()
        {
            CmCaseStateChangeDetailList = new List<CmStateChangeDetail>();
        }
        #endregion

        #region Properties
        public Int64? CmCaseStateReasonChangeId { get; set; }
        public DateTimeOffset? CmCaseStateReasonChangeDate { get; set; }
        public Int64? CmCaseStateReasonModChangeId { get; set; }
        public Int64? CaseId { get; set; }

        public Int64? AssignedUserId { get; set; }
        public List<CmStateChangeDetail> CmCaseStateChangeDetailList { get; set; }
        public CmUserInfo StateChangeUserInfo { get; set; }
        #endregion

        #region IXmlSerializable Members
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Attributes are read first, while the reader is still on the reason element. Int64.Parse
        /// throws on text that is not a whole number or is out of range for Int64.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.GetAttribute("CmCaseStateReasonChangeId") != null)
            {
                CmCaseStateReasonChangeId = Int64.Parse(reader.GetAttribute("CmCaseStateReasonChangeId").ToString(CultureInfo.InvariantCulture));
            }
            if (reader.GetAttribute("CmCaseStateReasonChangeDate") != null)
            {
                CmCaseStateReasonChangeDate = CmHelper.XmlDeserialize<DateTimeOffset>(reader.GetAttribute("CmCaseStateReasonChangeDate").ToString());

            }
            if (reader.GetAttribute("CmCaseStateReasonModChangeId") != null)
            {
                CmCaseStateReasonModChangeId = Int64.Parse(reader.GetAttribute("CmCaseStateReasonModChangeId").ToString(CultureInfo.InvariantCulture));
            }
            if (reader.GetAttribute("CaseId") != null)
            {
                CaseId = Int64.Parse(reader.GetAttribute("CaseId").ToString(CultureInfo.InvariantCulture));
            }

            // IsEmptyElement must be taken before ReadStartElement, because afterwards the reader
            // sits on the next node. For a self-closing reason element ReadStartElement consumes
            // all of it, and returning here avoids a ReadEndElement with no end tag to match.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmptyElement)
            {
                return;
            }
            if (reader.IsStartElement("CmCaseStateChangeDetailList"))
            {
                // Details are collected into a local list and only swapped in at the end, so if a
                // nested read throws, the existing list is left unchanged.
                List<CmStateChangeDetail> lState = new List<CmStateChangeDetail>();
                reader.ReadStartElement();
                while (reader.IsStartElement("CmStateChangeDetail"))
                {
                    // Steps into the wrapper element. The detail then reads the attributes of the
                    // inner element that XmlSerializer wrote and moves past it, and ReadEndElement
                    // closes the wrapper.
                    reader.ReadStartElement();
                    CmStateChangeDetail state = new CmStateChangeDetail();
                    state.ReadXml(reader);
                    lState.Add(state);
                    reader.ReadEndElement();
                }
                reader.ReadEndElement();
                CmCaseStateChangeDetailList = new List<CmStateChangeDetail>();
                CmCaseStateChangeDetailList.AddRange(lState);
            }

            // Must follow the detail list, which is the order WriteXml uses. CmUserInfo.ReadXml
            // receives the reader positioned on the StateChangeUserInfo wrapper.
            if (reader.IsStartElement("StateChangeUserInfo"))
            {
                CmUserInfo userInfo = new CmUserInfo();
                userInfo.ReadXml(reader);
                StateChangeUserInfo = userInfo;
            }
            // Closes the reason element.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Attributes are written before any child element because XmlWriter cannot add attributes
        /// once element content has started.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (CmCaseStateReasonChangeId != null)
            {
                writer.WriteAttributeString("CmCaseStateReasonChangeId", CmCaseStateReasonChangeId.ToString());
            }
            if (CmCaseStateReasonChangeDate != null)
            {
                // A MinValue date is treated as unset and omitted, so it reads back as null.
                if (CmCaseStateReasonChangeDate.Value != DateTimeOffset.MinValue)
                {
                    String tempCmCaseStateReasonChangeDate = CmHelper.XmlSerialize(CmCaseStateReasonChangeDate);
                    writer.WriteAttributeString("CmCaseStateReasonChangeDate", tempCmCaseStateReasonChangeDate);
                }

            }
            if (CmCaseStateReasonModChangeId != null)
            {
                writer.WriteAttributeString("CmCaseStateReasonModChangeId", CmCaseStateReasonModChangeId.ToString());
            }
            if (CaseId != null)
            {
                writer.WriteAttributeString("CaseId", CaseId.ToString());
            }
            // An empty list writes no element. ReadXml then leaves the list as it was, which is
            // empty for a newly constructed instance.
            if (CmCaseStateChangeDetailList != null && CmCaseStateChangeDetailList.Any())
            {
                writer.WriteStartElement("CmCaseStateChangeDetailList");
                foreach (CmStateChangeDetail st in CmCaseStateChangeDetailList)
                {
                    writer.WriteStartElement("CmStateChangeDetail");
                    // XmlSerializer emits its own CmStateChangeDetail element inside this wrapper
                    // and calls the detail's WriteXml for its attributes. This gives the nested
                    // pair that ReadXml unwraps.
                    XmlSerializer xsCh = new XmlSerializer(typeof(CmStateChangeDetail));
                    xsCh.Serialize(writer, st);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            if (StateChangeUserInfo != null)
            {
                // The wrapper element is written here and the user info writes only what goes
                // inside it, matching ReadXml, which hands over the reader positioned on this
                // wrapper.
                writer.WriteStartElement("StateChangeUserInfo");
                ((IXmlSerializable)StateChangeUserInfo).WriteXml(writer);
                writer.WriteEndElement();
            }
        }
        #endregion
    }
}
