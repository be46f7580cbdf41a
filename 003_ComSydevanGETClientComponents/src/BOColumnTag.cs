/*
 * Describes one grid column that shows a business-object property seen through a role, along with
 * its sort order, access level, group colour and dashboard flags. Equality and hashing use only
 * the role and the property name, so tags that differ only in linked tag, order, colour or flags
 * are equal. GetRelatedBO uses the role to find, inside a relation object, the entity the column
 * reads from.
 */
using System.Drawing;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.ClientComponents
{
    public class BOColumnTag
    {
        private readonly BORole role;
        private readonly BOPropertyDef propdef;
        private BOColumnTag linkedTag;
        private bool mini;
        private bool first;
        
        private Access access;
        private SortDirection order = SortDirection.Ascending;
        private Color color = Color.Transparent;

        /// <summary>
        /// Every shorter constructor ends up here, so the initial values on the order and color
        /// fields are always overwritten.
        /// </summary>
        public BOColumnTag(BORole role, BOPropertyDef pdef, BOColumnTag linkedTag, Access access, SortDirection order, Color color, 
            bool mini = false, bool first = false)
        {
            this.role = role;
            propdef = pdef;
            this.linkedTag = linkedTag;
            this.mini = mini;
            this.access = access;
            this.order = order;
            this.first = first;
            this.color = color;
        }

        /// <summary>
        /// Gives a tag with no property definition, public access, SortDirection.None and a
        /// transparent colour.
        /// </summary>
        public BOColumnTag(BORole role)
            : this(role, null)
        {
        }

        public BOColumnTag(BORole role, BOPropertyDef pdef)
            : this(role, pdef, null, Access.Public, SortDirection.None, Color.Transparent)
        {
        }

        /// <summary>
        /// Gets the role
        /// </summary>
        public BORole Role
        {
            get
            {
                return role;
            }
        }

        public BOColumnTag LinkedTag
        {
            get
            {
                // The linked tag can be changed after construction, unlike the role and property
                // definition.
                return linkedTag;
            }
            set { linkedTag = value; }
        }

        public BOPropertyDef PropertyDef
        {
            get
            {
                return propdef;
            }
        }

        public SortDirection Order
        {
            get
            {
                return order;
            }
        }

        public bool MiniDashboard
        {
            get
            {
                return mini;
            }
        }

        public bool First
        {
            get
            {
                return first;
            }
            set { first = value; }
        }

        public Access Access
        {
            get
            {
                return access;
            }
        }

        public Color GroupColor
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// For a relation object and any role other than SYSTEM, returns the entity at that role.
        /// For SYSTEM, or for an object that is not a relation, returns the element itself.
        /// </summary>
        public BO GetRelatedBO(BO elmt)
        {
            BO retval = elmt;

            if (Role != BORole.SYSTEM && elmt.IsRelation)
            {
                retval = elmt.AsRelation.GetEntity(Role);
            }

            return retval;
        }

        public override int GetHashCode()
        {
            // Matches Equals by hashing only the role and the property name; a null property
            // definition adds 0.
            return role.GetHashCode() ^ (propdef == null ? 0 : propdef.Name.GetHashCode());
        }

        public override string ToString()
        {
            // Calls the linked tag's own ToString, so a chain of linked tags is written out in
            // full.
            return string.Format("{0} - {1} (Linked={2}; mini={3}; access={4}; first={5})", Role, PropertyDef,
                LinkedTag, MiniDashboard, Access, first);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is BOColumnTag))
            {
                return false;
            }

            BOColumnTag other = obj as BOColumnTag;
            // Two tags without property definitions are equal when their roles match; if only one
            // of them has a definition, they are never equal.
            return role == other.role && (propdef == null ? other.propdef == null : other.propdef != null && propdef.Name == other.propdef.Name);
        }
    }
}
