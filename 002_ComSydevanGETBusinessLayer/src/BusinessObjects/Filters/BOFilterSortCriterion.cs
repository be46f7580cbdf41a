/*
 * Holds one read-only sort instruction: a property, a direction and an optional coalesce property
 * list, with ToString and GetHashCode derived from them.
 */
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.Linq;

namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters
{
	public class BOFilterSortCriterion
	{
		private readonly BOPropertyDef sortProperty;
		private readonly SortDirection sortDirection = SortDirection.None;
        private readonly BOPropertyDef[] coalesce;

        public BOFilterSortCriterion(BOPropertyDef pdef, SortDirection direction, BOPropertyDef[] coalesce = null)
		{
            this.sortProperty = pdef;
            this.sortDirection = direction;
            this.coalesce = coalesce;
		}

        public BOPropertyDef SortProperty
        {
            get { return sortProperty; }
        }
        public BOPropertyDef[] CoalesceProperties
        {
            get { return coalesce; }
        }
        /// <summary>
        /// True for any passed array, even an empty one; ToString then shows the coalesce names
        /// instead of SortProperty.
        /// </summary>
        public bool HasCoalesceProperties
        {
            get { return coalesce != null; }
        }

		public SortDirection SortDirection
		{
			get { return sortDirection; }
		}


		public override string ToString()
		{
            if (HasCoalesceProperties)
            {
                // Example: coalesce properties A and B, ascending, render as "C(A->B) Ascending".
                return $"C({string.Join("->", CoalesceProperties.Select(p => p.Name))}) {SortDirection}";
            }

			return $"{ SortProperty } { SortDirection }";
		}

		public override int GetHashCode()
		{
			// SortProperty must be non-null here; the coalesce array does not affect the hash.
			return SortProperty.GetHashCode() ^ SortDirection.GetHashCode();
		}
	}
}
