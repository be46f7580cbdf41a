/*
 * Turns an XML-parsed HTML template into a finished page by swapping custom placeholder elements
 * (include, property, list, Section) for HTML built from a business entity's data. Callers load or
 * supply a document, run MergeIncludes, MergeEntity and ManageSections on it, and read DocContent
 * to get the serialized markup. Each merge pass walks one tag list and records
 * placeholder/replacement pairs in the shared replacers list. It applies those pairs only after
 * the walk, and the list is cleared between passes. The Render* methods choose an HTML form for a
 * typed value from its base type and an optional render mode: a span, a link, gauge images, an
 * embedded LED image or translated text. The Create* helpers build the elements themselves, always
 * through the current document. The static CreateEmptyDocument builds a bare page whose base URL
 * and stylesheet point into the template directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.Utilities;
using System.Web;
using System.Diagnostics;
using Com.BelroNex.Helpers;
using System.Drawing;
using System.Drawing.Imaging;
using Com.BelroNex;



namespace Com.Sydevan.GET.ClientApp.Html
{
    /// <summary>
    /// Every node this class builds is created by its current doc. XmlDocument refuses to insert a
    /// node owned by another document, so nodes made before the Document property is reassigned
    /// cannot be placed into the new one.
    /// </summary>
    sealed class HtmlRenderer
    {
        XmlDocument doc;
        /// <summary>
        /// Path of the last file loaded or saved, and null when the document came from a
        /// constructor argument. FindSingleInclude resolves relative stylesheet references against
        /// this file's directory.
        /// </summary>
        string fileName;
        /// <summary>
        /// Work list shared by both merge passes. It stays null until ClearReplacers first creates
        /// it, so each pass calls ClearReplacers before adding anything.
        /// </summary>
        List<HtmlNodeReplacer> replacers;
		/// <summary>
		/// Green-yellow-red gradient that RenderLED uses to colour LED images from a normalized
		/// value.
		/// </summary>
		ColorGradient ledGradient;

		/// <summary>
		/// Every other constructor chains to this one, so each instance gets the LED gradient and a
		/// non-null document to start with.
		/// </summary>
		public HtmlRenderer()
        {
            doc = new XmlDocument();
            fileName = null;
			ledGradient = new ColorGradient(Color.Green, Color.Yellow, Color.Red);
        }

        /// <summary>
        /// Keeps a reference to the caller's document rather than a copy, so later merges modify
        /// that document directly.
        /// </summary>
        public HtmlRenderer(XmlDocument doc)
            : this()

        {
            this.doc = doc;
            fileName = null;
        }

        /// <summary>
        /// ImportNode with deep set to true copies the element and its whole subtree into the fresh
        /// document, so the element's own document is left untouched by merges.
        /// </summary>
        public HtmlRenderer(XmlElement elmt) : this()
        {
            doc = new XmlDocument();
            doc.AppendChild(doc.ImportNode(elmt, true));
        }

        public HtmlRenderer(string filename) : this()
        {
            LoadDocument(filename);
        }

        /// <summary>
        /// Assigning a new document leaves fileName as it was, so stylesheet includes still resolve
        /// against the previously loaded file's folder.
        /// </summary>
        public XmlDocument Document
        {
            get
            {
                return doc;
            }

            set
            {
                doc = value;
            }
        }

		public ColorGradient Gradient
		{
			get
			{
				return ledGradient;
			}


		}

        public string DocContent
        {
            get
            {
                if (doc != null)
                {
                    // The placeholder is swapped in the serialized text rather than in the DOM,
                    // because text set as node content would come out escaped as "&amp;nbsp;".
                    return doc.InnerXml.Replace("$SPACER", "&nbsp;");
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Points relative URLs in the page at the given folder by adding a base element whose href
        /// is the file URL of BusinessCard.html inside rootpath.
        /// </summary>
        public void SetBase(string rootpath)
        {
            XmlNode baseNode = doc.CreateElement("base");
            baseNode.Attributes.Append(doc.CreateAttribute("href"));
            string baseHref = "file://" + Path.Combine(rootpath, "BusinessCard.html");
            baseNode.Attributes["href"].Value = baseHref;
            foreach (XmlNode hNode in doc.GetElementsByTagName("head"))
            {
                // The base element goes first in head so that link and image URLs appearing later
                // in the page resolve against it. Only one base node object is created, and
                // inserting an already-placed node moves it, so if there are several head elements
                // only the last one keeps it.
                hNode.InsertBefore(baseNode, hNode.FirstChild);
            }
        }

        /// <summary>
        /// Recreates the document only when it is null, so a successful Load replaces the content
        /// of the existing document object.
        /// </summary>
        public void LoadDocument(string filename)
        {
            if (doc == null)
            {
                doc = new XmlDocument();
            }
            // The path is recorded before loading, so it keeps the requested path even when the
            // load fails and a message is shown.
            fileName = filename;
            try
            {
                // Only a missing file or directory is caught and reported in a message box. Other
                // failures, such as an XmlException for malformed markup, reach the caller.
                doc.Load(filename);
            }
            catch (DirectoryNotFoundException)
            {
                GETMessageBox.Show(
               "File not found: " + filename,
               null,
               false);
            }
            catch (FileNotFoundException)
            {
                GETMessageBox.Show(
               "File not found: " + filename,
               null,
               false);
            }
        }

        /// <summary>
        /// Does nothing when no document is set. fileName is updated only after Save returns, so a
        /// failed save keeps the previous path.
        /// </summary>
        public void SaveDocument(string filename)
        {
            if (doc != null)
            {
                doc.Save(filename);
                fileName = filename;
            }
        }

        /// <summary>
        /// Turns every include element into its replacement: the list is emptied, filled by
        /// FindIncludes, then applied in one go.
        /// </summary>
        public void MergeIncludes()
        {
            ClearReplacers();
            FindIncludes();
            ApplyReplacers();
        }

        /// <summary>
        /// Runs two passes over the document. The first replaces each property element with the
        /// rendered value of the named entity property. The second replaces each list element with
        /// a generated table. Each pass collects its replacements first and applies them once the
        /// walk is done.
        /// </summary>
        public void MergeEntity(BOEntity entity)
        {
            BOEntityDef entityDef = entity.Type;

            ClearReplacers();

            // GetElementsByTagName returns a live list. Replacing nodes while looping over it
            // would change the list under the loop, which is why replacements are only recorded
            // here.
            XmlNodeList nodeList = doc.GetElementsByTagName("property");
            if (nodeList != null)
            {
                string renderMode = null;
                foreach (XmlNode currentNode in nodeList)
                {
                    // Zero means no truncation. It is reset for each element, so a limit set on
                    // one property never carries over to the next.
                    int maxLength = 0;
                    string propName = currentNode.Attributes["name"].Value;


                    if (currentNode.Attributes["maxLength"] != null)
                    {
						string propMaxLength = currentNode.Attributes["maxLength"].Value;
						// TryParse sets maxLength to 0 when it fails, so an unparsable limit only
						// writes a debug line and the value is rendered untruncated.
						if (!int.TryParse(propMaxLength, out maxLength))
						{
							Debug.WriteLine("The value of the attribute 'maxLength' '" + propName + "' is invalid.");						
						}

                    }
                    // renderMode is reassigned on every element, so an element without a render
                    // attribute always falls back to default rendering.
                    if (currentNode.Attributes["render"] != null)
                    {
                        renderMode = currentNode.Attributes["render"].Value;
                    }
                    else
                    {
                        renderMode = null;
                    }
                    // Only "!DisplayName" and "!ID" are handled here. Any other name starting with
                    // "!" falls through to the ordinary lookup and normally becomes an "Invalid
                    // property" error span.
                    if (propName.StartsWith("!"))
                    {
						if ("!DisplayName".Equals(propName))
						{
							replacers.Add(new HtmlNodeReplacer(currentNode, CreateSpan(null, entity.DisplayName, maxLength)));
							continue;
						}

						if ("!ID".Equals(propName))
						{
							replacers.Add(new HtmlNodeReplacer(currentNode, CreateSpan("numeric", entity.ID.ToString(), maxLength)));
							continue;
						}
                    }

					// A name missing from the type definition gives "Invalid property". A name
					// that is defined but has no entry in the entity's own property values gives
					// "Property not found".
					if (entityDef.Properties.ContainsKey(propName))
					{
						BOPropertyDef propDef = entityDef.Properties[propName];

						if (entity.Properties.ContainsKey(propName))
						{
							var replacement = RenderProperty(propDef, entity.Properties[propName], renderMode, maxLength);

							replacers.Add(new HtmlNodeReplacer(currentNode, replacement));
						}
						else
						{
							replacers.Add(new HtmlNodeReplacer(currentNode, ErrorNode("Property not found")));
						}
					}
					else
					{
						replacers.Add(new HtmlNodeReplacer(currentNode, ErrorNode("Invalid property")));
					}
				}

                ApplyReplacers();
            }


            // The first pass has already emptied the list, but it is cleared again before the list
            // elements are walked.
            ClearReplacers();

            nodeList = doc.GetElementsByTagName("list");
            foreach (XmlNode currentNode in nodeList)
            {
                string listName = currentNode.Attributes["name"].Value;

                // The name is matched without regard to case. A name that matches no ListTypeEnum
                // member makes Enum.Parse throw an ArgumentException, which ends the whole merge.
                ListTypeEnum expectedList = (ListTypeEnum)Enum.Parse(typeof(ListTypeEnum), listName, true);
                BORelationDef rel = null;

                switch (expectedList)
                {
                    case ListTypeEnum.KPITable:
                        replacers.Add(new HtmlNodeReplacer(currentNode, MakeKPITable(entity)));
                        break;
                    case ListTypeEnum.RelationChildren:
                        // Both relation list types require a relation attribute naming the
                        // relation definition to look up.
                        rel = BODictionary.GetRelationDef(currentNode.Attributes["relation"].Value);
                        replacers.Add(new HtmlNodeReplacer(currentNode, GetRelationTable(entity, rel, false, true)));
                        break;
                    case ListTypeEnum.RelationParents:
                        rel = BODictionary.GetRelationDef(currentNode.Attributes["relation"].Value);
                        replacers.Add(new HtmlNodeReplacer(currentNode, GetRelationTable(entity, rel, true, false)));
                        break;
                    default:
                        replacers.Add(new HtmlNodeReplacer(currentNode, ErrorNode("Unsupported type")));
                        break;
                }



            }
			ApplyReplacers();
        }

        /// <summary>
        /// Builds a table with a single title row whose cell spans two columns and shows the
        /// relation's name.
        /// </summary>
        private XmlNode GetRelationTable(BOEntity entity, BORelationDef relation, bool showParent, bool showChild)
        {
            // Passing absolute as true writes the width as "100" with no percent sign.
            XmlNode div = RenderTableNode("relationtable", true, 100, 0);

            XmlNode rowNode = doc.CreateElement("tr");
            XmlNode cellNode = doc.CreateElement("td");

			cellNode.Attributes.Append(doc.CreateAttribute("colspan"));
			cellNode.Attributes.Append(doc.CreateAttribute("style"));
			cellNode.Attributes["colspan"].Value = "2";
			cellNode.Attributes["style"].Value = "tabletitle";

            rowNode.AppendChild(cellNode);
            div.AppendChild(rowNode);
            cellNode.InnerText = relation.Name;

            return div;
        }

        /// <summary>
        /// Builds the KPI table for the entity's type: a title row spanning four columns, then the
        /// rows of every category under the root of the type's KPI category tree. The root category
        /// itself gets no header.
        /// </summary>
        private XmlNode MakeKPITable(BOEntity entity)
        {
            XmlNode table = RenderTableNode("kpitable", false, 95, 0);

            table.AppendChild(RenderTitleHeader(_T("m_KPITable"), 2));
            List<XmlNode> childrenRows = new List<XmlNode>();

            // Top-level categories are rendered in the order of SubCategories, and each one's
            // whole subtree is added before the next category starts.
            foreach (BOKPICategory cat in entity.Type.KPICategoryTree.SubCategories)
            {
                childrenRows.AddRange(MergeKPICategory(entity, cat, null));
            }

            foreach (XmlNode r in childrenRows)
            {
                table.AppendChild(r);
            }

            return table;
        }

        /// <summary>
        /// Returns rows in document order: the category's header row, then its property rows, then
        /// the rows of each subcategory, collected recursively.
        /// </summary>
        private List<XmlNode> MergeKPICategory(BOEntity entity, BOKPICategory category, string parentname)
        {
            List<XmlNode> rows = new List<XmlNode>();

            XmlNode catrow = RenderRowNode();
            // A top-level header shows its translated name. A nested header shows the passed-in
            // parent name, a slash, then its own translated name.
            catrow.AppendChild(RenderCategoryHeader(parentname==null?_T("m_kpicat_" + category.Name):parentname+" / "+_T("m_kpicat_" + category.Name), 2, parentname==null?false:true));
            rows.Add(catrow);
            List<XmlNode> currentRow = new List<XmlNode>();
            // Two properties share one table row, giving four cells: label, value, label, value.
            // The row is written once propCount reaches an even number, or at the last property,
            // so an odd last property gets a half-filled row. rowCount alternates the
            // classes property0/property1 and value0/value1 to stripe the rows.
            int propCount = 1;
            int rowCount = 0;
            foreach (BOPropertyDef propDef in category.Properties)
            {
                currentRow.Add(RenderCellNode(string.Format("property{0}", rowCount % 2), 1, 1, _T("m_property_" + propDef.Name)));
                // Values in the KPI table always use default rendering, with no render mode and no
                // truncation.
                currentRow.Add(RenderCellNode(string.Format("value{0}", rowCount % 2), 1, 1, RenderProperty(propDef, entity[propDef.Name], 0)));

                if (propCount % 2 == 0 || propCount == category.Properties.Count)
                {
                    var row = RenderRowNode();
                    foreach (var cellnode in currentRow)
                    {
                        row.AppendChild(cellnode);
                    }
                    rows.Add(row);
                    currentRow.Clear();
                    rowCount++;
                }
                propCount++;
            }

            // parentname is set only at the top level and is passed down unchanged. A third-level
            // category's header therefore reads "Top / Third", with no middle level in between.
            if (parentname == null)
                parentname = _T("m_kpicat_" + category.Name);

            foreach (BOKPICategory subCat in category.SubCategories)
            {
                rows.AddRange(MergeKPICategory(entity, subCat, parentname));
            }

            return rows;
        }

        /// <summary>
        /// XmlAttributeCollection.Append replaces any existing attribute of the same name, so this
        /// drops any other inline style the node had.
        /// </summary>
        private void AddBackgroundColor(XmlNode node, string color)
        {
            node.Attributes.Append(node.OwnerDocument.CreateAttribute("style"));
            node.Attributes["style"].Value = string.Format("background-color: {0}", color);
        }

        /// <summary>
        /// One column pair means two cells (a label and a value), so cols=2 gives colspan 4,
        /// matching the four cells per row in MergeKPICategory.
        /// </summary>
        private XmlNode RenderTitleHeader(string title, int cols)
        {
            XmlNode row = RenderRowNode();
            XmlNode cell = RenderCellNode("tabletitle", 2 * cols, 1, title);

            row.AppendChild(cell);
            return row;
        }

        /// <summary>
        /// Nested categories get the class "subcategory" and top-level ones "category", so the
        /// stylesheet can tell them apart.
        /// </summary>
        private XmlNode RenderCategoryHeader(string catname, int cols, bool subcat)
        {
            XmlNode row = RenderRowNode();
            XmlNode cell = RenderCellNode(subcat?"subcategory":"category", 2 * cols, 1, catname);
            row.AppendChild(cell);

            return row;
        }

  

        void FindIncludes()
        {
            XmlNodeList nodeList = doc.GetElementsByTagName("include");
            if (nodeList != null)
            {
                foreach (XmlNode currentNode in nodeList)
                {
                    FindSingleInclude(currentNode);
                }
            }
        }

        /// <summary>
        /// ManageSections parses the mode attribute case-sensitively. Enum.Parse also accepts
        /// numeric strings such as "0" for Hidden.
        /// </summary>
        enum SectionDisplayMode : byte
        {
            Hidden,
            Visible,
        }

        /// <summary>
        /// Removes Section elements according to the item's property values. A section that stays
        /// keeps its content in place. A section whose property is not among the item's properties
        /// is always kept.
        /// </summary>
        public void ManageSections(BO item)
        {
            XmlNodeList nodeList = doc.GetElementsByTagName("Section");

            List<XmlNode> deleteNodes = new List<XmlNode>();

            if (nodeList != null)
            {
                string propName;
                string value;
                SectionDisplayMode mode = SectionDisplayMode.Visible;

                foreach (XmlNode currentNode in nodeList)
                {
                    // Every Section element needs both a property and a value attribute. The mode
                    // attribute is optional and defaults to Visible.
                    propName = currentNode.Attributes["property"].Value;
                    value = currentNode.Attributes["value"].Value;
                    mode = SectionDisplayMode.Visible;
                    if (currentNode.Attributes["mode"] != null)
                    {
                        mode = (SectionDisplayMode)Enum.Parse(typeof(SectionDisplayMode), currentNode.Attributes["mode"].Value);
                    }
                    if (item.Properties.ContainsKey(propName))
                    {
                        // In Visible mode the section survives only when the property is null or
                        // its text equals the value attribute. For example, value="3" keeps the
                        // section for 3, removes it for 4, and an empty value removes it for any
                        // non-null property.
                        if (mode == SectionDisplayMode.Visible)
                        {
                            if ((item.Properties[propName] != null) && (value == ""))
                            {
                                deleteNodes.Add(currentNode);
                            }
                            else if ((item.Properties[propName] != null) && (value != (item.Properties[propName].ToString())))
                            {
                                deleteNodes.Add(currentNode);
                            }
                        }
                        else
                        {
                            // In Hidden mode the section is removed when the property's text
                            // equals the value attribute, or when the property is null and the
                            // value attribute is empty. Every other case keeps it.
                            if ((item.Properties[propName] == null) && (value == ""))
                            {
                                deleteNodes.Add(currentNode);
                            }
                            else if ((item.Properties[propName] != null) && (value == item.Properties[propName].ToString()))
                            {
                                deleteNodes.Add(currentNode);
                            }
                        }
                    }
                }

                // Sections are removed only after the loop, because removing them during it would
                // change the live node list being walked.
                if (deleteNodes.Count > 0)
                {
                    foreach (XmlNode delNode in deleteNodes)
                    {
                        delNode.ParentNode.RemoveChild(delNode);
                    }
                }
            }
        }

		/// <summary>
		/// Builds a span with class "error". Every unsupported or missing case in this class is
		/// reported in the page this way instead of throwing.
		/// </summary>
		private XmlNode ErrorNode(string msg)
        {
            XmlNode err = doc.CreateElement("span");
            err.Attributes.Append(doc.CreateAttribute("class"));
			err.Attributes["class"].Value = "error";
            err.InnerText = HttpUtility.HtmlEncode(msg); 
            return err;
        }

		/// <summary>
		/// Runs each recorded replacement in the order it was added, then empties the list. It must
		/// follow a ClearReplacers call, because the final Clear needs the list to exist.
		/// </summary>
		private void ApplyReplacers()
		{
			if (replacers != null)
			{
				foreach (HtmlNodeReplacer r in replacers)
				{
					r.Replace();
				}
			}

			replacers.Clear();
		}

        /// <summary>
        /// Empties the list, or creates it on first use. The merge methods call this first so that
        /// replacers is never null when they add to it.
        /// </summary>
        private void ClearReplacers()
        {
            if (replacers != null)
            {
                replacers.Clear();
            }else
                replacers = new List<HtmlNodeReplacer>();
        }

        /// <summary>
        /// Handles one include element by its name attribute. "stylesheet" becomes a link element,
        /// "kpitable" becomes a "Not supported" error, and any other name becomes an error naming
        /// it.
        /// </summary>
        private void FindSingleInclude(XmlNode includeNode)
        {
            string includeName = includeNode.Attributes["name"].Value;
            string includeRef;
            string includeParams;

            if (includeNode.Attributes["params"] != null)
            {
                includeParams = includeNode.Attributes["params"].Value;
            }
            else
            {
                includeParams=null;
            }

            //Style Sheet
            if (includeName == "stylesheet")
            {
                includeRef = includeNode.Attributes["ref"].Value;

                if (fileName != null)
                {
                    includeRef = "file://" + Path.Combine(Path.GetDirectoryName(fileName), includeRef);
                }

				replacers.Add(new HtmlNodeReplacer(includeNode, CreateLink("stylesheet", "text/css", includeRef)));
            }
            else if (includeName == "kpitable")
            {
                replacers.Add(new HtmlNodeReplacer(includeNode, ErrorNode("Not supported")));
            }
            else
            {
				replacers.Add(new HtmlNodeReplacer(includeNode, ErrorNode("Unknown include type:" + includeName)));
            }
        }

        /// <summary>
        /// Builds an empty table with border 0 and the given class and cell spacing. Rows are
        /// appended by the caller.
        /// </summary>
        public XmlNode RenderTableNode(string cssclass, bool absolute, int width, int spacing)
        {
            XmlNode tnode = doc.CreateElement("table");

            tnode.Attributes.Append(doc.CreateAttribute("width"));
            tnode.Attributes.Append(doc.CreateAttribute("class"));
            tnode.Attributes.Append(doc.CreateAttribute("cellspacing"));
            tnode.Attributes.Append(doc.CreateAttribute("border"));

            // With absolute true, width 100 becomes "100". With absolute false, 95 becomes "95%".
            tnode.Attributes["width"].Value = width.ToString() + (absolute ? string.Empty : "%");
            tnode.Attributes["class"].Value = cssclass;
            tnode.Attributes["cellspacing"].Value = spacing.ToString();
            tnode.Attributes["border"].Value = "0";

            return tnode;
        }

        public XmlNode RenderRowNode()
        {
            return doc.CreateElement("tr");
        }

        /// <summary>
        /// InnerText sets the text as escaped content, so markup inside the text shows as literal
        /// characters.
        /// </summary>
        public XmlNode RenderCellNode(string cssclass, int colspan, int rowspan, string text)
        {
            XmlNode cell = RenderCellNode(cssclass, colspan, rowspan);
            cell.InnerText = text;
            return cell;
        }

        public XmlNode RenderCellNode(string cssclass, int colspan, int rowspan, XmlNode content)
        {
            XmlNode cell = RenderCellNode(cssclass, colspan, rowspan);
            cell.AppendChild(content);
            return cell;
        }

        /// <summary>
        /// Shared core of the cell overloads, which fill the returned cell with text or a child
        /// node.
        /// </summary>
        public XmlNode RenderCellNode(string cssclass, int colspan, int rowspan)
        {
            XmlNode cell = doc.CreateElement("td");
            // An empty class string leaves the class attribute out entirely.
            if (cssclass != string.Empty)
            {
                cell.Attributes.Append(doc.CreateAttribute("class"));
                cell.Attributes["class"].Value = cssclass;
            }

            // Spans of 1 or less are left out, since 1 is the HTML default.
            if (rowspan > 1)
            {
                cell.Attributes.Append(doc.CreateAttribute("rowspan"));
                cell.Attributes["rowspan"].Value = rowspan.ToString();
            }

            if (colspan > 1)
            {
                cell.Attributes.Append(doc.CreateAttribute("colspan"));
                cell.Attributes["colspan"].Value = colspan.ToString();
            }
            return cell;
        }

		/// <summary>
		/// Renders with no render mode, which selects the default form for each base type.
		/// </summary>
		public XmlNode RenderProperty(BOPropertyDef def, object value, int maxLength = 0)
		{
			return RenderProperty(def, value, null, maxLength);
		}

        /// <summary>
        /// Chooses the HTML form from the definition's base type. With a render mode, only Boolean,
        /// DateTime, String, Float and Int are accepted, and other types give an error span.
        /// Without one, Enum and Money are handled as well.
        /// </summary>
        public XmlNode RenderProperty(BOPropertyDef def, object value, string rendermode, int maxLength = 0)
        {

            // A null value gives the translated null placeholder before the type is looked at.
            if (value != null)
            {
                if (rendermode != null)
                {
                    switch (def.TypeDef.BaseType)
                    {
                        case BOBaseTypeEnum.Boolean:
                            // The render mode must exactly match a member name of the style enum,
                            // as GetEnumValue compares names case-sensitively.
                            return RenderBoolean((bool)value, (BooleanStyleEnum)GetEnumValue(typeof(BooleanStyleEnum), rendermode));

                        case BOBaseTypeEnum.DateTime:
                            return RenderDateTime((DateTime)value, (DateTimeStyleEnum)GetEnumValue(typeof(DateTimeStyleEnum), rendermode));

                        case BOBaseTypeEnum.String:
                            return RenderString((string)value, (StringStyleEnum)GetEnumValue(typeof(StringStyleEnum), rendermode), maxLength);

                        case BOBaseTypeEnum.Float:
                            // Special values of the type, when it has any, are shown as their
                            // mnemonic text instead of a number.
                            if (def.TypeDef.HasSpecialValues && def.TypeDef.IsSpecialValue(value))
                                return RenderString(def.TypeDef.GetMnemonic(value));
                            return RenderFloat((double)value, rendermode);

                        case BOBaseTypeEnum.Int:
                            // For Int, the render mode goes to RenderInt as a format:
                            // "Graphics(...)", "ratio", "led" or a numeric format string.
                            return RenderInt(def.TypeDef, value == null ? int.MinValue : (int)value, rendermode);

                        default:
                            return ErrorNode("Render mode {" + rendermode + "} is not supported for type " + def.TypeDef.BaseType);
                    }
                }
                else
                {
                    switch (def.TypeDef.BaseType)
                    {
                        case BOBaseTypeEnum.Boolean:
                            return RenderBoolean((bool)value);

                        case BOBaseTypeEnum.DateTime:
                            return RenderDateTime((DateTime)value);

                        case BOBaseTypeEnum.Enum:
                            // Enum values are cast to int and shown through a translation key
                            // built from the type name and the number.
                            return RenderEnum(def, (int)value);

                        case BOBaseTypeEnum.Float:
                            if (def.TypeDef.HasSpecialValues && def.TypeDef.IsSpecialValue(value))
                                return RenderString(def.TypeDef.GetMnemonic(value));
                            return RenderFloat((double)value);

                        case BOBaseTypeEnum.Int:
                            if (def.TypeDef.HasSpecialValues && def.TypeDef.IsSpecialValue(value))
                                return RenderString(def.TypeDef.GetMnemonic(value));
                            return RenderInt((int)value);

						case BOBaseTypeEnum.Money:
							return RenderMoney(def, (decimal)value);

						case BOBaseTypeEnum.String:
                            return RenderString((string)value, maxLength);

                        default:
                            return ErrorNode("Unknown data type");
                    }

                }
            }
            else
            {
                return CreateNullNode();
            }
        } 

        /// <summary>
        /// Looks for a member of t whose name equals name exactly, including case, and returns the
        /// parsed value boxed as that enum type.
        /// </summary>
        private object GetEnumValue(Type t, string name)
        {
            if (t == null)
            {
                throw new ArgumentNullException("t", "Enumeration type cannot be null");
            }
            string val = null;
            string[] names = Enum.GetNames(t);
            foreach (string n in names)
            {
                if (n == name)
                {
                    val = name;
                    break;
                }
            }
            // When no member matches, val is still null and Enum.Parse throws, so an unknown
            // render mode ends rendering with an exception.
            object parsed = Enum.Parse(t, val);
            if (parsed == null)
            {
                return Convert.ChangeType(0, t);
            }
            return Convert.ChangeType(parsed, t);
        }

		/// <summary>
		/// Uses the default StringStyleEnum value, which the switch below renders as a plain span
		/// unless it equals AsLink or Fixed.
		/// </summary>
		private XmlNode RenderString(string p, int maxLength = 0)
        {
			return RenderString(p, default(StringStyleEnum), maxLength);
        }

		public XmlNode RenderString(string p, StringStyleEnum style, int maxLength = 0)
        {
			// Truncation happens before styling. For example, "Hello world" with maxLength 5
			// renders as "Hello", and for AsLink the shortened text is what gets parsed as a URI.
			if (maxLength != 0 && p.Length > maxLength)
			{
				p = p.Substring(0, maxLength);
			}

			if (p == null)
			{
				return CreateNullNode();
			}

			// An empty string is shown as the translated null placeholder, just like a null value.
			if (p == string.Empty)
			{
				return CreateNullNode();
			}


			switch (style)
            {
                case StringStyleEnum.AsLink:
                    return RenderStringAsLink(p);

                case StringStyleEnum.Fixed:
                    return CreateSpan("fixed", p);

                case StringStyleEnum.Simple:
                    return CreateSpan(null, p);

                default:
                    return CreateSpan(null, p);
            }
        }

        public XmlNode RenderStringAsLink(string p)
        {
            Uri uri;
            try
            {
                uri = new Uri(p);
            }
            catch (UriFormatException)
            {
                try
                {
                    if (p.IndexOf('@') >= 0)
                    {
                        uri = new Uri("mailto:" + p);
                    }
                    else
                    {
                        uri = new Uri("http://" + p);
                    }
                }
                catch (UriFormatException)
                {
                    uri = null;
                }
            }
            if (uri == null)
            {
                return ErrorNode("Link is not an URI");
            }

			// Both the href and the visible text are the URI's normalized string form, so the link
			// text can differ slightly from the original value.
			var linknode = CreateAnchor("link", uri.ToString(), null);
            
			// Mail links get the class "mail" and point list-style-image at mail.png in the icons
			// folder. Links with the custom "get" scheme get the class "get". All others keep
			// "link".
			if (uri.Scheme == Uri.UriSchemeMailto)
			{
				linknode.Attributes["class"].Value = "mail";
				linknode.Attributes.Append(doc.CreateAttribute("list-style-image"));
				linknode.Attributes["list-style-image"].Value = ImagePath("mail.png");
			} 
			else if (uri.Scheme == "get")
			{
				linknode.Attributes["class"].Value = "get";
			}

			return linknode;
        }

		[Obsolete("Function not used")]
		public XmlNode RenderMoney(BOPropertyDef def, decimal p)
		{
			return CreateSpan("money", p.ToString());
		}

        public XmlNode RenderInt(int p)
        {
            return CreateSpan("numeric", p.ToString());
        }

        /// <summary>
        /// Interprets format as follows. "Graphics(...)" draws a gauge and "ratio" writes "value /
        /// MaxVal"; both match case-insensitively. "led" draws a coloured LED. Anything else is
        /// used as a .NET numeric format string. The Graphics, ratio and led forms apply only when
        /// the type supports them; otherwise the format string falls through to the last branch.
        /// </summary>
        public XmlNode RenderInt(BOTypeDef def, int p, string format)
        {
            // The gauge receives 100 times the normalized value. A special value becomes NaN,
            // which RenderFloatAsGraphics draws as an empty gauge.
            if (format.StartsWith("Graphics") && def.IsNormalizable)
            {
                string specs = format.Replace("Graphics(","").Replace(")","");
                return RenderFloatAsGraphics(def.IsSpecialValue(p) ? double.NaN : 100d * def.NormalizeValue(p), specs);
            }
            else if (format.Equals("ratio", StringComparison.InvariantCultureIgnoreCase) && def.MaxVal != null)
            {
				if (def.HasSpecialValues && def.IsSpecialValue(p))
					return RenderString(def.GetMnemonic(p));
				// For example, 3 with a MaxVal of 5 renders as "3 / 5".
				return RenderString(string.Format("{0} / {1}", p, def.MaxVal));
                
            }

            else if (format.Equals("led", StringComparison.InvariantCultureIgnoreCase) && def.IsNormalizable)
            {
				if (def.HasSpecialValues && def.IsSpecialValue(p))
					return RenderString(def.GetMnemonic(p));
				return RenderLED(def, p);
                
            }
            else
            {
				if (def.HasSpecialValues && def.IsSpecialValue(p))
				{
					return RenderString(def.GetMnemonic(p));
				}				

				// For example, 1234 with format "N0" gives "1,234" under an English culture.
				return CreateSpan("numeric", p.ToString(format));
            }
        }


		/// <summary>
		/// Draws a 16x16 LED image whose colour comes from the gradient at the normalized value,
		/// and embeds it as a PNG data URI with the raw number as alt text.
		/// </summary>
		private XmlNode RenderLED(BOTypeDef def, int value)
		{
			Rectangle rcLED = new Rectangle(0, 0, 16, 16);
			Color cLED;
			// int.MinValue is treated as no value and drawn in silver instead of a gradient
			// colour.
			if (!int.MinValue.Equals(value))
				cLED = Gradient.GetColor(def.NormalizeValue(value));
			else
				cLED = Color.Silver;

          	Image img = CustomControlDraw.DrawLEDImage(rcLED, cLED, false, System.Windows.Forms.BorderStyle.FixedSingle, false);

			// The image is embedded in the page itself, so no image file has to exist next to the
			// document.
			string data = CustomControlDraw.MakeHTMLEmbeddableImageData(img, System.Drawing.Imaging.ImageFormat.Png);

			return CreateEmbeddedImage(data, img.Size, System.Drawing.Imaging.ImageFormat.Png, string.Format("{0}", value));
		}

        /// <summary>
        /// Always shows two decimals: 3.14159 becomes "3.14" and 7 becomes "7.00".
        /// </summary>
        public XmlNode RenderFloat(double p)
        {
            return CreateSpan("numeric", p.ToString("#0.00"));
        }

        /// <summary>
        /// The format may be "descriptor;numeric format". For example, "AsPercentage;#0.0" with
        /// 0.256 multiplies by 100 and gives "25.6". Without a semicolon, the whole string serves
        /// as both the descriptor and the numeric format.
        /// </summary>
        public XmlNode RenderFloat(double p, string format)
        {
            string formatfull = format, formatdescriptor;
            if (format.Contains(";"))
            {
                formatdescriptor = format.Split(";".ToCharArray())[0];
                formatfull = format.Split(";".ToCharArray())[1];
            }
            else
            {
                formatdescriptor = format;
            }

            if (formatdescriptor.StartsWith("Graphics"))
            {
                // "Graphics(width=80,height=12)" leaves "width=80,height=12" as the size
                // specification for the gauge.
                string specs = formatdescriptor.Replace("Graphics(", "").Replace(")", "");
                try
                {
                    return RenderFloatAsGraphics(p, specs);
                }
                catch (ArgumentException)
                {
                    // Out-of-range values make RenderFloatAsGraphics throw an ArgumentException.
                    // That is caught here, and the value is shown as a plain two-decimal number
                    // instead.
                    return RenderFloat(p);
                }
            }
            else
            {
                if (formatdescriptor.Equals("AsPercentage"))
                {
                    p *= 100;
                }
                return CreateSpan("numeric", p.ToString(formatfull));
            }
        }


        /// <summary>
        /// For example, value 2 of a type named Status is looked up under the key "m_Status_2".
        /// </summary>
        public XmlNode RenderEnum(BOPropertyDef def, int p)
        {
            string enumval;

            enumval = _T("m_" + def.TypeDef.Name + "_" + p.ToString());
            
            return CreateSpan("enum", enumval);
        }

        public XmlNode RenderDateTime(DateTime dt)
        {
            return RenderDateTime(dt, default(DateTimeStyleEnum));
        }

        /// <summary>
        /// All formats use the current culture. DateAndTime and any unlisted style give the
        /// culture's general date and time form.
        /// </summary>
        public XmlNode RenderDateTime(DateTime dt, DateTimeStyleEnum style)
        {
            string value;
            switch (style)
            {
                case DateTimeStyleEnum.DateAndTime:
                    value = dt.ToString();
                    break;
                case DateTimeStyleEnum.DateOnly:
                    value = dt.ToLongDateString();
                    break;
                case DateTimeStyleEnum.TimeOnly:
                    value = dt.ToLongTimeString();
                    break;
                case DateTimeStyleEnum.ShortDate:
                    value = dt.ToShortDateString();
                    break;
                case DateTimeStyleEnum.ShortTime:
                    value = dt.ToShortTimeString();
                    break;
                default:
                    value = dt.ToString();
                    break;
            }
            return CreateSpan("date", value);
        }

        public XmlNode RenderBoolean(bool p)
        {
            return RenderBoolean(p, default(BooleanStyleEnum));
        }

        /// <summary>
        /// Value gives "1" or "0", SetNotSet gives "O" or "-", YesNo gives translated words, and
        /// Graphics gives an image. Any other style writes "True" or "False".
        /// </summary>
        public XmlNode RenderBoolean(bool p, BooleanStyleEnum style)
        {
            switch (style)
            {
                case BooleanStyleEnum.Value:
                    return CreateSpan("numeric", p ? "1" : "0");

                case BooleanStyleEnum.SetNotSet:
                    return CreateSpan("fixed", p ? "O" : "-");

                case BooleanStyleEnum.YesNo:
                    return CreateSpan(null, p ? _T("m_Yes") : _T("m_No"));

                case BooleanStyleEnum.Graphics:
                    // The image paths are relative, so they resolve against the document's base
                    // element or the location it was loaded from.
                    return CreateImage(p?"images/bool-true.png":"images/bool-false.png", _T("m_" + p.ToString()));

                default:
                    return CreateSpan(null, p.ToString());
            }
        }


        /// <summary>
        /// Draws a horizontal gauge from two images side by side, a filled part and a clear part,
        /// whose widths add up to the total width. Values must lie between -100 and 100. The
        /// default size of 50 by 10 can be overridden with width and height entries in parms.
        /// </summary>
        public XmlNode RenderFloatAsGraphics(double value, string parms)
        {
            int width = 50;
            int height = 10;
            Parameters requestParams = null;

            if (parms != null && parms.Length > 0)
            {
                requestParams = new Parameters(parms, ',', "=");
            }

            if (requestParams != null && requestParams["width"] != null)
            {
                // The entry must be an integer string, because int.Parse throws a FormatException
                // otherwise.
                width = int.Parse(requestParams["width"]);
            }
            if (requestParams != null && requestParams["height"] != null)
            {
                height = int.Parse(requestParams["height"]);
            }

            // NaN means no value and is drawn as a single clear image with the alt text "(not
            // set)".
            if (double.IsNaN(value))
            {
                XmlNode borderSpan = CreateSpan("imageborder2", null);
                XmlNode jauge = CreateImage("images/jaugeclear.png", "(not set)", width, height);
                jauge.Attributes.Append(jauge.OwnerDocument.CreateAttribute("class"));
                jauge.Attributes["class"].Value = "jauge";
                borderSpan.AppendChild(jauge);
                return borderSpan;
            }



            // Values outside -100..100 throw an ArgumentException; RenderFloat catches it and
            // falls back to text.
            if (value < -100 || value > 100)
                throw new ArgumentException();

            int jaugeWidthFull;
            int jaugeWidthClear;
            string jaugeFile = "images/jaugefull.png";
            // Negative values use the red image and fill by their magnitude. With width 50, -20
            // fills 10 pixels in red, and 37.5 fills (int)18.75 = 18 pixels.
            if (value < 0)
            {
                jaugeWidthFull = (int)(width * -value / 100);
                jaugeFile = "images/jaugefull_red.png";
            }
            else
            {
                jaugeWidthFull = (int)(width * value / 100);
            }


            // The clear part takes the rest, for example 50 - 18 = 32 pixels.
            jaugeWidthClear = width - jaugeWidthFull;

            XmlNode jaugeImg1 = CreateImage(jaugeFile, string.Format("{0:#0.00}%", value), jaugeWidthFull, height);
            jaugeImg1.Attributes.Append(jaugeImg1.OwnerDocument.CreateAttribute("class"));
            jaugeImg1.Attributes["class"].Value = "jauge";

            XmlNode jaugeImg2 = CreateImage("images/jaugeclear.png", null, jaugeWidthClear, height);
            jaugeImg2.Attributes.Append(jaugeImg2.OwnerDocument.CreateAttribute("class"));
            jaugeImg2.Attributes["class"].Value = "jauge";

            XmlNode span = CreateSpan("imageborder", null);
            span.AppendChild(jaugeImg1);
            span.AppendChild(jaugeImg2);

            return span;
        }

        /// <summary>
        /// Builds a span with an optional class and text cut to maxLength characters when maxLength
        /// is non-zero.
        /// </summary>
        public XmlNode CreateSpan(string cls, string content, int maxLength = 0)
        {
            XmlNode span = doc.CreateElement("span");

            if (cls != null)
            {
                span.Attributes.Append(doc.CreateAttribute("class"));
                span.Attributes["class"].Value = cls;
            }

            // A null content is accepted only with maxLength 0, because the length check is then
            // skipped.
            if (maxLength != 0 && maxLength < content.Length)
            {
                span.InnerText = content.Substring(0, maxLength);
            }
            else
            {
                span.InnerText = content;
            }
            return span;
        }

        public XmlNode CreateAnchor(string cls, string url, string content)
        {
            XmlNode anchorNode = doc.CreateElement("a");
            anchorNode.Attributes.Append(doc.CreateAttribute("href"));
            anchorNode.Attributes.Append(doc.CreateAttribute("class"));
            
            anchorNode.Attributes["class"].Value = cls;
            anchorNode.Attributes["href"].Value = url;
            // Without explicit content, the URL itself is the visible text.
            anchorNode.InnerText = content==null?url:content;
            
            return anchorNode;
        }

        /// <summary>
        /// Creates a named anchor that serves as a jump target and has no href.
        /// </summary>
        public XmlNode CreateAnchor(string anchor)
        {
            XmlNode anchorNode = doc.CreateElement("a");
            anchorNode.Attributes.Append(doc.CreateAttribute("name"));
            anchorNode.Attributes["name"].Value = anchor;
            return anchorNode;
        }

		public XmlNode CreateLink(string rel, string type, string href)
		{
			XmlNode link = doc.CreateElement("link");
			link.Attributes.Append(doc.CreateAttribute("rel"));
			link.Attributes.Append(doc.CreateAttribute("type"));
			link.Attributes.Append(doc.CreateAttribute("href"));

			link.Attributes["rel"].Value = rel;
			link.Attributes["type"].Value = type;
			link.Attributes["href"].Value = href;

			return link;
		}


		/// <summary>
		/// The alt text defaults to "(image)" when none is given. Width and height are written as
		/// plain pixel numbers.
		/// </summary>
		public XmlNode CreateImage(string imgName, string altText, int width, int height)
        {
            XmlNode img = doc.CreateElement("img");
            img.Attributes.Append(doc.CreateAttribute("src"));
            img.Attributes.Append(doc.CreateAttribute("alt"));
            img.Attributes.Append(doc.CreateAttribute("width"));
            img.Attributes.Append(doc.CreateAttribute("height"));
           
            img.Attributes["src"].Value = imgName;
            if (altText != null)
            {
                img.Attributes["alt"].Value = altText;
            }
            else
            {
                img.Attributes["alt"].Value = "(image)";
            }

            img.Attributes["width"].Value = width.ToString();
            img.Attributes["height"].Value = height.ToString();
            return img;
        }

		public XmlNode CreateEmbeddedImage(string base64data, Size szImage, System.Drawing.Imaging.ImageFormat fmt, string altText)
		{
			XmlNode img = doc.CreateElement("img");
			img.Attributes.Append(doc.CreateAttribute("alt"));
			img.Attributes.Append(doc.CreateAttribute("src"));
			img.Attributes.Append(doc.CreateAttribute("width"));
			img.Attributes.Append(doc.CreateAttribute("height"));

			// Builds a data URI such as "data:image/png;base64,..." so that the picture is carried
			// inside the src attribute.
			string name = "data:" + GetMimeType(fmt) + ";base64," + base64data;
			img.Attributes["alt"].Value = altText;
			img.Attributes["src"].Value = name;
			img.Attributes["width"].Value = szImage.Width.ToString();
			img.Attributes["height"].Value = szImage.Height.ToString();

			return img;
		}

		/// <summary>
		/// Any format other than PNG, JPEG or GIF maps to "unknown/unknown".
		/// </summary>
		private static string GetMimeType(ImageFormat fmt)
		{
			if (fmt == ImageFormat.Png)
				return "image/png";
			if (fmt == ImageFormat.Jpeg)
				return "image/jpeg";
			if (fmt == ImageFormat.Gif)
				return "image/gif";
			return "unknown/unknown";
		}

		public XmlNode CreateImage(string imgName, string altText)
        {
            XmlNode img = doc.CreateElement("img");
            img.Attributes.Append(doc.CreateAttribute("src"));
            img.Attributes.Append(doc.CreateAttribute("alt"));

            img.Attributes["src"].Value = imgName;
            if (altText != null)
            {
                img.Attributes["alt"].Value = altText;
            }
            else
            {
                img.Attributes["alt"].Value = "(image)";
            }
            return img;
        }

        /// <summary>
        /// The span has no class and holds the translated "m_Null" text, so empty values look the
        /// same everywhere.
        /// </summary>
        public XmlNode CreateNullNode()
        {
            XmlNode span = doc.CreateElement("span");
            span.InnerText = _T("m_Null");
            return span;
        }

        /// <summary>
        /// Builds a file URL to an image in the configured icons directory.
        /// </summary>
        public string ImagePath(string imageName)
        {
            return "file://" + Path.Combine(ClientSettings.IconsDirectory, imageName);
        }
   
        /// <summary>
        /// Keys follow prefixes such as "m_property_" and "m_kpicat_" followed by a definition
        /// name.
        /// </summary>
        string _T(string p)
        {
			return TranslationDictionary.TranslateKey(p);
        }

        /// <summary>
        /// Builds a page with html, head and body. The head holds the title, a base element
        /// pointing at print.html in the template folder, and, when a stylesheet name is given, a
        /// link to that file in the same folder.
        /// </summary>
        public static XmlDocument CreateEmptyDocument(string title, string stylesheet)
        {

            XmlDocument doc = new XmlDocument();
            XmlNode html = doc.CreateElement("html");
            doc.AppendChild(html);

            html.AppendChild(doc.CreateElement("head"));
            html.AppendChild(doc.CreateElement("body"));

            html = doc.SelectSingleNode("/html/head");

            html.AppendChild(doc.CreateElement("title"));
            // From here html holds the title element, so html.ParentNode below is head.
            html = doc.SelectSingleNode("/html/head/title");
            html.InnerText = title;

            // BASE node - document start point
            XmlNode baseNode = doc.CreateElement("base");
            baseNode.Attributes.Append(doc.CreateAttribute("href"));
            string baseHref = "file://" + Path.Combine(TemplatePath, "print.html");
            baseNode.Attributes["href"].Value = baseHref;



            // The base element is appended after the title, inside head.
            html.ParentNode.AppendChild(baseNode);


            if (stylesheet != null)
            {
                XmlNode link = doc.CreateElement("link");
                link.Attributes.Append(doc.CreateAttribute("rel"));
                link.Attributes.Append(doc.CreateAttribute("type"));
                link.Attributes.Append(doc.CreateAttribute("href"));

                link.Attributes["rel"].Value = "stylesheet";
                link.Attributes["type"].Value = "text/css";
                // Like the base href, this needs TemplatePath to be non-null, because Path.Combine
                // rejects a null argument.
                link.Attributes["href"].Value = "file://" + Path.Combine(TemplatePath, stylesheet);
                doc.SelectSingleNode("/html/head").AppendChild(link);
            }

            return doc;
        }

        /// <summary>
        /// Reads the templates definition file on each access and combines its root element's path
        /// attribute with the application path. It returns null when the file does not exist.
        /// </summary>
        private static string TemplatePath
        {
            get
            {
                string path = null;
              
                string pathDocument = ClientSettings.TemplatesDefinitionFileName;

                if (File.Exists(pathDocument))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(pathDocument);
                    path = Path.Combine(ClientSettings.ApplicationPath, doc.DocumentElement.Attributes["path"].Value);
                }
                return path;
            }
        }
    }
}
