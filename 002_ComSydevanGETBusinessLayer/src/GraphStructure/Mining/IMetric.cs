using System;
using System.ComponentModel;

namespace Com.Sydevan.GET.BusinessLayer.GraphStructure.Mining
{
    /// <summary>
    /// Interface that must be implemented by PageRank calculation classes.
    /// </summary>
    interface IMetric<T>
    {
        /// <summary>
        /// Occurs when the page rank computation completed successfully.
        /// </summary>
        event EventHandler Success;

        /// <summary>
        /// Occurs when the page rank computation encountered problem.
        /// </summary>
        event EventHandler Failure;

        /// <summary>
        /// Occurs when the page rank computation has been cancelled by the user.
        /// </summary>
        event EventHandler Cancelled;

        /// <summary>
        /// Computations the percentage has changed.
        /// </summary>
        event EventHandler<ProgressChangedEventArgs> Progress;

        /// <summary>
        /// Compute the page rank with the specified page.
        /// </summary>
        /// <param name="element">The page.</param>
        /// <returns></returns>
        float ComputeMetric(T element);

        /// <summary>
        /// Asynchronous variant. The result is reported through the Success, Failure and Cancelled
        /// events. The bool return tells whether the computation was started.
        /// </summary>
        bool ComputeMetricAsync(T element);

        /// <summary>
        /// True while an asynchronous computation is running. CancelAsync applies only during that
        /// time.
        /// </summary>
        bool IsComputing
        {
            get;
        }

        /// <summary>
        /// Gets the error encountered if the CompletedEvent
        /// </summary>
        /// <value>The error.</value>
        Exception Error
        {
            get;
        }

        /// <summary>
        /// Gets the rank.
        /// </summary>
        /// <value>The rank.</value>
        float ComputedValue
        {
            get;
        }

        /// <summary>
        /// Requests cancellation. Completion is signalled through the Cancelled event, not through
        /// the return of this call.
        /// </summary>
        void CancelAsync();
    }
}
