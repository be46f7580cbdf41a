/*
 * Grows cliques greedily in an NGenerics graph instead of searching exhaustively. MaxClic seeds a
 * clique with each vertex in turn and passes the vertex's neighbours to Procedure1 as candidates.
 * Procedure1 repeatedly adds the candidate that shares the most neighbours with the other
 * candidates, and narrows the candidates to those shared neighbours. SizeMaxClique, the highest
 * vertex degree, bounds how far any one clique may grow. The largest clique found over all seeds
 * is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NGenerics.DataStructures.General;

namespace Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm
{
    public class MaxClique
    {
        public void CalcClique<T>(Graph<T> g)
        {
            int maxLevel = SizeMaxClique(g);
            List<Vertex<T>> clique;
            List<Vertex<T>> reachable;
            foreach (Vertex<T> v in g.Vertices)
            {
                clique = new List<Vertex<T>>();
                clique.Add(v);
                reachable = new List<Vertex<T>>();
                foreach (Edge<T> e in v.IncidentEdges)
                {
                    reachable.Add(e.GetPartnerVertex(v));
                }

                Procedure1(clique, reachable, maxLevel);

            }
        }

        /// <summary>
        /// Tries every vertex as a seed and returns the biggest clique. An empty graph yields an
        /// empty list.
        /// </summary>
        public static List<Vertex<T>> MaxClic<T>(Graph<T> g)
        {
            int maxLevel = SizeMaxClique(g);
            List<Vertex<T>> bestClique;
            List<Vertex<T>> clique;
            bestClique = new List<Vertex<T>>();
            List<Vertex<T>> reachable;
            foreach (Vertex<T> v in g.Vertices)
            {
                clique = new List<Vertex<T>>();
                clique.Add(v);
                reachable = new List<Vertex<T>>();
                foreach (Edge<T> e in v.IncidentEdges)
                {
                    reachable.Add(e.GetPartnerVertex(v));
                }

                Procedure1(clique, reachable, maxLevel);
                Procedure2(clique, g, maxLevel);

                // The comparison is strict, so when several cliques have the same size the one
                // from the earliest seed is kept.
                if (clique.Count > bestClique.Count)
                {
                    bestClique = clique;
                }
            }
            return bestClique;
        }


        /// <summary>
        /// Returns the highest vertex degree; Procedure1 stops growing a clique once it holds one
        /// vertex more than this.
        /// </summary>
        public static int SizeMaxClique<T>(Graph<T> g)
        {
            int level = 0;
            foreach (Vertex<T> v in g.Vertices)


                level = (int)Math.Max(level, v.IncidentEdges.Count);


            return level;
        }

        /// <summary>
        /// Picks from reachable the vertex whose neighbours overlap reachable the most, adds it to
        /// the clique, and recurses on that overlap. Example: with reachable {A,B,C}, where A's
        /// neighbours include B and C but B's and C's include only A, A wins with two common
        /// vertices and the next call sees {B,C}.
        /// </summary>
        public static void Procedure1<T>(List<Vertex<T>> clique, List<Vertex<T>> reachable, int lev)
        {
            // Starting at int.MinValue means the first candidate is taken even when it shares no
            // neighbours. The next call then receives an empty list, finds no candidate and stops.
            int maxSize = int.MinValue;
            Vertex<T> maxVertex = null;
            List<Vertex<T>> bestsReachable = null;
            foreach (Vertex<T> v in reachable)
            {
                List<Vertex<T>> vReach = new List<Vertex<T>>();
                foreach (Edge<T> e in v.IncidentEdges)
                {
                    vReach.Add(e.GetPartnerVertex(v));
                }
                List<Vertex<T>> candReach = CompactGraph.ElementsCommon<Vertex<T>>(reachable, vReach);

                if (candReach.Count > maxSize)
                {
                    maxSize = candReach.Count;
                    maxVertex = v;
                    bestsReachable = candReach;
                }
            }
            if (maxVertex != null)
            {
                clique.Add(maxVertex);
                // This only rebinds the local parameter; the recursive call receives the narrowed
                // list.
                reachable = bestsReachable;
                if (clique.Count <= lev)
                {
                    Procedure1(clique, reachable, lev);
                }
            }
        }

        public static void Procedure2<T>(List<Vertex<T>> clique, Graph<T> g, int lev)
        {
            int counter;
            foreach (Vertex<T> v in g.Vertices)
            {
                if (!clique.Contains(v))
                {
                    counter = 0;
                    Vertex<T> ve;
                    for (int i = 0; i < v.IncidentEdges.Count; i++)
                    {
                        ve = v.IncidentEdges[i].GetPartnerVertex(v);
                        if (clique.Contains(ve))
                        {
                            counter++;
                        }
                    }
                    int maxlevel = v.IncidentEdges.Count;
                }
            }
        }
    }
}
