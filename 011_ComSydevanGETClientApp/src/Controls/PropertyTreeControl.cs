/*
 * A WinForms control that lists a business object definition's properties as a checkable tree
 * grouped by category, or as a flat list when OlnyTheseProperties is set. Assigning Definition
 * rebuilds the tree through OnDefinitionChanged, which reads the filter settings at that moment,
 * so the filters must be set before Definition. Every property node is recorded in _leaves, and
 * the checked ones are also tracked in _selected. Bulk checks, the text search and the
 * check-related properties all walk _leaves. The tree's check, select and double-click
 * notifications are passed on as events that carry the node's BOPropertyDef.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.ComponentModel;
using System.Drawing;
using System;
using System.Text.RegularExpressions;

namespace Com.Sydevan.GET.ClientApp.Controls
{
	/// <summary>
	/// Summary description for PropertyTreeControl.
	/// </summary>
	public sealed class PropertyTreeControl : GETUserControl
	{
		#region Event Delegates declaration

		/// <summary>
		/// Raised by the Definition setter only when a different reference is assigned;
		/// OnDefinitionChanged is the handler that rebuilds the tree.
		/// </summary>
		[Browsable(false)]
		public event EventHandler evtDefinitionChanged;

		public event EventHandler<PropertyEventArgs> evtPropertyChecked;

		public event EventHandler<PropertyEventArgs> evtPropertyUnchecked;

		public event EventHandler<PropertyEventArgs> evtPropertyDoubleClicked;

		public event EventHandler<PropertyEventArgs> evtPropertySelected;

		public class PropertyEventArgs : EventArgs
		{
			BOPropertyDef _def = null;

			public BOPropertyDef PropertyDef { get { return _def; } }
			/// <summary>
			/// Default and only constructor
			/// </summary>
			public PropertyEventArgs(BOPropertyDef def)
			{
				_def = def;
			}
		}

		#endregion

		#region Member declarations
		/// <summary>
		/// Base types that never get a node, in both tree and list mode; the constructor copies
		/// this array into excludedTypes.
		/// </summary>
		private static BOBaseTypeEnum[] EXCLUDED_TYPES = new BOBaseTypeEnum[] {
			BOBaseTypeEnum.RELATION, 
			BOBaseTypeEnum.BINARY,
			BOBaseTypeEnum.REFERENCE,
			BOBaseTypeEnum.LIST
		};
		private static ImageList _typeicons;
		private BODef _def = null;
		private BOTypeDef _filtertype = null;
		private bool _indexedonly = false;
		private VisibilityEnum _visibility = VisibilityEnum.ALL;
		/// <summary>
		/// Properties whose leaf is currently checked; AfterKPIChecked uses it so each check or
		/// uncheck event is raised only once per property.
		/// </summary>
		private List<BOPropertyDef> _selected = new List<BOPropertyDef>();
		/// <summary>
		/// Every property node in the tree, whatever its depth; category nodes are never added, so
		/// bulk operations and searches touch properties only.
		/// </summary>
		private List<TreeNode> _leaves = new List<TreeNode>();
		/// <summary>
		/// When not null, OnDefinitionChanged shows exactly these properties as a flat list; in
		/// that mode only the excluded-type check and null entries filter anything.
		/// </summary>
		private ICollection<BOPropertyDef> _onlythese = null;

		private IContainer components = null;
		private TreeView treeCategories;
		private TextBox textSelector;
		private Panel panelDock;
		#endregion

		#region Public properties


		/// <summary>
		/// Gets or sets the business object type definition this tree is related to
		/// </summary>
		[Browsable(false)]
		public BODef Definition
		{
			get { return _def; }
			set
			{
				// Assigning the same instance again does not rebuild, so a changed filter needs a
				// different Definition (or null first) to take effect.
				if (_def != value)
				{
					_def = value;
					if (evtDefinitionChanged != null)
						evtDefinitionChanged(this, new EventArgs());
				}
			}
		}

		[Browsable(false)]
		public ICollection<BOPropertyDef> OlnyTheseProperties { get { return _onlythese; } set { _onlythese = value; } }

		/// <summary>
		/// Gets or sets the filter for data types
		/// </summary>
		public BOTypeDef TypeDefinitionFilter { get { return _filtertype; } set { _filtertype = value; } }

		private List<BOBaseTypeEnum> excludedTypes;

		private string exRegex;

		/// <summary>
		/// Gets or sets a regular expression used to exclude properties based on names
		/// </summary>
		[Category("Behavior"), DefaultValue(""), Description("Gets or sets a regular expression used to exclude properties based on names")]
		public string ExclusionRegEx
		{
			get { return exRegex; }
			set { exRegex = value; }
		}

		private bool exHisto = true;

		/// <summary>
		/// Gets or sets a flag indicating to exclude all historical properties from the list
		/// </summary>
		[Category("Behavior"), DefaultValue("true"), Description("Gets or sets a flag indicating to exclude all historical properties from the list")]
		public bool ExcludeHistorical
		{
			get { return exHisto; }
			set { exHisto = value; }
		}

		[Category("Behavior"), DefaultValue(false), Description("Get or sets flag indicating that only indexed properties must be shown")]
		public bool IndexedPropertiesOnly
		{
			get { return _indexedonly; }
			set { _indexedonly = value; }
		}

		[DefaultValue(typeof(VisibilityEnum), "All"), Category("Behavior"), Description("Gets or sets the visibility flags")]
		public VisibilityEnum PropertiesVisibility { get { return _visibility; } set { _visibility = value; } }


		/// <summary>
		/// Gets or sets the currently selected KPI
		/// </summary>
		[Browsable(false)]
		public BOPropertyDef SelectedProperty
		{
			// Category nodes have a null Tag, so selecting a folder yields null.
			get
			{
				TreeNode selected = treeCategories.SelectedNode;
				if (selected == null) return null;
				if (selected.Tag == null) return null;
				return (BOPropertyDef)selected.Tag;
			}
			// The setter checks every leaf whose Tag is the given reference; it neither selects it
			// nor unchecks the others.
			set
			{
				foreach (TreeNode leaf in _leaves)
				{
					if (value == (BOPropertyDef)leaf.Tag)
					{
						leaf.Checked = true;
					}
				}
			}
		}


		[Browsable(false)]
		public IEnumerable<BOPropertyDef> CheckedProperties
		{
			// Lazy iterator: node states are read as the caller enumerates, not when the property
			// is read.
			get
			{
				foreach (TreeNode node in _leaves)
				{
					if (node.Checked)
					{
						yield return node.Tag as BOPropertyDef;
					}
				}
			}
			// Leaves whose property is in the list are checked and all others are unchecked; each
			// state change raises AfterCheck and so the checked/unchecked events.
			set
			{
				List<BOPropertyDef> toCheck = new List<BOPropertyDef>(value);
				foreach (TreeNode node in _leaves)
				{
					node.Checked = toCheck.Contains(node.Tag as BOPropertyDef);
				}
			}
		}

		[Browsable(false)]
		public bool HasCheckedProperties
		{
			get
			{
				foreach (TreeNode node in _leaves)
					if (node.Checked)
						return true;
				return false;
			}
		}


		/// <summary>
		/// gets or sets the flag that enables the use of CheckBoxes on the tree control
		/// </summary>
		[Category("Appearance"), DefaultValue(true), Description("Enables the check boxes on the tree view")]
		public bool UseCheckBoxes
		{
			get { return treeCategories.CheckBoxes; }
			set { treeCategories.CheckBoxes = value; }
		}

		#endregion

		#region Public interface

		public static ImageList TypeIconsList { get { return _typeicons; } }

		#endregion

		#region Constructors

		/// <summary>
		/// Image keys are an optional "I" for indexed properties followed by a type name, matching
		/// the keys built in InsertList and InsertTree; "Folder" is used for category nodes.
		/// </summary>
		static PropertyTreeControl()
		{
			_typeicons = new ImageList();
			_typeicons.Images.Add("Folder", GeneralResources.kpicat1);
			_typeicons.Images.Add("Boolean", GeneralResources.kpi_bool);
			_typeicons.Images.Add("Float", GeneralResources.kpi_float);
			_typeicons.Images.Add("String", GeneralResources.kpi_string);
			_typeicons.Images.Add("Integer", GeneralResources.kpi_integer);
			_typeicons.Images.Add("Enum", GeneralResources.kpi_enum);
			_typeicons.Images.Add("DateTime", GeneralResources.kpi_datetime);
			_typeicons.Images.Add("Money", GeneralResources.kpinode1);
			_typeicons.Images.Add("DateTime", GeneralResources.kpinode1);
			_typeicons.Images.Add("IBoolean", GeneralResources.kpi_bool_i);
			_typeicons.Images.Add("IFloat", GeneralResources.kpi_float_i);
			_typeicons.Images.Add("IString", GeneralResources.kpi_string_i);
			_typeicons.Images.Add("IInteger", GeneralResources.kpi_integer_i);
			_typeicons.Images.Add("IEnum", GeneralResources.kpi_enum_i);
			_typeicons.Images.Add("IDateTime", GeneralResources.kpi_datetime_i);
		}

		public PropertyTreeControl()
		{
			_selected = new List<BOPropertyDef>();
			_leaves = new List<TreeNode>();
			InitializeComponent();
			
			excludedTypes = new List<BOBaseTypeEnum>(EXCLUDED_TYPES);

			// State images for the check boxes, in the order off, on, partial.
			ImageList il = new ImageList();
			il.Images.Add(GeneralResources.check_off);
			il.Images.Add(GeneralResources.check_on);
			il.Images.Add(GeneralResources.check_partial);
			this.treeCategories.StateImageList = il;

			this.treeCategories.ImageList = TypeIconsList;
			this.treeCategories.ImageIndex = 1;
			this.treeCategories.SelectedImageIndex = 1;
			// Subscribing the empty handlers gives each event a subscriber, because the tree
			// handlers raise them without a null check.
			this.evtDefinitionChanged += OnDefinitionChanged;
			this.evtPropertyChecked += OnPropertyChecked;
			this.evtPropertyUnchecked += OnPropertyUnchecked;
			this.evtPropertyDoubleClicked += OnPropertyDoubleClicked;
			this.evtPropertySelected += OnPropertySelected;
		}

		public PropertyTreeControl(BODef definition) : this()
		{
			Definition = definition;
		}

		/// <summary>
		/// The filter is assigned before Definition because the Definition setter triggers the
		/// rebuild that reads it.
		/// </summary>
		public PropertyTreeControl(BODef definition, BOTypeDef filtertype) : this()
		{
			TypeDefinitionFilter = filtertype;
			Definition = definition;
		}

		#endregion

		#region Event Handlers


		/// <summary>
		/// Runs on each key release in the search box. The case-insensitive substring search
		/// highlights every matching leaf and scrolls the first match to the top. With exactly one
		/// match, the box takes that node's text and focus moves to the tree. For example, typing
		/// "dat" with one property titled "Date" fills in "Date".
		/// </summary>
		private void OnKPINameTyped(object sender, KeyEventArgs e)
		{
			treeCategories.SuspendLayout();
			string search = textSelector.Text.ToLower();
			// Empty text clears all highlights and leaves the scroll position alone.
			if (search == string.Empty)
			{
				foreach (var leaf in _leaves)
					leaf.BackColor = treeCategories.BackColor;
				treeCategories.ResumeLayout();
				return;
			}
			TreeNode result = null;
			int count = 0;
			foreach (TreeNode leaf in _leaves)
			{
				string title = leaf.Text;
				if (title.ToLower().Contains(search))
				{
					leaf.BackColor = Color.LightSteelBlue;
					if (result == null)
					{
						result = leaf;
						result.TreeView.TopNode = result;
					}
					count++;
				}
				else
					leaf.BackColor = treeCategories.BackColor;
			}
			if (count == 1)
			{
				if (search != result.Text)
					textSelector.Text = result.Text;
				treeCategories.Focus();
			}
			if (result != null)
				result.EnsureVisible();
			treeCategories.ResumeLayout();
		}

		private void OnDefinitionChanged(object sender, EventArgs e)
		{
			// Nodes, leaves and the selection are cleared before the null check, so assigning null
			// leaves an empty tree.
			treeCategories.Nodes.Clear();
			_leaves.Clear();
			_selected.Clear();
			if (Definition == null) return;
			treeCategories.SuspendLayout();
			if (_onlythese != null)
				InsertList(_onlythese);
			else
			{
				// The pattern is compiled once per rebuild and passed down the whole recursion.
				Regex exclude = null;
				if (!String.IsNullOrEmpty(ExclusionRegEx))
					exclude = new Regex(ExclusionRegEx, RegexOptions.CultureInvariant);
				InsertTree(Definition.KPICategoryTree, null, ref exclude);
			}
			treeCategories.ResumeLayout();
			treeCategories.ExpandAll();
			if (treeCategories.Nodes.Count > 0)
				treeCategories.TopNode = treeCategories.Nodes[0];
		}


		/// <summary>
		/// Checking or unchecking a category sets each child, which raises AfterCheck again for
		/// that child, so the change cascades through nested categories down to the leaves. For a
		/// leaf, _selected decides whether the state really changed, so an event is raised only on
		/// an actual transition. Checking a leaf also clears the search box.
		/// </summary>
		private void AfterKPIChecked(object sender, TreeViewEventArgs e)
		{
			TreeNode node = e.Node;
			if (node.Tag == null)
			{
				if (node.Checked)
				{
					foreach (TreeNode child in node.Nodes)
						if (!child.Checked)
							child.Checked = true;
				}
				else
				{
					foreach (TreeNode child in node.Nodes)
						if (child.Checked)
							child.Checked = false;
				}
			}
			else
			{
				BOPropertyDef kpi = (BOPropertyDef)node.Tag;
				if (node.Checked)
				{
					if (!_selected.Contains(kpi))
					{
						_selected.Add(kpi);
						this.textSelector.Text = string.Empty;
						this.evtPropertyChecked(this, new PropertyEventArgs(kpi));
					}
				}
				else if (_selected.Contains(kpi))
				{
					_selected.Remove(kpi);
					this.evtPropertyUnchecked(this, new PropertyEventArgs(kpi));
				}
			}
		}


		/// <summary>
		/// Selecting a folder raises nothing.
		/// </summary>
		private void AfterKPISelected(object sender, TreeViewEventArgs e)
		{
			TreeNode node = e.Node;
			if (node.Tag != null) this.evtPropertySelected(this, new PropertyEventArgs((BOPropertyDef)node.Tag));
		}

		private void NodeDoubleClicked(object sender, TreeNodeMouseClickEventArgs e)
		{
			TreeNode node = e.Node;
			if (node.Tag != null)
			{
				BOPropertyDef kpi = (BOPropertyDef)node.Tag;
				this.evtPropertyDoubleClicked(this, new PropertyEventArgs(kpi));
			}
		}


		/// <summary>
		/// These handlers are intentionally empty; they exist only so the events always have a
		/// subscriber.
		/// </summary>
		private void OnPropertyChecked(object sender, PropertyEventArgs e)
		{
		}

		private void OnPropertyUnchecked(object sender, PropertyEventArgs e)
		{
		}

		private void OnPropertyDoubleClicked(object sender, PropertyEventArgs e)
		{
		}

		private void OnPropertySelected(object sender, PropertyEventArgs e)
		{
		}

		#endregion

		#region Private worker methods

		/// <summary>
		/// Internal methid for bulk-check operations
		/// </summary>
		public void CheckAll()
		{
			foreach (TreeNode node in _leaves)
			{
				node.Checked = true;
			}
		}

		public void UncheckAll()
		{
			foreach (TreeNode node in _leaves)
			{
				node.Checked = false;
			}
		}

		public void InvertCheck()
		{
			foreach (TreeNode node in _leaves)
			{
				node.Checked = !node.Checked;
			}
		}

		/// <summary>
		/// Flat mode: nodes are added at the root in the collection's order, without sorting. Enum
		/// types use the "Enum" image key whatever their base type. The display text falls back to
		/// a name-derived key when Title is empty.
		/// </summary>
		private void InsertList(ICollection<BOPropertyDef> these)
		{
			foreach (BOPropertyDef prop in these)
			{
				if (prop == null) continue;
				if (excludedTypes.Contains(prop.TypeDef.BaseType)) continue;
				string key = (prop.IsIndexed ? "I" : "") +
					(prop.TypeDef.IsEnum ? "Enum" : prop.TypeDef.BaseType.ToString());
				string disp = string.IsNullOrEmpty(prop.Title) ? _T("m_property_" + prop.Name) : _T(prop.Title);
				TreeNode node = new TreeNode(disp);
				node.SelectedImageKey = node.ImageKey = key;
				node.Tag = prop;
				node.ToolTipText = disp;
				treeCategories.Nodes.Add(node);
				_leaves.Add(node);
			}
		}

		/// <summary>
		/// Insert Catégories of KPI into current Tree
		/// </summary>
		private bool InsertTree(BOKPICategory cat, TreeNode root, ref Regex exclude)
		{
			TreeNodeCollection container = root == null ? treeCategories.Nodes : root.Nodes;
			TreeNode node;
			List<TreeNode> buf = new List<TreeNode>();
			foreach (BOPropertyDef prop in cat.Properties)
			{
				if (excludedTypes.Contains(prop.TypeDef.BaseType))
					continue;
				if (_indexedonly && !prop.IsIndexed) continue;
				if (ExcludeHistorical && prop.IsHistorical) continue;
				if (prop.Visibility == VisibilityEnum.NONE) continue;
				// When a visibility filter is set, a property must carry every flag in it: for a
				// filter of A|B, a property with only A gives A, which differs from A|B, so it is
				// skipped.
				if (_visibility != VisibilityEnum.NONE && ((_visibility & (prop.Visibility & VisibilityEnum.ALL)) != _visibility))
					continue;
				if (exclude != null && exclude.Match(prop.Name).Success) continue;
				// The type filter compares references, so only the exact same BOTypeDef instance
				// passes.
				if (_filtertype != null && _filtertype != prop.TypeDef) continue;
				string key = (prop.IsIndexed ? "I" : "") + prop.TypeDef.BaseType.ToString();
				node = new TreeNode(_T("m_property_" + prop.Name));
				node.SelectedImageKey = node.ImageKey = key;
				node.Tag = prop;
				node.ToolTipText = _T("m_propdesc_" + prop.Name);
				buf.Add(node);
				_leaves.Add(node);
			}
			buf.Sort(new TreeNodeComparer());
			container.AddRange(buf.ToArray());
			buf.Clear();
			foreach (BOKPICategory child in cat.SubCategories)
			{
				node = new TreeNode(_T("m_kpicat_" + child.Name));
				node.ImageKey = node.SelectedImageKey = "Folder";
				node.SelectedImageIndex = 0;
				// The folder is built and filled before being attached, and is discarded when
				// InsertTree finds nothing to put in it.
				if (InsertTree(child, node, ref exclude))
					container.Add(node);
			}
			return container.Count > 0;
		}

		#endregion

		#region Control handlers

		/// <summary>
		/// Orders nodes by lower-cased text, so the sort ignores case.
		/// </summary>
		private class TreeNodeComparer : IComparer<TreeNode>
		{
			public int Compare(TreeNode x, TreeNode y)
			{
				return x.Text.ToLower().CompareTo(y.Text.ToLower());
			}

		}

		/// <summary>
		/// Fores the control to be an integral of the label font height
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			// Rounds the tree height down to a whole number of rows: a panel 250 pixels high with
			// 16-pixel items gives 250 / 16 = 15, so the tree gets 240 pixels.
			base.OnResize(e);
			int ln = panelDock.Size.Height;
			ln = ln / treeCategories.ItemHeight;
			ln = ln * treeCategories.ItemHeight;
			treeCategories.Height = ln;
		}

		/// <summary>
		/// Only top-level nodes are measured, so deeper nodes that reach further right do not widen
		/// the result; with no nodes it returns 0.
		/// </summary>
		internal int ComputeOptimalWidth()
		{
			int width = 0;
			foreach (TreeNode node in treeCategories.Nodes)
				width = Math.Max(width, node.Bounds.Right);
			return width;
		}
		#endregion

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the search box docks at the top and the panel fills the rest, holding
		/// the tree sized by OnResize. The key, check, select and double-click handlers above are
		/// wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.treeCategories = new System.Windows.Forms.TreeView();
			this.textSelector = new System.Windows.Forms.TextBox();
			this.panelDock = new System.Windows.Forms.Panel();
			this.panelDock.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeCategories
			// 
			this.treeCategories.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.treeCategories.CheckBoxes = true;
			this.treeCategories.FullRowSelect = true;
			this.treeCategories.HideSelection = false;
			this.treeCategories.LineColor = System.Drawing.Color.SteelBlue;
			this.treeCategories.Location = new System.Drawing.Point(0, 0);
			this.treeCategories.Margin = new System.Windows.Forms.Padding(0);
			this.treeCategories.Name = "treeCategories";
			this.treeCategories.PathSeparator = ".";
			this.treeCategories.ShowNodeToolTips = true;
			this.treeCategories.Size = new System.Drawing.Size(180, 230);
			this.treeCategories.TabIndex = 0;
			this.treeCategories.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.NodeDoubleClicked);
			this.treeCategories.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.AfterKPIChecked);
			this.treeCategories.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.AfterKPISelected);
			// 
			// textSelector
			// 
			this.textSelector.Dock = System.Windows.Forms.DockStyle.Top;
			this.textSelector.Location = new System.Drawing.Point(0, 0);
			this.textSelector.Margin = new System.Windows.Forms.Padding(0);
			this.textSelector.Name = "textSelector";
			this.textSelector.Size = new System.Drawing.Size(180, 20);
			this.textSelector.TabIndex = 1;
			this.textSelector.WordWrap = false;
			this.textSelector.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKPINameTyped);
			// 
			// panelDock
			// 
			this.panelDock.Controls.Add(this.treeCategories);
			this.panelDock.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDock.Location = new System.Drawing.Point(0, 20);
			this.panelDock.Name = "panelDock";
			this.panelDock.Size = new System.Drawing.Size(180, 230);
			this.panelDock.TabIndex = 2;
			// 
			// PropertyTreeControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.panelDock);
			this.Controls.Add(this.textSelector);
			this.Name = "PropertyTreeControl";
			this.Size = new System.Drawing.Size(180, 250);
			this.panelDock.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
