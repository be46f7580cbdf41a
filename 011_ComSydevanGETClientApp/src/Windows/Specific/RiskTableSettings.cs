/*
 * Holds a risk table's setup: a target definition, a column list, sort criteria and a sort count,
 * with a filtered view of the columns that are properties.
 */
using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientComponents;

namespace Com.Sydevan.GET.ClientApp.Windows.Specific
{
    public class RiskTableSettings
    {
        private readonly List<BOColumn> cols;
	    readonly BODef target;
	    private int items;
	
	    /// <summary>
	    /// Copies the given columns into a private list, so a null argument leaves it empty; Sorts
	    /// always starts empty.
	    /// </summary>
	    public RiskTableSettings(BODef target, int items, IEnumerable<BOColumn> cols = null)
	    {
	        this.target = target;
            this.items = items;
	        Sorts = new List<BOFilterSortCriterion>();
	        this.cols = new List<BOColumn>();
	        if (cols != null)
            {
                this.cols.AddRange(cols);
            }
	    }

        public BODef Target
        {
            get { return target; }
        }

        /// <summary>
        /// Exposes the internal list itself, so edits made through it also change what Properties
        /// yields.
        /// </summary>
        public IList<BOColumn> Columns
        {
            get { return cols; }
        }

        public IList<BOFilterSortCriterion> Sorts { get; private set; }

        /// <summary>
        /// Returns the number passed to the constructor; it is not computed from Sorts.
        /// </summary>
        public int SortCount
        {
            get { return items; }
        }

        public IEnumerable<BOPropertyDef> Properties
        {
            get
            {
                // Runs lazily on each enumeration, so it reflects the columns as they are at that
                // moment.
                foreach (var col in cols)
                {
                    if (col.Marker == BOColumnMarker.Property)
                    {
                        yield return col.PropertyDef;
                    }
                }
            }
        }
    }
}
