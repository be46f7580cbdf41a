/*
 * Runs a modal dialog that asks for a link and a description of it, and returns both to the
 * caller. The static Show builds the form, sets its caption, prompt, default description and
 * length limit, waits on ShowDialog and, only on OK, hands back what the OK handler copied into
 * Link and LinkDescription. While the user types, the TextChanged and Validated handlers re-run
 * the two validity checks, which enable or disable OK, refresh the remaining-character labels and
 * set or clear the error icons. The view interfaces add a translated warning box and a slot for
 * the pop-up controller.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Controllers;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Views;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.CustomControls
{
	internal sealed partial class CmTextInputBoxAddLink : GETWindow, ICmPopUpView, ICmView
	{
		/// <summary>
		/// Set only through ICmPopUpView.SetController; nothing else in this class reads it.
		/// </summary>
		private CmPopUpController _controller;

		/// <summary>
		/// Filled from the link box by btnOk_Click just before the dialog closes, so Show can read
		/// it after ShowDialog returns.
		/// </summary>
		public string Link { get; set; }

		public string LinkDescription { get; set; }

	    public CmTextInputBoxAddLink()
		{
		    InitializeComponent();

            // Translate clears both text boxes, so any default text must be set after the
            // constructor, as Show does.
            Translate();

            // Must be subscribed before ContentText is first set, since its setter raises the
            // event without a null check and would throw otherwise.
            ContentTextChanged += OnContentTextChanged;

            DialogResult = DialogResult.None;

	        txtRichInput.Focus();
        }

        private event EventHandler ContentTextChanged;

		/// <summary>
		/// Setting this replaces the description label and resizes the form to fit the new text
		/// through OnContentTextChanged.
		/// </summary>
		public string ContentText
        {
            get { return lblDescription.Text; }
            set
            {
                lblDescription.Text = value;
// ReSharper disable once PossibleNullReferenceException
                ContentTextChanged(this, new EventArgs());
            }
        }

		public bool MaKeVisibleLinkControlControls { get; set; }

		public int MaxTextLength
		{
			get { return txtDescription.MaxLength; }
			set { txtDescription.MaxLength = value; }
		}

		/// <summary>
		/// Hides the form's own Text, so inside this class Text means the description box; the
		/// window caption is reached through Title.
		/// </summary>
		public string Text
		{
			get { return txtDescription.Text; }
			set { txtDescription.Text = value; }
		}

	    public string Title
	    {
	        get { return base.Text; }
	        set { base.Text = value; }
	    }

	    private bool IsInputDescriptionFilled
	    {
	        // True for 1 to 3000 characters with at least one letter or digit; for example three
	        // spaces fail, while a single a passes.
	        get { return (txtDescription.Text.Length > 0 && txtDescription.Text.Length <= 3000) && txtDescription.Text.ToCharArray().Any(x => Char.IsLetterOrDigit(x)); }
	    }

	    private bool IsInputRichTextCorrectlyFilled
	    {
	        // Adds the URI check to the same length-and-character rule, with an upper bound of
	        // 500.
	        get { return (txtRichInput.Text.Length > 0 && txtRichInput.Text.Length <= 500) && txtRichInput.Text.ToCharArray().Any(x => Char.IsLetterOrDigit(x)) && isValidUri(); }
	    }

	    public static DialogResult Show(Form parent, bool multiLine, string title, string contentText, string defaulttext, int maxlen, bool onmouse, out string linkValue,out string linkDescription)
		{
		    var msg = new CmTextInputBoxAddLink();
		    msg.Title = title;
			msg.ContentText = contentText;
            msg.Text = defaulttext;
            linkValue = string.Empty;
            linkDescription = string.Empty;
			// Written to the description box's MaxLength, which also sets the starting value shown
			// by the remaining-characters label.
			msg.MaxTextLength = maxlen;

			// Places the dialog's top-left corner at the cursor instead of centring it on the
			// parent.
			if (onmouse)
			{
				msg.StartPosition = FormStartPosition.Manual;
				msg.Location = MousePosition;
			}

			DialogResult result = msg.ShowDialog(parent);

		    if (result == DialogResult.OK)
		    {
		        linkValue = msg.Link;
		        linkDescription = msg.LinkDescription;
		    }

			return result;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
        
		private void btnOk_Click(object sender, EventArgs e)
		{
            Link = txtRichInput.Text;
            LinkDescription = txtDescription.Text;
			DialogResult = DialogResult.OK;
            Close();
		}

		private void CmTextInputBox_Load(object sender, EventArgs e)
		{
			// OK starts disabled; only the TextChanged and Validated handlers turn it on once the
			// checks pass.
			btnOk.Enabled = false;
		}

		private void Translate()
		{
            lblLink.Text = _T("m_link");
            lblDescription.Text = _T("m_linkDescription");
            lblRemainingChars.Text = _T("m_RemainingCharacters");
            lblRemCharsTwo.Text = _T("m_RemainingCharacters");
            txtDescription.Text = string.Empty;
            txtRichInput.Text = string.Empty;

            ToolTipText = _T("m_addLinkTitle");
            // Resolves to this class's Text property, so the translated string goes into the
            // description box, not the caption.
            Text = _T("m_linkWindow");
		}

        private void OnContentTextChanged(object sender, EventArgs e)
        {
            // Adjust the size of the control and the size of the form based on the text
            string descriptionText = lblDescription.Text;
            if (!string.IsNullOrEmpty(descriptionText))
            {
                lblDescription.Visible = true;
                // Height grows or shrinks by the difference between the measured text height and
                // the label's current height; for example, a 13-pixel label whose text measures 39
                // pixels at its width adds 26 pixels to the form.
                int lblHeight = lblDescription.Height;
                int lblWidth = lblDescription.Width;

                using (Graphics gr = CreateGraphics())
                {
                    var rc = gr.MeasureString(descriptionText, lblDescription.Font, lblWidth);
                    Height += (int)rc.Height - lblHeight;
                }
            }
            else
            {
                lblDescription.Visible = true;
                // Empty prompt text takes a fixed 20 pixels off the form height.
                Height -= 20;
            }
        }


        /// <summary>
        /// With reset the label shows the full MaxLength; otherwise MaxLength minus the current
        /// length, so 12 typed characters against 3000 show 2988. The name picks which box and
        /// label are used.
        /// </summary>
        private void RefreshCharLeftDescription(bool reset, string controlName)
        {
            // first control
            if (controlName.Equals(txtDescription.Name))
            {
                if (reset)
                {
                    lblRemainingChars.Text = _T("m_RemainingCharacteres") + ": " + txtDescription.MaxLength;
                    return;
                }

                int remaining = txtDescription.MaxLength - txtDescription.TextLength;

                lblRemainingChars.Text = _T("m_RemainingCharacteres") + ": " + remaining;

            }
            // second control
            if (controlName.Equals(txtRichInput.Name))
            {
                if (reset)
                {
                    lblRemCharsTwo.Text = _T("m_RemainingCharacteres") + ": " + txtRichInput.MaxLength;
                    return;
                }

                int remaining = txtRichInput.MaxLength - txtRichInput.TextLength;

                lblRemCharsTwo.Text = _T("m_RemainingCharacteres") + ": " + remaining;

            }
        }

		private void txtInput_TextChanged(object sender, EventArgs e)
		{
            // While the link box is hidden, only the description has to pass.
            btnOk.Enabled = IsInputDescriptionFilled && (!txtRichInput.Visible || IsInputRichTextCorrectlyFilled);
            RefreshCharLeftDescription(false, txtDescription.Name);
		}

		private void txtInput_Validated(object sender, EventArgs e)
		{
			btnOk.Enabled = IsInputDescriptionFilled && (!txtRichInput.Visible || IsInputRichTextCorrectlyFilled);
            // Passes the fill check as reset, so a filled description shows the full limit and an
            // unfilled one shows the remaining count.
            RefreshCharLeftDescription(IsInputDescriptionFilled, txtDescription.Name);
            
            if (IsInputDescriptionFilled)
            {
                txtInputErrorProvider.SetError(txtDescription, string.Empty);
            }
            else
            {
                txtInputErrorProvider.SetError(txtDescription, _T("m_linkDescReq"));
            }

		}

        private void txtRichInput_TextChanged(object sender, EventArgs e)
        {
            // OK follows link validity here, together with the description check.
            btnOk.Enabled = IsInputRichTextCorrectlyFilled && IsInputDescriptionFilled;
            RefreshCharLeftDescription(false, txtRichInput.Name);

            if (IsInputRichTextCorrectlyFilled)
            {
                txtRichInputErrorProvider.SetError(txtRichInput, string.Empty);
            }
            else
            {
                txtRichInputErrorProvider.SetError(txtRichInput, _T("m_linkReq"));
            }
        }

        private void txtRichInput_Validated(object sender, EventArgs e)
        {
            // When focus leaves the link box, OK follows both the description and the link checks.
            btnOk.Enabled = IsInputDescriptionFilled && IsInputRichTextCorrectlyFilled;
            RefreshCharLeftDescription(false, txtRichInput.Name);
        }


        /// <summary>
        /// An empty label shows nothing and returns None; otherwise the label is translated as a
        /// key, the message fills its {0} slot, and the box's result is returned.
        /// </summary>
        DialogResult ICmView.SetWarningMessage(string warningLabel, string formattedWarningMessage)
        {
            var result = DialogResult.None;
            if (string.IsNullOrEmpty(warningLabel))
            {
                return result;
            }
            result = GETMessageBox.Show(string.Format(Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey(warningLabel), formattedWarningMessage), null, false).Result;
            return result;
        }

        void ICmPopUpView.SetController(IController controller)
        {
            // A controller that is not a CmPopUpController makes this cast throw
            // InvalidCastException.
            _controller = (CmPopUpController)controller;
        }


        private bool isValidUri()
        {
            var isvalid = false;
            if (string.IsNullOrEmpty(txtRichInput.Text))
            {
                return false;
            }
            try
            {
                System.Uri uriResult;
                // If TryCreate fails, uriResult is null and reading OriginalString throws; the
                // catch below turns that into false.
                System.Uri.TryCreate(txtRichInput.Text, System.UriKind.RelativeOrAbsolute, out uriResult);

                if (!System.Uri.IsWellFormedUriString(uriResult.OriginalString, System.UriKind.RelativeOrAbsolute))
                {
                    return false;
                } 
                
                // Scheme, IsFile and IsUnc throw for relative URIs, so a relative link ends in the
                // catch and fails; for absolute URIs the IsAbsoluteUri term makes any well-formed
                // one pass.
                return uriResult != null && (uriResult.Scheme == System.Uri.UriSchemeHttp ||
                        uriResult.Scheme == System.Uri.UriSchemeHttps ||
                        uriResult.IsFile ||
                        uriResult.IsUnc ||
                        uriResult.IsAbsoluteUri);
            }
            catch (Exception)
            {
                isvalid = false;
            }
            return isvalid; 
        }


        private void txtRichInput_KeyDown(object sender, KeyEventArgs e)
        {
            
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
            {
                // Leaves Return and Tab unsuppressed so the box receives them, matching its
                // AcceptsTab setting.
                e.SuppressKeyPress = false;
            }
        }

        private void txtDescription_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
            {
                // The description box also sets AcceptsReturn, so Return here adds a new line
                // instead of pressing OK.
                e.SuppressKeyPress = false;
            }
        }

    }
}
