using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Attributes;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ConfigurationLayer;
using Telerik.WinControls.UI;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    /// <summary>
    /// Represent a class that motive the UI logic for the Create Case Window
    /// </summary>
    public partial class CaseManagementCreateCaseView : GETEntityWindow, ICmCreateCaseView
    {
        /// <summary>
        /// Assigned only through SetController. If the controller was never set,
        /// buttonAddCase_Click throws on its first use, and that exception ends up in the catch
        /// block.
        /// </summary>
        private CaseManagementCreateCaseController _caseManagementController;

        /// <summary>
        /// Gets or sets the current case case.
        /// </summary>
        /// <value>
        /// The current case manaagement case.
        /// </value>
        public CmCase cmCase { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CaseManagementCreateCaseView" /> class.
        /// </summary>
        public CaseManagementCreateCaseView()
        {
            this.InitializeComponent();
        }

        #region UI Initialization methods
        /// <summary>
        /// Initializes the controls.
        /// </summary>
        protected void InitializeControls()
        {
            // These lines overwrite the designer placeholder texts ("m_TitleFieldRequired",
            // "m_DescriptionFieldRequired"), so both boxes start out empty. Otherwise the
            // placeholder would count as valid input.
            this.textCaseTitle.Text = String.Empty;
            this.textDescription.Text = String.Empty;
            this.textCaseStatus.Text = _T("m_CaseStatusUnassigned");

            // If Entity is null, the type and target boxes stay empty, and buttonAddCase_Click
            // refuses to save.
            if (Entity != null)
            {
                this.textCaseType.Text = Entity.TypeName;
                this.textTargetName.Text = Entity.DisplayName;
            }

            // The button starts disabled because both fields are empty. Only the TextChanged and
            // Validated handlers enable it again.
            this.buttonAddCase.Enabled = false;
        }

        /// <summary>
        /// Initializes the events.
        /// </summary>
        protected void InitializeEvents()
        {
            this.textDescription.Validated += new EventHandler(textDescription_Validated);
            this.textCaseTitle.Validated += new EventHandler(textCaseTitle_Validated);
            this.textCaseTitle.TextChanged += new EventHandler(textCaseTitle_TextChanged);
            this.textDescription.TextChanged += new EventHandler(textDescription_TextChanged);
            this.FormClosing += new FormClosingEventHandler(CaseManagementCreateCaseView_FormClosing);
        }

        /// <summary>
        /// Event Handler for closing the view
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs" /> instance containing the event data.</param>
        private void CaseManagementCreateCaseView_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        #endregion UI Initialization methods

        #region Events

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.textCaseTitle.Text = String.Empty;
            this.textDescription.Text = String.Empty;
            // DialogResult is set before Close, so the caller sees Cancel rather than the default
            // result.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Handles the Click event of the buttonAddCase control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void buttonAddCase_Click(object sender, EventArgs e)
        {
            try
            {
                // This check runs again at click time, because the button state only reflects the
                // last text event. It is looser than the IsCase...Filled properties: it checks
                // only for empty text, not for letters or digits or the length limits.
                if ((Entity == null) || (string.IsNullOrEmpty(textCaseTitle.Text)) || (string.IsNullOrEmpty(textDescription.Text)))
                {
                    GETMessageBox.Show(TranslationDictionary.TranslateKey("m_defErrContact"), null, false);
                    return;
                }
                
                _caseManagementController.BoEntity = Entity;
                _caseManagementController.CaseTitle = this.textCaseTitle.Text;
                _caseManagementController.CaseDescription = this.textDescription.Text;

                // DialogResult becomes OK only when Save returns without throwing. After a failure
                // the dialog stays open, with no OK result.
                _caseManagementController.Save();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ManageExceptionDialogStatic(FindForm(), ex);
                return;
            }

            // This runs only on the success path, so the window stays open for the user to
            // correct input after an error.
            this.Close();
        }
        #endregion Events

        #region Manage UI state

        /// <summary>
        /// Handles the Load event of the CaseManagementCreateCaseView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void CaseManagementCreateCaseView_Load(object sender, EventArgs e)
        {
            // Translate runs before InitializeControls, because InitializeControls then replaces
            // the translated placeholder texts in the two input boxes. Events are wired last, so
            // clearing the text during initialization does not fire TextChanged or Validated.
            this.Translate();
            InitializeControls();
            InitializeEvents();
        }

        /// <summary>
        /// Enables the or disable the watermarking of the textbox
        /// </summary>
        /// <param name="src">The SRC.</param>
        /// <param name="activate">if set to <c>true</c> [enable].</param>
        /// <param name="defaulttext">The default text.</param>
        private void EnableTextboxWatermark(TextBox src, bool activate, string defaulttext)
        {
            // activate true clears the box and uses normal text colour. false shows defaulttext
            // greyed out as a hint.
            if (activate == true)
            {
                src.Text = "";
                src.ForeColor = SystemColors.WindowText;
            }
            else
            {
                src.Text = defaulttext;
                src.ForeColor = SystemColors.GrayText;
            }
        }

        /// <summary>
        /// Refreshes the char left description.
        /// </summary>
        /// <param name="reset">if set to <c>true</c> [reset].</param>
        private void RefreshCharLeftDescription(bool reset)
        {
            // reset shows the full MaxLength. Otherwise the count is MaxLength minus the current
            // length, for example 3000 - 120 = 2880.
            if (reset == true)
            {
                this.labelRemainCharacters.Text = _T("m_RemainingCharacteres") + ": " + textDescription.MaxLength;
            }
            else
            {
                int remainingCharacters = textDescription.MaxLength - textDescription.TextLength;
                this.labelRemainCharacters.Text = _T("m_RemainingCharacteres") + ": " + remainingCharacters;
            }
        }
        
        #endregion Manage UI state

        #region Refresh UI States

        /// <summary>
        /// Handles the TextChanged event of the textCaseTitle control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        void textCaseTitle_TextChanged(object sender, EventArgs e)
        {
            // The button needs both fields to be valid, so each field's handler checks the other
            // field too.
            this.buttonAddCase.Enabled = this.IsCaseTitleFilled && this.IsCaseDescriptionFilled;
        }

        /// <summary>
        /// Handles the TextChanged event of the textDescription control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        void textDescription_TextChanged(object sender, EventArgs e)
        {
            this.buttonAddCase.Enabled = this.IsCaseTitleFilled && this.IsCaseDescriptionFilled;
            // The remaining-character count is updated on every keystroke, but only for the
            // description.
            this.RefreshCharLeftDescription(false);
        }

        #endregion Refresh UI States

        /// <summary>
        /// Sets the controller.
        /// </summary>
        /// <param name="controller">The controller.</param>
        public void SetController(CaseManagementCreateCaseController controller)
        {
            _caseManagementController = controller;
        }

        #region View Status
        /// <summary>
        /// Determines whether [is case description filled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is case description filled]; otherwise, <c>false</c>.
        /// </value>
        private Boolean IsCaseDescriptionFilled
        {
            get
            {
                // A valid description has 1 to 3000 characters, at least one of them a letter or
                // digit. Text made only of spaces or punctuation, such as "---", is rejected. The
                // 3000 matches the designer MaxLength.
                if ((textDescription.Text.Length > 0)
                    && (textDescription.Text.Length <= 3000)
                    && textDescription.Text.ToCharArray().Any(x => char.IsLetterOrDigit(x)))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Determines whether [is case title filled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is case title filled]; otherwise, <c>false</c>.
        /// </value>
        private Boolean IsCaseTitleFilled
        {
            get
            {
                // The same rule as the description, with a limit of 100 that matches the title box
                // MaxLength.
                if ((textCaseTitle.Text.Length > 0)
                    && (textCaseTitle.Text.Length <= 100)
                    && textCaseTitle.Text.ToCharArray().Any(x => char.IsLetterOrDigit(x)))
                {
                    return true;
                }
                return false;
            }
        }

        #endregion View Status

        #region TextBoxes Validation Events

        /// <summary>
        /// Handles the Validated event of the textCaseTitle control for the final validation (when exited)
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        void textCaseTitle_Validated(object sender, EventArgs e)
        {
            this.buttonAddCase.Enabled = this.IsCaseTitleFilled && this.IsCaseDescriptionFilled;
            if (this.IsCaseTitleFilled)
            {
                // An empty string clears the error icon, and a non-empty string shows it.
                this.caseTitleErrorProvider.SetError(textCaseTitle, String.Empty);
            }
            else
            {
                this.caseTitleErrorProvider.SetError(textCaseTitle, _T("m_TitleFieldRequired"));
            }
        }

        /// <summary>
        /// Handles the Validated event of the textDescription control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        void textDescription_Validated(object sender, EventArgs e)
        {
            this.buttonAddCase.Enabled = this.IsCaseDescriptionFilled && this.IsCaseTitleFilled;
            // When the description is valid the label is reset to the full MaxLength, not the
            // actual remaining count. When it is invalid, the real remaining count is shown.
            this.RefreshCharLeftDescription(this.IsCaseDescriptionFilled);
            if (this.IsCaseDescriptionFilled)
            {
                this.caseDescriptionErrorProvider.SetError(textDescription, String.Empty);
            }
            else
            {
                this.caseDescriptionErrorProvider.SetError(textDescription, _T("m_DescriptionFieldRequired"));
            }
        }
        #endregion TextBoxes Validation Events


        /// <summary>
        /// Returns DialogResult.None without showing anything when warningLabel is null or empty.
        /// Otherwise the translated label is used as a format string, with formattedWarningMessage
        /// as argument {0}.
        /// </summary>
        public DialogResult SetWarningMessage(string warningLabel, string formattedWarningMessage)
        {
            DialogResult message = DialogResult.None;
            if (!String.IsNullOrEmpty(warningLabel))
            {
                message = GETMessageBox.Show(string.Format(TranslationDictionary.TranslateKey(warningLabel), formattedWarningMessage), null, false).Result;
            }

            return message;
        }
    }
}
