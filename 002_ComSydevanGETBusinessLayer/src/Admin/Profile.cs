/*
 * Represents an access profile: ID, name, description, creator, optional last modifier, a type
 * byte tested against UserTypeEnum constants, and a list of DbRight entries. IsAllowed decides
 * whether the profile may use a function by looking up its right, and denies when no right exists.
 */
using System.Collections.Generic;

using Com.Sydevan.GET.BusinessLayer;

namespace Com.Sydevan.GET.BusinessLayer.Admin
{
    public class Profile
    {
        public const int NewID = int.MinValue;

        private int id;
        private string name;
        private bool disabled;
        private byte type;
        private string description;
        private int creatorid;
        private int? modifierid;

        private List<DbRight> rights;

        /// <summary>
        /// Copies rights into a private list, so later changes to the passed sequence do not reach
        /// the profile. A null rights makes the List constructor throw ArgumentNullException. A new
        /// profile starts enabled with no modifier.
        /// </summary>
        public Profile(int id, string name, string desc, byte type, int creatorid, IEnumerable<DbRight> rights)
        {
            this.id = id;
            this.name = name;
            this.description = desc;
            this.type = type;
            this.creatorid = creatorid;

            this.modifierid = null;
            this.disabled = false;

            this.rights = new List<DbRight>(rights);
        }

        #region Property

        public int ID
        {
            get
            {
                return id;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public bool Disabled
        {
            get
            {
                return disabled;
            }
            set
            {
                disabled = value;
            }
        }

        public int CreatorID
        {
            get
            {
                return creatorid;
            }
        }

        public int? ModifierID
        {
            get
            {
                return modifierid;
            }
            set
            {
                modifierid = value;
            }
        }

        public bool IsUser
        {
            get
            {
                // True when type and the constant share any set bit; each of the three type checks
                // tests its own constant.
                return (type & UserTypeEnum.UserProfile) > 0;
            }
        }

        public bool IsCustomer
        {
            get
            {
                return (type & UserTypeEnum.CustomerProfile) > 0;
            }
        }

        public bool IsAdmin
        {
            get
            {
                return (type & UserTypeEnum.AdminProfile) > 0;
            }
        }

        public IEnumerable<DbRight> Rights
        {
            get
            {
                // Returns the internal list itself, not a snapshot.
                return rights;
            }
        }

        #endregion

        /// <summary>
        /// Scans in order, and the first right with a matching function ID decides, so later
        /// duplicates are ignored. With rights {(7, not allowed)}, both IsAllowed(7) and
        /// IsAllowed(8) return false.
        /// </summary>
        public bool IsAllowed(int fnid)
        {
            DbRight dbr = null;

            foreach (DbRight r in rights)
                if (r.FunctionID == fnid)
                {
                    dbr = r;
                    break;
                }

            if (dbr == null)
                return false; // Default = not allowed
            else
                return dbr.Allowed;
            
        }


    }
}
