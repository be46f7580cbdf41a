/*
 * Builds and animates GoDiagram views of entity graphs. RenderLayout turns a DataGraph into
 * GoNodeH and GoEdgeH objects on two new layers, shifts entity levels so the lowest is 0, runs a
 * downward layered-digraph layout and relays its progress through the Progress event.
 * RenderHLayout does the same with GoNodeHoris and GoEdgeHoris on the document's default layer.
 * AddSpareNodes places extra entities on the border of a box around the laid-out nodes.
 * LinksNodesNotCommon tags nodes and links of two layouts, and FadeOut and Morph read those tags,
 * so it must run before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Com.Sydevan.GET.Business.Graph;
using NGenerics.DataStructures.General;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

using Com.Sydevan.GET.BusinessLayer;
using Northwoods.Go;
using Northwoods.Go.Layout;
using Graph = NGenerics.DataStructures.General.Graph<Com.Sydevan.GET.Business.Graph.VEntity>;




namespace GoVisualLib.Classes
{
    public class VisualOperation
    {

        /// <summary>
        /// Passed to every GoNodeH built by RenderLayout and AddSpareNodes.
        /// </summary>
        private NodeTemplate template;

        /// <summary>
        /// Raised with this object as sender each time the layout started by RenderLayout reports
        /// progress.
        /// </summary>
        public event EventHandler<GoLayoutProgressEventArgs> Progress;



        /// <summary>
        /// Starts with a new default NodeTemplate.
        /// </summary>
        public VisualOperation()
        {
            template = new NodeTemplate();
        }

        public VisualOperation(NodeTemplate template)
        {
            this.template = template;
        }


        /// <summary>
        /// Replacing the template changes what later calls pass to new GoNodeH instances.
        /// </summary>
        public NodeTemplate NodeTemplate
        {
            get { return template; }
            set { template = value; }
        }

        /// <summary>
        /// The first pass finds the bounding box of every GoNodeH position in the document. The
        /// second pass shifts those nodes so the box's top-left corner lands at (80,80). The spare
        /// entities then go on the border of a rectangle at (10,10) that is 140 wider and taller
        /// than the box, leaving a 70-unit margin on each side. For example, a span of 200 by 100
        /// gives a 340 by 240 rectangle.
        /// </summary>
        public void AddSpareNodes(IList<VEntity> listVEntity, GoLayeredDigraph digraph, DataGraph dataGraph)
        {            
            float minx = float.MaxValue, miny = float.MaxValue, maxx = float.MinValue, maxy = float.MinValue;
            foreach (var v in digraph.Document)
            {
                if (v is GoNodeH)
                {
                    GoNodeH tmp = (GoNodeH)v;
                    minx = Math.Min(minx, tmp.Position.X);
                    maxx = Math.Max(maxx, tmp.Position.X);
                    miny = Math.Min(miny, tmp.Position.Y);
                    maxy = Math.Max(maxy, tmp.Position.Y);
                }
            }
            // delta compte tenu de la position des noeuds dans la zone de tracé
            float d1 = 80 - minx;
            float d2 = 80 - miny;
            foreach (var v in digraph.Document)
            {
                if (v is GoNodeH)
                {
                    GoNodeH tmp = (GoNodeH)v;
                    tmp.Position = new PointF(tmp.Position.X + d1, tmp.Position.Y + d2);
                }
            }
            // Index order is kept, so listAVertex[i] wraps listVEntity[i].
            List<AVertex> listAVertex = new List<AVertex>();
            foreach (VEntity entity in listVEntity)
            {
                listAVertex.Add(new AVertex(entity));
            }
            int width = (int)(maxx - minx + 140);
            int height = (int)(maxy - miny + 140);
            var rect = new Rectangle(new Point(10, 10), new Size(width, height));
            switch (listVEntity.Count)
            {
                case 0:
                    break;
                // With up to three entities, index 0 goes to the bottom-left corner, index 1 to
                // the top-right and index 2 to the top-left.
                case 1:
                case 2:
                case 3:
                    {
                        if (listVEntity.Count == 3)
                        {
                            var nodeH = new GoNodeH(listAVertex[2], this.template);
                            nodeH.Position = new PointF(rect.X, rect.Y);
                            digraph.Document.Add(nodeH);
                        }
                        if (listVEntity.Count >= 2)
                        {
                            var nodeH = new GoNodeH(listAVertex[1], this.template);
                            nodeH.Position = new PointF(rect.X + rect.Width, rect.Y);
                            digraph.Document.Add(nodeH);
                        }
                        {
                            var nodeH = new GoNodeH(listAVertex[0], this.template);
                            nodeH.Position = new PointF(rect.X, rect.Y + rect.Height);
                            digraph.Document.Add(nodeH);
                        }
                        break;
                    }
                // The four corners use four entities, and remain is the number left for the sides.
                // ratio is the rectangle's share of width in its half-perimeter. Because ratio is
                // below 1, quotWidth never exceeds remain/2, so the top/bottom loop stays within
                // the list.
                default:
                    {
                        int remain = listVEntity.Count - 4;
                        float ratio = (float)(rect.Width) / (rect.Width + rect.Height);
                        int quotWidth = (int)((remain)*ratio/2);
                        // quotHeight equals the number of left/right rows the while loop will
                        // produce, which is ceil((remain - 2*quotWidth)/2).
                        int quotHeight = ((remain + 1)/2) - quotWidth;
                        // Integer division by int gives the spacing, so it is truncated before
                        // conversion to float.
                        float separateWidth = rect.Width / (quotWidth + 1);
                        float separateHeight = rect.Height / (quotHeight + 1);
                        int i = 0;
                        // Each pass places a top and a bottom node in the same column, giving
                        // quotWidth+2 columns that include the corners. For example, with Count
                        // 10, width 300 and height 100: remain is 6, ratio 0.75 and quotWidth 2,
                        // so 8 nodes sit at x = 10, 110, 210, 310. quotHeight is 1 and
                        // separateHeight is 50, so the last 2 nodes sit at y = 60 on the left and
                        // right edges.
                        for (int cptWidth = 0; cptWidth < quotWidth + 2; cptWidth++)
                        {
                            GoNodeH tmpNodeUp = new GoNodeH(listAVertex[i++], this.template);
                            tmpNodeUp.Position = new PointF(rect.X + cptWidth * separateWidth, rect.Y);
                            digraph.Document.Add(tmpNodeUp);

                            GoNodeH tmpNodeDown = new GoNodeH(listAVertex[i++], this.template);
                            tmpNodeDown.Position = new PointF(rect.X + cptWidth * separateWidth, rect.Y + rect.Height);
                            digraph.Document.Add(tmpNodeDown);
                        }

                        int cptHeight = 1;
                        // Rows fill left first. A final odd entity gets only a left node. Rows run
                        // from 1 to quotHeight, so they stay strictly between the top and bottom
                        // edges.
                        while (i < listAVertex.Count)
                        {
                            GoNodeH tmpLeftNode = new GoNodeH(listAVertex[i++], this.template);
                            tmpLeftNode.Position = new PointF(rect.X, rect.Y + (cptHeight)*separateHeight);
                            digraph.Document.Add(tmpLeftNode);

                            if (i < listAVertex.Count)
                            {
                                GoNodeH tmpRightNode = new GoNodeH(listAVertex[i++], this.template);
                                tmpRightNode.Position = new PointF(rect.X + rect.Width, rect.Y + (cptHeight) * separateHeight);
                                digraph.Document.Add(tmpRightNode);
                            }

                            cptHeight++;
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// Keeps edges whose weight is NaN.
        /// </summary>
        public GoLayeredDigraph RenderLayout(DataGraph g, GoView goV, ITranslator tr)
        {
            return this.RenderLayout(g, goV, tr, false);
        }

        /// <summary>
        /// Mutates VEntity.level in the supplied graph. For example, levels -2, 0 and 3 become 0, 2
        /// and 5. The returned layout holds the network that LinksNodesNotCommon, FadeOut, Morph
        /// and DisplayAround walk.
        /// </summary>
        public GoLayeredDigraph RenderLayout(DataGraph g, GoView goV, ITranslator tr, bool excludeNoWeight)
        {
            Random rand = new System.Random(43);
            Dictionary<int, GoNodeH> dictBusVertexGoNode = new Dictionary<int, GoNodeH>();
            Dictionary<GoNodeH, int?> listBasicNode = new Dictionary<GoNodeH, int?>();
            int minLevel = int.MaxValue;
            // Decale tous les niveaux pour que le plus bas soit egale a 0.
            foreach (VEntity ve in g)
            {
                if (ve.level < minLevel)
                    minLevel = ve.level;
            }
            foreach (VEntity ve in g)
            {
                ve.level -= minLevel;
            }
            // Creation de la layer qui servira a ajouter les arcs
            GoLayer linkLayer = goV.Document.Layers.CreateNewLayerAfter(goV.Document.Layers.Bottom);
            GoLayer nodeLayer = goV.Document.Layers.CreateNewLayerAfter(linkLayer);

            // Mise en place de la layer des arcs en dessous
            goV.Document.DefaultLayer = nodeLayer;
            goV.Document.LinksLayer = linkLayer;

            foreach (Vertex<VEntity> vert in g.Vertices)
            {
                // Each vertex must be an AVertex or the cast throws InvalidCastException.
                AVertex aver = (AVertex)vert;
                // place les noeuds du graphe aleatoirement dans la zone de tracé:
                PointF p = new PointF(rand.Next(50, 1030), rand.Next(50, 530));
                GoNodeH node = new GoNodeH(aver, this.template);

                nodeLayer.Add(node);

                // Levels are handed to the layout through listBasicNode after normalization.
                listBasicNode.Add(node, aver.Data.level);
                // Dictionary.Add throws ArgumentException if two vertices share an ID.
                dictBusVertexGoNode.Add(aver.Data.ID, node);

            }
            GoCollection coll = new GoCollection();
            // Liens
            foreach (LEdge le in g.Edges)
            {
                // TryGetValue leaves the endpoint null when no vertex with that ID was added.
                dictBusVertexGoNode.TryGetValue(le.FromVertex.Data.ID, out GoNodeH depart);
                dictBusVertexGoNode.TryGetValue(le.ToVertex.Data.ID, out GoNodeH arrivee);
                GoEdgeH edge = new GoEdgeH(depart, arrivee, (BORelation)le.Tag);
                edge.Translator = tr;
                // Weighted edges are added first. NaN-weighted ones are held in coll and appended
                // afterwards, only when excludeNoWeight is false.
                if (!Double.IsNaN(edge.Weight))
                    linkLayer.Add(edge);
                else
                    coll.Add(edge);
            }

            if (!excludeNoWeight)
                linkLayer.AddCollection(coll, true);
            GoLayeredDigraph layout = new GoLayeredDigraph();
            layout.DirectionOption = GoLayoutDirection.Down;
            layout.PackOption = GoLayoutLayeredDigraphPack.Expand | GoLayoutLayeredDigraphPack.Median;
            layout.listBasicNode = listBasicNode;
            layout.Document = goV.Document;
            layout.View = goV;
            layout.ColumnSpacing = 5;
            layout.LayerSpacing = 70;
            // Subscribed before PerformLayout so every progress report reaches Progress.
            layout.Progress += new GoLayoutProgressEventHandler(layout_Progress);
            Timing timing = new Timing();
            layout.PerformLayout();

            return layout;
        }

        /// <summary>
        /// Forwards only when there is at least one subscriber; otherwise the report is dropped.
        /// </summary>
        void layout_Progress(object sender, GoLayoutProgressEventArgs e)
        {
            if (this.Progress != null)
            {
                this.Progress(this, e);
            }
        }


        /// <summary>
        /// Unlike RenderLayout, this uses no template, creates no layers, forwards no progress and
        /// returns nothing. Vertices are read as plain Vertex&lt;VEntity&gt;, with no AVertex cast.
        /// </summary>
        public void RenderHLayout(Graph g, GoView goV)
        {
            Random rand = new System.Random(43);
            Dictionary<int, GoNodeHoris> dictBusVertexGoNode = new Dictionary<int, GoNodeHoris>();
            Dictionary<GoNodeHoris, int?> listBasicNode = new Dictionary<GoNodeHoris, int?>();

            int minLevel = int.MaxValue;
            // Décale tous les niveaux pour que le plus bas soit egale a 0.
            foreach (VEntity ve in g)
            {
                if (ve.level < minLevel)
                    minLevel = ve.level;
            }
            foreach (VEntity ve in g)
            {
                ve.level -= minLevel;
            }

            foreach (Vertex<VEntity> vert in g.Vertices)
            {
                // place les noeuds du graphe aleatoirement dans la zone de tracé:
                PointF p = new PointF(rand.Next(50, 1030), rand.Next(50, 530));
                GoNodeHoris node = new GoNodeHoris(vert);

                goV.Document.Add(node);

                // Two vertices with the same ID make Dictionary.Add throw.
                listBasicNode.Add(node, vert.Data.level);

                dictBusVertexGoNode.Add(vert.Data.ID, node);
            }
            // Liens
            foreach (Edge<VEntity> arete in g.Edges)
            {
                dictBusVertexGoNode.TryGetValue(arete.FromVertex.Data.ID, out GoNodeHoris depart);
                dictBusVertexGoNode.TryGetValue(arete.ToVertex.Data.ID, out GoNodeHoris arrivee);
                GoEdgeHoris edge = new GoEdgeHoris(depart, arrivee, (BORelation)arete.Tag);

                goV.Document.Add(edge);
            }
            GoLayeredHoris layout = new GoLayeredHoris();
            layout.listBasicNode = listBasicNode;
            layout.Document = goV.Document;

            Timing timing = new Timing();
            layout.PerformLayout();
        }
        /// <summary>
        /// Fonction qui permet de savoir si un noeud est commun , appartient a layout1, ou appartient a layout2,
        /// </summary>
        /// <param name="layout1"></param>
        /// <param name="layout2"></param>
        internal void LinksNodesNotCommon(GoLayeredDigraph layout1, GoLayeredDigraph layout2)
        {
            // Every node is first tagged with its own layout. Then each pair across the two
            // layouts with equal id is retagged common, a quadratic pass.
            foreach (var val in layout1.Network.Nodes)
            {
                GoNodeH nodeh = (GoNodeH)val.GoObject;
                if (nodeh != null)
                {
                    nodeh.BelongLayout = FromLayout.layout1;
                }
            }
            foreach (var val in layout2.Network.Nodes)
            {
                GoNodeH nodeh2 = (GoNodeH)val.GoObject;
                if (nodeh2 != null)
                {
                    nodeh2.BelongLayout = FromLayout.layout2;
                }
            }

            foreach (var val in layout1.Network.Nodes)
            {
                GoNodeH nodeh1 = (GoNodeH)val.GoObject;
                if (nodeh1 != null)
                {
                    foreach (var val2 in layout2.Network.Nodes)
                    {
                        GoNodeH nodeh2 = (GoNodeH)val2.GoObject;
                        if (nodeh2 != null && nodeh1.id == nodeh2.id)
                        {
                            nodeh1.BelongLayout = nodeh2.BelongLayout = FromLayout.common;
                        }
                    }
                }
            }


            // Links get the same own-layout tagging as nodes.
            foreach (var val in layout1.Network.Links)
            {
                GoEdgeH edge = (GoEdgeH)val.GoObject;
                if (edge != null)
                {
                    edge.BelongLayout = FromLayout.layout1;
                }
            }
            foreach (var val in layout2.Network.Links)
            {
                GoEdgeH edge = (GoEdgeH)val.GoObject;
                if (edge != null)
                {
                    edge.BelongLayout = FromLayout.layout2;
                }
            }
            // A link is common when layout2 has a link with the same from-id and to-id. The
            // reverse direction does not match.
            foreach (var val in layout1.Network.Links)
            {
                GoEdgeH linkh1 = (GoEdgeH)val.GoObject;
                GoNodeH fromNodeh1 = (GoNodeH)val.FromNode.GoObject;
                GoNodeH toNodeh1 = (GoNodeH)val.ToNode.GoObject;
                if (fromNodeh1 != null && toNodeh1 != null)
                {
                    int fromNodeIdh1 = fromNodeh1.id;
                    int toNodeIdh1 = toNodeh1.id;

                    foreach (var val2 in layout2.Network.Links)
                    {
                        GoNodeH fromNodeh2 = (GoNodeH)val2.FromNode.GoObject;
                        GoNodeH toNodeh2 = (GoNodeH)val2.ToNode.GoObject;
                        if (fromNodeh2 != null && toNodeh2 != null)
                        {
                            int fromNodeIdh2 = fromNodeh2.id;
                            int toNodeIdh2 = toNodeh2.id;
                            GoEdgeH linkh2 = (GoEdgeH)val2.GoObject;
                            if (fromNodeIdh1 == fromNodeIdh2 && toNodeIdh1 == toNodeIdh2)
                            {
                                linkh1.BelongLayout = linkh2.BelongLayout = FromLayout.common;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lowers only alpha by decreaseColor, clamped at 0. For example, 255 becomes 235, and 10
        /// becomes 0.
        /// </summary>
        private Color ColorShaded(Color c)
        {
            return Color.FromArgb(Math.Max(c.A - decreaseColor, 0), c.R, c.G, c.B);
        }

        /// <summary>
        /// Used as the alpha step, the loop step in FadeOut and its sleep in milliseconds.
        /// </summary>
        private const int decreaseColor = 20;

        /// <summary>
        /// Fonction qui permet de griser un noeud sauf les noeuds communs
        /// </summary>
        /// <param name="layout1"></param>
        /// <param name="goView1"></param>
        internal void FadeOut(GoLayeredDigraph layout1, GoView goView1)
        {
            // i takes 13 values (255, 235, …, 15), so alpha drops by 260 in total and reaches 0
            // from any start. The loop blocks the calling thread for about 260 ms.
            for (int i = 255; i > 0; i -= decreaseColor)
            {
                foreach (var val in layout1.Network.Nodes)
                {
                    GoNodeH nodeh1 = (GoNodeH)val.GoObject;
                    // Only nodes tagged layout1 fade; common nodes keep their colour.
                    if (nodeh1 != null && nodeh1.BelongLayout == FromLayout.layout1)
                    {
                        nodeh1.Label.TextColor = ColorShaded(nodeh1.Label.TextColor);
                    }
                }
                foreach (var val in layout1.Network.Links)
                {
                    GoEdgeH edgeh1 = (GoEdgeH)val.GoObject;
                    if (edgeh1.BelongLayout == FromLayout.layout1)
                    {
                        // A new Pen is built from the shaded colour each step. The arrowhead is
                        // removed so it does not stay visible.
                        edgeh1.Pen = new Pen(ColorShaded(edgeh1.Pen.Color));
                        edgeh1.ToArrow = false;

                    }
                }
                // Refresh forces a repaint at each step because the thread then sleeps instead of
                // pumping messages.
                goView1.Refresh();
                Thread.Sleep(decreaseColor);
            }
        }

        public void Morph(GoLayeredDigraph layout1, GoLayeredDigraph layout2, Northwoods.Go.GoView goView1)
        {
            // Each step moves a node by the remaining offset divided by i, so every step covers
            // 1/20 of the original offset. At i = 1 the node lands exactly on its layout2
            // counterpart. For example, an offset of 100 moves 5 per step.
            for (int i = decreaseColor; i > 0; i-=1)
            {
                foreach (var val in layout1.Network.Nodes)
                {
                    GoNodeH nodeh1 = (GoNodeH)val.GoObject;
                    // Only nodes tagged common move; LinksNodesNotCommon must have run first.
                    if (nodeh1 != null && nodeh1.BelongLayout == FromLayout.common)
                    {
                        foreach (var val2 in layout2.Network.Nodes)
                        {
                            GoNodeH nodeh2 = (GoNodeH)val2.GoObject;
                            if (nodeh2 != null && nodeh1.id == nodeh2.id)
                            {
                                float leDeltaX = nodeh2.Center.X - nodeh1.Center.X;
                                float leDeltaY = nodeh2.Center.Y - nodeh1.Center.Y;
                                nodeh1.Center = new PointF(nodeh1.Center.X + leDeltaX / i, nodeh1.Center.Y + leDeltaY / i);
                            }
                        }
                    }
                }
                goView1.Refresh();
                Thread.Sleep(5);
            }
        }
        internal void AddNodesLinksNotCommon(GoView goView1, GoView goView2)
        {
            // Everything in the first view is discarded before the second view's objects are moved
            // in.
            goView1.Document.Clear();


            // The snapshot lets the loops remove from the second document without modifying it
            // while it is being enumerated.
            List<GoObject> tmp = new List<GoObject>();
            foreach (var go in goView2.Document)
            {
                tmp.Add(go);
            }
            foreach (var go in tmp)
            {
                // Each object is removed from the second document before being added to the first,
                // leaving the second view empty.
                goView2.Document.Remove(go);
            }
            foreach (var go in tmp)
            {
                goView1.Document.Add(go);
            }

        }
        /// <summary>
        /// Display or not all links of the graph
        /// </summary>
        /// <param name="layout1"></param>
        /// <param name="display"></param>
        public void DisplayAllLinks(GoLayeredDigraph layout1, bool display)
        {
            // Affects link objects only; node visibility is left as is.
            foreach (var val in layout1.Network.Links)
            {
                val.GoObject.Visible = display;
            }
        }

        /// <summary>
        /// Display nodes and links around parent node
        /// </summary>
        /// <param name="layout1"></param>
        /// <param name="depth"></param>
        /// <param name="node"></param>
        public void DisplayAround(GoLayeredDigraph layout1, int depth, GoLayoutLayeredDigraphNode node)
        {
            // A depth of 0 shows nothing; the starting node itself is never made visible here.
            // There is no visited set, so nodes reached by several paths are revisited. Recursion
            // in cycles is bounded only by depth.
            if (depth > 0)
            {
                foreach (GoLayoutLayeredDigraphLink link in node.Links)
                {
                    // The neighbour is whichever endpoint is not the current node, so links are
                    // followed in both directions.
                    GoLayoutLayeredDigraphNode toNode = link.FromNode;
                    if (toNode == node) toNode = link.ToNode;

                    if (toNode.GoObject != null)
                        toNode.GoObject.Visible = true;
                    link.GoObject.Visible = true;
                    DisplayAround(layout1, depth - 1, toNode);
                }
            }
        }
    }
}
