using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	/// <summary>
	/// KPI navigator over three entity types linked by relations (for instance group, its member companies, and the
	/// persons linked to them): a tree of each entity added, the entities of the next types reached through the
	/// relations, and the key figures (the user's columns) of the entity selected in the tree.
	/// </summary>
	public class KPINavigatorWindow : GETWindow
	{
		#region Fields
		private readonly BOEntityDef[] _types;
		private readonly BORelationDef _rel12, _rel13, _rel23;
		private readonly DirectionEnum _dir12, _dir13, _dir23;
		private readonly TreeView _tree;
		private readonly ListView _kpis;
		#endregion

		/// <param name="type1">The type of the entities added (the tree's roots)</param>
		/// <param name="type2">The type reached from them through rel12</param>
		/// <param name="type3">The type reached through rel13 from the roots, or through rel23 from the second level</param>
		/// <param name="rel12">Relation between type1 and type2 (null: none); dir12 Reverse when type1 is its destination</param>
		public KPINavigatorWindow(BOEntityDef type1, BOEntityDef type2, BOEntityDef type3,
			BORelationDef rel12, DirectionEnum dir12, BORelationDef rel13, DirectionEnum dir13, BORelationDef rel23, DirectionEnum dir23)
		{
			_types = new[] { type1, type2, type3 };
			_rel12 = rel12; _dir12 = dir12;
			_rel13 = rel13; _dir13 = dir13;
			_rel23 = rel23; _dir23 = dir23;
			Name = "KPINavigatorWindow";
			Text = "m_KPINavigator";

			_tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
			_tree.AfterSelect += (s, e) => ShowKpis(e.Node.Tag as BOEntity);
			_kpis = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
			_kpis.Columns.Add(_T("m_Property"), 180);
			_kpis.Columns.Add(_T("m_Value"), 160);
			SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };
			split.Panel1.Controls.Add(_tree);
			split.Panel2.Controls.Add(_kpis);
			Controls.Add(split);
			Translate();
		}

		/// <summary>The tree of the entities added and those reached from them.</summary>
		public TreeNodeCollection Nodes
		{
			get { return _tree.Nodes; }
		}

		/// <summary>
		/// Adds an entity of the first or second type to the navigator with the entities its relations reach (from the
		/// second type, those of the third type through rel23).
		/// </summary>
		public void RefreshTableFromEntity(BOEntity entity)
		{
			if (entity == null || !entity.Type.IsA(_types[0]) && !entity.Type.IsA(_types[1]))
				return;
			TreeNode root = Node(entity);
			if (entity.Type.IsA(_types[0]))
			{
				foreach (BOEntity second in Neighbours(_rel12, _dir12, entity))
				{
					TreeNode node = Node(second);
					root.Nodes.Add(node);
					foreach (BOEntity third in Neighbours(_rel23, _dir23, second))
						node.Nodes.Add(Node(third));
				}
				foreach (BOEntity third in Neighbours(_rel13, _dir13, entity))
					root.Nodes.Add(Node(third));
			}
			else
			{
				foreach (BOEntity third in Neighbours(_rel23, _dir23, entity))
					root.Nodes.Add(Node(third));
			}
			_tree.Nodes.Add(root);
			root.Expand();
		}

		/// <summary>
		/// The entities the relation links to the given ones: with Reverse the given entities are its destinations.
		/// </summary>
		private IEnumerable<BOEntity> Neighbours(BORelationDef rel, DirectionEnum direction, BOEntity from)
		{
			if (rel == null || direction == DirectionEnum.Unset)
				return new BOEntity[0];
			BORole role = direction == DirectionEnum.Reverse ? BORole.Dest : BORole.Source;
			BOEntityDef other = role == BORole.Dest ? rel.SrcType : rel.DestType;
			MessagingError error;
			BORelationList list = Messaging.GetNeighbours(rel, from, role, UserSettings.DefaultColumnsFor(rel.Name).Values,
				UserSettings.DefaultColumnsFor(other.Name).Values, false, out error);
			if (error.Status != ResponseStatus.OK && error.Status != ResponseStatus.OK_BUT_TRUNCATED && error.Status != ResponseStatus.NothingFound)
			{
				ManageMessagingError(error, list != null ? list.Count : 0);
				return new BOEntity[0];
			}
			return list == null ? new BOEntity[0] : list.GetEntities(role == BORole.Dest ? BORole.Source : BORole.Dest, true).Cast<BOEntity>();
		}

		private TreeNode Node(BOEntity entity)
		{
			return new TreeNode(string.Format("{0} ({1})", entity.Name, _T("m_entity_" + entity.TypeName))) { Tag = entity };
		}

		private void ShowKpis(BOEntity entity)
		{
			EntityInfoToolWindow.FillProperties(_kpis, entity,
				entity == null ? null : UserSettings.DefaultColumnsFor(entity.Type.Name).Values.ToList(), false, false, _T);
			if (entity != null)
				RaiseEntitiesSelectedEvent(entity);
		}
	}
}
