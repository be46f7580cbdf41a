/*
 * Registers the program's three exporters on an ExportData, picks CSV as the format, and checks
 * that the exporter chosen for it writes to a file only the selected item and only the chosen
 * property. The temporary file is deleted in finally.
 */
using System;
using System.IO;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ExportLayer;
using GET.Tests.BusinessLayer;
using GET.Tests.ClientControls;
using Xunit;

namespace GET.Tests.ExportLayer
{
    [Collection("Resources")]
    public class ExportLayerTests
    {
        // The program's exporters (internal to it), registered as its export wizard does.
        [Fact]
        public void TheChosenFormatsExporterWritesTheSelectedItemsOnly()
        {
            var bos = new BOList(new BO[] { TestDictionary.NewCompany(1, "Acme", 1), TestDictionary.NewCompany(2, "Zeta", 2) });
            var data = new ExportData(bos);
            foreach (string name in new[] { "TextExporter", "SeparatedFieldsExporter", "XmlExporter" })
                data.RegisterExporter(ExportTests.Make(name));
            // The format decides which registered exporter SelectedExporter returns. For CSV it is
            // the separated-fields one.
            data.ExportFormat = (short)ExportFormatEnum.CSVFile;
            // Only bos[1], the company with ID 2, is selected, so the other company must not
            // appear even though it is in the list.
            data.SelectedItems.Add(bos[1]);
            data.PropertiesToExport = new[] { TestDictionary.Company.Properties["Name"] };
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
            try
            {
                data.SelectedExporter.Export(path);
                // With no separator set, the fields are joined by ';'. ReadAllLines accepts either
                // line ending.
                Assert.Equal(new[] { "m_BOID;m_property_Name", "2;\"Zeta\"" }, File.ReadAllLines(path));
            }
            finally { File.Delete(path); }
        }
    }
}
