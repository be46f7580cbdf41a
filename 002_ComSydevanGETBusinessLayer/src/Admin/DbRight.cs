/*
 * Holds one permission entry that links a function ID to a profile ID with an allow flag. The
 * values are fixed at construction, and equality and hashing use only the function and profile
 * pair.
 */
namespace Com.Sydevan.GET.BusinessLayer.Admin
{
    public class DbRight
    {
        private int fnid;
        private int profileid;
        private bool allow;

        public DbRight(int fnid, int profileid, bool allow)
        {
            this.fnid = fnid;
            this.profileid = profileid;
            this.allow = allow;
        }

        #region Properties
        public int FunctionID
        {
            get
            {
                return fnid;
            }
        }

        public int ProfileID
        {
            get
            {
                return profileid;
            }
        }
        
        public bool Allowed
        {
            get
            {
                return allow;
            }
        }

        #endregion

        public override string ToString()
        {
            return string.Format("DbRight({0},{1},{2})", fnid, profileid, allow);
        }

        /// <summary>
        /// An int hashes to its own value, so function 3 with profile 5 hashes to 3 XOR 5 = 6. This
        /// agrees with Equals because both use only the two IDs.
        /// </summary>
        public override int GetHashCode()
        {
            return profileid.GetHashCode() ^ fnid.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is DbRight))
                return false;

            // Two rights for the same function and profile are equal even when Allowed differs, so
            // a set keyed on DbRight keeps only one of them.
            return ((obj as DbRight).fnid == fnid)
                && ((obj as DbRight).profileid == profileid);
        }
        
    }
}
