using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.Settings;
using Com.BelroNex.Elements;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    /// <summary>
    /// The user settings: one page per kind of setting, listed on the left. The pages change
    /// UserSettings as the user works; OK keeps and saves the changes, Cancel puts back the
    /// settings as they were when the dialog opened.
    /// </summary>
    public sealed class SettingsDialog : Form
    {
        private readonly ListBox listPages;
        private readonly Panel host;
        private readonly Button btnOk;
        private readonly Button btnCancel;
        private readonly Dictionary<SettingsDialogPanelsEnum, SettingsPanel> panels = new Dictionary<SettingsDialogPanelsEnum, SettingsPanel>();
        private bool committed;

        public SettingsDialog()
        {
            Text = TranslationDictionary.TranslateKey("m_Settings");
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(760, 520);

            listPages = new ListBox();
            listPages.SetBounds(8, 8, 180, 462);
            listPages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            // GeneralSettings and WindowsSettings open the same page: the general and window options.
            // The other pages follow the rights of their Settings menu items; the dashboard columns
            // page is there where its menu item is, when the dashboards come from the user's setting.
            bool settingsRight = Program.FnRights[EUFunctionsEnum.Settings, false];
            foreach (SettingsDialogPanelsEnum page in new[] { SettingsDialogPanelsEnum.WindowsSettings, SettingsDialogPanelsEnum.ColorsSettings,
                SettingsDialogPanelsEnum.TemplatesSettings, SettingsDialogPanelsEnum.LanguageSettings, SettingsDialogPanelsEnum.ColumnSettings,
                SettingsDialogPanelsEnum.DashboardColumnSettings })
                if (page == SettingsDialogPanelsEnum.WindowsSettings || settingsRight && (page != SettingsDialogPanelsEnum.DashboardColumnSettings
                    || Program.FnRights[EUFunctionsEnum.DashboardSettingsLevel, false] && DashboardsFromSettings))
                    listPages.Items.Add(new ComboBoxElement(TranslationDictionary.TranslateKey("m_" + page), page));
            listPages.SelectedIndexChanged += (s, e) => ShowPage((SettingsDialogPanelsEnum)((ComboBoxElement)listPages.SelectedItem).Value);
            Controls.Add(listPages);

            host = new Panel();
            host.SetBounds(196, 8, 556, 462);
            host.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(host);

            btnOk = new Button();
            btnOk.Text = TranslationDictionary.TranslateKey("m_OK");
            btnOk.SetBounds(566, 482, 88, 28);
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.Click += (s, e) => { Commit(); DialogResult = DialogResult.OK; };
            Controls.Add(btnOk);

            btnCancel = new Button();
            btnCancel.Text = TranslationDictionary.TranslateKey("m_Cancel");
            btnCancel.SetBounds(662, 482, 88, 28);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(btnCancel);

            AcceptButton = btnOk;
            CancelButton = btnCancel;

            UserSettings.Backup();
            listPages.SelectedIndex = 0;
        }

        /// <summary>
        /// Opens the dialog on the given page.
        /// </summary>
        public void PreselectOption(SettingsDialogPanelsEnum option)
        {
            if (option == SettingsDialogPanelsEnum.GeneralSettings)
                option = SettingsDialogPanelsEnum.WindowsSettings;
            for (int i = 0; i < listPages.Items.Count; i++)
            {
                if ((SettingsDialogPanelsEnum)((ComboBoxElement)listPages.Items[i]).Value == option)
                    listPages.SelectedIndex = i;
            }
        }

        /// <summary>
        /// Shows the page and hides the others: a page fills its lists when it first becomes visible.
        /// </summary>
        private void ShowPage(SettingsDialogPanelsEnum page)
        {
            SettingsPanel panel;
            if (!panels.TryGetValue(page, out panel))
            {
                panel = CreatePanel(page);
                panel.Dock = DockStyle.Fill;
                panel.Visible = false;
                panels.Add(page, panel);
                host.Controls.Add(panel);
            }
            foreach (SettingsPanel other in panels.Values)
                other.Visible = other == panel;
        }

        private static SettingsPanel CreatePanel(SettingsDialogPanelsEnum page)
        {
            switch (page)
            {
                case SettingsDialogPanelsEnum.ColorsSettings: return new ColorSettingsPanel();
                case SettingsDialogPanelsEnum.TemplatesSettings: return new TemplatesSettingsPanel();
                case SettingsDialogPanelsEnum.LanguageSettings: return new LanguageSettingsPanel();
                case SettingsDialogPanelsEnum.ColumnSettings: return new ColumnSettingsPanel();
                case SettingsDialogPanelsEnum.DashboardColumnSettings: return new ColumnDashboardSettingsPanel(DashboardDescriptor.MenuDescriptors);
                default: return new WindowsSettingsPanel();
            }
        }

        /// <summary>
        /// Saves the settings as the pages left them, and puts them in the server's copy (saved on
        /// the server at sign-out). A page commits its last edit when it loses the focus, which the
        /// OK click has already done.
        /// </summary>
        private void Commit()
        {
            UserSettings.Commit();
            Messaging.SettingsData = UserSettings.ToSettingsData(Messaging.SettingsData);
            SettingsPanel columns;
            if (panels.TryGetValue(SettingsDialogPanelsEnum.DashboardColumnSettings, out columns))
                CommitDashboardColumns((ColumnDashboardSettingsPanel)columns);
            committed = true;
        }

        /// <summary>
        /// Whether the dashboards come from the user's setting Files.Dashboards rather than from the dashboards file
        /// (the frame then keeps the Dashboard columns menu item).
        /// </summary>
        private static bool DashboardsFromSettings
        {
            get { return !ClientSettings.ForceDashboardFileUse && Messaging.SettingsData != null && Messaging.SettingsData.HasKey(DashboardsKey); }
        }

        private const string DashboardsKey = "Files.Dashboards";

        /// <summary>
        /// Puts the columns chosen on the page in the dashboards and in their Properties in the setting they come from,
        /// in the user's settings too, which a later OK and the sign-out rebuild the server's copy from.
        /// </summary>
        private static void CommitDashboardColumns(ColumnDashboardSettingsPanel page)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Messaging.SettingsData[DashboardsKey].Value);
            foreach (DashboardDescriptor dashboard in DashboardDescriptor.MenuDescriptors.Where(d => d != DashboardDescriptor.SeparatorDescriptor))
            {
                List<BOColumnTag> chosen = page.SelectedColumnsFor(dashboard.Name).ToList();
                dashboard.DisplayColumns.Clear();
                chosen.ForEach(dashboard.DisplayColumns.Add);
                foreach (XmlElement properties in doc.DocumentElement.ChildNodes.OfType<XmlElement>().Where(e => e.GetAttribute("name") == dashboard.Name)
                    .SelectMany(e => e.ChildNodes.OfType<XmlElement>()).Where(e => e.LocalName == "Properties"))
                    properties.InnerText = string.Join(";", chosen.Select(c => (c.First ? "-" : "") + c.PropertyDef.Name));
            }
            Messaging.SettingsData.SetValue(DashboardsKey, doc.OuterXml);
            UserSettings.ForceSettingsData(Messaging.SettingsData, true);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Closing without OK undoes every change the pages made.
            if (!committed)
                UserSettings.Restore();
            base.OnFormClosed(e);
        }
    }
}
