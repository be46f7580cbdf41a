/*
 * Runs the export wizard around one ExportData built from the given items, starting with
 * EntityListPanel. Every button click is forwarded to the panel being shown. That panel answers by
 * raising OperationDone with the button concerned, and OnOperationDone then shows its NextPanel or
 * PreviousPanel, or closes with OK or Cancel. ShowPanel moves the OperationDone subscription,
 * gives the data to each panel only the first time, places the panel in the host, and resets the
 * four buttons from the panel's flags and texts. Panels can also set button texts, enable buttons
 * and trigger them through the IWizardWrapper members.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.Wizard;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.ExportLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.ExportWizard
{
    /// <summary>
    /// The export wizard: hosts its panels one after the other (entities, properties, options,
    /// format and file, export) around one ExportData, with the Previous, Next, Finish and Cancel
    /// buttons that each panel asks for.
    /// </summary>
    public sealed class ExportWizardDialog : Form, IWizardWrapper
    {
        private readonly ExportData data;
        private readonly Panel host;
        private readonly Button btnPrevious;
        private readonly Button btnNext;
        private readonly Button btnFinish;
        private readonly Button btnCancel;
        /// <summary>
        /// Panels already given the data: a panel shown again through Previous keeps its state.
        /// </summary>
        private readonly HashSet<IWizardPanel> initialized = new HashSet<IWizardPanel>();
        /// <summary>
        /// Only this panel is subscribed to OperationDone; ShowPanel moves the subscription when
        /// the panel changes.
        /// </summary>
        private IWizardPanel current;

        public ExportWizardDialog(BOList items)
        {
            data = new ExportData(items);
            Text = TranslationDictionary.TranslateKey("m_ExportWizard");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(560, 440);

            host = new Panel();
            // The host covers the client area above the button row: 392 of the 440 pixels, with
            // the buttons at 404 and 26 high leaving a 10-pixel bottom margin.
            host.SetBounds(0, 0, 560, 392);
            host.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(host);

            // The left edges of 152, 252, 352 and 452 with width 96 leave 4-pixel gaps, and Cancel
            // ends at 548, 12 pixels from the 560-pixel right edge.
            btnPrevious = AddButton("m_Previous", 152);
            btnNext = AddButton("m_Next", 252);
            btnFinish = AddButton("m_Finish", 352);
            btnCancel = AddButton("m_Cancel", 452);
            // The lambdas read current when clicked, so they reach whichever panel is shown
            // without being rebound.
            btnPrevious.Click += (s, e) => current.OnPreviousButtonPressed(s, e);
            btnNext.Click += (s, e) => current.OnNextButtonPessed(s, e);
            btnFinish.Click += (s, e) => current.OnFinishButtonPressed(s, e);
            btnCancel.Click += (s, e) => current.OnCancelButtonPressed(s, e);

            ShowPanel(new EntityListPanel());
        }

        private Button AddButton(string key, int left)
        {
            Button b = new Button();
            b.SetBounds(left, 404, 96, 26);
            b.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // Tag keeps the translated default caption, which SetButton restores whenever a panel
            // gives no custom text.
            b.Tag = TranslationDictionary.TranslateKey(key);
            Controls.Add(b);
            return b;
        }

        /// <summary>
        /// The panel being shown.
        /// </summary>
        internal IWizardPanel CurrentPanel { get { return current; } }

        private void ShowPanel(IWizardPanel panel)
        {
            // A missing next or previous panel leaves the current one on screen.
            if (panel == null)
                return;
            // The old panel is unsubscribed, so a panel no longer shown cannot move the wizard.
            if (current != null)
                current.OperationDone -= OnOperationDone;
            // HashSet.Add returns false for a panel already present, so InitializeData runs only
            // on its first showing.
            if (initialized.Add(panel))
                panel.InitializeData(data);
            current = panel;
            current.OperationDone += OnOperationDone;

            Control c = (Control)panel;
            c.Dock = DockStyle.Fill;
            // Clear only detaches the previous panel without disposing it, so it can be shown
            // again through Previous.
            host.Controls.Clear();
            host.Controls.Add(c);

            SetButton(btnPrevious, panel.ShowPrevious, panel.CustomTextPrevious);
            SetButton(btnNext, panel.ShowNext, panel.CustomTextNext);
            SetButton(btnFinish, panel.ShowFinish, panel.CustomTextFinish);
            // Cancel always uses its default caption.
            SetButton(btnCancel, panel.ShowCancel, null);
            // Enter triggers Finish when it is shown, otherwise Next, otherwise nothing.
            AcceptButton = panel.ShowFinish ? btnFinish : panel.ShowNext ? btnNext : null;
        }

        private static void SetButton(Button b, bool visible, string customText)
        {
            b.Visible = visible;
            // Enabled is reset on every panel change, so a button disabled by an earlier panel
            // does not stay disabled.
            b.Enabled = true;
            b.Text = customText ?? (string)b.Tag;
        }

        private void OnOperationDone(object sender, WizardEventArgs e)
        {
            switch (e.Button)
            {
                case WizardButtonEnum.Next:
                    ShowPanel(current.NextPanel);
                    break;
                case WizardButtonEnum.Previous:
                    ShowPanel(current.PreviousPanel);
                    break;
                case WizardButtonEnum.Finish:
                    // Setting DialogResult on a modal form already ends ShowDialog with that
                    // result.
                    DialogResult = DialogResult.OK;
                    Close();
                    break;
                case WizardButtonEnum.Cancel:
                    DialogResult = DialogResult.Cancel;
                    Close();
                    break;
            }
        }

        #region IWizardWrapper Members
        public string DialogTitle
        {
            get { return Text; }
            set { Text = value; }
        }

        public string NextButtonText
        {
            get { return btnNext.Text; }
            set { btnNext.Text = value; }
        }

        public string PreviousButtonText
        {
            get { return btnPrevious.Text; }
            set { btnPrevious.Text = value; }
        }

        public string FinishButtonText
        {
            get { return btnFinish.Text; }
            set { btnFinish.Text = value; }
        }

        public bool NextButtonEnabled
        {
            get { return btnNext.Enabled; }
            set { btnNext.Enabled = value; }
        }

        public bool PreviousButtonenabled
        {
            get { return btnPrevious.Enabled; }
            set { btnPrevious.Enabled = value; }
        }

        public bool CancelButtonEnabled
        {
            get { return btnCancel.Enabled; }
            set { btnCancel.Enabled = value; }
        }

        public bool FinishButtonEnabled
        {
            get { return btnFinish.Enabled; }
            set { btnFinish.Enabled = value; }
        }

        /// <summary>
        /// These go through the button's Click, so the current panel handles them like a user's
        /// click. PerformClick does nothing while the button is hidden or disabled.
        /// </summary>
        public void RaiseCancelEvent()
        {
            btnCancel.PerformClick();
        }

        public void RaiseFinishedEvent()
        {
            btnFinish.PerformClick();
        }

        public void RaiseNextEvent()
        {
            btnNext.PerformClick();
        }

        public void RaisePreviousEvent()
        {
            btnPrevious.PerformClick();
        }
        #endregion
    }
}
