/*
 * Holds the case-management enumerations: interval units, case statuses, data-access return codes,
 * case-state search filters, case action types and sort direction. Most members carry a
 * Description attribute with a key, and names declared after the main members are aliases that
 * share an existing underlying value. The status enum and the state filter number the same states
 * differently, so an integer cast between them changes the state.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.Other;

namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities
{
    namespace Enumerations
    {
        /// <summary>
        /// M, Y and D are 0, 1 and 2; the aliases below cover M and Y only, with none for D.
        /// </summary>
        public enum IntervalTimeTypeEnum
        {
            [Description("m_month")]
            M,
            [Description("m_year")]
            Y,
            [Description("m_day")]
            D,
            MONTH = M,
            Month = M,
            YEAR = Y,
            Year = Y
        }

        /// <summary>
        /// Values run from None = 0 to BlackWhite = 12 in declaration order, so W is 9 and B is 10;
        /// None, All and BlackWhite carry no Description.
        /// </summary>
        public enum CmStatusEnum
        {
            None,
            [Description("m_unassigned")]
            unassigned,
            [Description("m_assigned")]
            assigned,
            [Description("m_open")]
            open,
            [Description("m_reopen")]
            reopen,
            [Description("m_closing")]
            closing,
            [Description("m_closed")]
            closed,
            [Description("m_cancelled")]
            cancelled,
            [Description("m_created")]
            created,
            [Description("m_whitelisted")]
            W,
            [Description("m_blacklisted")]
            B,
            All,
            BlackWhite,
            /// <summary>
            /// Aliases from here on reuse values, so Black, BlackList and B are all 10 and cannot
            /// be separate case labels in one switch.
            /// </summary>
            Black = B,
            BlackList = B,
            White = W,
            WhiteList = W,
            Whitelisted = W,
            Closed = closed,
            CRD_STATUS_CLOSED = closed,
            CRD_STATUS_CREATED = created,
            /// <summary>
            /// CRD_STATUS_UNKNOWN is None (0), which is also the default of an unset field of this
            /// type.
            /// </summary>
            CRD_STATUS_UNKNOWN = None,
            Closure = closing
        }

        /// <summary>
        /// Ok is 0, so default(DAReturnCode) is Ok.
        /// </summary>
        public enum DAReturnCode
        {
            Ok,
            Error,
            Exception
        }
    }

    namespace Filter
    {
        /// <summary>
        /// Enum for the case state search filter
        /// </summary>
        public enum CaseMgmtStateFilter
        {
            // created
            [Description("m_created")]
            CREATED = 0,
            // unassigned
            [Description("m_unassigned")]
            UNASSIGNED = 1,
            // assigned
            [Description("m_assigned")]
            ASSIGNED = 2,
            // open
            [Description("m_open")]
            OPEN = 3,
            // reopen
            [Description("m_reopen")]
            REOPEN = 4,
            // closing
            [Description("m_closing")]
            CLOSING = 5,
            // closed
            [Description("m_closed")]
            CLOSED = 6,
            // whitelisted
            [Description("m_closed_w")]
            WHITELISTED = 7,
            // blacklisted
            [Description("m_closed_b")]
            BLACKLISTED = 8,
            // cancelled
            [Description("m_cancelled")]
            CANCELLED = 9,
            // submitted
            [Description("m_submitted")]
            SUBMITTED,
            // rejected
            [Description("m_rejected")]
            REJECTED,
            // work in progress
            [Description("m_workInProgress")]
            WORK_IN_PROGRESS,
            /// <summary>
            /// NEW is CREATED (0) and REopened is REOPEN (4); SUBMITTED to WORK_IN_PROGRESS take 10
            /// to 12 after CANCELLED = 9. CmStatusEnum.created is 8, which cast to this filter
            /// gives BLACKLISTED.
            /// </summary>
            NEW = CREATED,
            REopened = REOPEN
        }

        /// <summary>
        /// Values are explicit from 0 to 13, so reordering members keeps their numbers.
        /// </summary>
        public enum CaseMgmtActionType
        {
            [Description("m_noAction")]
            NoAction = 0,
            [Description("m_caseUpdated")]
            CaseUpdated = 1,
            [Description("m_statusChanged")]
            StatusChanged = 2,
            [Description("m_caseCreated")]
            CaseCreated = 3,
            [Description("m_caseAssigned")]
            CaseAssigned = 4,
            [Description("m_caseRefused")]
            CaseRefused = 5,
            [Description("m_closingProposed")]
            ClosingProposed = 6,
            [Description("m_caseWhiteListed")]
            CaseWhiteListed = 7,
            [Description("m_caseBlackListed")]
            CaseBlackListed = 8,
            [Description("m_caseReopened")]
            CaseReopened = 9,
            [Description("m_caseCancelled")]
            CaseCancelled = 10,
            [Description("m_caseDescChanged")]
            CaseDescriptionChanged = 11,
            [Description("m_commentAdded")]
            CommentAdded = 12,
            [Description("m_linkAdded")]
            LinkAdded = 13
        }

        /// <summary>
        /// Enum for ordering direction
        /// </summary>
        public enum OrderDirectionEnum
        {
            /// <summary>
            /// Descending is 0, so default(OrderDirectionEnum) is Descending; ASC and DESC below
            /// are aliases.
            /// </summary>
            [Description("DESC")]
            Descending = 0,
            [Description("ASC")]
            Ascending,
            ASC = Ascending,
            DESC = Descending
        }
    }
}
