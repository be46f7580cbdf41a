/*
 * A force-directed layout for entity nodes and relation edges whose forces come from link counts.
 * Every instance shares one static random generator, which the constructor assigns. Mass and
 * charge are derived per node from its link counts, while spring length and stiffness defer to the
 * base. CreateNetwork and CanRaiseEvents are re-exposed as public members that forward to the
 * base.
 */
using System;
using Northwoods.Go;
using Northwoods.Go.Layout;
using Com.Sydevan.GET.ClientApp.GoComponents.GoElements;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
    public class GoSpringLayout : GoLayoutSpring<GoEntityNode, GoRelationEdge>, IGoLayout
    {
        public static Random _randGen = new Random();

        public GoSpringLayout():base()
        {
            this.RandomNumberGenerator = _randGen;
        }

        protected override float GravitationalMass(GoLayoutForceDirectedNode node)
        {
            // A node with no source links gets zero mass.
            return node.SourceLinksCount;
        }

        protected override float ElectricalCharge(GoLayoutForceDirectedNode node)
        {
            // For example, a node with LinksCount 3 and DestinationLinksCount 2 gets a charge of
            // (3+2)*50 = 250.
            return ( node.LinksCount+  node.DestinationLinksCount )*50;
        }

        protected override float SpringLength(GoLayoutForceDirectedLink link)
        {
            return base.SpringLength(link);
        }

        protected override float SpringStiffness(GoLayoutForceDirectedLink link)
        {
            return base.SpringStiffness(link);
        }

        public new bool CanRaiseEvents
        {
            get { return base.CanRaiseEvents; }
        }

        public new void CreateNetwork()
        {
            base.CreateNetwork();
        }
    }
}
