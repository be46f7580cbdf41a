/*
 * Integer codes for the kinds of change recorded on a case. The first members have explicit values
 * and Description strings, and later ones are numbered implicitly. The closing block gives other
 * names to existing values, so Enum.Parse accepts any of those spellings, while Enum.ToString on a
 * shared value may return any of its names.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations
{
    public enum CmStatusChangeActionEnum : int
    {
        /// <summary>
        /// None is zero, the value of an unset field, and has no Description attribute.
        /// </summary>
        None = 0,
        [System.ComponentModel.Description("m_caseUpdated")]
        CaseUpdated = 1,
        [System.ComponentModel.Description("m_statusChange")]
        StatusChanged = 2,
        [System.ComponentModel.Description("m_caseAccept")]
        CaseAccept = 3,
        [System.ComponentModel.Description("m_caseCreate")]
        CaseCreated = 4,
        [System.ComponentModel.Description("m_caseAssign")]
        CaseAssign = 5,
        /// <summary>
        /// Uses the same Description string as CaseAssign, so looking an action up by that string
        /// cannot tell the two apart.
        /// </summary>
        [System.ComponentModel.Description("m_caseAssign")]
        CaseReAssign = 6,
        [System.ComponentModel.Description("m_caseRefuse")]
        CaseRefuse = 7,
        [System.ComponentModel.Description("m_closingProposal")]
        ClosingProposal = 8,
        [System.ComponentModel.Description("m_caseWhiteListedProposal")]
        CaseWhiteListedProposal = 9,
        [System.ComponentModel.Description("m_caseWhiteListed")]
        CaseWhiteList = 10,
        [System.ComponentModel.Description("m_caseBlackListed")]
        CaseBlackList = 11,
        [System.ComponentModel.Description("m_caseBlackListProposal")]
        CaseBlackListedProposal = 12,
        [System.ComponentModel.Description("m_caseAcceptWhiteList")]
        CaseAcceptWhiteListed = 13,
        [System.ComponentModel.Description("m_caseAcceptBlackList")]
        CaseAcceptBlackList = 14,
        [System.ComponentModel.Description("m_caseDecline")]
        CaseDecline = 15,
        [System.ComponentModel.Description("m_caseOpen")]
        CaseOpen = 16,
        [System.ComponentModel.Description("m_caseReopen")]
        CaseReopen = 17,
        [System.ComponentModel.Description("m_caseCancel")]
        CaseCancel = 18,
        [System.ComponentModel.Description("m_caseDescChanged")]
        CaseDescriptionChanged = 19,
        [System.ComponentModel.Description("m_commentAdded")]
        CommentAdded = 20,
        [System.ComponentModel.Description("m_linkAdded")]
        LinkAdded = 21,
        [System.ComponentModel.Description("m_commentMod")]
        CommentModified = 22,
        [System.ComponentModel.Description("m_linkMod")]
        LinkModified = 23,
        /// <summary>
        /// Values continue implicitly after LinkModified's 23: Modification is 24,
        /// AssignedUserUpdate 28 and F 39. Inserting a member in this block renumbers every later
        /// one.
        /// </summary>
        Modification,
        ForceUpdateCaseAction,
        OpenlinkWasSent,
        WorkOrderIdChanged,
        AssignedUserUpdate,
        /// <summary>
        /// None of the single-letter members carry a Description attribute; they take the values 29
        /// (C) through 39 (F).
        /// </summary>
        C,
        D,
        H,
        J,
        K,
        L,
        M,
        O,
        P,
        R,
        F,
        AddComment = CommentAdded,
        CASE_COMMENTED_ADDED = CommentAdded,
        AddLink = LinkAdded,
        Assigned = CaseAssign,
        Change_Status = StatusChanged,
        Edit_Desc = CaseDescriptionChanged,
        ModifyComment = CommentModified,
        ReOpen = CaseReopen,
        Re_Assigned = CaseReAssign,
        Update = CaseUpdated
    }
}
