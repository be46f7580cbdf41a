using System;
using Com.Sydevan.Utilities.DataStructures;

namespace Com.Sydevan.GET.ClientApp.Config
{
	/// <summary>
	/// Constants that define the valid configuration entries.
	/// </summary>
    public static class ClientSettingsConstants
    {
		/// <summary>
		/// Name of the list of entry type names excluded from requests for Summary.
		/// </summary>
		public const String GEN_SUMMARYEXCL = "Features.ExcludedTypesForSummary";
		/// <summary>
		/// A null default means no exclusion list is configured at all. Because every member here
		/// is const, C# compiles its value into each assembly that reads it, so a changed value
		/// only takes effect once those assemblies are rebuilt.
		/// </summary>
		public const String GEN_SUMMARYEXCL_DFLT = null;

		/// <summary>
		/// Name of the customizable 64x64 PNG picture, as a base-64 encoded string.
		/// As a string, the PNG is preceded with &lt;MIME-base64:PNG64&gt; for rebasing at the client side.
		/// </summary>
		public const String BRAND_LOGO64 =			"Branding.Logo64";

		/// <summary>
		/// Name of the customizable picture in the about dialog.
		/// </summary>
		public const String BRAND_PICTURE =			"Branding.AboutPicture";

		/// <summary>
		/// Name of the customizable title in the about dialog.
		/// </summary>
		public const String BRAND_TITLE =			"Branding.AboutTitle";

		/// <summary>
		/// Name of the customizable subtitle in the about dialog. The line %VERSION% is replaced
		/// with the client application version.
		/// </summary>
		public const String BRAND_SUBTITLE =		"Branding.AboutSubtitle";

		/// <summary>
		/// Name of the customizable branding color. The preferred color form is a named color, i.e.
		/// a string understood by Color.FromName() or a standard HTML color syntax.
		/// </summary>
		public const String BRAND_COLOR =			"Branding.Color";

		/// <summary>
		/// This must be a name Color.FromName() understands, as the summary above requires. The
		/// other branding colors follow the same rule.
		/// </summary>
		public const String BRAND_COLOR_DFLT =		"LimeGreen";

		/// <summary>
		/// Name of the customizable branding color utilized for border effects.
		/// </summary>
		public const String BRAND_ALTCOLOR =		"Branding.AltColor";
		public const String BRAND_ALTCOLOR_DFLT =	"SteelBlue";

		/// <summary>
		/// Name of the customizable branding color utilized in the background of the graph editor
		/// and (possibly) in the title bands of the document windows.
		/// </summary>
		public const String BRAND_BACKCOLOR =		"Branding.BackColor";
		public const String BRAND_BACKCOLOR_DFLT =	"SteelBlue";

		/// <summary>
		/// Name of the customizable application icon.
		/// </summary>
		public const String BRAND_APPICON =			"Branding.AppIcon";
		/// <summary>
		/// A null default means the setting is absent, which is different from an empty string.
		/// </summary>
		public const String BRAND_APPICON_DFLT =	null;

		/// <summary>
		/// Name of the URL that must be used when 'OpenInBrowser' is triggered for an entry; not valid if
		/// extract is used because the value isn't determined by the client app.
		/// Don't forget to explicitly terminate the format string with a slash if it's a simple relative URL
		/// to a server relative to the executable.
		/// </summary>
		public const String BRAND_URL =				"Branding.Url";

		/// <summary>
		/// Name of the version number displayed in the about box, overriding the version number of the
		/// main application assembly in the GET Server.
		/// </summary>
		public const String BRAND_SPECVER =			"Branding.SpecificVersion";
		public const String BRAND_SPECVER_DFLT =	null;

		/// <summary>
		/// Name of the flag that indicates whether a built-in client app branding must be used or
		/// user branding options are not enabled.
		/// </summary>
		public const String GEN_PORTABLE =			"General.Portable";
		/// <summary>
		/// This is a bool constant, unlike most defaults here, which are strings. A reader of this
		/// setting has to parse it as a boolean.
		/// </summary>
		public const bool  GEN_PORTABLE_DFLT =		true;

		/// <summary>
		/// Name of the flag that indicates whether a restricted list of source types for Underlying
		/// detailed scopes must be used, mostly used to isolate non-committed sources. By default
		/// scores are the ones used.
		/// </summary>
		public const String GEN_SCORETYPE =			"General.ScoreType";
		public const String GEN_SCORETYPE_DFLT =	"Score";

		/// <summary>
		/// Name of the semicolon-separated list of plugin types that can exported, as used in the
		/// file name suffix "-plugin-XXX", without the starting dot.
		/// As a special case, if this list only contains 'system', system printing is available.
		/// </summary>
		public const String GEN_EXPPLUGINS =		"General.ExportPlugins";
		public const String GEN_EXPPLUGINS_DFLT =	null;

		/// <summary>
		/// Name of the flag that indicates whether the welcome page with the startup info must be displayed
		/// even if the settings files don't provide it. Otherwise, the only way to show it is via context menu.
		/// </summary>
		public const String GEN_SHOWINTRO =			"General.ShowIntroductionPage";
		public const bool  GEN_SHOWINTRO_DFLT =		true;

