/*
 * A borderless popup that shows a property tree for a business-object definition and reports
 * either one double-clicked property or a set of checked ones. The constructors pass filters and
 * the definition to the tree. A mouse hook, when it can be installed, cancels and closes the popup
 * on clicks outside it. The width is set on load from the tree's content. Closing or hiding
 * releases the hook.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    sealed partial class PropertyPickerPopup : Form
    {
        public event EventHandler CheckedItemsChanged;
        public event EventHandler SelectedItemsChanged;

        private BOPropertyDef _selected = null;
        public BOPropertyDef SelectedProperty
        {
            get { return _selected; }
        }

        private UserActivityHook hook;
        private bool hideOnClose;
        public bool HideOnClose
        {
            set { this.hideOnClose = value; }
            get { return this.hideOnClose; }
        }

        public bool UseCheckBoxes
        {
            get
            {
                return treeProperties.UseCheckBoxes;
            }
            set
            {
                treeProperties.UseCheckBoxes = value;
            }
        }

        public IEnumerable<BOPropertyDef> CheckedProperties
        {
            get
            {
                return treeProperties.CheckedProperties;
            }
            set
            {
                treeProperties.CheckedProperties = value;
            }
        }

        public PropertyPickerPopup()
        {
            InitializeComponent();

            picClose.Visible = true;

            // Default lower bound for the width applied in OnLoad; callers may change it before
            // the form loads.
            MinWith = 400;

            // If the hook cannot be created, hook stays null, and the popup then closes only via
            // the close button or a double-click.
            try
            {
                hook = new UserActivityHook(true, false);
                hook.OnMouseActivity += new MouseEventHandler(hook_OnMouseActivity);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // No permission
            }
        }

        /// <summary>
        /// Converts the hook's point into client coordinates. Only events with a mouse button
        /// outside the client area cancel and close; plain movement is ignored.
        /// </summary>
        private void hook_OnMouseActivity(object sender, MouseEventArgs e)
        {
            Point p = PointToClient(e.Location);
            if (!ClientRectangle.Contains(p))
            {
                if (e.Button != MouseButtons.None)
                {
                    DialogResult = DialogResult.Cancel;
                    this.Close();
                }
            }
        }

        public PropertyPickerPopup(BODef definition) : this()
        {
            treeProperties.TypeDefinitionFilter = null;
            treeProperties.Definition = definition; 
        }

        public PropertyPickerPopup(BODef definition, bool indexedonly) : this()
        {
            treeProperties.TypeDefinitionFilter = null;
            treeProperties.IndexedPropertiesOnly = indexedonly;
            treeProperties.Definition = definition;
        }

        public PropertyPickerPopup(BODef definition, BOTypeDef filtertype) : this()
        {
            treeProperties.TypeDefinitionFilter = filtertype;
            treeProperties.Definition = definition;
            treeProperties.ExclusionRegEx = null;
        }

        public PropertyPickerPopup(BODef definition, BOTypeDef filtertype, bool indexedonly, VisibilityEnum visibility, string exRegex = null) : this()
        {
            treeProperties.TypeDefinitionFilter = filtertype;
            treeProperties.IndexedPropertiesOnly = indexedonly;
            treeProperties.ExclusionRegEx = exRegex;
            treeProperties.Definition = definition;
        }

        public PropertyPickerPopup(BODef definition, ICollection<BOPropertyDef> onlythese) : this()
        {
            treeProperties.OlnyTheseProperties = onlythese;
            treeProperties.ExclusionRegEx = null;
            treeProperties.Definition = definition;
        }

        public int MinWith { get; set; }

        /// <summary>
        /// Closes with OK but a null selection, so callers must check SelectedProperty rather than
        /// DialogResult alone.
        /// </summary>
        private void CloseButtonClicked(object sender, EventArgs e)
        {
            _selected = null;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void PropertyDoubleClickedInTree(object sender, PropertyTreeControl.PropertyEventArgs e)
        {
            _selected = e.PropertyDef;
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The tree's optimal width plus 30 is used unless it is below MinWith. For example,
            // 300 gives max(400, 330) = 400, while 500 gives 530.
            this.Width = Math.Max(MinWith, this.treeProperties.ComputeOptimalWidth() + 30);
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Cancelling the close keeps the form and its tree state for reuse, and it is only
            // hidden.
            if (this.HideOnClose)
            {
                e.Cancel = true;
                Hide();
            }

            // Runs whether the form is closed or only hidden, so a hidden popup no longer reacts
            // to outside clicks. Removing a new delegate works because delegates compare equal by
            // target and method.
            if (this.hook != null)
            {
                try
                {
                    hook.OnMouseActivity -= new MouseEventHandler(hook_OnMouseActivity);
                    hook.Stop();
                    hook.Dispose();
                }
                catch (Exception)
                {

                }
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// The designer wires this handler to both the checked and unchecked events, so
        /// CheckedItemsChanged fires on either change; read CheckedProperties for the current set.
        /// </summary>
        private void treeProperties_evtPropertyChecked(object sender, PropertyTreeControl.PropertyEventArgs e)
        {
            if (CheckedItemsChanged != null)
                CheckedItemsChanged(this, new EventArgs());
        }
    }
}
