/*
 * Contract for asynchronous conversion of a network into a diagram document. ConvertAsync starts
 * the work and CancelAsync stops it, while IsRunning and Error expose its state. Events report
 * completion, failure, cancellation, a layout risk and progress.
 */
#region Using directives

using System;
using System.ComponentModel;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Northwoods.Go;

#endregion

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
    #region interface IGraphConverter
    public interface IGraphConverter
    {
        #region Events

        event EventHandler Done;
        event EventHandler Fail;
        event EventHandler Cancelled;
        event EventHandler LayoutRisk;
        event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        #endregion

        string Name { get; set; }
        
        GoDocument Document { get; }

        INetwork Network { get; set; }
        
        Exception Error { get; }
        
        bool IsRunning { get; }

        #region Methods

        void ConvertAsync();

        void CancelAsync();

        #endregion
    }
    #endregion
    #region interface IGraphConverter<TNodeConfigurator1,TEdgeConfigurator1>  //**
    /// <summary>
    /// The constraints tie each type argument to the non-generic node and edge converter
    /// interfaces, so a typed converter can also be used through them.
    /// </summary>
    public interface IGraphConverter<TNodeConverter, TEdgeConverter> : IGraphConverter
        where TNodeConverter : IGraphNodeConverter
        where TEdgeConverter : IGraphEdgeConverter
    {
        TNodeConverter NodeConverter { get; set; }

        TEdgeConverter EdgeConverter { get; set; }
    }
    #endregion
}
