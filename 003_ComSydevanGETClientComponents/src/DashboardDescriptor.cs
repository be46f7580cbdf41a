using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.AdminLayer;
using System.Xml;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.Utilities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using System.Drawing;

namespace Com.Sydevan.GET.ClientComponents
{
	/// <summary>
	/// Define the content & behavior of a dashboard
	/// </summary>
	public sealed class DashboardDescriptor : ICloneable
	{
		private const string _xpathElmtDependencies="/Dashboards/Dependencies";
		private const string _xpathElmtDependenciesNS="/dd:Dashboards/dd:Dependencies";
		private const string _xmlElmtRoot="Dashboards";
		private const string _xmlEmltDashboard="Dashboard";
		private const string _xmlElmtSeparator="Separator";
		private const string _xmlAttrName="name";
		private const string _xmlAttrTitle="title";
		private const string _xmlAttrFocus="focus";
		private const string _xmlAttrProperty="property";
		private const string _xmlAttrParameters="parms";
		private const string _xmlAttrTop="top";
		private const string _xmlAttrMiniTop="minitop";
		private const string _xmlAttrOrder="order";
		private const string _xmlAttrType="type";
        private const string _xmlAttrGroup = "Group";
        private const string _xmlElmtSelection = "Selection";
        private const string _xmlElmtSelectionNS = "dd:Selection";
        private const string _xmlElmtAlerts = "AlertProperties";
        private const string _xmlElmtNonAlerts = "Properties";
        private const string _xmlElmtAlertsNS = "dd:AlertProperties";
        private const string _xmlElmtNonAlertsNS = "dd:Properties";
		private const string _xmlElmtDetails="DetailsTable";
		private const string _xmlElmtDetailsNS="dd:DetailsTable";
		private const string _xmlAttrRelation="relation";
		private const string _xmlAttrRole="role";
		private const string _xmlAttrLinkedAlert="linked";
		private const string _xmlAttrMiniDashboard="minidashboard";
        private const string _xmlAttrSortMembers = "sort";
        private const string _xmlAttrIsExAnte = "isexante";
        private const string _xmlAttrGroupColor = "gpcolor";
		
		
		private static PropertyDependencies dependencies;
		
		public delegate Access GetLicenseTypeDelegate(string pname);
		private static GetLicenseTypeDelegate getLicenseTypeDelegate;
		
		private string name;
		private string titleMnemo;
		private BOEntityDef focus;
		private BOPropertyDef sortProperty;
		private int top;
		private int minitop;
		private SortDirection direction;
		private List<BOColumnTag> cols;
		private Dictionary<BOColumnTag,BOColumnTag> alertcols;
		private BOFilter selection;
		private bool active;
		private bool isExAnte;

		private BORelationDef detailsRelDef;
		private BORole detailsRelRole;
		private Dictionary<BOColumnTag,BOColumnTag> detailsAlertCols;
		private List<BOColumnTag> detailsCols;
		private BOPropertyDef detailsSortProperty;
		private SortDirection detailsSortDirection;
		
		private Dictionary<string,List<DashboardFilterItemDescriptor>> dashboardFilter;
		
		private static DashboardDescriptor empty = new DashboardDescriptor();
		private static List<DashboardDescriptor> flatlist = new List<DashboardDescriptor>();
		
		/// <summary>
		/// empty ctor
		/// </summary>
		private DashboardDescriptor()
		{
			// The separator's name; since Equals and GetHashCode compare names only, a dashboard
			// named "$$EMPTY$$" would count as equal to the separator.
			this.name="$$EMPTY$$";
			this.cols=new List<BOColumnTag>();
			this.alertcols=new Dictionary<BOColumnTag, BOColumnTag>();
			this.detailsAlertCols = new Dictionary<BOColumnTag, BOColumnTag>();
			this.detailsCols = new List<BOColumnTag>();
			this.dashboardFilter=new Dictionary<string, List<DashboardFilterItemDescriptor>>();
		}

        public object Clone()
        {
            // The column lists, alert maps and filter dictionary are new containers, but the tags
            // and the filter item lists inside them are shared with the source. The filter is
            // copied through BOFilter.CreateCopy.
            return new DashboardDescriptor()
            {
                name = this.name,
                titleMnemo = this.titleMnemo,
                focus = this.focus,
                sortProperty = this.sortProperty,
                top = this.top,
                minitop = this.minitop,
                direction = this.direction,
                cols = new List<BOColumnTag>(this.cols),
                alertcols = new Dictionary<BOColumnTag, BOColumnTag>(this.alertcols),
                selection = BOFilter.CreateCopy(this.selection),
                active = this.active,

                detailsRelDef = this.detailsRelDef,
                detailsRelRole = this.detailsRelRole,
                detailsAlertCols = new Dictionary<BOColumnTag, BOColumnTag>(this.detailsAlertCols),
                detailsCols = new List<BOColumnTag>(this.detailsCols),
                detailsSortProperty = this.detailsSortProperty,
                detailsSortDirection = this.detailsSortDirection,

                dashboardFilter = new Dictionary<string, List<DashboardFilterItemDescriptor>>(this.dashboardFilter),

                isExAnte = this.isExAnte
            };
        }
		
        /// <summary>
        /// Returns the empty dashboard descriptor, to be used as separators when 
        /// building the list of descriptors for a business object
        /// </summary>
        public static DashboardDescriptor SeparatorDescriptor
        {
            get { return empty; }
        }

		/// <summary>
		/// Handle the model for business rules on multiple fields type of properties
		/// </summary>
		public static PropertyDependencies Dependencies
		{
			get
			{
				return dependencies;
			}
		}
		
		/// <summary>
		/// Get / Set the callback function to determine if a license is present or not
		/// </summary>
		public static GetLicenseTypeDelegate LicenseTypeGetFunction
		{
			get
			{
				return getLicenseTypeDelegate;
			}
			set
			{
				getLicenseTypeDelegate=value;
			}
		}
		
