using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Northwoods.Go;
using Com.Sydevan.Utilities;

using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ClientApp.GoComponents.IconManagement;
using Com.Sydevan.GET.ClientApp.GoComponents.GoColors;

namespace Com.Sydevan.GET.ClientApp.GoComponents.GoElements
{
    /// <summary>
    /// This class represents collapsible subgraphs.
    /// </summary>
    public class GoAggregated : GoSubGraph, IMultipleEntitiesNode, IGoLabeledNode, IFilterable, ILabelFind
    {
        /// <summary>
        /// Max number of names to be displayed in unexpanded subgraph
        /// </summary>
        private const int MAX_NAMES = 5;
        private static Color bgColor = Color.White;
        private static Pen borderPen = Pens.LightGray;
        private static ITranslator translator;
        private IGoLink collapsedLink;
        BODef def;
        private bool collapsed;

        /// <summary>
        /// Build an Aggregation
        /// </summary>
        /// <param name="def">Type of the entities regrouped here</param>
        public GoAggregated(BODef def)
        {
            this.def = def;
            this.collapsedLink = null;
            if (def != null)
            {
                this.CollapsedObject = new GoAggregatedNode(IconFactory.GetColorizedIcon(def, Color.LightSteelBlue), string.Empty);
            }
            else
            {
                this.CollapsedObject = new GoAggregatedNode(IconFactory.DefaultBaseIcon.GetFilledIcon(Color.LightSteelBlue), string.Empty); 
            }

            this.CollapsedObject.Selectable = false;
            this.CollapsedObject.DragsNode = true;
            this.PickableBackground = true;
            this.BackgroundColor = DefaultExpandedBackColor;
            this.BorderPen = DefaultBorderPen;
            this.Opacity = 50;
            this.CollapsedBottomRightMargin = new SizeF(0, 0);
            this.CollapsedTopLeftMargin = new SizeF(0, 12f);
            // use a different brush for GoSubGraphHandle
            Handle.Brush = Brushes.Yellow;
            // Do not expand/unexpand externally
            Handle.Style = GoCollapsibleHandleStyle.None;
        }

        /// <summary>
        /// Retrieves the definition of BusinessObject regroup by this aggregated node
        /// </summary>
        public BODef Definition
        {
            get { return def; }
        }

        /// <summary>
        /// Retrieves CollapsedObject as a GoAggregatedNode
        /// </summary>
        public GoAggregatedNode CollapsedNode
        {
            get { return CollapsedObject as GoAggregatedNode; }
        }


        /// <summary>
        /// Specify the link that should be used when this aggregated is collapsed
        /// </summary>
        public IGoLink CollapsedLink
        {
            get { return this.collapsedLink; }
            set { this.collapsedLink = value; }
        }

        /// <summary>
        /// Add a small pie chart on the collapsed node representing the ContentItems
        /// colors found for a given BOProperty.
        /// </summary>
        /// <param name="def"></param>
        /// <param name="pdef"></param>
        /// <param name="mgr"></param>
        public void ShowKPIInformation(BODef def, BOPropertyDef pdef, PaletteColorManager mgr)
        {
            // The null colour is seeded with a zero count so it always has a slice, even when no
            // node holds an empty value; a group with no matching KPI node yields a single
            // zero-sized slice.
            Dictionary<Color, float> colorCount = new Dictionary<Color, float>();
            colorCount.Add(mgr.NullColor, 0f);
            foreach (IEntityNode node in EntityNodes)
            {
                // Nodes of other entity types are skipped, so only nodes of the requested
                // definition contribute to the chart.
                if (node.EntityDef != def) continue;
                IEditableKPI node2 = node;
                if (node2 != null)
                {
                    object value = node2.GetKPIValue(pdef);
                    Color color;
                    if (value == null || value == DBNull.Value)
                    {
                        color = mgr.NullColor;
                    }
                    else
                    {
                        color = mgr[value];
                    }
                    // A palette colour not yet seen gets its own entry, so each distinct colour
                    // becomes one slice whose size is its node count.
                    if (! colorCount.ContainsKey(color))
                    {
                        colorCount.Add(color, 0);
                    }
                    colorCount[color]++;
                }
            }
            // Values and Keys come from the same dictionary with no change in between, so the
            // slice sizes and colours line up index by index.
            GoPieChart2 pie = new GoPieChart2(20f, 2f, new List<float>(colorCount.Values).ToArray(), new List<Color>(colorCount.Keys).ToArray());
            CollapsedNode.SetPieChart(pie);
        }

        /// <summary>
        /// Remove all KPI informations
        /// </summary>
        public void HideKPIInformation()
        {
            CollapsedNode.RemovePieChart();
        }

        #region IGoLink & LinkingNode specific implementation and properties

        /// <summary>
        /// Read-only property.
        /// Last choice in levels determination
        /// </summary>
        public bool IsInAggregated
        {
            get { return false; }
        }

