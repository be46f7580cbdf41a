/*
 * Contract for diagram elements that a filter can highlight and that may sit inside a GoAggregated
 * group, as IsInAggregated reports.
 */
using Northwoods.Go;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoElements
{
    public interface IFilterable : ILabelFind
    {
        GoAggregated Aggregated { get; }
        bool IsInAggregated { get; }

        void FilterHighlight(bool highlight);
    }
}
