/*
 * Hosts an EnumMultipleSelectionControl in a ToolStrip, passing its type definition and selected
 * values straight through.
 */
namespace Com.Sydevan.GET.ClientApp.Controls.Filters
{
    using System;
    using System.Collections.Generic;
  
    using System.Windows.Forms;
    using Com.Sydevan.GET.BusinessLayer.Dictionary;

    internal class ToolStripEnumMultipleSelection : ToolStripControlHost
    {


        /// <summary>
        /// The base constructor gets a new EnumMultipleSelectionControl, and zero padding lets it
        /// fill the item.
        /// </summary>
        public ToolStripEnumMultipleSelection() : base (new EnumMultipleSelectionControl())
        {
            Padding = new Padding(0);
          
        }

        private EnumMultipleSelectionControl Selector
        {
            // The constructor always hosts an EnumMultipleSelectionControl, so this as-cast
            // returns that inner control for the pass-through properties.
            get { return (Control as EnumMultipleSelectionControl); }
        }
      
        public ICollection<Object> SelectedValues
        {
            get { return Selector.SelectedValues; }
        }
        
        public BOTypeDef Type
        {
            get { return Selector.TypeDef; }
            set { Selector.TypeDef = value; }
        }
      
        /// <summary>
        /// Only the base subscriptions run, so no events from the inner control are forwarded.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);

        }

    }
}
