#region Using directives
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Northwoods.Go;
#endregion

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
    #region public interface IGraphEdgeConverter //
    /// <summary>
    /// Defines the interface who'll accept to run standalone. We need this non generic interface to allow the creation of graphs with
    /// non automatically determined edge converters.
    /// </summary>
    public interface IGraphEdgeConverter
    {
        /// <summary>
        /// Untyped entry point, so edge converters can be picked at run time without their generic
        /// types.
        /// </summary>
        IGoLink Convert(INetEdge edge);
    }
    #endregion
    #region interface IGraphEdgeConfigurator<TNetworkEdgeConfigurator, TRealEdgeConfigurator>  //**
    /// <summary>
    /// <para>
    /// This interface provides typed access to the elements of a 
    /// <see cref="IGraphEdgeConverter"/> interface and specifies constraints on 
    /// its type parameters.
    /// </para>
    /// </summary>
    /// <typeparam name="TNetworkEdge"></typeparam>
    /// <typeparam name="TRealEdge"></typeparam>
    public interface IGraphEdgeConverter<TNetworkEdge, TRealEdge>
        : IGraphEdgeConverter
        where TNetworkEdge : INetEdge
        where TRealEdge : IGoLink
    {
        #region methods
        /// <summary>
        /// Typed overload; an implementer generally routes the untyped Convert here after casting.
        /// </summary>
        TRealEdge Convert(TNetworkEdge edge);
        #endregion
    }
    #endregion
}
