/*
 * Compacts a graph whose vertices are of two kinds, MEntity and Category. CompactLay2 runs the
 * passes in a fixed order: merge vertices of one kind that have identical neighbour sets, copy
 * entity lists onto nodes, prune leaves, stamp edge weights, then optionally drop Category
 * vertices that reach too few MEntity vertices within a BFS depth. The removal passes gather
 * vertices in a list and remove them after the enumeration of g.Vertices ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NGenerics.DataStructures.General;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm
{
    public class CompactSpringLay
    {
       /// <summary>
       /// Compaction and Category-leaf pruning run only while the graph has more than this many
       /// vertices; the count is read again before each pass, since each pass can shrink it.
       /// </summary>
       public const int SMALLGRAPH_THRESHOLD = 15;

       /// <HTML>
       /// <P>This method is used in the hierarchical browsing mode.
       /// It builds a graph of MEntities where edges are named relationships between these entities.</P>
       /// <P>The transformation is called compaction, since some MEntities may be grouped together.</P>
       /// </HTML>
       public static void CompactLay2(Graph<MEntity> g2, bool removeLeaves, int nbLegalLink)
       {
               // Category vertices with identical neighbour sets are merged first, then MEntity
               // vertices; the second pass already sees the merged vertices as neighbours.
               if (g2.Vertices.Count > SMALLGRAPH_THRESHOLD)
                   CompactExact(g2, BoType.MEntity, BoType.Category);
               if (g2.Vertices.Count > SMALLGRAPH_THRESHOLD)
                   CompactExact(g2, BoType.Category, BoType.MEntity);

               // Entity lists are copied before any leaf removal, so an MEntity still collects the
               // lists of Category neighbours that the next steps may delete.
               AddInfoNodes(g2);

               if (g2.Vertices.Count > SMALLGRAPH_THRESHOLD)
                   RemoveLeaves(g2, BoType.Category);

               // MEntity leaves go first, so a Category left with a single edge by that pass is
               // removed by the following one.
               if (removeLeaves)
               {
                   RemoveLeaves(g2, BoType.MEntity);
                   RemoveLeaves(g2, BoType.Category);
               }

               AddInfoEdges(g2);

               // A value of 1 or less skips the reachability pruning.
               if (nbLegalLink > 1)
               {
                   RemoveUnUsefulComp(g2, nbLegalLink);
                   
               }
       }

       /// <HTML>
       /// <p> C'est à dire enlever un noeud Category si, à une profondeur de nbLegalLink + 1, il n'a pas accès à plus d'un noeud MEntity.</p>
       /// 
       /// </HTML>
           private static void RemoveUnUsefulComp(Graph<MEntity> g, int nbLegalLink)
           {
               // on vérifie pour chaque Category le nombre de MEntity accessibles.

                  
                   Dictionary<Vertex<MEntity>, object> dicVertex = new Dictionary<Vertex<MEntity>, object>();
                   List<Vertex<MEntity>> resNode;
                   List<int> resLev;
                   List<Edge<MEntity>> resEdg;

                   List<Vertex<MEntity>> listRemoveMColor = new List<Vertex<MEntity>>();
                   // Each Category is judged on the graph as it was before this pass, because
                   // removals wait until all are judged. With nbLegalLink 2 the BFS goes 3 edges
                   // deep, and a Category whose search reaches only one MEntity vertex, or none,
                   // is removed.
                   foreach (Vertex<MEntity> v in g.Vertices)
                   {
                       if (v.Data.type == BoType.Category)
                       {
                           dicVertex.Clear();
                           AlgoGen.BFS<MEntity>(g, v, nbLegalLink + 1, out resNode, out resLev, out resEdg);

                           // calcule le nombre de MEntity accessibles depuis le Category
                           for (int i = 0; i < resLev.Count; i++)
                           {
                               if (resNode[i].Data.type == BoType.MEntity)
                               {
                                   try
                                   {
                                       // The dictionary counts each MEntity vertex once; an
                                       // exception from a repeated key is swallowed.
                                       dicVertex.Add(resNode[i], null);
                                   }
                                   catch (Exception) { }
                               }                             
                           }

                           if (dicVertex.Count <= 1)
                           {
                               listRemoveMColor.Add(v);
                           }
                       }
                   }

                   foreach (Vertex<MEntity> v in listRemoveMColor)
                   {
                       g.RemoveVertex(v);
                   }

              
           }





        /// <HTML>
        /// Supprimer seulement le Category qui est moins perspicace pour relier les noeuds MEntity (c'est celui qui a le moins de liens)
        /// </HTML>
        private static void RemoveDuplConn(Graph<MEntity> g)
        {
            // Each Category's entity is stored beside the list of its neighbours' entities, one
            // entry per incident edge, at the same index in the two lists.
            List<MEntity> listMColor = new List<MEntity>();
            List<List<MEntity>> listMColorAssoc = new List<List<MEntity>>();

            List<MEntity> listRemove = new List<MEntity>();

            // faire une structure intermédiaire
            foreach (Vertex<MEntity> v in g.Vertices)
            {
                if (v.Data.type == BoType.Category)
                {
                    listMColor.Add(v.Data);
                    List<MEntity> listAssoc = new List<MEntity>();
                    for (int i = 0; i < v.IncidentEdges.Count; i++)
                    {
                        listAssoc.Add(v.IncidentEdges[i].GetPartnerVertex(v).Data);
                    }

                    listMColorAssoc.Add(listAssoc);
                }
            }
            
            

            for (int i = 0; i < listMColor.Count - 1; i++)
            {

                for (int j = i + 1; j < listMColor.Count; j++)
                {
                    // l'idée est de chercher la distance la plus courte entre 2 listes, mais on n'a pas le temps
                    // on prend la moins longue entre deux listes ( = pas forcément la plus rapide)

                    int numMinList = Math.Min(listMColorAssoc[i].Count, listMColorAssoc[j].Count);
                // A pair counts as redundant when the number of list i entries whose hash code
                // appears in list j equals the shorter list's length. Example: C1 with {A, B} and
                // C2 with {A, B, D} give 2 common against a minimum of 2, so C1, with fewer links,
                // is removed; on equal lengths j is removed.
                if (CompactGraph.ElementsCommon(listMColorAssoc[i], listMColorAssoc[j]).Count == numMinList)
                    {
                        if (listMColorAssoc[i].Count < listMColorAssoc[j].Count)
                        {
                            listRemove.Add(listMColor[i]);

                            listMColor.RemoveAt(i);
                            listMColorAssoc.RemoveAt(i);
                            j = i + 1;
                            // Together with the break, i-- makes the outer loop's i++ land on the
                            // same index, which now holds the next Category.
                            i--;
                            break;
                        }
                        else
                        {
                            listRemove.Add(listMColor[j]);
                            listMColor.RemoveAt(j);
                            listMColorAssoc.RemoveAt(j);
                            // j-- makes the next j++ revisit this index, which now holds the
                            // following Category.
                            j--;

                        }
                    }
                }
            }
            // Removal waits until all pairs are compared and goes by entity data rather than by
            // vertex.
            foreach (MEntity v in listRemove)
            {
                g.RemoveVertex(v);
            }

        }

        private static void AddInfoEdges(Graph<MEntity> g2)
        {
            foreach (Vertex<MEntity> v in g2.Vertices)
            {
                if (v.Data.type == BoType.Category)
                {
                    for (int i = 0; i < v.IncidentEdges.Count; i++)
                    {
                        // Edges without a relation get a new MRelation; every edge of a Category
                        // then carries that Category's listEntity count as its weight, so each
                        // edge of a Category with 4 entities gets weight 4.
                        if (v.IncidentEdges[i].Tag == null)
                            v.IncidentEdges[i].Tag = new MRelation();

                        ((MRelation)v.IncidentEdges[i].Tag).WeightLink = v.Data.listEntity.Count;
                    }
                }
            }
        }
        private static void RemoveLeaves(Graph<MEntity> g2, BoType typLeave)
        {
            List<Vertex<MEntity>> listRemove = new List<Vertex<MEntity>>();
            foreach (Vertex<MEntity> v in g2.Vertices)
            {
                if (v.Degree == 1 && v.Data.type == typLeave)
                {
                    // The leaf's single neighbour, at IncidentEdges[0], is flagged IsSelected
                    // before the leaf is removed.
                    v.IncidentEdges[0].GetPartnerVertex(v).Data.IsSelected = true;
                    listRemove.Add(v);
                }
            }
            // Removal waits until the scan ends; a vertex turned into a leaf by these removals
            // stays until a later call.
            foreach (Vertex<MEntity> v in listRemove)
            {
                g2.RemoveVertex(v);
            }
        }
        private static void SimplifyEdges(Graph<MEntity> g2)
        {
            List<Edge<MEntity>> listEdge = new List<Edge<MEntity>>();
            List<Vertex<MEntity>> listVertex = new List<Vertex<MEntity>>();

            foreach (Vertex<MEntity> v in g2.Vertices)
            {
                if (v.Data.type == BoType.Category)
                {
                    // A Category with Degree 2 only bridges its two neighbours, so it is replaced
                    // by one undirected edge between them; the edges are built now and added after
                    // the Category vertices are gone.
                    if (v.Degree == 2)
                    {
                        Vertex<MEntity> v1 = v.IncidentEdges[0].GetPartnerVertex(v);
                        Vertex<MEntity> v2 = v.IncidentEdges[1].GetPartnerVertex(v);

                        listEdge.Add(new Edge<MEntity>(v1, v2, false));
                        listVertex.Add(v);
                    }
                }
            }
            foreach (Vertex<MEntity> v in listVertex)
            {
                g2.RemoveVertex(v);
            }

            foreach (Edge<MEntity> e in listEdge)
            {
                // An exception from AddEdge is ignored, so that bridge edge is simply not added.
                try
                {
                    g2.AddEdge(e);
                }
                catch (System.Exception)
                {
                }
            }
        }
        private static void AddInfoNodes(Graph<MEntity> g2)
        {
            // il faut svg le type de icone si ensuite la taille est modifié et que les noeuds sont remise à leur icone standard
            // taille est mis à listVertices.Count (dans AddMEntityRangeData())

            foreach (Vertex<MEntity> v in g2.Vertices)
            {
                // MEntity vertices gather the listEntity of every adjacent Category, self-loops
                // excluded; every other vertex adds its own listEntity.
                if (v.Data.type == BoType.MEntity)
                {
                    foreach (Edge<MEntity> e in v.IncidentEdges)
                    {
                        Vertex<MEntity> vertexOpposite = e.GetPartnerVertex(v);
                        if (vertexOpposite != v)
                        {
                            if (vertexOpposite.Data.type == BoType.Category)
                            {
                                    v.Data.AddMEntityRangeData(vertexOpposite.Data.listEntity);
                            }
                        }
                    }

                    continue;
                }


                v.Data.AddMEntityRangeData(v.Data.listEntity);
            }
        }
        private static HashList<CustomSortedList<MEntity>, MEntity> DicGroupExactEntity(Graph<MEntity> g, BoType typParent, BoType typChild)
        {
            // Groups vertices of typChild by the exact set of entities at the other end of their
            // incident edges; vertices with no edges are left out.
            HashList<CustomSortedList<MEntity>, MEntity> dicAssocFlip = new HashList<CustomSortedList<MEntity>, MEntity>();
            foreach (Vertex<MEntity> current in g.Vertices)
            {
                if (current.Data.type == typChild)
                {
                    var d = new CustomSortedList<MEntity>();
                    foreach (Edge<MEntity> currentEdge in current.IncidentEdges)
                    {
                        Vertex<MEntity> vertexOpposite = currentEdge.GetPartnerVertex(current);
                        d.Add(vertexOpposite.Data);
                    }

                    if(d.Count > 0)
                        dicAssocFlip.Add(d, current.Data);
                }
            }
            return dicAssocFlip;
        }
        public static void CompactExact(Graph<MEntity> g, BoType typParent, BoType typChild)
        {
            HashList<CustomSortedList<MEntity>, MEntity> dicExactEntity = DicGroupExactEntity(g, typParent, typChild);

            foreach (var exactEntity in dicExactEntity.Keys)
            {
                var value = dicExactEntity[exactEntity];

                // Each group of two or more vertices sharing a neighbour set is removed and
                // replaced by one new MEntity that accumulates their listEntity. Example:
                // Categories c1 and c2, both linked only to m1 and m2, become one vertex joined to
                // m1 and m2.
                if (exactEntity.Count > 0 && value.Count > 1)
                {
                    var currentAverage = new MEntity();
                    foreach (var i in value)
                    {
                        g.RemoveVertex(i);
                        currentAverage.AddRangeEntity(i.listEntity);
                    }
                    Vertex<MEntity> currentAverageVertex = g.AddVertex(currentAverage);

                    foreach (var i in exactEntity)
                    {
                        var vertex = g.GetVertex(i);
                        // A neighbour that GetVertex no longer finds in the graph is skipped
                        // rather than linked.
                        if (vertex != null)
                        {
                            // The edge runs from the neighbour to the merged vertex.
                            g.AddEdge(vertex, currentAverageVertex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Neighbour list used as a grouping key: the Id set decides equality and the Id XOR,
        /// seeded with a fixed constant, gives the hash; neither depends on element order.
        /// </summary>
        class CustomSortedList<T> : SortedList<T>
            where T : MEntity
        {
            public override bool Equals(object obj)
            {
                // Equality compares the ids of the neighbour sets, so only identical sets match.
                var other = obj as CustomSortedList<T>;
                return other != null && other.Count == Count
                    && new HashSet<int>(this.Select(e => e.Id)).SetEquals(other.Select(o => o.Id));
            }

            public override int GetHashCode()
            {
                int result = 123456789;

                foreach (var variable in this)
                {
                    result = result ^ variable.Id;
                }

                return result;
            }
        }


    }
}
