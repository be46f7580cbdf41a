/*
 * Holds a list of group-to-role mappings, looks them up by group id or by tag, and writes and
 * reads that list as XML. GroupMap owns the list, and each GroupMapElement is a read-only record
 * filled either by its building constructor or by its own ReadXml. Add keeps group ids unique, but
 * ReadXml fills the list directly. Lookups return the first match in list order, and an absent
 * entry gives null or -1. GroupMap writes a count attribute and one Elmt element per entry, and
 * each element stores its fields as attributes of that Elmt.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;


namespace Com.Sydevan.GET.BusinessLayer.Communication
{
    /// <summary>Collection of group map elements</summary>
    public class GroupMap : IXmlSerializable
    {

        #region Instance Members

        /// <summary>
        /// Insertion order is kept, and every lookup below returns the first match in this order.
        /// </summary>
        List<GroupMapElement> elements;

        #endregion

        #region Constructors

        /// <summary>Default constructor</summary>
        public GroupMap()
        {
            this.elements = new List<GroupMapElement>();
        }

        #endregion

        #region Public Properties

        /// <summary>Return an enumerable collection of group map elements</summary>
        public IEnumerable<GroupMapElement> Elements
        {
            get
            {
                return this.elements;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>Add a new element</summary>
        /// <param name="elmt">Element to add</param>
        /// <returns>True if element was added, false otherwise (if group ids already exist)</returns>
        public bool Add(GroupMapElement elmt)
        {
            // Rejects an element whose GroupId is already present: adding id 5 twice returns true,
            // then false, and leaves one entry. Tags are not checked, so two elements may share a
            // tag.
            if (this.elements.Any(x => x.GroupId == elmt.GroupId))
                return false;
            this.elements.Add(elmt);
            return true;
        }

        /// <summary>Get element with given group id</summary>
        /// <param name="gpid">Element's group id</param>
        /// <returns>Group map element or null if not available</returns>
        public GroupMapElement this[int gpid]
        {
            get
            {
                // The list is scanned twice, once in HasGroup and once in First. The guard keeps
                // First from throwing when no element matches.
                if (HasGroup(gpid))
                    return this.elements.First(x => x.GroupId == gpid);
                return null;
            }
        }

        /// <summary>Return true if the group id is mapped</summary>
        /// <param name="gpid">Group id</param>
        /// <returns>True or False</returns>
        public bool HasGroup(int gpid)
        {
            if (this.elements.Count == 0)
                return false;
            return this.elements.Any(x => x.GroupId == gpid);
        }

        /// <summary>Find fisrt element with some tag</summary>
        /// <param name="tag">Tag name</param>
        /// <returns>Element, or null if not found</returns>
        public GroupMapElement ElementByTag(String tag)
        {
            if (this.elements.Count == 0)
                return null;
            // Exists guards First, which would throw on no match. Tags are compared with string
            // equality, so a null tag matches elements whose tag is null.
            if (this.elements.Exists(x => x.GroupTag == tag))
                return this.elements.First(x => x.GroupTag == tag);
            return null;
        }

        /// <summary>Find fisrt element with given Id</summary>
        /// <param name="id">Id</param>
        /// <returns>Element, or null if not found</returns>
        public GroupMapElement ElementById(int id)
        {
            if (this.elements.Count == 0)
                return null;
            if (this.elements.Exists(x => x.GroupId == id))
                return this.elements.First(x => x.GroupId == id);
            return null;
        }

        /// <summary>Search a group with some tag, return its assigned role if found</summary>
        /// <param name="tag">Tag name</param>
        /// <returns>Role id mapped to given tag</returns>
        public int RoleIdForTag(String tag)
        {
            // The -1 for an unknown tag equals GroupMapElement.NoRole, so a caller cannot tell a
            // missing tag from a group mapped to no role.
            if (this.elements.Count == 0)
                return -1;
            if (this.elements.Exists(x => x.GroupTag == tag))
                return this.elements.First(x => x.GroupTag == tag).RoleId;
            return -1;
        }

        /// <summary>Search a group with some id, return its assigned role if found</summary>
        /// <param name="id">Id</param>
        /// <returns>Role id mapped to given tag</returns>
        public int RoleIdForGroupId(int id)
        {
            if (this.elements.Count == 0)
                return -1;
            // Same pattern as RoleIdForTag, keyed on group id; since Add keeps ids unique, at most
            // one element matches unless ReadXml loaded duplicates.
            if (this.elements.Exists(x => x.GroupId == id))
                return this.elements.First(x => x.GroupId == id).RoleId;
            return -1;
        }
        #endregion

        #region Standard overrides
        /// <summary>String representation of the object</summary>
        public override string ToString()
        {
            return String.Format("({0} elements)", this.elements.Count);
        }
        #endregion

        #region IXmlSerializable Membres

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Replaces the current content rather than merging with it. The count attribute drives
            // the loop, so a missing attribute makes int.Parse throw, and Elmt children beyond
            // count are ignored.
            elements.Clear();
            int count = int.Parse(reader.GetAttribute("count"));
            // Moves from the GroupMap element to its first Elmt child before the loop starts.
            reader.ReadToDescendant("Elmt");
            for (int i = 0; i < count; i++)
            {
                GroupMapElement elmt = new GroupMapElement();
                // Reads only the attributes of the current Elmt and leaves the reader in place;
                // the Read below advances to the next node. Elements go straight into the list, so
                // Add's duplicate-id check does not apply here.
                elmt.ReadXml(reader);
                elements.Add(elmt);
                reader.Read();// read to next element, won't read to the end if no element left
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Invariant culture keeps the number parseable by ReadXml whatever the writer's locale
            // is.
            writer.WriteAttributeString("count", elements.Count.ToString(System.Globalization.CultureInfo.InvariantCulture));
            foreach (GroupMapElement elmt in elements)
            {
                writer.WriteStartElement("Elmt");
                elmt.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
        #endregion
    }

    /// <summary> An element of a group map</summary>
    public sealed class GroupMapElement : IXmlSerializable
    {

        #region Constants
        /// <summary>
        /// Role id meaning the group maps to no role; HasRole compares against it.
        /// </summary>
        public const int NoRole = -1;
        #endregion

        #region Instance members

        /// <summary>
        /// These fields are set only by the building constructor or by ReadXml, and the public
        /// properties expose them read-only.
        /// </summary>
        int gpid;
        String gpname;
        String gptag;
        int roleid;
        String rolename;

        #endregion

        #region Constructors

        /// <summary> Default constructor, used by serialization subsystem </summary>
        public GroupMapElement()
            : base()
        {
        }

        /// <summary> Building constructor </summary>
        public GroupMapElement(int gpid, String gpname, String gptag, int roleid, String rolename)
        {
            this.gpid = gpid;
            this.gpname = gpname;
            this.gptag = gptag;
            this.roleid = roleid;
            this.rolename = rolename;
        }

        #endregion

        #region Public properties

        /// <summary> Returns the id of the mapped group</summary>
        public int GroupId
        {
            get { return this.gpid; }
        }

        /// <summary> Returns the name of the mapped group</summary>
        public String GroupName
        {
            get { return this.gpname; }
        }

        /// <summary> Returns the tag of the mapped group</summary>
        public String GroupTag
        {
            get { return this.gptag; }
        }

        /// <summary> Returns the mapped role or -1 (NoRole) if this element doesnt map to an existing role</summary>
        public int RoleId
        {
            get { return roleid; }
        }

        /// <summary> Returns the name of the mapped role</summary>
        public String RoleName
        {
            get { return rolename; }
        }

        /// <summary> Returns true if it maps to an existing role</summary>
        public bool HasRole
        {
            get { return (this.roleid != NoRole); }
        }

        #endregion

        #region Standard overrides

        /// <summary> String representation of the object</summary>
        public override string ToString()
        {
            // For example, tag ADM, name Admins and role 3 give "[ADM] Admins => 3". The role id
            // is shown, not the role name.
            return String.Format("[{0}] {1} => {2}",
                this.gptag,
                this.gpname, this.roleid);
        }

        /// <summary> Returns a hash of the object</summary>
        public override int GetHashCode()
        {
            // The hash depends on the group id alone, the same key GroupMap uses for uniqueness.
            return this.gpid.GetHashCode();
        }
        #endregion

        #region IXmlSerializable Membres

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // gpid and roleid are required, because a missing attribute makes int.Parse throw.
            // Missing string attributes just leave null.
            this.gpid = int.Parse(reader.GetAttribute("gpid"));
            this.gpname = reader.GetAttribute("gpname");
            this.gptag = reader.GetAttribute("gptag");
            this.roleid = int.Parse(reader.GetAttribute("roleid"));
            this.rolename = reader.GetAttribute("rolename");
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Numbers are written with invariant culture so ReadXml can parse them back. String
            // fields are written as given.
            writer.WriteAttributeString("gpid", this.gpid.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("gpname", this.gpname);
            writer.WriteAttributeString("gptag", this.gptag);
            writer.WriteAttributeString("roleid", this.roleid.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("rolename", this.rolename);
        }
        #endregion
    }
}
