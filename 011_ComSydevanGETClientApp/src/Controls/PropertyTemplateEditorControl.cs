/*
 * Shows the properties of Type as a checkbox tree, with a bar above it: a type combo (visible only
 * with EnableTypeChanges), a template combo, Save and Delete. Changing Type or TemplateFile
 * reloads the template names for that type through RefreshTemplates. The bar stays disabled until
 * both are set. Picking a template replaces the ticked set with the stored one. Save stores the
 * ticked properties under the trimmed name in the box, and Delete removes that name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Com.BelroNex.Elements;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// Lets the user tick the properties of a business type, and keep or reuse a ticked set as a
    /// named template of the PropertyTemplateFile: choosing a template ticks its properties,
    /// Save stores the ticked ones under the name typed in the box, Delete removes the template.
    /// With EnableTypeChanges, the type itself can be chosen among the dictionary's entities.
    /// </summary>
    public class PropertyTemplateEditorControl : GETUserControl
    {
        private readonly ComboBox comboTypes;
        private readonly ComboBox comboTemplates;
        private readonly Button btnSave;
        private readonly Button btnDelete;
        private readonly PropertyTreeControl treeProperties;
        private PropertyTemplateFile templateFile;
        private bool enableTypeChanges;

        public PropertyTemplateEditorControl()
        {
            treeProperties = new PropertyTreeControl();
            treeProperties.UseCheckBoxes = true;
            treeProperties.Dock = DockStyle.Fill;

            FlowLayoutPanel bar = new FlowLayoutPanel();
            bar.Dock = DockStyle.Top;
            bar.AutoSize = true;
            bar.WrapContents = false;

            comboTypes = new ComboBox();
            comboTypes.DropDownStyle = ComboBoxStyle.DropDownList;
            comboTypes.Visible = false;
            // The combo items are ComboBoxElement wrappers whose Value holds the BODef. Assigning
            // Type also reloads the templates.
            comboTypes.SelectionChangeCommitted += (s, e) => Type = (BODef)((ComboBoxElement)comboTypes.SelectedItem).Value;

            comboTemplates = new ComboBox();
            comboTemplates.Width = 180;
            // SelectionChangeCommitted fires only for a user's pick, not when the list is cleared
            // or its text is set from code, as SaveTemplate does.
            comboTemplates.SelectionChangeCommitted += (s, e) => ApplyTemplate((string)comboTemplates.SelectedItem);

            btnSave = new Button();
            btnSave.Text = "m_SaveTemplate";
            btnSave.AutoSize = true;
            // The name is trimmed, so " A " saves as "A", and a name of only spaces becomes empty
            // and is ignored.
            btnSave.Click += (s, e) => SaveTemplate(comboTemplates.Text.Trim());

            btnDelete = new Button();
            btnDelete.Text = "m_DeleteTemplate";
            btnDelete.AutoSize = true;
            btnDelete.Click += (s, e) => DeleteTemplate(comboTemplates.Text.Trim());

            bar.Controls.AddRange(new Control[] { comboTypes, comboTemplates, btnSave, btnDelete });
            // The Fill tree is added before the Top bar, so the bar is docked first and the tree
            // fills the space below it.
            Controls.Add(treeProperties);
            Controls.Add(bar);
            RefreshTemplates();
        }

        /// <summary>
        /// The business type whose properties are shown.
        /// </summary>
        [Browsable(false)]
        public BODef Type
        {
            get { return treeProperties.Definition; }
            set
            {
                treeProperties.Definition = value;
                RefreshTemplates();
            }
        }

        [Browsable(false)]
        public PropertyTemplateFile TemplateFile
        {
            get { return templateFile; }
            set
            {
                templateFile = value;
                RefreshTemplates();
            }
        }

        [DefaultValue(false)]
        public bool EnableTypeChanges
        {
            get { return enableTypeChanges; }
            set
            {
                enableTypeChanges = value;
                comboTypes.Visible = value;
                // The list is filled only once, and only once the dictionary exists, so turning
                // the option off and on again does not add duplicates.
                if (value && comboTypes.Items.Count == 0 && BODictionary.Instance != null)
                {
                    foreach (BOEntityDef def in BODictionary.EntityTypes)
                        comboTypes.Items.Add(new ComboBoxElement(_T("m_entity_" + def.Name), def));
                }
            }
        }

        public VisibilityEnum PropertiesVisibility
        {
            get { return treeProperties.PropertiesVisibility; }
            set { treeProperties.PropertiesVisibility = value; }
        }

        /// <summary>
        /// The ticked properties.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<BOPropertyDef> Properties
        {
            // ToList takes a snapshot, so later ticks in the tree do not change a sequence already
            // handed out.
            get { return treeProperties.CheckedProperties.ToList(); }
        }

        private void RefreshTemplates()
        {
            comboTemplates.Items.Clear();
            // Both a template file and a type are needed. The handlers below use templateFile and
            // Type without checking, relying on the bar being disabled otherwise.
            bool usable = templateFile != null && Type != null;
            comboTemplates.Enabled = btnSave.Enabled = btnDelete.Enabled = usable;
            if (usable)
                comboTemplates.Items.AddRange(templateFile.GetTemplatesFor(Type).Cast<object>().ToArray());
        }

        private void ApplyTemplate(string name)
        {
            if (!string.IsNullOrEmpty(name))
                treeProperties.CheckedProperties = templateFile.GetPropertiesFor(Type, name).ToList();
        }

        private void SaveTemplate(string name)
        {
            if (string.IsNullOrEmpty(name))
                return;
            templateFile.SetPropertiesFor(Type, name, Properties);
            // The list is reloaded so a new name appears, then the saved name is put back in the
            // box as the current template.
            RefreshTemplates();
            comboTemplates.Text = name;
        }

        private void DeleteTemplate(string name)
        {
            // The list is reloaded only when the file reports that the template was removed; an
            // unknown name changes nothing.
            if (!string.IsNullOrEmpty(name) && templateFile.DeletePropertiesFor(Type, name))
                RefreshTemplates();
        }
    }
}
