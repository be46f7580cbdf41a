namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters
{
    /// <summary>
    /// Enumeration of logical atomic operators which apply to an ATOMIC filter object.
    /// </summary>
    public enum AtomicOperatorEnum
    {
        /// <summary>No operation</summary>
        NoOp = 0,
        /// <summary>V is null (function HasValue() is false)</summary>
        IsNull,
        /// <summary>Value equals V</summary>
        Equal,
        /// <summary>Value Greater Or Equal to V</summary>
        GreaterOrEqual,
        /// <summary>Value Greater than V</summary>
        Greater,
        /// <summary>Value Less than V</summary>
        Less,
        /// <summary>Value Less Or Equal to V</summary>
        LessOrEqual,
        /// <summary>Value begins with string V</summary>
        BeginsWith,
        /// <summary>Value begins with one of strings V1,V2,...</summary>
        BeginsWithMultiple,
        /// <summary>Value ends with string V</summary>
        EndsWith,
        /// <summary>Value contains string V</summary>
        Contains,
        /// <summary>Value is within the list of comma-separated strings V</summary>
        WithinList,
        /// <summary>Value is between V1 and V2</summary>
        InBetween,
        /// <summary>Value is out of [V1,V2]</summary>
        OutBetween,
        /// <summary>Value contains any fragment </summary>
        ContainsFragment,
        IsNotNull,
        NOTLIKE,
        NotIn,
        Dynamic,
        None = NoOp,
        EQ = Equal,
        EQU = Equal,
        Equals_To = Equal,
        GT = Greater,
        GreaterThan = Greater,
        GE = GreaterOrEqual,
        GTE = GreaterOrEqual,
        GreaterOrEq = GreaterOrEqual,
        GreaterThanOrEqual = GreaterOrEqual,
        LT = Less,
        LessThan = Less,
        LE = LessOrEqual,
        LTE = LessOrEqual,
        LessOrEq = LessOrEqual,
        LessThanOrEqual = LessOrEqual,
        StartsWith = BeginsWith,
        LIKE = Contains,
        Like = Contains,
        Matches = 19,
        FreeText = ContainsFragment,
        IN = WithinList,
        INLIST = WithinList,
        In = WithinList,
        IsContainedIn = WithinList,
        MultiSelect = WithinList,
        Within = WithinList,
        Between = InBetween,
        BetwIn = InBetween,
        InRange = InBetween,
        InlineInterval = InBetween,
        OutOfRange = OutBetween,
        NotInBetween = OutBetween,
        ExclusiveInterval = OutBetween,
        IsEmpty = IsNull
    };

    /// <summary>
    /// Enumeration of combination operators which apply to a COMPOSITE filter object.
    /// </summary>
    public enum CombinationOperatorEnum
    {
        /// <summary>A and B</summary>
        And,
        /// <summary>A or B</summary>
        Or,
        /// <summary>Not A</summary>
        Not,
        AND = And,
        OR = Or
    };
}
