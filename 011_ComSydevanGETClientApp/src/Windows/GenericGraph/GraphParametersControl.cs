using System;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.Utilities;

namespace Com.Sydevan.GET.ClientApp.Windows.GenericGraph
{
    /// <summary>
    /// Base of the parameter panels of the generic graph window (local view, shortest path,
    /// exploration). The parameters are kept as "name=value" pairs separated by ';', which is the
    /// string an executor sends with its query; the window that hosts the panel is its owner.
    /// </summary>
    public class GraphParametersControl : GETUserControl, IGraphParametersProvider
    {
        private Parameters parameters = new Parameters(null, ';', "=");

        /// <summary>
        /// Raised when the whole parameter string is replaced.
        /// </summary>
        public event EventHandler ParameterChanged;

        /// <summary>
        /// The graph window showing this panel, null until the window takes it.
        /// </summary>
        public GenericGraphWindow OwnerGraphWindow { get; set; }

        /// <summary>
        /// The parsed parameters; a panel changes one value through Parameters.Change.
        /// </summary>
        protected Parameters Parameters
        {
            get { return this.parameters; }
        }

        public string ParameterString
        {
            get { return this.parameters.ToString(); }
            set
            {
                this.parameters = new Parameters(value, ';', "=");
                this.OnParameterChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnParameterChanged(object sender, EventArgs e)
        {
            if (this.ParameterChanged != null)
            {
                this.ParameterChanged(this, e);
            }
        }
    }
}
