/*
 * Read-only record of a licence's numeric ID, licence identifier and name, displayed as
 * "[LicenseID] Name".
 */
namespace Com.Sydevan.GET.BusinessLayer.Security
{
    public sealed class LicenseData
    {
        private int id;
        private string licenseid;
        private string licensename;

        /// <summary>
        /// The parameter order is name before licence identifier, the reverse of the field order.
        /// </summary>
        public LicenseData(int id, string licensename, string licenseid)
        {
            this.id = id;
            this.licenseid = licenseid;
            this.licensename = licensename;
        }

        public int ID
        {
            get { return id; }
        }

        public string LicenseID
        {
            get { return licenseid; }
        }

        public string Name
        {
            get { return licensename; }
        }

        public override string ToString()
        {
            return string.Format("[{0}] {1}", LicenseID, Name);
        }

        /// <summary>
        /// The hash depends only on LicenseID, so a null LicenseID makes this throw.
        /// </summary>
        public override int GetHashCode()
        {
            return LicenseID.GetHashCode();
        }
    }
}
