/*
 * Runs a multilevel layout. The given graph is stored first in a list that the Coarsening routines
 * extend. The last graph is placed at random and laid out, then each earlier graph down to index 0
 * places its unplaced nodes from placed neighbours before its own force run. Normalize maps the
 * index-0 graph's X and Y into screen points.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using NGenerics.DataStructures.General;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;

namespace Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm.SpringLayout
{
	/// <summary>
	/// Summary description for SpringLayMulti.
	/// </summary>
	public class SpringLayMulti
	{
		public int limitCoarse=30;
		private List<Graph<NodeDir>> lGraph = new List<Graph<NodeDir>>();

		private const int randomSeed = 45;
		private const byte limitBary = 5;
		private Random random = new Random(randomSeed);
		public bool threeD = true;

		public List<NodeDir> Results()
		{
			List<NodeDir> List = new List<NodeDir>();
			// Index 0 holds the graph passed to the first Create call, so Results and Normalize
			// work on that full-size graph.
			foreach(NodeDir nd in lGraph[0])
			{
				List.Add(nd);
			}
			return List;
		}

		public void CreateGraphSkeleton(Graph<NodeDir> g)
		{
			lGraph.Add(g);
			Coarsening.GenGraphSkeleton(lGraph, limitCoarse);
		}		

		public void CreateGraphCircle(Graph<NodeDir> g, Vertex<NodeDir> vStart)
		{
			lGraph.Add(g);
			Coarsening.GenGraphCircle(lGraph, vStart);
		}

		public void ReShuffle()
		{
			SpringLay.ReShuffle(lGraph[lGraph.Count - 1]);
			SpringLay s = new SpringLayEades();
			s.RunSpringLay(lGraph[lGraph.Count - 1]);
		}

		public void RunMultiSpringLayFR()
		{
			PlaceNewNodesInit(lGraph[lGraph.Count-1]);
			SpringLay s = new SpringLayFR();
			s.RunSpringLay(lGraph[lGraph.Count-1]);

			for(int i=lGraph.Count-2;i>=0;i--)
			{
				PlaceNewNodes(lGraph[i]);
				s = new SpringLayFR();
				s.RunSpringLay(lGraph[i]);
			}
		}

		public void RunMultiSpringLayEA()
		{
			PlaceNewNodesInit(lGraph[lGraph.Count-1]);
			SpringLay s = new SpringLayEades();
			s.RunSpringLay(lGraph[lGraph.Count-1]);

			for(int i=lGraph.Count-2;i>=0;i--)
			{
				PlaceNewNodes(lGraph[i]);
				s = new SpringLayEades();
				s.RunSpringLay(lGraph[i]);
			}
		}

		private Vector3D GenPos()
		{
			if (threeD)

				return new Vector3D(
					random.NextDouble() - 0.5,
					random.NextDouble() - 0.5,
					random.NextDouble() - 0.5
					);
			else
				return new Vector3D(
					random.NextDouble() - 0.5,
					random.NextDouble() - 0.5,
					0
					);
		}

		public void Normalize(float mul, int centerX, int centerY)
		{
			float xOrig = 0;
			float yOrig = 0;
			foreach(NodeDir nd in lGraph[0])
			{
				xOrig += (float)(nd.Orig.X*mul);
				yOrig += (float)(nd.Orig.Y*mul);
			}

			xOrig /= lGraph[0].Vertices.Count;
			yOrig /= lGraph[0].Vertices.Count;
			
			foreach(NodeDir nd in lGraph[0])
			{
				// Scaled coordinates are shifted so their mean lands on the given centre: mul 100
				// with X values 0.1 and 0.3 gives 10 and 30, mean 20, so centerX 400 yields 390
				// and 410. Z is dropped.
				float x = (float)(nd.Orig.X*mul) + centerX - xOrig;
				float y = (float)(nd.Orig.Y*mul) + centerY - yOrig;
                ((MEntity)nd.data).Orig = new PointF(x, y);
			}
		}

		private void PlaceNewNodesInit(Graph<NodeDir> g)
		{
			foreach(Vertex<NodeDir> me in g.Vertices)
			{
				me.Data.Orig = GenPos();
				me.Data.placed = true;
			}
		}

		private void PlaceNewNodes(Graph<NodeDir> g)
		{
			foreach(Vertex<NodeDir> me in g.Vertices)
			{
				if (!me.Data.placed)
				{
					int i=0;
					Vector3D v = new Vector3D(0,0,0);
					// Sums at most six placed neighbours, because the loop continues only while
					// the count is five or less.
					for(int j=0; j<me.IncidentEdges.Count && i<=limitBary; j++)
					{
						NodeDir nd = me.IncidentEdges[j].GetPartnerVertex(me).Data;
						if (nd.placed)
						{
							v+=nd.Orig;
							i++;
						}
					}
					// No placed neighbour gives a random spot. One gives that neighbour's position
					// plus an offset of at most 0.25 per axis. More gives their mean. Nodes placed
					// earlier in this loop already count as placed.
					switch (i)
					{
						case 0 :
							me.Data.Orig = GenPos();
							break;
						case 1 :
							me.Data.Orig = v+GenPos()*0.5;
							break;
						default:
							me.Data.Orig = v/i;
							break;
					}
					me.Data.placed = true;
				}
			}
		}
	}
}
