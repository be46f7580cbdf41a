/*
 * Describes one release by version, patch number, date, file name and optional comment, and
 * converts it to and from a single tab-separated line. ToString writes the line and TryParse reads
 * it.
 */
using System;
using System.Linq;
using System.Text;

namespace Com.Sydevan.GET.BusinessLayer.Admin
{
    public class ReleaseDescriptor
    {
        private Version version;
        private short patchnum;
        private string comment;
        private DateTime date;
        private string filename;

        /// <summary>
        /// version and filename are required, and null for either throws ArgumentNullException;
        /// comment may be null.
        /// </summary>
        public ReleaseDescriptor(Version version, short patchnum, DateTime date, string filename, string comment)
        {
            if (version == null || filename == null)
                throw new ArgumentNullException();
            this.version = version;
            this.patchnum = patchnum;
            this.date = date;
            this.filename = filename;
            this.comment = comment;
        }

        /// <summary>
        /// new Version throws on text that is not a valid version, such as "1" or "abc".
        /// </summary>
        public ReleaseDescriptor(string versionstr, short patchnum, DateTime date, string filename, string comment)
            : this(new Version(versionstr), patchnum, date, filename, comment)
        {
        }

        #region Properties
        public Version Version
        {
            get
            {
                return version;
            }
        }

        public short PatchNumber
        {
            get
            {
                return patchnum;
            }
        }

        public DateTime Date
        {
            get
            {
                return date;
            }
        }

        public string FileName
        {
            get
            {
                return filename;
            }
        }
        
        public string Comment
        {
            get
            {
                return comment;
            }
        }
        #endregion

        /// <summary>
        /// A zero patch number is left out, giving 4 fields instead of 5. The date is written as
        /// ticks, and a tab always follows the file name. For example, 1.2 with patch 3 and no
        /// comment gives "1.2\t3\t&lt;ticks&gt;\tsetup.zip\t".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(version.ToString());
            sb.Append('\t');
            if (patchnum != 0)
            {
                sb.Append(patchnum);
                sb.Append('\t');
            }
            sb.Append(date.Ticks);
            sb.Append('\t');
            sb.Append(filename);
            sb.Append('\t');
            if (comment != null)
            {
                sb.Append(comment);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The field count decides the layout: 5 fields mean a patch number follows the version,
        /// and 4 mean patch 0. A bad version, patch or tick value throws instead of returning
        /// false, and a tab inside the file name or comment changes the count.
        /// </summary>
        public static bool TryParse(string toparse, out ReleaseDescriptor desc)
        {
            if (!toparse.Contains('\t'))
            {
                desc = null;
                return false;
            }

            string[] goodlines = toparse.Split('\t');
            if (goodlines.Length != 4 && goodlines.Length != 5)
            {
                desc = null;
                return false;
            }
            int i = 0;
            Version v = new Version(goodlines[i++]);
            short patch = 0;
            if (goodlines.Length == 5)
                patch = short.Parse(goodlines[i++]);

            DateTime date = new DateTime(long.Parse(goodlines[i++]));
            string f = goodlines[i++];
            // An empty last field becomes a null comment, which matches what ToString writes when
            // there is no comment.
            string c = goodlines[i++];
            if (c.Length == 0)
                c = null;
            desc = new ReleaseDescriptor(v, patch, date, f, c);
            return true;
        }
    }
}
