/*
 * A modal dialog with a checked list of every report section, all ticked at first, and OK and
 * Cancel buttons that close it with the matching DialogResult. The caller reads the ticked
 * sections back with getItemSelected after the dialog closes, and the ticks persist if the same
 * instance is shown again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientComponents.PrintableReports;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    /// <summary>
    /// Lets the user choose the sections of the printable report of an entity. The dialog keeps
    /// its choice between two uses.
    /// </summary>
    public class PrintReportDialog : Form
    {
        private readonly CheckedListBox _sections;

        public PrintReportDialog()
        {
            Text = TranslationDictionary.TranslateKey("m_ReportSections");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 260);

            _sections = new CheckedListBox();
            _sections.SetBounds(12, 12, 296, 200);
            _sections.CheckOnClick = true;
            _sections.FormattingEnabled = true;
            // The items are the enum values themselves; only their display text is translated,
            // under the key m_ReportSection_ followed by the value's name.
            _sections.Format += (s, e) => e.Value = TranslationDictionary.TranslateKey("m_ReportSection_" + e.ListItem);
            // Enum.GetValues returns the values ordered by their underlying numbers, which fixes
            // the list order.
            foreach (optReportSection section in Enum.GetValues(typeof(optReportSection)))
            {
                // Every section is printed unless the user unticks it.
                _sections.Items.Add(section, true);
            }

            Button ok = new Button();
            ok.Text = TranslationDictionary.TranslateKey("m_OK");
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(152, 224, 75, 24);
            Button cancel = new Button();
            cancel.Text = TranslationDictionary.TranslateKey("m_Cancel");
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(233, 224, 75, 24);
            // Enter triggers OK and Escape triggers Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { _sections, ok, cancel });
        }

        /// <summary>
        /// The sections ticked, in their order.
        /// </summary>
        public List<optReportSection> getItemSelected()
        {
            List<optReportSection> selected = new List<optReportSection>();
            // CheckedItems holds the enum values added in the constructor, in list order, so each
            // item casts straight back. The result is an empty list when nothing is ticked.
            foreach (object item in _sections.CheckedItems)
            {
                selected.Add((optReportSection)item);
            }
            return selected;
        }
    }
}
