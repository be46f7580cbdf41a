/*
 * Turns a graph of MEntity vertices and edges into GoDiagram nodes and links in a view, then
 * arranges them with a force-directed layout. RenderLayout must run first, because it stores the
 * graph that RenderLayoutDiff2 compares against. The diff then updates the view in place and keeps
 * the new graph for the next comparison. Both paths end in PerformFinalLayout, which lays out the
 * whole document again each time.
 */
using Com.Sydevan.GET.Business.Graph;
using Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm;
using System;
using System.Collections.Generic;
using System.Drawing;
using Northwoods.Go;
using Northwoods.Go.Layout;


namespace GoVisualLib.Classes
{
    public class VisualOperationForce
    {
        private NGenerics.DataStructures.General.Graph<MEntity> g;
        private GoLayeredForce layout;

        /// <summary>
        /// Computed once per process from the clock and masked to a non-negative int. Every layout
        /// reuses it, so all layouts in one run draw the same random sequence.
        /// </summary>
        private static int _seed = (int)(DateTime.Now.Ticks & 0x7FFFFFFF);
        private static int Seed
        { get { return _seed; } }

        public GoLayeredForce RenderLayout(NGenerics.DataStructures.General.Graph<MEntity> g, GoView goV, NodeTemplate nodetemplate, EdgeTemplate edgetemplate, bool customRender)
        {
            this.g = g;
            // Maps each vertex to its node so edges reach the right endpoints. An edge whose
            // vertex is missing from Vertices makes the lookup throw.
            var _memory = new Dictionary<NGenerics.DataStructures.General.Vertex<MEntity>, GoNodeF>();
            foreach (var ho in g.Vertices)
            {
                var e = new GoNodeF(ho.Data, nodetemplate);
                // With customRender, the node starts at the entity's Orig position instead of the
                // default one.
                if (customRender)
                { e.Center = ho.Data.Orig; }
                goV.Document.DefaultLayer.Add(e);
                _memory.Add(ho, e);
            }

            foreach (var el in g.Edges)
            {
                var b = new GoEdgeF(_memory[el.FromVertex], _memory[el.ToVertex], el, edgetemplate);
                goV.Document.LinksLayer.Add(b);
            }
            return PerformFinalLayout(goV);
        }
        internal void RenderLayoutDiff2(NGenerics.DataStructures.General.Graph<MEntity> g2, GoView goV, NodeTemplate nodetemplate, EdgeTemplate edgetemplate)
        {
            //remove deleted entity
            var _entInCommon = CompactGraph.ElementsCommon<MEntity>(g, g2);
            // Nodes whose entity is not shared with g2 are gathered first and removed after the
            // loop, not while the layer is being enumerated.
            var _toDelete = new List<GoObject>();
            foreach (GoObject o in goV.Document.DefaultLayer)
            {
                if (o is GoNodeF && !_entInCommon.Contains(((GoNodeF)o).m))
                { _toDelete.Add(o); }
            }
            foreach(GoObject o in _toDelete)
            { goV.Document.Remove(o); }
            //add new object
            int addedNode = 0;
            foreach (var ho in g2.Vertices)
            {
                if (!_entInCommon.Contains(ho.Data))
                {
                    var e = new GoNodeF(ho.Data, nodetemplate); 
                    goV.Document.Add(e); addedNode++;
                }
            }
            var _vertexRef = new Dictionary<int, GoNodeF>();
            // Nodes are matched by the entity hash code, so two entities with equal hash codes
            // make Add throw. Old links are collected in the same pass and removed after it, then
            // every edge of g2 is added again.
            _toDelete.Clear();
            foreach(GoObject o in goV.Document)
            {
                if (o is GoNodeF)
                { _vertexRef.Add(((GoNodeF)o).m.GetHashCode(), (GoNodeF)o); }
                else if (o is GoEdgeF)
                { _toDelete.Add(o); }
            }
            foreach (GoObject o in _toDelete)
            { goV.Document.Remove(o); }
            foreach (var el in g2.Edges)
            {
                // Every endpoint in g2 must now have a node, either kept or newly added, or this
                // lookup throws.
                var fromNode = _vertexRef[el.FromVertex.Data.GetHashCode()];
                var toNode = _vertexRef[el.ToVertex.Data.GetHashCode()];
                var b = new GoEdgeF(fromNode, toNode, el, edgetemplate);
                goV.Document.Add(b);
            }
            // Keeps g2 as the baseline for the next diff.
            g = g2;
            PerformFinalLayout(goV);
        }

        private GoLayeredForce PerformFinalLayout(GoView view)
        {
            // A new layout object is built on each call and stored in the field, replacing the
            // previous one.
            layout = new GoLayeredForce();
            layout.ArrangementSpacing = new SizeF(500, 100);
            layout.Epsilon = 10;
            layout.DefaultGravitationalMass = 2;
            layout.DefaultSpringLength = 75;
            layout.InfinityDistance = 1000;
            layout.MaxIterations = 1024;
            layout.RandomNumberGenerator = new Random(VisualOperationForce.Seed);
            layout.Document = view.Document;
            new Timing();
            layout.PerformLayout();
            return layout;
        }
    }
}
