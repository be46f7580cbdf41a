/*
 * Contract for extending a GenericGraphWindow, attached through Bind. It supplies a parameter menu
 * and node and edge context menus, handles node and edge selection, and runs navigation queries
 * asynchronously, with IsProcessingQuery and NavigationQueryFinished reporting their progress.
 */
using System;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.ClientApp.Windows.GenericGraph;

namespace Com.Sydevan.GET.ClientApp.Windows.Extenders
{
    public interface IGenericGraphWindowExtender
    {
        event EventHandler<NetworkEventArgs> NavigationQueryFinished;

        ITranslator Translator { get; set; }
        MenuStrip GraphParameterMenuStrip { get; }
        ContextMenuStrip ContextExtenderForNode { get; }
        ContextMenuStrip ContextExtenderForEdge { get; }

        bool ProcessNavigationQueryAsync(INetNode node);
        bool IsProcessingQuery { get; }

        void OnNodeSelected(object sender, NodeEventArgs e);
        void OnEdgeSelected(object sender, EdgeEventArgs e);

        void Bind(GenericGraphWindow wnd);
    }
}
