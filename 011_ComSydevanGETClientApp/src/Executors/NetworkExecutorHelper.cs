using System.ComponentModel;
using System.Collections.Generic;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Comparers;
using Com.Sydevan.GET.ClientApp.Windows.GenericGraph;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientApp.GoComponents;

namespace Com.Sydevan.GET.ClientApp.Executors
{
    /// <summary>
    /// Executor Helper
    /// </summary>
    public class NetworkExecutorHelper
    {
        #region Private methods

        /// <summary>
		/// Post process network before drawing: collecting info on inside nodes and edges to fill in the entities and relations
		/// </summary>
		/// <param name="network">BONetwork result</param>
		public static void PostProcessNetwork(BackgroundWorker worker, BONetwork<BOEntity> network)
		{
			// Groups every inside node and edge payload by its type definition, so each type is
			// loaded with a single LoadBOs call instead of one call per object.
			Dictionary<BODef, List<BO>> boTypeDictionary = new Dictionary<BODef, List<BO>>();
			int p = 0;
			// The shared counter spans nodes then edges, so one progress bar runs from 0 to 100
			// across both loops. A network with no inside nodes and no edges never enters either
			// loop, so the zero total is not divided by.
			int total = network.InsideEdgesCount + network.InsideNodesCount;
			foreach (BONode<BOEntity> insideNode in network.InsideNodes)
			{
				p++;
				worker.ReportProgress(p * 100 / total);
				if (!boTypeDictionary.ContainsKey(insideNode.Data.Type))
				{
					boTypeDictionary.Add(insideNode.Data.Type, new List<BO>());
				}
				boTypeDictionary[insideNode.Data.Type].Add(insideNode.Data);
			}
			foreach (BOEdge<BORelation> insideEdge in network.InsideEdges)
			{
				p++;
				worker.ReportProgress(p * 100 / total);
				if (!boTypeDictionary.ContainsKey(insideEdge.Data.Type))
				{
					boTypeDictionary.Add(insideEdge.Data.Type, new List<BO>());
				}
				boTypeDictionary[insideEdge.Data.Type].Add(insideEdge.Data);
			}
			
			// The progress restarts for the loading phase. With three types, the reports are 33,
			// 66 and 100.
			p = 0;
			total = boTypeDictionary.Count;
			foreach (BODef type in boTypeDictionary.Keys)
			{
				p++;
				worker.ReportProgress(100 * p / total, string.Format(_T("m_LoadingEntities"), _T(string.Format("m_{0}_p", type.Name))));
				BOList boList = new BOList(boTypeDictionary[type]);
				// Each type loads its own default columns from the user settings, looked up by the
				// type name.
				var columnsList = new List<BOPropertyDef>(UserSettings.DefaultColumnsFor(type.Name).Values);
				MessagingError err = Messaging.LoadBOs(boList, columnsList);
				// MaxRecords counts as success here, so a load that hit the record limit still
				// goes on to draw the network.
				if (err.Status != ResponseStatus.OK && err.Status != ResponseStatus.MaxRecords) throw new MessagingErrorWrappedException(err);
			}
		}

		private static string _T(string key)
		{
			return TranslationDictionary.TranslateKey(key);
		}

        #endregion Private methods
    }

	/// <summary>
	/// Shortest Path Executor
	/// </summary>
	public class ShortestPathExecutor : ExecutorBase
	{
		private string pathExpr = string.Empty;
		
		/// <summary>
		/// Executor constructor
		/// </summary>
		/// <param name="parentForm">The parent form</param>
		/// <param name="entryPoint">The source</param>
		/// <param name="pathExpr">The path expression</param>
		/// <param name="parms">Path resolution parameters</param>
		/// <param name="converter">Output graph converter</param>
		/// <param name="defaultprops">Default properties to load</param>
		public ShortestPathExecutor(System.Windows.Forms.Form parentForm, BO entryPoint, string pathExpr, 
		                            string parms, IGraphConverter converter, IDictionary<BODef,BOPropertyDef> defaultprops)
			: base(parentForm, new BOList(entryPoint), new ShortestPathParametersControl(parms), converter, defaultprops)
		{
			this.pathExpr = pathExpr;
		}

		/// <summary>
		/// The path expression used to resolve this query
		/// </summary>
		public string PathExpression { get { return pathExpr; } }
        
