/*
 * Loads the full data graph of the group held as the window's entity and hands it, with the
 * window's translator, to the full-window HierarchicalViewControl. When the window was opened for
 * a company of that group, the view then focuses on that company. Any exception from the load, or
 * a non-OK status, is reported through the base window and leaves the view as it was.
 */
using System;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.Business.Graph;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    /// <summary>
    /// The ownership hierarchy of a group (its whole set of companies and legal links), drawn by a
    /// HierarchicalViewControl; a company given with the group is put in focus.
    /// </summary>
    public class HierarchicalViewWindow : GETEntityWindow
    {
        private readonly HierarchicalViewControl view;
        /// <summary>
        /// Only the two-argument constructor sets it, so a group assigned later through GroupEntity
        /// or Entity is drawn without a company focus.
        /// </summary>
        private readonly BOEntity company;

        public HierarchicalViewWindow()
        {
            this.view = new HierarchicalViewControl { Dock = DockStyle.Fill };
            this.Controls.Add(this.view);
        }

        public HierarchicalViewWindow(BOEntity group, BOEntity company)
            : this()
        {
            // The company is stored before Entity is assigned, so it is already known when the
            // graph for the group is loaded.
            this.company = company;
            this.Entity = group;
        }

        /// <summary>
        /// The group shown (the window's entity).
        /// </summary>
        public BOEntity GroupEntity
        {
            get { return this.Entity; }
            set { this.Entity = value; }
        }

        public override void OnEntityChanged(object sender, EventArgs args)
        {
            if (this.Entity == null)
                return;
            this.Text = this.Entity.DisplayName;
            DataGraph graph = new DataGraph();
            MessagingError error;
            try
            {
                graph.load(this.Entity.ID, 0, out error);
            }
            catch (Exception ex)
            {
                this.ManageExceptionDialog(ex);
                return;
            }
            if (error.Status != ResponseStatus.OK)
            {
                this.ManageMessagingError(error, 0);
                return;
            }
            this.view.DataGraph = graph;
            this.view.Settranslator(this.Translator);
            this.view.RenderLayout();
            if (this.company != null)
                this.view.SetCompanyFocus(this.company);
        }
    }
}