		/// <summary>
		/// Name of the flag that indicates whether the Dashboard menu must be displayed in the main menu bar.
		/// </summary>
		public const String GEN_SHOWDBMENU =         "General.ShowDashboardMenu";
		public const bool  GEN_SHOWDBMENU_DFLT =     false;

		/// <summary>
		/// Name of the flag that indicates whether the Case Management menu must be displayed in the main menu bar.
		/// </summary>
		public const String GEN_SHOWCASEMGTMENU =    "General.ShowCaseManagementMenu";
		public const bool  GEN_SHOWCASEMGTMENU_DFLT =    true;

		/// <summary>
		/// Name of the flag that indicates whether the Exante legal opinion menu must be displayed in the main menu bar.
		/// </summary>
		public const String GEN_SHOWEXANTEMENU =     "General.ShowExAnteMenu";
		public const bool  GEN_SHOWEXANTEMENU_DFLT =    false;

		/// <summary>
		/// Name of the flag that indicates whether ECAS authentication as well as ECAS-related messages
		/// must be explicitly written to the trace log.
		/// </summary>
		public const String GEN_FULLAUTHMSGS =			"General.CompleteAuthenticationMessages";
		public const bool GEN_FULLAUTHMSGS_DFLT =		false;

		/// <summary>
		/// Name of the flag that indicates whether to display or not the welcome window after login.
		/// The Welcome window has to be called by the internal callback: OnShowWelcomeWindow
		/// </summary>
		public const String GEN_SHOWWELCOMEWND =		"General.ShowWelcomeWindow";
		public const bool GEN_SHOWWELCOMEWND_DFLT =		true;

		/// <summary>
		/// Name of the flag that indicates whether double-click is enabled or not as a way to proceed to
		/// an action. In all cases selection is enabled.
		/// </summary>
		public const String GEN_DBLCLICKENABLE =		"General.EnableDoubleClickDefaultAction";
		public const bool GEN_DBLCLICKENABLE_DFLT =		true;

		/// <summary>
		/// Name of the flag that indicates whether context-menu on click is part of the UI logic.
		/// </summary>
		public const String GEN_USECONTEXTCLICK =		"General.UseContextClick";
		public const bool GEN_USECONTEXTCLICK_DFLT =	true;

		/// <summary>
		/// Name of the flag that indicates whether the custom callbacks must be checked or not.
		/// </summary>
		public const String GEN_ENABLEHOOKS =			"General.EnableHooks";
		public const bool GEN_ENABLEHOOKS_DFLT =		true;

		/// <summary>
		/// Name of the flag that indicates whether an session expiration automatically triggers
		/// an authentication or not. By default it's on, but empty passwords bypass the dialog.
		/// </summary>
		public const String GEN_EXPIRATIONAUTOLOGIN =		"General.AutoLoginOnSessionExpiration";
		public const bool GEN_EXPIRATIONAUTOLOGIN_DFLT =	true;

		/// <summary>
		/// Name of the numeric value that gets the number of opened tabs.
		/// </summary>
		public const String GEN_MAXOPENEDTABS =			"General.MaxOpenedTabs";
		/// <summary>
		/// The default allows up to 20 opened tabs.
		/// </summary>
		public const int GEN_MAXOPENEDTABS_DFLT =		20;

		/// <summary>
		/// Name of the flag that indicates whether the Save/Restore filtering commands & UI
		/// must be activated.
		/// </summary>
		public const String GEN_ALLOWPRESETS =			"General.EnableFilterPresets";
		public const bool GEN_ALLOWPRESETS_DFLT =		false;

		/// <summary>
		/// Name of the URL template for the release notes document, given as many relative webserver
		/// paths alternatives as needed, tilde separated. The '{0}' text is to be replaced by the
		/// release number.
		/// </summary>
		public const String GEN_RELNOTES_URLTEMPL =		"General.ReleaseNotesUrlTemplate";
		/// <summary>
		/// The '{0}' is filled with the release number, so release 3.2 gives
		/// "Admin/documents/ReleaseNotes-3.2.html". The default gives a single path. Further
		/// alternatives would be appended with '~' separators.
		/// </summary>
		public const String GEN_RELNOTES_URLTEMPL_DFLT =
														"Admin/documents/ReleaseNotes-{0}.html";
        #region Connection section

        /// <summary>
		/// Name of the full server URL with ending slash.
		/// </summary>
		public const String CNX_SERVURL =			"Connection.ServerURL";
        /// <summary>
        /// This keeps the ending slash the summary requires, so a service file name can follow it
        /// directly, as in "localhost/DataService.asmx". The value carries no scheme.
        /// </summary>
        public const String CNX_SERVURL_DFLT =	"localhost/";

