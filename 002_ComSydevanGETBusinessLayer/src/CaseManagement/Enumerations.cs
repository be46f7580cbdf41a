using System;

namespace Com.Sydevan.GET.BusinessLayer.CaseManagement
{
    /// <summary>
    /// Enumeration for statuses
    /// </summary>
    public enum CaseStatus : int
    {
        /// <summary>
        /// Numeric values follow the order of the case lifecycle.
        /// </summary>
        Unassigned = 0,
        Opened = 1,
        Ongoing = 2,
        Closing = 3,
        Closed = 4,
        WORKING = Ongoing,
        CLOSED = Closed,
        CLOSING = Closing,
        ONGOING = Ongoing,
        OPENED = Opened,
        UNASSIGNED = Unassigned
    }

    /// <summary>
    /// Outcome recorded for a closed case; None when the case is not closed.
    /// </summary>
    public enum CaseClosedStatus : byte
    {
        None = 0,
        NoAction = 1,
        Blacklisted = 2,
        Whitelisted = 3
    }

    /// <summary>
    /// Enum with defined roles used in case manager.
    /// </summary>
    public enum CaseUserRole : byte
    {
        /// <summary>
        ///  No role
        /// </summary>
        None = 0,
        /// <summary>
        /// Associated to the Guest role
        /// </summary>
        Guest = 1,
        /// <summary>
        /// Associated to the Supervisor role
        /// </summary>
        Supervisor = 3,
        NOT_SET = None,
        SUPERVISOR = Supervisor
    }

    /// <summary>
    /// Criterion used to select cases; NoFilter, the default, selects all cases.
    /// </summary>
    public enum CaseFilterType : int
    {
        NoFilter = 0,
        ByBO = 1,
        ByBOid = 2,
        ByBOidList = 3,
        ByBOtypename = 4,
        ByStatus = 5,
        BySubstatus = 6,
        ByGroup = 7,
        ByGroupTree = 8,
        ByDateCreated = 9,
        ByDateAssigned = 10,
        ByDateClosed = 11,
        ByFollower = 12,
        ByID = 13,
    }

    /// <summary>
    /// Values start at 1, so 0 matches no report.
    /// </summary>
    public enum CaseReportType : byte
    {
        /// <summary>
        /// Case count by status (based on period, group and role)
        /// </summary>
        ByStatusCount = 1,
        /// <summary>
        /// Time to close issue in MM:dd:HH:mm:ss.fffffff(TimeSpan). Shows cases average closed time by group name
        /// </summary>
        ClosingByGroup = 2,
        /// <summary>
        /// Time to assign issue in MM:dd:HH:mm:ss.fffffff (TimeSpan). Shows cases average assigned time by user group name
        /// </summary>
        TimeByGroup = 3,
        /// <summary>
        /// Active cases based on user id and user group
        /// </summary>
        OpenCases = 4,
        /// <summary>
        /// Cases assigned to user based on user id
        /// </summary>
        AssignedCases = 5,
        /// <summary>
        /// Time to assign or time to close (lived time) issue in MM:dd:HH:mm:ss.fffffff(TimeSpan)
        /// </summary>
        AgeByCases = 6
    }
}
