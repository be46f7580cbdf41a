#region Namespaces

using System.Data;

#endregion

namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter
{
    #region FilterSearch

    /// <summary>
    /// The abstract class FilterSearch contains properties which hold buisness object Id, current page number,
    /// rows number per page, total pages available, total number of rows in search result
    /// and search results as DataTable respectively
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class FilterSearch<T> where T : class
    {
        #region Properties
        /// <summary>
        /// An untyped id; its meaning depends on the derived search.
        /// </summary>
        public object Id { get; set; }
        /// <summary>
        /// Page fields are plain storage; nothing here checks that PageNumber stays at most
        /// TotalPages or that RowsPerPage is positive.
        /// </summary>
        public int PageNumber { get; set; }
        public int RowsPerPage { get; set; }
        public int TotalPages { get; set; }
        public int TotalRows { get; set; }
        /// <summary>
        /// Declared abstract so each derived search supplies its own result table.
        /// </summary>
        public abstract DataTable SearchResultsTable { get; set; }
        #endregion
    }

    #endregion

    #region CaseMgmtFilteredSearch

    /// <summary>
    /// The abstract class CaseMgmtFilteredSearch contains properties which hold  
    /// filter object and search results as DataTable respectively
    /// </summary>
    public abstract class CaseMgmtFilteredSearch : FilterSearch<CaseMgmtFilter>
    {
        #region Properties
        /// <summary>
        /// The filter that produced SearchResultsTable; the two are set separately and are not kept
        /// in step.
        /// </summary>
        public CaseMgmtFilter CaseManagementSearch { get; set; }        
        public override DataTable SearchResultsTable { get; set;  }
        #endregion
    }
    #endregion
}
