/*
 * Describes a diagram edge that stands for one business relation. It gives both end entities and
 * the entity nodes drawn for them, and tests the relation against a BOFilter.
 */
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Northwoods.Go;

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoElements
{
    public interface IRelationEdge : IEditableKPI, IFilterable, ILabelFind
    {
        BORelation Relation { get; }
         BORelationDef RelationDef { get; }
        int? ID { get; }
        BOEntity EntityFrom { get; }
        BOEntity EntityTo { get; }
        GoObject GoObject { get; }
        IEntityNode EntityNodeFrom { get; }
        IEntityNode EntityNodeTo { get; }

        bool Matches(BOFilter filter);
    }
}
