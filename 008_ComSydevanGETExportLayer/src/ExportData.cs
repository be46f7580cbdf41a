using System;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.IO;
using System.Reflection;

namespace Com.Sydevan.GET.ExportLayer
{
    /// <summary>
    /// Holds the records handed in, the subset chosen for export, the chosen format and file name,
    /// and the exporters registered by format number.
    /// </summary>
    public class ExportData
    {
        #region fields & constructors

        private BOList items;
        private BOList selected;     
        private short format;
        private string filename;
        private Dictionary<short, IExporter> registeredExporters;

        // list of BOPropertyDef as columns
        List<BOPropertyDef> properties;
        // BOPropertyDef list used in hybrid exports
        List<BOPropertyDef> sourceproperties;
        List<BOPropertyDef> destproperties;

        public ExportData()
        {
            // The parameterless form leaves both lists null, so SelectedExporter then hands a null
            // list to the exporter.
            this.items = this.selected = null;
            this.registeredExporters = new Dictionary<short, IExporter>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sourceItems">List of related items</param>
        public ExportData(BOList sourceItems)
            : this()
        {
            // The selected list starts empty, so nothing is exported until items are added to
            // SelectedItems.
            this.items = sourceItems;
            // create empty selected list
            this.selected = new BOList(sourceItems.Count);
        }

        #endregion

        /// <summary>
        /// Return the list of registered formats
        /// </summary>
        public IEnumerable<short> RegisteredFormats { get { return this.registeredExporters.Keys; } }

        /// <summary>
        /// Loads a DLL plugin into this class
        /// </summary>
        /// <param name="dllname"></param>
        /// <returns>Number of plugins founds</returns>
        public int RegisterPlugin(string dllname)
        {
            // A missing file returns -1 rather than throwing, which callers can tell apart from 0
            // plugins found.
            if (!File.Exists(dllname))
                return -1;

            int novos = 0;

            //Load the DLL 
            Assembly objAssembly = Assembly.LoadFile(dllname);
            //Reflect it until the class is found 
            foreach (Type objType in objAssembly.GetTypes())
            {
                //Ensure it is a class
                if (!objType.IsClass || objType.IsAbstract)
                    continue;

                //Check the 'implemented interfaces' 
                Type[] objInterface = objType.GetInterfaces();
                // Only classes that list IExporter directly among their interfaces are
                // instantiated here.
                if (objInterface == null)
                    continue;

                int idx = -1;
                for (int i = 0; i < objInterface.Length; i++)
                {
                    if (objInterface[i] == typeof(IExporter))
                    {
                        idx = i;
                        break;
                    }
                }

                if (idx > -1)
                {
                    // CreateInstance needs a public parameterless constructor; a type without one
                    // makes this throw.
                    IExporter exp = objAssembly.CreateInstance(objType.FullName) as IExporter;
                    RegisterExporter(exp);
                    // The count includes classes whose format was already registered, so it can
                    // exceed the number actually added.
                    novos++;
                }
            }
            return novos;
        }

        /// <summary>
        /// Adds a new exporter to the set of available exporters
        /// </summary>
        /// <param name="exporter"></param>
        public void RegisterExporter(IExporter exporter)
        {
            // The first exporter registered for a format wins; later ones with the same
            // ExportFormat are dropped silently.
            if (!registeredExporters.ContainsKey(exporter.ExportFormat))
                registeredExporters.Add(exporter.ExportFormat, exporter);
        }

        /// <summary>
        /// Each read pushes the current selection and column lists into the exporter, so changes
        /// made to them after a read are only seen by the exporter on the next read.
        /// </summary>
        public IExporter SelectedExporter
        {
            get
            {
                if (!registeredExporters.ContainsKey(this.ExportFormat))
                    return null;
                // Exporters are shared instances, one per format, so every read reconfigures the
                // same object.
                IExporter exp = registeredExporters[this.ExportFormat];
                exp.SetItems(this.selected, properties, sourceproperties, destproperties);
                return exp;
            }
        }

        /// <summary>
        /// Returns the exporter with the passed format
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public IExporter GetExporter(short key)
        {
            if (!registeredExporters.ContainsKey(key))
                return null;
            return registeredExporters[key];
        }

        /// <summary>
        /// The list o objects given to BO
        /// </summary>
        public BOList SourceItems { get { return this.items; } }

        /// <summary>
        /// The list of selected items to export
        /// </summary>
        public BOList SelectedItems { get { return this.selected; } }
        
        /// <summary>
        /// The format of the export file
        /// </summary>
        public short ExportFormat { get { return this.format; } set { this.format = value; } }

        public ExportTypeEnum ExportType { 
            get { 
                // Each SelectedExporter read also calls SetItems, which throws when the column
                // lists it requires have not been set.
                if (SelectedExporter == null) 
                    return ExportTypeEnum.Undefined; 
                else 
                    return SelectedExporter.ExportType; 
            } 
            set {
                if (SelectedExporter == null)
                    throw new Exception("You must select an exporter first");
                else
                    SelectedExporter.ExportType = value;
            }
        }

        /// <summary>
        /// The filename to use
        /// </summary>
        public string FileName { get { return this.filename; } set { this.filename = value; } }

        /// <summary>
        /// List of propertie to export
        /// </summary>
        public IEnumerable<BOPropertyDef> PropertiesToExport { 
            get { return properties; } 
            // The list is copied, so later changes to the caller's collection are not seen here.
            set { properties = new List<BOPropertyDef>(value); } 
        }

        /// <summary>
        /// Gets the list of properties to export
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        public IEnumerable<BOPropertyDef> GetPropertiesToExport(BORole role)
        {
            switch (role)
            { 
                case BORole.Target:
                    // Returns null until SetPropertiesToExport has been called for this role.
                    return destproperties;
                case BORole.Source:
                    return sourceproperties;
                default:
                    // Any role other than Source or Target is rejected.
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Sets the properties to export
        /// </summary>
        /// <param name="role"></param>
        /// <param name="properties"></param>
        public void SetPropertiesToExport(BORole role, IEnumerable<BOPropertyDef> properties)
        {
            switch (role)
            {
                case BORole.Target:
                    destproperties = new List<BOPropertyDef>(properties);
                    break;
                case BORole.Source:
                    sourceproperties = new List<BOPropertyDef>(properties);
                    break;
                default:
                    throw new ArgumentException();
            }
        }
    }
}