		/// <summary>
		/// Name of the data service file name eventually preceded with a path for extra nesting. If
		/// a full URL is provided, it is directly assigned.
		/// </summary>
		public const String CNX_DATASVC =			"Connection.DataService";
		/// <summary>
		/// This is a relative file name. Per the summary, a full URL given here is used as it
		/// stands.
		/// </summary>
		public const String CNX_DATASVC_DFLT =		"DataService.asmx";

		/// <summary>
		/// Name of the configuration service file name eventually preceded with a path for extra nesting.
		/// If a full URL is provided, it is directly assigned.
		/// </summary>
		public const String CNX_CONFSVC =			"Connection.ConfService";
		public const String CNX_CONFSVC_DFLT =		"ConfService.asmx";

		/// <summary>
		/// Name of the authentication service file name eventually preceded with a path for extra nesting.
		/// If a full URL is provided, it is directly assigned.
		/// </summary>
		public const String CNX_AUTHSVC =			"Connection.AuthService";
		public const String CNX_AUTHSVC_DFLT =		"AuthService.asmx";

		/// <summary>
		/// Name of the flag that indicates whether the bypass login dialog option can be activated.
		/// </summary>
		public const String CNX_BYPLOGIN =			"Connection.BypassLogin";
		public const bool CNX_BYPLOGIN_DFLT =		false;

		/// <summary>
		/// Name of the default startup login name.
		/// </summary>
		public const String CNX_LOGIN =				"Connection.Login";
		/// <summary>
		/// The default is an empty string, not null, unlike the proxy credential defaults below.
		/// </summary>
		public const String CNX_LOGIN_DFLT =		"";

		/// <summary>
		/// Name of the default startup login password.
		/// </summary>
		public const String CNX_PASSWD =			"Connection.Password";
		/// <summary>
		/// The default is an empty string, not null. The summary of GEN_EXPIRATIONAUTOLOGIN ties
		/// empty passwords to bypassing the login dialog.
		/// </summary>
		public const String CNX_PASSWD_DFLT =		"";

		/// <summary>
		/// Name of the communication protocol: HTTP or HTTPS.
		/// </summary>
		public const String CNX_PROTOCOL =			"Connection.Protocol";
		public const String CNX_PROTOCOL_DFLT =		"HTTP";

		/// <summary>
		/// Name of the HTTP port number (not used by the current implementation).
		/// </summary>
		public const String CNX_HTTPPORT =			"Connection.HttpPort";
		/// <summary>
		/// Port defaults are kept as strings, while CNX_PROXYPORT_DFLT is an int. Readers must
		/// parse these.
		/// </summary>
		public const String CNX_HTTPPORT_DFLT =		"80";

		/// <summary>
		/// Name of the HTTPS port number.
		/// </summary>
		public const String CNX_HTTPSPORT =			"Connection.HttpsPort";
		public const String CNX_HTTPSPORT_DFLT =	"443";

		/// <summary>
		/// Name of the TCP port number to use with MSRC.
		/// </summary>
		public const String CNX_TCPPORT =			"Connection.TCPPort";
		/// <summary>
		/// This is a string like the other port defaults, so it needs parsing before use as a
		/// number.
		/// </summary>
		public const String CNX_TCPPORT_DFLT =		"1337";

		/// <summary>
		/// Name of the connection timeout in seconds.
		/// </summary>
		public const String CNX_TIMEOUT =			"Connection.ConnectionTimeout";
		/// <summary>
		/// The value is in seconds, so 60 means one minute.
		/// </summary>
		public const int CNX_TIMEOUT_DFLT =			60;

		/// <summary>
		/// Name of the flag that indicates whether a proxy is used or not for connecting the servers.
		/// </summary>
		public const String CNX_USEPROXY =			"Connection.UseProxy";
		/// <summary>
		/// TriStateEnum has a third state, Auto, besides true and false. This default is
		/// neither an explicit yes nor an explicit no.
		/// </summary>
		public const TriStateEnum CNX_USEPROXY_DFLT = TriStateEnum.Auto;

		/// <summary>
		/// Name of the proxy name.
		/// </summary>
		public const String CNX_PROXYNAME =			"Connection.ProxyName";
		public const String CNX_PROXYNAME_DFLT =	null;

		/// <summary>
		/// Name of the proxy port.
		/// </summary>
		public const String CNX_PROXYPORT =			"Connection.ProxyPort";
		/// <summary>
		/// Unlike the other port defaults, this one is an int.
		/// </summary>
		public const int CNX_PROXYPORT_DFLT =		8080;

		/// <summary>
		/// Name of the flag that indicates whether the proxy authentication relies on standard settings
		/// or user-provided credentials.
		/// </summary>
		public const String CNX_PROXYAUTHSTD =		"Connection.ProxyAuthUseDefault";
		/// <summary>
		/// True selects the standard proxy authentication, so CNX_PROXYUSER, CNX_PROXYPASS and
		/// CNX_PROXYDOMAIN are not the source of credentials in that case.
		/// </summary>
		public const bool CNX_PROXYAUTHSTD_DFLT =	true;

		/// <summary>
		/// Name of the proxy autorization user name.
		/// </summary>
		public const String CNX_PROXYUSER =			"Connection.ProxyUserName";
		public const String CNX_PROXYUSER_DFLT =	null;

