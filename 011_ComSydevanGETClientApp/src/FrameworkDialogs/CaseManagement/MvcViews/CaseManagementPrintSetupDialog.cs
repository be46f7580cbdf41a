/*
 * Offers every part of the case report in a checked list, all ticked at first. When the dialog
 * closes with OK, it builds a CaseManagementPrintOptions with a "True" entry for each ticked
 * part's key and stores it in Tag. When it closes any other way, Tag is left as it was.
 */
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews
{
    /// <summary>
    /// Lets the user choose what the case report prints. On OK, Tag holds the CaseManagementPrintOptions with
    /// one entry per part chosen (the report prints a part when the options contain its key).
    /// </summary>
    public class CaseManagementPrintSetupDialog : Form
    {
        /// <summary>
        /// The order of this array is the order of the list on screen.
        /// </summary>
        private static readonly string[] Parts =
        {
            CaseManagementPrintOptions.ENABLE_CASE_DESCRIPTION, CaseManagementPrintOptions.ENABLE_CASE_HISTORY,
            CaseManagementPrintOptions.ENABLE_ALL_STATUS_CHANGES, CaseManagementPrintOptions.ENABLE_ALL_COMMENTS,
            CaseManagementPrintOptions.ENABLE_ALL_LINKS, CaseManagementPrintOptions.ENABLE_ALL_DESCRIPTION_CHANGES
        };

        private readonly CheckedListBox lstParts = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public CaseManagementPrintSetupDialog()
        {
            Size = new Size(320, 260);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = _T("m_cmPrintSetup");
            foreach (string part in Parts)
            {
                // Each item shows the translation of "m_cmPrint_" plus its key and starts ticked.
                lstParts.Items.Add(new KeyValuePair(part, _T("m_cmPrint_" + part)), true);
            }
            Button btnOk = new Button { Dock = DockStyle.Bottom, Text = _T("m_ok"), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Dock = DockStyle.Bottom, Text = _T("m_cancel"), DialogResult = DialogResult.Cancel };
            // Controls added later are docked first, so btnCancel sits at the very bottom with
            // btnOk above it, and the Fill list takes the remaining space.
            Controls.AddRange(new Control[] { lstParts, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            FormClosing += (s, e) =>
            {
                // Cancel, Esc or the close box skip the options, leaving Tag untouched.
                if (DialogResult != DialogResult.OK)
                    return;
                CaseManagementPrintOptions options = new CaseManagementPrintOptions();
                foreach (KeyValuePair item in lstParts.CheckedItems)
                {
                    // true.ToString() gives "True". Unticked parts get no entry at all, which is
                    // how the report knows to leave them out.
                    options[item.Key] = true.ToString();
                }
                Tag = options;
            };
        }

        private static string _T(string key)
        {
            return TranslationDictionary.TranslateKey(key);
        }

        /// <summary>
        /// A part of the report: its options key, shown by its translated name.
        /// </summary>
        private sealed class KeyValuePair
        {
            public readonly string Key;
            private readonly string _text;

            public KeyValuePair(string key, string text)
            {
                Key = key;
                _text = text;
            }

            public override string ToString()
            {
                return _text;
            }
        }
    }
}
