/*
 * Integer codes for the detail items attached to a case status change. Values run explicitly from
 * Empty at zero up to 21 and continue implicitly after that. Only some members carry a Description
 * string. The closing block of aliases names existing values, so Enum.Parse accepts any of those
 * names, while Enum.ToString may return any name of a shared value.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations
{
    /// <summary>
    /// Detailed reason strings, used in MessageManager.
    /// </summary>
    public enum CmStatusChangeDetailsEnum : int
    {
        /// <summary>
        /// Empty is zero, the value an unset field holds; Unknown below is an alias for it.
        /// </summary>
        Empty = 0,
        [System.ComponentModel.Description("m_caseAssignedToDetails")]
        CaseAssignedToDetails = 1,
        [System.ComponentModel.Description("m_caseReAssignedToDetails")]
        CaseReAssignedToDetails = 2,
        [System.ComponentModel.Description("m_caseAcceptedByDetails")]
        CaseAcceptedByDetails = 3,
        [System.ComponentModel.Description("m_caseChangeFromDetails")]
        CaseChangedFromDetails = 4,
        [System.ComponentModel.Description("m_caseChangeToDetails")]
        CaseChangedToDetails = 5,
        [System.ComponentModel.Description("m_caseChangeFromToDetails")]
        CaseChangedFromToDetails = 6,
        [System.ComponentModel.Description("m_caseBlackListPropDetails")]
        CaseBlackListPropDetails = 7,
        [System.ComponentModel.Description("m_caseWhiteListPropDetails")]
        CaseWhiteListPropDetails = 8,
        [System.ComponentModel.Description("m_caseBlackListAcceptDetails")]
        CaseBlackListAcceptDetails = 9,
        [System.ComponentModel.Description("m_caseWhiteListAcceptDetails")]
        CaseWhiteListAcceptDetails = 10,
        [System.ComponentModel.Description("m_caseBlackListDeclineDetails")]
        CaseBlackListDeclineDetails = 11,
        [System.ComponentModel.Description("m_caseWhiteListDeclineDetails")]
        CaseWhiteListDeclineDetails = 12,
        [System.ComponentModel.Description("m_changeDescriptionDetails")]
        CaseChangeDescriptionDetails = 13,
        [System.ComponentModel.Description("m_caseNewDetails")]
        CaseCreatedNewStatusDetails = 14,
        /// <summary>
        /// Most codes from here to 21 have no Description attribute; CasePreviousDescriptionDetails
        /// is the only exception.
        /// </summary>
        CaseUserFullNameDetails = 15,
        CaseUserNameDetails = 16,
        CaseReasonDetails = 17,
        [System.ComponentModel.Description("m_previousCaseDesc")]
        CasePreviousDescriptionDetails = 18,
        CaseLinkDetails = 19,
        CaseLinkDescriptionDetails = 20,
        CaseCommentDescriptionDetails = 21,
        /// <summary>
        /// Values continue implicitly after 21: ActionPerformed is 22, AssignedUserUpdate 23 and
        /// base64OriginalComment 39. Inserting a member here renumbers all later ones.
        /// </summary>
        ActionPerformed,
        /// <summary>
        /// The same name has the value 28 in CmStatusChangeActionEnum, so converting between the
        /// two enums by number does not keep names.
        /// </summary>
        AssignedUserUpdate,
        DetailsValue,
        IncompleteCaseCommentReason,
        L,
        Modification,
        ModificationBase64Text,
        ModificationEscapedText,
        O,
        PlainTextComment,
        ToAction,
        ToSubType,
        ToType,
        Update,
        WorkOrderIdChanged,
        base64AttachmentAdded,
        base64CaseComment,
        base64OriginalComment,
        CaseAcceptedBy = CaseAcceptedByDetails,
        CaseAssignedTo = CaseAssignedToDetails,
        CaseReassignedTo = CaseReAssignedToDetails,
        Reason = CaseReasonDetails,
        UserName = CaseUserNameDetails,
        OldDescription = CasePreviousDescriptionDetails,
        HyperLinkDetails = CaseLinkDetails,
        BlackListAcceptedBy = CaseBlackListAcceptDetails,
        BlackListProposedBy = CaseBlackListPropDetails,
        WhiteListAcceptedBy = CaseWhiteListAcceptDetails,
        WhiteListProposedBy = CaseWhiteListPropDetails,
        /// <summary>
        /// StatusFrom and CaseStatusFrom both stand for CaseChangedFromDetails (4), and StatusTo
        /// and CaseStatusTo both stand for CaseChangedToDetails (5).
        /// </summary>
        StatusFrom = CaseChangedFromDetails,
        StatusTo = CaseChangedToDetails,
        CaseStatusFrom = CaseChangedFromDetails,
        CaseStatusTo = CaseChangedToDetails,
        DescriptionChangedBy = CaseChangeDescriptionDetails,
        CommentConclusonDetails = CaseCommentDescriptionDetails,
        Unknown = Empty
    }
}
