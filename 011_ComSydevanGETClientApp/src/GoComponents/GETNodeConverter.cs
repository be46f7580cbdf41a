/*
 * Wraps an entity node in a GoEntityNode. The untyped interface overload casts first and throws
 * ArgumentException when the node is null or is not a BONode<BOEntity>.
 */
using System;
using System.Text;
using Northwoods.Go;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.ClientApp.GoComponents.GoElements;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
	public class GETNodeConverter : IGraphNodeConverter<BONode<BOEntity>, GoEntityNode>
	{
        #region IGraphNodeConverter Implementation
        public GoEntityNode Convert(BONode<BOEntity> node)
        {
            return new GoEntityNode(node);
        }
        public IGoNode Convert(INetNode node)
        {
            // A failed "as" cast returns null instead of throwing, so this check is what produces
            // the exception.
            BONode<BOEntity> boNode = node as BONode<BOEntity>;
            if (boNode == null)
            {
                throw new ArgumentException("Passed node is of the wrong type");
            }
            return this.Convert(boNode);
        }
        #endregion
    }
}
