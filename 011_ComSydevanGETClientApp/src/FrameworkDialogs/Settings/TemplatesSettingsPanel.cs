/*
 * Lists the report templates declared in the template definition XML: one row per template showing
 * its language code, file name, translated entity name and whether the file exists. The
 * constructor builds and scales the layout, adds a tooltip and translates labels, then the Load
 * handler fills the list.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Settings
{
    public sealed partial class TemplatesSettingsPanel : SettingsPanel
    {
        public TemplatesSettingsPanel()
        {
            InitializeComponent();
            FormScaleHelper.ApplyScale(this, new SizeF(96f, 96f), AutoScaleMode.Dpi);
            new ToolTip { IsBalloon = true, InitialDelay = 0 }.SetToolTip(this.btnSyncTemplates, "m_TT_SyncTemplates");
            Translate();
        }

        private void TemplatesSettingsPanel_Load(object sender, System.EventArgs e)
        {
            // When the definition file is missing the list simply stays empty.
            string path = ClientSettings.TemplatesDefinitionFileName;
            if (File.Exists(path))
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(path);

                // Template files are resolved against the root element's path attribute, relative
                // to the application folder; a missing attribute throws here.
                string reportsPath = Path.Combine(ClientSettings.ApplicationPath, xml.DocumentElement.Attributes["path"].Value);
                string langCode, file, entityName;
                ListViewItem lvi;

                foreach (XmlNode languageNode in xml.DocumentElement.GetElementsByTagName("Language"))
                {
                    langCode = languageNode.Attributes["code"].Value;
                    foreach (XmlNode templateNode in languageNode.ChildNodes)
                    {
                        // Skips whitespace, comments and other non-element children of a Language
                        // node.
                        if (templateNode.NodeType != XmlNodeType.Element)
                            continue;

                        entityName = templateNode.Attributes["object"].Value;
                        file = templateNode.InnerText;

                        lvi = new ListViewItem();
                        lvi.Text = langCode;
                        lvi.SubItems.Add(file);
                        lvi.SubItems.Add(TranslationDictionary.TranslateKey("m_entity_" + entityName));
                        // Y when the file is present in the resolved folder, otherwise N.
                        lvi.SubItems.Add(File.Exists(Path.Combine(reportsPath, file)) ? "Y" : "N");
                        this.lvTemplates.Items.Add(lvi);
                    }
                }
            }
        }
    }
}