		/// <summary>
		/// Gets the origin of this query (since in here it is assumed it only has one item), it is, item[0], if not empty
		/// </summary>
		private BOEntity Origin
		{
			get
			{
				// An empty item list gives null rather than throwing, so callers must check for
				// null before use.
				if (this.Items.Count == 0) return null;
				return this.Items[0] as BOEntity;
			}
		}
		
		/// <summary>
		/// Querying a shortest path does not support multiple entry points
		/// </summary>
		public override bool SupportsMultipleItems
		{
			get { return false; }
		}

		/// <summary>
		/// Executes the query
		/// </summary>
		/// <param name="sender">The background worker calling this method</param>
		/// <param name="e">Standard argument</param>
		public override void BackgroundProcess(object sender, DoWorkEventArgs e)
		{
			// Parse path expression
			List<Path> paths = new List<Path>(Path.CreatePaths(PathExpression));
			// Only the first parsed path is taken, and CreatePaths must yield at least one, or
			// indexing throws.
			Path path0 = paths[0];

			// Query path
			BONetwork<BOEntity> network;
			// Items[0] is used directly, which relies on the executor being built with exactly one
			// entry point, as the constructor and SupportsMultipleItems require.
			MessagingError err = Messaging.LoadPath(this.Items[0], PathExpression, false, ParameterString, out network);
			if (err.Status != ResponseStatus.OK) throw new MessagingErrorWrappedException(err);
			
			// Preload project item if needed
			if (this.Origin != null && this.Origin.Type.Name == MessagingSettings.DefaultProjectEntityName)
			{
				// New IDs start above the current maxima so that the added nodes and edges never
				// clash with the IDs the server returned.
				int nextNodeID = network.MaxInsideNodeID + 1;
				int nextEdgeID = network.MaxInsideEdgeID + 1;
				// The project may be missing from the path result, so it is added as a node to
				// give its beneficiary relations an end to attach to.
				var node = network.FindInsideNodeByData(this.Origin) as BONode<BOEntity>;
				if (node == null)
				{
					node = new BONode<BOEntity>(nextNodeID++, this.Origin);
					network.Add(node);
				}
				
				// Beneficiary
				BORelationDef relDef = BODictionary.GetRelationDef(MessagingSettings.DefaultBeneficiaryRelationName);
				// The columns for the far end come from whichever role the project does not play
				// in the relation.
				var myRole = relDef.WhichRole(this.Origin.Type);
				var destColumns = new System.Collections.Generic.List<BOPropertyDef>(UserSettings.DefaultColumnsFor(relDef.Name).Values);
				var sourceColumns = new System.Collections.Generic.List<BOPropertyDef>(UserSettings.DefaultColumnsFor(relDef.GetEntityDef(myRole == BORole.Client ? BORole.Supplier : BORole.Client).Name).Values);
				
				var relations = Messaging.GetNeighbours(relDef, this.Origin, myRole, destColumns, sourceColumns, true, out err);
				// The sort runs before the error check, so relations must be non-null even when
				// the call failed.
				relations.Sort(new BORelationComparer(relDef, Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters.SortDirection.Ascending));
				
				if (err.Status != ResponseStatus.OK) throw new MessagingErrorWrappedException(err);
				
				foreach (BORelation rel in relations)
				{
					var sourceNode = network.FindInsideNodeByData(rel.SourceEntity);
					var destNode   = network.FindInsideNodeByData(rel.DestEntity);
					// A relation is kept only when both of its entities are already in the
					// network, so this step adds edges but never nodes.
					if (sourceNode == null || destNode == null) continue;
					
					var edge = network.FindInsideEdgeByNodes(sourceNode, destNode);
					// A second relation between the same pair of nodes is folded into the existing
					// edge as sub-data rather than drawn as a parallel edge.
					if (edge == null)
					{
						edge = new BOEdge<BORelation>(nextEdgeID++, rel, sourceNode, destNode, true, System.Convert.ToSingle(rel.Weight));
						network.Add(edge);
					}
					else
					{
						edge.AddSubData(rel);
					}
				}
			}
			
			// Pre process network
			NetworkExecutorHelper.PostProcessNetwork(sender as BackgroundWorker, network);

			// Return the result
			(e).Result = network;
		}
	}
}
