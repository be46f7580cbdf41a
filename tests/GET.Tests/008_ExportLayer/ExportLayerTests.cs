using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ExportLayer;
using GET.Tests.BusinessLayer;
using Xunit;

namespace GET.Tests.ExportLayer
{
    public class ExportLayerTests
    {
        /// <summary>Writes one tab-separated line per item, with the columns the export layer hands over.</summary>
        class LineExporter : ExporterBase<LineExporter.Params>
        {
            public class Params : IExportParams
            {
                public void SetDefaultValues() { }
                public bool IsValid() { return true; }
                public NumberFormatInfo NumberFormat { get; set; }
            }
            public override string Name { get { return "Lines"; } }
            public override string FileExtension { get { return "txt"; } }
            public override string FileDescription { get { return "Text"; } }
            public override short ExportFormat { get { return (short)ExportFormatEnum.TextFile; } }
            public override ExportTypeEnum[] AllowedExportTypes { get { return new[] { ExportTypeEnum.List }; } }
            public override bool AllowHybridExport { get { return false; } }
            public override bool AllowHybridExportForType(ExportTypeEnum type) { return false; }
            public override string TranslationPrefix { get { return "m_Lines"; } }
            protected override void DoExport(string path, BackgroundWorker worker)
            {
                File.WriteAllLines(path, Items.Select(bo => string.Join("\t", MainProperties.Select(p => bo[p.Name]))));
            }
        }

        [Fact]
        public void ExportOfTwoBOsToTextGivesBothRows()
        {
            var company = TestDictionary.Company;
            var bos = new BOList(new BO[] { TestDictionary.NewCompany(1, "Acme", 1), TestDictionary.NewCompany(2, "Zeta", 2) });
            var data = new ExportData(bos);
            data.RegisterExporter(new LineExporter());
            data.ExportFormat = (short)ExportFormatEnum.TextFile;
            data.SelectedItems.AddRange(bos);
            data.PropertiesToExport = new[] { company.Properties["Name"] };
            string path = Path.GetTempFileName();
            try
            {
                data.SelectedExporter.Export(path);
                Assert.Equal(new[] { "Acme", "Zeta" }, File.ReadAllLines(path));
            }
            finally { File.Delete(path); }
        }
    }
}
