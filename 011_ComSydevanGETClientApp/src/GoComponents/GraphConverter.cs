/*
 * Turns a business-layer network into a Go diagram document on a BackgroundWorker. Each run makes
 * a fresh document, converts every inside node into a node layer and then each kept edge into a
 * separate links layer. When aggregation is enabled and the graph is large enough, leaf nodes that
 * hang off one hub are grouped per entity definition into collapsed aggregates joined to the hub
 * by one thickened link. An optional layout then runs, and those summary links can be trimmed.
 * Progress and completion reach callers through events, and the worker field doubles as the
 * running flag, so one conversion runs at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Northwoods.Go;
using Northwoods.Go.Layout;
using System.Drawing;
using System.ComponentModel;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.ClientApp.GoComponents.GoElements;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.ExportLayer;

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
    public class GraphConverter : IGraphConverter<IGraphNodeConverter, IGraphEdgeConverter>, IGraphConverter, IDisposable
    {
        /// <summary>
        /// Derived by GetLeafType from neighbor counts: Orphan has no sources and no destinations,
        /// Child has exactly one source and no destinations, Parent has no sources and exactly one
        /// destination, and every other shape is None.
        /// </summary>
        enum LeafType : byte {  None = 0,Parent, Child,Orphan}
        enum CollectMode : byte  { Children = 0 , Parent }
        #region Events

        public event EventHandler Done;
        public event EventHandler Fail;
        public event EventHandler Cancelled;
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        /// <summary>
        /// Raised from the worker before layout when the network has more than one edge per inside
        /// node and more than 1000 edges overall.
        /// </summary>
        public event EventHandler LayoutRisk;
        #endregion
        #region Fields

        /// <summary>
        /// Minimum number of converted nodes for the aggregation pass to run at all; the comparison
        /// is "at least", so with the default exactly 50 nodes qualifies.
        /// </summary>
        private int groupGlobalThreshold = 50;
        /// <summary>
        /// A hub's leaf set is aggregated only when it holds strictly more than this many nodes, so
        /// the default of 4 needs five leaves.
        /// </summary>
        private int groupLocalThreshold = 4;
        private string name = String.Empty;
        #endregion
        #region Constructors

        /// <summary>
        /// Null converters are replaced by the default converters. A null layout is allowed, and
        /// the layout step is then skipped. Nothing runs until ConvertAsync is called.
        /// </summary>
        public GraphConverter(Com.Sydevan.GET.BusinessLayer.GraphStructure.INetwork inputNetwork, IGraphNodeConverter nodeConv, IGraphEdgeConverter edgeConv, IGoLayout layout, GraphConverterOptions options)
        {
            this.inputNetwork = inputNetwork;
            this.layout = layout;
            this.options = options;

            this.thread = null;

            if (nodeConv != null)
                this.nodeConv = nodeConv;
            else
                this.nodeConv = new DefaultGraphNodeConverter();

            if (edgeConv != null)
                this.edgeConv = edgeConv;
            else
                this.edgeConv = new DefaultGraphEdgeConverter();
        }

        /// <summary>
        /// The links layer is inserted just after the bottom layer and the node layer after it, so
        /// links and nodes sit in separate layers and new nodes go to the node layer by default.
        /// </summary>
        private GoDocument CreateDocument()
        {
            GoDocument doc = new GoDocument();
            GoLayer linksLayer = doc.Layers.CreateNewLayerAfter(doc.Layers.Bottom);
            GoLayer normalLayer = doc.Layers.CreateNewLayerAfter(linksLayer);
            doc.DefaultLayer = normalLayer;
            doc.LinksLayer = linksLayer;
            return doc;
        }
        public GraphConverter(Com.Sydevan.GET.BusinessLayer.GraphStructure.INetwork inputNetwork)
            : this(inputNetwork, null, null, null, GraphConverterOptions.None)
        { }
        #endregion
        #region Properties
        public IGraphNodeConverter NodeConverter
        {
            get { return nodeConv; }
            set { nodeConv = value; }
        }

        public IGraphEdgeConverter EdgeConverter
        {
            get { return edgeConv; }
            set { edgeConv = value; }
        }

        public IGoLayout Layout
        {
            get { return layout; }
            set { layout = value; }
        }

        public GraphConverterOptions Options
        {
            get { return options; }
            set { options = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int NoAggregationThreshold
        {
            get { return groupGlobalThreshold; }
            set { groupGlobalThreshold = value; }
        }

        public int NoLocalAggregationThreshold
        {
            get { return groupLocalThreshold; }
            set { groupLocalThreshold = value; }
        }

        private IGraphNodeConverter nodeConv;
        private IGraphEdgeConverter edgeConv;
        private IGoLayout layout;
        private GraphConverterOptions options;
        #endregion

        #region IGraphConverter Members

        /// <summary>
        /// Replaced by a new empty document at the start of every ConvertAsync and filled from the
        /// worker thread while the run is in progress.
        /// </summary>
        public GoDocument Document
        {
            get { return outputDocument; }
        }

        public Com.Sydevan.GET.BusinessLayer.GraphStructure.INetwork Network
        {
            get { return inputNetwork; }
            set 
            {
                // The worker reads this network throughout DoWork, so swapping it mid-run is
                // refused.
                if (IsRunning)
                    throw new ArgumentException("Cannot change network during a run");
                inputNetwork = value;
            }
        }

        public bool IsRunning
        {
            // The worker field is set in ConvertAsync and cleared only at the end of the
            // completion handler, so this stays true until that handler finishes.
            get { return !(thread == null); }
        }

        public Exception Error
        {
            // Cleared when a run starts and on success. It is set only on failure, so after a
            // cancelled run it stays null.
            get { return error; }
        }

        public void ConvertAsync(Com.Sydevan.GET.BusinessLayer.GraphStructure.INetwork inputNetwork)
        {
            if (IsRunning)
                throw new InvalidOperationException("Cannot start a conversion during a run");
            this.inputNetwork = inputNetwork;
            ConvertAsync();
        }
        /// <summary>
        /// A new worker is created for each run, so handlers are attached to a fresh object and
        /// never pile up on an old one. The document and error are reset before the worker starts
        /// so subscribers never see the previous run's result.
        /// </summary>
        public void ConvertAsync()
        {
            if (IsRunning)
                throw new InvalidOperationException("Cannot start a conversion during a run");
            outputDocument = CreateDocument();
            this.error = null;
            thread = new BackgroundWorker();
            thread.WorkerReportsProgress = true;
            thread.WorkerSupportsCancellation = true;

            thread.DoWork += new DoWorkEventHandler(thread_DoWork);
            thread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(thread_RunWorkerCompleted);
            thread.ProgressChanged += new ProgressChangedEventHandler(thread_ProgressChanged);
            thread.RunWorkerAsync();
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it when that thread has a
        /// synchronization context. The UserState carries the already-formatted status message.
        /// </summary>
        void thread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        
            if (ProgressChanged != null)
                ProgressChanged(this, e);
        }

        /// <summary>
        /// Cancellation is checked before errors, so a cancelled run reports Cancelled even if it
        /// also threw. Because the worker field is cleared only after Done, Fail or Cancelled has
        /// been raised, a subscriber that calls ConvertAsync from inside one of these handlers gets
        /// InvalidOperationException.
        /// </summary>
        void thread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if(e.Cancelled)
            {
                if (Cancelled != null)
                    Cancelled(this, new EventArgs());
            }
            else if(e.Error != null)
            {
                error = e.Error;
                if (Fail != null)
                    Fail(this, new EventArgs());
            }
            else
            {
                this.error = null;
                if (Done != null)
                    Done(this, new EventArgs());
            }
            thread = null;
        }

        /// <summary>
        /// Runs on the worker thread: node conversion, edge conversion, optional leaf aggregation,
        /// optional layout, then optional trimming of summary links. Any exception thrown here ends
        /// the run and surfaces through Fail with the exception in Error.
        /// </summary>
        void thread_DoWork(object sender, DoWorkEventArgs e)
        {
            // For progress reporting
            int total = inputNetwork.InsideEdgesCount + inputNetwork.InsideNodesCount;
            // Count of processed nodes and edges. Edges dropped by SkipUnweighted do not advance
            // it, so progress can end below 100.
            int current = 0;
            // Progress is reported only when the integer percentage rises. With a total of 400,
            // for example, a report fires on every fourth item rather than on each one.
            int oldProgress = 0;
            int progress = 0;

            // Create Gojs Nodes
            Dictionary<int, IGoNode> toConvert = new Dictionary<int, IGoNode>();
            // Summary links created by aggregation, kept so the rerouting step at the end can
            // reach them after layout.
            List<GoLink> collapsedLinks = new List<GoLink>();
            foreach (INetNode node in inputNetwork.InsideNodes)
            {
                // Cancellation is polled once per node; setting e.Cancel makes the completion
                // handler raise Cancelled, and the partly filled document stays in Document.
                if ((sender as BackgroundWorker).CancellationPending) { e.Cancel = true; return; }
                IGoNode goNode = NodeConverter.Convert(node);
                Document.DefaultLayer.Add(goNode as GoObject);
                // Keyed by network node ID so edges can find their endpoints; a repeated ID makes
                // Dictionary.Add throw and the run fails.
                toConvert.Add(node.ID,goNode);
                ++current;
                // Integer arithmetic: with a total of 250 and the third item done, 300 / 250 gives
                // 1 percent.
                progress = (100 * current) / total;
                if(progress > oldProgress)
                {
                    oldProgress = progress;
                    (sender as BackgroundWorker).ReportProgress(progress, String.Format(TranslationDictionary.TranslateKey("m_ConvertingNode"),current,inputNetwork.InsideNodesCount));
                }
            }

            // Create Gojs Links
            foreach (INetEdge edge in inputNetwork.InsideEdges)
            {
                if ((sender as BackgroundWorker).CancellationPending) { e.Cancel = true; return; }
                // SkipUnweighted drops NaN-weight edges entirely, while HideUnweighted keeps them
                // but invisible. If both flags are set, the edge is skipped, so nothing is hidden.
                if(!HasOption(GraphConverterOptions.SkipUnweighted) || !float.IsNaN(edge.Weight))
                {
                    IGoLink link = EdgeConverter.Convert(edge);
                    // An edge whose endpoint ID is not among the inside nodes makes the dictionary
                    // lookup throw KeyNotFoundException, which fails the run.
                    link.FromPort = FindPort(toConvert[edge.FromID]);
                    link.ToPort = FindPort(toConvert[edge.ToID]);
                    if(HasOption(GraphConverterOptions.HideUnweighted) && float.IsNaN(edge.Weight))
                    {
                        (link as GoObject).Visible = false;
                    }
                    
                    Document.LinksLayer.Add(link as GoObject);
                    ++current;
                    progress = (100 * current) / total;
                    if(progress > oldProgress)
                    {
                        // The edge counter shown to the user is the combined counter minus the
                        // node count, so it restarts from one for edges.
                        oldProgress = progress;
                        (sender as BackgroundWorker).ReportProgress(progress, String.Format(TranslationDictionary.TranslateKey("m_ConvertingEdge"),current  - inputNetwork.InsideNodesCount, inputNetwork.InsideEdgesCount));
                    }
                }
            }
            if(HasOption(GraphConverterOptions.AggregateParentLeaves) || HasOption(GraphConverterOptions.AggregateChildLeaves))
            {
                // Small graphs skip aggregation entirely; the count is of converted nodes, not
                // edges.
                if(toConvert.Count >= NoAggregationThreshold)
                {
                    // This view is never shown. It exists so PerformAggregation can borrow its
                    // dragging tool to compute what a move of the leaf nodes would carry along.
                    GoView noAnimView = new GoView(Document);

                    Dictionary<IGoNode, List<IGoNode>> parentCollector = new Dictionary<IGoNode, List<IGoNode>>();
                    Dictionary<IGoNode, List<IGoNode>> childCollector = new Dictionary<IGoNode, List<IGoNode>>();

                    // Each leaf is filed under its single neighbor, the hub. Leaves with one
                    // destination go to parentCollector and leaves with one source go to
                    // childCollector. Orphans and nodes with more than one neighbor are left
                    // alone.
                    foreach (IGoNode node in toConvert.Values)
                    {
                        LeafType leafType = GetLeafType(node);
                        IGoNode parent=null;
                        Dictionary<IGoNode, List<IGoNode>> collector=null;
                        switch (leafType)
                        {
                            case LeafType.Parent:
                                // GetParent returns the last neighbor seen across sources and then
                                // destinations; for Parent and Child leaves there is exactly one,
                                // so it is the hub.
                                parent = GetParent(node);
                                collector = parentCollector;
                                break;
                            case LeafType.Child:
                                parent = GetParent(node);
                                collector = childCollector;
                                break;
                            case LeafType.None:
                            case LeafType.Orphan:
                                break;
                        }
                        if (parent != null)
                        {
                            // The collector is non-null here because parent is set only in the
                            // Parent and Child cases, which also set the collector.
                            if (!collector.ContainsKey(parent))
                                collector.Add(parent, new List<IGoNode>());
                            collector[parent].Add(node);
                        }
                    }
                    if (HasOption(GraphConverterOptions.AggregateParentLeaves))
                    {
                        foreach (IGoNode parent in parentCollector.Keys)
                        {
                            // Same strict-greater test that PerformAggregation repeats, applied
                            // per hub. A hub with exactly the threshold number of leaves is
                            // skipped.
                            if (parentCollector[parent].Count > NoLocalAggregationThreshold)
                            {
                                List<GoAggregated> aggregates = null;
                                List<GoLink> links = null;
                                GoCollection toSend = CreateGoCollection(parentCollector[parent]);
                                // A true result does not mean anything was grouped: the lists can
                                // be empty when every entity definition had only one leaf.
                                if (PerformAggregation(noAnimView, parent, toSend, out aggregates, out links,LeafType.Parent))
                                {
                                    foreach (GoAggregated g in aggregates)
                                        Document.Add(g);
                                    foreach (GoLink l in links)
                                        Document.Add(l);
                                    collapsedLinks.AddRange(links);
                                }
                                // Clears only the temporary collection; the nodes it referenced
                                // stay in the document or inside their new aggregates.
                                toSend.Clear();
                            }
                        }
                    }
                    if (HasOption(GraphConverterOptions.AggregateChildLeaves))
                    {
                        foreach (IGoNode parent in childCollector.Keys)
                        {
                            if (childCollector[parent].Count > NoLocalAggregationThreshold)
                            {
                                List<GoAggregated> aggregates = null;
                                List<GoLink> links = null;
                                GoCollection toSend = CreateGoCollection(childCollector[parent]);
                                if (PerformAggregation(noAnimView, parent, toSend, out aggregates, out links,LeafType.Child))
                                {
                                    foreach (GoAggregated g in aggregates)
                                        Document.Add(g);
                                    foreach (GoLink l in links)
                                        Document.Add(l);
                                    collapsedLinks.AddRange(links);
                                }
                                toSend.Clear();
                            }
                        }
                    }

                    parentCollector.Clear();
                    childCollector.Clear();
                }
                
            }


            // Last cancellation check; aggregation and the layout itself run to completion once
            // started.
            if ((sender as BackgroundWorker).CancellationPending) { e.Cancel = true; return; }
            if(Layout != null)
            {
                float total_ratio;
                // Compares all edges, not only inside edges, against inside nodes. For example,
                // 3000 edges over 1500 nodes gives 2.0, which together with more than 1000 edges
                // raises LayoutRisk. With no inside nodes the division yields infinity or NaN
                // rather than throwing.
                total_ratio = Network.AllEdgesCount / (float)Network.InsideNodesCount;

                if(total_ratio > 1 && Network.AllEdgesCount > 1000)
                    if (LayoutRisk != null)
                        LayoutRisk(this, new EventArgs());

                (sender as BackgroundWorker).ReportProgress(0, "m_PerformingLayout");
                
                // The layout network is built from the finished document, so it includes
                // aggregates and summary links rather than the raw leaf nodes.
                Layout.Document = Document;
                Layout.CreateNetwork();
                
                if (Layout.CanRaiseEvents)
                    Layout.Progress += new GoLayoutProgressEventHandler(Layout_Progress);

              
                // Runs synchronously inside DoWork, so the run is not complete and Done is not
                // raised until the layout returns.
                Layout.PerformLayout(); 
            }
            // Reroute the aggregated edges 
            if (HasOption(GraphConverterOptions.RerouteLinks) && collapsedLinks.Count > 0)
            {
                foreach (GoLink collapsedLink in collapsedLinks)
                {
                    // Drops two interior points and keeps both ends. For a 6-point link (indices 0
                    // to 5), the first removal takes index 2, leaving 5 points, and PointsCount -
                    // 3 is then 2 again, which removes the original index 3. The first two and
                    // last two points remain.
                    if (collapsedLink.PointsCount > 4)
                    {
                        collapsedLink.RemovePoint(2);
                        collapsedLink.RemovePoint(collapsedLink.PointsCount - 3);
                    }
                }
             }
            
        }

        /// <summary>
        /// Wraps each node's GoObject so the result can be passed to PerformAggregation, which
        /// works on GoCollection.
        /// </summary>
        private GoCollection CreateGoCollection(List<IGoNode> list)
        {
            GoCollection ret = new GoCollection();
            foreach(IGoNode node in list)
            {
                ret.Add(node.GoObject);
            }
            return ret;
        }


        /// <summary>
        /// Counts the objects gathered from the node's sources and destinations, then maps the pair
        /// of counts to a LeafType. For example, one incoming neighbor and no outgoing neighbor
        /// gives Child.
        /// </summary>
        private LeafType GetLeafType(IGoNode node)
        {

            GoCollection aux = new GoCollection();
            foreach (IGoNode neighbor in node.Sources)
            {
                GoObject neighborGoObj = neighbor as GoObject;
                aux.Add(neighborGoObj);
            }
            int parentCount = aux.Count;
            aux.Clear();
            foreach (IGoNode neighbor in node.Destinations)
            {
                GoObject neighborGoObj = neighbor  as GoObject;
                aux.Add(neighborGoObj);
            }
            int childCount = aux.Count;
            aux.Clear();
            if (parentCount == 0 && childCount == 0)
                return LeafType.Orphan;
            if (parentCount == 1 && childCount == 0)
                return LeafType.Child;
            if (parentCount == 0 && childCount == 1)
                return LeafType.Parent;
            return LeafType.None;
        }

        /// <summary>
        /// Sources are scanned before destinations and the last one seen wins, so for a node with
        /// both kinds of neighbors the result is its last destination.
        /// </summary>
        private IGoNode GetParent(IGoNode node)
        {
            IGoNode ret = null;
            foreach (IGoNode neighbor in node.Sources)
                ret = neighbor ;
           foreach (IGoNode neighbor in node.Destinations)
                ret =  neighbor;
            return ret;
        }

        /// <summary>
        /// Stops counting at two, so it is true when the node has at least two neighbors, without
        /// walking the rest of a long list.
        /// </summary>
        private bool HasEnoughNeighbors(IGoNode node)
        {
            int neighborsCount = 0;
            foreach (IGoNode neighbor in node.Nodes)
                if((++neighborsCount) == 2)
                    break;

            return neighborsCount > 1;
        }
        /// <summary>
        /// Gathers neighbors in both directions, drops subgraphs and any candidate for which
        /// HasOtherNeighbors reports another neighbor. It then aggregates the rest with this node
        /// as the source end. The summary links it makes are added to the document but not to the
        /// list used for rerouting.
        /// </summary>
        private void TryAggregateNodeNeighbors(GoView fakeView, IGoNode node)
        {
            // Collect neighbors
            GoCollection goNeighbors = new GoCollection();

            foreach (IGoNode neighbor in node.Destinations)
                goNeighbors.Add(neighbor.GoObject);

            foreach (IGoNode neighbor in node.Sources)
                goNeighbors.Add(neighbor.GoObject);

            // Filter neighbors
            GoCollection aux = new GoCollection();
            foreach (GoObject goCandidate in goNeighbors)
            {
                // The cast assumes every collected object implements IGoNode, since candidate is
                // used without a null check.
                IGoNode candidate = goCandidate as IGoNode;
                //No Groups
                if (candidate.GoObject is GoSubGraph)
                    continue;
                //No candidates with other links than the node
                if(HasOtherNeighbors(node, candidate))
                    continue;
                aux.Add(candidate.GoObject);
            }

            goNeighbors.Clear();
            goNeighbors = aux;
            List<GoAggregated> aggregates = null;
            List<GoLink> links = null;

            bool aggregated = PerformAggregation(fakeView, node, goNeighbors, out aggregates,out links,LeafType.Child);
            if (aggregated)
            {
                foreach (GoAggregated g in aggregates)
                    Document.Add(g);
                foreach (GoLink l in links)
                    Document.Add(l);
            }
        }

        /// <summary>
        /// Walks the first node's neighbors and returns true at the first one whose object is not
        /// the given neighbor's object. Equality is by reference.
        /// </summary>
        private bool HasOtherNeighbors(IGoNode node, IGoNode neighbor)
        {
            int neighborsCount = 0;
            foreach (IGoNode child in node.Nodes)
            {
                GoObject childGoObj = child as GoObject;
                if (childGoObj != neighbor.GoObject)
                {
                    ++neighborsCount;
                    break;
                }
            }
            return neighborsCount > 0;
        }

            /// <summary>
            /// Starts from all destinations and removes subgraphs, destinations that have children
            /// of their own, and destinations with another source. The remaining single-parent
            /// leaves are aggregated under this node.
            /// </summary>
            private void TryAggregateNode(GoView fakeView, IGoNode node)
        {
            // Collect Child neighbors
            GoCollection goNeighbors = new GoCollection();

            foreach (IGoNode neighbor in node.Destinations)
                goNeighbors.Add(neighbor.GoObject);


            // Iterates the node's destinations rather than goNeighbors, so removing items from
            // goNeighbors does not disturb the loop.
            foreach (IGoNode neighbor in node.Destinations)
            {
                IGoNode n = neighbor;
                if ( n.GoObject is GoSubGraph)
                {
                    goNeighbors.Remove(neighbor.GoObject);
                }
                else if (HasChildren(n))
                {
                    goNeighbors.Remove(neighbor.GoObject);
                }
                else if (HasOtherParent(n, node))
                {
                    goNeighbors.Remove(neighbor.GoObject);
                }
            }
            List<GoAggregated> aggregates = null;
            List<GoLink> links = null;

            bool aggregated = PerformAggregation(fakeView, node, goNeighbors, out aggregates,out links,LeafType.Child);
            if (aggregated)
            {
                foreach (GoAggregated g in aggregates)
                    Document.Add(g);
                foreach (GoLink l in links)
                    Document.Add(l);
            }
        }
        /// <summary>
        /// True as soon as any source of the child is a different object from the given node;
        /// compared by reference.
        /// </summary>
        private bool HasOtherParent(IGoNode child, IGoNode node)
        {
            int parentCount = 0;
            foreach (IGoNode parent in child.Sources)
            {
                GoObject parentGoObj = (parent as GoObject);
                if (parentGoObj != (node as GoObject))
                {
                    ++parentCount;
                    break;
                }
            }
            return parentCount > 0;
        }
        /// <summary>
        /// True as soon as the parent has a destination that is not the given node; it stops at the
        /// first such match.
        /// </summary>
        private bool HasOtherChild(IGoNode parent, IGoNode node)
        {
            int childCount = 0;

            foreach (IGoNode child in parent.Destinations)
            {
                GoObject childGoObj = child as GoObject;
                if(childGoObj != (node as GoObject))
                {
                    ++childCount;
                    break;
                }                
            }
            return childCount > 0;
        }
        /// <summary>
        /// Breaks after the first destination, so it answers only whether one exists.
        /// </summary>
        private bool HasChildren(IGoNode node)
        {
            int childCount = 0;

            foreach (IGoNode child in node.Destinations)
            {
                ++childCount;
                break;
            }
            return childCount > 0;
        }
        private bool HasParents(IGoNode node)
        {
            int parentCount = 0;

            foreach (IGoNode parent in node.Sources)
            {
                ++parentCount;
                break;
            }
            return parentCount > 0;
        }
        /// <summary>
        /// Works only when toAgg holds more than the local threshold, otherwise both outputs are
        /// null and it returns false. Entity nodes are grouped by their entity definition, and
        /// other objects are ignored. Each definition with at least two nodes becomes a collapsed
        /// GoAggregated, centered on the average position of its members and joined to the hub by
        /// one link. Grouped nodes are removed from toAgg. The caller must add the returned
        /// aggregates and links to the document.
        /// </summary>
        private bool PerformAggregation(GoView fakeView, IGoNode node, GoCollection toAgg, out List<GoAggregated> sg, out List<GoLink> collapsedLink, LeafType type)
        {

            if (toAgg.Count > NoLocalAggregationThreshold)
            {
                // Create aggregate and group child nodes in it
                Dictionary<BODef, GoCollection> cummulative = new Dictionary<BODef, GoCollection>();
                // Non-entity objects fall through here and stay in toAgg untouched.
                foreach (GoObject goToAgg in toAgg)
                {
                    if (goToAgg is GoEntityNode)
                    {
                        BOEntityDef eDef = (goToAgg as GoEntityNode).EntityDef;
                        if (!cummulative.ContainsKey(eDef))
                            cummulative.Add(eDef, new GoCollection());
                        cummulative[eDef].Add(goToAgg);
                    }
                }
                sg = new List<GoAggregated>();
                collapsedLink = new List<GoLink>();
                foreach (BODef pd in cummulative.Keys)
                {
                    GoAggregated g = new GoAggregated(pd);
                    GoCollection nodes = cummulative[pd];
                    // Singletons stay as ordinary nodes. For example, with five leaves of
                    // definition A and one of B, only the five A leaves become an aggregate.
                    if (nodes.Count > 1)
                    {

                        GoToolDragging moveTool = (fakeView.FindMouseTool(typeof(GoToolDragging))) as GoToolDragging;
                        // Uses the hidden view's dragging tool to find the set a move of these
                        // nodes would carry, and that set is placed into the group.
                        GoSelection effective = moveTool.ComputeEffectiveSelection(nodes, true);
                        g.AddCollection(effective, true);

                        // Reconnect the node to normal nodes
                        GoLink dragLink = new GoLink();

                        // According to root node settings link edges 
                        dragLink.AdjustingStyle = GoLinkAdjustingStyle.None;
                        // The summary link uses no point adjustment and routes around nodes.
                        dragLink.AvoidsNodes = true;

                        // More makes link edge even thicker
                        dragLink.Pen = new Pen(Brushes.Black, GetPenWidth(nodes.Count));

                        // Direction mirrors the original edges: child leaves had the hub as their
                        // source, so the link runs hub to aggregate, and parent leaves get
                        // aggregate to hub.
                        if (type == LeafType.Child)
                        {
                            if (node is GoEntityNode)
                            {
                                dragLink.FromPort = (node as GoEntityNode).Port;
                            }
                            else
                            {
                                // FirstPort returns null when the node has no ports, leaving this
                                // link end unset.
                                dragLink.FromPort = FirstPort(node.Ports);
                            }
                            dragLink.ToPort = g.Port;

                        }
                        else
                        {
                            if (node is GoEntityNode)
                            {
                                dragLink.ToPort = (node as GoEntityNode).Port;
                            }
                            else
                            {
                                dragLink.ToPort = FirstPort(node.Ports);
                            }
                            dragLink.FromPort = g.Port;
                        }
                        // The link is recorded on the aggregate as well as in the returned list.
                        g.CollapsedLink = dragLink;


                        g.Label.Visible = false;
                        g.UpdateLabel();

                        // Determine appropriate location of created group with regard to average 
                        // location of selected objects
                            float averageX = 0.0f, averageY = 0.0f;
                            // Members at (0,0), (10,0) and (20,30) put the aggregate's center at
                            // (10,10). A later layout may still move it.
                            foreach (GoObject go in nodes)
                            {
                                IGoNode temp_node = go as IGoNode;
                                averageX += temp_node.GoObject.Location.X;
                                averageY += temp_node.GoObject.Location.Y;
                            }
                            averageX /= nodes.Count;
                            averageY /= nodes.Count;
                            g.Center = new PointF(averageX, averageY);

                        // Collapse group
                        g.Collapse();

                        // Removing the grouped nodes leaves toAgg holding only the nodes that were
                        // not aggregated.
                        foreach (GoObject go in nodes)
                        {
                            toAgg.Remove(go);
                        }
                        nodes.Clear();

                        // Add collapsed link to the document too
                        collapsedLink.Add(dragLink);
                        sg.Add(g);
                    }
                }
                return true;
            }
           
            sg = null;
            collapsedLink = null;
            return false;
        }

        /// <summary>
        /// Step widths by group size: 1 up to 10 nodes, 3 for 11 to 25, 5 for 26 to 100, and 7
        /// above 100. A group of 30 gets width 5.
        /// </summary>
        private float GetPenWidth(int value)
        {
            float width = 1.0f;
            if (value > 10)
                width += 2.0f;
            if (value > 25)
                width += 2.0f;
            if (value > 100)
                width += 2.0f;
            return width;
        }

        /// <summary>
        /// Takes the node's first port. A node without ports throws, which fails the whole run.
        /// </summary>
        private IGoPort FindPort(IGoNode node)
        {
            IGoPort ret = null;
            foreach (IGoPort port in node.Ports)
            {
                ret = port;
                break;
            }
            if (ret == null)
                throw new Exception(String.Format("Cannot find a port for node {0}", node));
            return ret;

        }

        /// <summary>
        /// Same first-item scan as FindPort, but it returns null on an empty sequence instead of
        /// throwing.
        /// </summary>
        private IGoPort FirstPort(System.Collections.IEnumerable iEnumerable)
        {
            IGoPort ret =null;
            foreach (IGoPort port in iEnumerable)
            {
                ret = port;
                break;
            }
            return ret;
        }
        void Layout_Progress(object sender, GoLayoutProgressEventArgs e)
        {
            // This runs on the layout's thread, so the report is passed through the worker to
            // reach subscribers on the UI thread.
            BackgroundWorker worker = thread;
            // The field is copied to a local first, so a completion handler clearing it between
            // the check and the call cannot cause a null dereference. The fraction is truncated,
            // so 0.456 reports 45.
            if (worker != null)
                worker.ReportProgress((int)(e.Progress * 100), (string.IsNullOrEmpty(e.Message) ? TranslationDictionary.TranslateKey("m_PerformingLayout") : e.Message));
        }
        /// <summary>
        /// Every bit of the given option must be set, so a combined flag value matches only when
        /// all of its parts are present.
        /// </summary>
        private bool HasOption(GraphConverterOptions option)
        {
            return (this.Options & option) == option;
        }
        #endregion
        #region BackgroundWorker Implementation
        /// <summary>
        /// Only requests cancellation; DoWork stops at its next check, and a running layout is not
        /// interrupted.
        /// </summary>
        public void CancelAsync()
        {
            if (thread != null)
                thread.CancelAsync();
        }
        private INetwork inputNetwork = null;
        private GoDocument outputDocument = null;
        /// <summary>
        /// Non-null exactly while a run is in progress, from ConvertAsync until the end of the
        /// completion handler.
        /// </summary>
        private BackgroundWorker thread = null;
        private Exception error;
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only a worker that is still running is disposed, because a finished run has already
        /// cleared the field.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(thread != null)
                this.thread.Dispose();
        }

        #endregion
    }
}
