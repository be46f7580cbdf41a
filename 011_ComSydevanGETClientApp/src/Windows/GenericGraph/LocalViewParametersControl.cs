/*
 * Edits the depth and maxnodes entries of a graph parameter set. The string constructor loads the
 * parameters into the base class and sets both controls from them, and each control's change
 * handler writes its value back through Parameters.Change.
 */
using System;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.Windows.GenericGraph
{
    public sealed partial class LocalViewParametersControl : GraphParametersControl
    {
        public LocalViewParametersControl()
        {
            InitializeComponent();
            Translate();
        }
        public LocalViewParametersControl(string parms) : this()
        {
            base.ParameterString = parms;
            // The depth items are 2, 3 and 4 in sorted order, so index = depth - 2; for example,
            // depth 3 gives index 1. A depth outside 2..4 makes SelectedIndex throw, and setting
            // it fires the change handler below.
            cbGraphDepth.SelectedIndex = int.Parse(base.Parameters["depth"]) - 2;
            udMaxNodes.Value = Decimal.Parse(base.Parameters["maxnodes"]);
        }

        /// <summary>
        /// Overrides the on parameter changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnParameterChanged( object sender, EventArgs e )
        {
            base.OnParameterChanged( sender, e );
        }
        private void udMaxNodes_ValueChanged( object sender, EventArgs e )
        {
            base.Parameters.Change( "maxnodes", udMaxNodes.Value.ToString() );
        }

        private void cbGraphDepth_SelectedIndexChanged( object sender, EventArgs e )
        {
            base.Parameters.Change( "depth", cbGraphDepth.SelectedItem.ToString() );
        }
    }
}
