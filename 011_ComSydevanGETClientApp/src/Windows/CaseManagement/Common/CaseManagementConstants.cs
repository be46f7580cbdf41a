using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common
{
    /// <summary>
    /// Constants of the case management windows.
    /// </summary>
    public static class CaseManagementConstants
    {
        /// <summary>
        /// The ids of the case states, as the server numbers them (those of CmStatusEnum). A case transferred to
        /// another unit keeps the state it had: assigned and transferred is open, unassigned and transferred is
        /// unassigned. Closed and cancelled cases are in none of these.
        /// </summary>
        public enum CaseStateId
        {
            Unassigned = CmStatusEnum.unassigned,
            Assigned = CmStatusEnum.assigned,
            AssignedCaseTransferred = CmStatusEnum.open,
            Reassigned = CmStatusEnum.reopen,
            Completed = CmStatusEnum.closing,
            UnassignedCaseTransferred = Unassigned
        }
    }
}
