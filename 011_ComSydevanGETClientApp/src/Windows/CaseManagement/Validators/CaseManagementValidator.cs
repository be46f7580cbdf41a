/*
 * Checks text typed into case-management search and filter fields. Both search checks accept every
 * input; only the filter-name check rejects null or empty text. The objects passed to the
 * constructor are kept in fields that none of the three checks reads.
 */
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.MessagingLayer;


namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Validators
{
    public class CaseManagementValidator : ICaseManagementValidator
    {
        #region Fields

        /// <summary>
        /// Both fields are assigned only by the two-argument constructor and stay null with the
        /// parameterless one.
        /// </summary>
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
        /// Returns true for any input, including null or empty input.
        /// </summary>
        public bool IsCaseIdSearchValidInput(string input)
        {
            // result never changes from true, so the empty-input branch returns the same value as
            // the end of the method.
            bool result = true;
            if (string.IsNullOrEmpty(input))
            {
                return true;
            }

            return result;
        }

        /// <summary>
        /// Same rule as the id search: any input passes.
        /// </summary>
        public bool IsCaseNameSearchValidInput(string input)
        {
            bool result = true;
            if (string.IsNullOrEmpty(input))
            {
                return true;
            }

            return result;
        }

        /// <summary>
        /// Null or empty input fails; any entered filter name passes.
        /// </summary>
        public bool IsFilterNameValidInput(string input)
        {
            // Only the empty-input branch differs from the search checks, returning false before
            // result is reached.
            bool result = true;
            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            return result;
        }

        #endregion
    }
}
