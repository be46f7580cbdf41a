/*
 * Hosts a PropertyPickerControl in a ToolStrip, passing its definition and selected property
 * straight through and relaying its selection event as PropertySelected. The relay is hooked when
 * the base class subscribes control events and unhooked when it unsubscribes.
 */
namespace Com.Sydevan.GET.ClientApp.Controls.Filters
{
    using System;
    using System.Windows.Forms;

    using Com.Sydevan.GET.BusinessLayer.Dictionary;

    internal class ToolStripPropertyPicker : ToolStripControlHost
    {
        public event EventHandler PropertySelected;
        
        public ToolStripPropertyPicker() : base(new PropertyPickerControl())
        {
            Padding = new Padding(0);
        }

        public BOPropertyDef SelectedProperty
        {
            get { return Picker.SelectedProperty; }
            set { Picker.SelectedProperty = value; }
        }

        private PropertyPickerControl Picker { get { return (Control as PropertyPickerControl); } }

        public BODef Definition
        {
            get { return Picker.Definition; }
            set {Picker.Definition = value;}
        }

        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);

            ((control as PropertyPickerControl)).evtPropertySelected += new EventHandler(ToolStripPropertyPicker_evtPropertySelected);
        }

        /// <summary>
        /// A new delegate over the same instance method equals the one added, so this removal
        /// detaches the earlier handler.
        /// </summary>
        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);

            ((control as PropertyPickerControl)).evtPropertySelected -= new EventHandler(ToolStripPropertyPicker_evtPropertySelected);

        }

        /// <summary>
        /// Re-raises with this item as sender, so listeners get the tool strip item, not the inner
        /// picker; the null check skips the call when nobody subscribed.
        /// </summary>
        protected void ToolStripPropertyPicker_evtPropertySelected(object sender, EventArgs e)
        {
            if (PropertySelected != null)
            {
                PropertySelected(this, new EventArgs());
            }
        }



    }
}
