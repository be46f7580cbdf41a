using System.Collections.Generic;
using Com.Sydevan.GET.ConfigurationLayer;
using System;


namespace Com.Sydevan.GET.ClientApp.Config
{
    /// <summary>
    /// Specifies the structure of the settings file
    /// </summary>
    public class MessagingSettings
    {

        #region Static fields and types

        // General Section

        private const string GEN_GROUPENTITY            = "General.GroupEntity";
        private const string GEN_COMPANYENTITY          = "General.CompanyEntity";
        private const string GEN_PERSONENTITY           = "General.PersonEntity";
        private const string GEN_MEMBERSHIPREL          = "General.MembershipRelation";
        private const string GEN_LEGALLINKREL           = "General.LegalLinkRelation";
        private const string GEN_PRIVATEREL             = "General.PrivateRelation";
        private const string GEN_GROUPGROUPREL          = "General.GroupGroupRelation";
        private const string GEN_SPECGGREL              = "General.SpecializedGGRelation";
        private const string GEN_URITYPE                = "General.UriType";
        private const string GEN_LICENSEDDETAILS        = "General.LicensedAlertDetails";
        private const string GEN_DUMMYENTITY            = "General.DummyEntity";

        private const string GEN_GROUPENTITY_DFLT       = "Group";
        private const string GEN_COMPANYENTITY_DFLT     = "Company";
        private const string GEN_PERSONENTITY_DFLT      = "Person";
        private const string GEN_MEMBERSHIPREL_DFLT     = "Membership";
        private const string GEN_LEGALLINKREL_DFLT      = "LegalLink";
        private const string GEN_PRIVATEREL_DFLT        = "Private";
        private const string GEN_GROUPGROUPREL_DFLT     = "GroupLegalLink";
        private const string GEN_SPECGGREL_DFLT         = "GroupLegalLink2Direct";
        private const string GEN_URITYPE_DFLT           = "UriString";
        private const string GEN_LICENSEDDETAILS_DFLT   = "";
        private const string GEN_DUMMYENTITY_DFLT       = "Dummy";

        private const string GEN_SHOWSERVERERRORS       = "General.ShowServerErrors";
        private const bool   GEN_SHOWSERVERERRORS_DFLT  = false;

        // Hierarchy graph Section
        private const string HGR_UOIDPROP               = "HierarchyGraph.GroupUltimateID";
        private const string HGR_UOIDPROP_DFLT          = "";

        // Affinity graph Section
        private const string AFF_ISCOMPANYFLAG          = "AffinityGraph.PersonAsCompanyFlag";
        private const string AFF_ISCOMPANYFLAG_DFLT     = "";
        private const string AFF_CURPREVIOUS            = "AffinityGraph.CurrentPrevious";
        private const string AFF_CURPREVIOUS_DFLT       = "CurrentPrevious";
        private const string AFF_CURPREVIOUS_VALPREVIOUS= "AffinityGraph.CurrentPreviousValueForPrevious";
        private const int    AFF_CURPREVIOUS_VALPREVIOUS_DFLT   = 2;

        // European Commission settings
        private static string EC_BENEFRELATION          = "EuropeanCommission.BeneficiaryRelation";
        private static string EC_BENEFRELATION_DFLT     = "Beneficiary";
        private static string EC_PROJECTENTITY          = "EuropeanCommission.ProjectEntity";
        private static string EC_PROJECTENTITY_DFLT     = "Project";
        private static string EC_TOPALERTS              = "EuropeanCommission.{0}TopAlerts"; // Need to complete with type name
        private static string EC_TOPALERTS_DFLT         = string.Empty;
        private static string EC_EXANTE_ENTITY          = "EuropeanCommission.ExanteEntity";
        private static string EC_EXANTE_ENTITY_DFLT     = "ExAnte";
        private static string EC_EXANTE_ENTITYFID       = "EuropeanCommission.ExanteEntityFileIDField";
        private static string EC_EXANTE_ENTITYFID_DFLT  = "id_ExAnteMetaFile";

        // security settings
        private const string SEC_ENABLE_CERTDUMP = "Security.EnableSslCertificateDump";