		/// <summary>
		/// Name of the proxy autorization password.
		/// </summary>
		public const String CNX_PROXYPASS =			"Connection.ProxyUserPass";
		public const String CNX_PROXYPASS_DFLT =	null;

		/// <summary>
		/// Name of the proxy autorization domain.
		/// </summary>
		public const String CNX_PROXYDOMAIN =			"Connection.ProxyUserDomain";
		public const String CNX_PROXYDOMAIN_DFLT =		null;

		/// <summary>
		/// Name of the SSL protocol used for HTTPS.
		/// </summary>
		public const String CNX_HTTPS_PROTOCOL =	"Connection.HttpsProtocol";
		/// <summary>
		/// The protocol is given by name as a string, not as a number.
		/// </summary>
		public const String CNX_HTTPS_PROTOCOL_DFLT =	"Tls";

        /// <summary>
        /// Name of the flag indicating whether server translations should be used if available.
        /// </summary>
        public const String CNX_ENABLESVRTRANSL = "Connection.EnableServerTranslations";
        public const bool CNX_ENABLESVRTRANSL_DFLT = false;

        #endregion

        #region Filters section
        /// <summary>
		/// Name of the filter concerning the welcome window 
		/// </summary>
		public const String FILTER_WELCOME_WINDOW =		"Filter.WelcomeWnd";
		public const String FILTER_WELCOME_WINDOW_DEFAULT = "WelcomeWndFilter.xml";
        #endregion

        #region Files section

        /// <summary>
		/// Name of the file path for the dashboards definition file, with ending forward slash.
		/// </summary>
		public const String FIL_DASHBOARDS =		"Files.DashboardsFile";
		public const String FIL_DASHBOARDS_DFLT =	"Dashboards.xml";

		/// <summary>
		/// Name of the file path for the dependencies definition file, with ending forward slash.
		/// </summary>
		public const String FIL_DEPENDENCIES =		"Files.DependenciesFile";
		public const String FIL_DEPENDENCIES_DFLT = "Dependencies.xml";

		/// <summary>
		/// Name of the configuration files location mode, as defined in LocationModeEnum.
		/// </summary>
		public const String FIL_LOCATION =			"Files.Location";
		/// <summary>
		/// The type is the enum nested in ClientSettings. Renaming or removing its Local member
		/// breaks this constant.
		/// </summary>
		public const ClientSettings.LocationModeEnum FIL_LOCATION_DFLT = ClientSettings.LocationModeEnum.Local;

		/// <summary>
		/// Name of the configuration files root directory.
		/// </summary>
		public const String FIL_CONFDIR =			"Files.ConfigurationDir";
		public const String FIL_CONFDIR_DFLT =		"config";

		/// <summary>
		/// Name of the export directory relative to the application launch data folder.
		/// </summary>
		public const String FIL_EXPDIR =			"Files.ExportDir";
		public const String FIL_EXPDIR_DFLT =		"export";

		/// <summary>
		/// Name of the plugins directory.
		/// </summary>
		public const String FIL_PLUGDIR =			"Files.PluginsDir";
		public const String FIL_PLUGDIR_DFLT =		"plugins";

		/// <summary>
		/// Name of the logging directory.
		/// </summary>
		public const String FIL_LOGDIR =			"Files.LoggingDir";
		public const String FIL_LOGDIR_DFLT =		"logs";

		/// <summary>
		/// Name of the printable report directory as seen from the server.
		/// </summary>
		public const String FIL_REPORTSDIR =		"Files.ReportsDir";
		public const String FIL_REPORTSDIR_DFLT =	"Reports";

		/// <summary>
		/// Name of the report template used for dynamic printable reports.
		/// </summary>
		public const String FIL_DYNREPORTNAME =		"Files.DynamicTemplate";
		public const String FIL_DYNREPORTNAME_DFLT =	"ReportGetGeneral.trdx";

		/// <summary>
		/// Name of the file name format for the configured HTML printable reports.
		/// </summary>
		public const String FIL_REPORTFMT =			"Files.ReportFileFormat";
		/// <summary>
		/// Here the '*' comes before the fixed part of the name.
		/// </summary>
		public const String FIL_REPORTFMT_DFLT =	"*WindowReport.xml";

		/// <summary>
		/// Name of the file name format for the HTML printable reports.
		/// </summary>
		public const String FIL_PRTREPORTFMT =			"Files.PrintableReportFileFormat";
		/// <summary>
		/// Here the '*' sits between a fixed prefix and ".xml", which is the reverse placement of
		/// FIL_REPORTFMT_DFLT.
		/// </summary>
		public const String FIL_PRTREPORTFMT_DFLT =		"ReportConfig*.xml";

		/// <summary>
		/// Name of the filter definition file name.
		/// </summary>
		public const String FIL_FILTERS =			"Files.Filters";
		public const String FIL_FILTERS_DFLT =		"UI.Filters.xml";

