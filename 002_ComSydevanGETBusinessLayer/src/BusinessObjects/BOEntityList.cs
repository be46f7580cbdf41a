using System;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects
{
	/// <summary>
	/// This class can contain instances of any derived class of BOEntity
	/// </summary>
	public sealed class BOEntityList: List<BOEntity>
    {
		#region Constructors
		/// <summary>
		/// Standard constructor for new lists
		/// </summary>
		public BOEntityList()
		{
		}

		/// <summary>
		/// Constructor to pre-allocate a certain capacity.
		/// </summary>
		/// <param name="capacity">Pre-allocated capacity</param>
		public BOEntityList(int capacity) : base(capacity)
        {
        }

		public BOEntityList(System.Collections.Generic.IEnumerable<BOEntity> entities)
		{
			foreach (BOEntity e in entities)
			{
				this.Add(e);
			}
		}

        public BOEntityList(IEnumerable<BO> bos)
        {
            foreach (BO bo in bos)
            {
                // Items that are not BOEntity instances are silently skipped, so the new list may
                // hold fewer entries than the source.
                if (bo is BOEntity)
                {
                    Add(bo as BOEntity);
                }
            }
        }

		/// <summary>
		/// Constructor for single entity
		/// </summary>
		/// <param name="entity"></param>
		public BOEntityList(BOEntity entity)
		{
			this.Add(entity);
		}
		#endregion

		#region Custom Methods

		public override string ToString()
		{
			StringBuilder s = new StringBuilder("BOEntityList(");
			s.AppendFormat("{0} elements", this.Count);
			s.Append(")");
			return s.ToString();
		}

		public BOEntity First
		{
			get
			{
				// Empty list gives null instead of an exception.
				if (this.Count == 0)
					return null;
				return this[0];
			}
		}

		public BOEntity Last
		{
			get
			{
				if (this.Count == 0)
					return null;
				return this[this.Count - 1];
			}
		}

		/// <summary>
		/// Builds a separate BOList, so later adds or removes on either list do not affect the
		/// other.
		/// </summary>
		static public implicit operator BOList(BOEntityList l)
		{
			BOList nl = new BOList(l.Count);
			foreach (BOEntity b in l)
				nl.Add(b);
			return nl;
		}
        	#endregion

		/// <summary>
		/// Gets entities of a certain type from this list
		/// </summary>
		/// <param name="def">Entity def to look for</param>
		/// <returns>Entities of the given type, or NULL if none</returns>
		public System.Collections.Generic.ICollection<BOEntity> GetEntitiesOfType(BOEntityDef def)
		{
			if (def == null)
			{
				throw (new System.ArgumentNullException());
			}

			System.Collections.Generic.ICollection<BOEntity> result = new System.Collections.Generic.List<BOEntity>();
			foreach (BOEntity e in this)
			{
				// Matches only entries whose Type equals the given def; a null entry in the list
				// throws here.
				if (e.Type.Equals(def))
				{
					result.Add(e);
				}
			}
			// Returns null rather than an empty collection when nothing matches, so callers must
			// check for null before iterating.
			if (result.Count == 0)
			{
				return null;
			}
			return result;
		}
		

        /// <summary>
        /// Enumerator to easily iterate over all elements in the list.
        /// </summary>
        public IEnumerable<BO> Elements
        {
            get
            {
                
                // Runs lazily; changing this list during iteration throws
                // InvalidOperationException.
                foreach (BOEntity entity in this) yield return entity;
            }
        }

    }
}
