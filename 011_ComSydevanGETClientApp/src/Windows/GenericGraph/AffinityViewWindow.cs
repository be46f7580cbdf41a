/*
 * Loads the affinity graph of the window's entity from the server each time the entity changes,
 * converts it for display and hands it to the full-window AffinityViewControl, which then lays it
 * out, fits it and centres the entity. The load runs behind a curtain. A non-OK status or a
 * MessagingException is reported through the base window's handlers, and the curtain is lifted in
 * every case.
 */
using System;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.Business.Graph;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.MessagingLayer.NonGeneric;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    /// <summary>
    /// The people close to a person (through management and legal links) and their companies,
    /// drawn by an AffinityViewControl around the person.
    /// </summary>
    public class AffinityViewWindow : GETEntityWindow
    {
        /// <summary>
        /// These limits go with every request: how far the graph reaches through affinity and legal
        /// links, and how many people and companies it may hold.
        /// </summary>
        private const int NofAffinityJumps = 2;
        private const int NofLegalJumps = 1;
        private const int MaxNofPeople = 50;
        private const int MaxNofCompanies = 50;

        private readonly AffinityViewControl view;

        public AffinityViewWindow()
        {
            this.view = new AffinityViewControl { Dock = DockStyle.Fill };
            this.Controls.Add(this.view);
        }

        public override void OnEntityChanged(object sender, EventArgs args)
        {
            if (this.Entity == null)
                return;
            this.Text = this.Entity.DisplayName;
            // The curtain is lifted in the finally block, so both the early return on an error
            // status and a thrown exception leave the window usable. Exceptions other than
            // MessagingException still propagate after that.
            this.ShowCurtain();
            try
            {
                AffinityGraph g = new AffinityGraph(NofAffinityJumps, NofLegalJumps, MaxNofPeople, MaxNofCompanies);
                MessagingError error;
                Messaging.LoadAffinityGraph(this.Entity.ID, g, out error);
                if (error.Status != ResponseStatus.OK)
                {
                    this.ManageMessagingError(error, 0);
                    return;
                }
                this.view.EntityGraph = GraphConv.CpAffinity2MEntity(g);
                this.view.RenderLayout();
                this.view.ShowCompanyLabels = UserSettings.ShowCompanyNamesByDefault;
                this.view.FitInWindow();
                this.view.SetCenterNode(this.Entity);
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
