/*
 * Immutable carriers that bundle a messaging error, a business object list and a "more" flag, with
 * a paged subclass adding row and page totals; every value is set once by a constructor and only
 * read afterwards.
 */
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    #region class WorkerResults
    public class WorkerResults
    {
        private MessagingError err;
        private bool more;
        private BOList results;

        /// <summary>
        /// Stores the arguments as given without null checks, so Error and Results can be null.
        /// </summary>
        public WorkerResults(MessagingError err, BOList results, bool more)
        {
            this.err = err;
            this.results = results;
            this.more = more;
        }

        public MessagingError Error
        {
            get { return err; }
        }

        public bool More
        {
            get { return more; }
        }

        public BOList Results
        {
            get { return results; }
        }
    }
    public class WorkerResultsPaged: WorkerResults
    {
        private int totalPages;
        private int totalRows;

        /// <summary>
        /// Parameter order is totalRows then totalPages, the reverse of the field declarations, so
        /// callers must match positions.
        /// </summary>
        public WorkerResultsPaged(MessagingError err, BOList results, bool more, int totalRows, int totalPages)
            : base(err, results, more)
        {
            this.totalRows = totalRows;
            this.totalPages = totalPages;
        }

        public int TotalPages
        {
            get { return totalPages; }
        }
        public int TotalRows
        {
            get { return totalRows; }
        }
    }
    #endregion
}
