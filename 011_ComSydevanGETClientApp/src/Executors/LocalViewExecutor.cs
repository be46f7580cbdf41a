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
    /// Local view Executor: the network of legal links around one entity, as deep and as large as
    /// the parameters say ("depth=2;maxnodes=100").
    /// </summary>
    public class LocalViewExecutor : ExecutorBase
    {
        /// <summary>
        /// The parameters used when the task gives none.
        /// </summary>
        private const string DefaultParameters = "depth=2;maxnodes=100";

        /// <summary>
        /// Executor constructor
        /// </summary>
        /// <param name="parentForm">The parent form</param>
        /// <param name="items">The center of the view (the first item is used)</param>
        /// <param name="parms">Depth and maximum number of nodes</param>
        /// <param name="converter">Output graph converter</param>
        /// <param name="defaultprops">Default properties to load</param>
        public LocalViewExecutor(System.Windows.Forms.Form parentForm, BOList items, string parms,
                                 IGraphConverter converter, IDictionary<BODef, BOPropertyDef> defaultprops)
            : base(parentForm, items, new LocalViewParametersControl(string.IsNullOrEmpty(parms) ? DefaultParameters : parms), converter, defaultprops)
        {
        }

        /// <summary>
        /// A local view has one center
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
            Parameters p = new Parameters(this.ParameterString, ';', "=");
            BONetwork<BOEntity> network;
            MessagingError err = Messaging.LoadLocalView(this.Items[0].ID, int.Parse(p["depth"]), int.Parse(p["maxnodes"]), out network);
            if (err.Status != ResponseStatus.OK) throw new MessagingErrorWrappedException(err);

            NetworkExecutorHelper.PostProcessNetwork(sender as BackgroundWorker, network);
            e.Result = network;
        }
    }
}
