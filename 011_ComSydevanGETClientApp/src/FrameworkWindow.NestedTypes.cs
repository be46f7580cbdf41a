/*
 * Holds the helper types that FrameworkWindow's other parts use: shared static state, parameter
 * and result carriers for background work, string task keys, a task map entry, startup credential
 * and status types, small mode enums and callback signatures. WorkerParams bundles a report job.
 * WorkerParms feeds graph queries and comes back inside WorkerResults<T>, which holds either a
 * result or a MessagingError. TaskMapElement ties a function code to one of the two task delegate
 * kinds declared at the end. StartupParameters extends Login with proxy credentials kept when the
 * prephase flag is set, and StartupException carries a StartupStatus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement;
using Com.BelroNex;
using Com.Sydevan.GET.ClientComponents.PrintableReports;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Security;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.BusinessLayer.CaseManagement;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities;
using Com.BelroNex.Helpers;



namespace Com.Sydevan.GET.ClientApp
{
	public sealed partial class FrameworkWindow : Form
	{
		/// <summary>
		/// Static, so every FrameworkWindow instance sees the same chain; it starts as null.
		/// </summary>
		private static List<System.Security.Cryptography.X509Certificates.X509ChainElement> sslChain = null;

		/// <summary>
		/// Static and shared by all instances like sslChain; it starts as null.
		/// </summary>
		private static Dictionary<NotificationType, Image> notificationIcons = null;

		/// <summary>
		/// Static and readonly, so every lock on it uses the same monitor object for the life of
		/// the process.
		/// </summary>
		private static readonly object lockObject = new object();

		/// <summary>
		/// Carries one report job. Everything except Report is fixed at construction, and Report is
		/// filled in after the object exists.
		/// </summary>
		private class WorkerParams
		{
			public WorkerParams(string fileName, BOEntity entity, string reportType, IEnumerable<optReportSection> sections)
			{
				// Records the construction time, so any elapsed time measured from StartupTime
				// starts when the parameters were built, not when work begins.
				this.StartupTime = DateTime.Now;
				this.FileName = fileName;
				this.Entity = entity;
				this.ReportType = reportType;
				// Copies the sections into a new list, so later changes to the caller's sequence
				// do not reach the job; a null sequence makes the List constructor throw
				// ArgumentNullException.
				this.Sections = new List<optReportSection>(sections);
			}

			public DateTime StartupTime { get; private set; }

			public string FileName { get; private set; }

			public BOEntity Entity { get; private set; }

			public string ReportType { get; private set; }

			public List<optReportSection> Sections { get; private set; }

			/// <summary>
			/// The only property with a public setter: the report object is attached after
			/// construction.
			/// </summary>
			public Telerik.Reporting.Report Report { get; set; }

			/// <summary>
			/// Builds a one-line description, for example "File=out.pdf Entity=Company:42 Type=Full
			/// Sections=A,B". Entity must not be null, because its Type and ID are read directly.
			/// </summary>
			public override string ToString()
			{
				return string.Format("File={0} Entity={1}:{2} Type={3} Sections={4}", new object[]
				{
					this.FileName,
					this.Entity.Type.Name,
					this.Entity.ID,
					this.ReportType,
					string.Join(",", Enumerable.Select<optReportSection, string>(this.Sections, (optReportSection x) => x.ToString()))
				});
			}
		}
        /// <summary>
        /// String keys for context tasks. Several values differ from their field names
        /// (OpenStaticFile is "OpenFile", ShortestPathGraph is "SPGraph", SendToCaseManagement is
        /// "CaseManagement"), so comparisons must use the value. GroupRelatedGroups holds
        /// "RelatedGroups", while RelatedGroups holds "RelatedGroupsList".
        /// </summary>
        public static class Tasks
        {
            public static string Affinities = "Affinities";
            public static string AffinityGraph = "AffinityGraph";
            public static string BusinessCard = "BusinessCard";
            public static string CaseReport = "CaseReport";
            public static string CompositeWindow = "CompositeWindow";
            public static string CopyToClipboard = "CopyToClipboard";
            public static string CrossFertilization = "CrossFertilization";
            public static string DirectHierarchyView = "DirectHierarchyView";
            public static string DirectGroupView = "DirectGroupView";
            public static string DirectList = "DirectList";
            public static string ExplorationGraph = "ExplorationGraph";
            public static string ExplorationGraph2 = "ExplorationGraph2";
            public static string GenericGraph = "GenericGraph";
            public static string GroupsMap = "GroupsMap";
            public static string GroupRelatedCompanies = "GroupRelatedCompaniesList";
            public static string GroupRelatedGroups = "RelatedGroups";
            public static string HierarchyView = "HierarchyView";
            public static string HistoricalRiskIndicators = "HistoricalRiskIndicators";
            public static string IndividualRelatedCompanies = "IndividualRelatedCompaniesList";
            public static string Monitoring = "Monitoring";
            public static string Navigator = "Navigator";
            public static string OpenStaticFile = "OpenFile";
            public static string OpenWebBrowser = "WebBrowser";
            public static string RelatedGroups = "RelatedGroupsList";
            public static string RelatedPeople = "RelatedPeopleList";
            public static string RelationDetails = "RelationDetails";
            public static string RelationNeighbors = "RelationNeighbors";
            public static string Reporting = "Reporting";
            public static string RemoveFromBasket = "RemoveFromBasket";
            public static string RiskEvolution = "RiskEvolution";
            public static string RiskEvolutionBeneficiary = "RiskEvolutionBeneficiary";
            public static string RiskEvolutionContractor = "RiskEvolutionContractor";
            public static string SendToCRM = "SendToCRM";
            public static string SendToCaseManagement = "CaseManagement";
            public static string Shareholders = "Shareholders";
            public static string ShortestPathGraph = "SPGraph";
            public static string Subsidiaries = "Subsidiaries";
            public static string ToBasket = "ToBasket";
            public static string TwoGroupsMap = "TwoGroupsMap";
            public static string UploadedFileDetails = "UploadedFileDetails";
            public static string V2_GroupGraph = "V2_GroupGraph";
            public static string V2_LocalView = "V2_LocalView";
        }	

		/// <summary>
		/// Differs from WorkerParams by one letter. It carries a list, a parameter string and an
		/// optional parent graph window for graph work, and is echoed back through
		/// WorkerResults.InputParameters.
		/// </summary>
		private class WorkerParms
		{
			public BOList items;

			public string parms;

			public GenericGraphWindow wndParent;

			public BOList List
			{
				get
				{
					return this.items;
				}
			}

			public string Parameters
			{
				get
				{
					return this.parms;
				}
			}

			public GenericGraphWindow ParentGraphWindow
			{
				get
				{
					return this.wndParent;
				}
			}

			public WorkerParms(BOList items, string parms, GenericGraphWindow parent)
			{
				this.items = items;
				this.parms = parms;
				this.wndParent = parent;
			}

			/// <summary>
			/// Chains to the three-argument constructor with a null parent, so ParentGraphWindow is
			/// null for work started without a graph window.
			/// </summary>
			public WorkerParms(BOList items, string parms) : this(items, parms, null)
			{
			}
		}

		/// <summary>
		/// Holds either a result or an error. The constructor used decides which, and IsError is
		/// derived only from whether the error is non-null.
		/// </summary>
		private class WorkerResults<T>
		{
			private WorkerParms parms;

			private MessagingError err;

			private T results;

			public bool IsError
			{
				get
				{
					return this.err != null;
				}
			}

			public MessagingError Error
			{
				get
				{
					return this.err;
				}
			}

			public T Results
			{
				get
				{
					return this.results;
				}
			}

			public WorkerParms InputParameters
			{
				get
				{
					return this.parms;
				}
			}

			/// <summary>
			/// The success path clears the error, so IsError is false even when results itself is
			/// null or default.
			/// </summary>
			public WorkerResults(WorkerParms parms, T results)
			{
				this.parms = parms;
				this.results = results;
				this.err = null;
			}

			/// <summary>
			/// The failure path sets Results to default(T). If err is passed as null, the object
			/// reports IsError false and still has no result.
			/// </summary>
			public WorkerResults(WorkerParms parms, MessagingError err)
			{
				this.parms = parms;
				this.results = default(T);
				this.err = err;
			}
		}

		/// <summary>
		/// Fixes T to a network of entities so graph workers can return this type directly.
		/// </summary>
		private class WorkerNetworkResults : WorkerResults<BONetwork<BOEntity>>
		{
			public WorkerNetworkResults(WorkerParms parms, BONetwork<BOEntity> results) : base(parms, results)
			{
			}

			public WorkerNetworkResults(WorkerParms parms, MessagingError err) : base(parms, err)
			{
			}
		}

		/// <summary>
		/// Pairs a function code with a task handler. The first constructor sets only Delegate. The
		/// second sets only CmDelegate and CmFilter. The fields a constructor does not set stay
		/// null, so callers must check which delegate is present.
		/// </summary>
		public class TaskMapElement
		{
			private ContextTaskDelegate deleg;
			private ContextCmTaskDelegate _cmDeleg;
			private EUFunctionsEnum fncode;
			private CaseMgmtFilter _cmFilter;

			public TaskMapElement(EUFunctionsEnum fncode, ContextTaskDelegate deleg)
			{
				this.fncode = fncode;
				this.deleg = deleg;
			}

            public TaskMapElement(EUFunctionsEnum fncode, ContextCmTaskDelegate cmDeleg, CaseMgmtFilter cmFilter)
            {
                this.fncode = fncode;
                this._cmDeleg = cmDeleg;
                _cmFilter = cmFilter;
            }

            public ContextTaskDelegate Delegate
			{
				get
				{
					return this.deleg;
				}
			}

            public ContextCmTaskDelegate CmDelegate
            {
                get
                {
                    return this._cmDeleg;
                }
            }

            public EUFunctionsEnum FunctionCode
			{
				get
				{
					return this.fncode;
				}
			}

            public CaseMgmtFilter CmFilter
            {
                get
                {
                    return this._cmFilter;
                }
            }
		}

		/// <summary>
		/// The message is the status name produced by ToString. The parameterless constructor
		/// leaves Status at AllOK, the enum's zero value.
		/// </summary>
		private class StartupException : Exception
		{
			private StartupStatus status;

			public StartupStatus Status
			{
				get
				{
					return this.status;
				}
			}

			public StartupException(StartupStatus status) : base(status.ToString())
			{
				this.status = status;
			}

			public StartupException(StartupStatus status, Exception inner) : base(status.ToString(), inner)
			{
				this.status = status;
			}

			public StartupException()
			{
			}
		}

		/// <summary>
		/// Credential holder. IsEcas is true only when a non-empty service ticket is present, so a
		/// login with only a name and password reports false.
		/// </summary>
		internal class Login
		{
			protected string login;

			protected string password;

			protected string serviceTicket;

			protected bool fullLicense;

			public bool FullLicense
			{
				get
				{
					return this.fullLicense;
				}
			}

			public string LoginName
			{
				get
				{
					return this.login;
				}
			}

			public string Password
			{
				get
				{
					return this.password;
				}
			}

			public string ServiceTicket
			{
				get
				{
					return this.serviceTicket;
				}
			}

			public bool IsEcas
			{
				get
				{
					return !string.IsNullOrEmpty(this.serviceTicket);
				}
			}

			/// <summary>
			/// Leaves fullLicense at its default of false, unlike the parameterless
			/// StartupParameters, which passes true.
			/// </summary>
			protected Login()
			{
				this.login = null;
				this.password = null;
				this.serviceTicket = null;
			}

			internal Login(string login, string password, bool fullLicense, string ticket)
			{
				this.login = login;
				this.password = password;
				this.fullLicense = fullLicense;
				this.serviceTicket = ticket;
			}

			/// <summary>
			/// Returns the login name, which may be null when the protected constructor was used.
			/// </summary>
			public override string ToString()
			{
				return this.LoginName;
			}
		}

		/// <summary>
		/// The parameterless constructor gives prephase true and full access, with every credential
		/// and proxy field null.
		/// </summary>
		private sealed class StartupParameters : Login
		{
            /// <summary>
            /// if true, prephase login is requested
            /// </summary>
            bool prephase;
            string proxyLogin;
            string proxyPwd;
            string proxyTicket;
            
            public StartupParameters()
                : base(null, null, true, null)
            {
                this.prephase = true;
            }
            
            /// <summary>
            /// The base constructor already stores login, password and ticket. In prephase they are
            /// also copied into the proxy fields, so both sets hold the same values. Otherwise the
            /// else branch writes the same values the base already stored, and the proxy fields
            /// stay null.
            /// </summary>
            public StartupParameters(bool prephase, string login, string password, bool fullAccess, string ticket)
				: base(login, password, fullAccess, ticket)
			{
                this.prephase = prephase;
                if (this.prephase)
                {
                    this.proxyLogin = login;
                    this.proxyPwd = password;
                    this.proxyTicket = ticket;
                }
                else
                {
                    this.login = login;
                    this.password = password;
                    this.serviceTicket = ticket;
                }
			}
            
            public bool PrePhase
            {
                get { return this.prephase; }
            }
            /// <summary>
            /// Non-null only when the object was built by the five-argument constructor with
            /// prephase true.
            /// </summary>
            public string ProxyLoginName
            {
                get { return this.proxyLogin; }
            }
            public string ProxyPassword
            {
                get { return this.proxyPwd; }
            }
		}

		/// <summary>
		/// Backed by a byte. AllOK is first, so it is the default value of any unset StartupStatus.
		/// </summary>
		private enum StartupStatus : byte
		{
			AllOK,
			Connected,
			Disconnected,
			Authenticated,
			AuthenticationFailed,
			ServerOfflineForUpdate,
			ServerOfflineForMaintenance,
			ClientTooOld,
			NoClientValidation,
			ConnectedClientNotLatestVersion
		}

		private enum ExploreMode : byte
		{
			Default,
			Union,
			Intersection
		}

		private enum CopyToClipboardMode
		{
			DisplayName,
			DefaultColumns,
			CurrentState,
			All
		}

		private enum CaseManagementTaskEnum
		{
			none,
			create,
			update,
			details,
			main,
			stats
		}

		/// <summary>
		/// The forceEcas flag is passed through to whatever login form implementation is supplied.
		/// </summary>
		private delegate Login GetLoginDelegate(Form parent, bool forceEcas);

		private delegate void ShowProgressDelegate(int percentage, string message);

		private delegate void HideProgressDelegate();

		/// <summary>
		/// Signature stored in TaskMapElement.Delegate. ContextCmTaskDelegate below adds a
		/// CaseMgmtFilter and is stored in CmDelegate.
		/// </summary>
		public delegate void ContextTaskDelegate(string wndName, BOList items, string parms, DockPanel targetPanel);

        public delegate void ContextCmTaskDelegate(string wndName, BOList items, string parms, DockPanel targetPanel, CaseMgmtFilter cmFilter);

		private delegate void SetIdentityCallback(string text, MessagingEventArgs e);

		public delegate void ShowNotificationDelegate(Image img, string caption, string text, bool showRestart);

		private delegate void SetStatusTextDelegate(string text);

		private delegate void ClearStatusTextDelegate();
	}
}