		/// <summary>
		/// Name of the dictionary file name format without extension.
		/// </summary>
		public const String FIL_DICTION =			"Files.Dictionary";
		public const String FIL_DICTION_DFLT =		"UI.Dictionary.*.xml";

		/// <summary>
		/// Name of the full dictionary file name format without extension.
		/// </summary>
		public const String FIL_TTDICTION =			"Files.TTDictionary";
		public const String FIL_TTDICTION_DFLT =	"UI.Dictionary.TT.*.xml";

		/// <summary>
		/// Name of the business objects dictionary file name format without extension.
		/// </summary>
		public const String FIL_BODICTION =			"Files.BODictionary";
		/// <summary>
		/// Two patterns are given, separated by a semicolon, and each has its own '*'.
		/// </summary>
		public const String FIL_BODICTION_DFLT =	"BO.Dictionary.*.xml;BOTT.Dictionary.*.xml";

		/// <summary>
		/// Name of the hint dictionary file name format without extension.
		/// </summary>
		public const String FIL_HINTDICTION =			"Files.Hints";
		public const String FIL_HINTDICTION_DFLT =		"hints.*.xml";

		/// <summary>
		/// Name of the template definitions file name.
		/// </summary>
		public const String FIL_TPLDEFS =			"Files.Templates";
		public const String FIL_TPLDEFS_DFLT =		"UI.Templates.xml";

		/// <summary>
		/// Name of the flows file name.
		/// </summary>
		public const String FIL_FLOW =				"Files.Flows";
		public const String FIL_FLOW_DFLT =			"UI.Flows.xml";

		/// <summary>
		/// Name of the business dictionary file name format without extension.
		/// </summary>
		public const String FIL_BDICO =				"Files.BusinessDictionary";
		public const String FIL_BDICO_DFLT =		"BO.Dic.xml";

		/// <summary>
		/// Name of the user's layout settings file name.
		/// </summary>
		public const String FIL_USERSETTINGS =		"Files.UserSettingsFile";
		public const String FIL_USERSETTINGS_DFLT =	"UserSettings.xml";

		/// <summary>
		/// Name of the common icons directory.
		/// </summary>
		public const String FIL_ICONDIR =			"Files.IconsDir";
		public const String FIL_ICONDIR_DFLT =		"icons";

		/// <summary>
		/// Name of the file name format for the HTML welcome pages. The '*' is replaced with the client language.
		/// </summary>
		public const String FIL_INTRO =				"Files.IntroductionHTML";
		/// <summary>
		/// Per the summary, the '*' is replaced with the client language.
		/// </summary>
		public const String FIL_INTRO_DFLT =		"intro*.html";

		/// <summary>
		/// Name of the semicolon-separated list of server-imposed default user settings files.
		/// </summary>
		public const String FIL_DEFAULTFILES =		"Files.DefaultUserSettingsFiles";
		/// <summary>
		/// This is a semicolon-separated list of three file names. Splitting on ';' gives
		/// "UserSettings.xml", "pext.xml" and "pext.sig".
		/// </summary>
		public const String FIL_DEFAULTFILES_DFLT =
													"UserSettings.xml;pext.xml;pext.sig";
        #endregion

        #region Reporting section

        /// <summary>
		/// Name of the 'respond to'/'reply to' URL in generated e-mail reports (mailto syntax prefixed).
		/// </summary>
		public const String RPR_ADMINEMAIL =		"Reporting.AdminEmail";
		/// <summary>
		/// This includes the "mailto:" prefix the summary requires.
		/// </summary>
		public const String RPR_ADMINEMAIL_DFLT =	"mailto:get@vendor.example";

		/// <summary>
		/// Name of the website to link in printable reports (client-independent HTML documents).
		/// </summary>
		public const String RPR_WEBSITE =			"Reporting.WebsiteURL";
		public const String RPR_WEBSITE_DFLT =		"http://www.vendor.example";

		/// <summary>
		/// Name of the website of the "Support" link in printable reports (client-independent HTML documents).
		/// </summary>
		public const String RPR_SUPPORTSITE =			"Reporting.WebSupportURL";
		public const String RPR_SUPPORTSITE_DFLT =		"http://support.vendor.example/get/";

		/// <summary>
		/// Name of the flag that indicates whether the client's computer Microsoft Outlook in-place
		/// editing of reports must be activated or not.
		/// </summary>
		public const String RPR_OUTLOOKEN =			"Reporting.OutlookEnabled";
		public const bool RPR_OUTLOOKEN_DFLT =		false;

        #endregion

        #region Parameters section

        /// <summary>
		/// Name of the flag that indicates whether logging on file is enabled or not.
		/// </summary>
		public const String PAR_ENABLELOG =			"Parameters.EnableTraceLog";
		public const bool PAR_ENABLELOG_DFLT =		false;

		/// <summary>
		/// Determines what level of events are sent to the log file(s):
		/// 0-none, 1-exceptions, 2-errors, 3-warnings and 4-verbose/all.
		/// </summary>
		public const String PAR_LOGEVENTS =			"Parameters.LoggedEvents";
		public const String PAR_LOGEVENTS_DFLT =	"Full";

