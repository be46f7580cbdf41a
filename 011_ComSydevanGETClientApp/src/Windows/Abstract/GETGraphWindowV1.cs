/*
 * Serves as a base window for graph views: it builds KPI pick menus from property definitions and
 * manages one docked legend dialog. The single legendDlg field holds either a GradientLegendDialog
 * for numeric ranges or a LegendDialog for distinct values. Each ShowLegend overload closes and
 * disposes a legend of the other kind, creates its own if needed, shows it, then loads the data.
 * Activation, deactivation and closing of this window show, hide and close the legend in turn, so
 * it follows this window's state. Derived windows override OnColorFocused to react when a value is
 * focused in the distinct-value legend.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Properties;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.BelroNex;
using Com.BelroNex.Helpers;
using System.ComponentModel;
using WeifenLuo.WinFormsUI.Docking;
using Com.Sydevan.Utilities;
using Telerik.WinControls.UI;
using Telerik.WinControls;
namespace Com.Sydevan.GET.ClientApp.Windows.Abstract
{
    public class GETGraphWindowV1 : GETEntityWindow
    {
        /// <summary>
        /// Type icons keyed by a property type's base type name, used for KPI menu item images.
        /// </summary>
        private ImageList typeImages;
        /// <summary>
        /// Null, a GradientLegendDialog or a LegendDialog; every use casts it to GETWindow, so
        /// anything stored here must derive from it.
        /// </summary>
        private ILegendDialog legendDlg;

        public GETGraphWindowV1()
            : base()
        {
            this.typeImages = PropertyTreeControl.TypeIconsList;
            // These handlers tie the legend's visibility to this window's lifecycle.
            this.FormClosing += new FormClosingEventHandler(InternalFormClosing);
            this.Activated += new System.EventHandler(InternalActivated);
            this.Deactivate += new EventHandler(InternalDeactivate);
        }

        /// <summary>
        /// Adds one item per property to menudd, each tagged with its BOPropertyDef so the shared
        /// click handler can tell which KPI was chosen.
        /// </summary>
        protected void PopulateKPIMenu(ToolStripDropDown menudd, BOPropertyDefList properties, EventHandler function)
        {

            // A null list yields a single disabled "nothing" item and returns before the cleanup
            // call.
            if (properties == null)
            {
                var nothing = new ToolStripMenuItem(Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey("m_Nothing"));
                nothing.Enabled = false;
                menudd.Items.Add(nothing);
                return;
            }

            foreach (BOPropertyDef prop in properties.Values)
            {
                // Null entries in the list mark group breaks and become separators.
                if (prop != null)
                {
                    ToolStripMenuItem menuItem = new ToolStripMenuItem();
                    menuItem.Name = string.Format("kpi_{0}", prop.Name);
                    menuItem.Tag = prop;
                    // Looked up by the base type's string name; with no matching key the ImageList
                    // key indexer returns null and the item shows no icon.
                    menuItem.Image = typeImages.Images[prop.TypeDef.BaseType.ToString()];
                    menuItem.Text = Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey(string.Format("m_property_{0}", prop.Name));
                    menuItem.ToolTipText = Util.AddLineFeeds(Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey("m_propdesc_" + prop.Name), 60);
                    menuItem.Click += function;
                    menudd.Items.Add(menuItem);
                }
                else
                {
                    menudd.Items.Add(new ToolStripSeparator());
                }
            }

            // Runs after all items and separators are in place, so it sees the finished menu.
            GETWindow.CleanPopupMenu(menudd);
        }




        /// <summary>
        /// Shows a continuous legend for a numeric KPI between min and max in grads steps.
        /// </summary>
        protected void ShowLegend(BOPropertyDef kpi, ColorGradient gradient, float min, float max, int grads)
        {

            // An existing gradient legend is reused; a distinct-value legend is closed and
            // disposed, then replaced.
            if (legendDlg == null || legendDlg is LegendDialog)
            {
                if (legendDlg != null)
                {
                    (legendDlg as GETWindow).Close();
                    (legendDlg as GETWindow).Dispose();
                }
                GradientLegendDialog dlg = new GradientLegendDialog();
                legendDlg = dlg;
                this.Activate();
            }

            // A hidden legend is docked to the right of the main window's dock panel.
            if (!(legendDlg as GETWindow).Visible)
            {
                (legendDlg as GETWindow).Show(Program.MainWindow.frameworkDockPanel, DockState.DockRight);
            }
            else
            {
                (legendDlg as GETWindow).Visible = true;
            }

            // The colour order depends on the KPI type. With ReverseGradient false, LoadLegend
            // receives EndColor, MiddleColor, StartColor; with it true, it receives StartColor,
            // MiddleColor, EndColor.
            if (!kpi.TypeDef.ReverseGradient)
            {
                (legendDlg as GradientLegendDialog).LoadLegend(kpi, gradient.EndColor, gradient.MiddleColor, gradient.StartColor, min, max, grads);
            }
            else
            {
                (legendDlg as GradientLegendDialog).LoadLegend(kpi, gradient.StartColor, gradient.MiddleColor, gradient.EndColor, min, max, grads);
            }
        }


        /// <summary>
        /// Shows a distinct-value legend for object values, docked in this window's own DockPanel
        /// rather than the main window's.
        /// </summary>
        protected void ShowLegend(BOPropertyDef kpi, IColorPalette palette, List<Object> distinctValues)
        {
            if (legendDlg == null || legendDlg is GradientLegendDialog)
            {
                if (legendDlg != null)
                {
                    (legendDlg as GETWindow).Close();
                    (legendDlg as GETWindow).Dispose();
                }
                LegendDialog dlg = new LegendDialog();
                // The handler is attached only when the dialog is created, so reusing a dialog
                // does not subscribe it twice.
                dlg.evtValueFocused += OnColorFocused;
                legendDlg = dlg;
            }


            if (!(legendDlg as GETWindow).Visible)
            {
                (legendDlg as GETWindow).Show(this.DockPanel, WeifenLuo.WinFormsUI.Docking.DockState.DockRight);
            }
            else
            {
                (legendDlg as GETWindow).Visible = true;
            }

            (legendDlg as LegendDialog).LoadLegend(kpi, distinctValues, palette);
        }

        /// <summary>
        /// Works like the object overload, but docks to the main window's panel and gives focus
        /// back to this window after the first show.
        /// </summary>
        protected void ShowLegend(BOPropertyDef kpi, IColorPalette palette, List<string> distinctValues)
        {
            if (legendDlg == null || legendDlg is GradientLegendDialog)
            {
                if (legendDlg != null)
                {
                    (legendDlg as GETWindow).Close();
                    (legendDlg as GETWindow).Dispose();
                }
                LegendDialog dlg = new LegendDialog();
                dlg.evtValueFocused += OnColorFocused;
                legendDlg = dlg;
            }


            if (!(legendDlg as GETWindow).Visible)
            {
                (legendDlg as GETWindow).Show(Program.MainWindow.frameworkDockPanel, DockState.DockRight);
                this.Focus();
            }
            else
            {
                (legendDlg as GETWindow).Visible = true;
            }

            (legendDlg as LegendDialog).LoadLegend(kpi, distinctValues, palette);
        }

        /// <summary>
        /// Returns None when no legend exists; otherwise it returns the dialog's own mode.
        /// </summary>
        protected LegendDialogMode LegendMode
        {
            get
            {
                if (legendDlg == null)
                {
                    return LegendDialogMode.None;
                }

                return legendDlg.Mode;
            }
        }

        protected Object LegendSelectedValue
        {
            get
            {
                if (legendDlg == null)
                {
                    return null;
                }

                return legendDlg.SelectedValue;
            }
        }


        /// <summary>
        /// Shows an existing hidden legend without reloading its data, and does nothing when none
        /// exists.
        /// </summary>
        protected void ShowCurrentLegend()
        {
            if (legendDlg != null)
            {
                if (!(legendDlg as GETWindow).Visible)
                {
                    (legendDlg as GETWindow).Show();
                }
            }
        }

        /// <summary>
        /// An empty hook for derived windows, raised by the distinct-value legend.
        /// </summary>
        protected virtual void OnColorFocused(object sender, EventArgs e)
        {
        }

        protected Bitmap GetLegendBitmap()
        {
            if (legendDlg == null)
            {
                return null;
            }

            return legendDlg.GetLegendBitmap();
        }

        /// <summary>
        /// Clears the field after closing, so the next ShowLegend call builds a fresh dialog.
        /// </summary>
        protected void ResetLegend()
        {
            if (legendDlg != null)
            {
                (legendDlg as GETWindow).Close();
                legendDlg = null;
                this.Focus();
            }
        }

        /// <summary>
        /// Toggles the legend's visibility, and does nothing when there is no legend.
        /// </summary>
        protected void ShowHideLegend()
        {
            if (legendDlg == null)
            {
                return;
            }
            if ((legendDlg as GETWindow).Visible)
            {
                (legendDlg as GETWindow).Hide();
            }
            else
            {
                (legendDlg as GETWindow).Show();
            }
        }



        private void InternalFormClosing(object sender, FormClosingEventArgs e)
        {
            if (legendDlg != null)
            {
                (legendDlg as GETWindow).Close();
            }
        }

        /// <summary>
        /// Re-shows the legend in this window's DockPanel whenever this window becomes active.
        /// </summary>
        private void InternalActivated(object sender, EventArgs e)
        {
            if (legendDlg != null)
                (legendDlg as GETWindow).Show(this.DockPanel);
        }

        private void InternalDeactivate(object sender, EventArgs e)
        {
            if (this.Disposing)
                return;

            if (legendDlg != null)
                (legendDlg as GETWindow).Hide();
        }

        /// <summary>
        /// Closes and disposes the legend before the base closing logic; InternalFormClosing also
        /// closes it.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (legendDlg != null)
            {
                (legendDlg as GETWindow).Close();
                (legendDlg as GETWindow).Dispose();
            }
            base.OnClosing(e);
        }
    }
}
