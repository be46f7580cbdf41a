/*
 * Two event-argument classes, each carrying one business object (a relation or an entity) that is
 * set once in the constructor and exposed read-only to selection-event handlers.
 */
using System;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.ClientApp.Controls
{
	public class RelationSelectedEventArgs : EventArgs
	{
		private BORelation _relation;
		public BORelation Relation
		{
			get{ return _relation; }
		}

		public RelationSelectedEventArgs(BORelation relation) : base()
		{
			_relation = relation;
		}
	}

	public class EntitySelectedEventArgs : EventArgs
	{
		BOEntity entity;

		public BOEntity Entity
		{
			get{ return entity; }
		}

		public EntitySelectedEventArgs(BOEntity entity)
		{
			this.entity = entity;
		}
	}
}
