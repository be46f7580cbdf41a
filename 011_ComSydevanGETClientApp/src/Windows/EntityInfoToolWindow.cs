using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	/// <summary>
	/// The details side window: the properties of the entity last selected in any window, loaded from the server.
	/// ViewMode chooses which properties: those shown in details, the user's columns for the type, or all of them
	/// (flat, or grouped by their type).
	/// </summary>
	public class EntityInfoToolWindow : GETWindow
	{
		#region Fields
		private readonly ListView _list;
		private readonly ToolStripButton _btnRefresh;
		private BOEntity _entity;
		private EntityInfoControlViewEnum _viewMode = EntityInfoControlViewEnum.DefaultProperties;
		#endregion

		public EntityInfoToolWindow()
		{
			Name = "EntityInfoToolWindow";
			Text = "m_Details";
			_list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable };
			_list.Columns.Add("m_Property", 140);
			_list.Columns.Add("m_Value", 200);
			ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
			_btnRefresh = new ToolStripButton("m_Refresh");
			_btnRefresh.Click += (s, e) => ShowEntity();
			strip.Items.Add(_btnRefresh);
			Controls.Add(_list);
			Controls.Add(strip);
			Translate();
			_btnRefresh.Text = _T(_btnRefresh.Text);
			foreach (ColumnHeader column in _list.Columns)
				column.Text = _T(column.Text);
		}

		#region Accessors
		/// <summary>The entity shown (null: none); setting it loads and shows its properties.</summary>
		public BOEntity Entity
		{
			get { return _entity; }
			set
			{
				_entity = value;
				ShowEntity();
			}
		}

		/// <summary>Which properties are shown.</summary>
		public EntityInfoControlViewEnum ViewMode
		{
			get { return _viewMode; }
			set
			{
				_viewMode = value;
				ShowEntity();
			}
		}

		public bool EnableRefreshButton
		{
			get { return _btnRefresh.Visible; }
			set { _btnRefresh.Visible = value; }
		}

		/// <summary>The property names and values shown, in order.</summary>
		public IEnumerable<KeyValuePair<string, string>> ShownValues
		{
			get { return _list.Items.Cast<ListViewItem>().Select(i => new KeyValuePair<string, string>(i.Text, i.SubItems[1].Text)); }
		}
		#endregion

		/// <summary>The properties the view mode shows for a type of entity.</summary>
		private IEnumerable<BOPropertyDef> PropertiesOf(BOEntityDef type)
		{
			switch (_viewMode)
			{
				case EntityInfoControlViewEnum.CustomList:
					return UserSettings.DefaultColumnsFor(type.Name).Values;
				case EntityInfoControlViewEnum.AllFlat:
				case EntityInfoControlViewEnum.AllWithcategories:
					return type.Properties.Values.Where(p => p.ShowInList || p.ShowInDetail);
				default:
					return type.Properties.Values.Where(p => p.ShowInDetail);
			}
		}

		private void ShowEntity()
		{
			if (_entity != null && _entity.Type != null)
				Text = string.IsNullOrEmpty(_entity.Name) ? _T("m_Details") : _entity.Name;
			FillProperties(_list, _entity, _entity == null || _entity.Type == null ? null : PropertiesOf(_entity.Type).ToList(),
				false, _viewMode == EntityInfoControlViewEnum.AllWithcategories, _T);
		}

		/// <summary>
		/// Shows the given properties of an entity in a two-column list (translated name, formatted value), loading
		/// from the server those it lacks (all of them with forceLoad); with groups, grouped by their type.
		/// </summary>
		internal static void FillProperties(ListView list, BOEntity entity, IList<BOPropertyDef> properties, bool forceLoad, bool groups, Func<string, string> translate)
		{
			list.BeginUpdate();
			list.Items.Clear();
			list.Groups.Clear();
			try
			{
				if (entity == null || properties == null)
					return;
				if (Messaging.UserConnected && (forceLoad || properties.Any(p => !entity.HasPropertyValue(p.Name))))
				{
					MessagingError error;
					Messaging.LoadBO(entity, properties, out error);
					if (error != null && error.Status != ResponseStatus.OK)
						TraceLog.Append(Severity.Warning, "Failed to load the details of {0}: {1}", entity, error.Status);
				}
				foreach (BOPropertyDef pdef in properties)
				{
					object value = entity.HasPropertyValue(pdef.Name) ? entity[pdef.Name] : null;
					ListViewItem item = new ListViewItem(new[] { translate("m_property_" + pdef.Name),
						value == null ? string.Empty : translate(pdef.TypeDef.FormatValue(value, NumberFormatInfo.CurrentInfo) ?? value.ToString()) });
					if (groups)
						item.Group = list.Groups[pdef.TypeDef.Name] ?? list.Groups.Add(pdef.TypeDef.Name, pdef.TypeDef.Name);
					list.Items.Add(item);
				}
			}
			finally
			{
				list.EndUpdate();
			}
		}
	}
}
