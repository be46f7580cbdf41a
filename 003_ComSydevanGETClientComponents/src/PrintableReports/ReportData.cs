/*
 * Builds ADO.NET DataSets that feed a printable report about one business entity. A constructor
 * obtains the entity in one of three ways: it queries the messaging layer with an equality filter
 * on one property, it reloads an entity the caller passes in, or it takes the entity view of a BO.
 * SetLocalDataSetFromBOEntity then turns that entity into a one-row "Signaletics" table and stores
 * it in Localdataset. DataSetAlertFromXml appends a "MainAlerts" table built from AlertGroup
 * elements in a report XML file, and each of its rows carries a nested DataTable of sub-alerts.
 * The private DataSetAlert overloads build the same table shape from dashboard dependency
 * descriptors. FormatAutoBOObject is the shared formatter that turns each property value into
 * translated display text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using System.Xml;
using System.IO;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.ClientApp.Config;
using Com.BelroNex;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.AdminLayer;
using System.Globalization;

namespace Com.Sydevan.GET.ClientComponents.PrintableReports
{
    /// <summary>
    /// Holds the entity and the report options, and produces the report tables from them. A
    /// constructor must run before SetLocalDataSetFromBOEntity, because that method reads
    /// ItemEntity and NumberFormat.
    /// </summary>
    public class ReportData
    {
        /// <summary>
        /// Report DataSet. It is null until SetLocalDataSetFromBOEntity runs or a caller assigns
        /// it.
        /// </summary>
        public System.Data.DataSet Localdataset
        {
            get { return localdataset; }
            set { localdataset = value;}
        }

            private string filename;
            private string entityType;
            private string reportType;
            /// <summary>
            /// Property name and value for the equality filter that the lookup constructor and
            /// InitializeData send to the messaging layer.
            /// </summary>
            private string dataColumnToSearch;
            private string dataValueToSearch;
            /// <summary>
            /// Number format passed to the BO type formatters. The third constructor does not set
            /// it, so it stays null unless a caller assigns the property.
            /// </summary>
            public System.Globalization.NumberFormatInfo NumberFormat { get; set; }
            /// <summary>
            /// Entity the report describes. It stays null when the lookup constructor finds nothing
            /// at the first result position.
            /// </summary>
            private BOEntity itemEntity;
            public BOEntity ItemEntity
            {
                get { return itemEntity; }
                set { itemEntity = value; }
            }
            private System.Data.DataSet localdataset;
            private List<optReportSection> optreportsection;


            /// <summary>
            /// Constructor for bussines logic, it will find needed entity from database.
            /// </summary>
            public ReportData(string filename, string entityType, string reportType, string dataColumnToSearch, string dataValueToSearch, List<optReportSection> optreportsection, System.Globalization.NumberFormatInfo numberFormat)
            {
                this.filename = filename;
                this.entityType = entityType;
                this.reportType = reportType;
                this.dataColumnToSearch = dataColumnToSearch;
                this.dataValueToSearch = dataValueToSearch;
                this.optreportsection = optreportsection;
                NumberFormat = numberFormat;
                this.itemEntity = null;
                MessagingError error;
                // Resolves the entity definition by type name. The filter is property
                // dataColumnToSearch Equal dataValueToSearch, and the query asks for every
                // property of that definition.
                BODef Def = Com.Sydevan.GET.BusinessLayer.Dictionary.BODictionary.GetEntityDef(entityType);
                BOFilter msgFilter = new BOFilter(Def,
                        new BOAtomicFilterNode(Def.Properties[dataColumnToSearch], AtomicOperatorEnum.Equal, dataValueToSearch));
                // The messaging error is returned through the out parameter. The code branches
                // only on whether the first list slot holds a BO.
                BOList BOs = Messaging.GetBOsMatchingEx(msgFilter, Def.Properties.Values, true, out error);
                // When the first slot is null, itemEntity stays null. BOEntity_To_Dataset then
                // produces a row holding only the two fixed report label columns.
                if (BOs[0] != null)
                {
                    this.itemEntity = (BOEntity)BOs[0];
                }
            }

            /// <summary>
            /// No logic constructor, entity is provided by tha caller.
            /// </summary>
            public ReportData(string filename, BOEntity itemEntity, string reportType, List<optReportSection> optreportsection, System.Globalization.NumberFormatInfo numberFormat)
            {
                this.itemEntity = itemEntity;
                this.filename = filename;
                this.reportType = reportType;
                this.optreportsection = optreportsection;
                NumberFormat = numberFormat;
                List<BOPropertyDef> propDefs = new List<BOPropertyDef>();
                // Requests every property defined on the entity's type. When the type defines
                // Flag_CE, that definition is also appended to the list.
                propDefs.AddRange(this.itemEntity.Type.Properties.Values);
                if (this.itemEntity.Type.Properties.ContainsKey("Flag_CE"))
                {
                    propDefs.Add(this.itemEntity.Type.Properties["Flag_CE"]);
                }

                MessagingError error;

                // Loads the listed property values for the entity that the caller passed in, so
                // the later dataset build reads values fetched from the server. The response
                // status is copied out but not branched on.
                Messaging.LoadBO(this.itemEntity, propDefs, out error);
                ResponseStatus result = error.Status;
            }

            public ReportData(string filename, BO item, string reportType, List<optReportSection> optreportsection)
            {
                this.filename = filename;
                this.reportType = reportType;
                this.optreportsection = optreportsection;
                // Takes the BO's entity view as it stands. No query or load is made, and
                // NumberFormat is left unset.
                itemEntity = item.AsEntity;
            }

            public void SetLocalDataSetFromBOEntity()
            {
                // Replaces any earlier Localdataset with a freshly built one on each call. The
                // formatting uses the NumberFormat property as it is at call time.
                localdataset = BOEntity_To_Dataset(ItemEntity, NumberFormat);
            }

            #region This method looks up the entity for the business logic constructor.
            /// <summary>
            /// Runs the same equality-filter query as the lookup constructor on the stored
            /// entityType, dataColumnToSearch and dataValueToSearch. Those fields must be set
            /// before it is called.
            /// </summary>
            private void InitializeData()
            {
                MessagingError error;
                BODef Def = Com.Sydevan.GET.BusinessLayer.Dictionary.BODictionary.GetEntityDef(entityType);
                BOFilter msgFilter = new BOFilter(Def,
                        new BOAtomicFilterNode(Def.Properties[dataColumnToSearch], AtomicOperatorEnum.Equal, dataValueToSearch));
                BOList BOs = Messaging.GetBOsMatchingEx(msgFilter, Def.Properties.Values, true, out error);
                if (BOs[0] != null)
                {
                    BOEntity itemEntity = (BOEntity)BOs[0];
                }
            }
            #endregion

            #region This is the method that will fill the localDataSet
            /// <summary>
            /// Builds DataSet "GET" holding one table, "Signaletics", with a single row. Each
            /// Columns.Add is paired with an itemDataColumns.Add, so value positions line up with
            /// column positions. Columns added by name alone are string columns.
            /// </summary>
            private DataSet BOEntity_To_Dataset(BOEntity item, NumberFormatInfo numberFormat)
            {
                DataSet dataSet = new DataSet("GET");
                DataTable table = new DataTable("Signaletics");
                List<object> itemDataColumns = new List<object>();

                if (item != null)
                {
                    // The display name column comes first, and only when an entity is present.
                    table.Columns.Add("$DisplayName");
                    itemDataColumns.Add(item.DisplayName);
                }

                if (item != null)
                foreach (string strProperty in item.Properties.Keys)
                {
                    // For each property two columns are added: one named after the property,
                    // holding its formatted value, and one named "m_property_" plus the name,
                    // holding its translated label. For a property Code with value 42, the columns
                    // are "Code" = "42" and "m_property_Code" = the translation of that key.
                    BOPropertyDef prop = item.Type.Properties[strProperty];
                    Type basetype = prop.TypeDef.BaseCsType;
                    object propvaltosave = item[strProperty];

                    string tabledata1 = "m_property_" + prop.Name;
                    string tabledatavalues1 = TranslationDictionary.TranslateKey(tabledata1);
                            
                    // Formatting, translation and the "m_Null" fallback for empty values all
                    // happen in FormatAutoBOObject.
                    string tabledatavalues2 = FormatAutoBOObject(prop.TypeDef, propvaltosave, prop.TypeDef.IsWeight, numberFormat);
                        

                    table.Columns.Add(prop.Name);
                    itemDataColumns.Add(tabledatavalues2);
                    table.Columns.Add(tabledata1);
                    itemDataColumns.Add(tabledatavalues1);
                    
                }
                    
                    // These two label columns are appended whether or not an entity was given.
                    // Their values are the translations of the column names themselves.
                    string tabledata2= TranslationDictionary.TranslateKey("m_ReportProjectInformationField");
                    

                    table.Columns.Add("m_ReportProjectInformationField");
                    itemDataColumns.Add(tabledata2);

                    string tabledata3 = TranslationDictionary.TranslateKey("m_ReportProjectBeneficiaryField");

                    table.Columns.Add("m_ReportProjectBeneficiaryField");
                    itemDataColumns.Add(tabledata3);

                

                 // The whole entity becomes a single row, built from the value list collected in
                 // column order.
                 table.Rows.Add(itemDataColumns.ToArray());
                 dataSet.Tables.Add(table);

                return dataSet;
            }
            #endregion

            #region This method means selecting one dashboard alert from the xml file, we check if the data from xml is equal to the data from dataset than we can put the information on the dash alert.

            /// <summary>
            /// Builds "MainAlerts" for the first entity of companyDef that matches dataColumnSearch
            /// Equal dataValueSearch. It first loads the dashboard descriptors, because the
            /// dependency map read below comes from them.
            /// </summary>
            private void DataSetAlert(DataSet ds, BODef companyDef, string dataColumnSearch, string dataValueSearch, NumberFormatInfo numberFormat)
            {
                DashboardLoadError error;
                
                string strdashboard;
                // Dashboard descriptors come from the user settings store when the server supports
                // it and the user's settings hold them. Otherwise the dashboards file is used.
                if (!ClientSettings.ForceDashboardFileUse && Messaging.SupportsUserSettings && Messaging.SettingsData.HasKey("Files.Dashboards"))
                {
                    
                    // The setting holds dashboard XML as text, which is parsed into a document. A
                    // null XmlResolver keeps the parser from fetching external DTDs or entities.
                    strdashboard = Messaging.SettingsData.GetValueOrDefault<string>("Files.Dashboards", null);
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    
                    doc.LoadXml(strdashboard);
                    DashboardDescriptor.LoadDashboardDescriptors(doc, out error);
                }
                else
                {
                    DashboardDescriptor.LoadDashboardDescriptors(ClientSettings.DashboardsFile,out error);
                    
                }
                
                // The filter takes a BOEntityDef, so companyDef must be an entity definition or
                // the cast throws.
                BOAtomicFilterNode myFilterNode = new BOAtomicFilterNode(companyDef.Properties[dataColumnSearch], AtomicOperatorEnum.Equal, dataValueSearch);
                BOFilter bof = new BOFilter((BOEntityDef)companyDef, myFilterNode);
                MessagingError mserror;
                BOList myList = Messaging.GetBOsMatchingEx(bof, companyDef.Properties.Values, true, out mserror);
                // The table is added only when the query succeeds. Otherwise ds is left unchanged.
                // The first returned BO supplies every value.
                if (mserror.Status == ResponseStatus.Success)
                {
                    DataTable secondTable = new DataTable("MainAlerts");
                    secondTable.Columns.Add("alertName");
                    secondTable.Columns.Add("alertValue");
                    secondTable.Columns.Add("alertMax");
                    secondTable.Columns.Add("alertNorm");
                    secondTable.Columns.Add("subalerts", typeof(System.Object));

                    BO myBO = myList[0];

                    // Maps each main property of the type to the list of properties that depend on
                    // it. Each key produces one MainAlerts row.
                    Dictionary<BOPropertyDef, List<BOPropertyDef>> dependencies = DashboardDescriptor.Dependencies.GetDependencies(companyDef);
                    foreach (BOPropertyDef mainProp in dependencies.Keys)
                    {
                        // alertName is the translated "m_property_" key, and alertValue is the
                        // formatted value passed through translation. alertMax is the type's
                        // maximum, formatted, and alertNorm is the value after the type's
                        // normalization.
                        string mainName = TranslationDictionary.TranslateKey(String.Format("m_property_{0}", mainProp.Name));
                        string mainValue = TranslationDictionary.TranslateKey(mainProp.TypeDef.FormatValue(myBO[mainProp],numberFormat));
                        object mainMax = mainProp.TypeDef.FormatValue(mainProp.TypeDef.MaxVal,numberFormat);
                        double mainNorm = mainProp.TypeDef.NormalizeValue(myBO[mainProp]);
                        
                        

                        // The gradient color is computed only for non-null values of normalizable
                        // types.
                        if (myBO[mainProp] != null && mainProp.TypeDef.IsNormalizable)
                        {
                            double g = mainProp.TypeDef.NormalizeValue(myBO[mainProp]);
                            ColorGradient grad = new ColorGradient(UserSettings.GradientColorString);
                            grad.GetColor(g);
                        }


                            // Each main row owns an unnamed sub-table with the same first four
                            // columns. It is filled with one row for each dependent property and
                            // stored in the object-typed "subalerts" column.
                            DataTable thirdTable = new DataTable("");
                            thirdTable.Columns.Add("alertName");
                            thirdTable.Columns.Add("alertValue");
                            thirdTable.Columns.Add("alertMax");
                            thirdTable.Columns.Add("alertNorm");
                            foreach (BOPropertyDef slavProp in dependencies[mainProp])
                            {
                                string slavName = TranslationDictionary.TranslateKey(String.Format("m_property_{0}", slavProp.Name));
                                string slavValue = TranslationDictionary.TranslateKey(slavProp.TypeDef.FormatValue(myBO[slavProp],numberFormat));
                                object slavMax = slavProp.TypeDef.FormatValue(slavProp.TypeDef.MaxVal,numberFormat);
                                double slavNorm = slavProp.TypeDef.NormalizeValue(myBO[slavProp]);
                                thirdTable.Rows.Add(new object[]{slavName,slavValue,slavMax,slavNorm});
                            }

                            // The row values follow the column order: name, value, max, norm,
                            // sub-table.
                            secondTable.Rows.Add(new object[]{mainName,mainValue,mainMax,mainNorm,thirdTable});
                        
                    }
                    ds.Tables.Add(secondTable);
                }
            }
            #endregion

            #region This is the main function that gets the data and creates the dataset for alert part of the report.
            
            /// <summary>
            /// Same table shape as the query-based overload, but it reads values from the entity
            /// that is passed in and uses its Type for the dependencies. Because no query is made,
            /// the table is always added.
            /// </summary>
            private void DataSetAlert(DataSet ds, BOEntity someobject, NumberFormatInfo numberFormat)
            {
                DashboardLoadError error;

                string strdashboard;
                // The descriptor source is chosen the same way as in the other overload: user
                // settings when they are available and not overridden, otherwise the dashboards
                // file.
                if (!ClientSettings.ForceDashboardFileUse && Messaging.SupportsUserSettings && Messaging.SettingsData.HasKey("Files.Dashboards"))
                {

                    strdashboard = Messaging.SettingsData.GetValueOrDefault<string>("Files.Dashboards", null);
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;

                    doc.LoadXml(strdashboard);
                    DashboardDescriptor.LoadDashboardDescriptors(doc, out error);
                }
                else
                {
                    DashboardDescriptor.LoadDashboardDescriptors(ClientSettings.DashboardsFile, out error);

                }

                DataTable secondTable = new DataTable("MainAlerts");
                    secondTable.Columns.Add("alertName");
                    secondTable.Columns.Add("alertValue");
                    secondTable.Columns.Add("alertMax");
                    secondTable.Columns.Add("alertNorm");
                    secondTable.Columns.Add("subalerts", typeof(System.Object));
                    
                    // When the dependency map is empty, MainAlerts is still added, with no rows.
                    Dictionary<BOPropertyDef, List<BOPropertyDef>> dependencies = DashboardDescriptor.Dependencies.GetDependencies(someobject.Type);
                    foreach (BOPropertyDef mainProp in dependencies.Keys)
                    {
                        string mainName = TranslationDictionary.TranslateKey(String.Format("m_property_{0}", mainProp.Name));
                        string mainValue = TranslationDictionary.TranslateKey(mainProp.TypeDef.FormatValue(someobject[mainProp], numberFormat));
                        object mainMax = mainProp.TypeDef.FormatValue(mainProp.TypeDef.MaxVal, numberFormat);
                        double mainNorm = mainProp.TypeDef.NormalizeValue(someobject[mainProp]);
                        
                        

                        if (someobject[mainProp] != null && mainProp.TypeDef.IsNormalizable)
                        {
                            double g = mainProp.TypeDef.NormalizeValue(someobject[mainProp]);
                            ColorGradient grad = new ColorGradient(UserSettings.GradientColorString);
                            grad.GetColor(g);
                        }


                            DataTable thirdTable = new DataTable("");
                            thirdTable.Columns.Add("alertName");
                            thirdTable.Columns.Add("alertValue");
                            thirdTable.Columns.Add("alertMax");
                            thirdTable.Columns.Add("alertNorm");
                            foreach (BOPropertyDef slavProp in dependencies[mainProp])
                            {
                                string slavName = TranslationDictionary.TranslateKey(String.Format("m_property_{0}", slavProp.Name));
                                string slavValue = TranslationDictionary.TranslateKey(slavProp.TypeDef.FormatValue(someobject[slavProp],numberFormat));
                                object slavMax = slavProp.TypeDef.FormatValue(slavProp.TypeDef.MaxVal,numberFormat);
                                double slavNorm = slavProp.TypeDef.NormalizeValue(someobject[slavProp]);
                                thirdTable.Rows.Add(new object[]{slavName,slavValue,slavMax,slavNorm});
                            }

                            secondTable.Rows.Add(new object[]{mainName,mainValue,mainMax,mainNorm,thirdTable});
                        
                    }
                    ds.Tables.Add(secondTable);
                
            }
            #endregion

            #region Rereading the xml  and adding to the dataset
            
            public void DataSetAlertFromXml(DataSet ds, BOEntity someobject, string reporttype, NumberFormatInfo numberFormat)
            {
                DataTable secondTable = new DataTable("MainAlerts");
                secondTable.Columns.Add("alertName");
                secondTable.Columns.Add("alertValue");
                secondTable.Columns.Add("alertMax");
                secondTable.Columns.Add("alertNorm");
                secondTable.Columns.Add("subalerts", typeof(System.Object));

                // The report file name comes from ReportsFileFormat with "*" replaced by the
                // report type. For example, a format of "Report_*.xml" and a type of "Summary"
                // gives "Report_Summary.xml" under ReportsPath.
                string strXMLfile = Path.Combine(ClientSettings.ReportsPath, ClientSettings.ReportsFileFormat.Replace("*", reporttype));
                if (strXMLfile != "")
                {
                    // Opened with a null XmlResolver, so external resources referenced by the file
                    // are not fetched.
                    XmlTextReader xmlReader = new XmlTextReader(strXMLfile);
                    xmlReader.XmlResolver = null;

                    // Moves to the first Alerts element. The subtree reader below confines the
                    // AlertGroup scan to that element.
                    xmlReader.ReadToFollowing("Alerts");
                    {
                        // scanner la liste des groupes de signal étiques
                        XmlReader xmlAlertGroup = xmlReader.ReadSubtree();
                        while (xmlAlertGroup.Read())
                        {
                            // Each AlertGroup found becomes one MainAlerts row. Its name attribute
                            // must be a property name of the entity's type.
                            while (xmlAlertGroup.ReadToFollowing("AlertGroup"))
                            {
                                string name = xmlAlertGroup.GetAttribute("name");
                                string text = xmlAlertGroup.GetAttribute("text");
                                string itemName = name;

                                // A group naming an unknown property is logged as a warning. Its
                                // content is read through before the loop moves on to the next
                                // group, and it adds no row.
                                if (!someobject.Type.Properties.ContainsKey(name))
                                {
                                    TraceLog.Append(Severity.Warning, "Missing property {0} in alert group", name) ;

                                    XmlReader col = xmlAlertGroup.ReadSubtree();
                                    while (col.Read()) ;
                                    continue;
                                }

                                BOPropertyDef PropertyDef = someobject.Type.Properties[name];
                                // Value, maximum and normalized value are produced the same way as
                                // for dashboard alerts, using the group's property.
                                string vals = TranslationDictionary.TranslateKey(PropertyDef.TypeDef.FormatValue(someobject[name], numberFormat));
                                object Maxvals = PropertyDef.TypeDef.FormatValue(PropertyDef.TypeDef.MaxVal, numberFormat);
                                double Normvals = PropertyDef.TypeDef.NormalizeValue(someobject[PropertyDef]);


                                if (someobject[PropertyDef] != null && PropertyDef.TypeDef.IsNormalizable)
                                {
                                    double g = PropertyDef.TypeDef.NormalizeValue(someobject[PropertyDef]);
                                    ColorGradient grad = new ColorGradient(UserSettings.GradientColorString);
                                    grad.GetColor(g);
                                }


                                DataTable thirdTable = new DataTable("");
                                thirdTable.Columns.Add("alertName");
                                thirdTable.Columns.Add("alertValue");
                                thirdTable.Columns.Add("alertMax");
                                thirdTable.Columns.Add("alertNorm");
                                // Reads the group's content. Each "property" element adds a
                                // sub-alert row, but only when the name read at that point is a
                                // property of the entity's type.
                                XmlReader xmlItemReader = xmlAlertGroup.ReadSubtree();
                                while (xmlItemReader.Read())
                                {
                                    if (xmlItemReader.Name == "property")
                                    {
                                        string nomalertgroup = xmlAlertGroup.GetAttribute("name");
                                        if (someobject.Type.Properties.ContainsKey(nomalertgroup))
                                        {
                                            BOPropertyDef PropertyDefAlert = someobject.Type.Properties[nomalertgroup];
                                            string subName = nomalertgroup;
                                            string subvalue = TranslationDictionary.TranslateKey(PropertyDefAlert.TypeDef.FormatValue(someobject[nomalertgroup], numberFormat));
                                            object subMaxvalue = PropertyDefAlert.TypeDef.FormatValue(PropertyDefAlert.TypeDef.MaxVal, numberFormat);
                                            double subNormvalue = PropertyDefAlert.TypeDef.NormalizeValue(someobject[PropertyDefAlert]);

                                            // alertName in a sub-alert row is the property name as
                                            // written in the file, not a translated label.
                                            thirdTable.Rows.Add(new object[]{subName,subvalue,subMaxvalue,subNormvalue});
                                        }
                                    }

                                }
                                // The main row's alertName is also the raw attribute value, unlike
                                // DataSetAlert, which translates "m_property_" keys.
                                secondTable.Rows.Add(new object[] { itemName, vals, Maxvals, Normvals, thirdTable });
                                
                            }
                        }
                    }
                }
                // Added even when the file name is empty or no groups match, so callers always
                // find a MainAlerts table.
                ds.Tables.Add(secondTable);
            }
            #endregion

            #region Formatting a property value for the report
            /// <summary>
            /// This funtion returns a string object in a given format
            /// </summary>
            /// <param name="typedef">
            /// A <see cref="BOTypeDef"/>
            /// </param>
            /// <param name="val">
            /// A <see cref="System.Object"/>
            /// </param>
            /// <returns>
            /// A <see cref="System.String"/>
            /// </returns>
            public static string FormatAutoBOObject (BOTypeDef typedef, object val, bool isWeight, NumberFormatInfo numberFormat)
            {
                string format = typedef.Mask;

                string returnstring;
                // Non-null floating-point values are unboxed to double, so they must be stored as
                // boxed doubles. They are grouped with two decimals in the current culture, so
                // 1234567.891 becomes "1,234,567.89" under en-US. numberFormat is not used on this
                // path.
                if (typedef.IsFloatingPoint && val!=null)
                {
                    returnstring = ((double)val).ToString("###,###,###,##0.00", CultureInfo.CurrentCulture);
                }
                else
                {
                    // Every other type, including null floating-point values, goes through the
                    // type's own formatter with the given number format.
                    returnstring = typedef.FormatValue(val, numberFormat);
                }
                
                // Non-empty text is passed through the translation dictionary, so values that are
                // translation keys, such as enum names, come out translated. Empty or null text
                // becomes the translation of "m_Null".
                if (!String.IsNullOrEmpty(returnstring))
                {
                    returnstring = TranslationDictionary.TranslateKey(returnstring);
                }
                else
                {
                    returnstring = TranslationDictionary.TranslateKey("m_Null");
                }
                return returnstring;
            }
            #endregion





            //This is a helper function
            private DataSet BOList_To_Dataset(BOList boList)
            {

                DataSet dataSet = new DataSet("GET");
                DataTable table = new DataTable("Signaletics");

                BO item = boList[0];
                List<object> itemDataColumns = new List<object>();
                // The display name column is added only when the first element is an entity.
                if (item is BOEntity)
                {
                    table.Columns.Add("$DisplayName");        
                    itemDataColumns.Add((item as BOEntity).DisplayName);
                }

                foreach (string strProperty in item.Properties.Keys)
                {
                    BOPropertyDef prop = item.Type.Properties[strProperty];
                Type basetype = prop.TypeDef.BaseCsType;
                object propvaltosave = item[strProperty];
                string tabledata1 = "m_property_" + prop.Name;
                string tabledatavalues1 = "";
                string tabledatavalues2 = "";

                if (!String.IsNullOrEmpty(tabledata1))
                {
                    // Enum-typed properties take their value from a translation lookup rather than
                    // from FormatAutoBOObject.
                    if (prop.TypeDef.IsEnum)
                    {
                        tabledatavalues2 =  TranslationDictionary.TranslateKey(tabledatavalues1);
                    }
                    else
                    {

                        // Uses the NumberFormat property rather than a parameter, so it depends on
                        // how the instance was built.
                        tabledatavalues2 = FormatAutoBOObject(prop.TypeDef, propvaltosave, prop.TypeDef.IsWeight, NumberFormat);
                    }
                }
                else
                {
                    tabledatavalues2 = TranslationDictionary.TranslateKey("m_Null");
                }


                table.Columns.Add(prop.Name);
                itemDataColumns.Add(tabledatavalues2);
                table.Columns.Add(tabledata1);
                itemDataColumns.Add(tabledatavalues1);

                
                }

                // The same two fixed label columns as in BOEntity_To_Dataset close the row.
                string tabledata2 = TranslationDictionary.TranslateKey("m_ReportProjectInformationField");


                table.Columns.Add("m_ReportProjectInformationField");
                itemDataColumns.Add(tabledata2);

                string tabledata3 = TranslationDictionary.TranslateKey("m_ReportProjectBeneficiaryField");

                table.Columns.Add("m_ReportProjectBeneficiaryField");
                itemDataColumns.Add(tabledata3);



                // One row for the first list element. Any further elements of the list are not
                // read.
                table.Rows.Add(itemDataColumns.ToArray());
                dataSet.Tables.Add(table);
                return dataSet;
            }
    }                       
}
