namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects.Lightweight
{
    #region Usings

    using System;
    using System.Runtime.Serialization;

    using global::Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
    using global::Com.Sydevan.GET.BusinessLayer.Dictionary;

    #endregion

    /// <summary>
    /// A class that stores sorting information about a BO.
    /// </summary>
    [Serializable]
    [DataContract]
    public class LWSort
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LWSort"/> class. 
        /// </summary>
        public LWSort()
        {
            this.direction = SortDirection.None;
            this.ptyname = null;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the direction.
        /// </summary>
        /// <value>The direction.</value>
        [Newtonsoft.Json.JsonProperty, DataMember]
        public SortDirection direction { get; set; }

        /// <summary>
        /// Gets or sets the name of the PTY.
        /// </summary>
        /// <value>The name of the PTY.</value>
        [Newtonsoft.Json.JsonProperty, DataMember]
        public string ptyname { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Constructs a lightweight sorting criterian fromn the given criteria.
        /// </summary>
        /// <param name="crit">The crit.</param>
        /// <returns></returns>
        public static LWSort From(BOFilterSortCriterion crit)
        {
            // With no sort property the direction is forced to None, so a stored direction never
            // travels without a property name.
            return new LWSort
                { ptyname = crit.SortProperty == null ? null : crit.SortProperty.Name, 
                    direction =
                        crit.SortProperty != null ? crit.SortDirection : SortDirection.None
                };
        }

        /// <summary>
        /// Constructs a sorting criteria for the given BO from a lightweight criteria.
        /// </summary>
        /// <param name="def">The def.</param>
        /// <param name="lwcrit">The lwcrit.</param>
        /// <returns></returns>
        public static BOFilterSortCriterion From(BODef def, LWSort lwcrit)
        {
            BOFilterSortCriterion nullResult = null;

            // A missing criterion or an empty property name gives no sort criterion, not an error.
            if (lwcrit == null || string.IsNullOrEmpty(lwcrit.ptyname)) return nullResult;
            if (def == null) return nullResult;

            // A property name the definition does not know also gives null, so stale or mistyped
            // names from the client are ignored.
            return def.Properties.ContainsKey(lwcrit.ptyname)
                       ? new BOFilterSortCriterion(
                                                   string.IsNullOrEmpty(lwcrit.ptyname)
                                                       ? null
                                                       : def.Properties[lwcrit.ptyname], lwcrit.direction, null
                             )
                       : null;
        }

        #endregion
    }
}
