/*
 * Gives the whole client one static, process-wide view of a single loaded Settings store. It turns
 * string keys into typed values, each with a built-in default, and builds file paths and server
 * URLs from those values. A Load overload must run first: it records the application, common and
 * local data roots and creates the Settings instance that the getters read, and until then those
 * getters dereference a null field. Path getters branch on ConfigFilesLocation and
 * IsPortableInstall, using Path.Combine on local folders in Local mode and plain concatenation
 * onto ServerURL otherwise. Two lookups are cached in static fields on first use, and
 * directory-creation failures can be reported through ExceptionHappened instead of being thrown.
 */
using System;
using System.Collections.Generic;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.Utilities.DataStructures;
using System.IO;
using System.Net;
using System.Drawing;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.ClientApp.Config
{
	/// <summary>
	/// Class that handles parsing and providing values of the Settings, with extra knowledge about typed settings.
	/// </summary>
	public class ClientSettings
	{
		/// <summary>
		/// Invoqued when a value has been changed.
		/// </summary>
		static public event EventHandler<SettingsEventArgs> ValueChanged
		{
			// The accessors keep handlers in a static delegate, so a subscriber stays referenced
			// for the life of the process until it removes itself.
			add { _valueChanged += value; }
			remove { _valueChanged -= value; }
		}
		/// <summary>
		/// Only OnValueChanged raises this, and only the Load(Uri, String) overload wires
		/// OnValueChanged to the store, so subscribers hear nothing after the file-based Load
		/// overloads.
		/// </summary>
		static private EventHandler<SettingsEventArgs> _valueChanged;

        /// <summary>
        /// Indicates a exception that has been handled but should still be showed
        /// </summary>
        static public event EventHandler<UnhandledExceptionEventArgs> ExceptionHappened
        {
            add { _exceptionHappened += value; }
            remove { _exceptionHappened -= value; }
        }
        /// <summary>
        /// CreateIfNotExists checks this. With at least one handler attached, a directory-creation
        /// error is reported here with IsTerminating false and then swallowed. With no handler, the
        /// error is rethrown.
        /// </summary>
        static private EventHandler<UnhandledExceptionEventArgs> _exceptionHappened;

		/// <summary>
		/// This is the single store the typed getters read, and it is null until a Load overload
		/// runs, so such a getter throws NullReferenceException before then. Each Load call
		/// replaces it with a fresh instance.
		/// </summary>
		static private Settings _settings;
		/// <summary>
		/// Set by the four-argument Load and by Load(Uri, String). ApplicationPath returns it as
		/// is, and portable installs resolve relative folders against it.
		/// </summary>
		static private string _rootPath;
		/// <summary>
		/// Set only by the four-argument Load. Non-portable installs resolve shared folders such as
		/// UI, plugins, icons, reports and config against it.
		/// </summary>
		static private string _commonAppPath;
		/// <summary>
		/// Set only by the four-argument Load. Non-portable installs place per-user folders (logs,
		/// user configuration, exports) under it and create them on demand.
		/// </summary>
		static private string _localAppPath;
		/// <summary>
		/// A lazy cache for IsTreeEnumeration, where null means not built yet. It is filled once
		/// from TreeEnumerations and then kept for the rest of the process.
		/// </summary>
		static private List<string> _treeEnums = null;

        public enum AuthenticationTypesEnum : byte { Local = 0, LDAP = 1, Database = 2 };

        /// <summary>
        /// ConfigFilesLocation returns this type. The path getters compare only against Local, so
        /// both RemoteHTTP and User take the branches that build paths from ServerURL.
        /// </summary>
        public enum LocationModeEnum : byte { Local = 0, RemoteHTTP = 1, User = 2 };
        
        /// <summary>
        /// Values start at 1. ConnectionProtocol parses the setting into this type, and ServerURL
        /// uses it to choose the scheme and the port key.
        /// </summary>
        public enum ProtocolTypeEnum : byte {HTTP=1, HTTPS=2, TCP=3};

		#region File constants
		/// <summary>
		/// The key and default file name read by UserExportTemplatesFile. A relative value ends up
		/// under UserConfigurationPath.
		/// </summary>
		const string FIL_USEREXPTPL = "Files.UserExportTemplates";
		const string FIL_USEREXPTPL_DFLT = "pext.xml";
		#endregion

		#region Connection settings

		#region General connection

        /// <summary>
        /// Activates the use of server-side translations
        /// </summary>
        public static bool EnableServerTranslations
        {
            get
            {
                // false is passed as the default, so server-side translations are requested only
                // when the setting enables them.
                return _settings.GetValueOrDefault<Boolean>("Connection.EnableServerTranslations", false);
            }
        }

		#endregion


		#endregion

		#region Error handling

		static public bool SkipReportNeighborhoodNoRecordErrors
		{
			get
			{
                // Each getter in this region reads one boolean key and passes false as the
                // default.
                return _settings.GetValueOrDefault<Boolean>("ErrorHandling.SkipReportNeighborhoodNoRecordErrors", false);
			}
		}
		static public bool SkipReportNeighborhoodMaxReachedErrors
		{
			get
			{
                // The key reads "MaxReachErrors", not "MaxReachedErrors" like the property name,
                // so a settings file must use the key's exact spelling.
                return _settings.GetValueOrDefault<Boolean>("ErrorHandling.SkipReportNeighborhoodMaxReachErrors", false);
			}
		}

		#endregion

		#region URL parsing settings

		static public bool ValidateUrls
		{
			get
			{
				// Like FetchUrlTitles below, this reads a UrlParsing key with false as the
				// default.
				return _settings.GetValueOrDefault<bool>("UrlParsing.ValidateUrls", false);
			}
		}

		static public bool FetchUrlTitles
		{
			get
			{
				return _settings.GetValueOrDefault<bool>("UrlParsing.FetchTitles", false);
			}
		}

		#endregion

		#region Licensing

		static public bool AllowLimitedAccessConnections
		{
			get
			{
                // Default false.
                return _settings.GetValueOrDefault<bool>("Licensing.AllowLimitedAccessConnections", false);
			}
		}

		#endregion

		#region General

		/// <summary>
		/// Indicates if the settings are loaded
		/// </summary>
		static public bool IsLoaded
		{
			// Tests only whether Instance is non-null, which happens as soon as any Load overload
			// assigns a Settings object.
			get { return Instance != null; }
		}

		static public bool EnableHooks
		{
			get
			{
				// Unlike most flags here, EnableHooks and UseContextClickForMenus default to true.
				// The generic type comes from the default argument.
				return _settings.GetValueOrDefault("General.EnableHooks", true);
			}
		}

		static public bool UseContextClickForMenus
		{
			get
			{
				return _settings.GetValueOrDefault("General.UseContextClick", true);
			}
		}

		static public bool ShowCompleteAuthenticationErrors
		{
			get
			{
				// Default false.
				return _settings.GetValueOrDefault("General.CompleteAuthenticationMessages", false);
			}
		}

		static private string TreeEnumerations
		{
			get
			{
				// Supplies the raw list for IsTreeEnumeration. The empty-string default means no
				// data type counts as a tree enumeration.
				return _settings.GetValueOrDefault("MetaData.TreeEnums", "");
			}
		}

		/// <summary>
		/// Compares a data type name against the configured list, building and caching that list on
		/// the first call.
		/// </summary>
		static public bool IsTreeEnumeration(string dataTypeName)
		{
            //initialisation de la liste de trees
			if (_treeEnums == null)
			{
				// The list is assigned before it is filled, so an empty setting still leaves a
				// non-null empty list, and the setting is not read again on later calls.
				_treeEnums = new List<string>();
				string enm = TreeEnumerations;
				if (!String.IsNullOrEmpty(enm))
				{
					// Spaces, semicolons and commas all separate names, and empty pieces are
					// dropped. For example, "Sector; Region,,Zone" gives three names: Sector,
					// Region and Zone.
					_treeEnums.AddRange(enm.Split(new[]{' ', ';', ','}, StringSplitOptions.RemoveEmptyEntries));
				}
			}

			// List.Contains uses default string equality, so the match is case-sensitive and
			// exact. With the list above, "sector" returns false.
			return _treeEnums.Contains(dataTypeName);
		}

		#endregion

		#region Online help

		static public string GenericHelpUrl
		{
			get
			{
				// An absolute default, unlike the two meta-help getters below, which are relative
				// to ServerURL.
				return _settings.GetValueOrDefault<string>("OnlineHelp.GenericHelp", "http://help.product.example");
			}
		}

		static public string MetaHelpIndex
		{
			get
			{
				// ServerURL always ends with '/', so the relative default becomes a query on the
				// server root. The host part, then '/', then "?topic=index".
				return ServerURL + _settings.GetValueOrDefault<string>("OnlineHelp.MetaIndex", "?topic=index");
			}

		}

		static public string MetaHelpSearch
		{
			get
			{
				// Built the same way as MetaHelpIndex, from the MetaSearch key.
				return ServerURL + _settings.GetValueOrDefault<string>("OnlineHelp.MetaSearch", "?topic=search");
			}
		}

		#endregion

		#region UI Files

		static public String UIFilesDirectory
		{
			get
			{
				// The "UI" folder name is fixed. Only the base changes: ApplicationPath for
				// portable installs, CommonAppPath otherwise.
				if (IsPortableInstall)
					return Path.Combine(ApplicationPath, "UI");
				else
					return Path.Combine(CommonAppPath, "UI");
			}
		}

		static public string GetUISubFolder(string relPath)
		{
			// When relPath is rooted, Path.Combine returns relPath unchanged, so callers can pass
			// absolute folders through this method.
			return Path.Combine(UIFilesDirectory, relPath);
		}

		#endregion

		#region Interface behaviour

		static public bool EnableDashboardDblClickDefaultAction
		{
			get
			{
				return _settings.GetValueOrDefault<bool>("Dashboards.EnableDoubleClickDefaultAction", false);
			}
		}

		static public bool EnableDblClickDefaultAction
		{
			get
			{
				return _settings.GetValueOrDefault<bool>("General.EnableDoubleClickDefaultAction", true);
			}
		}

		static public bool ShowWelcomeWindow
		{
			get
			{
				return _settings.GetValueOrDefault<bool>("General.ShowWelcomeWindow", true);
			}
		}

		#endregion

		/// <summary>
		/// The settings key under which RegisteredExportPlugins stores its semicolon-separated list
		/// of DLL names.
		/// </summary>
		const string PLUGIN_EXPORTDLL_REGISTER = "General.ExportPlugins";
		
		#region Plugins

		/// <summary>
		/// Gets the path where the plugins may be found
		/// </summary>
		static public String PluginsDirectory
		{
			get
			{
				// Environment variables are expanded before the rooted check. A value such as
				// "%ProgramData%\plugins" is therefore returned as an absolute path, while a bare
				// "plugins" is joined to the install or common root.
				String path = Environment.ExpandEnvironmentVariables(_settings.GetValueOrDefault<String>("Files.PluginsDir", "plugins"));
				if (Path.IsPathRooted(path)) return path;

				//Not a rooted path so set it to something meaningful
				if (IsPortableInstall)
					return Path.Combine(ApplicationPath, path);
				else
					return Path.Combine(CommonAppPath, path);
			}
		}

		/// <summary>
		/// Gets or sets a string describing all the registered plugins to use for export (separated by ';')
		/// </summary>
		static private String RegisteredExportPlugins
		{
			// null is passed as the default, so ExportPlugins can tell "no plugins registered"
			// from a list.
			get { return _settings.GetValueOrDefault<String>(PLUGIN_EXPORTDLL_REGISTER, null); }
			set
			{
				// Unlike the other setters in this class, this one writes the value and then
				// persists the store at once with Save(true).
				_settings.SetValue(PLUGIN_EXPORTDLL_REGISTER, value);
				_settings.Save(true);
			}
		}

		/// <summary>
		/// Gets the export plugins (.dll files) that should be loaded.
		/// The returned strings are a full path
		/// </summary>
		static public IEnumerable<String> ExportPlugins
		{
			get
			{
				// This is an iterator, so nothing here runs until the caller enumerates the
				// result. The setting is read at that point, not when the property is accessed.
				if (!String.IsNullOrEmpty(RegisteredExportPlugins))
				{
					string path = PluginsDirectory;

					// Split(';') keeps empty pieces. An empty segment, such as the end of
					// "a.dll;", combines to the plugins directory itself rather than to a DLL.
					foreach (String str in RegisteredExportPlugins.Split(';'))
					{
						// Each name is joined to PluginsDirectory. "exp.dll" becomes
						// PluginsDirectory\exp.dll, and a rooted name is returned as it is.
						yield return Path.Combine(path, str);
					}
				}
			}
		}
		#endregion

        static public string ScoreDataTypeName
        {
            // The default data type name for scores is "Score".
            get {return _settings.GetValueOrDefault<String>("General.ScoreType","Score");}
        }

		#region Parameters

		static public Int32 PasswordWarningDays
		{
			get
			{
				// 14 is passed as the default number of days.
				return _settings.GetValueOrDefault<int>("Parameters.PasswordWarningDays", 14);
			}
		}

		static public bool LogMessagingLayer
		{
			get
			{
				return _settings.GetValueOrDefault<bool>("Parameters.LogMessaging", false);
			}
		}

		#region Proxy settings

		static public TriStateEnum UseProxy
		{
			get
			{
				// The TriStateEnum default is Auto.
				return _settings.GetValueOrDefault<TriStateEnum>("Connection.UseProxy", TriStateEnum.Auto);
			}
		}

		static public String ProxyFullURL
		{
			get
			{
				String hostname = _settings.GetValueOrDefault<String>("Connection.ProxyName", null);
				// With no host name configured, this returns an empty string rather than null, so
				// callers can skip the proxy with a single emptiness check.
				if (String.IsNullOrEmpty(hostname)) return String.Empty;

				int port = _settings.GetValueOrDefault<int>("Connection.ProxyPort", ClientSettingsConstants.CNX_PROXYPORT_DFLT);
				return String.Format("http://{0}:{1}", hostname, port);
			}
		}

		static public String ProxyName
		{
			get
			{
				// Unlike ProxyFullURL, this passes null as the default, so a missing proxy reads
				// as null.
				return _settings.GetValueOrDefault<String>("Connection.ProxyName", null);
			}
		}

		static public int ProxyPort
		{
			get
			{
				// Uses the same key and default constant as ProxyFullURL, so both agree on the
				// port.
				return _settings.GetValueOrDefault<int>("Connection.ProxyPort", ClientSettingsConstants.CNX_PROXYPORT_DFLT);
			}
		}

		static public Boolean ProxyDefaultAuthentication
		{
			get
			{
				return _settings.GetValueOrDefault<Boolean>("Connection.ProxyAuthUseDefault", true);
			}
			set
			{
				// This setter, like the proxy credential setters below, only changes the in-memory
				// value. It does not call Save, so the change is not written back here.
				_settings.SetValue("Connection.ProxyAuthUseDefault", value);
			}
		}

		/// <summary>
		/// The keys are held in constants because the getter and setter of each credential property
		/// must use the same name.
		/// </summary>
		const string PROXY_USER = "Connection.ProxyUserName";
		const string PROXY_PASS = "Connection.ProxyUserPass";
		const string PROXY_DOM = "Connection.ProxyUserDomain";


		static public String ProxyAuthenticationUser
		{
			get
			{
				// null default: no user name configured.
				return _settings.GetValueOrDefault<String>(PROXY_USER, null);
			}
			set
			{
				_settings.SetValue(PROXY_USER, value);
			}
		}

		static public String ProxyAuthenticationPassword
		{
			get
			{
				// null default. The value is returned and stored exactly as the settings hold it.
				return _settings.GetValueOrDefault<String>(PROXY_PASS, null);
			}
			set
			{
				_settings.SetValue(PROXY_PASS, value);
			}
		}
		static public String ProxyAuthenticationDomain
		{
			get
			{
				// null default: no domain configured.
				return _settings.GetValueOrDefault<String>(PROXY_DOM, null);
			}
			set
			{
				_settings.SetValue(PROXY_DOM, value);
			}
		}

		#endregion


		#region Graphing parameters

		#region Interests and affiliations Graph

		public static int AffinityGraphMaxCompanyNodes
		{
			get
			{
				// The default comes from ClientSettingsConstants, as it does for the other graph
				// limits.
				return _settings.GetValueOrDefault<int>("AffinityGraph.MaxCompanyNodes", ClientSettingsConstants.AGR_MAXCOMPNODES_DFLT);
			}
		}

		public static int AffinityGraphMaxPeopleNodes
		{
			get
			{
				return _settings.GetValueOrDefault<int>("AffinityGraph.MaxPeopleNodes", ClientSettingsConstants.AGR_MAXPPLNODES_DFLT);
			}
		}

		public static int AffinityGraphMaxLegalJumps
		{
			get
			{
				int jumps = _settings.GetValueOrDefault<int>("AffinityGraph.MaxLegalJumps", ClientSettingsConstants.AGR_MAXLEGALJUMPS_DFLT);
				// The configured value is passed to Settings.InRange with the bounds 0 and 1
				// before it is returned.
				return Settings.InRange(jumps, 0, 1);
			}
		}

		public static int AffinityGraphMaxPeopleJumps
		{
			get
			{
				int jumps = _settings.GetValueOrDefault<int>("AffinityGraph.MaxPeopleJumps", ClientSettingsConstants.AGR_MAXPPLJUMPS_DFLT);
				// Passed to Settings.InRange with the bounds 1 and 2.
				return Settings.InRange(jumps, 1, 2);
			}
		}

		public static int AffinityGraphMaxHistoryNodes
		{
			get
			{
				return _settings.GetValueOrDefault<int>("AffinityGraph.MaxHistoryNodes", ClientSettingsConstants.AGR_MAXHISTORY_DFLT);
			}
		}

		public static bool AffinityGraphOnlyCurrentLinks
		{
			get
			{
				// Default false.
				return _settings.GetValueOrDefault<bool>("AffinityGraph.ShowCurrentLinksOnly", false);
			}
		}

		#endregion

		#region Group Group Graph

		public static int GroupGroupGraphMaxGroupJumps
		{
			get
			{
				// Group-group graph limits use GGR_ constants as defaults.
				return _settings.GetValueOrDefault<int>("GroupGroupGraph.MaxGroupJumps", ClientSettingsConstants.GGR_MAXGRJUMPS_DFLT);
			}
		}

		public static Double GroupGroupGraphMinPRRatio
		{
			get
			{
				// Read as a Double, unlike the integer limits around it.
				return _settings.GetValueOrDefault<Double>("GroupGroupGraph.MinPRRatio", ClientSettingsConstants.GGR_MINPRRATIO_DFLT);
			}
		}

		public static int GroupGroupGraphMaxNofNode
		{
			get
			{
				return _settings.GetValueOrDefault<int>("GroupGroupGraph.MaxNofNode", ClientSettingsConstants.GGR_MAXNOFNODE_DFLT);
			}
		}

		public static int GroupGroupGraphMaxHistoryNodes
		{
			get
			{
				return _settings.GetValueOrDefault<int>("GroupGroupGraph.MaxHistoryNodes", ClientSettingsConstants.GGR_MAXHISTORY_DFLT);
			}
		}

		#endregion

		#region Hierarchy Graph

		public static int HierarchyGraphNumberOfPasses
		{
			get
			{
				// The hierarchy graph settings below read HGR_ constants and boolean defaults of
				// true.
				return _settings.GetValueOrDefault<int>("HierarchyGraph.NumberOfPasses", ClientSettingsConstants.HGR_NPASSES_DFLT);
			}
		}

		/// <summary>
		/// The number of nodes above which the graph will be post-aggregated?
		/// </summary>
		public static int HierarchyGraphNodesThreshold
		{
			get
			{
				return _settings.GetValueOrDefault<int>("HierarchyGraph.NodesThreshold", ClientSettingsConstants.HGR_NODESTHRES_DFLT);
			}
		}

		/// <summary>
		/// Determines if we should wrap the aggregate around the current node or simply put it in the top right corner
		/// </summary>
		public static bool HierarchyGraphAggregateAround
		{
			get
			{
				// Default true.
				return _settings.GetValueOrDefault<bool>("HierarchyGraph.AggregateAround", true);
			}
		}

		/// <summary>
		/// Enable or disable the aggregation
		/// </summary>
		public static bool HierarchyGraphAggregationEnabled
		{
			get
			{
				// Default true.
				return _settings.GetValueOrDefault<bool>("HierarchyGraph.EnableAggregation", true);
			}
		}

		#endregion
		#endregion

		#region Logging

		static public Boolean EnableLogging
		{
			get
			{
				// Trace logging is off unless the setting enables it.
				return _settings.GetValueOrDefault<Boolean>("Parameters.EnableTraceLog", false);
			}
		}

		static public String LoggedEvents
		{
			get
			{
				// The default event selection is "Full".
				return _settings.GetValueOrDefault<String>("Parameters.LoggedEvents", "Full");
			}
		}
		#endregion

		#endregion

		#region Icons

		public static LocationModeEnum ConfigFilesLocation
		{
			// The default is Local. The file-path getters that compare against Local use this to
			// choose between file-system paths and server-relative URLs.
			get { return _settings.GetValueOrDefault<LocationModeEnum>("Files.Location", LocationModeEnum.Local); }
		}

		static public String IconsDirectory
		{
			get
			{
                // In Local mode the folder is expanded and resolved like PluginsDirectory: rooted
                // values win, then the install or common root.
                if (ConfigFilesLocation == LocationModeEnum.Local)
                {
                    String path = Environment.ExpandEnvironmentVariables(_settings.GetValueOrDefault<String>("Files.IconsDir", "icons"));
                    if (Path.IsPathRooted(path)) return path;

                    if (IsPortableInstall)
                        return Path.Combine(ApplicationPath, path);
                    else
                        return Path.Combine(CommonAppPath, path);
                }
                else
                {
                    // In remote mode the setting is appended to ServerURL without variable
                    // expansion. A trailing '/' is added so callers can append a file name
                    // directly; "icons" becomes the server base followed by "icons/".
                    String url = ServerURL + _settings.GetValueOrDefault<String>("Files.IconsDir", "icons");
                    if (!url.EndsWith("/")) url += "/";
                    return url;
                }
			}
		}

		#endregion

		#region First write

		static public Boolean UseOutlookForReporting
		{
			get
			{
				// The reporting getters below only return their keys' values or built-in defaults.
				return _settings.GetValueOrDefault<Boolean>("Reporting.OutlookEnabled", false);
			}
		}

		static public String AdministratorEMail
		{
			get
			{
				return _settings.GetValueOrDefault<String>("Reporting.AdminEmail", "mailto:support@product.example");
			}
		}

		static public String WebsiteURL
		{
			get
			{
				return _settings.GetValueOrDefault<String>("Reporting.WebsiteURL", "http://www.product.example");
			}
		}
		static public String SupportWebsiteURL
		{
			get
			{
				return _settings.GetValueOrDefault<String>("Reporting.WebSupportURL", "http://support.product.example/get/");
			}
		}

		static public String ApplicationPath
		{
			// Returns the root given to the last Load overload that set it. The file-only
			// Load(String) leaves it unchanged.
			get { return _rootPath; }
		}

		/// <summary>
		/// Gets the path where user settings are saved
		/// </summary>
		static public String LocalAppPath
		{
			get
			{
				// The summary repeats CommonAppPath's. This returns the per-user root set by the
				// four-argument Load.
				return _localAppPath;
			}
		}

		/// <summary>
		/// Gets the path where user settings are saved
		/// </summary>
		static public String CommonAppPath
		{
			get
			{
				// The shared root set by the four-argument Load, used by non-portable installs.
				return _commonAppPath;
			}
		}

		/// <summary>
		/// Gets the file containing the user settings
		/// </summary>
		static public String UserSettingsFile
		{
			get
			{
				// Environment variables are expanded first. A rooted result is used as is, and
				// anything else sits under UserConfigurationPath.
				String path = Environment.ExpandEnvironmentVariables(_settings.GetValueOrDefault<String>("Files.UserSettingsFile", "UserSettings.xml"));

				if (Path.IsPathRooted(path)) return path;

				return Path.Combine(UserConfigurationPath, path);
			}
		}

		/// <summary>
		/// Gets the file containing the definition of user export templates
		/// </summary>
		static public String UserExportTemplatesFile
		{
			get
			{
				// Resolved exactly like UserSettingsFile, but with the FIL_USEREXPTPL key and
				// default.
				String path = Environment.ExpandEnvironmentVariables(_settings.GetValueOrDefault<String>(FIL_USEREXPTPL, FIL_USEREXPTPL_DFLT));

				if (Path.IsPathRooted(path)) return path;

				return Path.Combine(UserConfigurationPath, path);
			}
		}

		static public String DashboardsFile
		{
			get
			{
				// This file and the filter, template and flow files below share one pattern. In
				// Local mode the value is expanded and, when relative, joined to
				// ConfigurationPath.
				if (ConfigFilesLocation == LocationModeEnum.Local)
				{
					string dashboardFile = Environment.ExpandEnvironmentVariables(_settings.GetValueOrDefault<string>("Files.DashboardsFile", "Dashboards.xml"));
					if (Path.IsPathRooted(dashboardFile)) return dashboardFile;

					return Path.Combine(ConfigurationPath, dashboardFile);
				}
				else
				{
					// In remote mode ConfigurationPath is a URL ending in '/', so the raw,
					// unexpanded value is appended by string concatenation.
					return ConfigurationPath + _settings.GetValueOrDefault<string>("Files.DashboardsFile", "Dashboards.xml");
				}
			}
		}

		static public String WelcomeWndFilter
		{
			get
			{
				if (ConfigFilesLocation == LocationModeEnum.Local)
				{
					// Same pattern as DashboardsFile, under the "Filter.WelcomeWnd" key.
					string welcomewndFilter = Environment.ExpandEnvironmentVariables(_settings.GetValueOrDefault<string>("Filter.WelcomeWnd", "WelcomeWndFilter.xml"));
					if (Path.IsPathRooted(welcomewndFilter)) return welcomewndFilter;

					return Path.Combine(ConfigurationPath, welcomewndFilter);
				}
				else
				{
					return ConfigurationPath + _settings.GetValueOrDefault<string>("Filter.WelcomeWnd", "WelcomeWndFilter.xml");
				}
			}
		}

		static public String DependenciesFile
		{
			get
			{
				//This file may not be in same location as dictionaries
				if (ConfigFilesLocation == LocationModeEnum.Local)
				{
					// Same local/remote split as DashboardsFile. Here too the relative default is
					// joined to ConfigurationPath.
					string dependenciesFile = Environment.ExpandEnvironmentVariables(_settings.GetValueOrDefault<string>("Files.DependenciesFile", "Dependencies.xml"));
					if (Path.IsPathRooted(dependenciesFile)) return dependenciesFile;

					//Not a rooted path so set it to something meaningful
					return Path.Combine(ConfigurationPath, dependenciesFile);
				}
				else
				{
					return ConfigurationPath + _settings.GetValueOrDefault<string>("Files.DependenciesFile", "Dependencies.xml");
				}
			}
		}

		static public String GetDictionaryFileName(String langcode)
		{
			String dicmask = _settings.GetValueOrDefault<string>("Files.Dictionary", "UI.Dictionary.*.xml");
			// Every '*' is replaced by the language code. With the default mask and "fr", this
			// gives "UI.Dictionary.fr.xml". A null code removes the '*' instead.
			dicmask = dicmask.Replace("*", langcode);

			if (ConfigFilesLocation == LocationModeEnum.Local)
			{
				// UI dictionaries live under UIFilesDirectory in Local mode, not under
				// ConfigurationPath as the business dictionaries do.
				return Path.Combine(UIFilesDirectory, dicmask);
			}
			else
			{
				return ConfigurationPath + dicmask;
			}
		}

		/// <summary>
		/// Gets the list of all potential BO translation areas
		/// </summary>
		/// <param name="langcode">The langcode of the language of the translations</param>
		/// <returns>A list of all potential filenames for BO translations</returns>
		static public IEnumerable<String> GetBODictionaryFileNames(String langcode)
		{
			// The two default masks are separated by ';'. Empty pieces are dropped, so a stray ';'
			// adds no path.
			String masks = _settings.GetValueOrDefault < String>("Files.BODictionary", "BO.Dictionary.*.xml;BOTT.Dictionary.*.xml");
			foreach (String mask in masks.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries))
			{
				// Each mask gives exactly one candidate path, in the configured order. Because
				// this is an iterator, the location mode is checked again for each item as it is
				// enumerated.
				String dicmask = mask.Replace("*", langcode);
				if (ConfigFilesLocation == LocationModeEnum.Local)
				{
					yield return Path.Combine(ConfigurationPath, dicmask);
				}
				else
				{
					yield return ConfigurationPath + dicmask;
				}
			}
		}


		/// <summary>
		/// Gets the local filepath to save a particular BO translation area
		/// </summary>
		/// <param name="fileName">The name of the location for saving (not the fullpath)</param>
		/// <returns>The local filepath for saving</returns>
		static public String GetLocalBODictionaryFileName(String fileName)
		{
			//'Dewebify' the name:
			String filename = System.IO.Path.GetFileName(fileName);
			// Path.GetFileName first strips any folder or URL-style prefix, so
			// "config/BO.Dictionary.fr.xml" is saved as
			// UserConfigurationPath\BO.Dictionary.fr.xml.
			return Path.Combine(UserConfigurationPath, filename);
		}
		/// <summary>
		/// Gets the shared filepath to save a particular BO translation area
		/// </summary>
		/// <param name="fileName">The name of the location for saving (not the fullpath)</param>
		/// <returns>The shared filepath for saving</returns>
		static public String GetCommonBODictionaryFileName(String fileName)
		{
			//'Dewebify' the name:
			String filename = System.IO.Path.GetFileName(fileName);
			// Also strips the name down to its file part, but places it under ConfigurationPath,
			// the shared folder.
			return Path.Combine(ConfigurationPath, filename);
		}

		/// <summary>
		/// Gets the dictionary borders (for stacking layout) file
		/// </summary>
		/// <param name="langcode"></param>
		/// <returns></returns>
		static public String GetHintsDictionaryFileName(String langcode)
		{
			String dicmask = _settings.GetValueOrDefault<string>("Files.Hints", "hints.*.xml");
			// Same '*' substitution as the dictionaries, so "hints.*.xml" with "en" gives
			// "hints.en.xml".
			dicmask = dicmask.Replace("*", langcode);

			if (ConfigFilesLocation == LocationModeEnum.Local)
			{
				// Unlike the UI and tooltip dictionaries, hints resolve under ConfigurationPath in
				// Local mode.
				return Path.Combine(ConfigurationPath, dicmask);
			}
			else
			{
				return ConfigurationPath + dicmask;
			}
		}

		static public String GetTooltipDictionaryFileName(String langcode)
		{
			// Tooltip dictionaries follow GetDictionaryFileName's layout: UIFilesDirectory when
			// local, ConfigurationPath when remote.
			String dicmask = _settings.GetValueOrDefault<string>("Files.TTDictionary", "UI.Dictionary.TT.*.xml");
			dicmask = dicmask.Replace("*", langcode);

			if (ConfigFilesLocation == LocationModeEnum.Local)
			{
				return Path.Combine(UIFilesDirectory, dicmask);
			}
			else
			{
				return ConfigurationPath + dicmask;
			}
		}

		static public String DictionaryMask
		{
			get
			{
				// Returns the mask with its '*' still in place, for callers that match files
				// themselves.
				return _settings.GetValueOrDefault<string>("Files.Dictionary", "UI.Dictionary.*.xml");
			}
		}

		static public String IntroFileMask
		{
			get
			{
				// The '*' is replaced in GetIntroHTMLFileName. A value starting with "URL:"
				// switches that method to server-relative URLs.
				return _settings.GetValueOrDefault<string>("Files.IntroductionHTML", "intro*.html");
			}
		}

        static public string FiltersFileName
        {
            get
            {
                // Same local/remote pattern as DashboardsFile, under "Files.Filters".
                if (ConfigFilesLocation == LocationModeEnum.Local)
                {
                    string filterFile = Environment.ExpandEnvironmentVariables(_settings.GetValueOrDefault<string>("Files.Filters", "UI.Filters.xml"));
                    if (Path.IsPathRooted(filterFile)) return filterFile;

                    return Path.Combine(ConfigurationPath, filterFile);
                }
                else
                {
                    return ConfigurationPath + _settings.GetValueOrDefault<string>("Files.Filters", "UI.Filters.xml");
                }
            }
        }

        static public string TemplatesDefinitionFileName
        {
            get
            {
                // Same pattern, under "Files.Templates".
                if (ConfigFilesLocation == LocationModeEnum.Local)
                {
                    string templateFile = Environment.ExpandEnvironmentVariables(_settings.GetValueOrDefault<string>("Files.Templates", "UI.Templates.xml"));
                    if (Path.IsPathRooted(templateFile)) return templateFile;

                    return Path.Combine(ConfigurationPath, templateFile);
                }
                else
                {
                    return ConfigurationPath + _settings.GetValueOrDefault<string>("Files.Templates", "UI.Templates.xml");
                }
            }
        }

        static public string FlowDefinitionFileName
        {
            get
            {
                // Same pattern, under "Files.Flows".
                if (ConfigFilesLocation == LocationModeEnum.Local)
                {
                    string flowFile = Environment.ExpandEnvironmentVariables(_settings.GetValueOrDefault<string>("Files.Flows", "UI.Flows.xml"));
                    if (Path.IsPathRooted(flowFile)) return flowFile;

                    return Path.Combine(ConfigurationPath, flowFile);
                }
                else
                {
                    return ConfigurationPath + _settings.GetValueOrDefault<string>("Files.Flows", "UI.Flows.xml");
                }
            }
        }

		static public String LoggingPath
		{
			get
			{
				// Environment variables are expanded before the rooted check, as for plugins.
				string path = Environment.ExpandEnvironmentVariables(_settings.GetValueOrDefault<string>("Files.LoggingDir", "logs"));

				if (Path.IsPathRooted(path)) return path;

				// Portable installs return the path without creating it. Non-portable installs
				// create the folder under LocalAppPath on each access, through CreateIfNotExists.
				if (IsPortableInstall)
					return Path.Combine(ApplicationPath, path);
				else
                    return CreateIfNotExists(Path.Combine(LocalAppPath, path));
			}
		}

        #region Reports

		static public String ReportsPath
		{
			get
			{
				// Unlike the logging and plugin folders, this value is not expanded, and the
				// folder is not created.
				string path = _settings.GetValueOrDefault<string>("Files.ReportsDir", "Reports");

				if (Path.IsPathRooted(path)) return path;

				if (IsPortableInstall)
					return Path.Combine(ApplicationPath, path);
				else
					return Path.Combine(CommonAppPath, path);
			}
		}

        static public String DynamicReportTelerikTemplate
        {
            get
            {
                // Joined to ReportsPath. A rooted setting replaces ReportsPath entirely.
                string path = _settings.GetValueOrDefault<string>("Files.DynamicTemplate", "ReportGetGeneral.trdx");
                return Path.Combine(ReportsPath, path);
            }
        }

		/// <summary>
		/// Returns the format used for saving reports
		/// </summary>
		/// <remarks>How convienient that this is the same as Printable files...</remarks>
		static public String ReportsFileFormat
		{
			get
			{
                // Returns the raw mask with its '*'. This getter does no substitution.
                return _settings.GetValueOrDefault<string>("Files.ReportFileFormat", "*WindowReport.xml");
			}
		}

		static public String PrintableReportsFileFormat
		{
			get
			{
				// The same kind of '*' mask, for printable report configurations.
				return _settings.GetValueOrDefault<string>("Files.PrintableReportFileFormat", "ReportConfig*.xml");
			}
		}

        #endregion

		static public bool IsPortableInstall
		{
			// Defaults to true, so without this key every relative folder resolves under
			// ApplicationPath.
			get { return _settings.GetValueOrDefault("General.Portable", true); }
		}

		static public String ConfigurationPath
		{
			get
			{
				// In Local mode the value is not expanded. A relative "config" becomes
				// ApplicationPath\config or CommonAppPath\config.
				if (ConfigFilesLocation == LocationModeEnum.Local)
				{
					String path = _settings.GetValueOrDefault<String>("Files.ConfigurationDir", "config");
					if (Path.IsPathRooted(path)) return path;

					//Non rooted path
					if (IsPortableInstall)
						return Path.Combine(ApplicationPath, path);
					else
						return Path.Combine(CommonAppPath, path);
				}
				else
				{
					// In remote mode a trailing '/' is ensured, so "config" becomes the server
					// base followed by "config/". File getters then append names to it directly.
					String path = _settings.GetValueOrDefault<String>("Files.ConfigurationDir", "config");
					if (!path.EndsWith("/"))
						path += "/";
					return ServerURL + path;
				}

			}
		}


		/// <summary>
		/// Gets the path where configuration files of exports are found
		/// </summary>
		/// <see cref="ExportPath"/>
		static public String UserConfigurationPath
		{
			get
			{
				// This reads the same key as ConfigurationPath but ignores ConfigFilesLocation, so
				// user files stay on disk even when shared configuration comes from the server.
				String path = _settings.GetValueOrDefault<String>("Files.ConfigurationDir", "config");
				if (Path.IsPathRooted(path)) return path;

				//Non rooted path
				if (IsPortableInstall)
					return Path.Combine(ApplicationPath, path);
				else
                    return CreateIfNotExists(Path.Combine(LocalAppPath, path));
			}
		}

        /// <summary>
        /// Returns a folder path after making sure the folder exists, or after reporting why it
        /// could not be created.
        /// </summary>
        private static string CreateIfNotExists(String folder)
        {
            // An existing folder is returned exactly as given. A newly created one is returned as
            // the DirectoryInfo's absolute FullName.
            if (!Directory.Exists(folder))
            {
				// Only reached after the try block succeeds, because every failure path in the
				// catch either returns or rethrows.
				DirectoryInfo dir = null;
                try
                {
	                dir = Directory.CreateDirectory(folder);
                }
                catch(Exception e)
                {
					//Notify the exception happened and do not rethrow it when someone listens
					if (_exceptionHappened != null)
					{
						// sender is null because the method is static. The folder is returned
						// uncreated, so the caller can still fail later when it uses the path.
						_exceptionHappened(null, new UnhandledExceptionEventArgs(e, false));
						return folder;
					}
					// A bare throw rethrows the original exception with its stack trace.
					throw;
                }
                return dir.FullName;
            }
            else
            {
                return folder;
            }
        }

		/// <summary>
		/// Gets the path where exports files are found
		/// </summary>
		static public String ExportPath
		{
			get
			{
				// Resolved like LoggingPath, except there is no variable expansion.
				String path = _settings.GetValueOrDefault<String>("Files.ExportDir", "export");
				if (Path.IsPathRooted(path)) return path;

				//Non rooted path
				if (IsPortableInstall)
					return Path.Combine(ApplicationPath, path);
				else
					return CreateIfNotExists(Path.Combine(LocalAppPath, path));
			}
		}

		static public String BusinessDictionaryFileName
		{
			get
			{
				if (ConfigFilesLocation == LocationModeEnum.Local)
				{
					// In Local mode the unexpanded value is joined to ConfigurationPath. A rooted
					// value replaces ConfigurationPath through Path.Combine.
					return Path.Combine(ConfigurationPath, _settings.GetValueOrDefault<string>("Files.BusinessDictionary", "BO.Dic.xml"));
				}
				else
				{
					return ConfigurationPath + _settings.GetValueOrDefault<string>("Files.BusinessDictionary", "BO.Dic.xml");
				}
			}
		}


		static public String GetIntroHTMLFileName(string langCode)
		{
			// With the default mask and "en", this gives "introen.html". The prefix is tested
			// after substitution.
			String html = IntroFileMask.Replace("*", langCode);
			// "URL:intro-en.html" becomes ServerURL followed by "intro-en.html", whatever
			// ConfigFilesLocation says. Substring(4) drops exactly the four prefix characters.
			if (html.StartsWith("URL:"))
			{
				//Special treatment to form server-URL relative URLs
				return ServerURL + html.Substring(4);
			}
            else if (ConfigFilesLocation == LocationModeEnum.Local)
			{
				return "file://" + Path.Combine(UIFilesDirectory, html);
			}
			else
			{
				return ConfigurationPath + html;
			}
		}

        /// <summary>
        /// When non-null, ServerURL uses this instead of the "Connection.ServerURL" setting.
        /// </summary>
        static private string _forcedurl = null;

        static public void ForceServerURL(string url)
        {
            // Passing null restores the setting. The forced value still goes through the port
            // insertion and trailing-slash steps in ServerURL.
            _forcedurl = url;
        }

		static public String ServerURL
		{
			get
			{
                string protocol;
                string hostname;
                if (_forcedurl != null)
                {
                    hostname = _forcedurl;
                }
                else
                {
                    // Expected as host, then an optional '/' and path. The port is not written
                    // here; it is inserted below.
                    hostname = _settings.GetValueOrDefault<string>("Connection.ServerURL", "localhost/");
                }

                string port;

				// Each protocol reads its own port key. A value parsed from a number with no
				// matching name takes the default branch, which uses plain http on port 80.
				switch (ConnectionProtocol)
				{
					case ProtocolTypeEnum.HTTP:
						protocol = "http://";
						port = _settings.GetValueOrDefault<string>("Connection.HttpPort", "80");
						break;
					case ProtocolTypeEnum.HTTPS:
						protocol = "https://";
						port = _settings.GetValueOrDefault<string>("Connection.HttpsPort", "443");
						break;
					case ProtocolTypeEnum.TCP:
						protocol = "tcp://";
						port = _settings.GetValueOrDefault<string>("Connection.TCPPort", "1337");
						break;
					default:
						protocol = "http://";
						port = "80";
						break;
				}

				// The first '/' marks where the host ends, and the port is spliced in just before
				// it.
				int portindex = hostname.IndexOf('/');
				if (portindex != -1)
				{
					// "srv/app" with HTTPS and port 443 becomes "srv:443/app". A host with no '/'
					// gets no port at all, so "srv" stays "srv".
					hostname = String.Format("{0}:{1}/{2}", hostname.Substring(0, portindex), port, hostname.Substring(portindex + 1));
				}

                if (!hostname.EndsWith("/")) hostname += "/";
				return protocol + hostname;

			}
		}

        public static Uri TranslationPageUrl(Boolean ui, String langCode)
        {
            // For ui true and "fr", the fragment is "translations/ui.dic.aspx?lang=fr". false
            // selects "business".
            String fragment = String.Format(@"translations/{0}.dic.aspx?lang={1}", ui ? "ui" : "business", langCode);
            Uri serverUri = new Uri(ServerURL); //Oddly enough, the constructor doesn't accept URIs...
            // Uri resolves the fragment against the base. ServerURL ends with '/', so the fragment
            // is appended after the base path instead of replacing its last segment.
            return new Uri(serverUri, fragment);
        }

		/// <summary>
		/// Gets the url of the DataWebService
		/// </summary>
		/// <remarks>This URL is not HTTPS compliant yet!</remarks>
		static public String DataWebServiceURL
		{
			get
			{
				// The service file names are appended to ServerURL, so they inherit its scheme,
				// port and path.
				return ServerURL + _settings.GetValueOrDefault<string>("Connection.DataService", "DataService.asmx");
			}
		}

		static public String ConfigurationWebServiceURL
		{
			get
			{
				return ServerURL + _settings.GetValueOrDefault<string>("Connection.ConfService", "ConfService.asmx");
			}
		}

		static public String AuthenticationWebServiceURL
		{
			get
			{
				return ServerURL + _settings.GetValueOrDefault<string>("Connection.AuthService", "AuthService.asmx");
			}
		}

		static public ProtocolTypeEnum ConnectionProtocol
		{
			get
			{
				// Enum.Parse is case-sensitive here and throws ArgumentException for an unknown
				// name such as "http". A numeric string parses even when no member matches.
				return (ProtocolTypeEnum)Enum.Parse(typeof(ProtocolTypeEnum), _settings.GetValueOrDefault<string>("Connection.Protocol", "HTTP"));
			}
		}

        public static SecurityProtocolType SecurityProtocolType
        {
            get
            {
                // Parses a System.Net.SecurityProtocolType name, "Tls" by default. A
                // comma-separated list of names is combined into one flags value.
                return (SecurityProtocolType)Enum.Parse(typeof(SecurityProtocolType), _settings.GetValueOrDefault<string>("Connection.HttpsProtocol", "Tls"));
            }
        }

		static public int ConnectionTimeout
		{
			get
			{
				// The default is ClientSettingsConstants.CNX_TIMEOUT_DFLT.
				return _settings.GetValueOrDefault<int>("Connection.ConnectionTimeout", ClientSettingsConstants.CNX_TIMEOUT_DFLT);
			}
		}

		/// <summary>
		/// Value that indicates if the authentication should be Overriden
		/// with the provided settings
		/// </summary>
		static public bool OverrideAuthentication
		{
			get
			{
				// Default false: the settings-provided login below is not used.
				return _settings.GetValueOrDefault<bool>("Connection.BypassLogin", false);
			}
		}


		/// <summary>
		/// The login of the user if the application would provide
		/// user authentification
		/// </summary>
		static public string OverridenUserLogin
		{
			get
			{
				// Empty-string default, so callers get "" rather than null when no login is set.
				return _settings.GetValueOrDefault<string>("Connection.Login","");
			}
		}

		/// <summary>
		/// The password of the user if the application would provide
		/// user authentification
		/// </summary>
		static public string OverridenUserPassword
		{
			get
			{
				// Empty-string default.
				return _settings.GetValueOrDefault<string>("Connection.Password","");
			}
		}
        #endregion

		#region UI settings

		static public String DefaultIntegerFormatString
		{
			get
			{
				// .NET custom numeric format: "#0" formats 5 as "5", and also 0 as "0", because of
				// the final '0'.
				return _settings.GetValueOrDefault("MetaData.DefaultIntegerFormat", "#0");
			}
		}

		static public String DefaultDateFormatString
		{
			get
			{
				// .NET custom date format. A date in March 2015 renders as "2015-03-..." with
				// zero-padded month and day.
				return _settings.GetValueOrDefault("MetaData.DefaultDateFormat", "yyyy-MM-dd");
			}
		}

		static public String DefaultWeightFormatString
		{
			get
			{
				// "0.000" always shows three decimals, so 1.5 renders as "1.500".
				return _settings.GetValueOrDefault("MetaData.DefaultWeightFormat", "0.000");
			}
		}

		static public String DefaultFloatingPointFormatString
		{
			get
			{
				// "#0.00" renders 3 as "3.00".
				return _settings.GetValueOrDefault("MetaData.DefaultFloatingPointFormat", "#0.00");
			}
		}

		static public String DefaultMoneyFormatString
		{
			get
			{
				// Money defaults to three decimals: "#0.000" renders 2.5 as "2.500".
				return _settings.GetValueOrDefault("MetaData.DefaultMoneyFormat", "#0.000");
			}
		}

		#endregion

		#region User interface

		static public Boolean ShowDashboardMenu
		{
			get
			{
				// Default false.
				return _settings.GetValueOrDefault<Boolean>("General.ShowDashboardMenu", false);
			}
		}

		static public Boolean ShowCaseManagementMenu
		{
			get
			{
                // Default true, unlike the dashboard and ExAnte menus.
                return  _settings.GetValueOrDefault<Boolean>("General.ShowCaseManagementMenu", true);
			}
		}

        static public Boolean ShowExAnteMenu
        {
            get
            {
                // Default false.
                return _settings.GetValueOrDefault<Boolean>("General.ShowExAnteMenu", false);
            }
        }

        #endregion

        #region Loading methods

        /// <summary>
        /// Loads the user settings by chaining down the inital settings path
        /// </summary>
        /// <param name="fileName"></param>
        static public void Load(String fileName, String rootPath, String commonAppPath, String localAppPath)
        {
            // The roots are stored before the file is loaded, so they are set even when loading
            // throws.
            _rootPath = rootPath;
            _commonAppPath = commonAppPath;
            _localAppPath = localAppPath;

			try
			{
				Load(fileName);
			}
			catch (SettingsException e)
			{
				// The SettingsException is rethrown to the caller.
				throw e;
			}
        }

		static public void Load(String fileName)
		{
			// A new store replaces the previous one. This overload changes no root path and does
			// not subscribe OnValueChanged.
			_settings = new Settings();
			try
			{
				_settings.Load(fileName, true); //Cloak parse exceptions
			}
			catch (SettingsException e)
			{
				throw e;
			}
		}

		static public void Load(Uri uri, String rootpath)
		{
            // Only the application root is replaced. CommonAppPath and LocalAppPath keep the
            // values from an earlier four-argument Load, or null.
            _rootPath = rootpath;

			_settings = new Settings();
			// Subscribed before Load, so any ValueChanged the new store raises from then on is
			// forwarded to this class's static event.
			_settings.ValueChanged += OnValueChanged;
			_settings.Load(uri);
		}

		static private void OnValueChanged(object sender, SettingsEventArgs e)
		{
			// Handlers receive the current store as sender, not the object that raised the change.
			if (_valueChanged != null) _valueChanged(_settings, e);
		}

		#endregion

		#region Instance
		/// <summary>
		/// Gets the unique Settings instance
		/// </summary>
		static public Settings Instance
		{
			get
			{
				// Exposes the same instance the getters read. Callers that change it affect every
				// getter.
				return _settings;
			}
		}
		#endregion

		#region Authentication

        static public TriStateEnum EcasUserMode
        {
            // Default TriStateEnum.False.
            get { return _settings.GetValueOrDefault<TriStateEnum>("Authentication.EcasMode", TriStateEnum.False); }
        }

		/// <summary>
		/// Gets the Root server URL of the ECAS
		/// </summary>
		static public string EcasRootUrl
		{
			// All Ecas URLs below are built by prefixing this root.
			get { return _settings.GetValueOrDefault<String>("Authentication.EcasServerRootUrl", "https://your.ecas.server"); }
		}

        /// <summary>
        /// Gets the URL of ECAS' login page (usually called from GET).
        /// After login on ECAS site, a ticket will be asked and the browser will be redirected to the GET (which is the service URL)
        /// </summary>
        static public string EcasLoginUrl
        {
            get
            {
            	String root = EcasRootUrl;
                String url = _settings.GetValueOrDefault<String>("Authentication.EcasLoginUrl", @"/cas/login?service={0}");
                // The template is passed as an argument, not as the format string, so its "{0}"
                // placeholder survives and the caller fills it in.
                return String.Format("{0}{1}", root, url);
            }
        }

		/// <summary>
		/// Gets the URL of ECAS' service to validate ticket. Note: theses tickets are proxy enabled.
		/// Raw URL, don't forget to attach PGT and ticket !
		/// </summary>
  		static public string EcasTicketValidationServiceUrl
		{
			get
			{
				String root = EcasRootUrl;
				String url = _settings.GetValueOrDefault<String>("Authentication.EcasGrantingTicketUrl",
																@"/cas/TicketValidationService?proxyGrantingProtocol=DESKTOP&ticketTypes=SERVICE,DESKTOP&service={0}&ticket={1}");
				// Both placeholders, {0} for the service and {1} for the ticket, are left for the
				// caller.
				return String.Format("{0}{1}", root, url);
			}
		}

		/// <summary>
		/// Gets URL of ECAS' service to provide DESKTOP ticket using PGT (granting ticket)
		/// Raw URL, don't forget to attach PGT and target service.
		/// </summary>
		static public string EcasDesktopTicketProviderUrl
		{
			get
			{
				String root = EcasRootUrl;
				String url = _settings.GetValueOrDefault<String>("Authentication.EcasDesktopTicketUrl",
																@"/cas/proxy?pgt={0}&targetService={1}");
				// {0} is the granting ticket and {1} the target service. The caller formats both.
				return String.Format("{0}{1}", root, url);
			}
		}

        /// <summary>
        /// Defines the ECAS forced service name when EU-Restricted is false
        /// </summary>
        static public string EcasForcedServiceName
        {
            // Empty-string default.
            get { return _settings.GetValueOrDefault<String>("Authentication.EcasForcedServiceName", ""); }
        }

		#endregion

		#region Welcome Window
		static public double WWCountThreshold
		{
			get
			{
				// Read as a double, with the default from ClientSettingsConstants.
				return _settings.GetValueOrDefault<double>("WelcomeScreen.StatsCountAlertThresholdNorm", ClientSettingsConstants.WW_COUNTTHRESHOLD_DFLT);
			}
		}
		#endregion

		#region Incoming URI for ORBIT support

		#region Parameters

		static public Boolean ShowIntroduction
		{
			get
			{
				// Default true.
				return _settings.GetValueOrDefault("General.ShowIntroductionPage", true);
			}
		}

		static public Boolean AutoLoginAfterSessionExpiration
		{
			get
			{
				// Default true.
				return _settings.GetValueOrDefault("General.AutoLoginOnSessionExpiration", true);
			}
		}

		static public Int32 MaxOpenedTabs
		{
			get
			{
				Int32 nTabs = _settings.GetValueOrDefault<int>("General.MaxOpenedTabs", ClientSettingsConstants.GEN_MAXOPENEDTABS_DFLT);
				// Clamped to 5 to 100: a configured 3 returns 5, 250 returns 100, and 20 is
				// returned unchanged.
				if (nTabs < 5) nTabs = 5;
				if (nTabs > 100) nTabs = 100;
				return nTabs;
			}
		}

		#endregion
		#endregion

		#region Neighbor graph properties

		/// <summary>
		/// Gets an array of Relation Names that should be globally excluded from the toolbox drop into the graph
		/// </summary>
		static public string[] NGExcludedRelationsFromToolbox
		{
			get
			{
				String strexcluded = _settings.GetValueOrDefault<String>("NeighborGraph.ExcludedRelations", "Affinity");
				// An empty setting returns null, not an empty array, so callers must check for
				// null.
				if (String.IsNullOrEmpty(strexcluded)) return null;

				// Empty pieces are dropped, so "Affinity;;Peer" gives two names.
				return strexcluded.Split(new[]{';'}, StringSplitOptions.RemoveEmptyEntries);
			}
		}

		#endregion



        static public string[] UserSettingsDefaultFiles
        {
            get
            {
                string s = _settings.GetValueOrDefault<string>("Files.DefaultUserSettingsFiles", "UserSettings.xml;pext.xml;pext.sig");
                // Same null-on-empty rule as NGExcludedRelationsFromToolbox. The default lists
                // three file names.
                if (string.IsNullOrEmpty(s))
                    return null;
                else
                    return s.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }



		/// <summary>
		/// Gets the branding URL that is shown in the application
		/// </summary>
		static public String BrandingUrl
		{
			// Empty string, not null, when no branding URL is set.
			get { return _settings.GetValueOrDefault("Branding.Url", String.Empty); }
		}

		/// <summary>
		/// Gets the branding logo
		/// </summary>
		static public Image BrandingLogo64
		{
			get
			{	//Only change 64x64 logo
				String logopath = _settings.GetValueOrDefault("Branding.Logo64", String.Empty);

				// FindImage returns null for an empty path or a missing file, so callers must
				// handle a missing logo.
				return FindImage(logopath);
			}
		}

		/// <summary>
		/// Gets the branding picture for the about box
		/// </summary>
		static public Image BrandingPicture
		{
			get
			{
				String picpath = _settings.GetValueOrDefault("Branding.AboutPicture", String.Empty);
				Image res = FindImage(picpath);
				// Only this picture falls back to a built-in resource. The logo and icon getters
				// return null.
				if (res == null)
					res = DefaultResources.about_picture;
				return res;
			}
		}

		static public String BrandingTitle
		{
			get
			{
				// The default about-box title.
				return _settings.GetValueOrDefault("Branding.AboutTitle", "Groups Exploration Tool");
			}
		}

		static public String BrandingSubTitle
		{
			get
			{
				// The default about-box subtitle.
				return _settings.GetValueOrDefault("Branding.AboutSubtitle", "(c) Sample Software Corp 2007-2015");
			}
		}


		static public Color BrandingColor
		{
			get
			{
				// Color.FromName does not throw for an unknown name. It returns a color whose ARGB
				// components are all zero, which is fully transparent.
				return Color.FromName(_settings.GetValueOrDefault("Branding.Color", "LimeGreen"));
			}
		}

		static public Color BrandingAlternateColor
		{
			get
			{
				return Color.FromName(_settings.GetValueOrDefault("Branding.AltColor", "SteelBlue"));
			} 
		}

		static public Color BrandingBackgroundColor
		{
			get
			{
				// Has the same default as BrandingAlternateColor but reads a separate key.
				return Color.FromName(_settings.GetValueOrDefault("Branding.BackColor", "SteelBlue"));
			}
		}

		/// <summary>
		/// Gets the branding icon of the application
		/// </summary>
		static public Icon BrandingAppIcon
		{
			get
			{
				String iconpath = _settings.GetValueOrDefault("Branding.AppIcon", (String)null);
				// An empty path returns null before any file lookup.
				if (String.IsNullOrEmpty(iconpath)) return null;

				return FindIcon(iconpath);
			}
		}

		/// <summary>
		/// Looks for the file in UIFilesDirectory first and then in ConfigurationPath, and returns
		/// the first that exists.
		/// </summary>
		static private Image FindImage(String filename)
		{
			if (String.IsNullOrEmpty(filename)) return null;
			String fullname = Path.Combine(UIFilesDirectory, filename);

			Image theImage;
			if (File.Exists(fullname))
			{
				try
				{
					// Image.FromFile throws OutOfMemoryException for a file that is not a valid
					// image, so that case returns null instead of failing.
					theImage = Image.FromFile(fullname);
				}
				catch (OutOfMemoryException)
				{
					theImage = null;
				}
			}
			else
			{
				// In remote mode ConfigurationPath is a URL, and File.Exists returns false for it,
				// so only the UI folder can supply the image.
				fullname = Path.Combine(ConfigurationPath, filename);
				if (File.Exists(fullname))
				{
					try
					{
						theImage = Image.FromFile(fullname);
					}
					catch (OutOfMemoryException)
					{
						theImage = null;
					}
				}
				else
				{
					return null;
				}
			}
			return theImage;

		}

		static private Icon FindIcon(String filename)
		{
			// Same two-folder search as FindImage, but extracts an icon.
			if (String.IsNullOrEmpty(filename)) return null;
			String fullname = Path.Combine(UIFilesDirectory, filename);

			Icon theIcon;
			if (File.Exists(fullname))
			{
				try
				{
					// Icon.ExtractAssociatedIcon takes the icon associated with the file, so the
					// file need not be an .ico file.
					theIcon = Icon.ExtractAssociatedIcon(fullname);
				}
				catch (OutOfMemoryException)
				{
					theIcon = null;
				}
			}
			else
			{
				fullname = Path.Combine(ConfigurationPath, filename);
				if (File.Exists(fullname))
				{
					try
					{
						theIcon = Icon.ExtractAssociatedIcon(fullname);
					}
					catch (OutOfMemoryException)
					{
						theIcon = null;
					}
				}
				else
				{
					return null;
				}
			}
			return theIcon;
		}

		/// <summary>
		/// Gets the specific version (if any). NULL-string means that there's no specific version
		/// </summary>
		static public String SpecificVersion
		{
			get
			{
				// null default means no specific version.
				return _settings.GetValueOrDefault("Branding.SpecificVersion", (String)null);
			}
		}

		/// <summary>
		/// Determines if the use of filter presets should be permitted
		/// </summary>
		static public Boolean EnableFilterPresets
		{
			get
			{
				return _settings.GetValueOrDefault("General.EnableFilterPresets", false);
			}
			set
			{
				// Changes the in-memory value only. Nothing is saved here.
				_settings.SetValue("General.EnableFilterPresets", value);
			}
		}

		/// <summary>
		/// Gets the default KPI to show for graohs and thermometers
		/// </summary>
		static private Dictionary<BODef, BOPropertyDef> _defaultKPIs = null;

		/// <summary>
		/// Maps each business object type to the property named by its
		/// "MetaData.&lt;TypeName&gt;Default" key, building the map on first access.
		/// </summary>
		static public IDictionary<BODef, BOPropertyDef> DefaultKPIs
		{
			get
			{
				// Built once and then reused, so BODictionary.BOTypes must be loaded before the
				// first read. Types added later are not picked up.
				if (_defaultKPIs == null)
				{
					_defaultKPIs = new Dictionary<BODef, BOPropertyDef>();

					foreach (BODef df in BODictionary.BOTypes)
					{
						// For a type named "Company", the key is "MetaData.CompanyDefault".
						string settingsname = String.Format("MetaData.{0}Default", df.Name);
						string settingsvalue = _settings.GetValueOrDefault<String>(settingsname, null);
						// The condition is true only when the value is non-empty and names an
						// existing property. Types with a missing or unknown name get no entry.
						if (!(String.IsNullOrEmpty(settingsvalue) || !df.Properties.ContainsKey(settingsvalue)))
						{
							_defaultKPIs.Add(df, df.Properties[settingsvalue]);
						}
    
					}
				}
				return _defaultKPIs;
			}
		}

		static public Boolean ForceDashboardFileUse
		{
			get
			{
				// Default false.
				return _settings.GetValueOrDefault("Debug.ForceDashboardFileUse", false);
			}
		}

		static public int MaxDashboardPageSize
		{
			get
			{
				// The default comes from ClientSettingsConstants. Unlike MaxOpenedTabs, this value
				// is not clamped.
				return _settings.GetValueOrDefault("Dashboards.MaxPageSize", ClientSettingsConstants.DASH_MAXPAGESZ_DFLT);
			}
		}

		static public int MinDashboardPageSize
		{
			get
			{
				// Default from ClientSettingsConstants.
				return _settings.GetValueOrDefault("Dashboards.MinPageSize", ClientSettingsConstants.DASH_MINPAGESZ_DFLT);
			}
		}

		static public IEnumerable<String> ExcludedTypesForSummary
		{
			get
			{
				String strexcluded = _settings.GetValueOrDefault<String>("Features.ExcludedTypesForSummary", null);
				// yield break makes a missing setting an empty sequence rather than null.
				if (String.IsNullOrEmpty(strexcluded)) yield break;
				
				// Empty pieces between ';' separators are skipped.
				foreach (String str in strexcluded.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
					yield return str;
			}
		}

        static public string ReleaseNotesRelativeUrlTemplate
        {
            get
            {
                // The "{0}" placeholder is left for the caller to fill, and the result is relative
                // to the server.
                return _settings.GetValueOrDefault<string>("General.ReleaseNotesUrlTemplate", @"Admin/documents/ReleaseNotes-{0}.html");
            }
        }
    }
}
