/*
 * Describes a diagram node that stands for one business entity. It exposes the node's Go object
 * and main port, the entity and its definition, and the relations and relation edges attached to
 * it.
 */
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Northwoods.Go;

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoElements
{
    using System.Collections.Generic;

    public interface IEntityNode : IEditableKPI, IFilterable, ILabelFind
    {
        GoPort MainPort { get; }
        GoObject GoObject { get; }
        BOEntity Entity { get; }
           BOEntityDef EntityDef { get; }
        int? ID { get; }
        IEnumerable<BORelation> Relations { get; }
        IEnumerable<IRelationEdge> RelationEdges { get; }
    }
}
