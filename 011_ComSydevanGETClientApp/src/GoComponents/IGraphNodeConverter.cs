#region Using directives
using System;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Northwoods.Go;
#endregion

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
    #region public interface IGraphNodeConverter    //
    /// <summary>
    /// Defines the interface who'll accept to run standalone. We need this non generic interface to allow the creation of graphs with
    /// non automatically determined configurators.
    /// </summary>
    public interface IGraphNodeConverter
    {
        #region methods

        /// <summary>
        /// Untyped entry point, so node converters can be picked at run time without their generic
        /// types.
        /// </summary>
        IGoNode Convert(INetNode node);

        #endregion
    }
    #endregion
    #region public interface IGraphNodeConfigurator<TNetworNodeConfigurator, TRealNodeConfigurator>   //
    public interface IGraphNodeConverter<TNetworkNode, TRealNode>
        : IGraphNodeConverter
        where TNetworkNode : INetNode
        where TRealNode : IGoNode
    {
        #region methods

        /// <summary>
        /// Typed overload of Convert for the specific node types.
        /// </summary>
        TRealNode Convert(TNetworkNode node);
        #endregion
    }

    #endregion
}
