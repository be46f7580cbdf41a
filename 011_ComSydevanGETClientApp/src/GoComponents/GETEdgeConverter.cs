/*
 * Wraps a relation edge in a GoRelationEdge. The untyped overload accepts only BOEdge<BORelation>
 * and throws ArgumentException for any other edge type or for null.
 */
using System;
using System.Text;
using Northwoods.Go;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ClientApp.GoComponents.GoElements;

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
	public class GETEdgeConverter : IGraphEdgeConverter<BOEdge<BORelation>, GoRelationEdge>
	{
		public GoRelationEdge Convert(BOEdge<BORelation> edge)
		{
			return new GoRelationEdge(edge);
		}

		#region IGraphEdgeConverter Implementation

		public IGoLink Convert(INetEdge edge)
		{
			// The "as" cast turns both a wrong type and null into null, so each case leads to the
			// same exception.
			BOEdge<BORelation> boEdge = edge as BOEdge<BORelation>;
			if (boEdge == null)
			{
				throw new ArgumentException("Passed edge is of the wrong type");
			}
			return this.Convert(boEdge);
		}

		#endregion
	}
}
