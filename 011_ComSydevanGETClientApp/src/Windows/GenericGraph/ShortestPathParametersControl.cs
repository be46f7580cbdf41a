/*
 * Lets the user pick relation types for a shortest-path graph and turns the selection into a
 * parameter string. On load, the list box is filled with relation types, limited to those touching
 * an entity type of the owning graph window when there is one. Each selection change rewrites
 * ParameterString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Com.BelroNex.Elements;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Properties;
using Com.Sydevan.GET.ClientApp.Windows;

namespace Com.Sydevan.GET.ClientApp.Windows.GenericGraph
{
    public partial class ShortestPathParametersControl : GraphParametersControl
    {
        public ShortestPathParametersControl()
        {
            InitializeComponent();
            Translate();
        }

        public ShortestPathParametersControl(string parms) : this()
        {
            base.ParameterString = parms;
        }
        /// <summary>
        /// Joins the names of the selected relations with '+'. Selecting A and B gives "rel=A+B",
        /// and clearing the selection gives "rel=".
        /// </summary>
        private void lbSelectedRelations_SelectedIndexChanged( object sender, EventArgs e )
        {
            List<string> rel = new List<string>();
            foreach ( ComboBoxElement<BORelationDef> cbElem in this.lbSelectedRelations.SelectedItems )
            {
                rel.Add( cbElem.Value.Name );
            }
            ParameterString = string.Format( "rel={0}", string.Join( "+", rel.ToArray() ) );
        }

        private void ShortestPathParametersControl_Load( object sender, EventArgs e )
        {
            // Items are added only while the list is empty, so repeated loads do not duplicate
            // them.
            if ( this.lbSelectedRelations.Items.Count == 0 )
            {
                ComboBoxElement<BORelationDef> rcbe;
                if ( base.OwnerGraphWindow != null )
                {
                    List<BODef> types = new List<BODef>( base.OwnerGraphWindow.DistinctEntityDefs );

                    foreach ( BORelationDef rel in BODictionary.RelationTypes )
                    {
                        // A relation qualifies when its source or destination type is among the
                        // window's entity definitions. Its display text comes from _T with the key
                        // m_relation_ followed by the relation name.
                        if ( types.Contains( rel.SrcType ) ||
                            types.Contains( rel.DestType ) )
                        {
                            rcbe = new ComboBoxElement<BORelationDef>( rel, GETUserControl._T( string.Format( "m_relation_{0}", rel.Name ) ) );
                            this.lbSelectedRelations.Items.Add( rcbe );
                        }
                    }
                }
                else
                {
                    foreach ( BORelationDef rel in BODictionary.RelationTypes )
                    {
                        rcbe = new ComboBoxElement<BORelationDef>( rel, GETUserControl._T( string.Format( "m_relation_{0}", rel.Name ) ) );
                        this.lbSelectedRelations.Items.Add( rcbe );
                    }
                }
            }
        }
    }
}
