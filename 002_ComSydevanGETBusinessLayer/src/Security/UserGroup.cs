/*
 * Models user groups: UserGroupInfo holds a group's attributes and its parent links, and UserGroup
 * extends it into a tree node with child groups, loaded users and a supervisor. Parent links are a
 * map from group ID to a flag: true for the principal parent and false for secondary parents.
 * UserGroupTree.GetTree uses the principal parent to attach a flat array of groups under one
 * another. Both classes serialise their fields as attributes of the current XML element, and
 * UserGroup adds a nested SubGroups element that holds each child recursively. Deep queries are
 * lazy depth-first iterators, recomputed on each enumeration.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.Dynamic;
using Com.Sydevan.GET.BusinessLayer.Admin;
using Com.Sydevan.GET.BusinessLayer.CaseManagement;

namespace Com.Sydevan.GET.BusinessLayer.Security
{
    /// <summary>
    /// Basic definition of a group: not user, not hierarchy
    /// </summary>
    public class UserGroupInfo : IXmlSerializable
    {
        /// <summary>
        /// Sentinel meaning "no parent"; it is also the initial ID of a group built with the
        /// parameterless constructor.
        /// </summary>
        public const int NoParentID = int.MinValue;

        #region private datas
        private int id = NoParentID;
        private string name = string.Empty;
        /// <summary>
        /// The key is a parent group ID; the value true marks the principal parent and false a
        /// secondary one. The field is protected so UserGroup.AddParent can enforce its own rules
        /// on it.
        /// </summary>
        protected Dictionary<int, bool> parentIds;
        private bool propagate = true;
        private bool hasChildren;
        private int userCount;
        private bool supervisionGroup;
        private int? catid;
        private string tag;
        private int maxcu;
        #endregion

        #region constructors

        public UserGroupInfo()
        {
            parentIds = new Dictionary<int, bool>();
        }

        /// <summary>
        /// Builds a group with no parents at all, a user count of 0 and propagation turned on.
        /// </summary>
        public UserGroupInfo(int id, string name, string tag, int? catid, int maxcu, bool supervisionGroup)
            : this(id, name, tag, catid, maxcu, 0, true, NoParentID, supervisionGroup)
        { }

        public UserGroupInfo(int id, string name, string tag, int? catid, int maxcu, int userCount, bool propagate, int parentGpId, bool supervisionGroup, params int[] extraGpIds)
            : this()
        {
            this.id = id;
            this.name = name;
            this.catid = catid;
            this.maxcu = maxcu;
            this.propagate = propagate;
            this.userCount = userCount;
            this.tag = tag;
            this.supervisionGroup = supervisionGroup;

            // Passing NoParentID as parentGpId leaves the group without a principal parent.
            if (parentGpId != NoParentID)
            { parentIds.Add(parentGpId, true); }

            if (extraGpIds != null)
            {
                // Dictionary.Add throws when an extra ID repeats itself or equals parentGpId.
                foreach (int gpid in extraGpIds)
                { parentIds.Add(gpid, false); }
            }
        }

        #endregion

        #region Public Properties

        public int ID { get { return id; } protected set { id = value; } }

        public int? CategoryID { get { return catid; } protected set { catid = value; } }

        public int MaxConcurrentUsers { get { return maxcu; } protected set { maxcu = value; } }

        public virtual int UserCount { get { return userCount; } protected set { userCount = value; } }

        /// <summary>
        /// A group that has only secondary parents is not a root.
        /// </summary>
        public bool IsRoot { get { return parentIds.Count == 0; } }

        public string Name { get { return name; } protected set { name = value; } }

        public string Tag { get { return tag; } protected set { tag = value; } }

        public bool Propagate { get { return propagate; } protected set { propagate = value; } }

        public bool SupervisionGroup { get { return supervisionGroup; } protected set { supervisionGroup = value; } }

        /// <summary>
        /// Get The ID of the principal parent group
        /// </summary>
        public int PrincipalParentGroupID
        {
            // Returns the first key flagged true, or NoParentID when there is none; for example,
            // parents {5:false, 3:true} give 3.
            get
            {
                int subgroupid = UserGroupInfo.NoParentID;
                foreach (int parentid in parentIds.Keys)
                {
                    if (parentIds[parentid])
                    {
                        subgroupid = parentid;
                        break;
                    }
                }

                return subgroupid;
            }
        }

        public IEnumerable<int> ParentGroupIds { get { return parentIds.Keys; } }
        public IEnumerable<int> SecondaryParentGroupIds
        {
            get
            {
                foreach (int gpid in parentIds.Keys)
                {
                    if (!parentIds[gpid])
                    { yield return gpid; }
                }
            }
        }

        /// <summary>
        /// The setter always throws; UserGroup overrides the getter to test its child groups.
        /// </summary>
        public virtual bool HasChildGroups { get { return hasChildren; } protected set { throw new InvalidOperationException(); } }

        #endregion

        #region public methodes

        /// <summary>
        /// Exact, case-sensitive comparison; a null argument matches a group whose tag is null.
        /// </summary>
        public bool MatchTag(string tag)
        { return this.tag == tag; }

        /// <summary>
        /// True only when gpid is a secondary parent; a principal parent or an unknown ID gives
        /// false.
        /// </summary>
        public bool FindAlternateParentGroup(int gpid)
        {
            if (!parentIds.ContainsKey(gpid))
            { return false; }
            else
            { return !parentIds[gpid]; }
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region IXmlSerializable Membres

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads attributes from the element the reader is on without advancing it; id, name and
        /// ucount are required, and the others are optional. UserCount goes through the virtual
        /// setter, which UserGroup forwards to the count stored here.
        /// </summary>
        public virtual void ReadXml(System.Xml.XmlReader reader)
        {
            id = int.Parse(reader["id"]);
            name = reader["name"];
            UserCount = int.Parse(reader["ucount"]);
            // Missing and empty tag attributes both read back as null.
            if (string.IsNullOrEmpty(reader["tag"]))
            { Tag = null; }
            else
            { Tag = reader.GetAttribute("tag"); }
            if (string.IsNullOrEmpty(reader["catid"]))
            { CategoryID = null; }
            else
            { CategoryID = int.Parse(reader["catid"]); }
            if (string.IsNullOrEmpty(reader["maxcu"]))
            { maxcu = 0; }
            else
            { maxcu = int.Parse(reader["maxcu"]); }

            // ppid becomes the principal parent.
            if (!string.IsNullOrEmpty(reader["ppid"]))
            { parentIds.Add(int.Parse(reader["ppid"]), true); }

            if (!string.IsNullOrEmpty(reader["super"]))
            { supervisionGroup = bool.Parse(reader["super"]); }
            else
            { supervisionGroup = false; }

            // otherpids is a semicolon-separated list; for example, "4;7" adds 4 and 7 as
            // secondary parents, and IDs already present, such as one equal to ppid, are skipped.
            if (!string.IsNullOrEmpty(reader["otherpids"]))
            {
                string[] pids = reader["otherpids"].Split(new char[] { ';' });

                foreach (string pid in pids)
                {
                    int gpid = int.Parse(pid);
                    if (!parentIds.ContainsKey(gpid))
                    { parentIds.Add(gpid, false); }
                }
            }
        }

        /// <summary>
        /// Writes attributes only; the caller owns the enclosing element.
        /// </summary>
        public virtual void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("id", ID.ToString());
            writer.WriteAttributeString("name", Name);
            writer.WriteAttributeString("ucount", UserCount.ToString());
            writer.WriteAttributeString("tag", Tag);
            if (CategoryID != null)
            { writer.WriteAttributeString("catid", CategoryID.ToString()); }
            writer.WriteAttributeString("maxcu", MaxConcurrentUsers.ToString());
            writer.WriteAttributeString("super", supervisionGroup.ToString());
            if (PrincipalParentGroupID != NoParentID)
            { writer.WriteAttributeString("ppid", PrincipalParentGroupID.ToString()); }

            // For example, secondary parents 4 and 7 build "4;7;", and the trailing semicolon is
            // then removed to give "4;7".
            List<int> secGpIds = new List<int>(SecondaryParentGroupIds);
            if (secGpIds.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (int gpid in secGpIds)
                { sb.AppendFormat("{0};", gpid); }
                sb.Remove(sb.Length - 1, 1);
                writer.WriteAttributeString("otherpids", sb.ToString());
            }
        }
        #endregion
    }

    /// <summary>
    /// Represent a user group and the sub-groups as a tree of user groups
    /// </summary>
    public sealed class UserGroup : UserGroupInfo
    {
        /// <summary>
        /// Direct children only, keyed by their group ID.
        /// </summary>
        private Dictionary<int, UserGroup> childGroups;
        /// <summary>
        /// Stays null until the first AddUser call, which lets UserCount fall back to the count
        /// stored from the constructor or from XML.
        /// </summary>
        private List<UserInfo> internalUsers;
        /// <summary>
        /// The first user added with the Supervisor case role.
        /// </summary>
        private UserInfo supervisor;

        /// <summary>
        /// Constructor used in Deserialization
        /// </summary>
        public UserGroup()
        {
            childGroups = new Dictionary<int, UserGroup>();
            internalUsers = null;
            supervisor = null;
        }

        /// <summary>
        /// Build a group with its direct child groups
        /// </summary>
        public UserGroup(int id, string name, string tag, int? catid, int maxcu, bool propagate, UserGroup parent, bool supervision, IList<UserGroup> children)
            : base(id, name, tag, catid, maxcu, 0, propagate, parent == null ? NoParentID : parent.ID, supervision)
        {
            // The parent's ID becomes the principal parent, but this group is not added to the
            // parent's children; a repeated child ID throws from Dictionary.Add.
            childGroups = new Dictionary<int, UserGroup>();
            if (children != null)
            {
                foreach (UserGroup child in children)
                { childGroups.Add(child.ID, child); }
            }
        }

        public UserInfo Supervisor { get { return supervisor; } }

        /// <summary>
        /// Rejects a second link to the same group and a second principal parent, both with
        /// ArgumentException.
        /// </summary>
        public void AddParent(int groupid, bool principal)
        {
            if (parentIds.ContainsKey(groupid))
            { throw new ArgumentException("Group is already linked"); }

            if (principal)
            {
                foreach (int gpid in parentIds.Keys)
                {
                    if (parentIds[gpid])
                    { throw new ArgumentException("Only one principal parent is accepted"); }
                }
            }

            parentIds.Add(groupid, principal);
        }

        public override bool HasChildGroups
        {
            get { return childGroups.Count > 0; }
            protected set { throw new InvalidOperationException(); }
        }

        //first level child groups (direct)
        public IEnumerable<UserGroup> ChildGroups { get { return childGroups.Values; } }

        //deep search with parents over children
        public IEnumerable<UserGroup> ChildGroupsDeep
        {
            get
            {
                // Pre-order depth-first: each child is yielded before its own descendants, so
                // A{B{C},D} gives B, C, D. Each level nests another iterator, so the cost grows
                // with the depth of the tree.
                foreach (UserGroup group in ChildGroups)
                {
                    yield return group;
                    foreach (UserGroup subgroup in group.ChildGroupsDeep)
                    { yield return subgroup; }
                }
            }
        }

        //deep search including self
        public IEnumerable<UserGroup> ChildGroupsDeepAndSelf
        {
            get
            {
                // Same order as ChildGroupsDeep, with this group first.
                yield return this;
                foreach (UserGroup group in ChildGroups)
                {
                    yield return group;
                    foreach (UserGroup subgroup in group.ChildGroupsDeep)
                    { yield return subgroup; }
                }
            }
        }

        public IEnumerable<string> TagsDeep
        {
            get
            {
                // Yields this group's non-empty tag first, then each child's tags recursively; a
                // tag shared by several groups appears once per group.
                if (!string.IsNullOrEmpty(Tag))
                { yield return Tag; }

                foreach (UserGroup subgroup in ChildGroups)
                {
                    foreach (string tag in subgroup.TagsDeep)
                    { yield return tag; }
                }
            }
        }

        //id of child groups (deep search)
        public IEnumerable<int> ChildGroupIdsDeep { get { foreach (UserGroup gp in ChildGroupsDeep) { yield return gp.ID; } } }

        public IEnumerable<UserGroup> TaggedChildGroups
        {
            get
            {
                foreach (UserGroup gp in ChildGroups)
                {
                    // Only direct children that have a non-empty tag and no children of their own,
                    // that is, tagged leaves.
                    if (!string.IsNullOrEmpty(gp.Tag) && !gp.HasChildGroups)
                    { yield return gp; }
                }
            }
        }

        public IEnumerable<UserGroup> TaggedChildGroupsDeep
        {
            get
            {
                // Also tests this group, then every descendant, using the same tagged-leaf test.
                if (!string.IsNullOrEmpty(Tag) && !HasChildGroups)
                { yield return this; }

                foreach (UserGroup gp in ChildGroupsDeep)
                {
                    if (!string.IsNullOrEmpty(gp.Tag) && !gp.HasChildGroups)
                    { yield return gp; }
                }
            }
        }

        #region Child Group Nanagement
        //Manage and add or suppress child
        public void AddChildGroup(UserGroup group)
        { childGroups.Add(group.ID, group); }

        /// <summary>
        /// Removing an ID that is not a direct child does nothing; deeper descendants are not
        /// searched.
        /// </summary>
        public void RemoveChildGroup(UserGroup group)
        { childGroups.Remove(group.ID); }

        public bool ContainsChildGroup(UserGroup group)
        {
            // The group itself matches by reference, while descendants match by ID.
            if (this == group)
            { return true; }

            foreach (UserGroup gp in ChildGroupsDeep)
            {
                if (gp.ID == group.ID)
                { return true; }
            }
            return false;
        }

        public UserGroup FindChildGroup(int gpId)
        {
            // Returns this group, or the first descendant with that ID in depth-first order, or
            // null; GetGroup below does the same.
            if (ID == gpId)
            { return this; }
            foreach (UserGroup gp in ChildGroupsDeep)
            {
                if (gp.ID == gpId)
                { return gp; }
            }
            return null;
        }

        /// <summary>
        /// Remove all child
        /// </summary>
        public void Clear()
        { childGroups.Clear(); }

        /// <summary>
        /// Get a direct child at given group id
        /// </summary>
        public UserGroup this[int gpid]
        { get { return childGroups[gpid]; } }
        #endregion Child Group Management

        #region Users Management

        /// <summary>
        /// Null until a user has been added.
        /// </summary>
        public ICollection<UserInfo> Users { get { return internalUsers; } }

        /// <summary>
        /// The user list is created on first use; a later user with the Supervisor role does not
        /// replace the first one.
        /// </summary>
        public void AddUser(UserInfo user)
        {
            if (internalUsers == null)
            { internalUsers = new List<UserInfo>(); }
            internalUsers.Add(user);

            if (user.CaseManagementRole == CaseUserRole.Supervisor && supervisor == null)
            { supervisor = user; }
        }

        public void AddUsers(IEnumerable<UserInfo> users)
        {
            foreach (UserInfo user in users)
            {
                AddUser(user);
                if (user.CaseManagementRole == CaseUserRole.Supervisor && supervisor == null)
                { supervisor = user; }
            }
        }

        #endregion User Management

        #region Public properties
        /// <summary>
        /// When users are loaded, the count is the size of the list; otherwise it is the value from
        /// the constructor (0) or from the ucount XML attribute.
        /// </summary>
        public override int UserCount
        {
            get
            {
                if (internalUsers == null)
                { return base.UserCount; }
                else
                { return internalUsers.Count; }
            }
            protected set { base.UserCount = value; }
        }
        #endregion Public properties

        public override string ToString()
        {
            // Children are appended without a separator, so A with leaf children B and C prints "A
            // { BC } ".
            StringBuilder sb = new StringBuilder(Name);
            if (HasChildGroups)
            {
                sb.Append(" { ");
                foreach (UserGroup child in childGroups.Values)
                { sb.Append(child.ToString()); }
                sb.Append(" } ");
            }

            return sb.ToString();
        }

        #region IXmlSerializable Membres

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            //base must be read first in order to have ChildGroups void of child and count set

            if (!reader.IsEmptyElement)
            {
                //Read SubGroup
                reader.ReadToDescendant("SubGroups");

                // Requires the count attribute on SubGroups; int.Parse throws if it is missing.
                int childrenCount = int.Parse(reader.GetAttribute("count"));
                if (childrenCount > 0)
                {
                    reader.ReadToDescendant("UserGroup");
                    // Reads exactly count children; each child's ReadXml handles its own
                    // attributes and subtree, and reader.Read then moves on to the next node.
                    for (int i = 0; i < childrenCount; i++)
                    {
                        UserGroup group = new UserGroup();
                        group.ReadXml(reader);
                        // A duplicate child ID throws from Dictionary.Add.
                        childGroups.Add(group.ID, group);
                        reader.Read();
                    }
                }
                if (!reader.IsEmptyElement)
                { reader.ReadEndElement(); }
                else
                { reader.Read(); }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            // A leaf writes no SubGroups element, so its own element gets no content.
            if (HasChildGroups)
            {
                writer.WriteStartElement("SubGroups");
                writer.WriteAttributeString("count", childGroups.Count.ToString());
                foreach (int gpid in childGroups.Keys)
                {
                    UserGroup child = childGroups[gpid];
                    // Each child is wrapped in a UserGroup element that holds its attributes and,
                    // recursively, its own SubGroups.
                    writer.WriteStartElement("UserGroup");
                    child.WriteXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Same lookup as FindChildGroup.
        /// </summary>
        public UserGroup GetGroup(int groupid)
        {
            if (ID == groupid)
            { return this; }
            foreach (UserGroup child in ChildGroupsDeep)
            {
                if (child.ID == groupid)
                { return child; }
            }
            return null;
        }

        #endregion
    }

    public static class UserGroupTree
    {
        /// <summary>
        /// Builds a tree from a flat array by linking each group under its principal parent, and
        /// returns the root.
        /// </summary>
        public static UserGroup GetTree(UserGroup[] groups)
        {
            SortedDictionary<int, UserGroup> tmp = new SortedDictionary<int, UserGroup>();

            foreach (UserGroup gp in groups)
            {
                // The first group with a given ID is kept, and later duplicates are ignored.
                if (!tmp.ContainsKey(gp.ID))
                { tmp.Add(gp.ID, gp); }
            }

            UserGroup root = null;
            // Groups are visited in ascending ID order. A group whose principal parent is
            // NoParentID, or is not in the array, becomes root; when several groups qualify, the
            // one with the highest ID is returned. For example, IDs 1 (no parent), 2 (parent 1)
            // and 3 (parent 2) give root 1, which has child 2, which has child 3.
            foreach (int gpId in tmp.Keys)
            {
                UserGroup gp = tmp[gpId];
                int subgpId = gp.PrincipalParentGroupID;
                if (subgpId != UserGroupInfo.NoParentID && tmp.ContainsKey(subgpId))
                { tmp[subgpId].AddChildGroup(gp); }
                else
                { root = gp; }
            }

            return root;
        }
    }
}
