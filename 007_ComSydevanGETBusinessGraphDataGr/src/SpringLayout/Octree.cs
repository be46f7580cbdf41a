/*
 * Builds an octree over the 3D positions (Orig) of a graph's nodes and records the total mass and
 * mass-weighted centre of each cell. The constructor computes a bounding cube around all the
 * positions, inserts each node into the tree and then fills in the masses bottom-up. Cube.SubCube
 * and IndexOctreeNode share a single octant numbering, so a point is always filed under the child
 * cube that contains it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NGenerics.DataStructures.General;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;

namespace Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm.SpringLayout
{
   /// <summary>
   /// An axis-aligned cube given by its minimum corner startPt and its edge length.
   /// </summary>
   internal struct Cube
   {
        public Vector3D startPt;
        public double length;

        /// <summary>
        /// Returns octant index at half the edge length. Indices 0-3 take the lower X half, indices
        /// 2, 3, 6 and 7 the lower Y half, and odd indices the lower Z half. Example: index 5 is
        /// upper X, upper Y and lower Z.
        /// </summary>
        public Cube SubCube(int index)
        {
            Cube result = new Cube();
            result.length = length / 2;

            if (index < 4)
            {
                result.startPt.X = startPt.X;
            }
            else
            {
                result.startPt.X = startPt.X + result.length;
            }
            if (index == 2 || index == 3 || index == 6 || index == 7)
            {
                result.startPt.Y = startPt.Y;
            }
            else
            {
                result.startPt.Y = startPt.Y + result.length;
            }
            if (index % 2 == 1)
            {
                result.startPt.Z = startPt.Z;
            }
            else
            {
                result.startPt.Z = startPt.Z + result.length;
            }
            return result;
        }

   }

   /// <summary>
   /// Octree over one graph's NodeDir positions; root covers the graph's bounding cube.
   /// </summary>
   internal class Octree
   {
       private Graph<NodeDir> g;
       public OctreeNode root;

       public Octree(Graph<NodeDir> g)
       {
           this.g = g;
           Cube bounding = BuildBounding(g);
           root = new OctreeNode(bounding);
           OctreeBuild();
       }

       /// <summary>
       /// Finds the minimum and maximum of each coordinate over all nodes, taking the first node as
       /// the seed for both.
       /// </summary>
       private Cube BuildBounding(Graph<NodeDir> g)
       {        
           Vector3D min=new Vector3D();
           Vector3D max=new Vector3D();
           int counter = 0;
           foreach (NodeDir n in g)
           {
                    if (counter++ == 0)
                    {
                        min=max=n.Orig;
                    }
                    else
                    {
                        if (n.Orig.X < min.X)
                            min.X = n.Orig.X;
                        if (n.Orig.X > max.X)
                            max.X = n.Orig.X;
                        if (n.Orig.Y < min.Y)
                            min.Y = n.Orig.Y;
                        if (n.Orig.Y > max.Y)
                            max.Y = n.Orig.Y;
                        if (n.Orig.Z < min.Z)
                            min.Z = n.Orig.Z;
                        if (n.Orig.Z > max.Z)
                            max.Z = n.Orig.Z;
                    }
                
            }
            Cube result=new Cube();
            result.startPt =min;
            // The edge is the largest of the three extents, so the cube covers every point. An
            // empty graph leaves a default cube.
            double maxDim=Math.Max(max.X-min.X, max.Y-min.Y);
            result.length=Math.Max(maxDim, max.Z-min.Z);
            return result;
       }


       private void OctreeBuild()
       {
           foreach (NodeDir n in g)
           {
               OctInsert(n, root);
               
           }
           double mass;
           Vector3D cm;
           ComputeMass(root, out mass, out cm);
           
       }

       /// <summary>
       /// Inserts a node by descending through internal cells. A leaf that already holds a node is
       /// split into octants, and both nodes are pushed down until they land in different leaves.
       /// </summary>
       private void OctInsert(NodeDir i, OctreeNode n)
       {
          
           // A leaf has no non-null children, so any child at all marks an internal cell.
           if (n.NumberChildren > 0) // its not a leaf
           {
               int oct = IndexOctreeNode(n.boundingBox, i.Orig);
               if (n.children[oct] == null)
               {
                   n.children[oct] = new OctreeNode(n.boundingBox.SubCube(oct));
               }
               OctInsert(i, n.children[oct]);
              
           }
            else if (n.data != null)
           {
               // When the incoming node's position compares equal to the stored one, the leaf is
               // not split and the incoming node is not placed in the tree.
               if (n.data.Orig != i.Orig)
               {
                   n.children = new OctreeNode[8];
                   NodeDir previousParticle = n.data;

                   
                   int octant = IndexOctreeNode(n.boundingBox, previousParticle.Orig);
                   n.children[octant] = new OctreeNode(n.boundingBox.SubCube(octant));
                   OctInsert(previousParticle, n.children[octant]);

                   // Data is cleared after the old node moves down, so that the cell becomes
                   // internal and its mass later comes from its children.
                   n.data = null;
                   octant = IndexOctreeNode(n.boundingBox, i.Orig);
                   if (n.children[octant] == null)
                   {
                       n.children[octant] = new OctreeNode(n.boundingBox.SubCube(octant));
                   }
                   OctInsert(i, n.children[octant]);
               }
           }
           else // external node with no particle
           {
               n.data = i;
           }
       }

       /// <summary>
       /// Returns the octant whose SubCube contains nodePos. A coordinate exactly at the midpoint
       /// counts as the upper half.
       /// </summary>
       int IndexOctreeNode(Cube boundingBox, Vector3D nodePos)
       {
           double halfDim = boundingBox.length / 2.0f;

           if (nodePos.X < (boundingBox.startPt.X + halfDim))
           {
               if (nodePos.Y < (boundingBox.startPt.Y + halfDim))
               {
                   if (nodePos.Z < (boundingBox.startPt.Z + halfDim))
                   {
                       return 3;
                   }
                   else
                   {
                       return 2;
                   }
               }
               else
               {
                   if (nodePos.Z < (boundingBox.startPt.Z + halfDim))
                   {
                       return 1;
                   }
                   else
                   {
                       return 0;
                   }
               }
           }
           else
           {
               if (nodePos.Y < (boundingBox.startPt.Y + halfDim))
               {
                   if (nodePos.Z < (boundingBox.startPt.Z + halfDim))
                   {
                       return 7;
                   }
                   else
                   {
                       return 6;
                   }
               }
               else
               {
                   if (nodePos.Z < (boundingBox.startPt.Z + halfDim))
                   {
                       return 5;
                   }
                   else
                   {
                       return 4;
                   }
               }
           }
       }

       /// <summary>
       /// Post-order pass: a leaf takes its node's mass and position, and an inner cell sums its
       /// children's masses and averages their centres weighted by mass. Example: masses 1 at
       /// (0,0,0) and 3 at (4,0,0) give mass 4 and centre (3,0,0).
       /// </summary>
       public void ComputeMass(OctreeNode n, out double mass, out Vector3D cm)
       {
           if (n.data !=  null)
           {
               mass = n.data.mass;
               cm = n.data.Orig;
           }
           else
           {
               List<double> masses = new List<double>();
               List<Vector3D> cms = new List<Vector3D>();                
               if (n.children != null)
               {                   
                   for (int i = 0; i < 8; i++)
                   {
                       if (n.children[i] != null)
                       {
                           double m;
                           Vector3D cmm;
                           ComputeMass(n.children[i], out m, out cmm);
                           masses.Add(m);
                           cms.Add(cmm);
                       }
                   }
               }
               mass = 0;
               foreach ( double mm in masses)
               {               
                   mass += mm;
               }
               cm = new Vector3D(0, 0, 0);
               for (int k = 0; k < cms.Count; k++)
               {
                   cm = cm + cms[k] * masses[k];
               }
               cm = cm / mass;

           }
           n.mass = mass;
           n.virtualCenter = cm;
       }

   }

   /// <summary>
   /// A tree cell. It holds either a single node in data or up to eight children indexed by octant,
   /// together with the mass totals computed by ComputeMass.
   /// </summary>
   internal class OctreeNode
   {
        public Cube boundingBox;
        public OctreeNode[] children;
        public NodeDir data;

        public double mass;
        public Vector3D virtualCenter;

        public OctreeNode(Cube bounding)
        {
            boundingBox = bounding;
        }

        /// <summary>
        /// Counts the non-null children; 0 marks a leaf, whether or not it holds a node.
        /// </summary>
        public int NumberChildren
        {
            get
            {
                int result = 0;
                if (children != null)
                {
                    for (int i = 0; i < children.Length; i++)
                    {
                        if (children[i] != null)
                        {
                            result++;
                        }
                    }
                }
                return result;
            }
        }


   }
}
