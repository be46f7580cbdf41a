/*
 * Lays out the alert sections of a Telerik report inside a panel, placing text boxes and separator
 * shapes at a running vertical position posy that every method receives by reference and advances
 * as it draws. BuildDataAlertDynamic draws one summary line per alert and can add lines for its
 * sub-alerts. BuildDataFullAlertDynamic pulls named template items out of the panel, then passes
 * each alert's and sub-alert's "<name>_XML" property to BuildHtmlReportAlertDetailsWithTelerik.
 * That method parses the XML and draws a title, single values, a table block and an optional
 * formula. Before each detail block, BreakPagePanelReport may move posy to the top of the next
 * page. The template boxes are shared by every block, so each temporary resize is undone after its
 * draw.
 */
namespace Com.Sydevan.GET.ClientComponents.PrintableReports
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Xml;
    using Telerik.Reporting;
    using Com.Sydevan.GET.AdminLayer;
    using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
    using Com.Sydevan.GET.BusinessLayer.Dictionary;
    using Com.Sydevan.GET.ClientComponents;
    using Com.Sydevan.GET.ClientComponents.Controls.Dashboard;
    using Com.Sydevan.GET.ConfigurationLayer;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// Holds no state of its own; all layout state travels in posy and in the panel's template
    /// items passed to each call.
    /// </summary>
    public class AlertsTable
    {
        /// <summary>
        /// Moves posy to the start of the next page when it falls in the last third of the current
        /// page's usable height, so a new block does not begin just above a page break; otherwise
        /// posy is left unchanged. Requires the report to contain a page header section and a page
        /// footer section.
        /// </summary>
        public void BreakPagePanelReport(ref double posy, Panel targetPanel)
        {
            double usableHeight;
            double reminderVal;
            double cValue;
            // Usable height starts as the paper height minus the top and bottom margins; the
            // header and footer heights are then taken off after scaling.
            usableHeight = targetPanel.Report.PageSettings.PaperSize.Height.Value;
            usableHeight -= targetPanel.Report.PageSettings.Margins.Top.Value;
            usableHeight -= targetPanel.Report.PageSettings.Margins.Bottom.Value;
            // Scales by 2.54, the inch-to-centimetre factor, so the figure is compared in the same
            // unit as posy, which the other methods use with UnitType.Cm.
            usableHeight *= 2.54f;
            PageHeaderSection pageHeader = (PageHeaderSection)targetPanel.Report.Items.FindItem(typeof(Telerik.Reporting.PageHeaderSection));
            usableHeight -= pageHeader.Height.Value;
            PageFooterSection pageFooter = (PageFooterSection)targetPanel.Report.Items.FindItem(typeof(Telerik.Reporting.PageFooterSection));
            usableHeight -= pageFooter.Height.Value;

            // The remainder is posy's offset within its current page, and cValue is the index of
            // that page, counting from zero.
            reminderVal = posy % usableHeight;
            cValue = Math.Floor(posy / usableHeight);
            // Example: with a usable height of 24, posy 60 gives remainder 12, which is not above
            // 16, so nothing changes. Posy 66 gives remainder 18 above 16 with cValue 2, so posy
            // becomes 24 × 3 = 72.
            if (reminderVal > (usableHeight * 2.0 / 3.0))
            {
                 posy = usableHeight * (1 + cValue);
            }
        }

        /// <summary>
        /// Draws one alert's detail block from its XML. The steps are a translated title, then a
        /// "Values" list of single name/value pairs, then a "Tables" section for multi-valued
        /// entries, and for version 2.0 documents a formula line. The table section draws up to
        /// four columns as a grid and more than four as stacked name/value lists. Each step
        /// advances posy by the drawn height plus a 0.1 gap. Only textBoxATitle01,
        /// textBoxADescription, textBoxFormula, textBoxASubTitle, textBoxACol01, textBoxACol02,
        /// textBoxACol03, textBoxAVal01, textBoxAVal02, textBoxAVal03 and shapeLine are used; the
        /// other template boxes are accepted but unused.
        /// </summary>
        public void BuildHtmlReportAlertDetailsWithTelerik(
                string xmlContent,
                BOPropertyDef boPropertyDefinition,
                Panel targetPanel,
                TextBox textBoxATitle01,
                TextBox textBoxADescription,
                TextBox textBoxFormula,
                TextBox textBoxASubTitle,
                TextBox textBoxACol01,
                TextBox textBoxACol02,
                TextBox textBoxAVal01,
                TextBox textBoxAVal02,
                TextBox textBoxACol03,
                TextBox textBoxACol04,
                TextBox textBoxACol05,
                TextBox textBoxACol06,
                TextBox textBoxACol07,
                TextBox textBoxAVal03,
                TextBox textBoxAVal04,
                TextBox textBoxAVal05,
                TextBox textBoxAVal06,
                TextBox textBoxAVal07,
                Shape shapeLine,
                ref double posy
            )
        {
            TraceLog.Append(Severity.DEBUG,
                            @"Generating alert details for {0}",
                            boPropertyDefinition.Name
                           );

            DateTime now = DateTime.Now;

            // The page-break check runs before the input check, so posy can still move to the next
            // page even when nothing is then drawn.
            BreakPagePanelReport(ref posy, targetPanel);

            // Empty XML or a missing definition only logs an error and returns, without drawing.
            if (string.IsNullOrEmpty(xmlContent) || boPropertyDefinition == null)
            {
                TraceLog.Append(Severity.ERROR, "Either XML content or property definition is null!");
                return;
            }

            XmlDocument doc = null;
            string valueEntryXPath = string.Empty,
                   valueTableEntryXPath = string.Empty,
                   valueFormulaEntryXPath = string.Empty,
                   version = string.Empty;
            XmlNode valueFormulaElement = null;
            String formulaValue = string.Empty,
                   result = string.Empty;

            try {
                doc = new XmlDocument();
                // A malformed document makes LoadXml throw. The catch below logs the exception and
                // rethrows it, and the finally block still logs the timing.
                doc.LoadXml(xmlContent);

                // Figure out the version of the XML content
                version = doc.DocumentElement.GetAttribute("version");
                bool isValue20 = false;

                // A missing version attribute or version 1.0 selects the long element and
                // attribute names. Version 2.0 selects the short names (V, mf, n, t) and is the
                // only version with a formula path. Any other version leaves all three XPaths as
                // empty strings.
                if (string.IsNullOrEmpty(version) || version == "1.0")
                {
                   valueEntryXPath = "/Data/Values/Value[not(@multipleFlag) or @multipleFlag=0]";
                   valueTableEntryXPath = "/Data/Values/Value[@multipleFlag=1]";
                   valueFormulaEntryXPath = null;
                }
                else if (version == "2.0")
                {
                   // An mf attribute equal to 1 marks an entry as a table column whose text is a
                   // ';'-separated list; entries without mf or with mf=0 are single values.
                   valueEntryXPath = "/Data/Values/V[not(@mf) or @mf=0]";
                   valueTableEntryXPath = "/Data/Values/V[@mf=1]";
                   valueFormulaEntryXPath = "/Data/Formula";
                   isValue20 = true;
                }

                XmlNodeList nodeTable = doc.SelectNodes(valueTableEntryXPath);
                Dictionary<string, string[]> dicArrayValueNode = new Dictionary<string, string[]>();
                // ToArray materialises both node lists up front, so later counts such as
                // tableEntries.Length are plain array lengths.
                XmlNode[] valueEntries = doc.SelectNodes(valueEntryXPath).OfType<XmlNode>().ToArray(),
                        tableEntries = doc.SelectNodes(valueTableEntryXPath).OfType<XmlNode>().ToArray();
                string valueEntryName, colName, colValue;
                XmlNode[] valueEntryInitialList;
                if (valueEntries != null)
                {
                    // The title is translated from the key "m_propdesc_<property name>" and is
                    // drawn for every document that parses, even one with no entries.
                    CommonGraphic.DrawSimpleTextBox(textBoxATitle01, targetPanel, Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey(string.Format("m_propdesc_{0}", boPropertyDefinition.Name)), ref posy);                
                    posy += textBoxATitle01.Height.Value + 0.1;

                    // The "Values" subtitle and its two column headers are drawn only when there
                    // is at least one single-value entry.
                    if (valueEntries.Length > 0)
                    {
                        CommonGraphic.DrawSimpleTextBox(textBoxASubTitle, targetPanel, Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey("m_Values"), ref posy);
                        posy += textBoxASubTitle.Height.Value + 0.1;

                        CommonGraphic.DrawSimpleTextBox(textBoxACol01, targetPanel, Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey("m_Alert"), ref posy);
                        CommonGraphic.DrawSimpleTextBox(textBoxACol02, targetPanel, Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey("m_Value"), ref posy);
                        posy += textBoxACol01.Height.Value + 0.1;

                        valueEntryInitialList = valueEntries;
                        foreach (XmlNode valueEntry in valueEntries)
                        {
                            if (valueEntryInitialList != null && !string.IsNullOrEmpty(valueEntry.InnerText))
                            {
                                // The name attribute is required; if an entry lacks it, .Value
                                // throws, and the catch logs and rethrows the error. The type
                                // attribute is optional and defaults to "s".
                                valueEntryName = valueEntry.Attributes[isValue20 ? "n" : "name"].Value;
                                string vtype = valueEntry.Attributes[isValue20 ? "t" : "type"] != null ? valueEntry.Attributes[isValue20 ? "t" : "type"].Value : "s";
                                string entryVal = AlertDetailsTools.GetSingleFormattedValue(valueEntry.InnerText, vtype);
                                
                                valueEntryName = Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey(valueEntryName);

                                CommonGraphic.DrawSimpleTextBox(textBoxAVal01, targetPanel, valueEntryName, ref posy);
                                CommonGraphic.DrawSimpleTextBox(textBoxAVal02, targetPanel, entryVal, ref posy);
                                // The label and value boxes are drawn at the same posy, so they
                                // share one row; posy then moves by one row height plus the gap.
                                posy += (textBoxAVal01.Height.Value + 0.1);
                            }
                        }
                        // Adds one extra blank row of spacing after the value list.
                        posy += textBoxACol01.Height.Value + 0.1;
                    }

                    // The formula line further down sits inside this block, so a formula is shown
                    // only when the document also has table entries.
                    if (tableEntries.Length > 0)
                    {
                        // The definition's own description wins. Otherwise the translation of
                        // "m_alertdesc_<name>" is used, and no description is drawn when that
                        // translation is empty.
                        string description = boPropertyDefinition.Description;
                        if (string.IsNullOrEmpty(description))
                        {
                           string descId = string.Format("m_alertdesc_{0}", boPropertyDefinition.Name);
                           description = Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey(descId);
                           // A translation equal to the key without its leading "m_" also counts
                           // as no description.
                           if (string.IsNullOrEmpty(description) || description == descId.Substring(2))
                           {
                              description = null;
                           }
                        }
                        if (!string.IsNullOrEmpty(description))
                        {
                            TextBox textBoxDesc = CommonGraphic.DrawSimpleTextBox(textBoxADescription, targetPanel, description, ref posy);
                            posy += textBoxDesc.Height.Value + 0.1;
                        }

                        string colValueFormatted ="";
                        List<ArrayValuesNode> arrayList = new List<ArrayValuesNode>();
                        // With a single table column the subtitle is widened to 14.71 cm for this
                        // one draw, and its saved width is put back afterwards. This matters
                        // because the same template box is reused by later blocks.
                        double saveLocation = textBoxASubTitle.Width.Value;
                        if (tableEntries.Length == 1)
                        {
                            textBoxASubTitle.Size = new SizeU(Unit.Cm(14.71), textBoxASubTitle.Height);
                        }

                        CommonGraphic.DrawSimpleTextBox(textBoxASubTitle, targetPanel, Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey("m_Tables"), ref posy);

                        if (tableEntries.Length == 1)
                        {
                              textBoxASubTitle.Size = new SizeU(Unit.Cm(saveLocation), textBoxASubTitle.Height);
                        }
                        posy += textBoxASubTitle.Height.Value + 0.1;

                        // textBoxWith is the running x position of the next column, and it starts
                        // at the column template's own x. localOpsy keeps that starting x so each
                        // new row can return to it.
                        double textBoxWith = textBoxACol03.Location.X.Value;
                        double localOpsy = textBoxWith;

                        // Up to four columns are drawn side by side as a grid with a header row.
                        // More than four are drawn in the else branch as a vertical list of
                        // name/value pairs.
                        if (tableEntries.Length <= 4)
                        {
                            //header table row entry list
                            List<TextBox> listHeaderTextBox = new List<TextBox>();
                            foreach (XmlNode tableEntry in tableEntries)
                            {
                                string colName_Field = tableEntry.Attributes[isValue20 ? "n" : "name"].Value;
                                // Column names starting with "m_" are translation keys; any other
                                // name is shown as written.
                                colName = (colName_Field.StartsWith("m_") ? Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey(colName_Field) : colName_Field);

                                // In the grid path a missing type defaults to "s", while the list
                                // path below defaults to "i".
                                string vtype_Field = tableEntry.Attributes[isValue20 ?"t":"type"] !=null?tableEntry.Attributes[isValue20 ? "t" : "type"].Value : "s";

                                double saveWitdh = textBoxACol03.Width.Value;
                                // Each of n columns gets 14.51 / n cm, and a single column gets
                                // 14.71 cm. Example: 3 columns are about 4.837 cm wide each, so
                                // their x positions step by about 4.937 cm (width plus 0.1).
                                if (tableEntries.Length != 1)
                                {
                                    textBoxACol03.Width = new Unit(14.51 / tableEntries.Length, UnitType.Cm);
                                }
                                if (tableEntries.Length == 1)
                                {
                                    textBoxACol03.Size = new SizeU(Unit.Cm(14.71), textBoxACol03.Height);
                                }

                                TextBox textBoxResult = CommonGraphic.DrawSimpleTextBox(textBoxACol03, targetPanel, colName, ref posy, ref textBoxWith);
                                listHeaderTextBox.Add(textBoxResult);
                                // The step uses the temporary column width, because the saved
                                // width is restored only on the next lines.
                                textBoxWith = (textBoxWith + textBoxACol03.Width.Value + 0.1);

                                if (tableEntries.Length >= 1)
                                {
                                    textBoxACol03.Size = new SizeU(Unit.Cm(saveWitdh), textBoxACol03.Height);
                                }
                                // Each column's text is split on ';' into its list of cell values.
                                // These lists drive the row loop below.
                                arrayList.Add(new ArrayValuesNode() { Node = tableEntry, NodeValues = tableEntry.InnerText.Split(';').ToArray(), NodeType = vtype_Field });
                            }
                            
                            // The header boxes may differ in height, so posy moves by the single
                            // height AlignHeight returns for them, not by the template height.
                            float heigh = CommonGraphic.AlignHeight(listHeaderTextBox.ToArray());
                            posy += heigh + 0.1;

                            // Data rows start at the value template's x, which can differ from the
                            // header template's x.
                            textBoxWith = textBoxAVal03.Location.X.Value;
                            localOpsy = textBoxWith;
                            
                            int tableIndex = 0;
                            if (arrayList != null && arrayList.Count > 0)
                            {
                                ArrayValuesNode aNode = arrayList[tableIndex];
                                int nodeValuesIndex = 0;
                                // Example: columns holding 3, 1 and 2 values give rowCount 3. That
                                // draws 9 cells, four of them empty, over three rows.
                                int rowCount = arrayList.Max(n => n.NodeValues.Length);
                                // Walks the values row by row: tableIndex picks the column, and
                                // nodeValuesIndex picks the position in every column's list. The
                                // row count is the longest column's list length, read before the
                                // loop. A shorter column gets empty cells in its missing rows.
                                while (tableIndex < arrayList.Count && nodeValuesIndex < rowCount)
                                {
                                    aNode = arrayList[tableIndex];

                                    // Formatting uses the column's own type, and an empty string
                                    // fills any row past the end of that column's list.
                                    colValueFormatted = nodeValuesIndex < aNode.NodeValues.Length ? AlertDetailsTools.GetSingleFormattedValue(aNode.NodeValues[nodeValuesIndex], aNode.NodeType) : string.Empty;

                                    double localSaveWitdh = textBoxAVal03.Width.Value;
                                    if (tableEntries.Length != 1)
                                    {
                                        textBoxAVal03.Width = new Unit(14.51 / tableEntries.Length, UnitType.Cm);
                                    }
                                    if (tableEntries.Length == 1)
                                    {
                                        textBoxAVal03.Size = new SizeU(Unit.Cm(14.71), textBoxAVal03.Height);
                                    }

                                    CommonGraphic.DrawSimpleTextBox(textBoxAVal03, targetPanel, colValueFormatted, ref posy, ref textBoxWith);
                                    textBoxWith = (textBoxWith + textBoxAVal03.Width.Value + 0.1);

                                    if (tableEntries.Length >= 1)
                                    {
                                        textBoxAVal03.Size = new SizeU(Unit.Cm(localSaveWitdh), textBoxAVal03.Height);
                                    } 

                                    tableIndex++;

                                    // Once every column of the current row is drawn, posy moves
                                    // down one value-row height, x returns to the first column,
                                    // and the next list position is taken.
                                    if (tableIndex >= arrayList.Count)
                                    {
                                        posy += textBoxAVal03.Height.Value + 0.1;
                                        textBoxWith = localOpsy;
                                        tableIndex = 0;
                                        nodeValuesIndex++;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // List layout for more than four columns: each column is stored by
                            // display name with its value list and its type.
                            dicArrayValueNode.Clear();

                            Dictionary<string, string> dicArrayValueNodeType = new Dictionary<string, string>();
                            dicArrayValueNodeType.Clear();

                            // maxElement is set only from the first column, because Split always
                            // returns at least one element. The number of printed groups therefore
                            // follows the first column's length: longer columns are cut short, and
                            // shorter ones just skip their missing positions.
                            int maxElement = 0;

                             foreach (XmlNode tableEntry in tableEntries)
                             {
                                string colName_Field = tableEntry.Attributes[isValue20 ? "n" : "name"].Value;
                                colName = (colName_Field.StartsWith("m_") ? Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey(colName_Field) : colName_Field);

                                string vtype_Field = tableEntry.Attributes[isValue20 ? "t" : "type"] != null ? tableEntry.Attributes[isValue20 ? "t" : "type"].Value : "i";
                            
                                string[] medianValues = tableEntry.InnerText.Split(';');

                                if (maxElement == 0)
                                {
                                    maxElement = medianValues.Length;
                                }

                                // Dictionary.Add throws when two columns resolve to the same
                                // display name. The catch then logs and rethrows.
                                dicArrayValueNode.Add(colName, medianValues);
                                dicArrayValueNodeType.Add(colName, vtype_Field);
                            }
                            
                            if (dicArrayValueNode.Count > 0)
                            {
                                // Each pass prints one group: one name/value row per column that
                                // has a value at this index, followed by a separator line.
                                for (int indexMedianValues = 0; indexMedianValues < maxElement; indexMedianValues++)
                                {
                                    foreach (string keyName in dicArrayValueNode.Keys)
                                    {
                                        if (indexMedianValues < dicArrayValueNode[keyName].Length)
                                        {
                                            colValue = AlertDetailsTools.GetSingleFormattedValue(dicArrayValueNode[keyName][indexMedianValues], dicArrayValueNodeType[keyName]);
                                            
                                            // The value template is set to 14 cm and restored
                                            // after the row, and its height is what moves posy.
                                            // This keeps the row spacing tied to that template.
                                            SizeU locationTmp = textBoxAVal03.Size;

                                            textBoxAVal03.Size = new SizeU(new Unit(14, UnitType.Cm), textBoxAVal03.Height);
                                            double locTBTWith = textBoxAVal02.Width.Value;

                                            double locTBTCol01 = textBoxACol01.Width.Value;

                                                // For this layout the name box is narrowed to 4.18
                                                // cm and the value box widened to 10.5 cm. The value
                                                // is drawn 2 cm left of its template x, and both
                                                // sizes are restored right after.
                                                textBoxACol01.Size = new SizeU(Unit.Cm(4.18), textBoxACol01.Height);
                                                textBoxAVal02.Size = new SizeU(Unit.Cm(10.5), textBoxAVal02.Height);
                                                double padded = textBoxAVal02.Location.X.Value - 2;
                                                CommonGraphic.DrawSimpleTextBox(textBoxACol01, targetPanel, keyName, ref posy);
                                                CommonGraphic.DrawSimpleTextBox(textBoxAVal02, targetPanel, colValue, ref posy, ref padded);
                                                textBoxAVal02.Size = new SizeU(Unit.Cm(locTBTWith), textBoxAVal02.Height);
                                                textBoxACol01.Size = new SizeU(Unit.Cm(locTBTCol01), textBoxACol01.Height);

                                            posy += textBoxAVal03.Height.Value + 0.1;

                                            textBoxAVal03.Size = locationTmp;
                                        }
                                    }

                                    // Each separator is a new Shape that copies the template
                                    // line's type, size and colour, placed at the template's x and
                                    // the current posy.
                                    Telerik.Reporting.Shape altLine = new Telerik.Reporting.Shape()
                                    {
                                        Location = new Telerik.Reporting.Drawing.PointU(new Unit(shapeLine.Location.X.Value, UnitType.Cm), new Unit(posy, UnitType.Cm)),
                                        ShapeType = shapeLine.ShapeType,
                                        Size = shapeLine.Size,
                                        Style = { Color = shapeLine.Style.Color }
                                    };
                                    targetPanel.Items.Add(altLine);

                                    // Leaves the separator's height plus the usual gap before the
                                    // next group.
                                    posy += shapeLine.Height.Value + 0.1;
                                }
                              }
                            // Extra spacing after the whole list.
                            posy += textBoxAVal03.Height.Value + 0.1;
                        }

                        // The formula path is null for version 1.0 and empty for unknown versions,
                        // so only version 2.0 reaches this step.
                        if (!string.IsNullOrEmpty(valueFormulaEntryXPath))
                        {
                            valueFormulaElement = doc.SelectSingleNode(valueFormulaEntryXPath);
                            if (valueFormulaElement != null && !string.IsNullOrEmpty(valueFormulaElement.InnerText))
                            {
                                formulaValue = valueFormulaElement.InnerText;
                                // The line reads "<translated m_property_<name>>: <formula text>",
                                // and an empty formula element draws nothing.
                                result = string.Format("{0}: {1}",
                                                       Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey(string.Format("m_property_{0}", boPropertyDefinition.Name)),
                                                       formulaValue
                                                      );
                                CommonGraphic.DrawSimpleTextBox(textBoxFormula, targetPanel, result, ref posy);
                                posy += textBoxFormula.Height.Value + 0.1;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged at DEBUG only, then rethrown so the caller sees the failure.
                TraceLog.Append(Severity.DEBUG, ex);
                throw;
            }
            finally
            {
                // Runs on success, early return and failure alike, and logs the elapsed seconds
                // since the method began.
                TraceLog.Append(Severity.DEBUG,
                                @"Generated alert details for {0} in {1:#0.00} s.",
                                boPropertyDefinition.Name,
                                (DateTime.Now - now).TotalSeconds
                               );
            }
        }

        /// <summary>
        /// Draws the full detail blocks for a table of alerts. It first takes the named template
        /// items out of the panel, then for each alert row draws that alert's XML details when
        /// individual scores are requested, and its sub-alerts' details when calculated-risk
        /// details are requested. Progress is reported through the optional worker with the alert
        /// name as user state.
        /// </summary>
        public void BuildDataFullAlertDynamic(
                System.Data.DataTable dtAlerts,
                ref Panel itemSubDetailSection,
                ref double posy,
                List<optReportSection> listOfContracts, 
                BOEntity boEntity,
                BackgroundWorker worker = null)
        {
            // Fresh boxes serve as fallbacks, so any template the panel lacks is still a usable
            // object.
            Telerik.Reporting.TextBox textBoxATitle01 = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxADescription = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxFormula = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxASubTitle = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxACol01 = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxACol02 = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxAVal01 = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxAVal02 = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxACol03 = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxACol04 = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxACol05 = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxACol06 = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxACol07 = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxAVal03 = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxAVal04 = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxAVal05 = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxAVal06 = new Telerik.Reporting.TextBox();
            Telerik.Reporting.TextBox textBoxAVal07 = new Telerik.Reporting.TextBox();
            Telerik.Reporting.Shape shapeLine = new Telerik.Reporting.Shape();

            // Matching is by exact item name. The text box named "textBoxAFormula" feeds the
            // textBoxFormula variable.
            foreach (ReportItemBase image in itemSubDetailSection.Items)
            {
                if (image.Name == "textBoxATitle01")
                {
                    textBoxATitle01 = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxADescription")
                {
                    textBoxADescription = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxAFormula")
                {
                    textBoxFormula = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxASubTitle")
                {
                    textBoxASubTitle = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxACol01")
                {
                    textBoxACol01 = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxACol02")
                {
                    textBoxACol02 = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxAVal01")
                {
                    textBoxAVal01 = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxAVal02")
                {
                    textBoxAVal02 = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxACol03")
                {
                    textBoxACol03 = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxACol04")
                {
                    textBoxACol04 = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxACol05")
                {
                    textBoxACol05 = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxACol06")
                {
                    textBoxACol06 = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxACol07")
                {
                    textBoxACol07 = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxAVal03")
                {
                    textBoxAVal03 = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxAVal04")
                {
                    textBoxAVal04 = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxAVal05")
                {
                    textBoxAVal05 = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxAVal06")
                {
                    textBoxAVal06 = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "textBoxAVal07")
                {
                    textBoxAVal07 = (Telerik.Reporting.TextBox)image;
                }
                if (image.Name == "shapeLine")
                {
                    shapeLine = (Telerik.Reporting.Shape)image;
                }
            }

            // Removal happens after the loop because the collection is being enumerated inside it.
            // Removing the templates means only the placed copies appear in the output, not the
            // templates at their design positions.
            itemSubDetailSection.Items.Remove(textBoxATitle01);
            itemSubDetailSection.Items.Remove(textBoxADescription);
            itemSubDetailSection.Items.Remove(textBoxFormula);
            itemSubDetailSection.Items.Remove(textBoxASubTitle);
            itemSubDetailSection.Items.Remove(textBoxACol01);
            itemSubDetailSection.Items.Remove(textBoxACol02);
            itemSubDetailSection.Items.Remove(textBoxAVal01);
            itemSubDetailSection.Items.Remove(textBoxAVal02);
            itemSubDetailSection.Items.Remove(textBoxACol03);
            itemSubDetailSection.Items.Remove(textBoxACol04);
            itemSubDetailSection.Items.Remove(textBoxACol05);
            itemSubDetailSection.Items.Remove(textBoxACol06);
            itemSubDetailSection.Items.Remove(textBoxACol07);
            itemSubDetailSection.Items.Remove(textBoxAVal03);
            itemSubDetailSection.Items.Remove(textBoxAVal04);
            itemSubDetailSection.Items.Remove(textBoxAVal05);
            itemSubDetailSection.Items.Remove(textBoxAVal06);
            itemSubDetailSection.Items.Remove(textBoxAVal07);
            itemSubDetailSection.Items.Remove(shapeLine);

            // A posy of zero means nothing has been placed yet, so drawing starts at the title
            // template's own y.
            if (posy == 0)
            {
                posy = textBoxATitle01.Location.Y.Value;
            }

            // Each flag turns on if its section appears anywhere in the list; order and duplicates
            // in the list do not matter.
            bool displayIndividuals = false, displayIndics = false, displayScore = false;
            foreach (optReportSection contrats in listOfContracts)
            {
                if (contrats == optReportSection.individualscorespercat) displayIndividuals = true;
                if (contrats == optReportSection.detailsofriskindicator) displayIndics = true;
                if (contrats == optReportSection.detailscalculatedrisk) displayScore = true;
            }

            float percentProgress = 0;
            int itemIndex = 0;

             foreach (DataRow row in dtAlerts.Rows)
             {
                 itemIndex += 1;

                 string alertName = row["alertName"].ToString();
                 if (worker != null)
                 {
                    // The multiplication is done in float before the division. Example: the 3rd of
                    // 8 rows gives 37.5, which is reported as 37.
                    percentProgress = (float)itemIndex * 100 / dtAlerts.Rows.Count;
                    worker.ReportProgress((int)percentProgress, alertName);
                 }
                              
                 if (displayIndividuals)
                 {
                    // The definition is looked up by the alert name before the "<name>_XML"
                    // property is checked.
                    BOPropertyDef boPropDef = boEntity.Type.Properties[alertName];
                    string attributeName = string.Format("{0}_XML", alertName);
                    // When the alert has no XML property, or that property has no loaded value,
                    // continue skips the whole row, including its sub-alerts below.
                    if (!boEntity.Type.Properties.ContainsKey(attributeName)) continue;
                    string attributeXmlContent = boEntity.HasPropertyValue(attributeName) ? (string)boEntity[attributeName] : null;
                    if (attributeXmlContent == null)
                    {
                       TraceLog.Append(Severity.WARN, "Failed to find content for alert \"{0}\", property not loaded!", attributeName);
                       continue;
                    }
                    this.BuildHtmlReportAlertDetailsWithTelerik(
                       attributeXmlContent,
                       boPropDef,
                       itemSubDetailSection,
                       textBoxATitle01,
                       textBoxADescription,
                       textBoxFormula,
                       textBoxASubTitle,
                       textBoxACol01,
                       textBoxACol02,
                       textBoxAVal01,
                       textBoxAVal02,
                       textBoxACol03,
                       textBoxACol04,
                       textBoxACol05,
                       textBoxACol06,
                       textBoxACol07,
                       textBoxAVal03,
                       textBoxAVal04,
                       textBoxAVal05,
                       textBoxAVal06,
                       textBoxAVal07,
                       shapeLine,
                       ref posy
                    );
                 }

                // A subalerts value that is DBNull or not a DataTable fails the type test, so that
                // row has no sub-alert blocks.
                if (displayScore && row["subalerts"] is DataTable)
                    {
                        DataTable SubAlerts = (DataTable)row["subalerts"];
                        foreach (DataRow row0 in SubAlerts.Rows)
                        {
                            string subalertName = row0["alertName"].ToString();
                            string subalertValue = row0["alertValue"].ToString();
                            string subalertMaxValue = row0["alertMax"].ToString();
                            double subalertNorm = Convert.ToDouble(row0["alertNorm"]);

                            bool displaySubLine = true;
                            // With risk-indicator details on, a sub-alert is shown only when its
                            // value is at least 75% of its maximum. Example: value 6 of max 8 is
                            // 75% and is shown. A maximum of zero or below, or a number that
                            // cannot be parsed, leaves the percentage at 0 and hides it.
                            if (displayIndics)
                            { 
                                double alertMax = 0, alertValue = 0;
                                if (row0["alertMax"] != null) Double.TryParse(row0["alertMax"].ToString(), out alertMax);
                                if (row0["alertValue"] != null) Double.TryParse(row0["alertValue"].ToString(), out alertValue);
                                double percentage = 0;
                                if (alertMax > 0)
                                {
                                    percentage = (100.0 / alertMax) * alertValue;
                                }
                                if (percentage >= 75) displaySubLine = true; else displaySubLine = false;
                            }

                            if (displaySubLine)
                            {
                                BOPropertyDef boPropDef = boEntity.Type.Properties[subalertName];
                                string attributeName = string.Format("{0}_XML", subalertName);
                                string attributeXmlContent = boEntity.HasPropertyValue(attributeName) ? (string)boEntity[attributeName] : null;
                                // Here a missing or empty XML value skips only this sub-alert, not
                                // the rest of the parent row.
                                if (string.IsNullOrEmpty(attributeXmlContent))
                                {
                                    TraceLog.Append(Severity.WARN, "Failed to find content for sub-alert \"{0}\", property not loaded!", attributeName);
                                    continue;
                                }
                                this.BuildHtmlReportAlertDetailsWithTelerik(
                                   attributeXmlContent,
                                   boPropDef,
                                   itemSubDetailSection,
                                   textBoxATitle01,
                                   textBoxADescription,
                                   textBoxFormula,
                                   textBoxASubTitle,
                                   textBoxACol01,
                                   textBoxACol02,
                                   textBoxAVal01,
                                   textBoxAVal02,
                                   textBoxACol03,
                                   textBoxACol04,
                                   textBoxACol05,
                                   textBoxACol06,
                                   textBoxACol07,
                                   textBoxAVal03,
                                   textBoxAVal04,
                                   textBoxAVal05,
                                   textBoxAVal06,
                                   textBoxAVal07,
                                   shapeLine,
                                   ref posy
                                );
                            }
                        }
                 }
             }
        }

        /// <summary>
        /// Draws the summary list: one line per alert with its translated name, "value/max" text
        /// and norm. Below each alert it can draw a line for each of its sub-alerts. DrawSubLine
        /// receives posy by value, so this method moves posy itself after each line.
        /// </summary>
        public void BuildDataAlertDynamic(
               System.Data.DataTable dtAlerts, 
               Telerik.Reporting.Shape circleAlert,
               Telerik.Reporting.TextBox textBoxMainAlert,
               Telerik.Reporting.TextBox textBoxMainScore,
               Telerik.Reporting.Shape circleSubAlert,
               Telerik.Reporting.TextBox textBoxSubAlert,
               Telerik.Reporting.TextBox textBoxSubScore,
               Telerik.Reporting.Panel itemSubDetailSection,
               ref double posy, 
               List<optReportSection> listOfContracts,
               BackgroundWorker worker = null)
        {
            // Only two of the sections matter here; any other entries in the list are ignored.
            bool displayIndividuals = false, displayIndics = false;
            foreach (optReportSection contrats in listOfContracts)
            {
                if (contrats == optReportSection.individualscorespercat) displayIndividuals = true;
                if (contrats == optReportSection.detailsofriskindicator) displayIndics = true;
            }

             foreach (DataRow row in dtAlerts.Rows)
             {
                string alertName = row["alertName"].ToString();
                string alertDisplayName = Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey(string.Format("m_property_{0}", alertName));
                string alertValue = row["alertValue"].ToString();
                string alertMax = row["alertMax"].ToString();
                double alertNorm = Convert.ToDouble(row["alertNorm"]);

                // The display name is the translation of "m_property_<alertName>", and the score
                // text joins the raw value and maximum strings with "/".
                CommonGraphic.DrawSubLine(circleAlert, textBoxMainAlert, textBoxMainScore, itemSubDetailSection, alertDisplayName, alertValue + "/" + alertMax, alertNorm, posy);
                posy += textBoxMainAlert.Height.Value + 0.1;

                // Sub-alerts are drawn only when individual scores are requested and the row holds
                // a DataTable; DBNull is ruled out by IsNull.
                if (displayIndividuals && row["subalerts"]!=null)
                {
                    if (!row.IsNull("subalerts") && row["subalerts"] is DataTable)
                       foreach (DataRow row0 in ((DataTable)row["subalerts"]).Rows)
                       {
                        string subalertName = row0["alertName"].ToString();
                        string subalertDisplayName = Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey(string.Format("m_property_{0}",subalertName));
                        string subalertValue = row0["alertValue"].ToString();
                        string subalertMaxValue = row0["alertMax"].ToString();
                        double subalertNorm = Convert.ToDouble(row0["alertNorm"]);

                        bool displaySubLine = true;
                        // Uses the same 75%-of-maximum filter as the full report. Without
                        // risk-indicator details every sub-alert line is drawn.
                        if (displayIndics)
                        {
                            double subMax = 0, subValue = 0;
                            if (row0["alertMax"] != null) Double.TryParse(row0["alertMax"].ToString(), out subMax);
                            if (row0["alertValue"] != null) Double.TryParse(row0["alertValue"].ToString(), out subValue);
                            double percentage = 0;
                            if (subMax > 0)
                            {
                                percentage = (100.0 / subMax) * subValue;
                            }
                            if (percentage >= 75) displaySubLine = true; else displaySubLine = false;
                        }

                        if (displaySubLine)
                        {
                            CommonGraphic.DrawSubLine(circleSubAlert, textBoxSubAlert, textBoxSubScore, itemSubDetailSection, subalertDisplayName, subalertValue + "/" + subalertMaxValue, subalertNorm, posy);
                            // Sub-alert lines use a 0.02 gap instead of the 0.1 used after main
                            // lines, so they sit closer together.
                            posy += textBoxSubAlert.Height.Value + 0.02;
                        }
                    }
               }

            }
        }
    }
}
