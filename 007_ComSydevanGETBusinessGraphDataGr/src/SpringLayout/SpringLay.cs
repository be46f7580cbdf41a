/*
 * Lays out a graph of NodeDir vertices by repeated force passes. Each pass rebuilds an octree over
 * the current positions, sums an approximate repulsion from that tree and a spring pull along each
 * incident edge, then moves every unfrozen node along the net force by a capped step that shrinks
 * each pass. Subclasses supply the force formulas. A static reshuffle nudges some
 * multiply-connected nodes toward their neighbours' centre.
 */
using System;
using System.Collections.Generic;
using Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm;

using NGenerics.DataStructures.General;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;

namespace Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm.SpringLayout
{
	/// <summary>
	/// Summary description for SpringLay.
	/// </summary>
	public abstract class SpringLay
	{
		private const int randomSeed = 45;
		private const int maxComput = 300;
		public double displaceMax = 1E-9;
		public double damping = 0.1;
		public double timestep = 0.1;
		public double theta = 0.5;
		public double minLengthSpring;
		private double fk = 0.1;
		private double flambda = 0.9;

		public int refreshOctree = 3;

		private Octree octree;
		private Random random = new Random(randomSeed);

		private double ft;

		/// <summary>
		/// Orders keys ascending and lets equal keys sit side by side.
		/// </summary>
		private sealed class DuplicateKeyComparer : IComparer<double>
		{
			/// <summary>
			/// Never returns 0, so SortedList.Add never sees an equal key and does not throw for
			/// nodes sharing a ratio.
			/// </summary>
			public int Compare(double x, double y)
			{
				int c = x.CompareTo(y);
				return c == 0 ? 1 : c;
			}
		}

		protected SpringLay()
		{
		}

		protected abstract Vector3D Coulomb_repulsion(Vector3D vsA, Vector3D vsB);

		protected abstract Vector3D Hooke_attraction(Vector3D vsA, Vector3D vsB);

		protected abstract Vector3D Central_attraction(Vector3D vsA, Vector3D central, int nb);

		public void RunSpringLay(Graph<NodeDir> g)
		{
			// The starting step cap grows with the square root of the node count: 100 vertices
			// give 0.1 * 10 = 1.0, and UpdatePos2 multiplies it by 0.9 after each pass.
			ft = fk * Math.Sqrt(g.Vertices.Count);
			int computation = 0;
			Timing t = new Timing();
			// Stops once the largest net force in a pass is at most displaceMax, or after 300
			// passes.
			do
			{
				octree = new Octree(g);
				computation++;
			} while (UpdatePos2(g) > displaceMax && computation < maxComput);
		}

		public static void ReShuffle(Graph<NodeDir> g)
		{
			SortedList<double, NodeDir> slToReplace = new SortedList<double, NodeDir>(new DuplicateKeyComparer());
			Dictionary<NodeDir, Vector3D> dicoReplace = new Dictionary<NodeDir, Vector3D>();
			foreach (Vertex<NodeDir> vt in g.Vertices)
			{
				if (vt.IncidentEdges.Count > 1)
				{
					double totallength = 0;
					Vector3D center = new Vector3D();
					foreach (Edge<NodeDir> et in vt.IncidentEdges)
					{
						Vertex<NodeDir> v = et.GetPartnerVertex(vt);
						Vector3D cv = new Vector3D(vt.Data.Orig, v.Data.Orig);
						totallength += cv.Length;
						center += v.Data.Orig;
					}
					center /= vt.IncidentEdges.Count;
					Vector3D vcenter = new Vector3D(vt.Data.Orig, center);
					// Keyed by summed edge length over distance to the neighbour centre, so nodes
					// already near their centre sort last; nodes with an equal ratio are kept side
					// by side.
					slToReplace.Add(totallength / vcenter.Length, vt.Data);
					dicoReplace.Add(vt.Data, vcenter / 10);
				}
			}

			//Move
			for (int i = 0; i < slToReplace.Values.Count / 4; i++)
			{
				// Only the first quarter of the ascending list moves, each by a tenth of its
				// vector to the neighbour centre; with 8 candidates 8 / 4 = 2 nodes move, with 3
				// none do.
				NodeDir nd = slToReplace.Values[i];
				Vector3D moveVector = dicoReplace[nd];
				nd.Orig += moveVector;
			}

		}

