namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects
{
    /// <summary>
    /// Available resource types in query results
    /// </summary>
    public enum BOListTypeEnum
    {
        /// <summary>
        /// Undefined result
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Contains entity records
        /// </summary>
        Entities = 1,
        /// <summary>
        /// Contains relation records
        /// </summary>
        Relations = 2,
        /// <summary>
        /// Empty list
        /// </summary>
        Empty = 3,
        Relation = Relations,
        Reference = Relations,
        MixedMode = 4,
        RemoteBusinessObjects = 5,
        BOEntities = Entities,
        BORelations = Relations,
        RelationList = Relations,
        BOLTE_LINKS = Relations
    }

    /// <summary>
    /// Synchronization status for a bo instantiated in a list
    /// </summary>
    public enum BOSyncStatus
    {
        /// <summary>
        /// This object is a dummy
        /// </summary>
        Dummy = 0,
        /// <summary>
        /// Undefined status
        /// </summary>
        Undefined = 1,
        /// <summary>
        /// BO not loaded
        /// </summary>
        NotLoaded,
        /// <summary>
        /// Inaccessible data
        /// </summary>
        NoAccess,
        /// <summary>
        /// Required partial data
        /// </summary>
        Partial,
        Deleted,
        Local,
        EditedByOtherUsers
    }
}
