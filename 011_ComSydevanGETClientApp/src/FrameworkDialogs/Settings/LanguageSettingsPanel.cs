/*
 * Lists the selectable languages as radio buttons and stores the one the user confirms. On Load,
 * FindDictionaries gets the languages from the server when server translations are enabled, or
 * else from dictionary XML files in the UI files directory. It then adds one button per language
 * to the flow panel and checks the button for the current user language. Checking a different
 * button asks for confirmation. Yes saves the code to UserSettings and sets SettingsChanged, while
 * No checks the previous button again. _selectedLgCode holds the last confirmed code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.Other;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.MessagingLayer;
using System.IO;
using System.Xml;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Settings
{
    /// <summary>
    /// A settings panel to select software language.
    /// </summary>
    /// <remarks>
    /// The panel shows all available languages, either provided by the server
    /// or found as dictionary files on local disk.
    /// </remarks>
    public sealed partial class LanguageSettingsPanel : SettingsPanel
    {
        public LanguageSettingsPanel()
        {
            InitializeComponent();
            FormScaleHelper.ApplyScale(this, new SizeF(96f, 96f), AutoScaleMode.Dpi);
            Translate();
            // Starting from the stored code means that FindDictionaries checking the current
            // language's button is seen as no change, so no confirmation is asked then.
            _selectedLgCode = UserSettings.LanguageCode;
        }

        private string _selectedLgCode;
        /// <summary>
        /// Returns the language code of the language selection.
        /// </summary>
        public string SelectedLanguageCode { get { return _selectedLgCode; } }

        private void LanguageSettingsPanel_Load(object sender, EventArgs e)
        {
            XmlDocument xdoc = new XmlDocument();

            string path = ClientSettings.UIFilesDirectory;
            string name = ClientSettings.DictionaryMask;
            labelSearchPath.Text = Path.Combine(path, name);
            // Each template replaces the '*' in the mask, so a mask "lang_*.xml" is searched as
            // "lang_??.xml" and then "lang_??-??.xml", with '?' as a file-name wildcard.
            var cnt = FindDictionaries(path, name, "??", "??-??");
        }

        private int FindDictionaries(string path, string name, params string[] replaceTemplates)
        {
            IEnumerable<Language> languages = null;
            if (ClientSettings.EnableServerTranslations)
            {
                // The disk search path means nothing when languages come from the server, so its
                // label is hidden.
                labelSearchPath.Visible = false;
                languages = this.GetServerBasedLanguages();
            }
            else
            {
                languages = this.GetFileBasedLanguages(path, name, replaceTemplates);
            }

            int cnt = 0;
            // A null result adds no buttons and returns 0. The file-based sequence is lazy, so the
            // disk is read only by the loop below.
            if (languages == null)
                return 0;

            RadioButton sel = null;
            foreach (Language lang in languages)
            {
                cnt++;
                RadioButton cb = new RadioButton();
                cb.AutoSize = true;
                cb.Padding = new Padding(3, 3, 3, 3);
                // Names beginning with "m_" are translation keys and are shown translated; other
                // names are shown as given, e.g. "[de] ????-??-?? German".
                cb.Text = string.Format("[{0}] {1}", lang.Code, lang.Name.StartsWith("m_") ? _T(lang.Name) : lang.Name);
                cb.Tag = lang.Code;
                cb.CheckedChanged += new EventHandler(cbLanguage_CheckedChanged);
                // The code match ignores case; if several languages match, the last one wins.
                if (lang.Code.ToLower() == UserSettings.LanguageCode.ToLower())
                    sel = cb;
                fpLanguages.Controls.Add(cb);
            }
            // The button is checked only after the loop, so the change handler sees every button
            // when it runs.
            if (sel != null)
                sel.Checked = true;

            return cnt;
        }

        private IEnumerable<Language> GetFileBasedLanguages(string path, string name, string[] replaceTemplates)
        {
            XmlDocument xdoc = new XmlDocument();
            // With no resolver, external DTDs or entities named in a dictionary file are not
            // fetched.
            xdoc.XmlResolver = null;

            // One XmlDocument is reused, and each Load replaces its content.
            foreach (string template in replaceTemplates)
            {
                string pattern = name.Replace("*", template);
                foreach (string file in Directory.GetFiles(path, pattern))
                {
                    try
                    {
                        xdoc.Load(file);
                    }
                    catch (XmlException ex)
                    {
                        // A file that is not well-formed XML is logged and skipped, so one bad
                        // dictionary does not hide the others.
                        TraceLog.Append(Severity.ERROR, "Failed to load dictionary file {0}", file);
                        TraceLog.Append(Severity.ERROR, ex);
                        continue;
                    }
                    string code = xdoc.DocumentElement.Attributes["language"].Value;
                    string version = xdoc.DocumentElement.Attributes["version"].Value;
                    // The "published" and "comment" attributes are optional. The display name is
                    // "date comment", with a '?' placeholder date when no date is given.
                    string date = xdoc.DocumentElement.Attributes["published"] != null ?
                        xdoc.DocumentElement.Attributes["published"].Value : "????-??-??";
                    string comment;
                    if (xdoc.DocumentElement.Attributes["comment"] != null)
                        comment = xdoc.DocumentElement.Attributes["comment"].Value;
                    else
                        comment = string.Empty;

                    yield return new Language(code, string.Format("{0} {1}", date, comment));
                }
            }
        }
        private IEnumerable<Language> GetServerBasedLanguages()
        {
            MessagingError error;
            IEnumerable<Language> languages = Messaging.GetAvailableLanguages(out error);
            // The error is shown to the user, but the result is still returned; a null result is
            // handled by FindDictionaries.
            if (error.Status != ResponseStatus.OK)
                GETWindow.ManageMessagingErrorStatic(this.ParentForm, error, error.ExtraValue);
            return languages;
        }

        private void cbLanguage_CheckedChanged(object sender, EventArgs e)
        {
            // The handler runs for each button whose state flips, so it looks for the button that
            // is checked now instead of using sender. If no button is checked, lgCode stays null.
            string lgCode = null;
            foreach (Control ctrl in fpLanguages.Controls)
                if (ctrl is RadioButton)
                {
                    RadioButton rb = ctrl as RadioButton;
                    if (rb.Checked)
                        lgCode = rb.Tag as string;
                }

            // When the checked code already equals the confirmed one, as after the rollback on No,
            // nothing is asked.
            if (lgCode != _selectedLgCode)
            {
                UpdateLanguageCode(lgCode);
            }
        }

        private void UpdateLanguageCode(string lgCode)
        {
            var result = GETMessageBox.Show(_T("m_ConfirmLangChangeTitle"), _T("m_ConfirmLangChangeMessage"),
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                UserSettings.LanguageCode = lgCode;
                _selectedLgCode = lgCode;
                // SettingsChanged tells the hosting settings dialog that this panel has a change
                // to keep.
                this.SettingsChanged = true;
            }
            else
            {
                // No keeps the language: its button is checked again.
                foreach (RadioButton rb in fpLanguages.Controls.OfType<RadioButton>())
                    if (rb.Tag as string == _selectedLgCode)
                        rb.Checked = true;
            }
        }
    }
}
