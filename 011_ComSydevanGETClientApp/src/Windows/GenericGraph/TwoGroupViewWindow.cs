/*
 * Builds the graph of the companies of a relation's two groups and renders it in the full-window
 * TwoGroupViewControl. Nothing is loaded until LoadGraph is called, and LoadGraph does nothing
 * while no relation is set.
 */
using System;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.Business.Graph;
using Com.Sydevan.GET.Exceptions;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.MessagingLayer.NonGeneric;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    /// <summary>
    /// The companies of the two groups joined by a relation, side by side with the legal links
    /// between them, drawn by a TwoGroupViewControl once LoadGraph is called.
    /// </summary>
    public class TwoGroupViewWindow : GETRelationWindow
    {
        private readonly TwoGroupViewControl view;

        public TwoGroupViewWindow()
        {
            this.view = new TwoGroupViewControl { Dock = DockStyle.Fill };
            this.Controls.Add(this.view);
        }

        public void LoadGraph()
        {
            if (this.Relation == null)
                return;
            // The title names both ends, source first, as in "Group A - Group B".
            this.Text = this.Relation.SourceEntity.DisplayName + " - " + this.Relation.DestEntity.DisplayName;
            TwoGroupGraph g = new TwoGroupGraph(this.Relation.SourceEntity, this.Relation.DestEntity);
            MessagingError error;
            // Only the server call is guarded. A MessagingException or a non-OK status is reported
            // and ends the load before anything is drawn, while a failure in the conversion
            // propagates.
            try
            {
                error = Messaging.LoadTwoGroupGraph(g);
            }
            catch (MessagingException ex)
            {
                this.ManageExceptionDialog(ex);
                return;
            }
            if (error.Status != ResponseStatus.OK)
            {
                this.ManageMessagingError(error, 0);
                return;
            }
            this.view.RenderLayout(GraphConv.CpTwoGroup2VEntity(g));
        }
    }
}
