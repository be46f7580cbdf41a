/*
 * Small contracts for diagram elements: name matching for label search, and views over nodes or
 * edges that may bundle several entities or relations.
 */
using System.Windows.Forms;
using Northwoods.Go;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoElements
{
    using System.Collections.Generic;

    public interface ILabelFind
    {
        /// <summary>
        /// Takes the search text and a case switch; each implementer decides what counts as a
        /// match.
        /// </summary>
        bool ContentNameMatches(string text, bool ignoreCase);
    }

    public interface IMultipleEntitiesNode
    {
        IEnumerable<BOEntity> Entities { get; }
        int EntitiesCount { get; }
        bool IsMultiple { get; }
    }

    public interface IMultipleRelationsEdge
    {
        IEnumerable<BORelation> Relations { get; }
        int RelationsCount { get; }
        bool IsMultiple { get; }
    }
}