        /// <summary>
        /// Returns the relationship definition for the child table display.
        /// Returns null if no child table is defined for this dashboard!
        /// </summary>
		public BORelationDef DetailsRelationDef
		{
			get
			{
				return this.detailsRelDef;
			}
			private set
			{
				this.detailsRelDef=value;
			}
		}
		
        /// <summary>
        /// Returns the relationships parents role of the table which must
        /// be displayed (i.e the Children table). Null if relationship isn't defined
        /// The parent is always the entity that has at least one
        /// child. For example, in the Definition-Occurrence relationship, parent
        /// is Definition
        /// </summary>
		public BORole DetailsRelationRole
		{
			get
			{
				return this.detailsRelRole;
			}
			private set
			{
				this.detailsRelRole=value;
			}
		}
		
		/// <summary>
		/// Returns properties that are meant to display in detailed alert view
		/// </summary>
		public ICollection<BOColumnTag> DetailsAlertColumns
		{
			get
			{
				return this.detailsAlertCols.Keys;
			}
		}
		
		/// <summary>
		/// Get the customizzable dependencies on the given properties, ie either as validators
		/// or source property for calculated values
		/// </summary>
		/// <param name="pdef"></param>
		/// <returns></returns>
		public IEnumerable<BOPropertyDef> GetDependencies(BOPropertyDef pdef)
		{
			if(dependencies == null)
			{
				return Enumerable.Empty<BOPropertyDef>();
			}
			return dependencies.GetDependencies(this.EntityFocus,pdef);
		}
		
		public bool HasDependencies(BOPropertyDef pdef)
		{
			if(dependencies == null)
			{
				return false;
			}
			return dependencies.HasDependencies(this.EntityFocus,pdef);
		}
		
		/// <summary>
		/// Returns the non-alert columns in the detailed view
		/// </summary>
		public ICollection<BOColumnTag> DetailsDefaultColumns
		{
			get
			{
				return this.detailsCols;
			}
		}

		/// <summary>
		/// Return all properties defined in dashboard
		/// </summary>
		public IEnumerable<BOColumnTag> AllDetailsColumns
		{
			get
			{
				foreach(BOColumnTag pdef in this.DetailsAlertColumns)
				{
					yield return pdef;
				}
				foreach(BOColumnTag pdef in this.DetailsDefaultColumns)
				{
					yield return pdef;
				}
			}
		}
		
		/// <summary>
		/// Get/Set the sorting direction for the sort property details
		/// </summary>
		public SortDirection DetailsSortDirection
		{
			get
			{
				return this.detailsSortDirection;
			}
			set
			{
				this.detailsSortDirection = value;
			}
		}
		
		/// <summary>
		/// Get/Set the property used to sort when displaying the detailed view
		/// Mainly used to display the most recent alerts for instance
		/// </summary>
		public BOPropertyDef DetailsSortProperty
		{
			get
			{
				return this.detailsSortProperty;
			}
			set
			{
				this.detailsSortProperty = value;
			}
		}
		
		/// <summary>
		/// Return detailed view's entity focus
		/// </summary>
		public BOEntityDef DetailsEntityFocus
		{
			get
			{
				if(this.DetailsRelationDef == null)
				{
					return null;
				}
				if(this.DetailsRelationRole == BORole.Source)
				{
					return this.DetailsRelationDef.SrcType;
				}
				else
				{
					return this.DetailsRelationDef.DestType;
				}
			}
		}
		
        /// <summary>
        /// the name of the dashboard 
        /// </summary>
        public string Name
        {
            get { return name; }
            private set { name = value; }
        }

        /// <summary>
        /// the name of the dashboard 
        /// </summary>
        public string TitleMnemonic
        {
            get { return titleMnemo; }
            private set { titleMnemo = value; }
        }

        /// <summary>
        /// Returns the entity the dashboard applies to
        /// </summary>
		public BOEntityDef EntityFocus
		{
			get
			{
				return this.focus;
			}
			private set
			{
				this.focus=value;
			}
		}
		
        /// <summary>
        /// get/set the property used to sort the BOs on the dashboard
        /// </summary>
        public BOPropertyDef SortProperty
        {
            get { return sortProperty; }
            set { sortProperty = value; }
        }
        /// <summary>
        /// get/set the number of BOs of the dashboard
        /// </summary>
        public int Top
        {
            get { return top; }
            set { top = value; }
        }

        /// <summary>
        /// Get/Set the number of BOs in the mini dashboard
        /// </summary>
        public int TopMiniDashboard
        {
            get { return minitop; }
            set { minitop = value; }
        }
		
        /// <summary>
        /// get/set the sorting direction for the mini&maxi dashboard
        /// </summary>
        public SortDirection SortDirection
        {
            get { return direction; }
            set { direction = value; }
        }
		
		/// <summary>
		/// Get the filter to apply on the BO
		/// </summary>
		public BOFilter SelectionFilter
		{
			get { return this.selection; }
		}
		
        /// <summary>
        /// returns the list of alert columns
        /// </summary>
        public ICollection<BOColumnTag> AlertColumns
        {
            get { return alertcols.Keys; }
        }

        /// <summary>
        /// Get the related alert column, or null if none
        /// </summary>
		/// <param name="tag"></param>
		/// <returns></returns>
		public BOColumnTag RelatedAlert(BOColumnTag tag)
		{
			// Main alert columns are searched first, so a tag present in both maps resolves to its
			// main-view link. The value may itself be null when the alert has no linked column.
			if(this.alertcols.ContainsKey(tag))
			{
				return this.alertcols[tag];
			}
			else if(this.detailsAlertCols.ContainsKey(tag))
			{
				return this.detailsAlertCols[tag];
			}
			else
			{
				return null;
			}
		}
	
