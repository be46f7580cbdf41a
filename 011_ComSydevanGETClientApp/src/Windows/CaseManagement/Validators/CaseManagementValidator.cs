using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.MessagingLayer;


namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Validators
{
    public class CaseManagementValidator : ICaseManagementValidator
    {
        #region Fields

        private ICaseManagementValidator _caseManagementValidator;
        private ICaseManagementMessageManager _messageManager;

        #endregion

        #region .ctor

        public CaseManagementValidator()
        {
        }

        public CaseManagementValidator(ICaseManagementMessageManager messageManager, ICaseManagementValidator caseManagementValidator) : this()
        {
            _messageManager = messageManager;
            _caseManagementValidator = caseManagementValidator;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true only for null or empty input. Any non-empty text is reported as invalid.
        /// </summary>
        public bool IsCaseIdSearchValidInput(string input)
        {
            bool result = false;
            if (string.IsNullOrEmpty(input))
            {
                return true;
            }

            return result;
        }

        /// <summary>
        /// Same rule as the id search: only null or empty input passes.
        /// </summary>
        public bool IsCaseNameSearchValidInput(string input)
        {
            bool result = false;
            if (string.IsNullOrEmpty(input))
            {
                return true;
            }

            return result;
        }

        /// <summary>
        /// Same rule: only null or empty input passes, so any entered filter name fails.
        /// </summary>
        public bool IsFilterNameValidInput(string input)
        {
            bool result = false;
            if (string.IsNullOrEmpty(input))
            {
                return true;
            }

            return result;
        }

        #endregion
    }
}