        /// <summary>
        /// Read-only property.
        /// Last choice for aggregated determination
        /// </summary>
        public GoAggregated Aggregated
        {
            get { return null; }
        }
        #endregion


        /// <summary>
        ///  Create a port, the size of the subgraph, positioned at the top,
        ///  capable of only having one link connected to it.</summary>
        /// <returns>
        ///  a new instance of GoPort</returns>
        protected override GoPort CreatePort()
        {
            return new GoPort
            {
                Position = new PointF(Width / 2, 0),
                Style = GoPortStyle.None,
                FromSpot = GoObject.MiddleBottom,
                ToSpot = GoObject.MiddleTop
            };
        }



        /// <summary>
        /// Layout the GoSubgraphHandle object to be a the top
        /// </summary>
        public override void LayoutHandle()
        {
            GoSubGraphHandle handle = this.Handle;
            if (handle != null && handle.CanView())
            {
                RectangleF rec = ComputeBorder();
                handle.Position = new PointF(rec.Left + (rec.Width - handle.Width) / 2, rec.Top);
            }
        }

        /// <summary>
        /// Set the size of the port to that obtained by ComputeBorder</summary>
        public override void LayoutPort()
        {
            GoPort port = this.Port;
            if (port != null && port.CanView())
            {
                RectangleF brec = ComputeBorder();
                port.Bounds = brec;
            }
        }

        /// <summary>
        /// Add the object as a member; moves member objects properly when collapsed</summary>
        /// <param name="obj"></param>
        public override void Add(GoObject obj)
        {
            base.Add(obj);
            if (obj is IEntityNode)
            {
                RecomputeName();
            }
        }

        /// <summary>
        /// Remove the object from being a member
        /// </summary>
        /// <param name="obj">the object to remove</param>
        /// <returns>true if it succeeds, false if it was not a member</returns>
        public override bool Remove(GoObject obj)
        {
            bool b = base.Remove(obj);
            if (obj is IEntityNode)
            {
                RecomputeName();
            }
            return b;
        }

        /// <summary>
        /// Remake the layout and show the group as expanded.</summary>
        public override void Expand()
        {
            // The center is taken before base.Expand resizes the group, so the group can be placed
            // back where it was.
            PointF oldCenter = this.Center;

            base.Expand();

            // Re-layout the group
            GoLayoutSquared layout = new GoLayoutSquared();
            layout.ColumnSpacing = 5;
            layout.Document = Document;
            layout.Network = layout.CreateNetwork();
            layout.Network.AddNodesAndLinksFromCollection(this, true);
            layout.PerformLayout();


            // anchor the group around its old center
            oldCenter.Y += Height/2;
            this.Center = oldCenter;


            // set visibility of links
            foreach (IGoLink link in Links)
            {
                GoObject obj = link as GoObject;
                obj.Visible = true;
            }

            if (CollapsedLink != null)
            {
                (CollapsedLink as GoObject).Visible = false;
            }

            collapsed = false;
        }

        /// <summary>
        /// Show the group as collapsed.</summary>
        public override void Collapse()
        {
            PointF oldCenter = this.Center;
            // The anchor is raised by half of the expanded height before collapsing, so the
            // collapsed node sits near the top of the former group.
            oldCenter.Y -= Height / 2;

            base.Collapse();

            // anchor the group around its old center
            this.Center = oldCenter;
            


            // set visibility of links
            foreach (IGoLink link in Links)
            {
                GoObject obj = link as GoObject;
                obj.Visible = false;
            }

            if (CollapsedLink != null)
            {
                (CollapsedLink as GoObject).Visible = true;
            }
            collapsed = true;
        }

        /// <summary>
        /// Update the textual label of the Aggregated node by concatenating
        /// a list of all the text label of the childrens
        /// </summary>
        private void RecomputeName()
        {
            List<string> names = new List<string>();
            // Every entity in nested groups is listed, and each name is cut to 40 characters.
            foreach (BOEntity entity in Entities)
            {
                names.Add(entity.DisplayName.Ellipsis(40));
            }
            // cut off tail
            if (names.Count > MAX_NAMES)
            {
                int tailsize = names.Count - MAX_NAMES;
                names.RemoveRange(MAX_NAMES, names.Count - MAX_NAMES);
                names.Add(String.Format(_T("m_AndOtherNodes"),tailsize));
            }
            // Names are separated by a line holding only a dash.
            string name = String.Join("\n-\n", names.ToArray());

            // the node used for Collapsed Mode (aggregated node)
            CollapsedNode.Label.Text = name;            
        }

        /// <summary>
        /// Called to validate changes in one of the child nodes.
        /// </summary>
        public void UpdateLabel()
        {
            RecomputeName();
        }


