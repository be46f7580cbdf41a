using Com.Sydevan.GET.BusinessLayer.Admin;

namespace Com.Sydevan.GET.BusinessLayer.Security
{
    /// <summary>
    /// Summary description for UserValidityInfo.
    /// </summary>
    public class UserValidityInfo
    {
        #region Fields

        /// <summary>
        /// No validity rule
        /// </summary>
        public const char NoRule = 'N';
        /// <summary>
        /// Validity by date (n-days after account was created)
        /// </summary>
        public const char ByDate = 'D';
        /// <summary>
        /// Validity by number of days n (after first access)
        /// </summary>
        public const char ByDayCount = 'C';
        /// <summary>
        ///  Validity by number of sessions
        /// </summary>
        public const char BySessionCount = 'S';
        /// <summary>
        ///  Validity until date
        /// </summary>
        public const char UntilDate = 'B';

        /// <summary>
        /// Validity tracking mode
        /// </summary>
        private char mode;

        /// <summary>
        /// Number of days before expiration by date
        /// </summary>
        private int bydate;

        /// <summary>
        /// Number of days before expiration by day count
        /// </summary>
        private int bydaycount;

        /// <summary>
        /// Number of sessions before expiration by session count
        /// </summary>
        private int bysessioncount;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor defines given validity rule
        /// </summary>
        public UserValidityInfo(char mode, int bydate, int bydaycount, int bysessioncount)
        {
            this.mode = mode;
            this.bydate = bydate;
            this.bydaycount = bydaycount;
            this.bysessioncount = bysessioncount;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Check validity, regarding to validity rule
        /// </summary>
        public UserValidityStatus Validity
        {
            get
            {
                // UntilDate expires only below zero, while ByDate also expires at zero. For
                // example, bydate 0 gives Valid under UntilDate and DateExpired under ByDate. Any
                // unknown mode is Invalid.
                switch (mode)
                {
                    case NoRule:
                        return UserValidityStatus.Valid;
                    case UntilDate:
                        if (bydate < 0)
                            return UserValidityStatus.DateExpired;
                        else
                            return UserValidityStatus.Valid;
                    case ByDate:
                        if (bydate <= 0)
                            return UserValidityStatus.DateExpired;
                        else
                            return UserValidityStatus.Valid;
                    case ByDayCount:
                        if (bydaycount < 0)
                            return UserValidityStatus.DayCountExpired;
                        else
                            return UserValidityStatus.Valid;
                    case BySessionCount:
                        if (bysessioncount < 0)
                            return UserValidityStatus.SessionCountExpired;
                        else
                            return UserValidityStatus.Valid;
                    default:
                        return UserValidityStatus.Invalid;
                }
            }
        }

        #endregion

        /// <summary>
        /// Stringify this object
        /// </summary>
        public override string ToString()
        {
            switch (mode)
            {
                case NoRule:
                    return "No rule";
                case UntilDate:
                    // bydate is negated for display: -3 reads "Expired before 3 days".
                    return string.Format("Expired before {0} days", -bydate);
                case ByDate:
                    return string.Format("Expires after {0} days after account creation", bydate);
                case BySessionCount:
                    return string.Format("Expires after {0} sessions", bysessioncount);
                case ByDayCount:
                    return string.Format("Expires after {0} days after first access", bydaycount);
                default:
                    return "Illegal!";
            }
        }
    } // class UserValidityInfo
} // namespace Com.Sydevan.GET.BusinessLayer.Security