		/// <summary>
		/// Determines on which communications are logged in the log file.
		/// </summary>
		public const String PAR_LOGMESSAGING =		"Parameters.LogMessaging";
		public const bool PAR_LOGMESSAGING_DFLT =	false;

		/// <summary>
		/// Name of the number of days threshold at which a password expiration warning
		/// is displayed.
		/// </summary>
		public const String PAR_PWDWARNDAYS =		"Parameters.PasswordWarningDays";
		/// <summary>
		/// The warning shows once 14 or fewer days remain, assuming the threshold is inclusive.
		/// </summary>
		public const int PAR_PWDWARNDAYS_DFLT =		14;
        #endregion

        #region Hierarchy graph section

        /// <summary>
		/// Name of the flag that indicates whether the LimitHierachyGraph() aggregation is enabled.
		/// </summary>
		public const String HGR_AGGRENABLED =		"HierarchyGraph.EnableAggregation";
		public const bool HGR_AGGRENABLED_DFLT =	true;

		/// <summary>
		/// Name of the number of nodes threshold under which the LimitHierachyGraph() aggregation
		/// is by-passed.
		/// </summary>
		public const String HGR_NODESTHRES =		"HierarchyGraph.NodesThreshold";
		/// <summary>
		/// Graphs with fewer than 50 nodes skip the aggregation.
		/// </summary>
		public const int HGR_NODESTHRES_DFLT =		50;

		/// <summary>
		/// Name of the number of passes in the LimitHierachyGraph() aggregation process.
		/// </summary>
		public const String HGR_NPASSES =			"HierarchyGraph.NumberOfPasses";
		/// <summary>
		/// One pass is run by default.
		/// </summary>
		public const int HGR_NPASSES_DFLT =			1;

		/// <summary>
		/// Name of the flag that indicates whether the aggregation process must start around
		/// the current graph's center or drill down.
		/// </summary>
		public const String HGR_AGGAROUND =			"HierarchyGraph.AggregateAround";
		public const bool HGR_AGGAROUND_DFLT =		true;
        #endregion

        #region Affinity graph section

        /// <summary>
		/// Name of the number of 'people jumps' accepted on publishings and ownership involvements.
		/// </summary>
		public const String AGR_MAXPPLJUMPS =			"AffinityGraph.MaxPeopleJumps";
		public const int AGR_MAXPPLJUMPS_DFLT =			2;

		/// <summary>
		/// Name of the number of 'legal entity' edges accepted when going through associativity links,
		/// i.e. at least 1 to reach people
		/// </summary>
		public const String AGR_MAXLEGALJUMPS =			"AffinityGraph.MaxLegalJumps";
		/// <summary>
		/// The default of 0 accepts no legal-entity edges.
		/// </summary>
		public const int AGR_MAXLEGALJUMPS_DFLT =		0;

		/// <summary>
		/// Name of the number of people nodes required to trigger an aggregation.
		/// </summary>
		public const String AGR_MAXPPLNODES =			"AffinityGraph.MaxPeopleNodes";
		public const int AGR_MAXPPLNODES_DFLT =			100;

		/// <summary>
		/// Name of the number of company nodes required to trigger an aggregation.
		/// </summary>
		public const String AGR_MAXCOMPNODES =			"AffinityGraph.MaxCompanyNodes";
		public const int AGR_MAXCOMPNODES_DFLT =		20;

		/// <summary>
		/// Name of the number of paralleled nodes kept in an update.
		/// </summary>
		public const String AGR_MAXHISTORY =			"AffinityGraph.MaxHistoryNodes";
		public const int AGR_MAXHISTORY_DFLT =			10;

		/// <summary>
		/// Name of the flag that indicates whether all current information is shown when
		/// browsing in time.
		/// </summary>
		public const String AGR_ONLYCURRENT =			"AffinityGraph.ShowCurrentLinksOnly";
		public const bool AGR_ONLYCURRENT_DFLT =		false;

		/// <summary>
		/// Name of the list of link types that are excluded from a neighborhood exploration
		/// </summary>
		public const String NG_EXCLUDEDRELATIONS =			"NeighborGraph.ExcludedRelations";
		public const String NG_EXCLUDEDRELATIONS_DFLT =		"Affinity";

		/// <summary>
		/// Name of the number of 'legal entity' edges accepted when going through the graph.
		/// </summary>
		public const String GGR_MAXGRJUMPS =			"GroupGroupGraph.MaxGroupJumps";
		public const int GGR_MAXGRJUMPS_DFLT =			2;

		/// <summary>
		/// Name of the percentage under which a link is not taken into account.
		/// </summary>
		public const String GGR_MINPRRATIO =			"GroupGroupGraph.MinPRRatio";
		/// <summary>
		/// With 0 percent as the threshold, no link falls under it, so none is dropped.
		/// </summary>
		public const int GGR_MINPRRATIO_DFLT =			0;

