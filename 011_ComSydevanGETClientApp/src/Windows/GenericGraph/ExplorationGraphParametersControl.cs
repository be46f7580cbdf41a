using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.BelroNex.Elements;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;

namespace Com.Sydevan.GET.ClientApp.Windows.GenericGraph
{
    /// <summary>
    /// Control for setting graph parameters in a exploration graph window
    /// </summary>
    public partial class ExplorationGraphParametersControl : GraphParametersControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExplorationGraphParametersControl"/> class.
        /// </summary>
        public ExplorationGraphParametersControl()
        {
            InitializeComponent();
            Translate();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExplorationGraphParametersControl"/> class.
        /// </summary>
        /// <param name="parms">The parameter string.</param>
        public ExplorationGraphParametersControl(string parms)
            : this()
        {
            // Setting the text here does not select anything in the list, which is filled later on
            // Load.
            ParameterString = parms;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Handles the Load event of the ExplorationGraphParametersControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ExplorationGraphParametersControl_Load(object sender, EventArgs e)
        {
            // Fills the list only once: the Load event can fire again when the control is
            // re-parented, and refilling would add duplicate entries and drop the current
            // selection.
            if (lbSelectedRelations.Items.Count == 0)
            {
                if (OwnerGraphWindow != null)
                {
                    List<BODef> _EntityDefs = new List<BODef>(OwnerGraphWindow.DistinctEntityDefs);

                    string[] _ExcludedRelations = ClientSettings.NGExcludedRelationsFromToolbox;

                    List<string> _excludedRelationNames = new List<string>();
                    // The settings value may be null, which is treated as an empty exclusion list.
                    if (_ExcludedRelations != null)
                    {
                        _excludedRelationNames.AddRange(_ExcludedRelations);
                    }

                    foreach (BORelationDef _RelationDef in BODictionary.RelationTypes)
                    {
                        // A relation is skipped if its name is in the excluded settings list or if
                        // either end is the dummy entity kind, so placeholder relations never
                        // appear in the list.
                        if (!_excludedRelationNames.Contains(_RelationDef.Name)
                            && _RelationDef.SrcType.Name != MessagingSettings.DummyEntityName
                            && _RelationDef.DestType.Name != MessagingSettings.DummyEntityName)
                        {
                            // Keeps a relation when at least one end is an entity kind already
                            // shown in the graph, since only those relations can reach neighbours
                            // of displayed items.
                            if (_EntityDefs.Contains(_RelationDef.SrcType) || _EntityDefs.Contains(_RelationDef.DestType))
                            {
                                ComboBoxElement<BORelationDef> _ComboBoxElement = new ComboBoxElement<BORelationDef>(_RelationDef, 
                                    GETUserControl._T(String.Format("m_relation_{0}", _RelationDef.Name)));
                                lbSelectedRelations.Items.Add(_ComboBoxElement);
                            }
                        }
                    }
                }
                else
                {
                    // With no owner window there are no displayed entity kinds to filter against,
                    // so every relation type is listed, including excluded and dummy ones.
                    foreach (BORelationDef _RelationDef in BODictionary.RelationTypes)
                    {
                        ComboBoxElement<BORelationDef> _ComboBoxElement = new ComboBoxElement<BORelationDef>(_RelationDef,
                            GETUserControl._T(String.Format("m_relation_{0}", _RelationDef.Name)));
                        lbSelectedRelations.Items.Add(_ComboBoxElement);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the lbSelectedRelations control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lbSelectedRelations_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> _lSelectedRelations = new List<string>();

            foreach (ComboBoxElement<BORelationDef> _SelectedItem in lbSelectedRelations.SelectedItems)
            {
                _lSelectedRelations.Add(_SelectedItem.Value.Name);
            }

            // Selected relation names are joined with '+', e.g. "A" and "B" give "rel=A+B"; with
            // nothing selected the result is "rel=".
            ParameterString = String.Format("rel={0}", String.Join("+", _lSelectedRelations.ToArray()));
        }

        #endregion
    }
}
