/*
 * Exercises the program's exporters through IExporter: Make creates one by reflection, Set writes
 * its parameters by name, and TwoCompanies supplies the items. Each test exports into a
 * MemoryStream and reads the bytes back as text, a table or XML to check the format.
 * ExportQuotaTests signs a user in against the test server and drives the export wizard's quota
 * step until it shows its warning. ExportTests shares the "Resources" collection, so its tests
 * never run alongside other classes in that collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.Wizard;
using Com.Sydevan.GET.ExportLayer;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.BusinessLayer;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.ClientControls
{
    // Mono loads the preserialized resources' reader badly when another thread loads resources at the same time.
    [CollectionDefinition("Resources", DisableParallelization = true)]
    public class ResourcesCollection { }

    /// <summary>
    /// Joining the "Resources" collection serialises these tests with every other class that names
    /// it, such as the export layer tests.
    /// </summary>
    [Collection("Resources")]
    public class ExportTests
    {
        // The exporters are internal to the program, so they are made by reflection and driven through IExporter.
        /// <summary>One of the program's exporters, by its class name.</summary>
        internal static IExporter Make(string name)
        {
            // The assembly is reached through a public client type, and the internal exporter is
            // then looked up by its full name. Passing true lets CreateInstance use a non-public
            // constructor. An unknown name makes GetType return null, and CreateInstance then
            // throws.
            var asm = typeof(Com.Sydevan.GET.ClientApp.ECAS.v2.EcasIdentity).Assembly;
            return (IExporter)Activator.CreateInstance(asm.GetType("Com.Sydevan.GET.ClientApp.Export." + name), true);
        }

        static void Set(object o, string prop, object value)
        {
            // A property name that does not exist leaves p null, and SetValue then throws.
            var p = o.GetType().GetProperty(prop);
            // Enum properties take the member's name as a string, for example "Pipe", and parse
            // it. Any other value is set unchanged, so it must already have the property's type.
            p.SetValue(o, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, (string)value) : value);
        }

        static BOList TwoCompanies()
        {
            // The companies have IDs 1 and 2. The second name carries a non-ASCII letter, which
            // checks that the output is real UTF-8.
            return new BOList(new BO[] { TestDictionary.NewCompany(1, "Acme", 1), TestDictionary.NewCompany(2, "Zéta", 2) });
        }

        [Fact]
        public void SeparatedFieldsExporterWritesTwoRowsWithTheGivenSeparatorInUtf8()
        {
            var exporter = Make("SeparatedFieldsExporter");
            // Pipe is the separator and Lf the line ending, so every row is joined by '|' and ends
            // in a bare '\n'.
            Set(exporter.Parameters, "Separator", "Pipe");
            Set(exporter.Parameters, "LineFeedMode", "Lf");
            // Only Name is chosen. The exporter adds the ID column before it, as the expected
            // header shows.
            exporter.SetItems(TwoCompanies(), new[] { TestDictionary.Company.Properties["Name"] }, null, null);
            var ms = new MemoryStream();
            exporter.Export(ms);

            // Decoding without a byte order mark and then trimming one lets the test pass whether
            // or not the exporter writes a BOM.
            string text = new UTF8Encoding(false).GetString(ms.ToArray()).TrimStart('\uFEFF');
            // The header holds the columns' keys. The IDs are written bare and the string values
            // in double quotes.
            Assert.Equal("m_BOID|m_property_Name\n1|\"Acme\"\n2|\"Zéta\"\n", text);
        }

        [Fact]
        public void TextExporterTableHasTheChosenColumnsOnly()
        {
            var exporter = Make("TextExporter");
            // GenericTable asks for a ruled text table rather than another text layout.
            exporter.ExportType = ExportTypeEnum.GenericTable;
            exporter.SetItems(TwoCompanies(), new[] { TestDictionary.Company.Properties["Name"] }, null, null);
            var ms = new MemoryStream();
            exporter.Export(ms);

            // Splitting on both line endings and dropping empty entries makes the check ignore the
            // line-ending style and a trailing newline.
            string[] lines = Encoding.UTF8.GetString(ms.ToArray()).TrimStart('\uFEFF').Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            // one column, the property chosen, whatever the items carry
            string rule = "+-----------------+";
            // The rule is 17 dashes wide: the 15-character header plus one space on each side. The
            // shorter names are padded to the same width.
            Assert.Equal(new[] { rule, "| m_property_Name |", rule, "| Acme            |", rule, "| Zéta            |", rule }, lines);
        }

        [Fact]
        public void XmlExporterOutputReadsBackAsTwoEntitiesWithTheirProperties()
        {
            var exporter = Make("XmlExporter");
            exporter.SetItems(TwoCompanies(), new[] { TestDictionary.Company.Properties["Name"] }, null, null);
            var ms = new MemoryStream();
            exporter.Export(ms);

            var doc = new XmlDocument();
            // The export leaves ms positioned at its end, so the document is loaded from a fresh
            // stream over its bytes, read from the start.
            doc.Load(new MemoryStream(ms.ToArray()));
            var entities = doc.DocumentElement.ChildNodes.OfType<XmlElement>().ToList();
            // The root element's size attribute carries the number of exported entities, here 2.
            Assert.Equal("2", doc.DocumentElement.GetAttribute("size"));
            // Each entity element's first child holds the chosen property's value, in the order
            // the items were given.
            Assert.Equal(new[] { "Acme", "Zéta" }, entities.Select(e => e.FirstChild.InnerText));
            Assert.Equal(new[] { "Company", "Company" }, entities.Select(e => e.GetAttribute("type")));
        }

        [Fact]
        public void TheExportPropertyTreeShowsItsBoxesUntickedTickedAndHalfTicked()
        {
            // The tree is a private field, so it is read by reflection from a freshly constructed
            // control.
            TreeView tree = (TreeView)typeof(PropertyTreeControl).GetField("treeCategories", Reflect.Any).GetValue(new PropertyTreeControl());
            // the middle of each state's box: blank, the tick, the half-ticked square
            Assert.Equal(3, tree.StateImageList.Images.Cast<System.Drawing.Bitmap>().Select(b => b.GetPixel(8, 8)).Distinct().Count());
        }
    }

    /// <summary>
    /// Joining the "GETServer" collection and taking the server fixture in the constructor makes
    /// these tests run with the test server up and never in parallel with other server tests.
    /// </summary>
    [Collection("GETServer")]
    public class ExportQuotaTests
    {
        public ExportQuotaTests(StandIn server)
        {
        }

        [Fact]
        public void AnExportOfMoreRecordsThanTheUsersQuotaIsRefused()
        {
            // Disconnecting first drops any session another test left open, so the sign-in starts
            // clean.
            Messaging.Disconnect();
            Assert.True(Messaging.Authenticate("bruno", "bruno-pass", false).Succeeded);
            // The dictionary and the window settings are loaded before the wizard step, which
            // reads them when it loads.
            Messaging.CheckDictionary();
            Windows.SignedIn.LoadWindowSettings();
            // the export wizard's step that asks for the quota, on five companies (bruno may export three)
            ExportData data = new ExportData(new BOList());
            // Five selected companies, IDs 1 to 5, are more than the user's quota allows.
            data.SelectedItems.AddRange(Enumerable.Range(1, 5).Select(id => (BO)new BOEntity(BODictionary.GetEntityDef("Company"), id)));
            // The wizard step is internal, so it is created by reflection with its non-public
            // constructor and then handed the export data.
            UserControl step = (UserControl)Activator.CreateInstance(typeof(IWizardPanel).Assembly.GetType("Com.Sydevan.GET.ClientApp.FrameworkDialogs.ExportWizard.ExportControlsPanel"), true);
            ((IWizardPanel)step).InitializeData(data);
            // told stays null if the load shows no box, and the final assertion then fails.
            string told = null;
            // Answering runs the load handler and passes each box it shows to the callback. The
            // callback records the box's text and answers OK.
            Windows.SignedIn.Answering(box =>
            {
                told = box.Text;
                box.DialogResult = DialogResult.OK;
            }, () => Reflect.Call(step, "ExportControlsPanel_Load", null, EventArgs.Empty));
            // Disconnecting again leaves no session behind for the tests that follow.
            Messaging.Disconnect();
            Assert.Equal(Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey("m_QuotaWarningTitle"), told);
        }
    }
}