        private const bool SEC_ENABLE_CERTDUMP_DFLT = false;
 


        #endregion
        /// <summary>
        /// Looks up a semicolon-separated list under "EuropeanCommission.&lt;keyName&gt;TopAlerts".
        /// For example, keyName "Project" with the value "A;;B;" gives { "A", "B" }, because empty
        /// entries are dropped. An empty or absent value returns null, not an empty array, so
        /// callers must check for null.
        /// </summary>
        public static string[] GetTopAlerts(string keyName)
        {
            // keyName fills the {0} placeholder in EC_TOPALERTS; a null keyName formats as an
            // empty string, which yields the key "EuropeanCommission.TopAlerts".
            string propName = String.Format(EC_TOPALERTS, keyName);
            string atname = _settings.GetValueOrDefault(propName, EC_TOPALERTS_DFLT);

            if (String.IsNullOrEmpty(atname))
                return null;

            return atname.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Initialize Settings
        /// </summary>
        /// <param name="path">Path to Settings file</param>
        public static void Initialize(string path)
        {
            // A new Settings instance replaces any earlier one before loading, so calling
            // Initialize again discards every value read before. Every getter in this class
            // dereferences _settings, so Initialize must run before any of them.
            _settings = new Settings();
            try
            {
                _settings.Load(path, true);
            }
            catch (Exceptions.SettingsException ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this line; the caller still
                // receives the same SettingsException.
                throw ex;
            }
        }

        /// <summary>
        /// Gets a boolean indicating whether the Alert Server should show errors
        /// </summary>
        public static bool ShowServerErrors
        {
            get
            {
                return _settings.GetValueOrDefault<bool>(GEN_SHOWSERVERERRORS, GEN_SHOWSERVERERRORS_DFLT);
            }
        }

        /// <summary>
        /// Gets the name of the Dummy Entity used in several places
        /// </summary>
        public static string DummyEntityName
        {
            get
            {
                return _settings.GetValueOrDefault<string>(GEN_DUMMYENTITY, GEN_DUMMYENTITY_DFLT);
            }
        }

        /// <summary>
        /// Gets the default group entity name
        /// </summary>
        public static string DefaultGroupEntityName
        {
            get
            {
                return _settings.GetValueOrDefault<string>(GEN_GROUPENTITY, GEN_GROUPENTITY_DFLT);
            }
        }

        /// <summary>
        /// Gets the default company entity name
        /// </summary>
        public static string DefaultCompanyEntityName
        {
            get
            {
                return _settings.GetValueOrDefault<string>(GEN_COMPANYENTITY, GEN_COMPANYENTITY_DFLT);
            }
        }

        /// <summary>
        /// Gets the default person entity name
        /// </summary>
        public static string DefaultPersonEntityName
        {
            get
            {
                return _settings.GetValueOrDefault<string>(GEN_PERSONENTITY, GEN_PERSONENTITY_DFLT);
            }
        }

        /// <summary>
        /// Gets the default membershiprelation name
        /// </summary>
        public static string DefaultMembershipRelationName
        {
            get
            {
                return _settings.GetValueOrDefault<string>(GEN_MEMBERSHIPREL, GEN_MEMBERSHIPREL_DFLT);
            }
        }

        /// <summary>
        /// Gets the default legal link relation name
        /// </summary>
        public static string DefaultLegalLinkRelationName
        {
            get
            {
                return _settings.GetValueOrDefault<string>(GEN_LEGALLINKREL, GEN_LEGALLINKREL_DFLT);
            }
        }

        /// <summary>
        /// Gets the default private relation name
        /// </summary>
        public static string DefaultPrivateRelationName
        {
            get
            {
                return _settings.GetValueOrDefault<string>(GEN_PRIVATEREL, GEN_PRIVATEREL_DFLT);
            }
        }

        /// <summary>
        /// Gets the default group-group relation name
        /// </summary>
        public static string DefaultGroupGroupRelationName
        {
            get
            {
                return _settings.GetValueOrDefault<string>(GEN_GROUPGROUPREL, GEN_GROUPGROUPREL_DFLT);
            }
        }

        /// <summary>
        /// Gets the default beneficiary relation name
        /// </summary>
        public static string DefaultBeneficiaryRelationName
        {
            get
            {
                return _settings.GetValueOrDefault<string>(EC_BENEFRELATION, EC_BENEFRELATION_DFLT);
            }
        }

        /// <summary>
        /// Gets the default project entity name
        /// </summary>
        public static string DefaultProjectEntityName
        {
            get
            {
                return _settings.GetValueOrDefault<string>(EC_PROJECTENTITY, EC_PROJECTENTITY_DFLT);
            }
        }

        public static string DefaultUriTypeName
        {
            get
            {
                return _settings.GetValueOrDefault<string>(GEN_URITYPE, GEN_URITYPE_DFLT);
            }
        }

        /// <summary>
        /// Gets the default SG - bucket relation name
        /// </summary>
        public static string SpecializedGroupGroupRelationName
        {
            get
            {
                return _settings.GetValueOrDefault<string>(GEN_SPECGGREL, GEN_SPECGGREL_DFLT);
            }
        }

        /// <summary>
        /// Gets the property name for the ultimate organisational ID 
        /// </summary>
        public static string DefaultGroupUOIDPropertyName
        {
            get
            {
                return _settings.GetValueOrDefault<string>(HGR_UOIDPROP, HGR_UOIDPROP_DFLT);
            }
        }

        /// <summary>
        /// Gets the property name for the boolean flag that determines a person as a company when processing links and relations in the affinity graph
        /// </summary>
        public static string PersonAsCompanyFlagPropertyName
        {
            get
            {
                return _settings.GetValueOrDefault<string>(AFF_ISCOMPANYFLAG, AFF_ISCOMPANYFLAG_DFLT);
            }
        }

        /// <summary>
        /// Gets the name of the property used to determine Current / Previous in the affinity graph
        /// </summary>
        public static string CurrentPreviousPropertyName
        {
            get
            {
                return _settings.GetValueOrDefault<string>(AFF_CURPREVIOUS, AFF_CURPREVIOUS_DFLT);
            }
        }

        /// <summary>
        /// Gets the value identifying links and Relation sas "Previous" in the affinity graph
        /// </summary>
        public static int PreviousValue
        {
            get
            {
                // Read as int; when the key is absent the default is 2, and it is compared against
                // the value of the property named by CurrentPreviousPropertyName.
                return _settings.GetValueOrDefault<int>(AFF_CURPREVIOUS_VALPREVIOUS, AFF_CURPREVIOUS_VALPREVIOUS_DFLT);
            }
        }



        /// <summary>
        /// Gets the overall score column name for the specified bo
        /// </summary>
        /// <param name="boName">A datalabel representing the name of the bo. Example: Project</param>
        /// <returns>The datalabel of the overall score column. Null if not found.</returns>
        public static string GetOverallScoreColumnName(string boName)
        {
            // The key is built from the bo name, so "Project" reads
            // "EuropeanCommission.ProjectOverallScore". An absent key returns an empty string, not
            // null.
            string propName = "EuropeanCommission." + boName + "OverallScore";
            return _settings.GetValueOrDefault<string>(propName, string.Empty);
        }

        /// <summary>
        /// Gets the revised compliance score for an entity
        /// </summary>
        /// <param name="boName">Name of the entity</param>
        /// <returns>Datalabel of revised compliance score for this entity. Null if not found.</returns>
        public static string GetRevisedScoreColumnName(string boName)
        {
            // For example, "Project" reads "EuropeanCommission.CM_ProjectScore"; an absent key
            // gives an empty string.
            string propName = "EuropeanCommission.CM_" + boName + "Score";
            return _settings.GetValueOrDefault<string>(propName, string.Empty);
        }

        /// <summary>
        /// Gets the datalabel of the amount column of an entity
        /// </summary>
        /// <param name="boName">Name of the entity</param>
        /// <returns>Datalabel of the amount of an entity. Null if not found</returns>
        public static string GetEntityAmountColumnName(string boName)
        {
            // For example, "Project" reads "EuropeanCommission.CM_ProjectAmount"; an absent key
            // gives an empty string.
            string propName = "EuropeanCommission.CM_" + boName + "Amount";
            return _settings.GetValueOrDefault<string>(propName, string.Empty);
        }

        /// <summary>
        /// Gets the datalabel for the set of statistics properties for a given entity (e.g. Person, Project, Group)
        /// </summary>
        /// <param name="boName">Name of the entity</param>
        /// <returns>Array of datalabels of statistics properties for the entity</returns>
        public static string[] GetStatisticsProperties(string boName)
        {
            string propName = "EuropeanCommission." + boName + "StatProps";
            string propValue =  _settings.GetValueOrDefault<string>(propName, string.Empty);

            // An absent or empty value returns null rather than an empty array, in the same way as
            // GetTopAlerts.
            if (string.IsNullOrEmpty(propValue)) return null;
            return propValue.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Returns the name of the basic statistic that will be used for the given entity type.
        /// Type of the BO is provided as a string.
        /// </summary>
        /// <param name="boName">Name of entity</param>
        /// <returns>Name of statistic for the specified entity</returns>
        public static string GetDefaultStatisticProperty(string boName)
        {
            string propName = "EuropeanCommission.Default"+boName+"StatProp";
            string propValue = _settings.GetValueOrDefault<string>(propName, string.Empty);

            return propValue;
        }


        /// <summary>
        /// Returns the properties that will be tracked for comparison purposes. Type of the BO is provided as a string.
        /// </summary>
        /// <param name="boName">Name of entity</param>
        /// <returns>Array of property definitions for the tracked statistics</returns>
        public static string[] GetStatisticComputeProperties(string boName)
        {
            // Unlike GetStatisticsProperties, an absent value is never turned into null: splitting
            // the empty default returns an empty array.
            string propName = "EuropeanCommission.Default" + boName + "ComputeProp";
            string propValue = _settings.GetValueOrDefault<string>(propName, string.Empty);

            return propValue.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Get the exante entity name
        /// </summary>
        public static string EC_ExAnteEntityName
        {
            get
            {
                return _settings.GetValueOrDefault(EC_EXANTE_ENTITY, EC_EXANTE_ENTITY_DFLT);
            }
        }

        /// <summary>
        /// Get the datalabel for the field referencing the exante ID
        /// </summary>
        public static string EC_ExAnteEntityFileID
        {
            get
            {
                return _settings.GetValueOrDefault(EC_EXANTE_ENTITYFID, EC_EXANTE_ENTITYFID_DFLT);
            }
        }

        /// <summary>
        /// Gets if SSL certificate information should be dumped during creation
        /// </summary>
        public static bool DumpCertificateInformation
        {
            get
            {
                return _settings.GetValueOrDefault<bool>(SEC_ENABLE_CERTDUMP, SEC_ENABLE_CERTDUMP_DFLT);
            }
        }

        /// <summary>
        /// Determines whether the client addition should be displayed on the Alert Details
        /// </summary>
        /// <param name="pname">Property name</param>
        /// <returns>True if the client addition should be displayed on the Alert Details</returns>
        public static bool LicensedAlertDetails(string pname)
        {
            // The list is built once on first use and then cached, so later changes to the setting
            // are not seen until the process restarts.
            if (licensedAlertDetails == null) LoadAccessDetails();

            return licensedAlertDetails.Contains(pname);
        }

        /// <summary>
        /// Loads access details for the right pane (trap information)
        /// </summary>
        private static void LoadAccessDetails()
        {
            string prop = _settings.GetValueOrDefault(GEN_LICENSEDDETAILS, GEN_LICENSEDDETAILS_DFLT);
            licensedAlertDetails = new List<string>();
            if (!string.IsNullOrEmpty(prop))
            {
                // Entries may be separated by semicolons or spaces, so "A; B C" gives { "A", "B",
                // "C" }. Matching through Contains is exact and case-sensitive.
                string[] props = prop.Split(new char[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                licensedAlertDetails.AddRange(props);
            }
        }

        private static Settings _settings = null;
        private static List<string> licensedAlertDetails = null;
    }
}
