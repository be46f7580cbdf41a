/*
 * Tests the printable-report code in four steps. SectionTable fills a panel with a record's
 * signaletics from a layout file, ReportTemplate reads cells and sections from such a file, and
 * AlertsTable draws an alerts table. Against the GETServer fixture, ReportData scores a project's
 * alerts and EnhancePrintable generates the full report. The first two tests write their layout
 * files to temporary paths and delete them in finally blocks. The last test copies the layout and
 * dashboards files that sit beside the tests into the paths ClientSettings gives.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientComponents.PrintableReports;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.BusinessLayer;
using GET.Tests.GETServer;
using Telerik.Reporting;
using Xunit;

namespace GET.Tests.ClientComponents
{
    /// <summary>Runs alone: it loads the process-wide client settings, which other tests read.</summary>
    [CollectionDefinition("ClientSettings users", DisableParallelization = true)]
    public class ClientSettingsUsers { }

    [Collection("ClientSettings users")]
    public class PrintableReportTests
    {
        [Fact]
        public void SignaleticsOfARecordAreDrawnOnTheReport()
        {
            // Names and values pair up by position, so the single row holds ProjectID P-42, MS BE
            // and the four amounts 1.00 to 4.00.
            string[] names = { "ProjectID", "MS", "ProjectIncome", "ProjectCost", "OtherContribution", "ECFinancialAssistance" };
            string[] values = { "P-42", "BE", "1.00", "2.00", "3.00", "4.00" };
            var signaletics = new DataTable("Signaletics");
            foreach (string n in names)
                signaletics.Columns.Add(n);
            signaletics.Rows.Add(values);
            var ds = new DataSet();
            ds.Tables.Add(signaletics);

            // A fresh random directory keeps this run's settings and layout files apart from those
            // of any other run.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "settings.xml"), "<Settings/>");
            // The layout lists the same six properties as the table's columns, each as a property
            // element under Signaletics.
            File.WriteAllText(Path.Combine(dir, "ProjectWindowReport.xml"), "<DetailScreen><Signaletics>" +
                string.Concat(names.Select(n => "<property name=\"" + n + "\"/>")) + "</Signaletics></DetailScreen>");
            try
            {
                // The same directory is passed for all three paths after the settings file, so
                // whichever of them the loader uses points at the files just written.
                ClientSettings.Load(Path.Combine(dir, "settings.xml"), dir, dir, dir);
                var panel = new Panel();
                // The panel starts with four text boxes under these names, and the final assertion
                // expects txtboxRefValue to have been removed once the signaletics are drawn.
                foreach (string n in new[] { "txtboxRefLabel", "txtboxRefValue", "txtboxRefLabelColRight", "txtboxRefValueColRight" })
                    panel.Items.Add(new TextBox { Name = n });
                // A rooted report type names the layout file directly.
                new SectionTable().LoadDynamicSignaletics(Path.Combine(dir, "Project"), ds, panel, null);

                List<string> drawn = panel.Items.OfType<TextBox>().Select(t => t.Value).ToList();
                Assert.Contains("P-42", drawn);
                Assert.Contains("BE", drawn);
                // OtherContribution's 3.00 is expected with an EUR suffix, while ProjectID and MS
                // come through unchanged.
                Assert.Contains("3.00 EUR", drawn);
                Assert.DoesNotContain(panel.Items, i => i.Name == "txtboxRefValue");
            }
            finally
            {
                // The recursive delete removes both written files along with the directory.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TemplateListsTheLayoutCellsAndRefusesUnknownProperties()
        {
            // GetTempFileName creates an empty file, which each WriteAllText below then
            // overwrites.
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "<DetailScreen><Signaletics><property name=\"Name\"/><placeholder/></Signaletics>" +
                    "<ExtraGroups><Group label=\"Money\"><property name=\"Turnover\" type=\"Alert\"/></Group></ExtraGroups></DetailScreen>");
                ReportTemplate t = ReportTemplate.LoadTemplate(file, TestDictionary.Company);
                // The placeholder element becomes the last signaletics cell, and the Alert type
                // attribute marks the group's single cell as an alert.
                Assert.Equal("Name", t.Signaletics.First().Property.Name);
                Assert.True(t.Signaletics.Last().IsPlaceholder);
                ReportTemplate.ReportTemplateSection money = t.Sections.Single();
                Assert.Equal("Money", money.Title);
                Assert.True(money.Cells.Single().IsAlert);

                File.WriteAllText(file, "<DetailScreen><Signaletics><property name=\"Nope\"/></Signaletics></DetailScreen>");
                // Assert.Throws matches the exact type, so for a property name the company
                // definition lacks, the loader must throw System.Exception itself, not a subclass.
                Assert.Throws<System.Exception>(() => ReportTemplate.LoadTemplate(file, TestDictionary.Company));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AnAlertsTableIsDrawnToItsLongestColumn()
        {
            var report = new Report();
            report.Items.Add(new PageHeaderSection());
            report.Items.Add(new PageFooterSection());
            var panel = new Panel();
            report.Items.Add(new DetailSection());
            // The detail section is the third item added, hence index 2; the panel inside it
            // receives the drawn table.
            report.Items[2].Items.Add(panel);
            // Eighteen text boxes fill the method's eighteen template parameters, passed in order
            // from t[0] to t[17].
            TextBox[] t = Enumerable.Range(0, 18).Select(i => new TextBox()).ToArray();
            double posy = 0;
            // a short column first, then a longer one
            new AlertsTable().BuildHtmlReportAlertDetailsWithTelerik("<Data version=\"2.0\"><Values><V n=\"Share\" mf=\"1\">half</V>" +
                "<V n=\"Country\" mf=\"1\">FR;BE;LU</V></Values></Data>", new BOPropertyDef("Turnover", new BOTypeDef("Amount", BOBaseTypeEnum.Float)),
                panel, t[0], t[1], t[2], t[3], t[4], t[5], t[6], t[7], t[8], t[9], t[10], t[11], t[12], t[13], t[14], t[15], t[16], t[17], new Shape(), ref posy);

            List<string> drawn = panel.Items.OfType<TextBox>().Select(x => x.Value).ToList();
            Assert.Contains("half", drawn);
            // Country's semicolon list gives three rows (FR, BE and LU) against Share's one, so
            // finding LU, its last item, shows the table ran to the longer column.
            Assert.Contains("LU", drawn);
        }
    }

    [Collection("GETServer")]
    public class ReportDataTests
    {
        /// <summary>
        /// xUnit hands the GETServer collection fixture to the constructor, and the test uses it to
        /// sign in.
        /// </summary>
        readonly StandIn server;

        public ReportDataTests(StandIn server)
        {
            this.server = server;
        }

        [Fact]
        public void AProjectsReportScoresItsAlertsOnTheScaleOfTheirTypeAndDetailsThem()
        {
            server.SignIn();
            Directory.CreateDirectory(ClientSettings.ReportsPath);
            // The target name is ReportsFileFormat with its asterisk replaced by the report type,
            // so a format of "*.xml" would give "Project.xml". Overwriting lets the test rerun.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", "ProjectWindowReport.xml"),
                Path.Combine(ClientSettings.ReportsPath, ClientSettings.ReportsFileFormat.Replace("*", "Project")), true);
            BOEntity project = new BOEntity(BODictionary.GetEntityDef("Project"), 13);
            // as EnhancePrintable.GenerateReport gathers the report's data
            ReportData data = new ReportData(null, project, "Project", new List<optReportSection>(), NumberFormatInfo.InvariantInfo);
            // SetLocalDataSetFromBOEntity must run first because it fills Localdataset, which
            // DataSetAlertFromXml receives. The MainAlerts table read next is then found there.
            data.SetLocalDataSetFromBOEntity();
            data.DataSetAlertFromXml(data.Localdataset, project, "Project", NumberFormatInfo.InvariantInfo);

            DataRow overall = data.Localdataset.Tables["MainAlerts"].Rows[0];
            // alertNorm is held as a string, so it is parsed before being compared with 0.42 to
            // three decimals.
            Assert.Equal(0.42, double.Parse((string)overall["alertNorm"]), 3);
            // the same alerts as the dashboards relate them, from the dashboards file: the user's settings hold none
            MessagingError err;
            // GetUserSettings must succeed before the dashboards file is copied into place; the
            // out error is not inspected.
            Assert.True(Messaging.GetUserSettings(out err));
            Directory.CreateDirectory(Path.GetDirectoryName(ClientSettings.DashboardsFile));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "Dashboards.xml"), ClientSettings.DashboardsFile, true);
            DataSet fromDashboards = new DataSet();
            // The non-public DataSetAlert overload is picked by its exact parameter list (DataSet,
            // BOEntity, NumberFormatInfo) and fills a new, empty DataSet, not Localdataset.
            typeof(ReportData).GetMethod("DataSetAlert", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(DataSet), typeof(BOEntity), typeof(NumberFormatInfo) }, null)
                .Invoke(data, new object[] { fromDashboards, project, NumberFormatInfo.InvariantInfo });
            // Here any MainAlerts row within 0.001 of 0.42 passes, not only the first row.
            Assert.Contains(fromDashboards.Tables["MainAlerts"].Rows.Cast<DataRow>(), r => Math.Abs(double.Parse((string)r["alertNorm"]) - 0.42) < 0.001);

            // and its details, with the scores per category, its beneficiaries and its contract, on the report the program makes
            Report report = new EnhancePrintable { NumberFormat = NumberFormatInfo.InvariantInfo }.GenerateReport(null, project, "Project", new List<optReportSection>
                { optReportSection.involvedcompanies, optReportSection.listofcontracts, optReportSection.individualscorespercat, optReportSection.detailsofriskindicator }, null);
            // Items flattens the report's tree, so text boxes nested at any depth in sections and
            // panels are all searched.
            List<string> texts = Items(report).OfType<TextBox>().Select(t => t.Value).ToList();
            Assert.Contains("55.00", texts);
            Assert.Contains("Corvalen Holding", texts);
            Assert.Contains("Quay wall works", texts);
        }

        static IEnumerable<ReportItemBase> Items(ReportItemBase item)
        {
            // Walks depth first, each child followed by its own descendants; the item passed in is
            // not itself included.
            return item.Items.SelectMany(i => new[] { i }.Concat(Items(i)));
        }
    }
}