        /// <summary>
        /// get the list of non-alert columns
        /// </summary>
        public ICollection<BOColumnTag> DisplayColumns
        {
            get { return cols; }
        }
        /// <summary>
        /// get the list of first non-alert columns
        /// </summary>
        public IEnumerable<BOColumnTag> FirstDisplayColumns
        {
            get { 
				foreach(BOColumnTag tag in this.cols)
				{
					if(tag.First)
					{
						yield return tag;
					}
				}
			}
        }
        /// <summary>
        /// get the list of non-first non-alert columns
        /// </summary>
        public IEnumerable<BOColumnTag> OtherDisplayColumns
        {
            get { 
				foreach(BOColumnTag tag in this.cols)
				{
					if(!tag.First)
					{
						yield return tag;
					}
				}
			}
        }
        /// <summary>
        /// checks whether a dashboard is currently selected and active
        /// </summary>
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }
		
		/// <summary>
		/// Retrieve all column tags (alert & non-alerts indistinctively)
		/// </summary>
        public IEnumerable<BOColumnTag> AllColumns
        {
            get {
				foreach(BOColumnTag pdef in this.AlertColumns)
				{
					yield return pdef;
				}
				foreach(BOColumnTag pdef in this.DisplayColumns)
				{
					yield return pdef;
				}
			}
        }
		
		/// <summary>
		/// Return the dashboard filter panel description
		/// </summary>
		public Dictionary<string,List<DashboardFilterItemDescriptor>> DashboardFilter
		{
			get
			{
				return this.dashboardFilter;
			}
		}
		
		/// <summary>
		/// Debug method
		/// </summary>
		/// <returns></returns>
        public override string ToString()
        {
            // The separator has no focus or sort property, so it must return here before the
            // format below dereferences them.
            if (this == DashboardDescriptor.SeparatorDescriptor) { return DashboardDescriptor._xmlElmtSeparator; }
            return string.Format(
                "{0} (on {1}, {2} {3} {4})",
                Name, this.EntityFocus.Name, Top, this.SortProperty.Name, SortDirection);
        }
		
        /// <summary>
        /// Hash code value
        /// </summary>
        /// <returns>the hash code of the dashboard name</returns>
        public override int GetHashCode()
        {
            // Hash and equality both use Name only, so two descriptors with the same name are the
            // same key in a set or dictionary whatever their content.
            return Name.GetHashCode();
        }
		
        /// <summary>
        /// Test for equality. Equal if the name is the same
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // An exact type match is required; together with the sealed class this keeps Equals
            // symmetric.
            if (obj == null || obj.GetType() != typeof(DashboardDescriptor)) return false;
            DashboardDescriptor dashObj = (DashboardDescriptor)obj;