		/// <summary>
		/// Name of the number of nodes threshold.
		/// </summary>
		public const String GGR_MAXNOFNODE =			"GroupGroupGraph.MaxNofNode";
		public const int GGR_MAXNOFNODE_DFLT =			150;

		/// <summary>
		/// Name of the number of parallel relations kept in a neighborhood search
		/// </summary>
		public const String GGR_MAXHISTORY =			"GroupGroupGraph.MaxHistoryNodes";
		public const int GGR_MAXHISTORY_DFLT =			10;
        #endregion

        #region Online help section

        /// <summary>
		/// Name of the base URL of the online helps.
		/// </summary>
		public const String OH_GENERIC =			"OnlineHelp.GenericHelp";
		public const String OH_GENERIC_DFLT =		"http://get.vendor.example";

		/// <summary>
		/// Name of the URL suffix to index pages.
		/// </summary>
		public const String OH_METAINDEX =			"OnlineHelp.MetaIndex";
		public const String OH_METAINDEX_DFLT =		"?topic=index";

		/// <summary>
		/// Name of the URL suffix to search pages.
		/// </summary>
		public const String OH_METASEARCH =			"OnlineHelp.MetaSearch";
		public const String OH_METASEARCH_DFLT =	"?topic=search";
        #endregion

        #region MetaData section

        /// <summary>
		/// Name of the semicolon-separated list of enumerations that are represented into a tree view.
		/// </summary>
		public const String META_TREE_ENUMS =				"MetaData.TreeEnums";
		public const String META_TREE_ENUMS_DFLT =			"";

		/// <summary>
		/// Name of the default format for integers if not specified in the meta data.
		/// </summary>
		public const String META_INTEGER_FORMAT =			"MetaData.DefaultIntegerFormat";
		/// <summary>
		/// This is a .NET custom numeric format. "#0" rounds to a whole number and keeps at least
		/// one digit: 1234.6 gives "1235" and 0.4 gives "0".
		/// </summary>
		public const String META_INTEGER_FORMAT_DFLT =		"#0";

		/// <summary>
		/// Name of the default format for weight if not specified in the meta data.
		/// </summary>
		public const String META_WEIGHT_FORMAT =			"MetaData.DefaultWeightFormat";
		/// <summary>
		/// The format always shows three decimals, so 2.5 gives "2.500".
		/// </summary>
		public const String META_WEIGHT_FORMAT_DFLT =		"0.000";

		/// <summary>
		/// Name of the default format for floating points if not specified in the meta data.
		/// </summary>
		public const String META_FLOAT_FORMAT =				"MetaData.DefaultFloatingPointFormat";
		/// <summary>
		/// The format gives two decimals with at least one integer digit, so 0.456 gives "0.46".
		/// </summary>
		public const String META_FLOAT_FORMAT_DFLT =		"#0.00";

		/// <summary>
		/// Name of the default format for money amounts if not specified in the meta data.
		/// </summary>
		public const String META_MONEY_FORMAT =				"MetaData.DefaultMoneyFormat";
		/// <summary>
		/// Money uses three decimals, so 12.3456 gives "12.346".
		/// </summary>
		public const String META_MONEY_FORMAT_DFLT =		"#0.000";

		/// <summary>
		/// Name of the default format for date if not specified in the meta data.
		/// </summary>
		public const String META_DATE_FORMAT =				"MetaData.DefaultDateFormat";
		/// <summary>
		/// In this .NET date format, "MM" is the month and "dd" the day. Lowercase "mm" would mean
		/// minutes.
		/// </summary>
		public const String META_DATE_FORMAT_DFLT =			"yyyy-MM-dd";
        #endregion

        #region ECAS user authentication

        /// <summary>
        /// Name of the flag that indicates whether ECAS authentication is bypassed or not.
        /// </summary>
        public const String ECAS_USERMODE =         "Authentication.EcasMode";
		public const TriStateEnum ECAS_USERMODE_DFLT = TriStateEnum.False;

		/// <summary>
		/// Name of the base URL of the ECAS server.
		/// </summary>
		public const String ECAS_ROOT_URL =			"Authentication.EcasServerRootUrl";
		public const String ECAS_ROOT_URL_DFLT =	"https://your.ecas.server";

		/// <summary>
		/// Name of the call to the ECAS login procedure.
		/// </summary>
		public const String ECAS_LOGIN_URL =		"Authentication.EcasLoginUrl";
		/// <summary>
		/// The '{0}' is filled with the service value through string formatting.
		/// </summary>
		public const String ECAS_LOGIN_URL_DFLT =	"/cas/login?service={0}";

		/// <summary>
		/// Name of the call to obtain a Proxy Ticket.
		/// </summary>
		public const String ECAS_DESKTOPTICK_URL =	"Authentication.EcasDesktopTicketUrl";
		/// <summary>
		/// Two placeholders are used here. '{0}' takes the proxy granting ticket and '{1}' the
		/// target service, in that order.
		/// </summary>
		public const String ECAS_DESKTOPTICK_URL_DFLT = "/cas/proxy?pgt={0}&targetService={1}";

