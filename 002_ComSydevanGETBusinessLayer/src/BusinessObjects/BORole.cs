namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects
{
    /// <summary>
    /// Enumeration of possible relation roles within a business meta model
    /// </summary>
    public enum BORole : byte
    {
        /// <summary>The business object acts as a source in the relation</summary>
        Source = 0,
        /// <summary>The business object acts as a destination in the relation</summary>
        Dest = 1,
        /// <summary>The business object can either be source or destination in the relation</summary>
        Any = 2,
        /// <summary>This object does not relate to the relation</summary>
        None = 99
    }
}
