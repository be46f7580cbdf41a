/*
 * Makes a plain text node labelled with the network node's ID, and keeps the node itself as
 * UserObject for lookup.
 */
using System;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Northwoods.Go;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
	public class DefaultGraphNodeConverter : IGraphNodeConverter
	{
		public IGoNode Convert(INetNode node)
		{
            GoTextNode gtn = new GoTextNode();
            gtn.Text = node.ID.ToString();
            gtn.UserObject = node;
			gtn.UserFlags = node.ID;
            return gtn;
        }
	}
}
