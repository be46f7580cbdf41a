/*
 * Builds a throwaway client folder holding an empty settings file and a templates file, loads
 * ClientSettings from it, and renders a two-column DataGridView through the internal
 * HtmlConverter. The test then checks each row of the resulting HTML table, and the folder is
 * deleted in finally whether or not an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Com.Sydevan.GET.ClientApp.Config;
using Xunit;

namespace GET.Tests.ClientControls
{
    /// <summary>
    /// The collection keeps this test from running while other tests load or change ClientSettings.
    /// </summary>
    [Collection("ClientSettings users")]
    public class HtmlConverterTests
    {
        [Fact]
        public void GetHtmlTableRendersTitleHeaderAndTwoRows()
        {
            // The empty page points at the template folder named by UI.Templates.xml.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "config"));
            File.WriteAllText(Path.Combine(dir, "settings.xml"), "<Settings/>");
            File.WriteAllText(Path.Combine(dir, "config", "UI.Templates.xml"), "<Templates path=\"tpl\"/>");
            try
            {
                // The temp folder is passed for all three folder arguments, so every path the
                // settings resolve stays inside it.
                ClientSettings.Load(Path.Combine(dir, "settings.xml"), dir, dir, dir);
                // HtmlConverter and HtmlTableFormat are internal to the program: made by reflection.
                Assembly asm = typeof(Com.Sydevan.GET.ClientApp.ECAS.v2.EcasIdentity).Assembly;
                // The converter is built with "t" and null as its constructor arguments. The
                // NonPublic flag lets an internal constructor be used.
                object conv = Activator.CreateInstance(asm.GetType("Com.Sydevan.GET.ClientApp.Html.HtmlConverter"),
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { "t", null }, null);
                object fmt = Activator.CreateInstance(asm.GetType("Com.Sydevan.GET.ClientApp.Html.HtmlTableFormat"), true);
                // With AllowUserToAddRows false, the grid has no blank new-row that could become a
                // third data row.
                using (DataGridView view = new DataGridView { AllowUserToAddRows = false })
                {
                    view.Columns.Add("name", "Name");
                    view.Columns.Add("score", "Score");
                    view.Rows.Add("Acme", 3);
                    // The null first cell checks how an empty value is rendered.
                    view.Rows.Add(null, 7);

                    XmlElement table = (XmlElement)conv.GetType().GetMethod("GetHtmlTable").Invoke(conv, new object[] { fmt, view, "Companies" });

                    XmlNodeList rows = table.SelectNodes("tr");
                    // The table has four rows: the title, the header, and the two data rows.
                    Assert.Equal(4, rows.Count);
                    Assert.Equal("Companies", rows[0].InnerText);
                    // The title cell spans both columns; its colspan equals the grid's column
                    // count.
                    Assert.Equal("2", ((XmlElement)rows[0].FirstChild).GetAttribute("colspan"));
                    Assert.Equal(new[] { "Name", "Score" }, rows[1].ChildNodes.Cast<XmlNode>().Select(n => n.InnerText));
                    Assert.Equal(new[] { "Acme", "3" }, rows[2].ChildNodes.Cast<XmlNode>().Select(n => n.InnerText));
                    // A null cell is rendered as "-" and a number as its text.
                    Assert.Equal(new[] { "-", "7" }, rows[3].ChildNodes.Cast<XmlNode>().Select(n => n.InnerText));
                }
            }
            finally
            {
                // The folder is deleted recursively, together with the config subfolder.
                Directory.Delete(dir, true);
            }
        }
    }
}
