using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.MessagingLayer;
using System;
using Com.Sydevan.Utilities;
using System.Collections.Generic;
using System.Xml;

namespace Com.Sydevan.GET.ClientComponents
{

	/// <summary>
	/// Describes a dashboard filter item
	/// </summary>
	public class DashboardFilterItemDescriptor {
		DashboardFilterSpecialItem specialItem;
		BOPropertyDef sortProperty;
		FilterControlType controlType;
		string title;
		bool? isMin;

		/// <summary>
		/// In a tabbed dashboard, that tab where the filter is to be shown
		/// </summary>
		public string TabName { get; set;}

		/// <summary>
		/// Is this the min or the max filter of a min/max pair ?
		/// True if min
		/// False if max
		/// Null of not applicable (not a min/max descriptor)
		/// </summary>
		public bool? IsMin {
			get {
				return isMin;
			}
			set {
				isMin = value;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DashboardFilterItemDescriptor() {
			this.controlType = FilterControlType.None;
			this.isMin = null;
			this.sortProperty = null;
			this.title = "";
			// sortMembers and parms are declared further down the class but are still plain
			// fields, so they are initialized here along with the others.
			sortMembers = false;
			parms = null;
		}

		/// <summary>
		/// Makes a min or max filter from another filter. Used for simulating a "between" filter control
		/// </summary>
		/// <param name="desc">Descriptor to base the new min/max filter on</param>
		/// <param name="isMin">If true, then the new min/max filter is the min filter</param>
		public DashboardFilterItemDescriptor(DashboardFilterItemDescriptor desc, bool? isMin) {
			this.controlType = desc.ControlType;
			// The field is copied directly instead of going through the setter, so the pair is
			// copied exactly as the source holds it.
			specialItem=desc.specialItem;
			this.isMin = isMin;
			this.sortProperty = desc.SortProperty;
			this.title = desc.Title;
			this.TabName = desc.TabName;
			this.sortMembers = desc.sortMembers;
			parms = null;
			// The parameters are cloned so that the min and max descriptors of a pair can be
			// edited without affecting the source.
			if (desc.parms != null) {
				parms = (Parameters)desc.parms.Clone();
			}
		}

		/// <summary>
		/// Any exception thrown while comparing, including by the property getters, is reported as
		/// "not equal" rather than propagated. IsMin and Parameters are left out, so a min/max pair
		/// built from one descriptor compares equal.
		/// </summary>
		bool SameAs(DashboardFilterItemDescriptor desc) {
			try {
				return desc != null
					&& (this.controlType == desc.ControlType)
					&& (this.sortProperty == desc.SortProperty)
					&& (this.title == desc.Title)
					&& (specialItem == desc.specialItem) &&
					this.sortMembers == desc.sortMembers;
			}
			catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// Returns true if this descriptor's property wants to sort its members
		/// </summary>
		public bool SortMembers {
			get {
				return sortMembers;
			}
			set {
				sortMembers = value;
			}
		}
		bool sortMembers;

		/// <summary>
		/// Is this descriptor in fact a special item as oppose to a property item
		/// </summary>
		public bool IsSpecialItem {
			get {
				// The null check on SortProperty is redundant while the setters keep the two
				// fields exclusive, but it stays correct if the fields are assigned directly, as
				// the copy constructor does.
				return SpecialItem != DashboardFilterSpecialItem.None && SortProperty == null;
			}
		}

		Parameters parms;

		/// <summary>
		/// Optional additional parameters for an operator, for instance a timespan value for an async context operator
		/// </summary>
		public Parameters Parameters {
			get {
				return parms;
			}
			set {
				parms = value;
			}
		}

		/// <summary>
		/// Special item type. Can be filter, creation user etc.
		/// </summary>
		public DashboardFilterSpecialItem SpecialItem {
			get { return specialItem; }
			// SpecialItem and SortProperty are mutually exclusive: setting a non-None special item
			// clears the property, and setting a non-null property resets the special item to
			// None.
			set {
				specialItem = value;
				if (specialItem != DashboardFilterSpecialItem.None) {
					sortProperty = null;
				}
			}
		}

		/// <summary>
		/// Property type for an item. If not a special item
		/// </summary>
		public BOPropertyDef SortProperty {
			get { return sortProperty; }
			set {
				sortProperty = value;
				if (sortProperty != null) {
					specialItem = DashboardFilterSpecialItem.None;
				}
			}
		}

		/// <summary>
		/// UI control type for the filter, can be specifically set with a property or special item descriptor by using an XML attribute, or defaulted to a
		/// reasonable value
		/// </summary>
		public FilterControlType ControlType {
			get { return controlType; }
			set { controlType = value; }
		}

		/// <summary>
		/// Dashboard filter title
		/// </summary>
		public string Title {
			get { return title; }
			set { title = value; }
		}

		/// <summary>
		/// Returns true if this object equals obj
		/// </summary>
		/// <param name="obj">Object to consider for equality</param>
		/// <returns>True if the filter descriptors are the same</returns>
		public override bool Equals(object obj) {
			if (obj == null) {
				return false;
			}
			return this.SameAs(obj as DashboardFilterItemDescriptor);
		}

		/// <summary>
		/// Returns a descent non-null hash value
		/// </summary>
		/// <returns>A descent non-null hash value</returns>
		public override int GetHashCode() {
			// The hash combines only the fields that SameAs compares, so equal descriptors always
			// hash alike. IsMin and Parameters must stay out of both methods or the two will
			// disagree.
			return ControlType.GetHashCode() ^ (SortProperty == null ? 0 : SortProperty.GetHashCode()) ^ (Title == null ? 0 : Title.GetHashCode()) ^ SortMembers.GetHashCode() ^ SpecialItem.GetHashCode();
		}

		/// <summary>
		/// Returns a string representation of the descriptor
		/// </summary>
		/// <returns>Returns a string representation of the descriptor</returns>
		public override string ToString() {
			// Uses the property name when one is set, otherwise the special item, which gives
			// results such as "Status with control None".
			return String.Format("{0} with control {1}", SortProperty != null ? (object)SortProperty.Name : SpecialItem, ControlType);
		}
	}

	/// <summary>
	/// Provides extra information about network errors
	/// </summary>
	public class MessagingErrorData {
		MessagingError err;
		string operation;
		int extraValue;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="err">Error that occurred</param>
		/// <param name="operation">Operation that was attempted</param>
		/// <param name="extraValue">Index of an associated value - -1 if none</param>
		public MessagingErrorData(MessagingError err, string operation, int extraValue) {
			this.err = err;
			this.operation = operation;
			this.extraValue = extraValue;
		}

		/// <summary>
		/// Networking error
		/// </summary>
		public MessagingError Error {
			get { return err; }
		}

		/// <summary>
		/// Operation that was attempted
		/// </summary>
		public string Operation {
			get { return operation; }
		}

		/// <summary>
		/// Index of an associated value. -1 if none
		/// </summary>
		public int ExtraValue {
			get { return extraValue; }
		}
	}

	/// <summary>
	/// Defines the dependent properties of an individual BODef, to be used with contextual filter builders
	/// </summary>
	public sealed class PropertyDependencies {
		readonly Dictionary<BODef, Dictionary<BOPropertyDef, List<BOPropertyDef>>> content;

		/// <summary>
		/// Constructor
		/// </summary>
		public PropertyDependencies() {
			this.content = new Dictionary<BODef, Dictionary<BOPropertyDef, List<BOPropertyDef>>>();
		}

		/// <summary>
		/// Loads new property dependencies from an XML config element
		/// </summary>
		/// <param name="depRoot">A Dependencies element</param>
		/// <param name="mgr">Name space manager</param>
		/// <param name="hasNameSpace">True if the XML schema has a name space declared</param>
		public void Load(XmlElement depRoot, XmlNamespaceManager mgr, bool hasNameSpace) {
			if (depRoot == null) {
				throw new ArgumentNullException();
			}
			if (depRoot.Name != "Dependencies") {
				throw new ArgumentOutOfRangeException("depRoot", "Element must be a \"Dependencies\" element");
			}
			string type, name;
			BODef bo;
			BOPropertyDef pdef;
			IList<BOPropertyDef> deps;
			// The prefix "dd" must be registered in mgr when hasNameSpace is true, or SelectNodes
			// throws. Only direct Dependency children are visited.
			foreach (XmlElement dep in depRoot.SelectNodes(hasNameSpace ? "dd:Dependency" : "Dependency", mgr)) {
				// A missing attribute aborts the whole load, which leaves any earlier elements
				// already added. An attribute that is present but empty only skips its own
				// element.
				if (dep.GetAttributeNode("type") == null) {
					throw new ArgumentException("Dependency node must have a type attribute");
				}
				if (dep.GetAttributeNode("name") == null) {
					throw new ArgumentException("Dependency node must have a name attribute");
				}
				type = dep.Attributes["type"].Value;
				name = dep.Attributes["name"].Value;
				if (String.IsNullOrEmpty(type)) {
						TraceLog.Append(Severity.Error, "Parsing error: type attribute cannot be empty in dependency definition - Skipping dependency element");
					continue;
				}
				if (String.IsNullOrEmpty(name)) {
						TraceLog.Append(Severity.Error, "Parsing error: name attribute cannot be empty in dependency definition - Skipping dependency element");
					continue;
				}
				// An unknown type or property name is logged and only that element is skipped, so
				// one bad entry does not discard the rest of the file.
				bo = BODictionary.GetBODef(type);
				if (bo == null) {
						TraceLog.Append(Severity.Error, "Parsing error: illegal type [{0}] found in dependency element - Skipping dependency element", type);
					continue;
				}
				if (!bo.Properties.ContainsKey(name)) {
						TraceLog.Append(Severity.Error, "Parsing error: illegal property name [{0}] for type [{1}] in dependency element - Skipping dependency element", name, type);
					continue;
				}
				pdef = bo.Properties[name];
				// Inner dictionaries and lists are created lazily and then reused, so two
				// Dependency elements for the same type and name append to one list. Duplicate
				// names are added again rather than merged.
				if (!content.ContainsKey(bo)) {
					content.Add(bo, new Dictionary<BOPropertyDef,List<BOPropertyDef>>());
				}
				// The entry is added before the inner text is parsed, so a property whose listed
				// names are all empty or unknown still ends up with an empty list. HasDependencies
				// then returns true for it.
				if (!content[bo].ContainsKey(pdef)) {
					content[bo].Add(pdef,new List<BOPropertyDef>());
				}
				deps = content[bo][pdef];
				string sdeps = dep.InnerText;
				// Splitting on ';', CR, LF and space with RemoveEmptyEntries means "A; B\r\n C"
				// yields exactly A, B and C, so dependency names can never contain spaces. Names
				// are matched as written, with no case folding.
				string[] adeps = sdeps.Split(new char[] {';','\n','\r',' '}, StringSplitOptions.RemoveEmptyEntries);
				foreach (string dep2 in adeps) {
					if (!String.IsNullOrEmpty(dep2.Trim())) {
						if (bo.Properties.ContainsKey(dep2)) {
							deps.Add(bo.Properties[dep2]);
						}
						else {
							TraceLog.Append(Severity.Error, "Parsing error: linked property [{0}] was not found in type [{1}] - skipped", dep2, bo.Name);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the dependencies for a property and business object definition, or null if there are no dependencies for that combination
		/// </summary>
		/// <param name="type">Business Object definition</param>
		/// <param name="pdef">Property definition</param>
		/// <returns>The dependencies for a property and business object definition, or null if there are no dependencies for that combination</returns>
		public IEnumerable<BOPropertyDef> GetDependencies(BODef type, BOPropertyDef pdef) {
			// The return value is null, not an empty sequence, when no entry exists, so callers
			// must check for it. An entry created with an empty list is returned as an empty list.
			if (!content.ContainsKey(type)) {
				return null;
			}
			if (!content[type].ContainsKey(pdef)) {
				return null;
			}
			// This is the live internal list, so callers that change it alter the stored
			// dependencies.
			return content[type][pdef];
		}

		/// <summary>
		/// Returns the dependencies for a business object definition or null if no dependencies were found
		/// </summary>
		/// <param name="type">Business Object definition</param>
		/// <returns>The dependencies for a business object definition or null if no dependencies were found</returns>
		public Dictionary<BOPropertyDef,List<BOPropertyDef>> GetDependencies(BODef type) {
			if(!content.ContainsKey(type)) {
				return null;
			}
			// The live inner dictionary is returned, so any changes made by the caller are seen by
			// later lookups.
			return content[type];
		}

		/// <summary>
		/// Returns true if the specifief business object definition has dependencies for a specific property, or false if no dependency list
		/// is defined for those combinations. Not indicating any dependencies is the same as a property being either independent, or not defined
		/// in the XML file
		/// </summary>
		/// <param name="type">Business object definition</param>
		/// <param name="pdef">Property definition</param>
		/// <returns>True if the specified property has dependencies</returns>
		public bool HasDependencies(BODef type, BOPropertyDef pdef) {
			if (!content.ContainsKey(type)) {
				return false;
			}
			if (!content[type].ContainsKey(pdef)) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns a string representation of the object contents
		/// </summary>
		/// <returns>A string representation of the object contents</returns>
		public override string ToString() {
			return string.Format("{0} types", content.Count);
		}
	}
}
