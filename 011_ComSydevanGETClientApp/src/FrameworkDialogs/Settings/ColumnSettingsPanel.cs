/*
 * Lets the user pick, for each entity or relation type, an ordered list of properties for one of
 * three targets (table columns, SE window, graph indicators) and stores it in UserSettings.
 * cbTargetFunction sets _mode and ResetAll clears the panel. Choosing an entry in comboEntityList
 * loads that type's saved list into listActiveProperties, and treeProperties shows the type's
 * properties to add. Edits (add, move, remove, separator) call CommitChanges, which writes the
 * whole list back for _lastDefUsed under _mode. The list is also committed before switching type
 * or target and when the panel loses focus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.BelroNex.Elements;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Settings
{
    public sealed partial class ColumnSettingsPanel : Com.Sydevan.GET.ClientApp.Config.SettingsPanel
    {
        /// <summary>
        /// The mode combo must be filled and given a selection before ResetAll, because ResetAll
        /// reads its SelectedItem and uses .Value without a null check. The handler is attached
        /// only after SelectedIndex = 0, so the initial selection does not trigger a commit and
        /// reset.
        /// </summary>
        public ColumnSettingsPanel() : base()
        {
            InitializeComponent();
            Translate();
            treeProperties.PropertiesVisibility = VisibilityEnum.Customizable;

            cbTargetFunction.Items.Clear();
            // Enum.GetNames lists names in order of value, so index 0 is TableColumns and is the
            // default target. Each entry's text is the translation of a key such as
            // "m_ColPick_SEWindow".
            foreach (String val in Enum.GetNames(typeof(AlterModeEnum)))
            {
                AlterModeEnum enumVal = (AlterModeEnum)Enum.Parse(typeof(AlterModeEnum), val);
                cbTargetFunction.Items.Add(new ComboBoxElement<AlterModeEnum>(enumVal, _T(string.Format("m_ColPick_{0}", val))));
            }
            cbTargetFunction.SelectedIndex = 0;
            cbTargetFunction.SelectedIndexChanged += new EventHandler(cbTargetFunction_SelectedIndexChanged);

            ResetAll();
            tlMain.SetColumnSpan(ulCustomize, 3);
            tlMain.SetColumnSpan(labelMode, 3);
            FormScaleHelper.ApplyScale(this, new SizeF(96f, 96f), AutoScaleMode.Dpi);
        }

        /// <summary>
        /// CommitChanges runs while _mode still holds the previous target, so pending edits are
        /// saved there before ResetAll reads the new mode.
        /// </summary>
        void cbTargetFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.CommitChanges();
            this.ResetAll();
        }

        #region COMBOBOXES

        /// <summary>
        /// On first show populates the entity combobox, afterwards
        /// restores the last selected entity
        /// </summary>
        private void ColumnSettingsPanel_VisibleChanged(object sender, EventArgs e)
        {
            // _loaded keeps RefreshPanel to the first show, since calling it again would add every
            // entity a second time. Later shows only reselect the remembered combo entry.
            if (Visible)
            {
                if (!_loaded)
                {
                    RefreshPanel();
                    _loaded = true;
                }
                else
                {
                    comboEntityList.SelectedItem = _currentComboBoxElement;
                }
            }
        }

        /// <summary>
        /// Populates the combo with entity and relations
        /// </summary>
        private void RefreshPanel()
        {
            // Entities come first, skipping the messaging dummy entity, then relations, each
            // labelled with a translated "m_entity_" or "m_relation_" key.
            foreach (BOEntityDef odef in BODictionary.EntityTypes)
            {
                if (odef.Name != MessagingSettings.DummyEntityName)
                    comboEntityList.Items.Add(new ComboBoxElement(_T("m_entity_" + odef.Name), odef));
            }
            foreach (BORelationDef odef in BODictionary.RelationTypes)
            {
                comboEntityList.Items.Add(new ComboBoxElement(_T("m_relation_" + odef.Name), odef));
            }
            comboEntityList.SelectedItem = null;
        }
        /// <summary>
        /// On entity list selection, loads for the newly selected
        /// entity the names of the EntityProperties
        /// </summary>
        private void comboEntityList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Saves the list of the previous type before _lastDefUsed is replaced, otherwise those
            // edits would be written against the new type.
            if (_lastDefUsed != null)
                CommitChanges(); // save changes of the current entity props

            ComboBoxElement defs = (ComboBoxElement)comboEntityList.SelectedItem;
            if (defs == null) return; // it means the user has deselected the comboentitylist
            _currentComboBoxElement = defs;
            _lastDefUsed = (BODef)defs.Value;

            // changes the bottom list with that entity's properties.
            treeProperties.Definition = _lastDefUsed;

            // populates the top list with the entity's saved properties
            listActiveProperties.SuspendLayout();
            listActiveProperties.Items.Clear();
            BOPropertyDefList listAct = null;
            // Each target reads from its own UserSettings list. If the lookup returns null, the
            // active list simply stays empty.
            switch (_mode)
            {
                case AlterModeEnum.GraphIndicators:
                    listAct = UserSettings.GetKPIColumnsFor(_lastDefUsed.Name); break;
                case AlterModeEnum.SEWindow:
                    listAct = UserSettings.CustomColumnsFor(_lastDefUsed.Name); break;
                case AlterModeEnum.TableColumns:
                    listAct = UserSettings.DefaultColumnsFor(_lastDefUsed.Name); break;
            }
            if (listAct != null)
            {
                foreach (string key in listAct.Keys)
                {
                    // Saved keys starting with "-" are separators. They are shown as a dash string
                    // whose Value is null, which DrawItem then draws as a line.
                    if (key.StartsWith("-"))
                    {
                        listActiveProperties.Items.Add(new ComboBoxElement(new string('-', 40), null));
                    }
                    else
                    {
                        BOPropertyDef def = listAct[key];
                        listActiveProperties.Items.Add(new ComboBoxElement(_T("m_property_" + def.Name), def));
                    }
                }
            }
            listActiveProperties.ResumeLayout();
        }
        /// <summary>
        /// Saves the list of active properties in the settings
        /// </summary>
        private void CommitChanges()
        {
            // An empty list is never saved. The warning appears only when a type is selected, so
            // resets with nothing loaded stay silent. Separator items put null entries into props.
            if (listActiveProperties.Items.Count > 0)
            {
                BODef type = _lastDefUsed;
                BOPropertyDef[] props = new BOPropertyDef[listActiveProperties.Items.Count];
                int i = 0;
                foreach (ComboBoxElement e in listActiveProperties.Items)
                {
                    props[i++] = (BOPropertyDef)e.Value;
                }
                switch (_mode)
                {
                    case AlterModeEnum.GraphIndicators:
                        UserSettings.SetIndicatorColumnsFor(type, props); break;
                    case AlterModeEnum.SEWindow:
                        UserSettings.SetCustomColumnsFor(type, props); break;
                    case AlterModeEnum.TableColumns:
                        UserSettings.SetDefaultColumnsFor(type, props); break;
                }
            }
            else
                if (_lastDefUsed != null)
                    GETMessageBox.Show(_T("m_SavePropertyList"), _T("m_CantSaveEmptyList"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        #endregion

        #region ACTIVELIST and PROPERTYLIST

        /// <summary>
        /// Adds the currently selected property in the bottom list
        /// to the end of the list of active Properties (btnMakeActive)
        /// </summary>
        private void TransferPropertyToActive(object sender, EventArgs e)
        {
            // Nothing happens when no property is selected in the tree or it is already listed.
            // Unlike a double-click, this path does not commit; the change is saved at the next
            // CommitChanges.
            BOPropertyDef pdef = treeProperties.SelectedProperty;
            if (pdef != null && !PresentInActiveList(pdef))
            {
                listActiveProperties.Items.Add(new ComboBoxElement(_T("m_property_" + pdef.Name), pdef));
                HasChanged();
            }
        }
        /// <summary>
        /// Moves the currently selected property in the top list one item
        /// up the list (btnMoveUp)
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            // Example: items A B C D with B and C selected gives selStart 1. Removing them leaves
            // A D; inserting C and then B at index 0 gives B C A D. A non-contiguous selection is
            // gathered into one block above the item before the first selected one. At the top
            // (selStart 0) nothing moves, but the selection is restored and the list is committed.
            if (listActiveProperties.SelectedItems.Count <= 0)
                return;

            List<ComboBoxElement> items = new List<ComboBoxElement>();
            foreach (ComboBoxElement e1 in listActiveProperties.SelectedItems)
            {
                items.Add(e1);
            }
            int selStart = listActiveProperties.Items.IndexOf(listActiveProperties.SelectedItems[0]);
            int selEnd = listActiveProperties.Items.IndexOf(listActiveProperties.SelectedItems[listActiveProperties.SelectedItems.Count - 1]);
            if (selStart > 0)
            {
                foreach (ComboBoxElement item in items)
                    listActiveProperties.Items.Remove(item);

                // Inserting in reverse order at a fixed index keeps the block's original order.
                // The second Reverse restores the order so the items can be reselected.
                items.Reverse();
                foreach (ComboBoxElement item in items)
                    listActiveProperties.Items.Insert(selStart - 1, item);

                items.Reverse();
            }
            listActiveProperties.SelectedItems.Clear();
            foreach (ComboBoxElement item in items)
                listActiveProperties.SelectedItems.Add(item);

            CommitChanges();
            HasChanged();
        }
        /// <summary>
        /// Moves the currently selected property in the top list one item
        /// down the list (btnMoveDown)
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            if (listActiveProperties.SelectedItems.Count <= 0)
                return;

            List<ComboBoxElement> items = new List<ComboBoxElement>();
            foreach (ComboBoxElement e1 in listActiveProperties.SelectedItems)
            {
                items.Add(e1);
            }
            // Example: A B C D with B and C selected gives selStart 1 and selEnd 2, which is below
            // the last index 3. Removing them leaves A D; inserting C and then B at index 2 gives
            // A D B C. The block lands one place below the item that followed the selection's
            // start.
            int selStart = listActiveProperties.Items.IndexOf(listActiveProperties.SelectedItems[0]);
            int selEnd = listActiveProperties.Items.IndexOf(listActiveProperties.SelectedItems[listActiveProperties.SelectedItems.Count - 1]);
            if (selEnd < listActiveProperties.Items.Count - 1)
            {
                foreach (ComboBoxElement item in items)
                    listActiveProperties.Items.Remove(item);

                items.Reverse();
                foreach (ComboBoxElement item in items)
                    listActiveProperties.Items.Insert(selStart + 1, item);

                items.Reverse();
            }

            listActiveProperties.SelectedItems.Clear();
            foreach (ComboBoxElement item in items)
                listActiveProperties.SelectedItems.Add(item);

            CommitChanges();
            HasChanged();
        }
        /// <summary>
        /// Adds the selected property in the bottom list
        /// to the end of the list of active Properties (treeProperties)
        /// </summary>
        private void treeProperties_evtPropertyDoubleClicked(object sender, Controls.PropertyTreeControl.PropertyEventArgs e)
        {
            // A double-click adds the property and commits at once.
            BOPropertyDef pdef = e.PropertyDef;
            if (!PresentInActiveList(pdef))
            {
                listActiveProperties.Items.Add(new ComboBoxElement(_T("m_property_" + pdef.Name), pdef));
                CommitChanges();
                HasChanged();
            }
        }
        /// <summary>
        /// Checks if the current property is present in the active properties list
        /// </summary>
        private bool PresentInActiveList(BOPropertyDef def)
        {
            // Separator items hold a null Value, so they never match a real property.
            foreach (ComboBoxElement item in listActiveProperties.Items)
            {
                if (item.Value as BOPropertyDef == def)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Removes the selected property from the active list
        /// </summary>
        private void RemovePropertyFromActiveList(object sender, EventArgs e)
        {
            // The selected items are copied first, because removing from Items changes
            // SelectedItems while it is being enumerated. Removing the last item leaves an empty
            // list, which CommitChanges refuses to save.
            if (listActiveProperties.SelectedItems.Count > 0)
            {
                List<ComboBoxElement> items = new List<ComboBoxElement>();
                foreach (ComboBoxElement e1 in listActiveProperties.SelectedItems)
                {
                    items.Add(e1);
                }
                foreach (ComboBoxElement item in items)
                    listActiveProperties.Items.Remove(item);
                CommitChanges();
                HasChanged();
            }
        }
        #endregion

        private void FocusLost(object sender, EventArgs e)
        {
            // when this window looses focus, then we commit changes
            if (_lastDefUsed != null)
                CommitChanges();
        }

        /// <summary>
        /// Same sequence as a target change: save the current list, then rebuild the panel for the
        /// selected mode.
        /// </summary>
        private void OnRadioClicked(object sender, EventArgs e)
        {
            CommitChanges();
            ResetAll();
        }
        /// <summary>
        /// _lastDefUsed is cleared so later commits cannot write to the previous type. The SE
        /// window target shows Visible properties in the tree, the other two show Customizable
        /// ones. Only the graph indicators target offers separators.
        /// </summary>
        private void ResetAll()
        {
            _lastDefUsed = null;
            VisibilityEnum pretentionNeeded = VisibilityEnum.Customizable;
            var selMode = cbTargetFunction.SelectedItem as ComboBoxElement<AlterModeEnum>;
            _mode = selMode.Value;
            pretentionNeeded = selMode.Value == AlterModeEnum.SEWindow ? VisibilityEnum.Visible : VisibilityEnum.Customizable;
            comboEntityList.SelectedItem = null;
            listActiveProperties.Items.Clear();
            treeProperties.Definition = null;
            treeProperties.PropertiesVisibility = pretentionNeeded;
            btnAddSeparator.Visible = _mode == AlterModeEnum.GraphIndicators;
            labelMode.Text = _T(string.Format("m_ColPick_{0}", _mode));
        }

        /// <summary>
        /// The separator goes to the end of the list with a null Value and is saved immediately.
        /// </summary>
        private void btnAddSeparator_Click(object sender, EventArgs e)
        {
            listActiveProperties.Items.Add(new ComboBoxElement(new string('-', 40), null));
            CommitChanges();
            HasChanged();
        }

        #region UI helper methods

        private void listActiveProperties_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when there is nothing to draw.
            if (e.Index < 0) return; // The added item is not ready to draw
            Pen p = new Pen(this.ForeColor);
            Brush b = new SolidBrush(this.ForeColor);
            if ((e.State & DrawItemState.Disabled) > 0)
            { p = SystemPens.ControlLightLight; b = SystemBrushes.GrayText; }
            else if ((e.State & DrawItemState.Selected) > 0)
            { p = SystemPens.HighlightText; b = SystemBrushes.HighlightText; }
            e.DrawBackground();
            ComboBoxElement item = (ComboBoxElement)listActiveProperties.Items[e.Index];
            // A separator is drawn as a horizontal line across its row at mid height: for a row
            // with top 30 and height 15, y = 30 + 7 = 37.
            if (item.Value == null)
                e.Graphics.DrawLine(p, e.Bounds.Left + 2, e.Bounds.Top + e.Bounds.Height / 2, e.Bounds.Right - 2, e.Bounds.Top + e.Bounds.Height / 2);
            else
                e.Graphics.DrawString(item.Key, this.Font, b, e.Bounds);
            e.DrawFocusRectangle();
        }
        #endregion

        #region Variables
        /// <summary>
        /// Remembered so a later show of the panel can reselect the last chosen type.
        /// </summary>
        private ComboBoxElement _currentComboBoxElement;
        private bool _loaded = false; // did we load();
        private BODef _lastDefUsed;
        /// <summary>
        /// Set only by ResetAll from cbTargetFunction, and read by both loading and saving to pick
        /// the settings list.
        /// </summary>
        private AlterModeEnum _mode; // what the selected settings togggles
        /// <summary>
        /// This order sets the order of the target combo, and index 0 (TableColumns) is the
        /// default.
        /// </summary>
        enum AlterModeEnum { TableColumns, SEWindow, GraphIndicators };
        #endregion

    }
}