            return this.Name == dashObj.Name;
        }
		
        /// <summary>
        /// a descriptor listing all the menu dashboards of provided list of
        /// descriptors
        /// </summary>
        public static IEnumerable<DashboardDescriptor> MenuDescriptors
        {
            get {
				// Both lists are filtered lazily from the static list, so they reflect the most
				// recent load when enumerated, including separators.
				return from d in flatlist where !d.isExAnte select d;
			}
        }

        /// <summary>
        /// a descriptor listing all the exante dashboards of provided list of
        /// descriptors
        /// </summary>
        public static IEnumerable<DashboardDescriptor> ExAnteDescriptors
        {
            get {
				return from d in flatlist where d.isExAnte select d;
			}
        }
		
        /// <summary>
        /// Returns the filtered collection of dashboards whose entityfocus is
        /// the type provided in parameter
        /// </summary>
        /// <param name="def"></param>
        /// <returns></returns>
        public static IEnumerable<DashboardDescriptor> GetDescriptorsOfType(BODef def)
        {
			foreach(DashboardDescriptor desc in MenuDescriptors)
			{
				// Separators are skipped here because their focus is null, and they never belong
				// to an entity type.
				if(desc != DashboardDescriptor.SeparatorDescriptor && 
				   desc.EntityFocus == def)
				{
					yield return desc;
				}
			}
        }
		
		/// <summary>
		/// Read all the raw data from the XML Dashboard file. This method has been introduced to avoid loading
		/// all the data from the file upfront when it is determined there's no need to do this.
		/// </summary>
		/// <param name="path"></param>
		/// <param name="err"></param>
		/// <returns></returns>
		public static XmlDocument ReadDashboardDescriptorsFromPath(string path, out DashboardLoadError err)
		{
			XmlDocument doc=null;
			if(File.Exists(path)==false)
			{
				TraceLog.Append(Severity.ERROR,"Cannot find dashboard configuration file {0}",path);
	            err = DashboardLoadError.FileNotFound;
				return doc;
			}
			//signature validation
			string sigpath=Path.ChangeExtension(path,"sig");
			if(File.Exists(sigpath)==false)
			{
				TraceLog.Append(Severity.ERROR,"Cannot find dashboard signature file {0}",sigpath);
	            err = DashboardLoadError.MissingSignature;
				return doc;
			}
			// SigFile is given the configuration path, not sigpath; the check above only makes
			// sure the sibling ".sig" file exists before it is built, and loading stops unless
			// IsValid is true.
			SigFile sig=new SigFile(path);
			if(sig.IsValid==false)
			{
				TraceLog.Append(Severity.ERROR,"Wrong signature for dashboard {0}",path);
	            err = DashboardLoadError.BadSignature;
				return doc;
			}
			//start loading
			try
			{
				doc=new XmlDocument();
				// With the resolver cleared, no external DTD or entity referenced by the file is
				// fetched while it loads.
				doc.XmlResolver=null;
				doc.Load(path);
			}
			catch(XmlException e)
			{
				TraceLog.Append(Severity.FATAL,"Exception trying to load configuration file {0}", path);
				TraceLog.Append(Severity.FATAL,e);
	            err = DashboardLoadError.XmlError;
				return doc;
			}
			//return
			err=DashboardLoadError.NoError;
			return doc;
		}
		
		/// <summary>
		/// Load the descriptors for all dashboards from the XML document
		/// at the given path.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static bool LoadDashboardDescriptors(string path,out DashboardLoadError err)
		{
			// This overload reads the file without looking for a ".sig" file or checking a
			// signature; ReadDashboardDescriptorsFromPath is the path that checks both.
			XmlDocument doc=new XmlDocument();
			doc.XmlResolver=null;
			if(File.Exists(path)==false)
			{
	            err = DashboardLoadError.FileNotFound;
				return false;
			}
			try
			{
				doc.Load(path);
			}
			catch(Exception)
			{
	            err = DashboardLoadError.XmlError;
				return false;
			}
			return LoadDashboardDescriptors(doc, out err);
		}
		
		/// <summary>
		/// Load the descriptors for all dashboards from the XML document provided.
		/// </summary>
		/// <param name="doc"></param>
		/// <returns></returns>
		public static bool LoadDashboardDescriptors(XmlDocument doc,out DashboardLoadError err)
		{
			if(doc==null)
			{
				TraceLog.Append(Severity.ERROR,"Dashboard configuration file format error {0}",doc);
	            err = DashboardLoadError.XmlError;
				return false;
			}
			// The root must be named exactly "Dashboards"; with a namespace prefix on the root,
			// Name carries the prefix and the document is rejected.
			if(doc.DocumentElement.Name!=DashboardDescriptor._xmlElmtRoot)
			{
				TraceLog.Append(Severity.ERROR,"Dashboard configuration file format error {0}",doc);
	            err = DashboardLoadError.XmlError;
				return false;
			}
			
			// When the root has a default namespace, every XPath below must use the "dd" prefix,
			// because an unprefixed name in XPath only matches elements in no namespace.
			// hasNameSpace picks between the two forms of each query.
			XmlNamespaceManager mgr=new XmlNamespaceManager(doc.NameTable);
			bool hasNameSpace=false;
			if(string.IsNullOrEmpty(doc.DocumentElement.NamespaceURI)==false)
			{
				hasNameSpace=true;
				mgr.AddNamespace("dd",doc.DocumentElement.NamespaceURI);
			}
			
			// Dependencies are loaded once per process. A second load keeps the first document's
			// dependencies even when the new document defines other ones.
			if(DashboardDescriptor.dependencies==null)
			{
				if(doc.SelectSingleNode(hasNameSpace?_xpathElmtDependenciesNS:_xpathElmtDependencies, mgr) != null)
				{
					XmlNode node=doc.SelectSingleNode(hasNameSpace?_xpathElmtDependenciesNS:_xpathElmtDependencies, mgr);
					DashboardDescriptor.dependencies = new PropertyDependencies();
					DashboardDescriptor.dependencies.Load(node as XmlElement,mgr,hasNameSpace);
				}
			}
				
			// The static list is cleared before parsing, so a load replaces the previous set. A
			// dashboard that throws while parsing is logged and left out, and the load still
			// returns true with NoError.
			flatlist.Clear();
			foreach(XmlNode node in doc.DocumentElement.ChildNodes)
			{
	            if (node.NodeType == XmlNodeType.Element)
	            {
					if(node.Name==_xmlEmltDashboard)
					{
						XmlElement elmt=node as XmlElement;
			            DashboardDescriptor desc = null;
			            try
			            {
			                desc = DashboardDescriptor.FromXmlElement(elmt, mgr, hasNameSpace);
			            }
			            catch (Exception e)
			            {
	                        TraceLog.Append(Severity.ERROR, "Failed to create dashboard descriptor from XML");
	                        TraceLog.Append(Severity.ERROR, elmt.InnerXml.Replace('\n', ' '));
	                        TraceLog.Append(Severity.ERROR, e);
			            }
			            if (desc != null) { flatlist.Add(desc); }
					}
					else if(node.Name==_xmlElmtSeparator)
					{
						// The same shared empty instance is added for each separator.
						// GetDescriptorsOfType and ToString tell separators apart from real
						// dashboards by reference.
						flatlist.Add(DashboardDescriptor.SeparatorDescriptor);
					}
	            }
			}
            err = DashboardLoadError.NoError;
            return true;
		}

        /// <summary>
        /// create a new descriptor instance from its XML representation
        /// </summary>
        /// <param name="elmt">XML representation</param>
        /// <returns>the descriptor related to the element</returns>
        private static DashboardDescriptor FromXmlElement(XmlElement elmt, XmlNamespaceManager mgr, bool hasNameSpace)
        {
			TraceLog.Append(Severity.DEBUG,"DashboardDescriptor:FromXmlElement()");
            DashboardDescriptor desc = new DashboardDescriptor();

			//===================
			//Parse name & sort
			//===================
			if(elmt.Attributes[_xmlAttrName]!=null)
			{
            	desc.Name = elmt.Attributes[_xmlAttrName].Value;
			}
			else
			{
            	// With no name, a fresh Guid is used, so the dashboard never equals any other,
            	// including one from a later reload of the same file.
            	desc.Name = Guid.NewGuid().ToString();
				TraceLog.Append(Severity.INFO,"Parsing dashboard {0}",desc.Name);
			}
			if(elmt.Attributes[_xmlAttrTitle]!=null)
			{
				desc.TitleMnemonic = elmt.Attributes[_xmlAttrTitle].Value;
			}
			else
			{
				desc.TitleMnemonic="m_NoTitle";
				// This branch handles a missing title, not a missing name; the title falls back to
				// the "m_NoTitle" mnemonic.
				TraceLog.Append(Severity.ERROR,"Mandatory 'name' attribute is missing - replacing with guid");
			}
			if(elmt.Attributes[_xmlAttrFocus]!=null)
			{
				desc.EntityFocus=BODictionary.GetEntityDef(elmt.Attributes[_xmlAttrFocus].Value);
			}
			else
			{
				throw new Exception("Mandatory attribute 'focus' needed in definition");
			}
			if(elmt.Attributes[_xmlAttrProperty]!=null)
			{
				// The sort property must exist on the focus entity. Focus is resolved first
				// because this lookup depends on it.
				desc.SortProperty=desc.EntityFocus.Properties[elmt.Attributes[_xmlAttrProperty].Value];
			}
			else
			{
				throw new Exception("Mandatory attribute 'property' needed in definition");
			}
			if(elmt.Attributes[_xmlAttrTop]!=null)
			{
				// int.Parse throws on a non-numeric value; the exception drops the whole dashboard
				// in LoadDashboardDescriptors. The same holds for the Enum.Parse and bool.Parse
				// calls below.
				desc.Top=int.Parse(elmt.Attributes[_xmlAttrTop].Value);
			}
			else
			{
				desc.Top=20;
				TraceLog.Append(Severity.WARNING,"Mandatory 'top' attribute is missing - default value set to 20");
			}
			if(elmt.Attributes[_xmlAttrMiniTop]!=null)
			{
				desc.TopMiniDashboard=int.Parse(elmt.Attributes[_xmlAttrMiniTop].Value);
			}
			else
			{
				desc.TopMiniDashboard=10;
				TraceLog.Append(Severity.WARNING,"Mandatory 'minitop' attribute is missing - default value set to 10");
			}
			if(elmt.Attributes[_xmlAttrOrder]!=null)
			{
				desc.SortDirection=(SortDirection)Enum.Parse(typeof(SortDirection),elmt.Attributes[_xmlAttrOrder].Value);
			}
			else
			{
				desc.SortDirection=SortDirection.Descending;
				TraceLog.Append(Severity.WARNING,"Mandatory 'order' attribute is missing - default value set to Descending");
			}
            if (elmt.Attributes[_xmlAttrIsExAnte] != null)
            {
                desc.isExAnte = bool.Parse(elmt.Attributes[_xmlAttrIsExAnte].Value);
            }
            else
            {
                desc.isExAnte = false;
                TraceLog.Append(Severity.WARNING, "Mandatory 'isExante' attribute is missing - default value set to false");
            }
			
			// The selection is parsed after Top, SortProperty and SortDirection are set, because
			// ParseSelectionNode copies those three into the filter.
			desc.selection = desc.ParseSelectionNode(elmt.SelectSingleNode(hasNameSpace?_xmlElmtSelectionNS:_xmlElmtSelection, mgr) as XmlElement);
			if(desc.selection == null)
			{
				TraceLog.Append(Severity.WARNING,"Processing dashboard wihout filter");
				// Without a usable Selection element, an unrestricted filter on the focus entity
				// is still created, so SelectionFilter is never null after parsing.
				desc.selection = new BOFilter(desc.EntityFocus,-1,null);
			}
			
			
			//==============
			//Parse content
			//==============
            desc.ParseAlertProperties(desc.EntityFocus,desc.alertcols, elmt.SelectSingleNode(hasNameSpace?_xmlElmtAlertsNS:_xmlElmtAlerts, mgr) as XmlElement, mgr, hasNameSpace);
			// The Properties element is required: a dashboard without one fails in ParseProperties
			// and is dropped. The same applies to AlertProperties in ParseAlertProperties.
			desc.ParseProperties(desc.EntityFocus,desc.DisplayColumns, elmt.SelectSingleNode(hasNameSpace?_xmlElmtNonAlertsNS:_xmlElmtNonAlerts, mgr) as XmlElement);


			//==================================
			// Drill down view - Optional
			//==================================
			XmlElement detailsNode=elmt.SelectSingleNode(hasNameSpace?_xmlElmtDetailsNS:_xmlElmtDetails, mgr) as XmlElement;
			if(detailsNode != null)
			{
				// The relation, role, property and order attributes are all required on
				// DetailsTable. A missing one throws and drops the dashboard.
				desc.DetailsRelationDef=BODictionary.GetRelationDef(detailsNode.Attributes[_xmlAttrRelation].Value);
				// The role has to be set before DetailsEntityFocus is read below, since that
				// property picks the source or destination type from it.
				desc.DetailsRelationRole=(BORole)Enum.Parse(typeof(BORole),detailsNode.Attributes[_xmlAttrRole].Value);

				string entTitle = detailsNode.Attributes[_xmlAttrProperty].Value;
				if(! desc.DetailsEntityFocus.Properties.ContainsKey(entTitle))
				{
				TraceLog.Append(Severity.ERROR,"Illegal property {0} not found in entity {1}",
				                entTitle,desc.DetailsEntityFocus.Name);
					throw new ArgumentOutOfRangeException("Property not found in BO");
				}
				desc.DetailsSortProperty = desc.DetailsEntityFocus.Properties[entTitle];
				desc.DetailsSortDirection=(SortDirection)Enum.Parse(typeof(SortDirection),detailsNode.Attributes[_xmlAttrOrder].Value);

				// Detail columns are parsed against the relation definition, not an entity, so
				// "Source."/"Dest." prefixes in their names can reach either end of the relation.
				desc.ParseAlertProperties(desc.DetailsRelationDef,
				                          desc.detailsAlertCols,
				                          detailsNode.SelectSingleNode(hasNameSpace?_xmlElmtAlertsNS:_xmlElmtAlerts,mgr) as XmlElement,
				                          mgr,
				                          hasNameSpace);
				desc.ParseProperties(desc.DetailsRelationDef,
				                     desc.DetailsDefaultColumns,
				                     detailsNode.SelectSingleNode(hasNameSpace?_xmlElmtNonAlertsNS:_xmlElmtNonAlerts,mgr) as XmlElement);
			}
			else
			{
				TraceLog.Append(Severity.WARNING,"Dashboard has no detail / drilldown option");
			}
			
			//=========================
			//Parse filter description
			//=========================
        	XmlElement filterpanelNode = elmt.SelectSingleNode(hasNameSpace?"dd:FilterPanel":"FilterPanel", mgr) as XmlElement;
			if(filterpanelNode != null)
			{
				foreach(XmlNode filterNode in filterpanelNode.SelectNodes(hasNameSpace?"dd:FilterItem":"FilterItem", mgr))
				{
					DashboardFilterItemDescriptor itemdesc = new DashboardFilterItemDescriptor();
					if(filterNode.Attributes[_xmlAttrParameters]!=null)
					{
						itemdesc.Parameters=new Parameters(filterNode.Attributes[_xmlAttrParameters].Value,';',"=");
	
					}
				
					if(filterNode.Attributes[_xmlAttrTitle]!=null)
					{
						itemdesc.Title=filterNode.Attributes[_xmlAttrTitle].Value;
					}
					else
					{
						itemdesc.Title=Guid.NewGuid().ToString();
					}

					string propname=filterNode.Attributes[_xmlAttrProperty].Value;
					// A leading "$" names a value of DashboardFilterSpecialItem, for example
					// "$CaseStatus", instead of a property; an unknown name throws and drops the
					// dashboard.
					if(propname.StartsWith("$"))
					{
						//Special property (not a BO property)
						itemdesc.SpecialItem=(DashboardFilterSpecialItem)Enum.Parse(typeof(DashboardFilterSpecialItem),propname.Substring(1));
					}
					else
					{
						BOPropertyDef propdef=null;
						if(desc.EntityFocus.Properties.ContainsKey(propname))
						{
							propdef=desc.EntityFocus.Properties[propname];
						}
						else
						{
							// A property missing from the focus entity is looked up across all
							// entities before the item is given up.
							propdef=BODictionary.FindAnyInEntities(propname);
						}
						if(propdef==null)
						{
							//skip this filter as it is non-functional if property isn't found
							continue;
						}
						itemdesc.SortProperty=propdef;
					}
					
					if(filterNode.Attributes[_xmlAttrType]!=null)
					{
						// The control type is parsed ignoring case, unlike the other enum
						// attributes in this file.
						itemdesc.ControlType=(FilterControlType)Enum.Parse(typeof(FilterControlType),filterNode.Attributes[_xmlAttrType].Value,true);
					}
					else
					{
						// Without a type attribute, the control follows the property: enums get a
						// combo box, normalizable numerics a numeric box, other numerics an
						// integer box, everything else a text box. A special item other than
						// CaseStatus keeps the default control type.
						if(itemdesc.SortProperty != null)
						{
							if(itemdesc.SortProperty.TypeDef.IsEnum)
							{
								itemdesc.ControlType=FilterControlType.ComboBox;
							}
							else if(itemdesc.SortProperty.TypeDef.IsNumeric)
							{
								itemdesc.ControlType = itemdesc.SortProperty.TypeDef.IsNormalizable?
										FilterControlType.NumericBox:
										FilterControlType.IntegerBox;
							}
							else
							{
								itemdesc.ControlType=FilterControlType.TextBox;
							}
						}
						else if(itemdesc.SpecialItem == DashboardFilterSpecialItem.CaseStatus)
						{
							itemdesc.ControlType=FilterControlType.ComboBox;
						}
					}

                    // The Group attribute is required on each filter item and is used as the tab
                    // key; items with the same Group share a list, in document order.
                    itemdesc.TabName = filterNode.Attributes[_xmlAttrGroup].Value;
                    itemdesc.SortMembers =  filterNode.Attributes[_xmlAttrSortMembers]  !=null?bool.Parse(filterNode.Attributes[_xmlAttrSortMembers].Value):false;
					if(!desc.dashboardFilter.ContainsKey(itemdesc.TabName))
					{
						desc.dashboardFilter.Add(itemdesc.TabName, new List<DashboardFilterItemDescriptor>());
					}
					desc.dashboardFilter[itemdesc.TabName].Add(itemdesc);
				}
			}
			
            return desc;
        }
		
		private static void TracePropertyNotFound(BODef bodef, string propName)
		{
           	TraceLog.Append(Severity.WARNING,"Property {0} skipped from filters, not found in {1}",propName,bodef.Name);
		}
		
		/// <summary>
		/// Add alert property information from XmlRepresentation.
		/// </summary>
		/// <param name="bo"></param>
		/// <param name="dico"></param>
		/// <param name="xmlElement"></param>
		/// <param name="mgr"></param>
		/// <param name="hasNameSpace"></param>
        public void ParseAlertProperties(BODef bo, IDictionary<BOColumnTag, BOColumnTag> dico, XmlElement xmlElement, XmlNamespaceManager mgr, bool hasNameSpace)
        {
            // parse alerts contribution (column tags and linked alerts if any)
			foreach (XmlElement node in xmlElement.SelectNodes(hasNameSpace?"dd:Alert":"Alert", mgr))
            {
				string pname=node.Attributes[_xmlAttrProperty].Value;
				string linked=node.Attributes[_xmlAttrLinkedAlert] !=null?node.Attributes[_xmlAttrLinkedAlert].Value:null;
				
				string clearedName=pname;
				
				BODef entdef = bo;
				// An unknown color name gives a Color with zero components instead of an error,
				// per Color.FromName.
				Color groupClr = node.Attributes[_xmlAttrGroupColor] != null?Color.FromName(node.Attributes[_xmlAttrGroupColor].Value):Color.Transparent;
				// "Source."/"Dest." prefixes are only valid when bo is a relation. On an entity,
				// the cast yields null and this throws.
				if(pname.StartsWith("Source."))
				{
					entdef = (bo as BORelationDef).SrcType;
					clearedName = clearedName.Replace("Source.","");
				}
				else if(pname.StartsWith("Dest."))
				{
					entdef = (bo as BORelationDef).DestType;
					clearedName = clearedName.Replace("Dest.","");
				}
				if(entdef.Properties.HasProperty(clearedName) == false)
				{
					TraceLog.Append(Severity.DEBUG,"Skipping alert property {0} - Not found in meta",pname);
					continue;
				}
				
				// A linked property that does not exist is dropped with a debug trace, and the
				// alert is still added without a link.
				if(string.IsNullOrEmpty(linked)==false && entdef.Properties.HasProperty(linked) == false)
				{
					TraceLog.Append(Severity.DEBUG,"Ignoring linked alert property {0} - Not found in meta",pname);
					linked=null;
				}
				
				
				// for mini dashboard, colors and no focus
				bool isMini = false;
				if (node.Attributes[_xmlAttrMiniDashboard] != null)
				{
					isMini = bool.Parse(node.Attributes[_xmlAttrMiniDashboard].Value);
				}

				Access access=this.GetLicenseType(pname);

				// Order attribute Optional on Alert
                SortDirection order = this.SortDirection;
                // An explicit NotSignificant order falls back to the dashboard's own direction,
                // like a missing attribute.
                if (node.Attributes[_xmlAttrOrder] != null)
                {
                    order = (SortDirection) Enum.Parse(typeof(SortDirection), node.Attributes[_xmlAttrOrder].Value);
					if(order == SortDirection.NotSignificant)
					{
						order = this.SortDirection;
					}
                }
                // The tag is built from the full prefixed name; CreateTag splits the prefix into a
                // role.
                BOColumnTag tag=this.CreateTag(bo,pname,isMini,order,access,false);
                // Create the linked alert.
                BOColumnTag linktag = null;
                // This check runs before GroupColor is assigned, so a null tag is skipped.
                if (tag == null) // basically creating a tag can’t fail today 
				{
					TraceLog.Append(Severity.WARNING,"Failed to create tag {0} for {1}",pname,bo);
                    continue;
				}
				tag.GroupColor = groupClr;
					
				if(string.IsNullOrEmpty(linked)==false)
				{
					// The linked tag takes the alert's order and license access, and is not a
					// mini-dashboard column.
					linktag=this.CreateTag(bo,linked,false,tag.Order,access,false);
					if(linktag == null)
					{
						TraceLog.Append(Severity.WARNING,"Failed to created linked tag {0} for {1}",linked,bo);
					}
				}
				//create relationship of alert and linked alert for it to be possible to retrieve linked alert on LinkBoxes
				if(!dico.ContainsKey(tag))
				{
					dico.Add(tag,linktag);
					tag.LinkedTag=linktag;
				}
				else
				{
					//skip existing tags
					TraceLog.Append(Severity.WARNING,"Tag already present in dashboard was skipped: {0}",tag);
				}
			}
        }
		

        /// <summary>
        /// Gets the license type depending on the delegate (null == public)
        /// </summary>
        /// <param name="pname"></param>
        /// <returns></returns>
        private Access GetLicenseType(string pname)
        {
            // Without a registered callback, every column is treated as public.
            if (LicenseTypeGetFunction != null)
            {
                return DashboardDescriptor.LicenseTypeGetFunction(pname);
            }
            return Access.Public;
        }
		
        /// <summary>
        /// Create a column tag from property name
        /// </summary>
		/// <param name="def"></param>
		/// <param name="pName"></param>
		/// <param name="mini"></param>
		/// <param name="order"></param>
		/// <param name="access"></param>
		/// <param name="first"></param>
		/// <returns></returns>
		public BOColumnTag CreateTag(BODef def,string pName,bool mini,SortDirection order,Access access, bool first)
		{
            if(string.IsNullOrEmpty(pName))
                return null;
                
            // Child is the role for a plain entity property; only a "Role.Property" name on a
            // relation changes it.
            BORole role = BORole.Child;
            BOPropertyDef pdef = null;
            if (def is Com.Sydevan.GET.BusinessLayer.Dictionary.BORelationDef)
            {
                if (pName.Contains("."))
                {
                    string[] shortpair = pName.Split('.');
                    // A prefix that is not a BORole name throws here. Names with more than one dot
                    // only use the first two parts.
                    role = (BORole)Enum.Parse(typeof(BORole), shortpair[0]);
                    // The property is looked up on the end named by the role; "Source.X"
                    // resolves X on the source type, as ParseAlertProperties validates it.
                    BODef entdef = role == BORole.Source ? (def as BORelationDef).SrcType : (def as BORelationDef).DestType;
                    if (entdef.Properties.ContainsKey(shortpair[1]))
		                pdef = entdef.Properties[shortpair[1]];
	                else
		            {
		                TraceLog.Append(Severity.WARNING, "Invalid property {0} for {1}", shortpair[1], entdef.Name);
		                return null;
		            }
                }
            }
			// A dotted name on a plain entity, or an undotted name on a relation, is looked up
			// directly on def.
			if(pdef == null)
			{
	            if (def.Properties.ContainsKey(pName))
	                pdef = def.Properties[pName];
	            else
	            {
	                TraceLog.Append(Severity.WARNING, "Invalid property {0} for {1}", pName, def.Name);
	                return null;
	            }
			}

            BOColumnTag tag = new BOColumnTag(
                    role,
                    pdef,
                    null,
                    access,
                    order,
                    Color.Transparent,
                    mini,
					first);
			return tag;
		}
		
        /// <summary>
        /// records properties contribution in the list of column tags of the descriptor
        /// </summary>
        /// <param name="bo">related entity, if relationship the parenting role is the ParentRole</param>
        /// <param name="coll">the collection to add tags to</param>
        /// <param name="xmlElement">the XML node with related prop names (source & dest props in case of relationship)</param>
		private void ParseProperties(BODef bo, ICollection<BOColumnTag> coll, XmlElement xmlElement)
        {
            // parse non-alert properties
            string[] proptokens=xmlElement.InnerText.Split(new char[]{';',' ','\n','\r'},StringSplitOptions.RemoveEmptyEntries);
            foreach(string _pname in proptokens)
            {
				string pname=_pname;
				bool first=false;
                if (!string.IsNullOrEmpty(pname.Trim()))
                {
					// A leading "-" marks the column as a "first" column, as used by
					// FirstDisplayColumns; for example "-Amount" adds Amount with First set.
					if(pname.StartsWith("-"))
					{
						TraceLog.Append(Severity.DEBUG,"Treats display property {0} as first property",_pname);
						pname=pname.Substring(1);
						first=true;
					}
					// Display columns are always mini-dashboard, public, and without a sort order.
					BOColumnTag tag=this.CreateTag(bo,pname,true,SortDirection.NotSignificant,Access.Public,first);
					if(tag != null)
					{
                   		coll.Add(tag);
					}
					else
					{
						TraceLog.Append(Severity.WARNING,"Property was not inserted: {0}",pname);
					}
                }
            }
        }
		
        /// <summary>
        /// Parse a filter node from XML doc and fill in the BOFilter instance of the descriptor if any
        /// </summary>
        /// <param name="selNode"></param>
        private BOFilter ParseSelectionNode(XmlElement selNode)
        {
            if (selNode == null)
                return null;

			bool casesOnly = false;
			if(!string.IsNullOrEmpty(selNode.GetAttribute("casesonly")))
			{
				string val = selNode.GetAttribute("casesonly");
				if(bool.TryParse(val,out casesOnly)==false)
				{
					casesOnly = false;
					TraceLog.Append(Severity.WARNING,"Failed to parse boolean value \"{0}\" for casesonly attribute",val);
				}
			}
            // An empty Selection normally means no filter, but casesonly=true still builds a
            // filter, with no root condition.
            if (selNode.IsEmpty && !casesOnly)
                return null;
            if (selNode.ChildNodes.Count == 0 && !casesOnly)
                return null;

			BOFilter selfilter = new BOFilter(this.EntityFocus, -1, null);
			List<BOFilterNode> nodes=new List<BOFilterNode>();
			foreach (XmlNode node in selNode.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element)
				{
					nodes.AddRange(ParseSubNodes(node));
				}
			}
			// Only one top-level condition is allowed; several conditions must be wrapped in an
			// And or Or element.
			if(nodes.Count>1)
				throw new ArgumentException("A filter cannot have more than one single root node");
			if(nodes.Count>0)
			{
				selfilter.RootCondition=nodes[0];
				// Sort and row limit are applied only when a condition exists. A cases-only filter
				// with no condition keeps the filter's defaults.
				selfilter.AddSort(this.sortProperty,this.SortDirection);
				selfilter.TopRecords=this.Top;
			}
			if(casesOnly)
			{
				// Every case status except None is included.
				var statuses = Enum.GetValues(typeof(CmStatusEnum)).OfType<CmStatusEnum>().Where(x=>x!= CmStatusEnum.None).Select(x=>x.ToString()).ToArray();
				selfilter.CaseStatuses = statuses;
			}
			// The result is stored on the instance and also returned; FromXmlElement assigns it
			// again.
			this.selection=selfilter;

			return selfilter;
		}
		
		/// <summary>
		/// Recurring parsing of dashboard filter definition
		/// </summary>
		/// <param name="selNode"></param>
		/// <returns></returns>
		private IEnumerable<BOFilterNode> ParseSubNodes(XmlNode selNode)
		{
			// Element names are matched against the operator enum names, so the tags must be
			// spelled exactly "And", "Or" and "Not".
			if(selNode.Name==CombinationOperatorEnum.And.ToString())
			{
				BOBooleanFilterNode node=new BOBooleanFilterNode(CombinationOperatorEnum.And);
				foreach(XmlNode sub in selNode.ChildNodes)
				{
					foreach(BOFilterNode subBOnode in ParseSubNodes(sub))
					{
						node.Add(subBOnode);
					}
				}
				yield return node;
			}
			else if(selNode.Name==CombinationOperatorEnum.Or.ToString())
			{
				BOBooleanFilterNode node=new BOBooleanFilterNode(CombinationOperatorEnum.Or);
				foreach(XmlNode sub in selNode.ChildNodes)
				{
					foreach(BOFilterNode subBOnode in ParseSubNodes(sub))
					{
						node.Add(subBOnode);
					}
				}
				yield return node;
			}
			else if(selNode.Name==CombinationOperatorEnum.Not.ToString())
			{
				BOBooleanFilterNode node=new BOBooleanFilterNode(CombinationOperatorEnum.Not);
				// Not uses only its first child node, which must exist. Whitespace or a comment in
				// that position gives no condition.
				foreach(BOFilterNode bo in ParseSubNodes(selNode.ChildNodes[0]))
				{
					node.Add(bo);
				}
				yield return node;
			}
			else if(selNode.Name=="Property")
			{
				string prop=selNode.Attributes[_xmlAttrName].Value;
				if(this.EntityFocus.Properties.ContainsKey(prop)==false)
				{
					TraceLog.Append(Severity.WARNING,"Proeprty {0} not found in type {1}",prop,this.EntityFocus.Name);
					// An unknown property produces no node, so its parent boolean node silently
					// loses that condition.
					yield break;
				}
				else
				{
					BOAtomicFilterNode node=new BOAtomicFilterNode(
						this.EntityFocus.Properties[prop],
						(AtomicOperatorEnum)Enum.Parse(typeof(AtomicOperatorEnum),selNode.Attributes["operator"].Value),
						ParseValues(selNode.Attributes["values"].Value)
					);
					yield return node;
				}
			}
		}

        private static object[] ParseValues(string delimited)
        {
            return delimited.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }
	}
}
