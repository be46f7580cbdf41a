/*
 * Integer role codes for case management accounts, where several alias names share the values of
 * NONE, GUEST and SUPERVISOR.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities
{
    /// <summary>
    /// Enumeration of roles within ECAS user account.
    /// </summary>
    public enum CmRoleTypeEnum : int
    {
        [System.ComponentModel.Description("m_none")] NONE = 0,
        [System.ComponentModel.Description("m_guest")] GUEST = 1,
        [System.ComponentModel.Description("m_supervisor")] SUPERVISOR = 3,
        [System.ComponentModel.Description("m_assignedGuest")] GUEST_ASSIGNED = 6,
        CE = 7,
        Unknown = NONE,
        CaseReadOnlyRole = GUEST,
        CaseAdministratorRole = SUPERVISOR,
        /// <summary>
        /// Admin has the same value as GUEST, 1, so once stored the two cannot be told apart.
        /// </summary>
        Admin = GUEST,
        CeSuprv = SUPERVISOR
    }
}
