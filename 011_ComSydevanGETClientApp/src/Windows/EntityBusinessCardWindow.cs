using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	/// <summary>
	/// The classic business card of an entity (task BusinessCard without mode=dynamic): its name and type, and the
	/// values of the properties its type shows in details, loaded from the server.
	/// </summary>
	public class EntityBusinessCardWindow : GETEntityWindow
	{
		private readonly Label _lblTitle;
		private readonly ListView _list;
		private readonly bool _forceLoad;

		/// <param name="entity">The entity shown</param>
		/// <param name="forceLoad">Whether its properties are loaded from the server even when it holds them already</param>
		public EntityBusinessCardWindow(BOEntity entity, bool forceLoad)
		{
			_forceLoad = forceLoad;
			Name = "EntityBusinessCardWindow";
			_lblTitle = new Label { Dock = DockStyle.Top, Height = 32, Font = new Font(Font.FontFamily, 12f, FontStyle.Bold), TextAlign = ContentAlignment.MiddleLeft };
			_list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable };
			_list.Columns.Add(string.Empty, 200);
			_list.Columns.Add(string.Empty, 300);
			Controls.Add(_list);
			Controls.Add(_lblTitle);
			Translate();
			Entity = entity;
		}

		public override void OnEntityChanged(object sender, EventArgs e)
		{
			BOEntity entity = Entity;
			EntityInfoToolWindow.FillProperties(_list, entity,
				entity == null ? null : entity.Type.Properties.Values.Where(p => p.ShowInDetail).ToList(), _forceLoad, false, _T);
			_lblTitle.Text = entity == null ? string.Empty : string.Format("{0} ({1})", entity.Name, _T("m_entity_" + entity.TypeName));
			Text = entity == null ? _T("m_BusinessCard") : entity.Name;
			if (entity != null)
				RaiseEntitiesSelectedEvent(entity);
		}
	}
}
