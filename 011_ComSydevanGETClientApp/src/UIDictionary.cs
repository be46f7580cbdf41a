/*
 * A singleton translation dictionary that rewrites the visible text of WinForms and Telerik
 * controls through Translate. Initialize must run before Instance is read; it registers this type
 * with the base dictionary, together with the XML dictionary file and a wildcard pattern for
 * country list files in the UI files directory. ApplyOnForm and ApplyOnControl call each other. A
 * form translates its caption and menus, then hands each child to ApplyOnControl. A control
 * translates its own text and its type-specific parts, then its context menus, then its children.
 * Windows and user controls flagged IsTranslated are skipped along with their whole subtree.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;


using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.AdminLayer;
using ComboBox = System.Windows.Forms.ComboBox;

using Telerik.WinControls.UI;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.BelroNex.Elements;
using LogLevel = Com.Sydevan.GET.AdminLayer.Severity;
using System.IO;
using Com.Sydevan.GET.ClientApp.Config;

namespace Com.Sydevan.GET.ClientApp
{
    /// <summary>
    /// Class For Translating User Interface
    /// 
    /// </summary>
    public sealed class UIDictionary : TranslationDictionary
    {
        /// <summary>
        /// Instance initialization method in order to allow client to personalize its Instance constructor
        /// this method must be called before any reference to Instance is made.
        /// </summary>     
        /// <param name="xmlFileName"></param>
        public static void Initialize(string xmlFileName)
        {
            //Init the dictionary using XML Dictionary
            Initialize(typeof(UIDictionary), "GET Dictionary", xmlFileName, Path.Combine(ClientSettings.UIFilesDirectory, "iso_3166-1_list_*.xml"));
        }

        /// <summary>
        /// Retrieve Singleton Instance Translation Dictionary
        /// </summary>
        public new static UIDictionary Instance
        {
            // The as cast yields null whenever the base singleton is not a UIDictionary, so
            // callers get null rather than an exception.
            get { return TranslationDictionary.Instance as UIDictionary; }
        }

        public UIDictionary()
            : base()
        {
        }

        public UIDictionary(string Name)
            : base(Name)
        {
        }

        /// <summary>
        /// This applies the dictionary on control's subsequent properties
        /// </summary>
        /// <param name="ctrl"></param>
        public void ApplyOnControl(Control ctrl)
        {
            //Skip TextBoxes because they can be databound via ctrls["xyz"]
            if (ctrl is DateTimePicker ||
                ctrl is NumericUpDown ||
                ctrl is TextBox ||
                ctrl is RadDateTimePicker ||
                ctrl is RadTextBoxControl ||
                ctrl is RadMaskedEditBox ||
                ctrl is MaskedTextBox ||
                ctrl is RichTextBox)
            {
                // Returning this early also leaves the control's context menus and any child
                // controls untranslated.
                return;
            }

            if (ctrl is GETUserControl)
            {
                // A translated GETUserControl is left alone, and so are all of its children.
                if (((GETUserControl)ctrl).IsTranslated)
                    return;
            }

            if (ctrl is Form)
            {
                // ApplyOnForm translates the form's children itself, so the return below stops
                // them from being walked a second time.
                ApplyOnForm((Form)ctrl);
                return;
            }

            // A WebBrowser's Text is not passed through Translate; the browser goes to
            // ApplyOnBrowserControl instead.
            if (ctrl is WebBrowser)
            {
                ApplyOnBrowserControl((WebBrowser)ctrl);
            }
            else
                //Would be better if we have a Telerik Toolstrip support in the Translation dictionary
                ctrl.Text = Translate(ctrl.Text);

            // Only the first matching branch in this chain runs, so the order of the type tests
            // decides which handler a control gets.
            if (ctrl is ListView)
            {
                ListView lv = (ListView)ctrl;
                foreach (ColumnHeader col in lv.Columns)
                {
                    col.Text = Translate(col.Text);
                }
                foreach (ListViewGroup group in lv.Groups)
                {
                    group.Header = Translate(group.Header);
                }
            }
            else if (ctrl is ToolStripPanel)
            {
                ToolStripPanel ctrlPanel = (ToolStripPanel)ctrl;
                // Controls hosted in a ToolStripPanel sit in its rows, so they are reached row by
                // row and translated recursively.
                foreach (ToolStripPanelRow row in ctrlPanel.Rows)
                {
                    foreach (Control childCtrl in row.Controls)
                    {
                        ApplyOnControl(childCtrl);
                    }
                }
            }
            else if (ctrl is ToolStrip)
            {
                ToolStrip strip = (ToolStrip)ctrl;
                ApplyOnMenuStrips(strip.Items);
            }
            else if (ctrl is StatusStrip)
            {
                StatusStrip strip = (StatusStrip)ctrl;
                ApplyOnMenuStrips(strip.Items);
            }
            else if (ctrl is TreeView)
            {
                TreeView treeview = (TreeView)ctrl;
                foreach (TreeNode node in treeview.Nodes)
                {
                    ApplyOnTreenode(node);
                }
            }
            else if (ctrl is ComboBox)
            {
                ComboBox combo = (ComboBox)ctrl;
                // WinForms refuses changes to Items while a DataSource is set, so only unbound
                // combo boxes are translated.
                if (combo.DataSource == null)
                {
                    for (int j = 0; j < combo.Items.Count; j++)
                    {
                        // A ComboBoxElement keeps its identity and only its Key is translated. Any
                        // other item is replaced by the translated text of its ToString, so a
                        // non-string item becomes a string.
                        if (combo.Items[j] is ComboBoxElement)
                        {
                            ((ComboBoxElement)combo.Items[j]).Key = Translate(((ComboBoxElement)combo.Items[j]).Key);
                        }
                        else
                        {
                            combo.Items[j] = Translate(combo.Items[j].ToString());
                        }
                    }
                }
            }
            else if (ctrl is RadGridView)
            {
                RadGridView grid = ctrl as RadGridView;
                foreach (var col in grid.Columns)
                {
                    // Only headers written as dictionary keys are translated. For example,
                    // "m_Name" goes through Translate, while a literal header "Name" is kept as it
                    // is.
                    if (col.HeaderText.StartsWith("m_"))
                    {
                        col.HeaderText = Translate(col.HeaderText);
                    }
                }
            }
            else if (ctrl is RadTextBox)
            {
                RadTextBox txBox = ctrl as RadTextBox;

                // The same "m_" prefix rule decides whether the placeholder NullText is a key to
                // translate.
                if (txBox.NullText.StartsWith("m_"))
                {
                    txBox.NullText = Translate(txBox.NullText);
                }
            }
            else if (ctrl is DataGridView)
            {
                DataGridView grid = ctrl as DataGridView;

                foreach (DataGridViewColumn column in grid.Columns)
                {
                    // Unlike RadGridView, a DataGridView has every column header and tooltip
                    // translated, whatever its prefix.
                    column.HeaderText = Translate(column.HeaderText);
                    column.ToolTipText = Translate(column.ToolTipText);
                }
            }
            else if (ctrl is RadCollapsiblePanel)
            {
                RadCollapsiblePanel panel = ctrl as RadCollapsiblePanel;
                panel.HeaderText = _T(panel.HeaderText);
            }

            // Context menus are handled for every control that was not returned from above,
            // whichever type branch ran.
            if (ctrl.ContextMenu != null)
            {
                ApplyOnMenuItems(ctrl.ContextMenu.MenuItems);
            }

            if (ctrl.ContextMenuStrip != null)
            {
                ApplyOnMenuStrips(ctrl.ContextMenuStrip.Items);
            }

            //If the control has children, also apply the dictionary on those children
            if (ctrl.HasChildren)
            {
                // Children are visited after their parent's own text, so a nested GETUserControl
                // is checked for IsTranslated when it is reached.
                foreach (Control child in ctrl.Controls)
                {
                    ApplyOnControl(child);
                }
            }
        }

        /// <summary>
        /// This applies the dictionary on form.
        /// </summary>
        /// <remarks>
        /// Use this on form's initialization in order to take advantage of the dictionary
        /// </remarks>
        /// <param name="form"></param>
        public void ApplyOnForm(Form form)
        {
            // A GETWindow marked IsTranslated is returned from before its caption, menus or
            // children are touched.
            if (form is GETWindow)
            {
                if (((GETWindow)form).IsTranslated)
                    return;
            }
            form.Text = Translate(form.Text);
            if (form.Menu != null)
            {
                ApplyOnMenuItems(form.Menu.MenuItems);
            }
            if (form.ContextMenu != null)
            {
                ApplyOnMenuItems(form.ContextMenu.MenuItems);
            }

            // Each child goes through ApplyOnControl, which applies the skip rules for input
            // controls and translated controls.
            if (form.HasChildren)
            {
                foreach (Control ctrl in form.Controls)
                {
                    ApplyOnControl(ctrl);
                }
            }
        }

        /// <summary>
        /// This applies the dictionary on menuItems and their subsequent properties
        /// </summary>
        /// <param name="coll"></param>
        public void ApplyOnMenuItems(Menu.MenuItemCollection coll)
        {
            // A null collection is accepted and ignored, which lets callers pass menus that may
            // not exist.
            if (coll == null)
            {
                return;
            }

            foreach (MenuItem item in coll)
            {
                item.Text = Translate(item.Text);
                // Submenus are translated depth-first, so each nesting level of the menu is
                // covered.
                if (item.MenuItems != null)
                {
                    ApplyOnMenuItems(item.MenuItems);
                }
            }
        }

        public void ApplyOnMenuStrips(ToolStripItemCollection coll)
        {
            if (coll == null)
            {
                return;
            }

            foreach (ToolStripItem item in coll)
            {
                item.Text = Translate(item.Text);
                // A tooltip is translated only when it is set, while Text always goes through
                // Translate, even when it is empty.
                if(!string.IsNullOrEmpty(item.ToolTipText))
                    item.ToolTipText = Translate(item.ToolTipText);
                //Eventually submenu
                if (item is ToolStripDropDownItem)
                {
                    // Drop-down items carry their own item collection, so sub-menus and
                    // split-button entries are translated recursively.
                    ApplyOnMenuStrips(((ToolStripDropDownItem)item).DropDown.Items);
                }
            }
        }

        /// <summary>
        /// The tab tooltip, the tab text and the tab's context menu strip are translated first,
        /// then the window itself through ApplyOnForm.
        /// </summary>
        public void ApplyOnGETWindow(GETWindow window)
        {
            // This check guards the tab-specific text, which ApplyOnForm's own IsTranslated check
            // does not cover.
            if (window.IsTranslated)
                return;
            window.ToolTipText = Translate(window.ToolTipText);
            window.TabText = Translate(window.TabText);
            ApplyOnControl(window.TabPageContextMenuStrip);
            ApplyOnForm(window);
        }

        public void ApplyOnTreenode(TreeNode node)
        {
            node.Text = Translate(node.Text);
            // GetNodeCount(true) counts all descendants, so a result above zero means the node has
            // at least one child to recurse into.
            if (node.GetNodeCount(true) > 0)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    ApplyOnTreenode(child);
                }
            }
        }

        public void ApplyOnBrowserControl(WebBrowser browser)
        {
        }

        /// <summary>
        /// Adds nothing to the base representation.
        /// </summary>
        public override string ToString()
        {
 	        return base.ToString();
        }
    }
}
