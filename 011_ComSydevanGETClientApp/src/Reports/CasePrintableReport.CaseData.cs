/*
 * Fills a printable case report from a case status entity. The constructor copies case fields into
 * named report parameters, formats the target amount in euros and loads translated labels. It also
 * reads the initial and current risk values from two rows of the risk table and binds a filtered
 * history table to alertDataSource1. Risk parameter names are mapped to their columns in
 * columnMapping before the picture-box pass starts. The pass walks the report item tree from the
 * top-level items down. The remaining helpers read or write an item's Value by reflection, format
 * user names and translate keys.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Com.Sydevan.GET.BusinessLayer.Admin;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.Helpers;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ConfigurationLayer;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using System.Data;

namespace Com.Sydevan.GET.ClientApp.Reports
{
    public partial class CasePrintableReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// Runs the parameterless constructor first, because every step below assigns into
        /// ReportParameters or into items such as alertDataSource1, textBox54 and the group
        /// sections, and these must already exist.
        /// </summary>
        public CasePrintableReport(CmCaseReportStatusEntity pdata, String ConfigPath, String language, IntPtr hwnd)
            : this()
        {
            data = pdata;
            // The history rows are filtered by the print options; when Options is null, every row
            // is kept.
            this.alertDataSource1.DataSource = ExtractRelevantInfo(pdata.History, pdata.Options);
            // With no options the description is shown; with options it is shown only when the
            // "desc" key is present.
            bool shouldShowDescription = (pdata.Options == null || pdata.Options.ContainsKey("desc"));
            this.ReportParameters["OPTION_SHOW_DESCRIPTION"].Value = shouldShowDescription;

            // The title is stored Base64-encoded and is decoded before display.
            this.ReportParameters["CASE_TITLE"].Value = data.Case.LatestCaseInfo.CaseInfoTitle.DecodeFromBase64String();
            this.ReportParameters["CASE_ID"].Value = data.Case.LatestCaseInfo.CaseId;
            this.ReportParameters["CASE_TYPE"].Value = data.Case.CaseBoTypeName;
            this.ReportParameters["OPERATING_PROGRAM"].Value = data.Case.OpProgId;
            // TARGET_ID is set only when a target exists, has a positive ID and has at least one
            // property; otherwise it keeps whatever value it already had.
            if (data.Case.TargetBoEntity != null)
            {
                if (data.Case.TargetBoEntity.ID > 0 && data.Case.TargetBoEntity.AsEntity.Properties != null && data.Case.TargetBoEntity.AsEntity.Properties.Any())
                {
                    // The case type name is compared case-insensitively, so "Project" or "PROJECT"
                    // both select the ProjectID key, and "contract" selects ContractID.
                    if (data.Case.CaseBoTypeName.ToLower().Equals("project") && data.Case.TargetBoEntity.AsEntity.Properties.ContainsKey("ProjectID"))
                    {
                        this.ReportParameters["TARGET_ID"].Value = data.Case.TargetBoEntity.AsEntity.Properties["ProjectID"].ToString();
                    }
                    else if (data.Case.CaseBoTypeName.ToLower().Equals("contract") && data.Case.TargetBoEntity.AsEntity.Properties.ContainsKey("ContractID"))
                    {
                        this.ReportParameters["TARGET_ID"].Value = data.Case.TargetBoEntity.AsEntity.Properties["ContractID"].ToString();
                    }
                }
            }

            //make the decimal separator as comma ","
            this.ReportParameters["AMOUNT"].Value = data.Case.TargetBOAmount;
            // This comparison is case-sensitive on TargetBOType, so any value other than exactly
            // "Project" looks up ContractAmount.
            String amountName = data.Case.TargetBOType.Equals("Project") ? "ProjectCost" : "ContractAmount";
            decimal amount = new decimal(0);
            // This culture is also used for the dates below, even when no amount is found.
            CultureInfo currentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("fr-FR");
            if (data.Case.TargetBoEntity != null && data.Case.TargetBoEntity.Properties.Any() && data.Case.TargetBoEntity.Properties.ContainsKey(amountName))
            {
                // decimal.Parse uses the current thread culture here, not the custom culture built
                // below, so the stored text must match the thread's number format.
                amount = decimal.Parse(data.Case.TargetBoEntity.Properties[amountName].ToString());
                currentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("fr-FR");
                // A fresh NumberFormatInfo replaces the fr-FR one, so only the separators, symbol
                // and patterns set here differ from the culture-independent defaults; the digit
                // count stays at two.
                currentCulture.NumberFormat = new System.Globalization.NumberFormatInfo();
                currentCulture.NumberFormat.CurrencyDecimalSeparator = ",";
                currentCulture.NumberFormat.CurrencyGroupSeparator = ".";
                currentCulture.NumberFormat.NumberGroupSeparator = ".";
                currentCulture.NumberFormat.NumberDecimalSeparator = ",";
                currentCulture.NumberFormat.CurrencySymbol = "€";
                // Positive pattern 3 puts the symbol after the number with a space, so 1234.5
                // prints as "1.234,50 €". Negative pattern 3 prints -1234.5 as "€1.234,50-".
                currentCulture.NumberFormat.CurrencyPositivePattern = 3;
                currentCulture.NumberFormat.CurrencyNegativePattern = 3;
                this.ReportParameters["AMOUNT"].Value = amount.ToString("c", currentCulture);
            }
            else
            {
                // This fallback text matches what the custom format produces for zero.
                this.ReportParameters["AMOUNT"].Value = "0,00 €";
            }
            this.ReportParameters["TARGET_NAME"].Value = data.Case.TargetBOName;

            // Zero is used as the "no status" value; the STATUS parameter is set only when the
            // state name parses, ignoring case, to a non-zero member.
            CmStatusEnum tempEnum = 0;
            if (Enum.TryParse(data.Case.LatestCaseChange.StateAction.CurrentState.Name, true, out tempEnum) && tempEnum != 0)
            {
                this.ReportParameters["STATUS"].Value = _T(CaseManagementCommon.GetEnumDescription(tempEnum));
            }
            // Only a whitelisted case can show the indicator, and only when its latest list entry
            // has a non-empty Mode that parses to a non-zero member.
            if (data.Case.LatestCaseChange.StateAction.CurrentState.Name.ToLower().Equals(CmStatusEnum.Whitelisted.ToString().ToLower()))
            {
                if (data.Case.LatestCaseChange != null && data.Case.LatestBlackWhiteListedCase != null && !String.IsNullOrEmpty(data.Case.LatestBlackWhiteListedCase.Mode))
                {
                    tempEnum = 0;
                    if (data.Case.LatestCaseChange.StateAction.CurrentState.Name.ToString().ToLower().Equals(CmStatusEnum.Whitelisted.ToString().ToLower()))
                    {
                        if (Enum.TryParse(data.Case.LatestBlackWhiteListedCase.Mode, true, out tempEnum) && tempEnum != 0)
                        {
                            // textBox54 is made visible and then painted according to the parsed
                            // mode's name.
                            this.textBox54.Visible = true;
                            PaintBlackWhiteListIndicator(tempEnum.ToString(), textBox54);
                        }
                    }
                }
            }

            // CREATION_DATE formats the offset's own clock time, while UPDATE_DATE converts to
            // local time first, so the two can differ by the time-zone offset.
            this.ReportParameters["CREATION_DATE"].Value = data.Case.CreatedDate.Value.DateTime.ToString(currentCulture);
            this.ReportParameters["CREATED_BY"].Value = data.Case.CreatedBy.FullName;
            // An unassigned case prints an empty string rather than failing on a null user.
            this.ReportParameters["ASSIGNED_TO"].Value = (data.Case.LatestCaseChange.AssignedUser != null) ? data.Case.LatestCaseChange.AssignedUser.FullName : string.Empty;
            this.ReportParameters["UPDATE_DATE"].Value = data.Case.ModifiedDate.Value.LocalDateTime.ToString(currentCulture);
            this.ReportParameters["UPDATE_BY"].Value = data.Case.ModifiedBy.FullName;
            // The member state text comes already translated from the case.
            this.ReportParameters["MEMBER_STATE"].Value = CaseManagementCommon.GetCountryCaseTranslated(data.Case);

            //translate the headers
            this.ReportParameters["LABEL_CASE_ID"].Value = TranslationDictionary.TranslateKey("m_caseIdLabel");
            // Each label parameter receives the translation of a fixed key, so the report headers
            // follow the active language.
            this.ReportParameters["LABEL_MEMBER_STATE"].Value = TranslationDictionary.TranslateKey("m_property_MS");
            this.ReportParameters["LABEL_CASE_TYPE"].Value = TranslationDictionary.TranslateKey("m_caseEntityType");
            this.ReportParameters["LABEL_OPERATING_PROGRAM"].Value = TranslationDictionary.TranslateKey("m_operating_program");
            this.ReportParameters["LABEL_TARGET_ID"].Value = TranslationDictionary.TranslateKey("m_Target_id");
            this.ReportParameters["LABEL_AMOUNT"].Value = TranslationDictionary.TranslateKey("m_CaseAmount");
            this.ReportParameters["LABEL_TARGET_NAME"].Value = TranslationDictionary.TranslateKey("m_TargetName");
            this.ReportParameters["LABEL_STATUS"].Value = TranslationDictionary.TranslateKey("m_caseStatus");
            this.ReportParameters["LABEL_CREATION_DATE"].Value = TranslationDictionary.TranslateKey("m_createDate");
            this.ReportParameters["LABEL_CREATED_BY"].Value = TranslationDictionary.TranslateKey("m_createdBy");
            this.ReportParameters["LABEL_ASSIGNED_TO"].Value = TranslationDictionary.TranslateKey("m_assignedTo");
            this.ReportParameters["LABEL_UPDATE_DATE"].Value = TranslationDictionary.TranslateKey("m_updateDate");
            this.ReportParameters["LABEL_UPDATE_BY"].Value = TranslationDictionary.TranslateKey("m_updatedBy");
            // The description is Base64-encoded like the title and is decoded the same way.
            this.ReportParameters["DESCRIPTION"].Value = data.Case.LatestCaseInfo.CaseInfoDescription.DecodeFromBase64String();
            this.ReportParameters["LABEL_DESCRIPTION"].Value = TranslationDictionary.TranslateKey("m_description");
            this.ReportParameters["LABEL_RISK_EVOLUTION"].Value = TranslationDictionary.TranslateKey("m_riskEvolution");
            this.ReportParameters["LABEL_INITIAL_STATE"].Value = TranslationDictionary.TranslateKey("m_initialState");
            this.ReportParameters["LABEL_CURRENT_STATE"].Value = TranslationDictionary.TranslateKey("m_currentState");
            this.ReportParameters["LABEL_OVERALL"].Value = TranslationDictionary.TranslateKey("m_overall");
            this.ReportParameters["LABEL_PROCUREMENT"].Value = TranslationDictionary.TranslateKey("m_procurement");
            this.ReportParameters["LABEL_CONTRACT_MGT"].Value = TranslationDictionary.TranslateKey("m_contractMgt");
            this.ReportParameters["LABEL_ELIGIBILITY"].Value = TranslationDictionary.TranslateKey("m_elegibility");
            this.ReportParameters["LABEL_PERFORMANCE"].Value = TranslationDictionary.TranslateKey("m_performance");
            this.ReportParameters["LABEL_CONCENTRATION"].Value = TranslationDictionary.TranslateKey("m_concentration");
            this.ReportParameters["LABEL_OTHER"].Value = TranslationDictionary.TranslateKey("m_other");
            this.ReportParameters["LABEL_REPUTATION_AND_FRAUD"].Value = TranslationDictionary.TranslateKey("m_reputationAndFraud");
            //get the risk values
            DataRow rowInitial = data.RiskEvolution.Rows[0];
            // RiskEvolution must have at least two rows. Row 0 holds the initial values and row 1
            // the current ones; with fewer rows, the indexing throws.
            DataRow rowCurrent = data.RiskEvolution.Rows[1];
            // IS_ parameters take their values from the initial row and CS_ parameters from the
            // current row, using the same column constants.
            this.ReportParameters["IS_OVERALL"].Value = rowInitial[OVERALL];
            this.ReportParameters["IS_PROCUREMENT"].Value = rowInitial[PROCUREMENT];
            this.ReportParameters["IS_CONTRACTMGT"].Value = rowInitial[CONTRACTMGT];
            this.ReportParameters["IS_ELIGIBILITY"].Value = rowInitial[ELEGIBILITY];
            this.ReportParameters["IS_PERFORMANCE"].Value = rowInitial[PERFORMANCE];
            this.ReportParameters["IS_CONCENTRATION"].Value = rowInitial[CONCENTRATION];
            this.ReportParameters["IS_OTHER"].Value = rowInitial[OTHER];
            this.ReportParameters["IS_REPUTATION_AND_FRAUD"].Value = rowInitial[REPUTATIONANDFRAUD];
            this.ReportParameters["CS_OVERALL"].Value = rowCurrent[OVERALL];
            this.ReportParameters["CS_PROCUREMENT"].Value = rowCurrent[PROCUREMENT];
            this.ReportParameters["CS_CONTRACTMGT"].Value = rowCurrent[CONTRACTMGT];
            this.ReportParameters["CS_ELIGIBILITY"].Value = rowCurrent[ELEGIBILITY];
            this.ReportParameters["CS_PERFORMANCE"].Value = rowCurrent[PERFORMANCE];
            this.ReportParameters["CS_CONCENTRATION"].Value = rowCurrent[CONCENTRATION];
            this.ReportParameters["CS_OTHER"].Value = rowCurrent[OTHER];
            this.ReportParameters["CS_REPUTATION_AND_FRAUD"].Value = rowCurrent[REPUTATIONANDFRAUD];
            // Each parameter name is mapped to its risk column, so an IS_ and a CS_ parameter of
            // the same category share one column.
            this.columnMapping["IS_OVERALL"] = OVERALL;
            this.columnMapping["IS_PROCUREMENT"] = PROCUREMENT;
            this.columnMapping["IS_CONTRACTMGT"] = CONTRACTMGT;
            this.columnMapping["IS_ELIGIBILITY"] = ELEGIBILITY;
            this.columnMapping["IS_PERFORMANCE"] = PERFORMANCE;
            this.columnMapping["IS_CONCENTRATION"] = CONCENTRATION;
            this.columnMapping["IS_OTHER"] = OTHER;
            this.columnMapping["IS_REPUTATION_AND_FRAUD"] = REPUTATIONANDFRAUD;
            this.columnMapping["CS_OVERALL"] = OVERALL;
            this.columnMapping["CS_PROCUREMENT"] = PROCUREMENT;
            this.columnMapping["CS_CONTRACTMGT"] = CONTRACTMGT;
            this.columnMapping["CS_ELIGIBILITY"] = ELEGIBILITY;
            this.columnMapping["CS_PERFORMANCE"] = PERFORMANCE;
            this.columnMapping["CS_CONCENTRATION"] = CONCENTRATION;
            this.columnMapping["CS_OTHER"] = OTHER;
            this.columnMapping["CS_REPUTATION_AND_FRAUD"] = REPUTATIONANDFRAUD;
            // This runs after the mapping is complete and walks every report item looking for
            // picture boxes.
            this.FillLedsColors(hwnd);
            this.ReportParameters["HISTORY_LABEL"].Value = TranslationDictionary.TranslateKey("m_HistoryActivity");
            this.ReportParameters["LABEL_DATE_TIME"].Value = TranslationDictionary.TranslateKey("m_DateTime");
            this.ReportParameters["LABEL_USER"].Value = TranslationDictionary.TranslateKey("m_User");
            this.ReportParameters["LABEL_ACTION"].Value = TranslationDictionary.TranslateKey("m_Action");
            this.ReportParameters["LABEL_DETAILS"].Value = TranslationDictionary.TranslateKey("m_Details");

            // The history section is hidden only when options were given and none of the five
            // history-related keys is present; with null options it stays visible.
            if (pdata.Options != null &&
                !pdata.Options.ContainsKey("hist") &&
                !pdata.Options.ContainsKey("allstatus") &&
                !pdata.Options.ContainsKey("comm") &&
                !pdata.Options.ContainsKey("links") &&
                !pdata.Options.ContainsKey("descchange"))
            {
                groupHeaderSection3.Visible = false; // Checkbox history is not checked, then hide history
            }
            // Both description group sections share one visibility flag, computed from the options
            // at the start.
            groupHeaderSection1.Visible = groupHeaderSection2.Visible = shouldShowDescription;
        }


        /// <summary>
        /// Processing items of different types all expose Value, so the property is looked up at
        /// run time; items without it are left unchanged. A found property must have a public
        /// setter, because the setter is invoked directly.
        /// </summary>
        private void SetValue(Telerik.Reporting.Processing.ReportItemBase item, object value)
        {
            PropertyInfo prop = item.GetType().GetProperty("Value");
            if (prop != null)
            {
                prop.GetSetMethod().Invoke(item, new object[1] { value });
            }
        }

        /// <summary>
        /// Returns null both for items without a Value property and for a Value that is itself
        /// null.
        /// </summary>
        private object GetValue(Telerik.Reporting.Processing.ReportItemBase item)
        {
            PropertyInfo prop = item.GetType().GetProperty("Value");
            if (prop != null)
            {
                return prop.GetGetMethod().Invoke(item, new object[0]);
            }
            return null;
        }

        /// <summary>
        /// Orders the name as last then first, so LastName "X" and FirstName "Y" give "X Y"; a null
        /// user gives an empty string.
        /// </summary>
        private string GetUserName(UserInfo ui)
        {
            if (ui == null)
            {
                return string.Empty;
            }
            return string.Format("{0} {1}", ui.LastName, ui.FirstName);
        }

        /// <summary>
        /// Shorthand used for history column names and status descriptions.
        /// </summary>
        string _T(string name)
        {
            return TranslationDictionary.TranslateKey(name);
        }

        /// <summary>
        /// Builds a new four-column string table. Source columns are located by the translations of
        /// their keys, so dtHistory's column names must match the active language, except
        /// m_action_id, which is read untranslated.
        /// </summary>
        private DataTable ExtractRelevantInfo(DataTable dtHistory, CaseManagementPrintOptions o)
        {
            var dtTable = new DataTable("history");
            dtTable.Columns.Add("DateTime", typeof(string));
            dtTable.Columns.Add("User", typeof(string));
            dtTable.Columns.Add("Action", typeof(string));
            dtTable.Columns.Add("Details", typeof(string));
            foreach (DataRow dr in dtHistory.Rows)
            {
                // The date cell must hold a DateTimeOffset, or the cast throws.
                var dt = (DateTimeOffset)dr[_T("m_case_comment_link_state_date")];
                // Without options, every row is copied and action ids are not checked.
                if (o != null)
                {
                    var issueActionId = dr["m_action_id"].ToString();
                    // Every action id must appear in filterHandledStatus; one unknown id throws,
                    // and no table is returned.
                    if (!filterHandledStatus.Contains(issueActionId)) 
                    {
	                    throw new Exception(string.Format("Unhandled history action: `{0}`", issueActionId));
                    }
                    // For each option key that is absent, rows whose action id belongs to that
                    // key's group are skipped; a row outside all four groups is always kept.
                    if (!o.ContainsKey("descchange") && optionStatusMaps["descchange"].Contains(dr["m_action_id"])) continue;
                    if (!o.ContainsKey("links") && optionStatusMaps["links"].Contains(dr["m_action_id"])) continue;
                    if (!o.ContainsKey("comm") && optionStatusMaps["comm"].Contains(dr["m_action_id"])) continue;
                    if (!o.ContainsKey("allstatus") && optionStatusMaps["allstatus"].Contains(dr["m_action_id"])) continue;
                }
                // The date is written as two-digit day, month and year plus 24-hour time; the
                // other three cells are copied as they are into string columns.
                dtTable.Rows.Add(
                    dt.ToString("dd/MM/yy HH:mm"),
                    dr[_T("m_user_full_name")],
                    dr[_T("m_action")],
                    dr[_T("m_details")]
                );
            }
            return dtTable;
        }

        /// <summary>
        /// Starts the recursive search from each top-level item of the report.
        /// </summary>
        private void FillLedsColors(IntPtr hwnd)
        {
            foreach (var item in this.Items)
            {
                GetPictureBox(item, hwnd);
            }
        }

        /// <summary>
        /// Recuperer le repordItemPicture
        /// </summary>
        /// <param name="parentItem"></param>
        private void GetPictureBox(ReportItemBase parentItem, IntPtr hwnd)
        {
            // Visits the children of the given item, not the item itself, which is why
            // FillLedsColors passes the top-level items in.
            foreach (ReportItemBase item in parentItem.Items)
            {
                // The match is a case-sensitive substring test on the name, and a matching item
                // must really be a PictureBox, or the cast throws.
                if (item.Name.Contains("pictureBox"))
                {
                    FillLedColor((PictureBox)item, hwnd);
                }
                // Children are searched whether or not the item matched, so nested picture boxes
                // at any depth are reached.
                if (item.Items.Count != 0)
                {
                    GetPictureBox(item, hwnd);
                }
            }
        }
    }
}
