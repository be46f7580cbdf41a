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
        None = 99,
        Parent = Source,
        Child = 11,
        Target = Dest,
        Destination = Dest,
        Neither = Dest,
        Aggregated = 3,
        Alternate = 4,
        Client = Source,
        GeoReference = 6,
        ReadOnly = 7,
        SYSTEM = 8,
        Supplier = Dest,
        viewer = 10,
        SOURCE = Source,
        SourceEntity = Source,
        SourceRole = Source,
        Forward = Source,
        Superordination = Source,
        DESTINATION = Dest,
        DestEntity = Dest,
        DestinationRole = Dest,
        B = Dest,
        Backward = Dest,
        Subordinate = Dest,
        Either = Any,
        EitherRole = Any,
        BothRoles = Any,
        Undefined = Source,
        Unknown = None
    }
}
