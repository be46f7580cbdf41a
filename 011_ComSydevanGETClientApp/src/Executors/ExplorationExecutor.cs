using System.Collections.Generic;
using System.ComponentModel;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.ClientApp.GoComponents;
using Com.Sydevan.GET.ClientApp.Windows.GenericGraph;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.Utilities;

namespace Com.Sydevan.GET.ClientApp.Executors
{
    /// <summary>
    /// Exploration Executor: the surroundings of the items along the relations chosen in the
    /// parameters ("rel=A+B"), through the first or the second service call.
    /// </summary>
    public class ExplorationExecutor : ExecutorBase
    {
        private readonly string relationships;
        private readonly bool v2;

        /// <summary>
        /// Executor constructor
        /// </summary>
        /// <param name="parentForm">The parent form</param>
        /// <param name="items">The items to explore from</param>
        /// <param name="relationships">Relations to follow ("A+B"); null takes the "rel" parameter</param>
        /// <param name="converter">Output graph converter</param>
        /// <param name="parms">Exploration parameters</param>
        /// <param name="defaultprops">Default properties to load</param>
        /// <param name="v2">Whether the second version of the service is called</param>
        public ExplorationExecutor(System.Windows.Forms.Form parentForm, BOList items, string relationships,
                                   IGraphConverter converter, string parms, IDictionary<BODef, BOPropertyDef> defaultprops, bool v2)
            : base(parentForm, items, new ExplorationGraphParametersControl(parms), converter, defaultprops)
        {
            this.relationships = relationships;
            this.v2 = v2;
        }

        /// <summary>
        /// The surroundings of several items are read at once
        /// </summary>
        public override bool SupportsMultipleItems
        {
            get { return true; }
        }

        /// <summary>
        /// Executes the query
        /// </summary>
        /// <param name="sender">The background worker calling this method</param>
        /// <param name="e">Standard argument</param>
        public override void BackgroundProcess(object sender, DoWorkEventArgs e)
        {
            string parms = this.ParameterString;
            string rels = this.relationships ?? new Parameters(parms, ';', "=")["rel"];
            BONetwork<BOEntity> network;
            MessagingError err = Messaging.LoadSurroundings(this.Items, rels, parms, out network, this.v2);
            if (err.Status != ResponseStatus.OK) throw new MessagingErrorWrappedException(err);

            NetworkExecutorHelper.PostProcessNetwork(sender as BackgroundWorker, network);
            e.Result = network;
        }
    }
}
