/*
 * Collects a link and a description in a dialog and reports them back through the Link and
 * LinkDescription properties. Each text change refreshes that field's remaining-character label
 * and revalidates the field. OK stays enabled only while both urlIsValid and descriptionIsValid
 * are true. A link must parse as an absolute URI, and file URIs must also open for reading. The OK
 * click revalidates both fields, copies the texts to the properties, sets DialogResult to OK and
 * closes. Browse fills the link from a file dialog.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Controllers;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Views;
using Com.Sydevan.GET.ConfigurationLayer;
using Telerik.WinControls.UI;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;


namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews
{
    public partial class AddLinkView : GETWindow, ICmPopUpView
    {
        #region private members

        private IController _controller;
        /// <summary>
        /// Both flags start false, so OK stays disabled until each field has been validated at
        /// least once; each validator recomputes btnOk.Enabled from both flags.
        /// </summary>
        private bool urlIsValid;
        private bool descriptionIsValid;

        #endregion

        #region properties

        /// <summary>
        /// Get/set the result og this dialog
        /// </summary>
        public DialogResult Result { get; set; }

        /// <summary>
        /// Get/set the link
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Get/set the link description
        /// </summary>
        public string LinkDescription { get; set; }

        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public AddLinkView()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the counters replace the placeholder label texts;
            // with empty boxes they show 3000 for the description and 300 for the link.
            RefreshCharLeftDescription(txtLinkDesc.Name);
            RefreshCharLeftDescription(txtLink.Name);
        }
        /// <summary>
        /// Set the number of char left and show that 
        /// </summary>
        private void RefreshCharLeftDescription(string controlName)
        {
            // Picks the label by control name, and any other name leaves both labels unchanged;
            // for example, 10 characters in txtLink give 300 - 10 = 290 remaining.
            if (controlName.Equals(txtLinkDesc.Name))
            {
                lblRemainingChars.Text = _T("m_RemainingCharacteres") + ": " + (txtLinkDesc.MaxLength - txtLinkDesc.Text.Length).ToString();
            }
            else if (controlName.Equals(txtLink.Name))
            {
                lblRemCharsTwo.Text = _T("m_RemainingCharacteres") + ": " + (txtLink.MaxLength - txtLink.Text.Length).ToString();
            }
        }
        /// <summary>
        /// Event called when changing the link 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLink_TextChanged(object sender, EventArgs e)
        {
            RefreshCharLeftDescription(txtLink.Name);
            ValidateLink();
        }
        /// <summary>
        /// Event called when changing the link description
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLinkDesc_TextChanged(object sender, EventArgs e)
        {
            RefreshCharLeftDescription(txtLinkDesc.Name);
            ValidateLinkDesc();
        }
        /// <summary>
        /// Validate the introduce link
        /// </summary>
        /// <returns></returns>
        private bool ValidateLink()
        {
            // When the box is empty, urlIsValid is false, so the invalid branch below replaces
            // this message with m_invalidUri.
            if (String.IsNullOrEmpty(txtLink.Text))
            {
                txtLinkErr.SetError(txtLink, _T("m_linkReq"));
                urlIsValid = false;
            }
            else
            {
                Uri uriResult;
                // Only absolute URIs pass, so a relative path such as docs\a.txt fails, while a
                // rooted path such as C:\a.txt parses as a file URI. Non-file schemes such as http
                // are accepted on parsing alone.
                urlIsValid = Uri.TryCreate(txtLink.Text, UriKind.Absolute, out uriResult);
                if (urlIsValid && uriResult.IsFile)
                {
                    urlIsValid = true;
                    FileStream fs = null;
                    try
                    {
                        // Opening for read checks that the file exists and is accessible;
                        // missing-file and missing-directory errors derive from IOException and
                        // are caught, while other exception types are not caught here.
                        fs = File.Open(uriResult.LocalPath, FileMode.Open, FileAccess.Read);
                    }
                    catch (IOException)
                    {
                        urlIsValid = false;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        urlIsValid = false;
                    }
                    finally
                    {
                        // The stream only served the check, so it is released at once whether or
                        // not the open succeeded.
                        if (fs != null)
                        {
                            fs.Dispose();
                        }
                    }
                }

            }
            if (urlIsValid)
            {
                txtLink.ForeColor = System.Drawing.Color.Black;
                txtLinkErr.SetError(txtLink, String.Empty);
                // Link mirrors the text only while it is valid and is emptied otherwise.
                Link = txtLink.Text;
            }
            else
            {
                txtLink.ForeColor = System.Drawing.Color.Red;
                txtLinkErr.SetError(txtLink, _T("m_invalidUri"));
                Link = string.Empty;
            }

            btnOk.Enabled = urlIsValid && descriptionIsValid;

            return urlIsValid;
        }
        /// <summary>
        /// Validate the introduce link description
        /// </summary>
        /// <returns></returns>
        private bool ValidateLinkDesc()
        {
            // Only null or empty text fails, so a description of spaces alone counts as valid.
            if (String.IsNullOrEmpty(txtLinkDesc.Text))
            {
                txtLinkDescErr.SetError(txtLinkDesc, _T("m_linkDescReq"));
                descriptionIsValid = false;
            }
            else
            {
                txtLinkDescErr.SetError(txtLinkDesc, String.Empty);
                descriptionIsValid = true;
            }
            btnOk.Enabled = urlIsValid && descriptionIsValid;

            return descriptionIsValid;
        }

        #region ICmView Methods

        DialogResult ICmView.SetWarningMessage(string warningLabel, string formattedWarningMessage)
        {
            DialogResult res = DialogResult.None;

            if (string.IsNullOrEmpty(warningLabel))
            {
                return res;
            }

            // The translated label is used as a format string, with the message filling its
            // placeholders; an empty label returns None and shows no box.
            res = GETMessageBox.Show(string.Format(TranslationDictionary.TranslateKey(warningLabel), formattedWarningMessage), null, false).Result;

            return res;
        }
        /// <summary>
        /// Set the controller of this view
        /// </summary>
        /// <param name="controller"></param>
        public void SetController(IController controller)
        {
            // The cast throws InvalidCastException for any controller that is not a
            // CmPopUpController.
            _controller = (CmPopUpController)controller;
        }
        /// <summary>
        /// Set the read only state of this view
        /// </summary>
        /// <param name="val"></param>
        public void SetReadonlyState(bool val)
        {
            // Read-only mode also disables Browse, but OK keeps its validation-driven state.
            txtLink.ReadOnly = val;
            txtLinkDesc.ReadOnly = val;
            btnBrowse.Enabled = !val;
        }

        #endregion

        #region Eventhandlers

        /// <summary>
        /// Click event for the OK button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Both fields are rechecked in order, and a bad link returns before the description is
            // checked, leaving the dialog open.
            if (!ValidateLink())
                return;
            if (!ValidateLinkDesc())
                return;
            Link = txtLink.Text;
            LinkDescription = txtLinkDesc.Text;
            // The form's DialogResult is set here; the Result property is not set by this handler.
            DialogResult = DialogResult.OK;
            Close();            
        }

        /// <summary>
        /// Click event for the cancel button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Load event for this dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddLinkView_Load(object sender, EventArgs e)
        {
            // Translates the labels and title at load time and then centers the dialog on its
            // parent.
            Translate();

            lblLink.Text = _T("m_link");
            lblLinkDesc.Text = _T("m_linkDescription");

            this.Text = _T("m_linkWindow");

            this.CenterToParent();
        }

        /// <summary>
        /// Click event for teh Browse button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Cancelling the file dialog leaves the link unchanged; setting Text raises
            // txtLink_TextChanged, and ValidateLink then runs once more.
            if (DialogResult.OK !=openFileDialog1.ShowDialog())
                return;
            txtLink.Text = openFileDialog1.FileName;
            ValidateLink();
        }

        #endregion

  }
}
