/*
 * A layered layout that ignores link structure and stacks nodes into layers of ten, in the order
 * the network enumerates them.
 */
using Northwoods.Go;
using Northwoods.Go.Layout;

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
    public class GoLayoutSquared : GoLayoutLayeredDigraph
    {
        public GoLayoutSquared() : base()
        {
            count = 0;
            this.DirectionOption = GoLayoutDirection.Down;
        }

        protected override void AssignLayers()
        {
            int SQUARE_SIDE = 10;
            count = 0;

            foreach (GoLayoutLayeredDigraphNode node in Network.Nodes)
            {
                // For example, 25 nodes get layer 0 (the first ten), layer 1 (the next ten) and
                // layer 2 (the last five).
                node.Layer = count / SQUARE_SIDE;
                count ++;
            }
        }

        /// <summary>
        /// This field is static, so every instance shares it. AssignLayers resets it to zero before
        /// each pass.
        /// </summary>
        static int count;
    }
}
