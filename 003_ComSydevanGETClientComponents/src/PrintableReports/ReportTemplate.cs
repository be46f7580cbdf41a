/*
 * Turns an XML report layout into an in-memory template listing which business-object properties a
 * printable report shows and in which block. LoadTemplate loads the document and hands it to
 * BuildFrom. BuildFrom walks the fixed blocks under DetailScreen (Signaletics, Radar, ExtraGroups,
 * Alerts, Neighbors) and fills the template's private lists. Every property or placeholder element
 * goes through FillSection, which resolves names against the target type's property dictionary and
 * throws on unknown names. The nested cell, alert, section and neighborhood objects are fixed once
 * built, except that a section's cells are replaced through SetContent.
 */
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Com.Sydevan.GET.ClientComponents.PrintableReports
{
    /// <summary>
    /// Only LoadTemplate can create an instance, because the constructor is private. The public
    /// properties hand out the internal lists themselves, typed as IEnumerable.
    /// </summary>
    public sealed class ReportTemplate
    {
        private List<ReportTemplateCell> signaletics;
        private List<ReportTemplateCell> radarchart;
        private List<ReportTemplateAlertCell> alerts;
        private List<ReportTemplateSection> otherSections;
        private List<ReportTemplateNeighborhood> neighbors;

        /// <summary>
        /// Every list starts empty, so an optional block missing from the XML leaves an empty list
        /// rather than null.
        /// </summary>
        private ReportTemplate()
        {
            signaletics = new List<ReportTemplateCell>();
            radarchart = new List<ReportTemplateCell>();
            alerts = new List<ReportTemplateAlertCell>();
            otherSections = new List<ReportTemplateSection>();
            neighbors = new List<ReportTemplateNeighborhood>();
        }

        /// <summary>
        /// One shown property, with the role of the entity it is read from. A cell without a
        /// property is a placeholder.
        /// </summary>
        public class ReportTemplateCell
        {
            private BOPropertyDef pdef;
            private bool isAlert;
            private BORole role = BORole.Unknown;
            public ReportTemplateCell()
            {
                pdef = null;
            }
            public ReportTemplateCell(BOPropertyDef pdef, BORole role = BORole.Unknown, bool isAlert = false)
            {
                this.pdef = pdef;
                this.role = role;
                this.isAlert = isAlert;
            }

            public bool IsAlert { get { return isAlert; } }
            public bool IsPlaceholder { get { return pdef == null; } }
            public BOPropertyDef Property { get { return pdef; } }
            public BORole Role { get { return role; } }

            public override string ToString()
            {
                return IsPlaceholder ? "placeholder": string.Format("{0}.{1}",Role,Property.Name);
            }
            /// <summary>
            /// All placeholders hash to 0. IsAlert is left out of the hash, which still agrees with
            /// Equals, because equal cells must also share Role and Property.
            /// </summary>
            public override int GetHashCode()
            {
                if (IsPlaceholder)
                    return 0;
                return Role.GetHashCode() ^ Property.GetHashCode();
            }
            /// <summary>
            /// The type test also accepts subclasses, so an alert cell can equal a plain cell with
            /// the same role, property and flag. Two placeholders from the default constructor are
            /// equal: each has a null property, Unknown role and no alert flag.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null || !(obj is ReportTemplateCell))
                    return false;
                ReportTemplateCell other = obj as ReportTemplateCell;
                return other.Role == this.Role && other.Property == this.Property && other.IsAlert == this.IsAlert;
            }
        }
        /// <summary>
        /// A property that heads a group of sub-cells. The base is built with Unknown role and
        /// IsAlert false, so its alert nature comes from the type, not the flag.
        /// </summary>
        public class ReportTemplateAlertCell : ReportTemplateCell
        {
            private List<ReportTemplateCell> subelmts;
            private ReportTemplateAlertCell()
            {
                subelmts = new List<ReportTemplateCell>();
            }
            public ReportTemplateAlertCell(BOPropertyDef pdef, IEnumerable<ReportTemplateCell> subcells)
                : base(pdef)
            {
                // Copies the sequence, so later changes to the caller's list are not seen here.
                subelmts = new List<ReportTemplateCell>(subcells);
            }
            public IEnumerable<ReportTemplateCell> Cells { get { return subelmts; } }
            public override string ToString()
            {
                return string.Format("{0} ({1} sub-cells)", base.ToString(), subelmts.Count);
            }
        }
        public class ReportTemplateSection
        {
            private string title;
            private List<ReportTemplateCell> content;
            public ReportTemplateSection(string title)
            {
                this.title = title;
                content = new List<ReportTemplateCell>();
            }
            /// <summary>
            /// Replaces the content instead of appending. The items are copied, so the caller may
            /// clear its list afterwards, as BuildFrom does for neighborhoods.
            /// </summary>
            public void SetContent(IEnumerable<ReportTemplateCell> cells)
            {
                content.Clear();
                content.AddRange(cells);
            }
            public IEnumerable<ReportTemplateCell> Cells { get { return content; } }
            public string Title { get { return title; } }
            public override string ToString()
            {
                return Title;
            }
            /// <summary>
            /// Hashes on the title alone; a null or empty title gives 0.
            /// </summary>
            public override int GetHashCode()
            {
                if (!string.IsNullOrEmpty(Title))
                    return Title.GetHashCode();
                return 0;
            }
        }
        /// <summary>
        /// A section listing entities reached through a relation. With no ordering, top is 0, the
        /// sort property is null and the direction is None. The title comes from alttitle and may
        /// be null.
        /// </summary>
        public class ReportTemplateNeighborhood : ReportTemplateSection
        {
            private BORelationDef relDef;
            private BORole reportEntityRole;
            private int top;
            private BOPropertyDef sortPdef;
            private SortDirection sortDirection;
            private string filter;

            public ReportTemplateNeighborhood(BORelationDef relDef, BORole role, string altTitle, string filter, int top, BOPropertyDef sortPdef, SortDirection sortDirection)

                : base(altTitle)
            {
                this.relDef = relDef;
                reportEntityRole = role;
                this.filter = filter;
                this.top = top;
                this.sortPdef = sortPdef;
                this.sortDirection = sortDirection;
            }
            public BORelationDef Relation { get { return relDef; } }
            public string FilterString { get { return filter; } }
            public BORole ReportEntityRole { get { return reportEntityRole; } }
            public int SortTop { get { return top; } }
            public BOPropertyDef SortProperty { get { return sortPdef; } }
            public SortDirection SortDirection { get { return sortDirection; } }
        }

        public IEnumerable<ReportTemplateCell> Signaletics { get { return signaletics; } }
        public IEnumerable<ReportTemplateCell> RadarAlerts { get { return radarchart; } }
        public IEnumerable<ReportTemplateAlertCell> Alerts { get { return alerts; } }
        public IEnumerable<ReportTemplateSection> Sections { get { return otherSections; } }
        public IEnumerable<ReportTemplateNeighborhood> Neighborhoods { get { return neighbors; } }

        private void BuildFrom(XmlDocument doc, BODef targetDef)
        {
            // Signaletics is the only mandatory block. If it is missing, loading throws before any
            // other block is read.
            XmlNode signaNode = doc.SelectSingleNode("/DetailScreen/Signaletics");
            if (signaNode == null)
                throw new Exception("Failed to find signaletics definition in report");
            FillSection(signaNode, targetDef, ref signaletics);
            
            XmlNode radarNode = doc.SelectSingleNode("/DetailScreen/Radar");
            if (radarNode != null)
            {
                FillSection(radarNode, targetDef, ref radarchart);
            }

            // extraID counts every group, labelled or not. For example, a labelled first group
            // followed by an unlabelled second one gives the title "m_ReportSection_2".
            int extraID = 1;
            foreach (XmlNode groupNode in doc.SelectNodes("/DetailScreen/ExtraGroups/Group"))
            {
                string customTitle = groupNode.Attributes["label"] != null ? groupNode.Attributes["label"].Value : string.Format("m_ReportSection_{0}",extraID);
                ReportTemplateSection section = new ReportTemplateSection(customTitle);
                List<ReportTemplateCell> sectionCells = new List<ReportTemplateCell>();

                FillSection(groupNode, targetDef, ref sectionCells);

                section.SetContent(sectionCells);
                otherSections.Add(section);
                extraID++;
            }

            foreach (XmlNode groupNode in doc.SelectNodes("/DetailScreen/Alerts/AlertGroup"))
            {
                // The group's name must be a property of the target type; it becomes the heading
                // property of the alert cell.
                string name = groupNode.Attributes["name"].Value;
                if (!targetDef.Properties.ContainsKey(name))
                {
                    throw new Exception(string.Format("Cannot find property {0} in type {1}", name, targetDef.Name));
                }
                List<ReportTemplateCell> content = new List<ReportTemplateCell>();
                FillSection(groupNode, targetDef, ref content);
                ReportTemplateAlertCell alertCell = new ReportTemplateAlertCell(targetDef.Properties[name], content);
                alerts.Add(alertCell);
            }

            foreach (XmlNode relationNode in doc.SelectNodes("/DetailScreen/Neighbors/Relation"))
            {
                if (relationNode.Attributes["type"] == null)
                    throw new Exception("attribute type is mandatory for relation node");
                if (relationNode.Attributes["role"] == null)
                    throw new Exception("attribute role is mandatory for relation node");

                string type = relationNode.Attributes["type"].Value;
                BORelationDef reldef = BODictionary.GetRelationDef(type);
                if (reldef == null)
                    throw new Exception(string.Format("Unknown relation type: {0}", type));

                // Enum.Parse here is case-sensitive and throws ArgumentException for a name that
                // is not a BORole member.
                BORole role = (BORole)Enum.Parse(typeof(BORole), relationNode.Attributes["role"].Value);
                string filter = relationNode.Attributes["filterparams"] == null ? null : relationNode.Attributes["filterparams"].Value;
                string subtitle = relationNode.Attributes["alttitle"] == null ? null : relationNode.Attributes["alttitle"].Value;
                int top = 0;
                BOPropertyDef pdef = null;
                SortDirection direction = SortDirection.None;
                // The order attribute switches on sorting. The top and direction attributes are
                // then read as well, so they must be present and parseable.
                if (relationNode.Attributes["order"] != null)
                {
                    top = int.Parse(relationNode.Attributes["top"].Value);
                    direction = (SortDirection)Enum.Parse(typeof(SortDirection), relationNode.Attributes["direction"].Value);
                    string name = relationNode.Attributes["order"].Value;

                    // The sort property is looked up on the entity at the other end of the
                    // relation. If the report entity is Parent, the rows are Child entities; for
                    // any other role the Parent entity is used.
                    BOEntityDef sortedEntity = reldef.GetEntityDef(role == BORole.Parent ? BORole.Child : BORole.Parent);
                    if (!sortedEntity.Properties.ContainsKey(name))
                        throw new Exception(string.Format("Order property {0} not found in {1}", name, sortedEntity.Name));
                    pdef = sortedEntity.Properties[name];
                }
                ReportTemplateNeighborhood nei = new ReportTemplateNeighborhood(reldef, role, subtitle, filter, top, pdef, direction);
                List<ReportTemplateCell> content = new List<ReportTemplateCell>();
                // Cells inside a neighborhood are still resolved against targetDef, not against
                // the related entity's definition.
                FillSection(relationNode, targetDef, ref content);
                nei.SetContent(content);
                // Clearing here does not empty the neighborhood, because SetContent already copied
                // the items.
                content.Clear();
                content = null;
                neighbors.Add(nei);
            }
        }

        /// <summary>
        /// Appends cells in document order and never clears the list first. Child nodes other than
        /// property or placeholder elements, including XML comments (named "#comment"), fall into
        /// the warning branch.
        /// </summary>
        private static void FillSection(XmlNode node, BODef targetDef, ref List<ReportTemplateCell> collection)
        {
            foreach (XmlNode subnode in node.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    if (subnode.Name == "property")
                    {
                        if (subnode.Attributes["name"] == null)
                            throw new Exception("No name attribute for property tag in signaletics");

                        BORole role = BORole.Unknown;
                        if (subnode.Attributes["elmt"] != null)
                        {
                            // The elmt attribute gives the role the property is read under;
                            // without it the role is Unknown.
                            role = (BORole)Enum.Parse(typeof(BORole), subnode.Attributes["elmt"].Value);
                        }
                        bool isAlert = false;
                        // Only the exact, case-sensitive value "Alert" sets the flag; any other
                        // type value is ignored.
                        if (subnode.Attributes["type"] != null && subnode.Attributes["type"].Value == "Alert")
                        {
                            isAlert = true;
                        }

                        string name = subnode.Attributes["name"].Value;
                        if (!targetDef.Properties.ContainsKey(name))
                        {
                            throw new Exception(string.Format("Cannot find property {0} in type {1}", name, targetDef.Name));
                        }

                        // The cell keeps the property definition from targetDef's dictionary, so
                        // cells from the same property share one definition object.
                        collection.Add(new ReportTemplateCell(targetDef.Properties[name], role, isAlert));
                    }
                    else if (subnode.Name == "placeholder")
                    {
                        // Any attributes on a placeholder element are ignored.
                        collection.Add(new ReportTemplateCell());
                    }
                    else
                    {
                        // An unknown element is logged and skipped instead of aborting the load.
                        TraceLog.Append(Severity.WARNING, "Unknown node type <{0}> found in signaletics block", subnode.Name);
                    }
                }
            }
        }
        /// <summary>
        /// xmlTemplate is passed to XmlDocument.Load(string), so it is a file path or URI, not XML
        /// text. Any parse or lookup error propagates as an exception, and no partly built template
        /// is returned.
        /// </summary>
        public static ReportTemplate LoadTemplate(string xmlTemplate, BODef targetDef)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the document are not
            // fetched during loading.
            doc.XmlResolver = null;
            doc.Load(xmlTemplate);
            ReportTemplate report = new ReportTemplate();
            report.BuildFrom(doc, targetDef);
            return report;
        }
    }
}
