/*
 * Edits which property columns each dashboard shows. The constructor fills the dashboard combo
 * with copies made by Clone of every descriptor except the separator. Picking a dashboard loads
 * its EntityFocus into the property tree and its DisplayColumns into the list. Add, remove, move
 * and switch edit that list, and each edit calls CommitChanges, which rewrites the selected copy's
 * DisplayColumns in list order. SelectedColumnsFor then reads the edited columns back by dashboard
 * name. Each list item is a ComboBoxElement whose Value is a BOColumnTag, and items whose First
 * flag is set are kept above the others.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ClientApp.Windows;
using System.Xml.Serialization;
using Com.BelroNex.Elements;
using System.Linq;
using Com.Sydevan.GET.ClientComponents;
using Com.BelroNex;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI.Data;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Settings
{
	public sealed partial class ColumnDashboardSettingsPanel : SettingsPanel
	{
        private const string SYDEVAN_CONFIG_URI = "http://get.example/dashboards";
        private const string SYDEVAN_PREFIX = "ds";

        /// <summary>
        /// Only ever set to null in this class, so FocusLost commits only if something else assigns
        /// it.
        /// </summary>
        private BODef _lastDefUsed = null;
        private bool _loaded = false;

        private AlterModeEnum _mode;

        private IEnumerable<DashboardDescriptor> _descriptors;

        /// <summary>
        /// Returns the descriptors passed to the constructor, not the copies the combo edits; the
        /// edited columns are read through SelectedColumnsFor.
        /// </summary>
        public IEnumerable<DashboardDescriptor> Descriptors
        {
            get
            {
                return _descriptors; 
            }
        }

        private enum AlterModeEnum
        {
            DashboardColumns
        }

		/// <summary>
		/// At least one non-separator descriptor is needed, because SelectedIndex = 0 is set
		/// without a check and an empty combo would throw.
		/// </summary>
		public ColumnDashboardSettingsPanel( IEnumerable<DashboardDescriptor> descriptors )
		{
			this.InitializeComponent();
            this.Translate();

            treeProperties.PropertiesVisibility = VisibilityEnum.Design;

            cbTargetDashboard.Items.Clear();

            _descriptors = descriptors;

            PopulataDashboardsCombo( this.cbTargetDashboard );

            // The handler is attached after this assignment, so selecting the first entry here
            // does not load anything.
            cbTargetDashboard.SelectedIndex = 0;
            cbTargetDashboard.SelectedIndexChanged += new EventHandler(cbTargetDashboard_SelectedIndexChanged);

            // ResetAll sets the combo selection to null; the handler then sees index -1 and
            // returns, so the panel opens with no dashboard selected and an empty list.
            this.ResetAll();

            tlMain.SetColumnSpan(ulCustomize, 3);

            Windows.FormScaleHelper.ApplyScale( this, new SizeF( 96f, 96f ), AutoScaleMode.Dpi );
		}

        private void PopulataDashboardsCombo( ComboBox combo )
        {
            foreach( DashboardDescriptor ddesc in _descriptors )
            {
                if( ddesc != DashboardDescriptor.SeparatorDescriptor )
                {
                    DashboardDescriptor desc = (DashboardDescriptor) ddesc.Clone();
                    // Uses the translated TitleMnemonic when it is non-empty, otherwise the
                    // translated Name.
                    string text = ( !string.IsNullOrEmpty( ddesc.TitleMnemonic ) ? _T( ddesc.TitleMnemonic ) : _T( ddesc.Name ) );
                    ComboBoxElement item = new ComboBoxElement( text, desc );
                    combo.Items.Add( item );
                }
            }
        }

        private void FocusLost( object sender, EventArgs e )
        {
            if( _lastDefUsed != null )
            {
                CommitChanges();
            }
        }

        private void ColumnDashboardSettingsPanel_VisibleChanged( object sender, EventArgs e )
        {
            // The _loaded flag makes RefreshPanel run only the first time the panel becomes
            // visible.
            if( this.Visible && !_loaded )
            {
                RefreshPanel();
                _loaded = true;
            }
        }

        private void btnMoveUp_Click( object sender, EventArgs e )
        {            
            // With MultiExtended selection, SelectedItem and SelectedIndex refer to the first
            // selected item only, so only that item moves.
            ComboBoxElement selected = (ComboBoxElement) listActiveProperties.SelectedItem;
            int index = listActiveProperties.SelectedIndex;
            if( selected == null || index == -1 )
            {
                return;
            }
                        
            // The handler does not check the First flag itself;
            // listActiveProperties_SelectedIndexChanged disables the button unless the neighbour
            // is in the same group, which keeps moves inside one group.
            if( index > 0 )
            {
                listActiveProperties.Items.Remove( selected );
                // Removing and reinserting at index - 1 swaps the item with the one above it, e.g.
                // index 2 becomes 1.
                listActiveProperties.Items.Insert( index - 1, selected );
                listActiveProperties.SelectedItem = selected;

                // The order of the list is the column order, so it is written back right away.
                CommitChanges();
                HasChanged();
            }
        }

        private void btnMoveDown_Click( object sender, EventArgs e )
        {            
            ComboBoxElement selected = (ComboBoxElement) listActiveProperties.SelectedItem;
            int index = listActiveProperties.SelectedIndex;
            if( selected == null || index == -1 )
            {
                return;
            }

            if( index < listActiveProperties.Items.Count - 1 )
            {
                listActiveProperties.Items.Remove( selected );
                listActiveProperties.Items.Insert( index + 1, selected );
                listActiveProperties.SelectedItem = selected;
                
                CommitChanges();
                HasChanged();
            }
        }

        private void treeProperties_evtPropertyDoubleClicked( object sender, PropertyTreeControl.PropertyEventArgs e )
        {
            BOPropertyDef def = e.PropertyDef;

            // Shows an error and adds nothing if the property is already listed, the current
            // dashboard already uses it as an alert column, or no dashboard is selected.
            if( CannotBeAdded( def ) )
            {
                GETMessageBox.Show( GETUserControl._T( "m_CannotAddProeprtyWarning" ), MessageBoxIcon.Error, null, false );
            }
            else
            {
                AddToSelection( def );
            }

        }

        private void AddToSelection( BOPropertyDef def )
        {
            // Duplicates are detected by property Name here, while CannotBeAdded compares the
            // PropertyDef objects themselves.
            if( !PresentInActiveList( def ) )
            {
                // New columns start with the Aggregated role and the tag's default First value.
                var columnTag = new BOColumnTag( BORole.Aggregated, def );
                ComboBoxElement elmt = ColumnTagToComboElmt( columnTag );
                listActiveProperties.Items.Add( elmt );

                CommitChanges();

                HasChanged();
            }
        }

        private ComboBoxElement ColumnTagToComboElmt( BOColumnTag tag )
        {
            // E.g. a tag for property "Status" with First set shows "< " followed by the
            // translation of "m_property_Status"; with First cleared the prefix is "> ".
            string text = ( tag.First ? "< " : "> " ) + GETUserControl._T( string.Format( "m_property_{0}", tag.PropertyDef.Name ) );
            return new ComboBoxElement( text, tag );
        } 

        private void TransferPropertyToActive( object sender, EventArgs e )
        {
            // CannotBeAdded is not called here; only the enabled state that
            // treeProperties_evtPropertySelected sets guards this button.
            BOPropertyDef selectedPropertyDef = treeProperties.SelectedProperty;
            if( selectedPropertyDef != null )
            {
                AddToSelection( selectedPropertyDef );
            }
        }

        private void RemovePropertyFromActiveList( object sender, EventArgs e )
        {
            if( listActiveProperties.SelectedItem != null )
            {
                // Removes only the first selected item when several are selected.
                listActiveProperties.Items.RemoveAt( listActiveProperties.SelectedIndex );

                CommitChanges();

                HasChanged();
            }
        }

        private void btnSwitchPosition_Click( object sender, EventArgs e )
        {
            if( listActiveProperties.SelectedItem is ComboBoxElement )
            {
                ComboBoxElement oldElmt = (ComboBoxElement) listActiveProperties.SelectedItem;
                var columnTag = (BOColumnTag) oldElmt.Value;
                // Changes the tag object in place; this is the same object that CommitChanges put
                // in the descriptor's DisplayColumns.
                columnTag.First = !columnTag.First;

                ComboBoxElement newElmt = ColumnTagToComboElmt( columnTag );
                int oldIndex = listActiveProperties.Items.IndexOf( oldElmt );

                listActiveProperties.BeginUpdate();

                listActiveProperties.Items.Remove( oldElmt );
                // Moves the item to the edge of its new group: for [<A, >B, >C], switching C gives
                // [<C, <A, >B].
                if( columnTag.First )
                {
                    listActiveProperties.Items.Insert( 0, newElmt );
                }
                else
                {
                    listActiveProperties.Items.Add( newElmt );
                }

                listActiveProperties.SelectedItem = newElmt;
                listActiveProperties.EndUpdate();
            }

            // Runs even when nothing is selected, which just rewrites the current list unchanged.
            CommitChanges();
            HasChanged();
        }

        private void listActiveProperties_DrawItem( object sender, DrawItemEventArgs e )
        {
            // An index of -1 is drawn when the list is empty; there is no item to render.
            if( e.Index < 0 )
            {
                return;
            }

            Pen pen = new Pen( this.ForeColor );
            Brush brush = new SolidBrush( this.ForeColor );
            
            if( (e.State & DrawItemState.Disabled) > 0 )
            {
                pen = SystemPens.ControlLightLight;
                brush = SystemBrushes.GrayText;
            }
            else if( (e.State & DrawItemState.Selected) > 0 )
            {
                pen = SystemPens.HighlightText;
                brush = SystemBrushes.HighlightText;
            }

            e.DrawBackground();

            ComboBoxElement comboElmt = (ComboBoxElement) listActiveProperties.Items[e.Index];
            // An element with a null Value is drawn as a horizontal rule at mid-height instead of
            // text.
            if( comboElmt.Value == null )
            {
                e.Graphics.DrawLine( pen, e.Bounds.Left + 2, e.Bounds.Top + e.Bounds.Height / 2, e.Bounds.Right - 2, e.Bounds.Top + e.Bounds.Height / 2 );
            }
            else
            {
                e.Graphics.DrawString( comboElmt.Key, this.Font, brush, e.Bounds );
            }

            e.DrawFocusRectangle();
        }
        
        private void OnRadioClicked( object sender, EventArgs e )
        {
            // Commits the current list before ResetAll clears it, so those edits stay in the
            // descriptor.
            CommitChanges();
            ResetAll();
        }

        private void RefreshPanel()
        {
        }
                
        private void cbTargetDashboard_SelectedIndexChanged( object sender, EventArgs e )
        {
            if( cbTargetDashboard.SelectedIndex == -1 )
            {
                return;
            }

            // There is no commit before the list is reloaded; since every edit already called
            // CommitChanges, the previous dashboard's columns are already saved.
            ComboBoxElement element = (ComboBoxElement) cbTargetDashboard.Items[cbTargetDashboard.SelectedIndex];
            DashboardDescriptor descriptor = (DashboardDescriptor) element.Value;
            treeProperties.Definition = descriptor.EntityFocus;

            listActiveProperties.BeginUpdate();
            listActiveProperties.Items.Clear();

            foreach( BOColumnTag colTag in descriptor.DisplayColumns )
            {
                ComboBoxElement colTagElmt = ColumnTagToComboElmt( colTag );
                listActiveProperties.Items.Add( colTagElmt );
            }

            listActiveProperties.EndUpdate();
        }


        private DashboardDescriptor CurrentDashboardDescriptor
        {
            get
            {
                // Returns null when no dashboard is selected, which CannotBeAdded treats as a
                // reason to refuse every property.
                if( cbTargetDashboard.SelectedIndex < 0 )
                {
                    return null;
                }

                ComboBoxElement element = (ComboBoxElement) cbTargetDashboard.Items[cbTargetDashboard.SelectedIndex];
                return (DashboardDescriptor) element.Value;
            }
        }

        private void CommitChanges()
        {
            if( cbTargetDashboard.SelectedIndex < 0 )
            {
                return;
            }

            ComboBoxElement element = (ComboBoxElement) cbTargetDashboard.Items[cbTargetDashboard.SelectedIndex];
            DashboardDescriptor descriptor = (DashboardDescriptor) element.Value;
            // Replaces the whole collection rather than merging, so items removed from the list
            // also leave the descriptor.
            descriptor.DisplayColumns.Clear();

            foreach( ComboBoxElement comboElmt in listActiveProperties.Items )
            {
                // The cast uses as, so an element whose Value is not a BOColumnTag would add a
                // null entry.
                BOColumnTag tag = comboElmt.Value as BOColumnTag;
                descriptor.DisplayColumns.Add( tag );
            }
        }

        public ICollection<BOColumnTag> SelectedColumnsFor( string dashboardName )
        {
            // Returns the first combo copy whose Name matches; the collection returned is the one
            // this panel keeps editing. If no name matches, the result is null.
            foreach( ComboBoxElement element in cbTargetDashboard.Items )
            {
                DashboardDescriptor desc = (DashboardDescriptor) element.Value;
                if( desc.Name == dashboardName )
                {
                    return desc.DisplayColumns;
                }
            }

            return null;
        }

        private bool PresentInActiveList( BOPropertyDef def )
        {
            foreach( ComboBoxElement element in listActiveProperties.Items )
            {
                // Assumes every list element holds a BOColumnTag; a null tag would throw on the
                // next line.
                var tag = element.Value as BOColumnTag;
                if( tag.PropertyDef.Name == def.Name )
                {
                    return true;
                }
            }

            return false;
        }
                
        private void ResetAll()
        {
            _lastDefUsed = null;

            _mode = AlterModeEnum.DashboardColumns;

            cbTargetDashboard.SelectedItem = null;
            listActiveProperties.Items.Clear();
            treeProperties.Definition = null;
            treeProperties.PropertiesVisibility = VisibilityEnum.Design;
            // AlterModeEnum has a single value, so the switch button is always made visible here.
            btnSwitchPosition.Visible = ( _mode == AlterModeEnum.DashboardColumns );
        }

        private void listActiveProperties_SelectedIndexChanged( object sender, EventArgs e )
        {
            if( listActiveProperties.SelectedIndex == -1 || listActiveProperties.SelectedItem == null )
            {
                this.btnMoveDown.Enabled = false;
                this.btnMoveUp.Enabled = false;
                this.btnSwitchPosition.Enabled = false;
                this.btnRemoveProperty.Enabled = false;
                return;
            }

            ComboBoxElement elmt = listActiveProperties.SelectedItem as ComboBoxElement;            
            int index = listActiveProperties.SelectedIndex;

            // Neighbours are looked up so a move is only allowed within the same First group: in
            // [<A, >B], selecting B disables Up (A is in the other group) and Down (no next item).
            ComboBoxElement previous = index > 0 ? listActiveProperties.Items[index - 1] as ComboBoxElement : null;
            ComboBoxElement next = index < listActiveProperties.Items.Count - 1 ? listActiveProperties.Items[index + 1] as ComboBoxElement : null;

            btnMoveDown.Enabled = ( next != null && ( (BOColumnTag) elmt.Value ).First == ( (BOColumnTag) next.Value ).First );
            btnMoveUp.Enabled = ( previous != null && ( (BOColumnTag) elmt.Value ).First == ( (BOColumnTag) previous.Value ).First );
            btnSwitchPosition.Enabled = true;
            btnRemoveProperty.Enabled = true;
        }

        private void treeProperties_evtPropertySelected( object sender, PropertyTreeControl.PropertyEventArgs e )
        {
            btnMakeActive.Enabled = !CannotBeAdded( e.PropertyDef );
        }

        private bool CannotBeAdded( BOPropertyDef pdef )
        {
            bool cannot = false;
            // The Count test skips the scan on an empty list; equality here is by PropertyDef
            // reference.
            cannot |= listActiveProperties.Items.Count > 0 
                      &&
                      listActiveProperties.Items.OfType<ComboBoxElement>().Any( (elmt) => ((BOColumnTag) elmt.Value).PropertyDef == pdef );
            // A property that is already an alert column of the selected dashboard cannot also be
            // a display column.
            cannot |= CurrentDashboardDescriptor == null
                      ||
                      CurrentDashboardDescriptor.AlertColumns.Any( (elmt) => elmt.PropertyDef == pdef );

            return cannot;
        }

        protected override void Dispose( bool disposing )
        {
            // Disposes the designer container, which owns ulCustomize.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
	}
}
