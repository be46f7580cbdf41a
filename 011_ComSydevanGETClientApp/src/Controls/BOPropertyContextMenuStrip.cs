/*
 * Builds a checkable context menu from a BODef's KPI category tree. Each subcategory becomes a
 * submenu filled recursively by the same method, and each property becomes a checkable item whose
 * Tag holds its BOPropertyDef. When the user checks or unchecks a property item, the menu raises
 * PropertySelected or PropertyUnselected and then recomputes every submenu's tri-state check from
 * the property items beneath it. PreselectProperties sets the checks from outside. The public
 * doNotTrigger flag silences the handlers while the code changes check states itself, so those
 * changes raise no events and start no recount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Controls
{
	public class BOPropertyContextMenuStrip : ContextMenuStrip
	{
		public event EventHandler<PropertyTreeControl.PropertyEventArgs> PropertySelected;
		public event EventHandler<PropertyTreeControl.PropertyEventArgs> PropertyUnselected;

		BODef bodef;
		List<ToolStripMenuItem> menuItems;
		List<ToolStripMenuItem> subMenus;
		public bool doNotTrigger;

		static ImageList _typeicons;

		public BOPropertyContextMenuStrip(BODef bodef)
			: base()
		{
			// The image list is static and filled only on the first construction; later instances
			// reuse it.
			if (_typeicons == null) {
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
			this.bodef = bodef;
			this.menuItems = new List<ToolStripMenuItem>();
			this.subMenus = new List<ToolStripMenuItem>();
			// Both lists must exist before this call, since FillStrip adds every submenu and
			// property item to them.
			BuildSubItems();
		}

		public BODef Definition{
			get{ return this.bodef; }
		}

		void BuildSubItems() {
			//Work with Properties
			FillStrip(this, bodef.KPICategoryTree);	//Top-Item ( One BODef can or cannot have subcategories )

		}

		/// <summary>
		/// Adds the subcategories first, each as a submenu whose dropdown is filled by this same
		/// method, then a separator, then the category's own properties; the separator is added
		/// even when one of the two groups is empty.
		/// </summary>
		void FillStrip(ToolStripDropDown menuStrip, BOKPICategory kpiCat) {
			foreach (BOKPICategory subcat in kpiCat.SubCategories) {
				ToolStripMenuItem submenu = new ToolStripMenuItem();
				submenu.Text = _T(string.Format("m_kpicat_{0}", subcat.Name));
				submenu.Image = GeneralResources.kpicat1;
				// Clicking a submenu toggles only its own check, and the handler then overwrites
				// it with the state derived from its properties, so clicking a category does not
				// select its properties.
				submenu.CheckOnClick = true;
				submenu.CheckStateChanged += OnSubCategoryMenuCheckStateChanged;
				FillStrip(submenu.DropDown, subcat);
				menuStrip.Items.Add(submenu);
				subMenus.Add(submenu);
			}
			menuStrip.Items.Add(new ToolStripSeparator());
			foreach (BOPropertyDef bopd in kpiCat.Properties) {
				ToolStripMenuItem subitem = new ToolStripMenuItem();
				subitem.Text = _T(string.Format("m_property_{0}", bopd.Name));
				subitem.CheckOnClick = true;
				subitem.CheckedChanged += OnPropertyMenuStripClicked;
				subitem.Tag = bopd;
				// The key is an "I" prefix for indexed properties plus "Enum" or the base type's
				// text; for example, an indexed property whose base type prints as "Integer" gives
				// "IInteger".
				subitem.ImageKey = (bopd.IsIndexed ? "I" : "") + (bopd.TypeDef.IsEnum ? "Enum" : bopd.TypeDef.BaseType.ToString());

				menuStrip.Items.Add(subitem);
				menuItems.Add(subitem);
			}
		}

		/// <summary>
		/// The input is copied into a list so it is enumerated once, and each item is checked
		/// exactly when its tagged property is in that list. doNotTrigger stops each item's
		/// CheckedChanged from raising an event, and a single recount follows.
		/// </summary>
		public void PreselectProperties(IEnumerable<BOPropertyDef> prop) {
			List<BOPropertyDef> propSet = new List<BOPropertyDef>(prop);
			doNotTrigger = true;
			foreach (ToolStripMenuItem item in menuItems) {
				item.Checked = propSet.Contains(item.Tag as BOPropertyDef);
			}
			doNotTrigger = false;
			//Update CheckBox-States
			UpdateSubCatCheckStates();
			propSet.Clear();
		}

		void UpdateSubCatCheckStates() {
			// Assigning CheckState below would otherwise re-enter through
			// OnSubCategoryMenuCheckStateChanged.
			doNotTrigger = true;
			int allItems, selectedItems;
			//Update the Check-States of all Submenus...
			foreach (ToolStripMenuItem item in this.subMenus) {
				//Query ALL Properties on all subitems (Recursive)
				CountAllProperties(item, out allItems, out selectedItems);
				//Update the State...
				if (selectedItems == 0) {
					item.CheckState = CheckState.Unchecked;
				} else if (selectedItems < allItems) {
					item.CheckState = CheckState.Indeterminate;
				} else {
					item.CheckState = CheckState.Checked;
				}
			}			
			doNotTrigger = false;
		}

		/// <summary>
		/// Separators are skipped, items tagged with a BOPropertyDef count as properties, and any
		/// other item is treated as a nested submenu and counted recursively.
		/// </summary>
		private void CountAllProperties(ToolStripMenuItem root, out int allCount, out int checkedCount) {
			int all = 0;					//All Properties
			int selected = 0;				//Checked Properties
			foreach (ToolStripItem item in root.DropDown.Items) {
				if (item is ToolStripSeparator) continue;
				if (item.Tag != null && item.Tag is BOPropertyDef) {
					all += 1;
					if ((item as ToolStripMenuItem).CheckState == System.Windows.Forms.CheckState.Checked) selected += 1;
				} else {
					int a, s;
					CountAllProperties(item as ToolStripMenuItem, out a, out s);
					all += a;
					selected += s;
				}
			}
			allCount = all;
			checkedCount = selected;
		}

		void OnSubCategoryMenuCheckStateChanged(object sender, EventArgs e) {
			if (doNotTrigger) return;
			UpdateSubCatCheckStates();
		}

		/// <summary>
		/// The event chosen depends on the item's new Checked value; the recount afterwards brings
		/// the parent submenus' tri-state checks up to date.
		/// </summary>
		void OnPropertyMenuStripClicked(object sender, EventArgs e) {
			if (doNotTrigger) return;
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			BOPropertyDef property = item.Tag as BOPropertyDef;
			if (property != null) {
				if ( item.Checked && PropertySelected != null) PropertySelected(this, new PropertyTreeControl.PropertyEventArgs(property));
				if (!item.Checked && PropertyUnselected != null) PropertyUnselected(this, new PropertyTreeControl.PropertyEventArgs(property));
			}
			//Update CheckBox-States
			UpdateSubCatCheckStates();
		}
		private string _T(string p) {
			return Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey(p);
		}

	}
}
