/*
 * Bit flags for graph conversion; AggregateLeaves is 24, setting both the child and parent leaf
 * aggregation bits.
 */
using System;

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
    [Flags]
    public enum GraphConverterOptions
    {
        None = 0,
        RerouteLinks = 1,
        SkipUnweighted = 2,
        HideUnweighted = 4,
        AggregateChildLeaves = 8,
        AggregateParentLeaves = 16,
        AggregateLeaves = AggregateChildLeaves | AggregateParentLeaves
    }
}
