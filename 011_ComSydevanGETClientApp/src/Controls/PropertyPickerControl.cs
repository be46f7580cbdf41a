/*
 * Shows the property chosen from Definition in a one-line label, with a clear button that is
 * visible only while something is chosen. A click on the label opens PropertyPickerPopup modally
 * just below the control. The popup is built from OnlyTheseProperties when that is set, otherwise
 * from the type, indexed, visibility and regex filters. Both a pick confirmed with OK and the
 * clear button go through Choose, which updates SelectedProperty and then raises
 * evtPropertySelected. Setting SelectedProperty from code only refreshes the display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// Shows the chosen property of a business definition; a click opens the PropertyPickerPopup
    /// (with the filters set here) below the control, and the small button clears the choice.
    /// Each choice or clearing raises evtPropertySelected.
    /// </summary>
    public class PropertyPickerControl : GETUserControl
    {
        private readonly Label lblProperty;
        private readonly Button btnClear;
        private BODef definition;
        private BOPropertyDef selected;
        private bool useNoneAsDefaultText;

        public event EventHandler evtPropertySelected;

        public PropertyPickerControl()
        {
            // This is set here because it carries no DefaultValue attribute: by default every
            // property is offered.
            PropertiesVisibility = VisibilityEnum.All;
            Height = 21;
            // A field one line high, even where its caller docks it in a taller cell.
            MaximumSize = new Size(0, Height);

            btnClear = new Button();
            btnClear.Text = "x";
            btnClear.Width = 21;
            btnClear.Dock = DockStyle.Right;
            btnClear.FlatStyle = FlatStyle.Flat;
            // Clearing raises evtPropertySelected too, with SelectedProperty now null.
            btnClear.Click += (s, e) => Choose(null);

            lblProperty = new Label();
            lblProperty.Dock = DockStyle.Fill;
            lblProperty.BorderStyle = BorderStyle.FixedSingle;
            lblProperty.BackColor = SystemColors.Window;
            lblProperty.TextAlign = ContentAlignment.MiddleLeft;
            lblProperty.Cursor = Cursors.Hand;
            lblProperty.Click += (s, e) => ShowPopup();

            // The Fill label is added before the Right-docked button, so the button is laid out
            // first. It takes its 21 pixels on the right and the label fills the rest.
            Controls.Add(lblProperty);
            Controls.Add(btnClear);
            // With nothing chosen yet, this leaves the label empty and hides the clear button.
            RefreshText();
        }

        public PropertyPickerControl(BODef definition, bool indexedonly)
            : this()
        {
            this.definition = definition;
            // The indexed filter applies only while OnlyTheseProperties stays null.
            IndexedPropertiesOnly = indexedonly;
        }

        [DefaultValue(null)]
        public BODef Definition
        {
            get { return definition; }
            set { definition = value; }
        }

        /// <summary>
        /// The chosen property; setting it raises no event.
        /// </summary>
        [DefaultValue(null)]
        public BOPropertyDef SelectedProperty
        {
            get { return selected; }
            set
            {
                selected = value;
                RefreshText();
            }
        }

        [DefaultValue(null)]
        public string ExclusionRegEx { get; set; }

        [DefaultValue(false)]
        public bool IndexedPropertiesOnly { get; set; }

        /// <summary>
        /// When set, the popup offers these properties only.
        /// </summary>
        [DefaultValue(null)]
        public ICollection<BOPropertyDef> OnlyTheseProperties { get; set; }

        [DefaultValue(null)]
        public BOTypeDef TypeDefinitionFilter { get; set; }

        public VisibilityEnum PropertiesVisibility { get; set; }

        [DefaultValue(0)]
        public int PopUpMinWidth { get; set; }

        /// <summary>
        /// Shows "m_None" rather than an empty text while no property is chosen.
        /// </summary>
        [DefaultValue(false)]
        public bool UseNoneAsDefaultText
        {
            get { return useNoneAsDefaultText; }
            set
            {
                useNoneAsDefaultText = value;
                RefreshText();
            }
        }

        private void RefreshText()
        {
            // Without a Title, the text is looked up by key: a property named "Status" shows
            // _T("m_property_Status").
            if (selected != null)
                lblProperty.Text = string.IsNullOrEmpty(selected.Title) ? _T("m_property_" + selected.Name) : _T(selected.Title);
            else
                lblProperty.Text = useNoneAsDefaultText ? _T("m_None") : string.Empty;
            btnClear.Visible = selected != null;
        }

        private void ShowPopup()
        {
            // Without a definition there is nothing to list. A disabled control ignores clicks.
            if (definition == null || !Enabled)
                return;
            // OnlyTheseProperties takes precedence: when it is set, the filter properties are not
            // passed to the popup at all.
            using (PropertyPickerPopup popup = OnlyTheseProperties != null
                ? new PropertyPickerPopup(definition, OnlyTheseProperties)
                : new PropertyPickerPopup(definition, TypeDefinitionFilter, IndexedPropertiesOnly, PropertiesVisibility, ExclusionRegEx))
            {
                popup.StartPosition = FormStartPosition.Manual;
                // PointToScreen places the popup at the control's bottom-left corner in screen
                // coordinates. A control at screen (100, 200) with height 21 opens the popup at
                // (100, 221).
                popup.Location = PointToScreen(new Point(0, Height));
                // Zero or a negative value leaves the popup's own width.
                if (PopUpMinWidth > 0)
                    popup.MinWith = PopUpMinWidth;
                // Cancel, or OK with no property, leaves the current choice unchanged and raises
                // no event.
                if (popup.ShowDialog(this) == DialogResult.OK && popup.SelectedProperty != null)
                    Choose(popup.SelectedProperty);
            }
        }

        private void Choose(BOPropertyDef prop)
        {
            // The choice goes through the property so the text and the clear button are updated
            // before event handlers run.
            SelectedProperty = prop;
            if (evtPropertySelected != null)
                evtPropertySelected(this, EventArgs.Empty);
        }
    }
}
