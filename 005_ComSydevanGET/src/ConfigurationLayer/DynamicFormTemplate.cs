using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.ConfigurationLayer {
    /// <summary>
    /// A dynamic form template object -- this loads an format to use for 
    /// a dynamically generated form.
    /// </summary>
    public class DynamicFormTemplate {

        private XmlDocument doc;
        private string docpath;

        /// <summary>
        /// create a new template based on the given configuration XML file
        /// </summary>
        /// <param name="path"></param>
        /// <exception cref="System.ArgumentException">Thrown when the given XML file is invalid or doesn't exist</exception>
        public DynamicFormTemplate(string path) {
            if (!File.Exists(path)) {
                throw new ArgumentException(String.Format("File does not exist: {0}", path));
            }

            try {
                doc = new XmlDocument();
                // Clearing the resolver stops the load from fetching external DTDs or entities, so
                // only the file itself is read.
                doc.XmlResolver = null;
                doc.Load(path);
            } catch (XmlException e) {
                throw new ArgumentException(String.Format("Error loading file: {0}", path), e);
            }

            // The root element name is the only structural check made here; the "type" attribute
            // and the Row elements are not checked until TypeDef or Rows is read.
            if (doc.DocumentElement.Name != "FormTemplate") {
                throw new ArgumentException(String.Format("Document is not a form template: {0}", path));
            }

            this.docpath = path;
        }

        /// <summary>
        /// indicates if the configuration is valid and was loaded
        /// </summary>
        public bool IsLoaded {
            get {
                // The constructor either assigns doc or throws, so on any constructed instance
                // this always returns true.
                return doc != null;
            }
        }

        /// <summary>
        /// gets the definition type for the form.
        /// </summary>
        public BODef TypeDef {
            get {
                // load attribute type
                string type = doc.DocumentElement.Attributes["type"].Value;

                // get definition for it
                BODef tdef = BODictionary.GetEntityDef(type);

                // Entity definitions are tried first, so an entity and a relation sharing one name
                // always resolve to the entity. If neither matches, null is returned and Rows
                // fails when it reads Properties.
                if (tdef == null)
                    tdef = BODictionary.GetRelationDef(type);

                // return it
                return tdef;

            }
        }

        /// <summary>
        /// gets the rows of the form.
        /// </summary>
        public IEnumerable<TemplateRow> Rows {
            get {
                // Read once before the loop, so the dictionary lookups run a single time per
                // enumeration rather than once per row.
                BODef type = TypeDef;

                // go through the given rows
                foreach (XmlNode node in doc.DocumentElement.GetElementsByTagName("Row")) {
                    // A Row without a "property" or "operator" attribute makes the indexer return
                    // null, and reading Value then throws.
                    string propname = node.Attributes["property"].Value;
                    string opername = node.Attributes["operator"].Value;

                    // make sure the property referenced is within the type
                    if (type.Properties.ContainsKey(propname)) {
                        // build return value
                        AtomicOperatorEnum oper = (AtomicOperatorEnum)Enum.Parse(typeof(AtomicOperatorEnum), opername);
                        // Rows naming a property the type lacks are skipped silently. An operator
                        // name that is not an enum member still makes Enum.Parse throw, and only
                        // for rows whose property exists.
                        BOPropertyDef def = type.Properties[propname];

                        // Results are yielded lazily, so the XML is walked again on every
                        // enumeration and parse errors surface while iterating, not at
                        // construction.
                        yield return new TemplateRow(def, oper);

                    } // if property was found
                }
            } // Rows
        }
    }
}
