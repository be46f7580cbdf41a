/*
 * Declares the licensing and permission vocabulary: end-user functions, user profile types,
 * super-admin and customer-admin functions, data access levels, data rights and the installation's
 * licensing mode. Three of them carry the Flags attribute, so their bits are meant to be combined
 * with bitwise operators. Several others add alias names that share an existing value, so a switch
 * on them can list only one name per value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.Other;

namespace Com.Sydevan.GET.BusinessLayer.Security
{
    public enum EUFunctionsEnum
    {
        Generic = 0,
        ExpertSearch = 1,
        RelationSearch = 2,
        EntityExplore = 3,
        RelationExplore = 4,
        Summary = 5,
        Basket = 6,
        Graph = 7,
        Print = 8,
        Export = 9,
        Customize = 10,
        [Obsolete("Not used anymore as the CRM integration project has been cancelled")]
        CRMIntegration = 11,
        Dashboard = 12,
        CaseManagementSystem = 13,
        DataUpload = 14,
        EntitySearch = 15,
        [Obsolete("Kept for backward compatibility")]
        ExAnteSystem = 16,
        ExAnteDashboard = 17,
        ExAnteUpload = 18,
        /// <summary>
        /// Members from here onward have no explicit value and continue from ExAnteUpload = 18, so
        /// AccessLicensingXMLFile is 19 and WorkingSets is 37; inserting a member in this block
        /// shifts every later one.
        /// </summary>
        AccessLicensingXMLFile,
        Alerts,
        DashboardSettingsLevel,
        DatabaseRefresh,
        ExcludeEntity,
        ExpertRules,
        ExtendedSearch,
        KPINavigator,
        MANAGE_RELATIONS,
        ModifyDatabase,
        PrivateVintage,
        RemoveAlerts,
        Threads,
        USE_BUSINESS_CARDS,
        USE_CM_RISK_PROFILER,
        USE_QUICK_MERGE,
        USE_SH_SUBS,
        USE_VIEWS,
        WorkingSets,
        /// <summary>
        /// Aliases reuse existing values; for example Rules is ExpertRules (24) and USE_REPORTING
        /// is Print (8).
        /// </summary>
        Rules = ExpertRules,
        CaseManagement = CaseManagementSystem,
        CaseManagementInterface = CaseManagementSystem,
        DATA_UPLOAD_ACCESS = DataUpload,
        UploadXMLFile = DataUpload,
        UPLOAD_XML_ACCESS = DataUpload,
        UPLOAD_XML_EX_ANTE_ACCESS = ExAnteUpload,
        DashboardInterface = Dashboard,
        USE_DASHBOARD = Dashboard,
        USE_BASKET = Basket,
        ExecuteExpertSearch = ExpertSearch,
        ShowExpertSearch = ExpertSearch,
        ExportSearchResults = Export,
        Settings = Customize,
        ShowEntitySearchHelper = EntitySearch,
        EntityMenu = EntityExplore,
        RelationMenu = RelationExplore,
        USE_REPORTING = Print
    }

    /// <summary>
    /// Enumeration of user profile types
    /// </summary>
    [Flags]
    public enum UserProfileTypeEnum : byte
    {
        /// <summary>
        /// Single-bit flags, so EndUser | SystemAdmin is 0x05; the upper-case names are aliases of
        /// the same bits.
        /// </summary>
        None = 0x0,
        EndUser = 0x01,
        CustomerAdmin = 0x02,
        SystemAdmin = 0x04,
        ENDUSER = EndUser,
        CUSTOMERADMIN = CustomerAdmin,
        SYSTEMADMIN = SystemAdmin
    }

    /// <summary>
    /// Enumeration of super admin functions
    /// </summary>
    public enum SAFunctionsEnum
    {
        #region Server Actions

        RestartApplicationServer = 0,
        RestartDatabaseServer = 1,
        ConfigureApplicationServer = 2,
        ConfigureDatabaseServer = 3,
        ListUsageStatistics = 4

        // Server Actions

        #endregion
    }

    /// <summary>
    /// Enumeration of Customer Administrator functions
    /// </summary>
    public enum CAFunctionsEnum
    {
        #region User Management

        /// <summary>
        /// Values 0 to 8 are explicit and continuous across the three regions, so user, profile and
        /// mapping actions share one numbering.
        /// </summary>
        CreateUser = 0,
        DeleteUser = 1,
        ModifyUser = 2,
        DisableUser = 3,

        #endregion

        #region Profile Management

        CreateProfile = 4,
        DeleteProfile = 5,
        ModifyProfile = 6,
        DisableProfile = 7,

        #endregion

        #region  Mapping

        MapUnmapUsers = 8


        #endregion
    }

    /// <summary>
    /// Level of access to the data
    /// </summary>
    public enum DataAccessLevel
    {
        /// <summary>
        /// Unknown is 0 and the default; the aliases fold onto three levels, for example ReadOnly,
        /// Restricted and License_READ are all LimitedAccess (2), and SuperUser equals FullAccess
        /// (3).
        /// </summary>
        Unknown = 0,
        NoSeat = 1,
        LimitedAccess = 2,
        FullAccess = 3,
        SuperUser = FullAccess,
        None = NoSeat,
        Anonymous = NoSeat,
        ReadOnly = LimitedAccess,
        Restricted = LimitedAccess,
        License_READ = LimitedAccess,
        ReadWrite = FullAccess,
        Full = FullAccess,
        Advanced = FullAccess
    }

    /// <summary>
    /// Rights on the data
    /// </summary>
    [Flags]
    public enum DataRightsEnum
    {
        /// <summary>
        /// Single bits, since DataRights combines the rights of an entry with bit operations.
        /// </summary>
        None = 0,
        /// <summary>
        /// Each right is a distinct bit, so List | Detail | Update is 7, and testing one right
        /// means masking it, as in (rights &amp; Update) != 0.
        /// </summary>
        List = 1,
        Detail = 2,
        Update = 4,
        Delete = 8,
        Create = 16,
        Backup = 32
    }

    /// <summary>
    /// Licensing mode of the installation
    /// </summary>
    [Serializable]
    [Flags]
    public enum LicenseMode : byte
    {
        /// <summary>
        /// LicensedWithFreeSeat (3) equals Licensed | FreeSeat, and Unspecified takes the top bit
        /// 0x80; PerUser aliases NoLicensingSystem (0), which is also the default value.
        /// </summary>
        NoLicensingSystem = 0,
        Licensed = 1,
        FreeSeat = 2,
        LicensedWithFreeSeat = 3,
        InvalidLicense = 4,
        Unspecified = 0x80,
        PerUser = NoLicensingSystem,
        InvalidServerLicense = InvalidLicense
    }
}
