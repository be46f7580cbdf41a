/*
 * Turns stored case-history rows into tables ready for display in case management.
 * ApplyHistoryTransformationDetails copies each source row into a new table whose user-facing
 * column names come from TranslationDictionary. It also replaces the raw action code with a
 * translated enum description, and replaces the XML detail cell with the text that
 * GetTranslatedXmlDetailFromRowCellValue builds from it. Both translation paths end in _T, which
 * looks up a key and strips asterisks from the ends of the result. DecryptBase64Elements
 * separately copies a table while base64-decoding chosen columns, and GetHtmlDescriptionFromCdata
 * strips CDATA markers and decodes HTML entities. Every method is static and no state is shared
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml;

using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.Helpers;

namespace Com.Sydevan.GET.ClientComponents.CmCaseManagement
{
    /// <summary>
    /// Class contains common functions used in the CaseManagement processes.
    /// </summary>
    public static class CmCommon
    {
        #region CASE HISTORY FUNCTIONS

        /// <summary>
        /// Applies a transformation to the case history details table provided to convert the action code 
        /// into text if possible.
        /// </summary>
        /// <param name="caseHistoryDetailsTable">The case history details table to use to provide translations for action codes if possible.</param>
        /// <returns></returns>
        public static DataTable ApplyHistoryTransformationDetails(DataTable caseHistoryDetailsTable)
        {
            // A null input gives a named table with no columns, and so does a source with no
            // columns or no rows, so callers always get a non-null table.
            if (caseHistoryDetailsTable == null)
            {
                return new DataTable("CaseCommentsLinksAndChangesTable");
            }

            DataTable table = new DataTable("CaseCommentsLinksAndChangesTable");
            if (caseHistoryDetailsTable.Columns.Count > 0 && caseHistoryDetailsTable.Rows.Count > 0)
            {
                // The four columns named through TranslateKey take the current translation as
                // their name, so readers of the result must look them up with the same translated
                // key; the other six keep their raw names. The names must stay distinct after
                // translation, because DataColumnCollection.Add throws DuplicateNameException on a
                // repeated name.
                table.Columns.Add("m_principal_ref_table_id", typeof(long));
                table.Columns.Add("m_mod_ref_id", typeof(long));
                table.Columns.Add("m_case_id", typeof(long));
                table.Columns.Add(TranslationDictionary.TranslateKey("m_case_comment_link_state_date"), typeof(DateTimeOffset));
                table.Columns.Add("m_user_id", typeof(long));
                table.Columns.Add(TranslationDictionary.TranslateKey("m_user_full_name"), typeof(string));
                table.Columns.Add("m_action_id", typeof(string));
                table.Columns.Add(TranslationDictionary.TranslateKey("m_action"), typeof(string));
                table.Columns.Add(TranslationDictionary.TranslateKey("m_details"), typeof(string));
                table.Columns.Add("m_ref_table", typeof(string));

                DataRow newRow = null;
                for (int iRow = 0; iRow < caseHistoryDetailsTable.Rows.Count; iRow++)
                {
                    // Each source row yields exactly one output row, in the same order, so row
                    // positions match between the two tables.
                    newRow = table.NewRow();
                    DataRow currentRow = caseHistoryDetailsTable.Rows[iRow];
                    newRow["m_principal_ref_table_id"] = currentRow["m_principal_ref_table_id"];
                    newRow["m_case_id"] = currentRow["m_case_id"];
                    newRow["m_mod_ref_id"] = currentRow["m_principal_ref_table_id"];
                    // The source cell must hold a DateTimeOffset: a DBNull there fails the cast
                    // with InvalidCastException and stops the whole method. ToLocalTime keeps the
                    // same instant but shifts the offset to the server's local zone.
                    newRow[TranslationDictionary.TranslateKey("m_case_comment_link_state_date")] = ((DateTimeOffset)currentRow["m_case_comment_link_state_date"]).ToLocalTime();
                    newRow["m_user_id"] = currentRow["m_user_id"];
                    newRow[TranslationDictionary.TranslateKey("m_user_full_name")] = currentRow["m_user_full_name"];
                    // When the action is DBNull, both action columns stay DBNull in the new row.
                    // Otherwise the raw code is kept in m_action_id next to its translation, so
                    // callers can still branch on the code.
                    if (currentRow["m_action"] != DBNull.Value)
                    {
                        // A code that does not parse as CmStatusChangeActionEnum leaves the
                        // translated action column as an empty string rather than DBNull.
                        newRow[TranslationDictionary.TranslateKey("m_action")] = GetTranslatedActionFromRowCellValue(currentRow["m_action"].ToString());
                        newRow["m_action_id"] = currentRow["m_action"].ToString();
                    }
                    // Details are translated only when the row also has an action. Malformed XML
                    // in the details cell raises XmlException out of this method, and no table is
                    // returned.
                    if (currentRow["m_action"] != DBNull.Value && currentRow["m_details"] != DBNull.Value)
                    {
                        newRow[TranslationDictionary.TranslateKey("m_details")] = GetTranslatedXmlDetailFromRowCellValue(currentRow["m_details"].ToString());
                    }
                    // DBNull.ToString returns an empty string, so a missing ref table becomes ""
                    // instead of DBNull.
                    newRow["m_ref_table"] = currentRow["m_ref_table"].ToString();

                    table.Rows.Add(newRow);
                }
            }

            return table;
        }

        /// <summary>
        /// Decrypts the base 64 elements.
        /// </summary>
        /// <param name="originTable">The origin table.</param>
        /// <param name="propertyListToDecrypt">The property list to decrypt.</param>
        /// <returns></returns>
        public static DataTable DecryptBase64Elements(DataTable originTable, List<string> propertyListToDecrypt)
        {
            // destinationTable stays null unless the origin has both columns and rows. That case
            // therefore returns null, while a null origin returns a new empty table.
            DataTable destinationTable = null;
            DataRow destinationRow = null;

            if (originTable == null)
            {
                return new DataTable();
            }

            if (originTable.Columns.Count > 0 && originTable.Rows.Count > 0)
            {
                // Clone copies the column names and types but no rows, so each decoded value is
                // stored back into a column of the same name and type.
                destinationTable = originTable.Clone();
                for (int iRow = 0; iRow < originTable.Rows.Count; iRow++)
                {
                    destinationRow = destinationTable.NewRow();
                    DataRow currentRow = originTable.Rows[iRow];
                    foreach (DataColumn currentColumn in originTable.Columns)
                    {
                        // List.Contains compares names exactly and case-sensitively. The list must
                        // not be null once the table has a row. The DataRow indexer gives DBNull
                        // rather than null for an empty cell, so such a cell passes this test and
                        // reaches the decoder as the empty string from DBNull.ToString.
                        if (propertyListToDecrypt.Contains(currentColumn.ColumnName) && currentRow[currentColumn.ColumnName] != null)
                        {
                            destinationRow[currentColumn.ColumnName] = Com.Sydevan.GET.BusinessLayer.Helpers.HelperExtensions.DecodeFromBase64String(currentRow[currentColumn.ColumnName].ToString(), null);
                        }
                        else
                        {
                            // Columns not in the list are copied unchanged, DBNull included.
                            destinationRow[currentColumn.ColumnName] = currentRow[currentColumn.ColumnName];
                        }
                    }
                    // The new row is added only after every column has been filled, so a decoding
                    // exception leaves the partial row out of the table.
                    destinationTable.Rows.Add(destinationRow);
                }
            }

            return destinationTable;
        }

        #endregion

        #region PRIVATE FUNCTIONS

        /// <summary>
        /// Gets a translation for the specified key.
        /// </summary>
        /// <param name="name">The key to translate.</param>
        /// <returns></returns>
        private static string _T(string name)
        {
            // A null or empty key returns an empty string without a dictionary lookup.
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }

            string translatedString = TranslationDictionary.TranslateKey(name);
            // Trim removes asterisks only at the ends. For example, "*Pending*" becomes "Pending",
            // while "a*b" passes the Contains test but comes back unchanged.
            if (translatedString.Contains(@"*"))
            {
                translatedString = translatedString.Trim(new char[] { '*' });
                return translatedString;
            }

            return translatedString;
        }

        #endregion

        #region PRIVATE FUNCTIONS: Application Specific

        /// <summary>
        /// Gets a description for the enum.
        /// </summary>
        /// <param name="value">The enum value to use in retrieving the description.</param>
        /// <returns></returns>
        public static string GetEnumDescription(Enum value)
        {
            // The description returned here serves as the translation key that callers pass to _T.
            return HelperEnumeration.GetEnumAttDescription(value);
        }

        /// <summary>
        /// Gets the translated action from row cell value.
        /// </summary>
        /// <param name="actionDataRowXmlValue">The action data row XML value.</param>
        /// <returns></returns>
        private static string GetTranslatedActionFromRowCellValue(string actionDataRowXmlValue)
        {
            // An empty or null code yields an empty string, which
            // ApplyHistoryTransformationDetails writes into the translated action column.
            if (string.IsNullOrEmpty(actionDataRowXmlValue))
            {
                return string.Empty;
            }

            string returnValue = string.Empty;
            bool parseSuccessful = false;
            CmStatusChangeActionEnum tryEnum = new CmStatusChangeActionEnum();

            if (!string.IsNullOrEmpty(actionDataRowXmlValue))
            {
                // The parse ignores case, so "update" and "Update" match the same member.
                // Enum.TryParse also accepts numeric strings such as "2" and comma-separated
                // names. On failure the result stays empty.
                parseSuccessful = Enum.TryParse<CmStatusChangeActionEnum>(actionDataRowXmlValue, true, out tryEnum);
            }

            if (parseSuccessful)
            {
                // The enum's description is translated in turn, so the text shown depends on both
                // the enum attribute and the dictionary.
                returnValue = _T(GetEnumDescription(tryEnum));
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the translated XML detail from row cell value.
        /// </summary>
        /// <param name="detailDataRowXmlValue">The detail data row XML value.</param>
        /// <returns></returns>
        private static string GetTranslatedXmlDetailFromRowCellValue(string detailDataRowXmlValue)
        {
            if (string.IsNullOrEmpty(detailDataRowXmlValue))
            {
                return string.Empty;
            }

            string returnValue = string.Empty;

            #region SAMPLE XML Structure CmStatusChangeActionEnum.Update

            //<![CDATA[<CaseModificationDetail>
            //    <StatusFrom>Pending</StatusFrom>
            //    <StatusTo>Accepted</StatusTo>
            //</CaseModificationDetail>]]>

            #endregion
            #region SAMPLE XML Structure CmStatusChangeActionEnum.WorkOrderIdChanged

            //    <CaseModificationDetail>
            //        <WorkOrderIdChanged>
            //        </WorkOrderIdChanged>
            //    </CaseModificationDetail>

            #endregion
            #region SAMPLE XML Structure CmStatusChangeActionEnum.AssignedUserUpdate

            //<![CDATA[<CaseModificationDetail>
            //  <AssignedUserUpdate>new assigned user name</AssignedUserUpdate> 
            //</CaseModificationDetail>]]>
            #endregion
            #region SAMPLE XML Structure
            //<![CDATA[<CaseModificationDetail>
            //    <ToType>ToType</CaseTypeUpdate>    
            //</CaseModificationDetail>]]
            #endregion
            #region SAMPLE XML Structure
            //<![CDATA[<CaseModificationDetail>
            //    <ToSubType>ToSubType</CaseTypeUpdate>    
            //</CaseModificationDetail>]]
            #endregion
            #region SAMPLE XML Structure
            //<![CDATA[<CaseModificationDetail>
            //    <ToAction>ToAction</ToAction>    
            //</CaseModificationDetail>]]>
            #endregion
            #region SAMPLE XML Structure
            //<![CDATA[<CaseModificationDetail>
            //    <AttachmentAdded>FileName</FileName>    
            //</CaseModificationDetail>]]>
            #endregion
            #region SAMPLE XML Structure CmStatusChangeActionEnum.Modification

            //<CaseModificationDetail>
            //    <CaseComment>blah blah blah</CaseComment>
            //</CaseModificationDetail>

            #endregion

            using (StringReader stringReader = new StringReader(detailDataRowXmlValue))
            {
                // The reader works over the cell text in memory. Malformed XML raises
                // XmlException, which goes to the caller uncaught.
                using (XmlReader xmlReader = XmlReader.Create(stringReader))
                {
                    // ReadStartElement consumes the root element, whatever its name, and leaves
                    // the reader at its content. Each branch below looks only at the first child
                    // element after that.
                    xmlReader.ReadStartElement();

                    #region CmStatusChangeDetailsEnum.Update
                    // IsStartElement skips whitespace and compares the element name with the enum
                    // member name given by ToString. The first branch that matches wins. If none
                    // matches, the method returns an empty string.
                    if (xmlReader.IsStartElement(CmStatusChangeDetailsEnum.Update.ToString()))
                    {
                        // ReadElementString throws XmlException if the element contains child
                        // elements, so the Update marker must hold only text. Its text is read but
                        // not used.
                        string strStatusFullXmlValue = xmlReader.ReadElementString(CmStatusChangeDetailsEnum.Update.ToString());
                        //verify that the column enum is correct
                        CmStatusChangeDetailsEnum verifyEnumReader = new CmStatusChangeDetailsEnum();
                        bool blnVerifyEnum = false;
                        // The parse is of the member's own name, not of document content, so the
                        // result depends only on the enum definition and never on the XML.
                        blnVerifyEnum = Enum.TryParse<CmStatusChangeDetailsEnum>(CmStatusChangeDetailsEnum.Update.ToString(), true, out verifyEnumReader);
                        if (blnVerifyEnum && !verifyEnumReader.Equals(CmStatusChangeDetailsEnum.Unknown))
                        {

                            // The translated description then serves as a composite format string,
                            // which is filled with the two statuses below.
                            returnValue = _T(GetEnumDescription(verifyEnumReader));

                            //<![CDATA[<CaseModificationDetail>
                            //    <CaseStatus>
                            //        <StatusFrom>Pending</StatusFrom>
                            //        <StatusTo>Accepted</StatusTo>
                            //    </CaseStatus>
                            //</CaseModificationDetail>]]>
                            CmStatusChangeDetailsEnum fromEnumReader = new CmStatusChangeDetailsEnum();
                            CmStatusChangeDetailsEnum toEnumReader = new CmStatusChangeDetailsEnum();
                            // After the marker, the reader is on the next sibling. CaseStatusFrom
                            // and then CaseStatusTo must follow in that order, or
                            // ReadElementString throws XmlException.
                            string elementStatusFromValue = xmlReader.ReadElementString(CmStatusChangeDetailsEnum.CaseStatusFrom.ToString());
                            bool blnReadFrom = Enum.TryParse<CmStatusChangeDetailsEnum>(CmStatusChangeDetailsEnum.CaseStatusFrom.ToString(), true, out fromEnumReader);
                            string elementStatusToValue = xmlReader.ReadElementString(CmStatusChangeDetailsEnum.CaseStatusTo.ToString());
                            bool blnReadTo = Enum.TryParse<CmStatusChangeDetailsEnum>(CmStatusChangeDetailsEnum.CaseStatusTo.ToString(), true, out toEnumReader);
                            if (blnReadFrom && blnReadTo)
                            {
                                CmStatusEnum convertedFormStatus = new CmStatusEnum();
                                // The parse ignores case. On failure, TryParse sets the status to
                                // the enum's zero value, so unrecognised text shows that member's
                                // description and raises no error.
                                Enum.TryParse<CmStatusEnum>(elementStatusFromValue, true, out convertedFormStatus);
                                CmStatusEnum convertedToStatus = new CmStatusEnum();
                                Enum.TryParse<CmStatusEnum>(elementStatusToValue, true, out convertedToStatus);
                                // For example, if the translated description were "From {0} to
                                // {1}" and the XML held Pending and Accepted, the result would be
                                // "From " plus the translation of Pending's description, then " to
                                // " plus the translation of Accepted's.
                                returnValue = string.Format(returnValue, _T(GetEnumDescription(convertedFormStatus)), _T(GetEnumDescription(convertedToStatus)));
                            }
                        }
                    }
                    #endregion
                    #region CmStatusChangeDetailsEnum.WorkOrderIdChanged
                    else if (xmlReader.IsStartElement(CmStatusChangeDetailsEnum.WorkOrderIdChanged.ToString()))
                    {
                        // The marker's own text is discarded. A DetailsValue sibling must follow
                        // it, and that sibling's text fills {0}. For example, with a translation
                        // of "Set to {0}" and a DetailsValue of "WO-17", the result is "Set to
                        // WO-17".
                        xmlReader.ReadElementString(CmStatusChangeDetailsEnum.WorkOrderIdChanged.ToString());
                        //verify that the column enum is correct
                        CmStatusChangeDetailsEnum verifyEnumReader = new CmStatusChangeDetailsEnum();
                        bool blnVerifyEnum = false;
                        blnVerifyEnum = Enum.TryParse<CmStatusChangeDetailsEnum>(CmStatusChangeDetailsEnum.WorkOrderIdChanged.ToString(), true, out verifyEnumReader);
                        if (blnVerifyEnum && !verifyEnumReader.Equals(CmStatusChangeDetailsEnum.Unknown))
                        {
                            returnValue = string.Format(_T(GetEnumDescription(verifyEnumReader)), xmlReader.ReadElementString(CmStatusChangeDetailsEnum.DetailsValue.ToString()));
                        }
                    }
                    #endregion
                    #region CmStatusChangeDetailsEnum.AssignedUserUpdate
                    else if (xmlReader.IsStartElement(CmStatusChangeDetailsEnum.AssignedUserUpdate.ToString()))
                    {
                        // This branch has the same layout as WorkOrderIdChanged: the marker's text
                        // is dropped and the following DetailsValue element supplies the value
                        // placed into the translated text.
                        xmlReader.ReadElementString(CmStatusChangeDetailsEnum.AssignedUserUpdate.ToString());
                        //verify that the column enum is correct
                        CmStatusChangeDetailsEnum verifyEnumReader = new CmStatusChangeDetailsEnum();
                        bool blnVerifyEnum = false;
                        blnVerifyEnum = Enum.TryParse<CmStatusChangeDetailsEnum>(CmStatusChangeDetailsEnum.AssignedUserUpdate.ToString(), true, out verifyEnumReader);
                        if (blnVerifyEnum && !verifyEnumReader.Equals(CmStatusChangeDetailsEnum.Unknown))
                        {
                            returnValue = string.Format(_T(GetEnumDescription(verifyEnumReader)), xmlReader.ReadElementString(CmStatusChangeDetailsEnum.DetailsValue.ToString()));
                        }
                    }
                    #endregion
                    #region CmStatusChangeDetailsEnum.ToType
                    else if (xmlReader.IsStartElement(CmStatusChangeDetailsEnum.ToType.ToString()))
                    {
                        // This branch also reads the value from the DetailsValue sibling. The
                        // inner check repeats the outer parse and gives the same result.
                        xmlReader.ReadElementString(CmStatusChangeDetailsEnum.ToType.ToString());
                        //verify that the column enum is correct
                        CmStatusChangeDetailsEnum verifyEnumReader = new CmStatusChangeDetailsEnum();
                        bool blnVerifyEnum = false;
                        blnVerifyEnum = Enum.TryParse<CmStatusChangeDetailsEnum>(CmStatusChangeDetailsEnum.ToType.ToString(), true, out verifyEnumReader);
                        if (blnVerifyEnum && !verifyEnumReader.Equals(CmStatusChangeDetailsEnum.Unknown))
                        {
                            //verify that the column enum is correct
                            blnVerifyEnum = Enum.TryParse<CmStatusChangeDetailsEnum>(CmStatusChangeDetailsEnum.ToType.ToString(), true, out verifyEnumReader);
                            if (blnVerifyEnum && !verifyEnumReader.Equals(CmStatusChangeDetailsEnum.Unknown))
                            {
                                returnValue = string.Format(_T(GetEnumDescription(verifyEnumReader)), xmlReader.ReadElementString(CmStatusChangeDetailsEnum.DetailsValue.ToString()));
                            }
                        }
                    }
                    #endregion
                    #region CmStatusChangeDetailsEnum.ToSubType
                    else if (xmlReader.IsStartElement(CmStatusChangeDetailsEnum.ToSubType.ToString()))
                    {
                        // Only the marker is consumed. The result is the translated description
                        // alone, with no value read from the XML.
                        xmlReader.ReadElementString(CmStatusChangeDetailsEnum.ToSubType.ToString());
                        //verify that the column enum is correct
                        CmStatusChangeDetailsEnum verifyEnumReader = new CmStatusChangeDetailsEnum();
                        bool blnVerifyEnum = false;
                        blnVerifyEnum = Enum.TryParse<CmStatusChangeDetailsEnum>(CmStatusChangeDetailsEnum.ToSubType.ToString(), true, out verifyEnumReader);
                        if (blnVerifyEnum && !verifyEnumReader.Equals(CmStatusChangeDetailsEnum.Unknown))
                        {
                            returnValue = _T(GetEnumDescription(verifyEnumReader));
                        }
                    }
                    #endregion
                    #region CmStatusChangeDetailsEnum.ToAction
                    else if (xmlReader.IsStartElement(CmStatusChangeDetailsEnum.ToAction.ToString()))
                    {
                        // As with ToSubType, the result is only the translated description, and
                        // nothing after the marker is read.
                        xmlReader.ReadElementString(CmStatusChangeDetailsEnum.ToAction.ToString());
                        //verify that the column enum is correct
                        CmStatusChangeDetailsEnum verifyEnumReader = new CmStatusChangeDetailsEnum();
                        bool blnVerifyEnum = false;
                        blnVerifyEnum = Enum.TryParse<CmStatusChangeDetailsEnum>(CmStatusChangeDetailsEnum.ToAction.ToString(), true, out verifyEnumReader);
                        if (blnVerifyEnum && !verifyEnumReader.Equals(CmStatusChangeDetailsEnum.Unknown))
                        {
                            returnValue = _T(GetEnumDescription(verifyEnumReader));
                        }
                    }
                    #endregion
                    #region CmStatusChangeDetailsEnum.base64AttachmentAdded
                    else if (xmlReader.IsStartElement(CmStatusChangeDetailsEnum.base64AttachmentAdded.ToString()))
                    {
                        // Here the element's own text is the base64 payload. The result is the
                        // decoded text, with no translation applied.
                        string elementStatusFullXmlValue = xmlReader.ReadElementString(CmStatusChangeDetailsEnum.base64AttachmentAdded.ToString());
                        //verify that the column enum is correct
                        CmStatusChangeDetailsEnum verifyEnumReader = new CmStatusChangeDetailsEnum();
                        bool blnVerifyEnum = false;
                        blnVerifyEnum = Enum.TryParse<CmStatusChangeDetailsEnum>(CmStatusChangeDetailsEnum.base64AttachmentAdded.ToString(), true, out verifyEnumReader);
                        if (blnVerifyEnum && !verifyEnumReader.Equals(CmStatusChangeDetailsEnum.Unknown))
                        {
                            returnValue = elementStatusFullXmlValue.DecodeFromBase64String();
                        }
                    }
                    #endregion
                    #region CmStatusChangeDetailsEnum.base64OriginalComment / PlainTextComment
                    else if (xmlReader.IsStartElement(CmStatusChangeDetailsEnum.base64OriginalComment.ToString()) || xmlReader.IsStartElement(CmStatusChangeDetailsEnum.PlainTextComment.ToString()))
                    {
                        // In this branch the element is never consumed; these calls only test its
                        // name. The comment text inside it is not read, and the result is the
                        // translated description.
                        if (xmlReader.IsStartElement(CmStatusChangeDetailsEnum.base64OriginalComment.ToString()))
                        {
                            xmlReader.IsStartElement(CmStatusChangeDetailsEnum.base64OriginalComment.ToString());
                        }
                        else
                        {
                            xmlReader.IsStartElement(CmStatusChangeDetailsEnum.PlainTextComment.ToString());
                        }

                        //verify that the column enum is correct
                        CmStatusChangeDetailsEnum verifyEnumReader = new CmStatusChangeDetailsEnum();
                        bool blnVerifyEnum = false;
                        // The reader is still on the same element, so this test picks the same
                        // member that matched in the outer condition.
                        blnVerifyEnum = Enum.TryParse<CmStatusChangeDetailsEnum>(xmlReader.IsStartElement(CmStatusChangeDetailsEnum.base64OriginalComment.ToString()) ? CmStatusChangeDetailsEnum.base64OriginalComment.ToString() : CmStatusChangeDetailsEnum.PlainTextComment.ToString(), true, out verifyEnumReader);
                        if (blnVerifyEnum && !verifyEnumReader.Equals(CmStatusChangeDetailsEnum.Unknown))
                        {
                            returnValue = _T(GetEnumDescription(verifyEnumReader));
                        }
                    }
                    #endregion
                    #region CmStatusChangeDetailsEnum.Modification
                    else if (xmlReader.IsStartElement(CmStatusChangeDetailsEnum.Modification.ToString()))
                    {
                        // The marker is consumed first. The base64CaseComment sibling after it
                        // holds the base64 text that is decoded and returned.
                        xmlReader.ReadElementString(CmStatusChangeDetailsEnum.Modification.ToString());
                        //verify that the column enum is correct
                        CmStatusChangeDetailsEnum verifyEnumReader = new CmStatusChangeDetailsEnum();
                        bool blnVerifyEnum = Enum.TryParse<CmStatusChangeDetailsEnum>(CmStatusChangeDetailsEnum.Modification.ToString(), true, out verifyEnumReader);
                        if (blnVerifyEnum && !verifyEnumReader.Equals(CmStatusChangeDetailsEnum.Unknown))
                        {
                            string strReturn = xmlReader.ReadElementString(CmStatusChangeDetailsEnum.base64CaseComment.ToString()).DecodeFromBase64String();
                            returnValue = strReturn;
                        }
                    }
                    #endregion
                    #region CmStatusChangeDetailsEnum.ModificationEscapedText
                    else if (xmlReader.IsStartElement(CmStatusChangeDetailsEnum.ModificationEscapedText.ToString()))
                    {

                        CmStatusChangeDetailsEnum verifyEnumReader = new CmStatusChangeDetailsEnum();
                        Enum.TryParse<CmStatusChangeDetailsEnum>(CmStatusChangeDetailsEnum.ModificationEscapedText.ToString(), true, out verifyEnumReader);

                        // ReadString on the element start returns its text content.
                        // Uri.UnescapeDataString then decodes percent-escapes, so "a%20b%26c"
                        // becomes "a b&c". Empty text leaves the result empty.
                        string strUnescapedDataString = xmlReader.ReadString();
                        if (!string.IsNullOrEmpty(strUnescapedDataString))
                        {
                            returnValue = Uri.UnescapeDataString(strUnescapedDataString);
                        }
                    }
                    #endregion
                    #region CmStatusChangeDetailsEnum.ModificationBase64Text
                    else if (xmlReader.IsStartElement(CmStatusChangeDetailsEnum.ModificationBase64Text.ToString()))
                    {
                        // The element's own text is decoded from base64 and returned as it is,
                        // with no translation.
                        string elementBase64Comment = xmlReader.ReadElementString(CmStatusChangeDetailsEnum.ModificationBase64Text.ToString());

                        //verify that the column enum is correct
                        CmStatusChangeDetailsEnum verifyEnumReader = new CmStatusChangeDetailsEnum();
                        bool blnVerifyEnum = false;
                        blnVerifyEnum = Enum.TryParse<CmStatusChangeDetailsEnum>(CmStatusChangeDetailsEnum.ModificationBase64Text.ToString(), true, out verifyEnumReader);
                        if (blnVerifyEnum && !verifyEnumReader.Equals(CmStatusChangeDetailsEnum.Unknown))
                        {
                            returnValue = elementBase64Comment.DecodeFromBase64String();
                        }
                    }
                    #endregion
                    #region CmStatusChangeDetailsEnum.IncompleteCaseCommentReason
                    else if (xmlReader.IsStartElement(CmStatusChangeDetailsEnum.IncompleteCaseCommentReason.ToString()))
                    {
                        // Only the marker is consumed, and the result is its translated
                        // description.
                        xmlReader.ReadElementString(CmStatusChangeDetailsEnum.IncompleteCaseCommentReason.ToString());
                        //verify that the column enum is correct
                        CmStatusChangeDetailsEnum verifyEnumReader = new CmStatusChangeDetailsEnum();
                        bool blnVerifyEnum = false;
                        blnVerifyEnum = Enum.TryParse<CmStatusChangeDetailsEnum>(CmStatusChangeDetailsEnum.IncompleteCaseCommentReason.ToString(), true, out verifyEnumReader);
                        if (blnVerifyEnum && !verifyEnumReader.Equals(CmStatusChangeDetailsEnum.Unknown))
                        {
                            returnValue = _T(GetEnumDescription(verifyEnumReader));
                        }
                    }
                    #endregion
                }
            }

            // The result is an empty string when the first child matched no branch, or when a
            // branch's verification failed.
            return returnValue;
        }

        #endregion

        #region HTML FUNCTIONS

        /// <summary>
        /// Converts CDATA-wrapped HTML into plain HTML by removing the markers and then decoding
        /// entities. A null argument throws NullReferenceException at the Contains call.
        /// </summary>
        public static string GetHtmlDescriptionFromCdata(string cDataText)
        {
            string retValue = string.Empty;

            // Text without the opening marker returns an empty string, even if it holds entities,
            // because retValue is never set from the input and decoding an empty string gives an
            // empty string.
            if (cDataText.Contains(@"<![CDATA["))
            {
                // Every "<![CDATA[" and every "]]>" is removed, not only the outer pair. For
                // example, "<![CDATA[&lt;b&gt;x]]>" becomes "&lt;b&gt;x" here.
                retValue = cDataText.Replace("<![CDATA[", string.Empty).Replace("]]>", string.Empty);
            }

            // Entities are decoded after the markers are removed. For example, "&lt;b&gt;x"
            // becomes "<b>x".
            retValue = System.Web.HttpUtility.HtmlDecode(retValue);

            return retValue;
        }

        #endregion
    }
}
