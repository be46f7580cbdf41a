/*
 * Fills Telerik report panels at run time with content that depends on the data. The Load methods
 * share one pattern. They look up template items on a panel by their Name, take those templates
 * off the panel, and then draw copies through CommonGraphic at a vertical cursor that moves down
 * the page. The values come from DataSet tables and from a per-report XML layout file. The class
 * keeps no state, so every cursor is passed by ref or held in a local. LoadDynamicSignaletics
 * hands its right-column cursor on to LoadDynamicExtraGroups. DisplayProperty decides which
 * neighbour tables LoadDynamicInvolvedParties shows. BuildDataAlertDynamicWithoutHeader draws one
 * alert row per call, and the caller keeps the position between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.Helpers;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientComponents.CmCaseManagement;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Com.Sydevan.GET.ClientComponents.PrintableReports
{
    /// <summary>
    /// Declares no fields, so all layout state lives in method arguments and in the ref position
    /// values that callers pass between calls.
    /// </summary>
    public class SectionTable
    {
        /// <summary>
        /// Draws a grid for each executor-role table in dsNeighbors onto the given panel, below the
        /// panel's sub-header and underline templates. Each matching table gets a translated
        /// heading line, then a header row of column titles, then one row of cells per data row.
        /// dsReport, itemEntity and reporttype do not change the output, because the switch has
        /// only a default branch.
        /// </summary>
        public void LoadDynamicExecutor(string reporttype, DataSet dsReport, DataSet dsNeighbors, Panel itemPanelExecutor, BOEntity itemEntity)
        {
            // If the panel has no item with the expected name, this freshly created box stays in
            // use as the template.
            TextBox txtboxSubHeader = new TextBox(); // display translation

            Shape shapeunderline = new Shape();

            // Matches on exact Name only. If two items share a name, the later one in the
            // collection wins.
            foreach (ReportItem item in itemPanelExecutor.Items)
            {
                if (item.Name == "txtboxSubHeaderExecutor")
                {
                    txtboxSubHeader = (TextBox)item;

                }

                if (item.Name == "shapeunderlineExecutor")
                {
                    shapeunderline = (Shape)item;

                }

            }

            // The templates are taken off the panel so that only the drawn copies appear. They are
            // still passed to DrawSimpleHeaderLine as style sources afterwards.
            itemPanelExecutor.Items.Remove(txtboxSubHeader);
            itemPanelExecutor.Items.Remove(shapeunderline);


            // The vertical cursor starts 0.2 below the underline template's Y, in that Unit's own
            // value. It then moves down as headings and rows are drawn.
            double posy = shapeunderline.Location.Y.Value + 0.2;
            // Horizontal cursor inside a grid row. It is reset to 0.1 at the start of each header
            // row and each data row.
            double posinfoy = 0;


            switch (reporttype)
            {

                default:

                    if (dsNeighbors != null)
                    {

                        foreach (DataTable dt in dsNeighbors.Tables)
                        {

                            string tablename = dt.TableName;

                            // The checks run on the lower-cased name, so the substrings here must
                            // stay lower case. Example: "M_Role_Executor_P" passes, while a name
                            // that also contains "alert" is skipped.
                            if (!tablename.ToLower().Contains("alert") && dt.TableName.ToLower().Contains(@"m_role_executor_p"))
                            {

                                // Leaves 0.4 of space above each table's heading line. This also
                                // separates consecutive tables.
                                posy += 0.4;

                                tablename = TranslationDictionary.TranslateKey(string.Format("{0}", tablename));

                                // posy is passed by ref, so DrawSimpleHeaderLine may move it
                                // before the extra 0.2 is added below.
                                CommonGraphic.DrawSimpleHeaderLine(txtboxSubHeader, shapeunderline, itemPanelExecutor, tablename, ref posy, true);

                                posy += 0.2;



                                posinfoy = 0.1;

                                for (int i = 0; i < dt.Rows.Count; i++)
                                {

                                    // Draws the header row for the first data row. It redraws it
                                    // whenever the integer part of posy is a multiple of 20.
                                    // Example: posy 40.3 floors to 40, and 40 % 20 is 0, so the
                                    // titles are repeated before that row.
                                    if (i == 0 || Math.Floor(posy) % 20 == 0)
                                    {

                                        posinfoy = 0.1;

                                        //load Header

                                        foreach (DataColumn dc in dt.Columns)
                                        {

                                            // Every cell is 1 wide by default. Columns whose
                                            // DefaultValue holds one of the four listed keys get
                                            // 2, so names and dates have more room.
                                            double witdh = 1;

                                            // The column's DefaultValue carries the property key,
                                            // while ColumnName carries the title that is shown.
                                            // The width rule therefore ignores the visible
                                            // caption.
                                            if (dc.DefaultValue.ToString() == "BeginningNominationDate" ||
                                                dc.DefaultValue.ToString() == "FullName" ||
                                                dc.DefaultValue.ToString() == "BirthDate" ||
                                                dc.DefaultValue.ToString() == "CompanyName")
                                            {
                                                witdh = 2;
                                            }

                                            // Columns whose name contains "*property_" are skipped
                                            // here and in the data row below, so titles and values
                                            // stay aligned column for column.
                                            if (!dc.ColumnName.Contains("*property_"))
                                            {
                                                var newtitle = dc.ColumnName;
                                                CommonGraphic.DrawHeadeCell(itemPanelExecutor, newtitle, posinfoy, posy, witdh);
                                                posinfoy += (witdh);
                                            }
                                        }
                                        // The header row takes 2 of vertical space. Data rows take
                                        // 1.2 each.
                                        posy += 2;
                                    }

                                    DataRow dr = dt.Rows[i];
                                    posinfoy = 0.1;

                                    // Counts only the drawn (non-skipped) cells in this row, so
                                    // the shading alternates from column to column, not from row
                                    // to row.
                                    var x = 0;

                                    foreach (DataColumn dc in dt.Columns)
                                    {

                                        double witdh = 1;

                                        if (dc.DefaultValue.ToString() == "BeginningNominationDate" ||
                                            dc.DefaultValue.ToString() == "FullName" ||
                                            dc.DefaultValue.ToString() == "BirthDate" ||
                                            dc.DefaultValue.ToString() == "CompanyName")
                                        {
                                            witdh = 2;
                                        }

                                        if (!dc.ColumnName.Contains("*property_"))
                                        {
                                            var newvalue = dr[dc].ToString();

                                            Color newcolor = Color.FromArgb(250, 250, 250);

                                            // Even-numbered visible cells get RGB 240 and odd ones
                                            // RGB 250. Example: the first, third and fifth drawn
                                            // cells of every row are the darker grey.
                                            if (x % 2 == 0)
                                            {
                                                newcolor = Color.FromArgb(240, 240, 240);
                                            }

                                            CommonGraphic.DrawNormalCell(itemPanelExecutor, newvalue, posinfoy, posy, witdh, newcolor);
                                            posinfoy += (witdh);
                                            x++;
                                        }
                                    }

                                    posy += 1.2;

                                }

                            }

                        }

                    }
                    else
                    {
                        // When there is no neighbour data the whole executor panel is hidden
                        // rather than left empty.
                        itemPanelExecutor.Visible = false;
                    }


                    break;

            }
        }


        /// <summary>
        /// Fills the header detail panel with the entity's identifying properties in two columns.
        /// Which properties appear, and in what order, comes from the Signaletics element of the
        /// report's XML layout file. The values come from the first row of dsReport's "Signaletics"
        /// table. After that it adds case details fetched through Messaging to the right column.
        /// For Beneficiary and Contractor report types it then appends extra property groups.
        /// </summary>
        public void LoadDynamicSignaletics(string reporttype, DataSet dsReport, Panel itemGroupHeaderDetailSection, BOEntity itemEntity)
        {
            // Three buckets of pending lines, each holding label template, value template, panel,
            // translated label and value. Key 1 holds project and contract identifiers, key 2
            // holds right-column items, and key 3 holds amounts. They are drawn only after the
            // whole layout has been read, so the file order does not decide the column.
            var listcolumns = new Dictionary<int, List<object[]>>();
            listcolumns.Add(1, new List<object[]>());
            listcolumns.Add(2, new List<object[]>());
            listcolumns.Add(3, new List<object[]>());

            TextBox txtboxSubHeader = new TextBox(); // display translation

            Shape shapeunderline = new Shape();

            TextBox txtboxRefLabel = new TextBox();
            TextBox txtboxRefValue = new TextBox();


            TextBox txtboxRefLabelColRight = new TextBox();
            TextBox txtboxRefValueColRight = new TextBox();
            TextBox txtUrlInfo = new TextBox();

            foreach (ReportItem item in itemGroupHeaderDetailSection.Items)
            {
                if (item.Name == "txtboxSubHeader")
                {
                    txtboxSubHeader = (TextBox)item;

                }

                if (item.Name == "shapeunderline")
                {
                    shapeunderline = (Shape)item;

                }

                if (item.Name == "txtboxRefLabel")
                {
                    txtboxRefLabel = (TextBox)item;

                }

                if (item.Name == "txtboxRefValue")
                {
                    txtboxRefValue = (TextBox)item;
                }

                if (item.Name == "txtboxRefLabelColRight")
                {
                    txtboxRefLabelColRight = (TextBox)item;

                }

                if (item.Name == "txtboxRefValueColRight")
                {
                    txtboxRefValueColRight = (TextBox)item;
                }
            }

            itemGroupHeaderDetailSection.Items.Remove(txtboxSubHeader);
            itemGroupHeaderDetailSection.Items.Remove(shapeunderline);
            itemGroupHeaderDetailSection.Items.Remove(txtboxRefLabel);
            itemGroupHeaderDetailSection.Items.Remove(txtboxRefValue);
            itemGroupHeaderDetailSection.Items.Remove(txtboxRefLabelColRight);
            itemGroupHeaderDetailSection.Items.Remove(txtboxRefValueColRight);


            // Two independent cursors. posy drives the left column from the value template's Y,
            // and posinfoy drives the right column from the right-hand value template's Y.
            double posy = txtboxRefValue.Location.Y.Value + 0.2;
            double posinfoy = txtboxRefValueColRight.Location.Y.Value + 0.2;



            switch (reporttype)
            {
                default:

                    var tablesheader = new DataTable();
                    // Only Rows[0] of this table is read, so the table must have at least one row.
                    // It must also have a column for every property name listed in the layout.
                    tablesheader = dsReport.Tables["Signaletics"];

                    //load dynamic
                    string reportLayout = Path.Combine(ClientSettings.ReportsPath, ClientSettings.ReportsFileFormat.Replace("*", reporttype));
                    if (reportLayout != "")
                    {

                        // Setting XmlResolver to null keeps the reader from loading external
                        // entities or documents referenced by the layout file.
                        var reader2 = new XmlTextReader(reportLayout);
                        reader2.XmlResolver = null;
                        // Moves to the first Signaletics element. ReadSubtree then limits the loop
                        // below to that element and its descendants.
                        reader2.ReadToFollowing(@"Signaletics");
                        var section2 = reader2.ReadSubtree();

                        // Carry-over state across properties. CurrencyISO and an _OriginalAmount
                        // property must come before the matching total in the layout file for the
                        // original amount to be shown with that total.
                        var currency = "";
                        var amount = "";
                        while (section2.Read())
                        {
                            if (section2.NodeType == XmlNodeType.Element && section2.Name == @"property")
                            {
                                string name = section2.GetAttribute("name");
                                // The layout's name attribute is used directly as the column name
                                // in the Signaletics row.
                                string nameValue = tablesheader.Rows[0][name].ToString();
                                var translatate = TranslationDictionary.TranslateKey(string.Format("m_property_{0}", name));

                                if (name == "ProjectID" ||
                                    name == "ProjectType" ||
                                    name == "PRJ_ProjectStatus" ||
                                    name == "ProjectStart" ||
                                    name == "ProjectEnd" ||
                                    name == "ContractID" ||
                                    name == "Contracttype"
                                    )
                                {

                                listcolumns[1].Add(new object[] {txtboxRefLabel, txtboxRefValue,itemGroupHeaderDetailSection,translatate, nameValue });
                                }

                                if (name == "MS" ||
                                    name == "MA" ||
                                    name == "OPID" ||
                                    name == "CCT_MemberStates")
                                {
                                    if (name == "OPID")
                                    {
                                        translatate = TranslationDictionary.TranslateKey(string.Format("m_OperationalProgram"));
                                    }
                                  // Values that begin with "$$" are treated as internal
                                  // translation keys and shown translated. Other values are shown
                                  // as they are.
                                  listcolumns[2].Add(new object[] { txtboxRefLabelColRight, txtboxRefValueColRight, itemGroupHeaderDetailSection, translatate, (nameValue.StartsWith("$$")? TranslationDictionary.Instance.TranslateInternal(nameValue) : nameValue) });
                                }



                                if (name == "ContractDescription")
                                {
                                    // The contract description is drawn at once, in a 10 by 3 cm
                                    // value box, and both cursors skip past it. It therefore sits
                                    // above both columns. The template object itself keeps the new
                                    // size afterwards.
                                    txtboxRefValue.Width = Telerik.Reporting.Drawing.Unit.Cm(10);
                                    txtboxRefValue.Height = Telerik.Reporting.Drawing.Unit.Cm(3);
                               CommonGraphic.DrawSimpleDataLine(txtboxRefLabel, txtboxRefValue, itemGroupHeaderDetailSection, translatate, nameValue, ref posy);
                                    posy = posy + txtboxRefValue.Height.Value + 0.05;
                                    posinfoy = posinfoy + txtboxRefValue.Height.Value + 0.05;

                                }


                                if (name == "CurrencyISO")
                                {
                                   currency = nameValue;
                                }

                                if (name == "ProjectIncome_OriginalAmount" ||
                                    name == "ProjectCost_OriginalAmount" ||
                                    name == "OtherContribution_OriginalAmount" ||
                                    name == "ECFinancialAssistance_OriginalAmount" ||
                                    name == "ContractAmount_OriginalAmount")
                                {
                                   amount = nameValue;
                                }

                                if (name == "ProjectIncome" ||
                                    name == "ProjectCost" ||
                                    name == "OtherContribution" ||
                                    name == "ECFinancialAssistance" ||
                                    name == "ContractAmount")
                                {

                                    var valor = "";
                                    if(nameValue == "-"){
                                        valor = "-";
                                    }else
                                    {
                                        valor = nameValue + " EUR";
                                    }

                                    // The original amount is appended only for a currency other
                                    // than EUR and a real amount. Example: nameValue "1000",
                                    // currency "USD", amount "1200" gives "1000 EUR (1200 USD )".
                                    if (!(currency == "") && !(currency == "EUR") && amount != "-" && amount != "")
                                    {
                                        valor += " (" + amount + " " + currency + " )"; 
                                    }
                                  
                                    listcolumns[3].Add(new object[] { txtboxRefLabel, txtboxRefValue, itemGroupHeaderDetailSection, translatate, valor });
                                    // Clears the original amount once it has been used, so it
                                    // cannot attach to the next total unless its own
                                    // _OriginalAmount precedes it.
                                    amount="";

                                }

                            }
                        }

                        // Reorders the first four amount lines into the collected positions 1, 3,
                        // 0, 2. Example: collected A, B, C, D are drawn as B, D, A, C. This needs
                        // at least four entries in bucket 3, and any further entries keep their
                        // places.
                        var hh = new List<object[]>(listcolumns[3].ToList());
                        listcolumns[3][0] = hh[1];
                        listcolumns[3][1] = hh[3];
                        listcolumns[3][2] = hh[0];
                        listcolumns[3][3] = hh[2];


                        // Bucket 2 goes to the right column on posinfoy. Buckets 1 and 3 share
                        // posy, so the amounts continue directly under the identifiers in the left
                        // column.
                        foreach (var lc in listcolumns)
                        {
                            foreach (var colss in lc.Value)
                            {
                                if (lc.Key == 2)
                                {
                                    var txt1ll = (TextBox)colss[0];
                                    var txt2ll = (TextBox)colss[1];
                                    CommonGraphic.DrawSimpleDataLine(txt1ll, txt2ll, (Panel)colss[2], (string)colss[3], (string)colss[4], ref posinfoy);
                                    // Each line advances the cursor by the label template's
                                    // height, on top of anything DrawSimpleDataLine did to the ref
                                    // value.
                                    posinfoy = posinfoy + txt1ll.Height.Value;
                                }
                                else
                                {
                                    var txt1 = (TextBox)colss[0];
                                    var txt2 = (TextBox)colss[1];
                                    CommonGraphic.DrawSimpleDataLine(txt1, txt2, (Panel)colss[2], (string)colss[3], (string)colss[4], ref posy);
                                    posy = posy + txt1.Height.Value;
                                }

                            }
                            // Adds a 0.01 gap after each bucket, to both cursors whichever column
                            // the bucket used.
                            posinfoy += 0.01;
                            posy += 0.01; 
                        }

                        MessagingError error = null;
                        CmCase caseInfo = null;
                        // Any exception from the case lookup is swallowed. caseInfo then stays
                        // null and no case lines are drawn. The error out value is not inspected.
                        try
                        {
                            if (itemEntity != null && itemEntity.CaseID.HasValue)
                            {
                                caseInfo = Messaging.GetCaseInformation(itemEntity.CaseID.Value, out error);
                            }
                        }
                        catch (Exception)
                        {
                        }

                        if (caseInfo != null)
                        {
                            var caseLabel = TranslationDictionary.TranslateKey("m_CaseID") + ": ";
                            var caseValue = caseInfo.CaseId.Value.ToString();
                            CommonGraphic.DrawSimpleDataLine(txtboxRefLabelColRight, txtboxRefValueColRight, itemGroupHeaderDetailSection, caseLabel, caseValue, ref posinfoy);
                            posinfoy = posinfoy + txtboxRefLabelColRight.Height.Value + 0.01;

                            if (caseInfo.LatestCaseInfo != null && !string.IsNullOrEmpty(caseInfo.LatestCaseInfo.CaseInfoTitle))
                            {
                                caseLabel = TranslationDictionary.TranslateKey("m_CaseName") + ": ";
                                // The case title is stored Base64-encoded and is decoded before
                                // display.
                                caseValue = HelperExtensions.DecodeFromBase64String(caseInfo.LatestCaseInfo.CaseInfoTitle, null);
                                CommonGraphic.DrawSimpleDataLine(txtboxRefLabelColRight, txtboxRefValueColRight, itemGroupHeaderDetailSection, caseLabel, caseValue, ref posinfoy);
                                posinfoy = posinfoy + txtboxRefLabelColRight.Height.Value + 0.01;
                            }

                            if (caseInfo.LatestCaseChange != null && caseInfo.LatestCaseChange.StateAction != null && caseInfo.LatestCaseChange.StateAction.CurrentState != null && !string.IsNullOrEmpty(caseInfo.LatestCaseChange.StateAction.CurrentState.Name))
                            {
                                CmStatusEnum caseStatus = default(CmStatusEnum);
                                // Lower-cases the state name and parses case-insensitively. A name
                                // that does not parse, or that parses to the enum's default value,
                                // produces no status line.
                                if (Enum.TryParse(caseInfo.LatestCaseChange.StateAction.CurrentState.Name.ToLower(), true, out caseStatus) && caseStatus != default(CmStatusEnum))
                                {
                                    caseLabel = TranslationDictionary.TranslateKey("m_CaseStatus") + ": ";
                                    caseValue = TranslationDictionary.TranslateKey(CmCommon.GetEnumDescription(caseStatus).ToString());
                                    CommonGraphic.DrawSimpleDataLine(txtboxRefLabelColRight, txtboxRefValueColRight, itemGroupHeaderDetailSection, caseLabel, caseValue, ref posinfoy);
                                    posinfoy = posinfoy + txtboxRefLabelColRight.Height.Value + 0.01;
                                }
                            }

                            if (caseInfo.LatestCaseChange != null && caseInfo.LatestCaseChange.StateAction != null && caseInfo.LatestCaseChange.StateAction.CurrentState != null && caseInfo.LatestBlackWhiteListedCase != null && !string.IsNullOrEmpty(caseInfo.LatestBlackWhiteListedCase.Mode))
                            {
                                CmStatusEnum listMode = default(CmStatusEnum);
                                // The list mode line is drawn only for a closed case whose list
                                // mode parses to a non-default CmStatusEnum value. This reads
                                // StateAction.CurrentState once it is known to be present.
                                if (caseInfo.LatestCaseChange.StateAction.CurrentState.Name.ToString().ToLower().Equals(CmStatusEnum.Closed.ToString().ToLower()) && Enum.TryParse(caseInfo.LatestBlackWhiteListedCase.Mode, true, out listMode) && listMode != default(CmStatusEnum))
                                {
                                    // Enlarges the shared left value template to 10 by 3 cm. The
                                    // list-mode line itself is drawn with the right-column
                                    // templates.
                                    txtboxRefValue.Width = Telerik.Reporting.Drawing.Unit.Cm(10);
                                    txtboxRefValue.Height = Telerik.Reporting.Drawing.Unit.Cm(3);
                                    caseLabel = TranslationDictionary.TranslateKey("m_blackwhitelistedind") + ": ";
                                    caseValue = TranslationDictionary.TranslateKey(CmCommon.GetEnumDescription(listMode).ToString());
                                    CommonGraphic.DrawSimpleDataLine(txtboxRefLabelColRight, txtboxRefValueColRight, itemGroupHeaderDetailSection, caseLabel, caseValue, ref posinfoy);
                                    // Both cursors move down 3.05 after the list-mode line,
                                    // matching the space used for the contract description.
                                    posy = posy + txtboxRefValue.Height.Value + 0.05;
                                    posinfoy = posinfoy + txtboxRefValue.Height.Value + 0.05;
                                }
                            }
                        }
                    }


                    // Extra groups continue in the right column, using posinfoy as their cursor,
                    // but they are drawn with the left-column templates.
                    if (reporttype.StartsWith("Beneficiary") || reporttype.StartsWith("Contractor"))
                    {
                        LoadDynamicExtraGroups(txtboxSubHeader, shapeunderline, txtboxRefLabel, txtboxRefValue, reporttype, tablesheader, itemGroupHeaderDetailSection, ref posinfoy);
                    }

                    break;
            }
        }

        /// <summary>
        /// Reads the ExtraGroups element of the same layout file. Each Group element gives a
        /// translated heading line, and each property element gives a label/value line taken from
        /// the first Signaletics row. The cursor is passed by ref, so the caller ends with the
        /// position below the last line drawn.
        /// </summary>
        public void LoadDynamicExtraGroups(
          TextBox txtboxSubHeader,
          Shape shapeunderline,
          TextBox txtboxRefLabel,
          TextBox txtboxRefValue,
          string reporttype,
          DataTable dtSignaletics,
          Panel itemGroupHeaderDetailSection,
          ref double locPosInfoYValue)
        {
            // Opens the layout file again, so ReadToFollowing searches from the start of the
            // document, whatever the caller has already read.
            string reportLayout = Path.Combine(ClientSettings.ReportsPath, ClientSettings.ReportsFileFormat.Replace("*", reporttype));
            if (reportLayout != "")
            {
                var reader2 = new XmlTextReader(reportLayout);
                reader2.XmlResolver = null;
                reader2.ReadToFollowing(@"ExtraGroups");
                var section2 = reader2.ReadSubtree();

                while (section2.Read())
                {
                    string attribute;
                    if (section2.NodeType == XmlNodeType.Element)
                    {
                        if (section2.Name == "Group")
                        {
                            // Each group heading gets 0.4 of space above it and 0.2 below, as the
                            // executor table headings do.
                            locPosInfoYValue += 0.4;
                            attribute = section2.GetAttribute("label");
                            var str = TranslationDictionary.TranslateKey(string.Format("{0}", (object)attribute));
                            CommonGraphic.DrawSimpleHeaderLine(txtboxSubHeader, shapeunderline, itemGroupHeaderDetailSection, str, ref locPosInfoYValue, true);
                            locPosInfoYValue += 0.2;
                        }
                        if (section2.Name == "property")
                        {
                            var name = section2.GetAttribute("name");
                            var nameValue = dtSignaletics.Rows[0][name].ToString();
                            // Unlike the Signaletics lines, these labels get a trailing ": ".
                            var translatate = TranslationDictionary.TranslateKey(string.Format("m_property_{0}", (object)name)) + ": ";

                            CommonGraphic.DrawSimpleDataLine(txtboxRefLabel, txtboxRefValue, itemGroupHeaderDetailSection, translatate, nameValue, ref locPosInfoYValue);
                            // Moves past the line by the label template's height plus a 0.01 gap.
                            locPosInfoYValue += txtboxRefLabel.Height.Value + 0.01;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for any table whose lower-cased name does not contain propname. For a table
        /// whose name does contain it, it returns true only when listOfContracts includes
        /// optSearch. A null list then gives false. Example: a table named "m_entity_contract_p" is
        /// shown only if listofcontracts was chosen.
        /// </summary>
        public bool DisplayProperty(string propname, DataTable dt, List<optReportSection> listOfContracts, optReportSection optSearch)
        {
            bool result = true;
            if (dt.TableName.ToLower().Contains(propname))
            {
                result = false;
                if (listOfContracts != null)
                {
                    foreach (var loc in listOfContracts) //search in array
                    {
                        if (loc == optSearch)
                        {
                            result = true;
                        }
                    }
                }
            }
            return result;
        }




        /// <summary>
        /// Draws the involved-parties area of the detail panel. This covers the related people,
        /// contracts, involved companies with their overall-alert score circles, and expenses, each
        /// gated by the sections chosen in listOfContracts. All parts share one cursor, posyref.
        /// Each block draws a subtitle, a title row and value rows from dsNeighbors tables. Some
        /// blocks repeat their title row when the cursor reaches a page-break band.
        /// </summary>
        public void LoadDynamicInvolvedParties( string reporttype, DataSet dsReport, DataSet dsNeighbors, Panel itemGroupHeaderDetailSection, BOEntity itemEntity, List<optReportSection> listOfContracts)
        {

            TextBox txtboxSubHeader = new TextBox(); // display translation

            Shape shapeunderline = new Shape();

            TextBox txtboxRefLabel = new TextBox();
            TextBox txtboxRefValue = new TextBox();
            TextBox txtboxSubHeaderName = new TextBox();

            TextBox txtboxSubTitle = new TextBox();

            TextBox txtboxTitleCol01 = new TextBox();
            TextBox txtboxTitleCol02 = new TextBox();
            TextBox txtboxTitleCol03 = new TextBox();

            TextBox txtboxVal01 = new TextBox();
            TextBox txtboxVal02 = new TextBox();
            Shape circleScore = new Shape();

            TextBox textBoxValScore = new TextBox();
            TextBox txtboxVal03 = new TextBox();

            TextBox txtCol0105 = new TextBox();
            TextBox txtCol0205 = new TextBox();
            TextBox txtCol0305 = new TextBox();
            TextBox txtCol0405 = new TextBox();
            TextBox txtCol0505 = new TextBox();

            TextBox txtVal0105 = new TextBox();
            TextBox txtVal0205 = new TextBox();
            TextBox txtVal0305 = new TextBox();
            TextBox txtVal0405 = new TextBox();
            TextBox txtVal0505 = new TextBox();


            // Collects the templates by exact Name. Any name that is missing leaves the freshly
            // created default item in use.
            foreach (ReportItem item in itemGroupHeaderDetailSection.Items)
            {
                if (item.Name == "txtboxSubHeaderNB")
                {
                    txtboxSubHeader = (TextBox)item;
                }


                if (item.Name == "txtboxSubHeaderName")
                {

                    txtboxSubHeaderName = (TextBox)item;
                }

                if (item.Name == "shapeunderlineNB")
                {
                    shapeunderline = (Shape)item;

                }

                if (item.Name == "txtboxRefLabelNB")
                {
                    txtboxRefLabel = (TextBox)item;

                }

                if (item.Name == "txtboxRefValueNB")
                {
                    txtboxRefValue = (TextBox)item;
                }


                if (item.Name == "textBoxSubTitle")
                {
                    txtboxSubTitle = (TextBox)item;
                }

                if (item.Name == "textBoxTitleCol01")
                {
                    txtboxTitleCol01 = (TextBox)item;
                }

                if (item.Name == "textBoxTitleCol02")
                {
                    txtboxTitleCol02 = (TextBox)item;
                }
                if (item.Name == "textBoxTitleCol03")
                {
                    txtboxTitleCol03 = (TextBox)item;
                }

                if (item.Name == "textBoxVal01")
                {
                    txtboxVal01 = (TextBox)item;
                }

                if (item.Name == "textBoxVal02")
                {
                    txtboxVal02 = (TextBox)item;
                }
                if (item.Name == "circleScore")
                {
                    circleScore = (Shape)item;
                }

                if (item.Name == "textBoxValScore")
                {
                    textBoxValScore = (TextBox)item;
                }

                if (item.Name == "txtCol0105")
                {
                    txtCol0105 = (TextBox)item;
                }

                if (item.Name == "txtCol0205")
                {
                    txtCol0205 = (TextBox)item;
                }

                if (item.Name == "txtCol0305")
                {
                    txtCol0305 = (TextBox)item;
                }

                if (item.Name == "txtCol0405")
                {
                    txtCol0405 = (TextBox)item;
                }

                if (item.Name == "txtCol0505")
                {
                    txtCol0505 = (TextBox)item;
                }

                if (item.Name == "txtVal0105")
                {
                    txtVal0105 = (TextBox)item;
                }

                if (item.Name == "txtVal0205")
                {
                    txtVal0205 = (TextBox)item;
                }

                if (item.Name == "txtVal0305")
                {
                    txtVal0305 = (TextBox)item;
                }

                if (item.Name == "txtVal0405")
                {
                    txtVal0405 = (TextBox)item;
                }

                if (item.Name == "txtVal0505")
                {
                    txtVal0505 = (TextBox)item;
                }
            }


            // Takes the templates off the panel. Later steps still use them as style and position
            // sources for the copies they draw.
            itemGroupHeaderDetailSection.Items.Remove(txtboxSubHeader);
            itemGroupHeaderDetailSection.Items.Remove(txtboxSubHeaderName);
            itemGroupHeaderDetailSection.Items.Remove(shapeunderline);
            itemGroupHeaderDetailSection.Items.Remove(txtboxRefLabel);
            itemGroupHeaderDetailSection.Items.Remove(txtboxRefValue);
            itemGroupHeaderDetailSection.Items.Remove(txtCol0105);
            itemGroupHeaderDetailSection.Items.Remove(txtCol0205);
            itemGroupHeaderDetailSection.Items.Remove(txtCol0305);
            itemGroupHeaderDetailSection.Items.Remove(txtCol0405);
            itemGroupHeaderDetailSection.Items.Remove(txtCol0505);
            itemGroupHeaderDetailSection.Items.Remove(txtVal0105);
            itemGroupHeaderDetailSection.Items.Remove(txtVal0205);
            itemGroupHeaderDetailSection.Items.Remove(txtVal0305);
            itemGroupHeaderDetailSection.Items.Remove(txtVal0405);
            itemGroupHeaderDetailSection.Items.Remove(txtVal0505);


            double posyref = txtboxVal01.Location.Y.Value;


            //DRAW MODEL DE TESTE
            txtboxVal03.Location = circleScore.Location;
            // Places the third value column at 12.2 cm, keeping the score circle's Y. It copies
            // the second value column's format, colour and font so the three columns look alike.
            // It then narrows column two to 9 cm to make room.
            txtboxVal03.Location = new PointU(Telerik.Reporting.Drawing.Unit.Cm(12.2), txtboxVal03.Location.Y);
            txtboxVal03.Format = txtboxVal02.Format;
            txtboxVal03.Style.Color = txtboxVal02.Style.Color;
            txtboxVal03.Style.Font.Name = txtboxVal02.Style.Font.Name;
            txtboxVal03.Style.Font.Size = txtboxVal02.Style.Font.Size;
            txtboxVal03.Height = Telerik.Reporting.Drawing.Unit.Cm(0.4);
            txtboxVal03.Width = Telerik.Reporting.Drawing.Unit.Cm(2.72);
            txtboxVal02.Width = Telerik.Reporting.Drawing.Unit.Cm(9);


            //~DRAW MODEL DE TESTE

            TextBox textBoxMainAlert = new TextBox();
            // The second lookup pass checks the item's type before its Name, so a Name reused by
            // an item of the other kind is not cast.
            TextBox textBoxMainScore = new TextBox();
            TextBox textBoxSubAlert = new TextBox();
            TextBox textBoxSubScore = new TextBox();
            Shape circleAlert = new Shape();
            Shape circleSubAlert = new Shape();
            HtmlTextBox textBoxContractURL = new HtmlTextBox();

            //Scoreboard
            foreach (ReportItem item in itemGroupHeaderDetailSection.Items)
            {
                if (item is TextBox)
                {
                    if (item.Name == "textBoxMainAlertNB")
                    {
                        textBoxMainAlert = (TextBox)item;

                    }

                    if (item.Name == "textBoxMainScoreNB")
                    {
                        textBoxMainScore = (TextBox)item;

                    }
                    if (item.Name == "textBoxSubAlertNB")
                    {
                        textBoxSubAlert = (TextBox)item;

                    }

                    if (item.Name == "textBoxSubScoreNB")
                    {
                        textBoxSubScore = (TextBox)item;

                    }

                }

                if (item is Shape)
                {
                    if (item.Name == "circleAlertNB")
                    {
                        circleAlert = (Shape)item;
                    }

                    if (item.Name == "circleSubAlertNB")
                    {
                        circleSubAlert = (Shape)item;

                    }
                }
            }

            // Removes the scoreboard templates together with the value templates. Only the
            // circleScore X position and template sizes are used afterwards.
            itemGroupHeaderDetailSection.Items.Remove(textBoxMainAlert);
            itemGroupHeaderDetailSection.Items.Remove(textBoxMainScore);
            itemGroupHeaderDetailSection.Items.Remove(textBoxSubAlert);
            itemGroupHeaderDetailSection.Items.Remove(textBoxSubScore);
            itemGroupHeaderDetailSection.Items.Remove(circleSubAlert);
            itemGroupHeaderDetailSection.Items.Remove(circleAlert);
            itemGroupHeaderDetailSection.Items.Remove(txtboxVal01);
            itemGroupHeaderDetailSection.Items.Remove(txtboxVal02);
            itemGroupHeaderDetailSection.Items.Remove(circleScore);
            itemGroupHeaderDetailSection.Items.Remove(textBoxValScore);

            //fim scoreboard


            switch (reporttype)
            {
                default:

                    txtboxSubTitle.Value = TranslationDictionary.TranslateKey("m_InvolvedParties");
                    txtboxTitleCol01.Value = TranslationDictionary.TranslateKey("m_Roles");
                    txtboxTitleCol02.Value = TranslationDictionary.TranslateKey("m_CompanyPerson");
                    txtboxTitleCol03.Value = TranslationDictionary.TranslateKey("m_overallscore");

                    // The title templates are removed after their texts are set. The blocks below
                    // redraw them as copies at posyref.
                    itemGroupHeaderDetailSection.Items.Remove(txtboxSubTitle);
                    itemGroupHeaderDetailSection.Items.Remove(txtboxTitleCol01);
                    itemGroupHeaderDetailSection.Items.Remove(txtboxTitleCol02);
                    itemGroupHeaderDetailSection.Items.Remove(txtboxTitleCol03);

                    // ------------------ Involved Parties --------------


                    bool loadScore = false;
                    if (dsNeighbors != null)
                    {
                        List<string> listnames = null;

                        // The cursor restarts at the subtitle template's Y, so all blocks flow
                        // down from the subtitle's designed position.
                        posyref = txtboxSubTitle.Location.Y.Value;

                        // The involved-parties subtitle is drawn once, before any table, only when
                        // that section is selected.
                        if (listOfContracts.Contains(optReportSection.involvedcompanies)){
                            txtboxTitleCol01.Value = TranslationDictionary.TranslateKey("m_Roles");
                            txtboxTitleCol02.Value = TranslationDictionary.TranslateKey("m_CompanyPerson");
                            txtboxTitleCol03.Value = TranslationDictionary.TranslateKey("m_overallscore");
                            txtboxSubTitle.Value = TranslationDictionary.TranslateKey("m_InvolvedParties");
                            txtboxTitleCol03.Style.TextAlign = HorizontalAlign.Right;
                            posyref += txtboxVal01.Height.Value + 0.02;
                            CommonGraphic.DrawSimpleTextBox(txtboxSubTitle, itemGroupHeaderDetailSection, txtboxSubTitle.Value, ref posyref);
                        }

						foreach (DataTable dt in dsNeighbors.Tables)
                        {
						    string tablename = dt.TableName;
						   
							// only display if
							bool canDisplay = true;

							// Later tests override earlier ones. If a table name contains more
							// than one of these keys, the last matching DisplayProperty result
							// decides.
							if (dt.TableName.ToLower().Contains(@"m_entity_contract_p"))
							{
								canDisplay = DisplayProperty(@"m_entity_contract_p", dt, listOfContracts, optReportSection.listofcontracts);
							}
							if (dt.TableName.ToLower().Contains(@"m_relation_involvement_p"))
							{
								canDisplay = DisplayProperty(@"m_relation_involvement_p", dt, listOfContracts, optReportSection.involvedcompanies);
							}
							if (dt.TableName.ToLower().Contains(@"m_relation_expense_p"))
							{
								canDisplay = DisplayProperty(@"m_relation_expense_p", dt, listOfContracts, optReportSection.listofexpenses);
							}     
						    
						    var translatetitle = TranslationDictionary.TranslateKey(string.Format("{0}", tablename));

                            if (dt.Rows.Count > 0)
                            {
                                if (tablename.ToLower().Contains(@"m_relatedpeople") )
                                {

                                    if (canDisplay)
                                    {

                                        posyref += txtboxVal01.Height.Value + 0.02;
                                        txtboxSubTitle.Value = TranslationDictionary.TranslateKey("m_RelatedPeople");
                                        txtboxTitleCol01.Value = TranslationDictionary.TranslateKey("m_property_Function");
                                        txtboxTitleCol02.Value = TranslationDictionary.TranslateKey("m_property_AR_FullName");
                                        txtboxTitleCol03.Value = TranslationDictionary.TranslateKey("m_property_AR_BirthDate");
                                        txtboxTitleCol03.Style.TextAlign = HorizontalAlign.Right;
                                        CommonGraphic.DrawSimpleTextBox(txtboxSubTitle, itemGroupHeaderDetailSection, txtboxSubTitle.Value, ref posyref);
                                        posyref += txtboxVal01.Height.Value + 0.01;

                                        var listtxt = new List<TextBox>();


                                        var ll1 = CommonGraphic.DrawSimpleTextBox(txtboxTitleCol01, itemGroupHeaderDetailSection, txtboxTitleCol01.Value, ref posyref);
                                        // Widens the roles column by 2. The next box is narrowed
                                        // by 2 and moved right by 2, so the two columns still meet
                                        // edge to edge.
                                        ll1.Width = new Telerik.Reporting.Drawing.Unit(ll1.Width.Value + 2, ll1.Width.Type);
                                        listtxt.Add(ll1);

                                        var ll2 = CommonGraphic.DrawSimpleTextBox(txtboxTitleCol02, itemGroupHeaderDetailSection, txtboxTitleCol02.Value, ref posyref);
                                        ll2.Width = new Telerik.Reporting.Drawing.Unit(ll2.Width.Value - 2, ll2.Width.Type);
                                        ll2.Left = new Telerik.Reporting.Drawing.Unit(ll2.Left.Value + 2, ll2.Width.Type);
                                        listtxt.Add(ll2);
                                        listtxt.Add(CommonGraphic.DrawSimpleTextBox(txtboxTitleCol03, itemGroupHeaderDetailSection, txtboxTitleCol03.Value, ref posyref));

                                        // Moves the cursor by the height AlignHeight returns for
                                        // the title row, plus a 0.01 gap.
                                        var maxheightt = CommonGraphic.AlignHeight(listtxt.ToArray());
                                        posyref += maxheightt + 0.01;

                                        foreach (DataRow dr in dt.Rows)
                                        {

                                            // Page-break test: the cursor's remainder modulo 20.1
                                            // is taken. The title row is redrawn when the
                                            // remainder floors to 1. Example: posyref 21.5 gives
                                            // 1.4, so posyref becomes 22.9 before the titles are
                                            // drawn again.
                                            double witdh = posyref % 20.1;



                                            if (Math.Floor(witdh) == 1)
                                            {
                                                posyref += witdh;
                                                listtxt.Clear();

                                                posyref += txtboxVal01.Height.Value + 0.01;
                                                var ll1x = CommonGraphic.DrawSimpleTextBox(txtboxTitleCol01, itemGroupHeaderDetailSection, txtboxTitleCol01.Value, ref posyref);
                                                ll1x.Width = new Telerik.Reporting.Drawing.Unit(ll1x.Width.Value + 2, ll1x.Width.Type);
                                                listtxt.Add(ll1x);

                                                var ll2x = CommonGraphic.DrawSimpleTextBox(txtboxTitleCol02, itemGroupHeaderDetailSection, txtboxTitleCol02.Value, ref posyref);
                                                ll2x.Width = new Telerik.Reporting.Drawing.Unit(ll2x.Width.Value - 2, ll2x.Width.Type);
                                                ll2x.Left = new Telerik.Reporting.Drawing.Unit(ll2x.Left.Value + 2, ll2x.Width.Type);
                                                listtxt.Add(ll2x);
                                                listtxt.Add(CommonGraphic.DrawSimpleTextBox(txtboxTitleCol03, itemGroupHeaderDetailSection, txtboxTitleCol03.Value, ref posyref));

                                                var maxheightaa = CommonGraphic.AlignHeight(listtxt.ToArray());
                                                posyref += maxheightaa + 0.01;
                                            }


                                            // Cells are chosen by the column's DefaultValue key.
                                            // Only the AR_BirthDate cell moves the cursor down, so
                                            // the other cells of a row share the y at which that
                                            // column is reached.
                                            foreach (DataColumn dc in dt.Columns)
                                            {
                                                if (dc.DefaultValue.ToString() == "Function")
                                                {
                                                    var newvalue = dr[dc].ToString();
                                                    txtboxVal01.Style.BackgroundColor = Color.White;
                                                    // The related-people value cells use the same
                                                    // plus/minus 2 width and offset as the title row
                                                    // above them.
                                                    var llx1 = CommonGraphic.DrawSimpleTextBox(txtboxVal01, itemGroupHeaderDetailSection, newvalue, ref posyref);
                                                    llx1.Width = new Telerik.Reporting.Drawing.Unit(llx1.Width.Value + 2, llx1.Width.Type);
                                                }

                                                if (dc.DefaultValue.ToString() == "AR_FullName")
                                                {
                                                    var newvalue = dr[dc].ToString();
                                                    var llx2 = CommonGraphic.DrawSimpleTextBox(txtboxVal02, itemGroupHeaderDetailSection, newvalue, ref posyref);
                                                    llx2.Width = new Telerik.Reporting.Drawing.Unit(llx2.Width.Value - 2, llx2.Width.Type);
                                                    llx2.Left = new Telerik.Reporting.Drawing.Unit(llx2.Left.Value + 2, llx2.Width.Type);

                                                }

                                                if (dc.DefaultValue.ToString() == "AR_BirthDate")
                                                {
                                                    var newvalue = dr[dc].ToString();
                                                    CommonGraphic.DrawSimpleTextBox(txtboxVal03, itemGroupHeaderDetailSection, newvalue, ref posyref);
                                                    posyref += txtboxVal01.Height.Value + 0.01;
                                                }

                                            }

                                        }
                                    }
                                }

                                if (!tablename.ToLower().Contains(@"alert"))
                                {

                                    if (canDisplay)
                                    {
                                        // Drawing the contracts block sets loadScore. The
                                        // overall-alert rows later check this flag.
                                        if (listOfContracts.Contains(optReportSection.listofcontracts) && tablename.ToLower().Contains(@"m_entity_contract_p"))
                                        {
                                            loadScore = true;
                                            posyref = posyref + txtboxVal01.Height.Value + 0.02;
                                            txtboxSubTitle.Value = TranslationDictionary.TranslateKey("m_Contracts");
                                            txtboxTitleCol01.Value = TranslationDictionary.TranslateKey("m_ContractID");
                                            txtboxTitleCol02.Value = TranslationDictionary.TranslateKey("m_ContractName");
                                            txtboxTitleCol03.Value = TranslationDictionary.TranslateKey("m_ContractAmount");
                                            txtboxTitleCol03.Style.TextAlign = HorizontalAlign.Right;
                                            CommonGraphic.DrawSimpleTextBox(txtboxSubTitle, itemGroupHeaderDetailSection, txtboxSubTitle.Value, ref posyref);
                                            posyref += txtboxVal01.Height.Value + 0.01;

                                            CommonGraphic.DrawSimpleTextBox(txtboxTitleCol01, itemGroupHeaderDetailSection, txtboxTitleCol01.Value, ref posyref);
                                            CommonGraphic.DrawSimpleTextBox(txtboxTitleCol02, itemGroupHeaderDetailSection, txtboxTitleCol02.Value, ref posyref);
                                            CommonGraphic.DrawSimpleTextBox(txtboxTitleCol03, itemGroupHeaderDetailSection, txtboxTitleCol03.Value, ref posyref);

                                            posyref += txtboxVal01.Height.Value + 0.01;


                                            foreach (DataRow dr in dt.Rows)
                                            {


                                                //quebra de pagina
                                                double witdh = posyref % 20.1;



                                                // The same 20.1 page-break band as the related
                                                // people. When it is hit, the three titles are drawn
                                                // again before the row.
                                                if (Math.Floor(witdh) == 1)
                                                {
                                                    posyref += witdh;

                                                    posyref += txtboxVal01.Height.Value + 0.01;
                                                    CommonGraphic.DrawSimpleTextBox(txtboxTitleCol01, itemGroupHeaderDetailSection, txtboxTitleCol01.Value, ref posyref);
                                                    CommonGraphic.DrawSimpleTextBox(txtboxTitleCol02, itemGroupHeaderDetailSection, txtboxTitleCol02.Value, ref posyref);
                                                    CommonGraphic.DrawSimpleTextBox(txtboxTitleCol03, itemGroupHeaderDetailSection, txtboxTitleCol03.Value, ref posyref);
                                                    posyref += txtboxVal01.Height.Value + 0.01;
                                                }


                                                foreach (DataColumn dc in dt.Columns)
                                                {
                                                    if (dc.DefaultValue.ToString() == "ContractID")
                                                    {
                                                        var newvalue = dr[dc].ToString();
                                                        txtboxVal01.Style.BackgroundColor = Color.White;
                                                        CommonGraphic.DrawSimpleTextBox(txtboxVal01, itemGroupHeaderDetailSection, newvalue, ref posyref);
                                                    }

                                                    if (dc.DefaultValue.ToString() == "ContractName")
                                                    {
                                                        var newvalue = dr[dc].ToString();
                                                        CommonGraphic.DrawSimpleTextBox(txtboxVal02, itemGroupHeaderDetailSection, newvalue, ref posyref);

                                                    }

                                                    if (dc.DefaultValue.ToString() == "ContractAmount")
                                                    {
                                                        txtboxVal03.Style.TextAlign = HorizontalAlign.Right;
                                                        var newvalue = "-";

                                                        // A stored amount of "0" is shown as "-". Any other
                                                        // value gets " EUR" appended.
                                                        if (dr[dc].ToString() != "0")
                                                        {
                                                            newvalue = dr[dc] + " EUR";
                                                        }
                                                        CommonGraphic.DrawSimpleTextBox(txtboxVal03, itemGroupHeaderDetailSection, newvalue, ref posyref);
                                                        posyref += txtboxVal01.Height.Value + 0.01;
                                                    }
                                                }
                                            }
                                        }



                                        // For each selected non-contract table, this gathers the
                                        // row values of every column with a name-like key into
                                        // listnames. It draws the translated table title in the
                                        // first column once per such column. listnames is created
                                        // again for each table, so only the latest table's names
                                        // remain.
                                        if (listOfContracts.Contains(optReportSection.involvedcompanies) && !tablename.ToLower().Contains(@"m_entity_contract_p"))
                                        {
                                            loadScore = false;

                                            listnames = new List<string>();

                                            foreach (DataColumn dc in dt.Columns)
                                            {

                                                //quebra de pagina
                                                double witdh = posyref % 20.1;



                                                if (Math.Floor(witdh) == 1)
                                                {
                                                    // On a page-break hit past 6, the cursor moves by
                                                    // the remainder less 1. Example: posyref 21.3 gives
                                                    // a remainder of 1.2, so posyref becomes 21.5 before
                                                    // the titles.
                                                    if (posyref > 6)
                                                    {
                                                        posyref = posyref + witdh - 1;
                                                    }
                                                    // cabeçalho
                                                    posyref += txtboxVal01.Height.Value + 0.01;
                                                    CommonGraphic.DrawSimpleTextBox(txtboxTitleCol01, itemGroupHeaderDetailSection, txtboxTitleCol01.Value, ref posyref);
                                                    CommonGraphic.DrawSimpleTextBox(txtboxTitleCol02, itemGroupHeaderDetailSection, txtboxTitleCol02.Value, ref posyref);
                                                    CommonGraphic.DrawSimpleTextBox(txtboxTitleCol03, itemGroupHeaderDetailSection, txtboxTitleCol03.Value, ref posyref);
                                                    posyref += txtboxVal01.Height.Value + 0.01;
                                                }


                                                if (dc.DefaultValue.ToString() == "ProjectName" || dc.DefaultValue.ToString() == "ContractName" || dc.DefaultValue.ToString() == "AR_Name" || dc.DefaultValue.ToString() == "m_Contractor_p" || dc.DefaultValue.ToString() == "m_role_Requestor_p")
                                                {

                                                    CommonGraphic.DrawSimpleTextBox(txtboxVal01, itemGroupHeaderDetailSection, translatetitle, ref posyref);

                                                    foreach (DataRow dr in dt.Rows)
                                                    {
                                                        var newvalue = dr[dc].ToString();
                                                        // Appends in row order, so listnames[i] belongs to
                                                        // row i of this table. The alert block below reads
                                                        // it by row index.
                                                        listnames.Add(newvalue);
                                                    }

                                                }
                                            }

                                        }

                                        if (listOfContracts.Contains(optReportSection.listofexpenses) && tablename.ToLower().Contains(@"m_relation_expense_p"))
                                        {
                                            txtboxSubTitle.Value = TranslationDictionary.TranslateKey("m_relation_Expense_p");
                                            txtCol0105.Value = TranslationDictionary.TranslateKey("m_property_ExpenseType");
                                            txtCol0205.Value = TranslationDictionary.TranslateKey("m_property_ExpAmount");
                                            txtCol0305.Value = TranslationDictionary.TranslateKey("m_property_InvoiceDate");
                                            txtCol0405.Value = TranslationDictionary.TranslateKey("m_property_PaymentDate");
                                            txtCol0505.Value = TranslationDictionary.TranslateKey("m_property_ExpDescription");

                                            CommonGraphic.DrawSimpleTextBox(txtboxSubTitle, itemGroupHeaderDetailSection, txtboxSubTitle.Value, ref posyref);
                                            posyref += txtboxVal01.Height.Value + 0.01;


                                            var list = new List<TextBox>();

                                            list.Add(CommonGraphic.DrawSimpleTextBox(txtCol0105, itemGroupHeaderDetailSection, txtCol0105.Value, ref posyref));
                                            list.Add(CommonGraphic.DrawSimpleTextBox(txtCol0205, itemGroupHeaderDetailSection, txtCol0205.Value, ref posyref));
                                            list.Add(CommonGraphic.DrawSimpleTextBox(txtCol0305, itemGroupHeaderDetailSection, txtCol0305.Value, ref posyref));
                                            list.Add(CommonGraphic.DrawSimpleTextBox(txtCol0405, itemGroupHeaderDetailSection, txtCol0405.Value, ref posyref));
                                            list.Add(CommonGraphic.DrawSimpleTextBox(txtCol0505, itemGroupHeaderDetailSection, txtCol0505.Value, ref posyref));

                                            // The five expense titles are aligned to one height,
                                            // and the cursor moves past the tallest.
                                            var maxheight = CommonGraphic.AlignHeight(list.ToArray());
                                            posyref += maxheight + 0.01;

                                            foreach (DataRow dr in dt.Rows)
                                            {

                                                // The expense page-break band uses the panel's page
                                                // size from CommonGraphic.PageSize plus 0.47 as the
                                                // modulus. A remainder below 2 redraws the five
                                                // titles.
                                                double witdh = posyref % (0.47 + CommonGraphic.PageSize(itemGroupHeaderDetailSection));



                                                if (Math.Floor(witdh) <= 1.5)
                                                {
                                                    posyref += witdh;
                                                    list.Clear();
                                                    // cabeçalho
                                                    posyref += txtboxVal01.Height.Value + 0.01;

                                                    list.Add(CommonGraphic.DrawSimpleTextBox(txtCol0105, itemGroupHeaderDetailSection, txtCol0105.Value, ref posyref));
                                                    list.Add(CommonGraphic.DrawSimpleTextBox(txtCol0205, itemGroupHeaderDetailSection, txtCol0205.Value, ref posyref));
                                                    list.Add(CommonGraphic.DrawSimpleTextBox(txtCol0305, itemGroupHeaderDetailSection, txtCol0305.Value, ref posyref));
                                                    list.Add(CommonGraphic.DrawSimpleTextBox(txtCol0405, itemGroupHeaderDetailSection, txtCol0405.Value, ref posyref));
                                                    list.Add(CommonGraphic.DrawSimpleTextBox(txtCol0505, itemGroupHeaderDetailSection, txtCol0505.Value, ref posyref));

                                                    var maxheightd = CommonGraphic.AlignHeight(list.ToArray());
                                                    posyref += maxheightd + 0.01;

                                                }

                                                // Collects one row's value boxes so they can be
                                                // aligned to the same height.
                                                var lstt = new List<TextBox>();

                                                foreach (DataColumn dc in dt.Columns)
                                                {
                                                    if (dc.DefaultValue.ToString() == "ExpenseType")
                                                    {
                                                        var newvalue = dr[dc].ToString();
                                                        lstt.Add(CommonGraphic.DrawSimpleTextBox(txtVal0105, itemGroupHeaderDetailSection, newvalue, ref posyref));

                                                    }

                                                    if (dc.DefaultValue.ToString() == "ExpAmount")
                                                    {
                                                        var newvalue = "-";

                                                        if (dr[dc].ToString() != "0")
                                                        {
                                                            newvalue = dr[dc] + " EUR";
                                                        }
                                                        var drawtext = CommonGraphic.DrawSimpleTextBox(txtVal0205, itemGroupHeaderDetailSection, newvalue, ref posyref);
                                                        drawtext.Style.TextAlign = HorizontalAlign.Right;
                                                        lstt.Add(drawtext); 
                                                        
                                                    }

                                                    if (dc.DefaultValue.ToString() == "InvoiceDate")
                                                    {
                                                        var newvalue = dr[dc].ToString();
                                                        lstt.Add(CommonGraphic.DrawSimpleTextBox(txtVal0305, itemGroupHeaderDetailSection, newvalue, ref posyref));
                                                    }

                                                    if (dc.DefaultValue.ToString() == "PaymentDate")
                                                    {
                                                        var newvalue = dr[dc].ToString();
                                                        lstt.Add(CommonGraphic.DrawSimpleTextBox(txtVal0405, itemGroupHeaderDetailSection, newvalue, ref posyref));
                                                    }

                                                    if (dc.DefaultValue.ToString() == "ExpDescription")
                                                    {
                                                        var newvalue = dr[dc].ToString();
                                                        lstt.Add(CommonGraphic.DrawSimpleTextBox(txtVal0505, itemGroupHeaderDetailSection, newvalue, ref posyref));
                                                        // The row's boxes are aligned and the cursor
                                                        // advances only when the ExpDescription column is
                                                        // reached. That column closes each expense row.
                                                        var maxheightt = CommonGraphic.AlignHeight(lstt.ToArray());
                                                        posyref += maxheightt + 0.01;


                                                    }
                                                }
                                            }
                                        }
                                    }
                                }


                                if (listOfContracts.Contains(optReportSection.involvedcompanies) && (tablename.ToLower().Contains(@"alert-ar_cpy_overallalert") || tablename.ToLower().Contains(@"alert-ar_cctr_overallalert")) || tablename.ToLower().Contains(@"alert-ar_prj_overallalert_revised") && (canDisplay != false) && !loadScore)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        double witdh = posyref % 20.1;


                                        if (Math.Floor(witdh) == 1)
                                        {
                                            if (posyref > 6)
                                            {
                                                posyref = posyref + witdh - 1;
                                            }

                                            // cabeçalho

                                            posyref += txtboxVal01.Height.Value + 0.01;

                                            CommonGraphic.DrawSimpleTextBox(txtboxTitleCol01, itemGroupHeaderDetailSection, txtboxTitleCol01.Value, ref posyref);
                                            CommonGraphic.DrawSimpleTextBox(txtboxTitleCol02, itemGroupHeaderDetailSection, txtboxTitleCol02.Value, ref posyref);
                                            CommonGraphic.DrawSimpleTextBox(txtboxTitleCol03, itemGroupHeaderDetailSection, txtboxTitleCol03.Value, ref posyref);

                                            posyref += txtboxVal01.Height.Value + 0.01;

                                        }


                                        // Pairs each alert row with the name collected at the same
                                        // index from the preceding table. The two tables must list
                                        // their rows in the same order.
                                        var indexrow = dt.Rows.IndexOf(dr);
                                        if (listnames != null)
                                        {
                                            if (listnames[indexrow] != null)
                                            {
                                                var projectname = listnames[indexrow];

                                                CommonGraphic.DrawSimpleTextBox(txtboxVal02, itemGroupHeaderDetailSection, projectname, ref posyref);

                                            }
                                        }

                                        // An empty alert value is shown as "-". alertNorm is
                                        // passed to DrawCellCircle together with the displayed
                                        // value.
                                        string valueAlert = string.IsNullOrEmpty(dr["alertValue"].ToString()) ? "-" : dr["alertValue"].ToString();

                                        double percentagem = Convert.ToDouble(dr["alertNorm"]);

                                        // desenhar bola e texto

                                        CommonGraphic.DrawCellCircle(itemGroupHeaderDetailSection, percentagem, circleScore.Location.X.Value, posyref, valueAlert);

                                        // Each alert row advances the cursor by the second value
                                        // column's height plus 0.01.
                                        posyref += txtboxVal02.Height.Value + 0.01;

                                    }
                                }

                            }

                        }

                    }
                    else
                    {
                        // Without neighbour data the whole detail panel is hidden.
                        itemGroupHeaderDetailSection.Visible = false;

                    }

                    break;

            }
        }

        /// <summary>
        /// Draws one alert row, dtAlerts.Rows[indicerow]. With displayTable false it draws a
        /// sub-line with "value/max" and the norm, then moves posy down by the line height plus
        /// 0.02. Otherwise it places a named cell with a score circle below it and steps posx.
        /// Callers repeat this per row, and the ref positions carry over between calls.
        /// </summary>
        public void BuildDataAlertDynamicWithoutHeader(DataTable dtAlerts, Shape circleAlert, TextBox textBoxMainAlert, TextBox textBoxMainScore, Shape circleSubAlert, TextBox textBoxSubAlert, TextBox textBoxSubScore, Panel itemSubDetailSection, ref double posy, ref double posx, int indicerow, bool displayTable = true)
        {
            DataRow dr = dtAlerts.Rows[indicerow];
            if (dr != null)
            {
                if (!displayTable)
                {
                    string alertName = dr["alertName"].ToString();
                    string alertValue = dr["alertValue"].ToString();
                    string alertMax = dr["alertMax"].ToString();
                    double alertNorm = Convert.ToDouble(dr["alertNorm"]);
                    CommonGraphic.DrawSubLine(circleSubAlert, textBoxSubAlert, textBoxSubScore, itemSubDetailSection, alertName, alertValue + "/" + alertMax, alertNorm, posy);
                    posy = posy + textBoxSubAlert.Height.Value + 0.02;
                    return;
                }

                double celly = posy;
                string cellName = dr["alertName"].ToString();

                // Rows whose alert name contains "*property_" draw nothing and leave both
                // positions unchanged.
                if (!cellName.Contains("*property_"))
                {
                    string valueAlert = string.IsNullOrEmpty(dr["alertValue"].ToString()) ? "-" : dr["alertValue"].ToString();
                    double percentagem = Convert.ToDouble(dr["alertNorm"]);

                    CommonGraphic.DrawCell(itemSubDetailSection, cellName, posx, celly);
                    // The circle sits 2.1 below the row's top and 0.1 in from the cell. celly is
                    // local, so posy does not change within a row.
                    celly = posy + 2;

                    // desenhar bola e texto
                    CommonGraphic.DrawCellCircle(itemSubDetailSection, percentagem, posx + 0.1, celly + 0.1, valueAlert);
                    posx = posx + 1;

                    // Each cell moves posx by 1. Starting at 0.1, the fifteenth cell brings it to
                    // 15.1, so the next call starts a new row at 0.1, 2.8 lower.
                    if (posx > 15)
                    {
                        posy = posy + 2.8;
                        posx = 0.1;
                    }
                }
            }
        }
    }
}