        /// <summary>
        /// Tells whether a KPI node of the given type holds the given value for the given property.
        /// </summary>
        public bool HasKPINodeWithValue(BODef def, BOPropertyDef pdef, Object value)
        {
            bool isThere = false;
            // The search stops at the first node of the given type whose property equals the
            // value; object.Equals treats two nulls as equal.
            foreach(IEditableKPI node in EditableKPINodes)
            {
                if (node.EntityOrRelation.Type.Equals(def ))
                {
                    isThere = object.Equals(node.EntityOrRelation[pdef],value);
                    if (isThere)
                    {
                        break;
                    }
                }
            }

            return isThere;
        }

        /// <summary>
        /// return all IEntityNodes in this GoAggregated, even in subAggregated
        /// </summary>
        public IEnumerable<IEntityNode> EntityNodes
        {
            get
            {
                // Nested groups are walked recursively, so entity nodes at any depth are yielded.
                foreach (GoObject obj in this)
                {
                    if (obj is IEntityNode)
                    {
                        yield return obj as IEntityNode;
                    }
                    else if (obj is GoAggregated)
                    {
                        foreach (IEntityNode subnode in (obj as GoAggregated).EntityNodes)
                        {
                            yield return subnode;
                        }
                    }
                }
            }
        }

        public IEnumerable<IEditableKPI> EditableKPINodes
        {
            get
            {
                // As in EntityNodes, KPI nodes inside nested groups are also yielded.
                foreach (GoObject obj in this)
                {
                    if (obj is IEditableKPI)
                    {
                        yield return obj as IEditableKPI;
                    }
                    else if (obj is GoAggregated)
                    {
                        foreach (IEditableKPI subnode in (obj as GoAggregated).EditableKPINodes)
                        {
                            yield return subnode;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// return the number of IEntityNodes in this GoAggregated, including nested aggregated
        /// </summary>
        /// <value>The number of IEntityNode</value>
        public int EntityNodeCount
        {
            get
            {
                // This counts the same nodes that EntityNodes would yield, without enumerating
                // them.
                int count = 0;
                foreach (GoObject obj in this)
                {
                    if (obj is IEntityNode)
                    {
                        count++;
                    }
                    else if (obj is GoAggregated)
                    {
                        count += (obj as GoAggregated).EntityNodeCount;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Read-only property.
        /// Enumerate Entities linked to all nested nodes of the Aggregated
        /// </summary>
        public IEnumerable<BOEntity> Entities
        {
            get
            {
                foreach (IEntityNode node in EntityNodes)
                {
                    yield return node.Entity;
                }
            }
        }


        #region IMultipleEntitiesNode Membres

        public int EntitiesCount
        {
            get { return EntityNodeCount; }
        }

        /// <summary>
        /// Aggregated are Multiple nodes only if they are composed of more than one node.
        /// </summary>
        public bool IsMultiple
        {
            get { return EntityNodeCount > 1; }
        }
        #endregion


        #region Defaults settings

        /// <summary>
        /// Gets or sets the "Color" of the background.  For the purposes of FromSpot and ToSpot and
        /// connections, the background is the GoSubGraph.
        /// </summary>
        /// <value>default is <see cref="Color.White"/>.</value>
        public static Color DefaultExpandedBackColor
        {
            get { return bgColor; }
            set { bgColor = value; }
        }
        public static Color DefaultExpandedBorderColor
        {
            get { return borderPen.Color; }
            // A new pen is created so that the shared static Pens.LightGray is never modified; it
            // applies to groups built after the change.
            set { borderPen = new Pen(value); }
        }
        protected static Pen DefaultBorderPen
        {
            get { return borderPen; }
        }

        #endregion


        #region Translation

        /// <summary>
        /// Translator used for the texts displayed by aggregated nodes
        /// </summary>
        public static ITranslator Translator
        {
            get { return translator; }
            set { translator = value; }
        }

        /// <summary>
        /// Without a translator the key itself is returned, so labels show the raw resource key.
        /// </summary>
        private static string _T(string s)
        {
            if (Translator == null)
            {
                return s;
            }
            return Translator._T(s);
        }

        #endregion


        #region ILabelFind Membres

        GoText IGoLabeledNode.Label
        {
            get
            {
                return CollapsedNode.Label;
            }
        }

        string IGoLabeledPart.Text
        {
            get
            {
                return CollapsedNode.Label.Text;
            }
        }

        public bool ContentNameMatches(string text, bool ignoreCase)
        {
            if (text == null)
                return false;

            bool result = false;
            foreach (GoObject child in this)
            {
                // The collapsed node is skipped because its ContentNameMatches calls back into
                // this group, which would recurse without end.
                if (child != CollapsedNode)
                {
                    ILabelFind finder = child as ILabelFind;
                    if (finder != null)
                        result |= finder.ContentNameMatches(text, ignoreCase);
                }
            }
            return result;
        }

        #endregion

        #region IFilterable Membres
        /// <summary>
        /// Highlight the node to differentiate Aggregated matching filter and the others
        /// </summary>
        /// <param name="highlight"></param>
        public void FilterHighlight(bool highlight)
        {
            CollapsedNode.FilterHighlight(highlight);
        }
        #endregion
    }
}
