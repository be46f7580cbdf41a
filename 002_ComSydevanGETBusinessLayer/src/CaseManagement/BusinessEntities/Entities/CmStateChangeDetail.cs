/*
 * Holds two optional strings and a nullable flag, and maps them to and from attributes of a single
 * XML element through IXmlSerializable. Because every value is an attribute, the element WriteXml
 * produces has no content, and CmStateChangeReason relies on this when it reads a nested detail
 * list.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using System.Xml.Schema;

namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities
{
    [Serializable]
    public class CmStateChangeDetail : IXmlSerializable
    {
        #region Properties
        public String ChangeDetailAction { get; set; }
        public String ChangeDetailReasonProperty { get; set; }
        public Boolean? IsEditable { get; set; }
        #endregion

        #region Constructor
        public CmStateChangeDetail()
        {
        }
        #endregion

        #region IXmlSerializable Members
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads only attributes of the current element, so a missing attribute leaves its property
        /// as it was instead of resetting it. Boolean.Parse accepts "True" or "false" in any letter
        /// case and throws FormatException on any other text.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.GetAttribute("ChangeDetailAction") != null)
            {
                ChangeDetailAction = reader.GetAttribute("ChangeDetailAction").ToString(CultureInfo.InvariantCulture);
            }

            if (reader.GetAttribute("ChangeDetailReasonProperty") != null)
            {
                ChangeDetailReasonProperty = reader.GetAttribute("ChangeDetailReasonProperty").ToString(CultureInfo.InvariantCulture);
            }

            if (reader.GetAttribute("IsEditable") != null)
            {
                Boolean isEditable = Boolean.Parse(reader.GetAttribute("IsEditable").ToString(CultureInfo.InvariantCulture));
                IsEditable = isEditable;
            }

            // When the element is empty, as WriteXml produces it, this single Read moves past it
            // entirely, and the caller's next read sees the following node.
            reader.Read();
        }


        public void WriteXml(XmlWriter writer)
        {
            // Empty strings are treated like null and are not written, so they read back as null.
            if (!String.IsNullOrEmpty(ChangeDetailAction))
            {
                writer.WriteAttributeString("ChangeDetailAction", ChangeDetailAction.ToString());
            }

            if (!String.IsNullOrEmpty(ChangeDetailReasonProperty))
            {
                writer.WriteAttributeString("ChangeDetailReasonProperty", ChangeDetailReasonProperty.ToString());
            }

            // Only a true value produces an attribute. False and null are both omitted, so a false
            // flag reads back as null.
            if (IsEditable != null)
            {
                if (IsEditable != null && IsEditable.Value)
                    writer.WriteAttributeString("IsEditable", Boolean.Parse(IsEditable.Value.ToString()).ToString());
            }            

        }
        #endregion


    }
}
