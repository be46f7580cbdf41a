/*
 * Loads the graph of groups around the window's entity and keeps only the links of one relation
 * when RelationDef is set. It hands the result to the full-window GroupGroupViewControl with the
 * entity as entry node. When the control requests a new graph, the requested group is assigned to
 * Entity, which brings the load back here for that group. Errors are reported through the base
 * window, and the curtain is always lifted.
 */
using System;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.Business.Graph;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    /// <summary>
    /// The groups linked to a group and the links between them, drawn by a GroupGroupViewControl
    /// with the group as entry node. A double click on another group loads its graph.
    /// </summary>
    public class GroupGroupViewWindow : GETEntityWindow
    {
        private const double MinWeight = 0;
        private const int MaxNofJumps = 2;
        private const int MaxNofGroups = 50;

        private readonly GroupGroupViewControl view;

        public GroupGroupViewWindow()
        {
            this.view = new GroupGroupViewControl { Dock = DockStyle.Fill };
            // Going back through Entity makes the requested group the new centre of this same
            // window; no other window is opened.
            this.view.evtRequestNewGraph += (s, e) => this.Entity = e.Entity;
            this.Controls.Add(this.view);
        }

        /// <summary>
        /// this() runs first, so the view exists and listens for requests before Entity is
        /// assigned.
        /// </summary>
        public GroupGroupViewWindow(BOEntity group)
            : this()
        {
            this.Entity = group;
        }

        /// <summary>
        /// The relation whose links are drawn; null draws every link between the groups.
        /// </summary>
        public BORelationDef RelationDef { get; set; }

        public override void OnEntityChanged(object sender, EventArgs args)
        {
            if (this.Entity == null)
                return;
            this.Text = this.Entity.DisplayName;
            this.ShowCurtain();
            try
            {
                GroupGroupGraph g = new GroupGroupGraph(this.Entity.ID, MinWeight, MaxNofJumps, MaxNofGroups);
                MessagingError error = Messaging.LoadGroupGroupGraph(g);
                if (error.Status != ResponseStatus.OK)
                {
                    this.ManageMessagingError(error, 0);
                    return;
                }
                // RelationDef is read only here, at load time, so changing it affects the next
                // load and not the graph already drawn. Links whose Type is another relation are
                // dropped before conversion, so the view never receives them.
                if (this.RelationDef != null)
                    g.GroupLegalLinks.RemoveAll(r => r.Type != this.RelationDef);
                this.view.EntityGraph = GraphConv.CpGroupGroup2MEntity(g, true);
                this.view.RenderLayout();
                this.view.SetEntryNode(this.Entity, false);
            }
            catch (MessagingException ex)
            {
                this.ManageExceptionDialog(ex);
            }
            finally
            {
                this.HideCurtain();
            }
        }
    }
}