		/// <summary>
		/// Name of the call to validate a ticket.
		/// </summary>
		public const String ECAS_TICKVALID_URL =	"Authentication.EcasGrantingTicketUrl";
		/// <summary>
		/// Both literals are joined at compile time, so the result is still a constant. '{0}' takes
		/// the service and '{1}' the ticket.
		/// </summary>
		public const String ECAS_TICKVALID_URL_DFLT = "/cas/TicketValidationService?proxyGrantingProtocol=DESKTOP" +
														"&ticketTypes=SERVICE,DESKTOP&service={0}&ticket={1}";
        /// <summary>
        /// Name of the overriding application name to use in the ECAS service parameter.
        /// It is only examined if proxy mode is on, or else the application always uses its own base URL.
        /// </summary>
		public const String ECAS_FORCEDSVCNAME =    "Authentication.EcasForcedServiceName";
		public const String ECAS_FORCEDSVCNAME_DFLT = "";

        #endregion

        #region Welcome screen

        /// <summary>
        /// Name of the number of data sources of a country to reach GREEN zone.
        /// </summary>
        public const String WW_COUNTTHRESHOLD = "WelcomeScreen.StatsCountAlertThresholdNorm";
        /// <summary>
        /// This is a double ratio, not a whole count.
        /// </summary>
        public const double WW_COUNTTHRESHOLD_DFLT = 0.9;
        #endregion

        #region Dashboards
        /// <summary>
		/// Name of the flag that indicates whether double-click is enabled or not as a way to proceed to
		/// an action in dashboards. In all cases selection is enabled.
		/// </summary>
		public const String DASH_DBLCLICKENABLE =		"Dashboards.EnableDoubleClickDefaultAction";
		public const bool DASH_DBLCLICKENABLE_DFLT =	false;

		/// <summary>
		/// Name of the numeric value that gets the maximum page size.
		/// </summary>
		public const String DASH_MAXPAGESZ =		"Dashboards.MaxPageSize";
		/// <summary>
		/// The default maximum page size is 200. It must stay at or above DASH_MINPAGESZ_DFLT,
		/// which is 10.
		/// </summary>
		public const int DASH_MAXPAGESZ_DFLT =		200;

		/// <summary>
		/// Name of the numeric value that gets the minimum page size.
		/// </summary>
		public const String DASH_MINPAGESZ =		"Dashboards.MinPageSize";
        /// <summary>
        /// The default minimum page size is 10. It must stay at or below DASH_MAXPAGESZ_DFLT, which
        /// is 200.
        /// </summary>
        public const int DASH_MINPAGESZ_DFLT = 10;
        #endregion

        #region Licensing

        /// <summary>
        /// Name of the flag that indicates whether searches and hyper-links that significantly slow down the network are enabled.
        /// </summary>
        public const String LICENSE_ALLOWLIMITEDCNX = "Licensing.AllowLimitedAccessConnections";
        public const bool LICENSE_ALLOWLIMITEDCNX_DFLT = false;
        #endregion

        #region Debug

        /// <summary>
        /// Name of the flag that indicates whether the dashboard file must be used or not.
        /// It's used to disable caching if true.
        /// </summary>
        public const String DBG_FORCEDASHBOARDFILE =    "Debug.ForceDashboardFileUse";
		/// <summary>
		/// Per the summary, turning this on disables caching of the dashboard file.
		/// </summary>
		public const bool DBG_FORCEDASHBOARDFILE_DFLT = false;
        #endregion

        #region Error Handling

        /// <summary>
        /// Name of the flag that indicates whether to skip errors about a report's
        /// 'neighborhood' which have no records.
        /// </summary>
        public const string ERRHANDLING_NOREPBORECORDS = "ErrorHandling.SkipReportNeighborhoodNoRecordErrors";
        public const bool ERRHANDLING_NOREPBORECORDS_DFLT = false;

        /// <summary>
        /// Name of the flag that indicates whether to skip errors about a report's
        /// 'neighborhood' which won't provide any interesting record.
        /// </summary>
        public const String ERRHANDLING_NOREPMAXREACHED = "ErrorHandling.SkipReportNeighborhoodMaxReachErrors";
        public const bool ERRHANDLING_NOREPMAXREACHED_DFLT = false;
        #endregion

        #region Url Parsing

        /// <summary>
        /// Name of the flag that indicates whether notes become hyperlinks if they seem that way.
        /// </summary>
        public const String URLPARSE_VALIDATE = "UrlParsing.ValidateUrls";
        public const bool URLPARSE_VALIDATE_DFLT = false;

        /// <summary>
        /// Name of the flag that indicates whether such hyperlinks' target titles are going to be downloaded
        /// at start-up in order to provide real-time reference information.
        /// </summary>
        public const String URLPARSE_FETCHTITLES =      "UrlParsing.FetchTitles";
        /// <summary>
        /// This only matters when notes are turned into hyperlinks, which is what URLPARSE_VALIDATE
        /// controls.
        /// </summary>
        public const bool URLPARSE_FETCHTITLES_DFLT = false;

        #endregion

    }
}
