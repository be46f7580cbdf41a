/*
 * Turns one entity into a Telerik report by loading its data through ReportData and then stacking
 * detail sections in a fixed order. Each section is a single panel built from named text boxes,
 * lines and circles laid out in centimetres. The small factory methods at the end set name,
 * position, size and font weight, and every width is derived from the fixed page width.
 * GenerateReport builds the DataSet first, since every builder reads from it, and it adds the
 * parties and details panels to the report before filling them. Neighbours asks Messaging once per
 * relation type that starts at the entity's type and reshapes the answers into tables.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Telerik.Reporting.Drawing.Shapes;

namespace Com.Sydevan.GET.ClientComponents.PrintableReports
{
    /// <summary>
    /// Builds the printable report of an entity: a title, the identification section (Signaletics
    /// of the report type's layout file), then for the chosen sections the involved parties,
    /// contracts and expenses, the alert scores and the details of each risk indicator. Each
    /// section is a panel holding the named template items that SectionTable and AlertsTable copy;
    /// progress goes to the worker.
    /// </summary>
    public class EnhancePrintable
    {
        /// <summary>
        /// All widths derive from this value; five equal columns, for example, are 15.92 / 5 =
        /// 3.184 cm each.
        /// </summary>
        private const double PageWidthCm = 15.92;

        /// <summary>
        /// Passed unchanged to ReportData, to the alert loading and to the value formatting in
        /// Neighbours, so it should be set before GenerateReport.
        /// </summary>
        public NumberFormatInfo NumberFormat { get; set; }

        public Report GenerateReport(string templateFile, BOEntity entity, string reportType, List<optReportSection> sections, BackgroundWorker worker)
        {
            Progress(worker, 0, "m_ReportLoadingData");
            // SetLocalDataSetFromBOEntity must run before Localdataset is read; the alert data
            // goes into that same DataSet, which later supplies the MainAlerts table.
            ReportData data = new ReportData(templateFile, entity, reportType, sections, NumberFormat);
            data.SetLocalDataSetFromBOEntity();
            DataSet ds = data.Localdataset;
            data.DataSetAlertFromXml(ds, entity, reportType, NumberFormat);

            Report report = new Report();
            report.Width = Unit.Cm(PageWidthCm);
            PageHeaderSection header = new PageHeaderSection();
            header.Height = Unit.Cm(1);
            // A bold 0.8 cm title with the entity's display name, inside the 1 cm header.
            header.Items.Add(Text("txtboxTitle", 0, 0, PageWidthCm, 0.8, true, entity.DisplayName));
            report.Items.Add(header);
            // AlertsTable measures the page less its header and footer
            report.Items.Add(new PageFooterSection { Height = Unit.Cm(1) });

            Progress(worker, 10, "m_ReportSignaletics");
            // Two label and value columns: the left label runs from 0 to 3.5 cm and its value from
            // 3.5 to 7.8 cm; the right label runs from 8 to 11.5 cm and its value from 11.5 to
            // 15.9 cm, inside the page width.
            Panel signaletics = Panel(
                Text("txtboxSubHeader", 0, 0, PageWidthCm, 0.6, true, null),
                Line("shapeunderline", 0, 0.6, PageWidthCm),
                Text("txtboxRefLabel", 0, 0.8, 3.5, 0.5, true, null),
                Text("txtboxRefValue", 3.5, 0.8, 4.3, 0.5, false, null),
                Text("txtboxRefLabelColRight", 8, 0.8, 3.5, 0.5, true, null),
                Text("txtboxRefValueColRight", 11.5, 0.8, 4.4, 0.5, false, null));
            new SectionTable().LoadDynamicSignaletics(reportType, ds, signaletics, entity);
            // Unlike the later panels, this one is added only after it has been filled.
            report.Items.Add(Section(signaletics));

            // One panel serves all three lists, and the section list is passed on with it to
            // LoadDynamicInvolvedParties.
            if (sections.Contains(optReportSection.involvedcompanies) || sections.Contains(optReportSection.listofcontracts) || sections.Contains(optReportSection.listofexpenses))
            {
                List<ReportItemBase> templates = new List<ReportItemBase>();
                // SectionTable draws the titles of the involved parties from 1 cm down.
                templates.Add(Text("textBoxSubTitle", 0, 0.5, PageWidthCm, 0.5, true, null));
                // The three column titles span 3.2 + 9 + 3.7 = 15.9 cm; the two value boxes reuse
                // the first two columns.
                templates.Add(Text("textBoxTitleCol01", 0, 0, 3.2, 0.5, true, null));
                templates.Add(Text("textBoxTitleCol02", 3.2, 0, 9, 0.5, true, null));
                templates.Add(Text("textBoxTitleCol03", 12.2, 0, 3.7, 0.5, true, null));
                templates.Add(Text("textBoxVal01", 0, 0, 3.2, 0.5, false, null));
                templates.Add(Text("textBoxVal02", 3.2, 0, 9, 0.5, false, null));
                // The score circle starts at 15 cm and ends at 15.35 cm, inside the page.
                templates.Add(Circle("circleScore", 15, 0, 0.35));
                for (int i = 1; i <= 5; i++)
                {
                    // Names are txtCol0 + i + 05, so i = 3 gives txtCol0305 at (3 - 1) × 3.184 =
                    // 6.368 cm, 3.184 cm wide.
                    templates.Add(Text("txtCol0" + i + "05", (i - 1) * PageWidthCm / 5, 0, PageWidthCm / 5, 0.5, true, null));
                    templates.Add(Text("txtVal0" + i + "05", (i - 1) * PageWidthCm / 5, 0, PageWidthCm / 5, 0.5, false, null));
                }
                // The font is small enough for the amounts in the 2.72 cm that SectionTable gives them.
                foreach (TextBox t in templates.OfType<TextBox>())
                    t.Style.Font.Size = Unit.Point(8);
                Panel parties = Panel(templates.ToArray());
                // The panel is in the report before it is filled: the expenses' page breaks are found from its report.
                report.Items.Add(Section(parties));
                // Neighbours runs here, one Messaging call per relation type, and only when one of
                // these sections was chosen.
                new SectionTable().LoadDynamicInvolvedParties(reportType, ds, Neighbours(entity), parties, entity, sections);
            }

            // Looked up by name and shared, together with one AlertsTable, by the scores and
            // details sections.
            DataTable alerts = ds.Tables["MainAlerts"];
            AlertsTable alertsTable = new AlertsTable();
            if (sections.Contains(optReportSection.projectoverallscores) || sections.Contains(optReportSection.individualscorespercat))
            {
                Progress(worker, 30, "m_ReportScores");
                // This title gets its text here, from the translated m_GlobalAlerts key, while the
                // other templates start empty.
                Panel scores = Panel(Text("txtboxScoresTitle", 0, 0, PageWidthCm, 0.6, true, TranslationDictionary.TranslateKey("m_GlobalAlerts")));
                // Rows start 0.8 cm down, just under the 0.6 cm title; posy is passed by
                // reference, so after the call it holds wherever the builder stopped.
                double posy = 0.8;
                // Main rows use a 0.5 cm circle at 0 with text from 0.7 cm; sub rows are indented,
                // with a 0.4 cm circle at 0.5 cm and text from 1.2 cm; both kinds put their score
                // at 12 cm.
                alertsTable.BuildDataAlertDynamic(alerts,
                    Circle("circleAlert", 0, 0, 0.5), Text("textBoxMainAlert", 0.7, 0, 11, 0.5, true, null), Text("textBoxMainScore", 12, 0, 3.9, 0.5, true, null),
                    Circle("circleSubAlert", 0.5, 0, 0.4), Text("textBoxSubAlert", 1.2, 0, 10.5, 0.5, false, null), Text("textBoxSubScore", 12, 0, 3.9, 0.5, false, null),
                    scores, ref posy, sections, worker);
                report.Items.Add(Section(scores));
            }
            if (sections.Contains(optReportSection.detailsofriskindicator))
            {
                Progress(worker, 60, "m_ReportAlertDetails");
                List<ReportItemBase> templates = new List<ReportItemBase>();
                templates.Add(Text("textBoxATitle01", 0, 0, PageWidthCm, 0.6, true, null));
                templates.Add(Text("textBoxADescription", 0, 0, PageWidthCm, 0.5, false, null));
                templates.Add(Text("textBoxAFormula", 0, 0, PageWidthCm, 0.5, false, null));
                templates.Add(Text("textBoxASubTitle", 0, 0, PageWidthCm, 0.5, true, null));
                for (int i = 1; i <= 7; i++)
                {
                    // Columns 1 and 2 take half the page each, 7.96 cm, with column 2 starting at
                    // 7.96 cm; columns 3 to 7 are 3.184 cm wide and all placed at 0.
                    double width = i <= 2 ? PageWidthCm / 2 : PageWidthCm / 5, left = i == 2 ? width : 0;
                    templates.Add(Text("textBoxACol0" + i, left, 0, width, 0.5, true, null));
                    templates.Add(Text("textBoxAVal0" + i, left, 0, width, 0.5, false, null));
                }
                templates.Add(Line("shapeLine", 0, 0, PageWidthCm));
                Panel details = Panel(templates.ToArray());
                // in the report before it is filled: page breaks are found from the panel's report
                report.Items.Add(Section(details));
                // Starts at the top of the details panel, which is itself passed by reference as
                // well.
                double posy = 0;
                alertsTable.BuildDataFullAlertDynamic(alerts, ref details, ref posy, sections, entity, worker);
            }
            // Reported last, after every chosen section has been built.
            Progress(worker, 100, "m_ReportDone");
            return report;
        }

        /// <summary>
        /// The entity's neighbours as SectionTable reads them: per relation from its type, a table
        /// named by the plural key of the other end's type (m_entity_Contract_p ...), with the other
        /// ends' names (AR_Name) and properties, each column's default value naming its property;
        /// after each table but the contracts', the table of those ends' overall alerts
        /// (AR_CPY_OverallAlert, "-" where their type has none).
        /// </summary>
        private DataSet Neighbours(BOEntity entity)
        {
            DataSet ds = new DataSet();
            // Only relation types whose source is the entity's own type are followed, with the
            // entity in the source role.
            foreach (BORelationDef rel in BODictionary.RelationTypes.Where(r => r.SrcType == entity.Type))
            {
                MessagingError error;
                // A null answer is replaced by an empty list, so the tables are still created,
                // with columns but no rows; all destination properties are requested.
                BORelationList relations = Messaging.GetNeighbours(rel, entity, BORole.Source, null, rel.DestType.Properties.Values, false, out error) ?? new BORelationList();
                BOPropertyDef alert;
                // alert stays null when the destination type has no such property, which selects
                // the fallbacks further down.
                rel.DestType.Properties.TryGetValue("AR_CPY_OverallAlert", out alert);
                // The table is added at once under a name built from the destination type, so each
                // destination type may appear in only one relation from this type; Tables.Add
                // throws DuplicateNameException on a repeated name.
                DataTable names = ds.Tables.Add("m_entity_" + rel.DestType.Name + "_p");
                // Built for every relation, for example
                // m_entity_Contract_p-alert-AR_CPY_OverallAlert, but added to the DataSet only for
                // the non-contract tables.
                DataTable alerts = new DataTable(names.TableName + "-alert-AR_CPY_OverallAlert");
                // AR_Name is the first column, so each row's values must start with the display
                // name.
                names.Columns.Add("AR_Name").DefaultValue = "AR_Name";
                foreach (BOPropertyDef p in rel.DestType.Properties.Values)
                    names.Columns.Add(p.Name).DefaultValue = p.Name;
                alerts.Columns.Add("alertValue");
                alerts.Columns.Add("alertNorm", typeof(double));
                foreach (BOEntity other in relations.Select(r => r.DestEntity))
                {
                    // Values follow the same Properties.Values order used to add the columns, so
                    // each formatted value lands in its property's column.
                    names.Rows.Add(new object[] { other.DisplayName }.Concat(rel.DestType.Properties.Values.Select(p => ReportData.FormatAutoBOObject(p.TypeDef, other[p.Name], p.TypeDef.IsWeight, NumberFormat))).ToArray());
                    // One alerts row per neighbour, in the same order as the names rows: the
                    // formatted and the normalized value, or - and NaN when the property is
                    // missing.
                    alerts.Rows.Add(alert == null ? "-" : alert.TypeDef.FormatValue(other[alert], NumberFormat), alert == null ? double.NaN : alert.TypeDef.NormalizeValue(other[alert]));
                }
                if (names.TableName != "m_entity_Contract_p")
                    ds.Tables.Add(alerts);
            }
            return ds;
        }

        private static void Progress(BackgroundWorker worker, int percent, string mnemonic)
        {
            // ReportProgress throws when the worker does not report progress, so both a null
            // worker and a worker with reporting off simply skip the update.
            if (worker != null && worker.WorkerReportsProgress)
                worker.ReportProgress(percent, TranslationDictionary.TranslateKey(mnemonic));
        }

        private static DetailSection Section(Panel panel)
        {
            DetailSection section = new DetailSection();
            // Section and panel both start 0.5 cm tall, whatever they will hold.
            section.Height = Unit.Cm(0.5);
            section.Items.Add(panel);
            return section;
        }

        private static Panel Panel(params ReportItemBase[] items)
        {
            Panel panel = new Panel();
            panel.Size = new SizeU(Unit.Cm(PageWidthCm), Unit.Cm(0.5));
            panel.Items.AddRange(items);
            return panel;
        }

        private static TextBox Text(string name, double left, double top, double width, double height, bool bold, string value)
        {
            TextBox t = new TextBox();
            t.Name = name;
            // A null value becomes an empty string, so templates start blank.
            t.Value = value ?? string.Empty;
            t.Location = new PointU(Unit.Cm(left), Unit.Cm(top));
            t.Size = new SizeU(Unit.Cm(width), Unit.Cm(height));
            t.Style.Font.Bold = bold;
            return t;
        }

        private static Shape Line(string name, double left, double top, double width)
        {
            Shape s = new Shape();
            s.Name = name;
            s.ShapeType = new LineShape(LineDirection.EW);
            s.Location = new PointU(Unit.Cm(left), Unit.Cm(top));
            s.Size = new SizeU(Unit.Cm(width), Unit.Cm(0.1));
            return s;
        }

        private static Shape Circle(string name, double left, double top, double size)
        {
            Shape s = new Shape();
            s.Name = name;
            s.Location = new PointU(Unit.Cm(left), Unit.Cm(top));
            s.Size = new SizeU(Unit.Cm(size), Unit.Cm(size));
            return s;
        }
    }
}
