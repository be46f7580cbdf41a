/*
 * Keeps, for each business object type, a list of named column templates in an XML file that is
 * paired with a .sig file. A constructor loads the file. When given a path that does not exist, it
 * first creates the file with a "Default" template for each type. Load rejects the file unless the
 * signature file exists and its hash check passes. Queries run XPath against the in-memory
 * XmlDocument. Each writing method saves the document to the loaded path and then calls
 * SigFile.Create on it. Lookups that meet property names the type no longer knows drop them from
 * the document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.Utilities;

namespace Com.Sydevan.GET.ClientApp.Config
{
    /// <summary>
    /// Provides access to the property template file
    /// </summary>
    public class PropertyTemplateFile
    {
        /// <summary>
        /// Parsed template document, set only by a successful Load and then read and changed by the
        /// query methods.
        /// </summary>
        private XmlDocument doc;

        /// <summary>
        /// Path the document came from and is saved back to; assigned only at the end of a
        /// successful Load(filename).
        /// </summary>
        private string name;

        /// <summary>
        /// Default constructor. Loads the existing settings, if exists.
        /// </summary>
        public PropertyTemplateFile()
        {
            // Uses ClientSettings.TemplatesDefinitionFileName and throws
            // PropertyTemplateFileException if that file or its .sig is missing or fails the hash
            // check.
            Load();
        }

        public PropertyTemplateFile(string filename)
        {
            Exception ex;
            if (!File.Exists(filename))
            {
                // The result and exception from CreateNew are not examined here; Load below still
                // requires both the XML and the .sig file to exist.
                PropertyTemplateFile.CreateNew(filename, out ex);
            }
            Load(filename);
        }

        /// <summary>
        /// Saves the loaded/modified settings to it's file.
        /// </summary>
        public void Save()
        {
            if (this.name == null)
                this.name = ClientSettings.TemplatesDefinitionFileName;
        }

        /// <summary>
        /// Loads the settings from the templates definition file.
        /// </summary>
        private void Load()
        {
            // Get the actual path...
            if (this.name == null)
                this.name = ClientSettings.TemplatesDefinitionFileName;

            Load(name);
        }

        /// <summary>
        /// Creates the settings file from the given path
        /// </summary>
        /// <param name="path">Path of the new settings file</param>
        public static bool CreateNew(string path, out Exception err)
        {
            // An existing file is never overwritten: the method returns false with err null, so
            // callers can tell this case from a failure, where err is set.
            if (!File.Exists(path))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.AppendChild(doc.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null));
                    // The internal DTD fixes the layout: templates holds bo elements, bo holds
                    // template elements, and template holds empty property elements, each with a
                    // required name attribute.
                    doc.AppendChild(doc.CreateDocumentType("templates", null, null, "<!ELEMENT templates (bo*)>" +
                                                                                     "<!ELEMENT bo (template*)>" +
                                                                                     "<!ATTLIST bo name CDATA #REQUIRED>" +
                                                                                     "<!ELEMENT template (property*)>" +
                                                                                     "<!ATTLIST template name CDATA #REQUIRED>" +
                                                                                     "<!ELEMENT property EMPTY>" +
                                                                                     "<!ATTLIST property name CDATA #REQUIRED>"));
                    XmlNode root = doc.AppendChild(doc.CreateElement("templates"));

                    // Fill in default templates.......
                    foreach (BODef def in BODictionary.BOTypes)
                    {
                        XmlNode bonode = doc.CreateElement("bo");
                        bonode.Attributes.Append(doc.CreateAttribute("name")).Value = def.Name;

                        // Starts from the type's default columns and appends its display fields
                        // not already listed (List.Contains equality), so an entity field that is
                        // also a default column appears once.
                        List<BOPropertyDef> defprops = new List<BOPropertyDef>(UserSettings.DefaultColumnsFor(def.Name).Values);
                        if (def is BOEntityDef)
                        {
                            foreach (BOPropertyDef prop in ((BOEntityDef)def).DisplayFields)
                            {
                                if (!defprops.Contains(prop))
                                {
                                    defprops.Add(prop);
                                }
                            }
                        }
                        // A type with no columns still gets an empty bo element but no template.
                        if (defprops != null && defprops.Count > 0)
                        {
                            XmlNode template = bonode.AppendChild(doc.CreateElement("template"));
                            template.Attributes.Append(doc.CreateAttribute("name")).Value = "Default";
                            foreach (BOPropertyDef prop in defprops)
                            {
                                XmlNode propertynode = template.AppendChild(doc.CreateElement("property"));
                                propertynode.Attributes.Append(doc.CreateAttribute("name")).Value = prop.Name;
                            }
                        }

                        root.AppendChild(bonode);
                    }

                    // The XML is written first, then SigFile.Create is called on the same path,
                    // because Load refuses a file that has no .sig.
                    doc.Save(path);
                    SigFile.Create(path, true);
                    err = null;
                    return true;
                }
                catch (Exception ex)
                {
                    // Any failure while building or writing returns false with the exception in
                    // err rather than throwing.
                    err = ex;
                    return false;
                }
            }
            else
            {
                err = null;
                return false;
            }
        }

        private void Load(string filename)
        {
            // Prepare paths
            string xmlfilePath = filename;
            // The signature sits beside the file with its extension swapped, e.g. templates.xml
            // gives templates.sig.
            string sigfilePath = Path.ChangeExtension(filename, "sig");

            // Make sure both exist
            if (!File.Exists(sigfilePath)) throw new PropertyTemplateFileException("Cannot find signature file for " + sigfilePath);
            // The .sig file is checked before the XML file, so a missing signature is reported
            // even when the XML is also absent.
            if (!File.Exists(xmlfilePath)) throw new PropertyTemplateFileException("Cannot find property template " + xmlfilePath);

            // Read signature
            TextReader sigfile = new StreamReader(sigfilePath, Encoding.ASCII);
            // Only the first line of the signature file is used as the expected hash.
            string sig = sigfile.ReadLine();
            sigfile.Close();

            // Check if equal
            if (!Util.CheckMD5Hash(xmlfilePath, sig)) throw new PropertyTemplateFileException("MD5 Control failed");

            // Finally load document
            doc = new XmlDocument();
            try
            {
                doc.Load(xmlfilePath);
            }
            catch (XmlException ex)
            {
                // XML parse errors are wrapped so callers see the same exception type as for
                // missing files and a failed hash check.
                throw new PropertyTemplateFileException("Failed to load XML file", ex);
            }

            // Success
            this.name = filename;
        }

        /// <summary>
        /// Gets the templates for a specific application bo type
        /// </summary>
        /// <param name="def">The bo type for which to return the templates</param>
        /// <returns>List of template names specific for that bo</returns>
        public IEnumerable<string> GetTemplatesFor(BODef def)
        {
            // Lazy iterator: yields the name attribute of each template child in document order,
            // and nothing for a type with no bo element.
            XmlNode boroot = doc.SelectSingleNode(string.Format("/templates/bo[@name='{0}']", def.Name));
            if (boroot != null)
            {
                foreach (XmlNode node in boroot.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element && node.Name == "template")
                    {
                        yield return node.Attributes["name"].Value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the property defs for a bo type and template param
        /// </summary>
        /// <param name="def">The bo type</param>
        /// <param name="template">The template name</param>
        /// <returns>List of property definitions or empty list</returns>
        public IEnumerable<BOPropertyDef> GetPropertiesFor(BODef def, string template)
        {
            // Iterator: nothing runs until enumeration starts, and the pruning below happens only
            // once the caller enumerates to the end.
            XmlNode root = doc.SelectSingleNode(string.Format("/templates/bo[@name='{0}']/template[@name={1}]", def.Name, XPathLiteral(template)));
            List<XmlNode> erasenodes = new List<XmlNode>();
            if (root != null)
            {
                foreach (XmlNode node in root.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element && node.Name == "property")
                    {
                        // Names that the type's Properties no longer contains are not yielded;
                        // they are queued for removal instead.
                        if (def.Properties.ContainsKey(node.Attributes["name"].Value))
                        {
                            yield return def.Properties[node.Attributes["name"].Value];
                        }
                        else
                        {
                            erasenodes.Add(node);
                        }
                    }
                }
                // Removal waits until after the loop so ChildNodes is not altered while it is
                // being enumerated; Save is then called.
                if (erasenodes.Count > 0)
                {
                    foreach (XmlNode node in erasenodes)
                    {
                        root.RemoveChild(node);
                    }
                    Save();
                }
            }
        }

        /// <summary>
        /// Sets the properties for a bo type and template
        /// </summary>
        /// <param name="def">BO type</param>
        /// <param name="template">Template name</param>
        /// <param name="properties">Properties to save. If null erases template</param>
        public void SetPropertiesFor(BODef def, string template, IEnumerable<BOPropertyDef> properties)
        {
            // Missing bo and template nodes are created on demand, so a new template name is added
            // rather than rejected.
            XmlNode root = doc.SelectSingleNode(string.Format("/templates/bo[@name='{0}']", def.Name));
            if (root == null)
                root = CreateBODefNode(def);

            XmlNode tempRoot = root.SelectSingleNode(string.Format("template[@name={0}]", XPathLiteral(template)));
            if (tempRoot == null)
                tempRoot = CreateTemplateNode(root, template);

            // All existing property children are removed first, so the template ends up with
            // exactly the given sequence in its order; with null, the template element remains but
            // has no properties.
            XmlNodeList removedChilds = tempRoot.SelectNodes("property");
            foreach (XmlNode remnode in removedChilds)
            {
                tempRoot.RemoveChild(remnode);
            }
            if (properties != null)
            {
                foreach (BOPropertyDef property in properties)
                {
                    XmlNode propnode = doc.CreateElement("property");
                    propnode.Attributes.Append(doc.CreateAttribute("name"));
                    propnode.Attributes["name"].Value = property.Name;
                    tempRoot.AppendChild(propnode);
                }
            }

            doc.Save(name);
            SigFile.Create(name, true);
        }

        private XmlNode CreateTemplateNode(XmlNode root, string template)
        {
            XmlNode newTemp = doc.CreateElement("template");
            newTemp.Attributes.Append(doc.CreateAttribute("name"));
            newTemp.Attributes["name"].Value = template;

            root.AppendChild(newTemp);
            return newTemp;
        }

        private XmlNode CreateBODefNode(BODef def)
        {
            XmlNode boroot = doc.CreateElement("bo");
            boroot.Attributes.Append(doc.CreateAttribute("name"));
            boroot.Attributes["name"].Value = def.Name;

            // Appended under the document element, which is the templates root.
            doc.DocumentElement.AppendChild(boroot);
            return boroot;
        }

        /// <summary>
        /// Builds an XPath string literal for any text. For example, abc gives 'abc', and it's
        /// gives "it's". The string a'b"c has both kinds of quote, so it becomes
        /// concat('a',"'",'b"c'). Null is treated as empty and gives ''.
        /// </summary>
        private static string XPathLiteral(string value)
        {
            if (value == null) value = string.Empty;
            if (value.IndexOf('\'') < 0) return "'" + value + "'";
            if (value.IndexOf('"') < 0) return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        public bool DeletePropertiesFor(BODef def, string name)
        {
            XmlNode temproot = doc.SelectSingleNode(string.Format("/templates/bo[@name='{0}']/template[@name={1}]", def, XPathLiteral(name)));
            // Returns true after removing the template and rewriting the file and signature;
            // returns false without saving when no match is found.
            if (temproot != null)
            {
                XmlNode root = temproot.ParentNode;
                root.RemoveChild(temproot);
                doc.Save(this.name);
                SigFile.Create(this.name, true);
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
