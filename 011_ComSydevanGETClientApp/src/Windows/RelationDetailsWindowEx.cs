/*
 * Lists a relation in a two-column property and value ListView whenever the relation changes:
 * first the source and destination names, then each property the relation holds. The properties
 * are loaded from the server first. A non-OK status is reported, but the list is still filled from
 * whatever the relation holds.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    /// <summary>
    /// Shows one relation (the RelationDetails task): its two entities and the values of its
    /// properties, loaded from the server when the relation is set.
    /// </summary>
    public class RelationDetailsWindowEx : GETRelationWindow
    {
        private readonly ListView _details;

        public RelationDetailsWindowEx()
        {
            _details = new ListView();
            _details.Dock = DockStyle.Fill;
            _details.View = View.Details;
            _details.FullRowSelect = true;
            _details.Columns.Add(_T("m_Property"), 200);
            _details.Columns.Add(_T("m_Value"), 300);
            Controls.Add(_details);
        }

        public override void OnRelationChanged(object sender, EventArgs args)
        {
            // The list is cleared first, so a null relation leaves it empty.
            _details.Items.Clear();
            BORelation rel = Relation;
            if (rel == null)
                return;
            MessagingError error;
            Messaging.LoadBO(rel, rel.Type.Properties.Values, out error);
            if (error != null && error.Status != BusinessLayer.Communication.ResponseStatus.OK)
                ManageMessagingError(error, 0);
            Text = TabText = _T("m_relation_" + rel.TypeName);
            _details.Items.Add(new ListViewItem(new[] { _T("m_Source"), rel.SourceEntity == null ? null : rel.SourceEntity.DisplayName }));
            _details.Items.Add(new ListViewItem(new[] { _T("m_Destination"), rel.DestEntity == null ? null : rel.DestEntity.DisplayName }));
            // Walks the type's property definitions and keeps only those present in the relation,
            // so properties the load did not fill are left out. A null value shows as an empty
            // cell.
            foreach (BOPropertyDef pdef in rel.Type.Properties.Values.Where(p => rel.Properties.ContainsKey(p.Name)))
            {
                object value = rel[pdef];
                _details.Items.Add(new ListViewItem(new[] { _T("m_property_" + pdef.Name), value == null ? null : value.ToString() }));
            }
        }
    }
}
