/*
 * Adjusts a force-directed layout so that node repulsion and link springs depend on the business
 * data behind the nodes and edges. Charge depends on the MEntity type of each GoNodeF. Spring
 * stiffness and length depend on whether the relation definition links two entities of the same
 * type.
 */
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.Business.Graph;
using Northwoods.Go.Layout;
using System;

namespace GoVisualLib.Classes
{
    public class GoLayeredForce : GoLayoutForceDirected
    {
        public GoLayeredForce()
        {
        }

        protected override float ElectricalCharge(GoLayoutForceDirectedNode node)
        {
            GoNodeF g = (GoNodeF)node.GoObject;
            float charge = base.ElectricalCharge(node);
            if (g.m.type == BoType.physique)
            {
                // Math.Max keeps the factor at least 2: with 3 source links it is 1 + 0.1 * 10 =
                // 2, and with 15 it is 2.5.
                charge *= 1 + 0.1f * Math.Max(node.SourceLinksCount, 10f);
            }
            else if (g.m.type == BoType.logique)
            {
                // The sign of outgoing minus incoming links scales the charge by 1.5, 1 or 0.5;
                // for example, 4 out and 1 in gives 1.5.
                charge *= 1 + 0.5f * Math.Sign(node.SourceLinksCount - node.DestinationLinksCount);
            }
            return charge;
        }

        protected override float GravitationalMass(GoLayoutForceDirectedNode node)
        {
            float mass = base.GravitationalMass(node);
            return mass;
        }
           
        protected override float SpringStiffness(GoLayoutForceDirectedLink link)
        {
            float stiffness = base.SpringStiffness(link);

            if (link.GoObject is GoEdgeF)
            {
                BORelation oBORelation = (link.GoObject as GoEdgeF).oBORelation;
                if (oBORelation != null)
                {
                    BORelationDef relDef = oBORelation.Type as BORelationDef;

                    if (relDef.SrcType == relDef.DestType)
                        stiffness *= 3;
                }
            }

            return stiffness;
        }

        protected override float SpringLength(GoLayoutForceDirectedLink link)
        {
            float springLength = base.SpringLength(link);

            if (link.GoObject is GoEdgeF)
            {
                BORelation oBORelation = (link.GoObject as GoEdgeF).oBORelation;
                if (oBORelation != null)
                {
                    BORelationDef relDef = oBORelation.Type as BORelationDef;

                    if (relDef.SrcType != relDef.DestType)
                        springLength *= 2;
                }
            }
            // Every spring is doubled here, so a relation between different entity types ends at
            // four times the base length.
            return springLength * 2;
        }
    }
}
