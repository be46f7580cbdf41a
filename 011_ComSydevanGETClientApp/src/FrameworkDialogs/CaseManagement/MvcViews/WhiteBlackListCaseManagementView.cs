/*
 * Dialog that gathers a white- or black-list choice and a written reason for closing a case. The
 * constructor builds the controls and replaces their placeholder texts with translations. The Load
 * handler then attaches change handlers, disables OK and focuses the reason box. Each text change,
 * focus-leave validation and radio state change runs one routine. That routine shows error icons
 * and enables OK only when a list option is chosen and the reason is long enough. In that valid
 * state it stores the choice in Mode and the reason in CaseConclusion, both public properties.
 */
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews
{
    public partial class WhiteBlackListCaseManagementView : GETWindow, ICmWBView
    {
        private CaseManagementWBCaseController _wbListCaseController;

        /// <summary>
        /// Translate must run after InitializeComponent, because it overwrites the placeholder keys
        /// the designer puts in each control's text.
        /// </summary>
        public WhiteBlackListCaseManagementView()
        {
            InitializeComponent();
            Translate();
        }

        private void Translate()
        {
            uLabel1.Text = _T("m_closingProposal");
            radGroupBox2.Text = _T("m_reason");
            radGroupBox1.Text = _T("m_closingMode");
            rdWhiteListed.Text = _T("m_whitelisted");
            rdBlackListed.Text = _T("m_blackListed");
            btnCancel.Text = _T("m_cancel");
            btnClosingCase.Text = _T("m_ok");
            Text = _T("m_cmblackWhiteWindow");
        }
        /// <summary>
        /// Mode and CaseConclusion are written only by ValidateClosingCase, and only in the valid
        /// state.
        /// </summary>
        public CmCase Case { get; set; }
        public int? CaseId { get; set; }
        public string Mode { get; set; }
        public string CaseConclusion { get; set; }

        int caseID;
        
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void btnClosingCase_Click(object sender, System.EventArgs e)
        {
            Close();
            DialogResult = DialogResult.OK;
        }

        //----------------------------------[ MVC View ]----------------------------
        /// <summary>
        /// Shows the translated warning message, if any, and returns the user's answer.
        /// </summary>
        public DialogResult SetWarningMessage(string warningLabel, string formattedWarningMessage)
        {
            // An empty or null label skips the message box, so the caller gets DialogResult.None.
            DialogResult dialogResult = DialogResult.None;
            //If you have messages to display
            if (!string.IsNullOrEmpty(warningLabel))
            {
                // The translated text is the format string, so formattedWarningMessage fills its
                // {0} placeholder.
                dialogResult = GETMessageBox.Show(string.Format(ConfigurationLayer.TranslationDictionary.TranslateKey(warningLabel), formattedWarningMessage), null, false).Result;
                return dialogResult;
            }
            return dialogResult;
        }

        public void SetController(Windows.CaseManagement.Interfaces.IController controller)
        {
            // The cast throws InvalidCastException if the controller is not a
            // CaseManagementWBCaseController.
            _wbListCaseController = (CaseManagementWBCaseController)controller;
        }
        private void WhiteBlackListCaseManagementView_Load(object sender, System.EventArgs e)
        {
            // Handlers are attached at load, not in the constructor, so the designer setup fires
            // no validation. OK stays disabled until the first passing check.
            InitializeEvents();
            btnClosingCase.Enabled = false;
            rdClosintACaseDescription.Focus();
        }

        private void InitializeEvents()
        {
            rdClosintACaseDescription.Validated += rdClosintACaseDescription_Validated;
            rdClosintACaseDescription.TextChanged += rdClosintACaseDescription_TextChanged;
            rdBlackListed.CheckStateChanged += rdBlackListed_CheckStateChanged;
            rdWhiteListed.CheckStateChanged += rdWhiteListed_CheckStateChanged;
        }

        private void rdWhiteListed_CheckStateChanged(object sender, System.EventArgs e)
        {
            ValidateClosingCase();
        }

        private void rdBlackListed_CheckStateChanged(object sender, System.EventArgs e)
        {
            ValidateClosingCase();
        }

        private void ValidateClosingCase()
        {
            // Only space characters are trimmed; tabs and newlines count toward the length. For
            // example, "  ab " becomes "ab", two characters, which fails.
            string caseDescription = rdClosintACaseDescription.Text.Trim(' ');
            if (!rdWhiteListed.IsChecked && !rdBlackListed.IsChecked)
            {
                chkGroupErrorProvider.SetError(radGroupBox1, _T("m_chooseWBListValue"));
                btnClosingCase.Enabled = false; return;
            }
            else
            {
                // The reason must have at least three characters after trimming. Here a radio is
                // already checked, so the conclusion error is shown.
                if (string.IsNullOrEmpty(caseDescription) || caseDescription.Length < 3)
                {
                    if (rdWhiteListed.IsChecked || rdBlackListed.IsChecked)
                    {
                        txtCaseConclusionErrorProvider.SetError(radGroupBox2, _T("m_caseConclusionFault"));
                        btnClosingCase.Enabled = false; return;
                    }
                }
                else
                {
                    // Both error providers are cleared only on full success.
                    chkGroupErrorProvider.Clear();
                    txtCaseConclusionErrorProvider.Clear();
                    // Mode becomes "W" or "B" through nameof. CaseConclusion keeps the untrimmed
                    // text. If a later edit makes the input invalid, both keep their last valid
                    // values while OK is disabled.
                    Mode = rdWhiteListed.IsChecked ? nameof(BlackWhiteListEnum.W) : nameof(BlackWhiteListEnum.B);
                    CaseConclusion = rdClosintACaseDescription.Text;
                    btnClosingCase.Enabled = true;
                }
            }
        }

        private void rdClosintACaseDescription_TextChanged(object sender, System.EventArgs e)
        {
            ValidateClosingCase();
        }

        private void rdClosintACaseDescription_Validated(object sender, System.EventArgs e)
        {
            ValidateClosingCase();
        }

        public void SetController(CaseManagementWBCaseController caseManagementUpdateCaseDetailsController)
        {
            _wbListCaseController = caseManagementUpdateCaseDetailsController;
        }
    }
}
