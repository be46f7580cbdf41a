using System;
using System.Collections.Generic;
using System.Collections;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;

namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects.Comparers
{
	#region class BORelationComparer
	/// <summary>
	/// Orders relations by a property of the relation itself or of the entity in the target role.
	/// </summary>
	public sealed class BORelationComparer : IComparer<BORelation>
	{
		private readonly BORelationDef relType;
		/// <summary>
		/// None means the property belongs to the relation; Source or Dest means it belongs to that
		/// entity.
		/// </summary>
		private readonly BORole targetRole = BORole.None; // normally no target role is defined
		private readonly BOPropertyDef pdef;
		private readonly SortDirection direction;
		private BOComparer internalComparer;

		/// <summary>
		/// Comparer for empty (NULL) BORelationDef and virtual ID field as comparer parameter.
		/// </summary>
		public BORelationComparer()
		{
			this.relType = null;
			this.targetRole = BORole.None;
			this.pdef = null;
			this.direction = SortDirection.Ascending;
		}

		/// <summary>
		/// Initializes a new instance of the BORelationComparer class.
		/// </summary>
		/// <param name="relType">Type of the rel.</param>
		/// <param name="targetRole">Comparer will sort for the BO in the specified role.</param>
		/// <param name="pdef">The pdef.</param>
		/// <param name="direction">The direction.</param>
		/// <exception cref="ArgumentNullException">pdef is null</exception>
		/// <exception cref="ArgumentException">targetRole is Any, which does not make sense here. Accepted values are BORole.None, BORole.Source, and BORole.Dest</exception>
		/// <exception cref="Exception">Target entity type does not contain specified property</exception>
		public BORelationComparer(BORelationDef relType, BORole targetRole, BOPropertyDef pdef, SortDirection direction)
		{
			if (relType == null)
			{
				throw new ArgumentNullException("relType");
			}

			if (pdef == null)
			{
				throw new ArgumentNullException("pdef");
			}

			// Any names no single entity, so there is no one object to read the property from.
			if (targetRole == BORole.Any)
			{
				throw new ArgumentException("Target role must be None, Source or Dest!", "targetRole");
			}

			if (targetRole == BORole.None)
			{
				if (relType.Properties.ContainsKey(pdef.Name) == false)
				{
					throw new Exception(string.Format("Illegal property {0} for BO {1}", pdef.Name, relType.Name));
				}
			}
			else
			{
				if (relType.GetEntityDef(targetRole).Properties.ContainsKey(pdef.Name) == false)
				{
					throw new Exception(string.Format("Illegal property {0} for BO {1}", pdef.Name, relType.GetEntityDef(targetRole).Name));
				}
			}
			
			this.relType = relType;
			this.targetRole = targetRole;
			this.pdef = pdef;
			this.direction = direction;

		    InitializeInternalComparer();
		}
        
		/// <summary>
		/// The target type is turned into a role by the relation definition, which then goes
		/// through the same checks.
		/// </summary>
		public BORelationComparer(BORelationDef relType, BODef targetType, BOPropertyDef pdef, SortDirection direction) :
			this(relType, relType.GetRole(targetType), pdef, direction)
		{
		}

		/// <summary>
		/// Sorts by the relation's weight variable; the relation definition is passed as the target
		/// type.
		/// </summary>
		public BORelationComparer(BORelationDef relType, SortDirection direction) : this(relType, relType, relType.WeightVariable, direction)
		{
			
		}

	    /// <summary>
	    /// The inner comparer checks the property against the entity type in the target role, so
	    /// the property must exist there as well.
	    /// </summary>
	    private void InitializeInternalComparer()
	    {
            BODef toCompare = relType;

            if (targetRole != BORole.None)
            {
                toCompare = relType.GetEntityDef(targetRole);
            }

            internalComparer = new BOComparer(toCompare, pdef, direction);
	    }

	    public int Compare(BORelation x, BORelation y)
		{
			if (relType == null)
			{	// no relation defined, we are compeering the virtual ID field.
				// Without a relation type this compares IDs directly: ascending puts the lower ID
				// first, which is the reverse of BOComparer's ID order.
				return ( direction == SortDirection.Ascending ? 1 : -1) * Math.Sign(x.ID - y.ID);
			}

			BO boX = null;
			BO boY = null;

			if (targetRole == BORole.None)
			{
				boX = x;
				boY = y;
			}
			else
			{
				// Each relation is reduced to its entity in the target role, and that entity is
				// compared by the inner comparer.
				boX = x.GetEntity(targetRole);
				boY = y.GetEntity(targetRole);
			}

            return internalComparer.Compare(boX, boY);			
		}
	}
	#endregion

	#region class BORelationIdComparer
	/// <summary>
	/// Orders objects by how many properties they have, then by the property counts of their two
	/// ends, and then by ascending ID.
	/// </summary>
	public class BORelationIdComparer : IComparer<BO>
	{
		public BORelationIdComparer()
		{
		}

		#region IComparer<BO> Members

		public int Compare(BO x, BO y)
		{
			// First sort the objects that have either more or less properties
			int res = Math.Sign(x.Properties.Count - y.Properties.Count);
			if (res != 0)
			{
				return res;
			}

			// If both objects are relations. Sort the object that has more / less related BOs.
			if (x is BORelation && y is BORelation)
			{
				BORelation xRel = x as BORelation;
				BORelation yRel = y as BORelation;

				res = Math.Sign(xRel.SourceEntity.Properties.Count - yRel.SourceEntity.Properties.Count);
				if (res != 0)
				{
					return res;
				}

				res = Math.Sign(xRel.DestEntity.Properties.Count - yRel.DestEntity.Properties.Count);
				if (res != 0)
				{
					return res;
				}
			}

			return Math.Sign(x.ID - y.ID);
		}

		#endregion
	}
	#endregion
}
