namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters
{
    /// <summary>
    /// Sort direction of a filtered result.
    /// </summary>
    public enum SortDirection : byte
    {
        /// <summary>No sorting</summary>
        None = 128,
        /// <summary>Ascending order</summary>
        Ascending = 0,
        /// <summary>Descending order</summary>
        Descending = 1,
        NotSignificant = None
    }
}