		private double UpdatePos(Graph<NodeDir> g)
		{
			Vector3D delta;
			NodeDir n0;
			NodeDir n1;
			double res = 0;
			foreach (Vertex<NodeDir> v0 in g.Vertices)
			{
				n0 = v0.Data;
				if (n0.Frozen)
					continue;
				// Coul
				delta = TreeForce(n0,octree.root);
				// Hook
				foreach (Edge<NodeDir> e in v0.IncidentEdges)
				{
					n1 = e.GetPartnerVertex(v0).Data;
					delta += Hooke_attraction(n0.Orig, n1.Orig);
				}

				// Motion equation
				n0.velo = (n0.velo + timestep * delta) * damping;
				n0.Orig += timestep * n0.velo;

				// Speed controlled
				res = Math.Max(res, n0.velo.Length);
			}

			//Damping factors
			damping *= 0.999;

			return res;
		}

		private double UpdatePos2(Graph<NodeDir> g)
		{
			Vector3D delta;
			NodeDir n0;
			NodeDir n1;
			// Starting at Int32.MinValue means an empty graph, or one whose nodes are all frozen,
			// returns a value below displaceMax and ends the run after one pass.
			double res = Int32.MinValue;
			foreach (Vertex<NodeDir> v0 in g.Vertices)
			{
				n0 = v0.Data;
				if (n0.Frozen)
					continue;
				// Coul
				delta = TreeForce(n0,octree.root);
				// Hook
				foreach (Edge<NodeDir> e in v0.IncidentEdges)
				{
					n1 = e.GetPartnerVertex(v0).Data;
					// Spring pulls read the partners' current positions, so a neighbour moved
					// earlier in this pass pulls from where it now is.
					delta += Hooke_attraction(n0.Orig, n1.Orig);
				}

				// Motion equation
				double length = delta.Length;
				// The step follows the force direction with its length capped at ft: a force of
				// length 3 with ft 1 moves the node by 1, one of length 0.2 moves it by 0.2.
				if (length > 0)
					n0.Orig += delta * (Math.Min(ft, length) / length);

				// Speed controlled
				res = Math.Max(length, res);
			}

			//Damping factors
			ft *= flambda;

			return res;
		}

		private Vector3D GenPos()
		{
			return new Vector3D(
				random.NextDouble() - 0.5,
				random.NextDouble() - 0.5,
				0
				);
		}

		private Vector3D TreeForce(NodeDir i, OctreeNode n)
		{
			Vector3D res;

			// Display extern or leaf
			if (n.data != null)
			{
					res = Coulomb_repulsion(i.Orig, n.data.Orig);
			}
			else // internal
			{
				Vector3D distv = new Vector3D(n.virtualCenter, i.Orig);
				// This is the ratio of cell size to distance. A cell of size 2 seen from 5 away
				// gives 0.4, below theta 0.5, so the whole cell acts as one body of its mass at
				// its virtual centre. Otherwise each non-null child of the eight is visited.
				double dist = n.boundingBox.length / distv.Length;
				if (dist < theta)
				{
					res = Coulomb_repulsion(i.Orig, n.virtualCenter) * n.mass;
				}
				else
				{
					res = new Vector3D(0, 0, 0);
					for (int j = 0; j < 8; j++)
					{
						if (n.children[j] != null)
						{
							res += TreeForce(i, n.children[j]);
						}
					}
				}
			}
			return res;
		}
	}
}
