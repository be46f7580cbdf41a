/*
 * A search window for historical risk calculation results. The user picks an operating program, a
 * project, optionally a contract, and a version date; Apply then shows the stored result as a
 * radar chart and a two-level alerts grid. Picking an operating program refills the project lists,
 * and picking a project refills the contract lists. Ticking a type radio fills the date list, and
 * the date list's enabled state switches Apply on or off. Apply stores the report path in
 * xmlConfig and rebuilds _Entity from the view model. LoadRadarChat and LoadGridView then read
 * both, so they must run after it. OPID, ProjectID, ContractID, ContractName and StartType can be
 * set before the form loads to preselect a search.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using System.Linq;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.Communication;
using System.Data;
using Com.BelroNex;

namespace Com.Sydevan.GET.ClientApp.Windows.History.RiskCalculationResult
{
    /// <summary>
    /// Window that binds its combos to the tables of RiskCalculationResultVM and draws results from
    /// one BOEntity rebuilt on each search.
    /// </summary>
    public class RiskCalculationResultWindow : GETWindow
    {
        /// <summary>
        /// Created in the Load handler over dsData; every list and history query goes through it,
        /// and its tables are rebound to the combos after each query.
        /// </summary>
        private RiskCalculationResultVM _VM;
        /// <summary>
        /// Shows the full text of the selected project ID when hovering the project ID combo.
        /// </summary>
        private ToolTip _tp;
        /// <summary>
        /// Full path of the report XML chosen by btnApply_Click: the project layout for a project
        /// search, the contract layout for a contract search.
        /// </summary>
        private string xmlConfig;
        /// <summary>
        /// Replaced on every Apply; the radar chart, the alert grid and the alert details popup all
        /// read property values from it.
        /// </summary>
        private BOEntity _Entity;
        /// <summary>
        /// The padded Apply caption, kept so it can be restored after the button shows the
        /// searching text.
        /// </summary>
        private string strApplyTxt;
        private BOEntityDef comboEntityDef;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Start values read only by SetupStartValue, which runs only when StartType is not null.
        /// </summary>
        public string OPID { get; set; }
        public string ProjectID { get; set; }
        public string ContractID { get; set; }
        public string ContractName { get; set; }
        /// <summary>
        /// Any non-null value triggers preselection; only "2" also preselects the contract by ID
        /// and by name.
        /// </summary>
        public string StartType { get; set; }
        DataTable dtRiskRadar = new DataTable();
        /// <summary>
        /// Typed dataset handed to the view model, which fills the tables the combos bind to.
        /// </summary>
        dsRiskCalculationResult dsData = new dsRiskCalculationResult();

        /// <summary>
        /// Colour scale for the value circles in the alert grid; CellPaint picks a colour from it
        /// by a position between 0 and 1.
        /// </summary>
        ColorGradient gradient = new ColorGradient(Color.Green, Color.Yellow, Color.Red);
        public RiskCalculationResultWindow()
        {
            InitializeComponent();
            _tp = new System.Windows.Forms.ToolTip();
        }
        /// <summary>
        /// Setup order matters: _VM must exist before InitCombo, because selecting the first
        /// operating program fires raddlOperatingProgram_SelectedValueChanged, which queries _VM
        /// for projects.
        /// </summary>
        private void RiskCalculationResultWindow_Load(object sender, EventArgs e)
        {
            // Anonymous handler updating the project ID tooltip to the newly selected text.
            radddlProjectID.SelectedIndexChanged += delegate(object ProgressBarSenderEvent, Telerik.WinControls.UI.Data.PositionChangedEventArgs val)
            {
                _tp.SetToolTip(radddlProjectID, radddlProjectID.Text);
            };
            _VM = new RiskCalculationResultVM(dsData);
            Translate();
            radCollapsiblePanelSearch.HeaderText = _T("m_SearchHistory");
            // Spaces on both sides pad the caption so the button text sits clear of its edges.
            strApplyTxt = "    " + _T("m_Apply") + "    ";
            btnApply.Text = strApplyTxt;
            
            InitCombo();
            InitControlValue();
            // Preselection runs last, after all combos hold their lists, so the start IDs can be
            // found among the items.
            if (StartType != null)
            {
                SetupStartValue();
            }
        }

        /// <summary>
        /// Selects the start operating program, project and contract in cascade order; each step's
        /// selection fires handlers that reload the next combo's list before that list is searched.
        /// </summary>
        private void SetupStartValue()
        { 
            if(OPID != null)
            {
                // A missing OPID gives -1, which leaves the first program chosen by
                // PopulateComboItems selected.
                int intIndex = raddlOperatingProgram.Items.IndexOf(OPID);
                if(intIndex >= 0)
                {
                    raddlOperatingProgram.SelectedIndex = intIndex; 
                }
            }

            if (ProjectID != null && radddlProjectID.Items.Count > 0)
            {
                foreach (RadListDataItem item in radddlProjectID.Items)
                {
                    // Projects are matched by bound value (the ID column), not by shown text.
                    if (item.Value.ToString() == ProjectID)
                    {
                        radddlProjectID.SelectedItem = item;
                        // When a contract is also requested, the project radio is left off so the
                        // contract radio can be ticked in the next step.
                        if (!string.IsNullOrEmpty(ContractID)) break;
                        // Turning the radio on fires radRBProject_ToggleStateChanged, which
                        // enables and fills the date list and thereby enables Apply.
                        radRBProject.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
                        radRBProject.IsChecked = true;
                        break;
                    }
                }
                radddlProjectID.Update();
            }

            // Contract preselection by ID happens only for StartType "2"; ticking the contract
            // radio loads the contract's dates.
            if (StartType != null && StartType == "2" && ContractID != null && radddlContractID.Items.Count > 0)
            {
                foreach (RadListDataItem item in radddlContractID.Items)
                {
                    if (item.Value.ToString() == ContractID)
                    {
                        radddlContractID.SelectedItem = item;
                        radRBContract.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
                        radRBContract.IsChecked = true;
                        break;
                    }
                }
                radddlContractID.Update();
            }

            // The contract name combo is matched on its shown text, unlike the ID combos, which
            // match on value.
            if (StartType != null && StartType == "2" && !string.IsNullOrEmpty(ContractName) && radddlContractName.Items.Count > 0)
            {
                foreach (RadListDataItem item in radddlContractName.Items)
                {
                    if (item.DisplayValue.ToString() == ContractName)
                    {
                        radddlContractName.SelectedItem = item;
                        break;
                    }
                }
                radddlContractName.Update();
            }
        }

        /// <summary>
        /// Binds the name, ID and date combos to the view model tables; each name/ID pair shares
        /// one table.
        /// </summary>
        private void InitControlValue()
        {
            radddlContractName.DataSource = _VM.dtContractList;
            radddlProjectName.DataSource = _VM.dtProjectList;
            radddlProjectID.DataSource = _VM.dtProjectList;
            radddlContractID.DataSource = _VM.dtContractList;
            radddlDate.DataSource = _VM.dtProjectDateList;
        }

        /// <summary>
        /// Fills the operating program combo with the distinct OPID values of the default project
        /// entity. Without an initialized messaging layer the combo stays empty, and every later
        /// handler returns at its first check.
        /// </summary>
        private void InitCombo()
        {
            if (!Messaging.IsInitialized) return;

            comboEntityDef = BODictionary.GetEntityDef(MessagingSettings.DefaultProjectEntityName);
            BOPropertyDef propDef = comboEntityDef.Properties["OPID"];
            List<MessagingError> errors = new List<MessagingError>();
            // PopulateComboItems reads the property definition from Tag to decide whether values
            // need translating, so Tag must be set before that call.
            raddlOperatingProgram.Tag = propDef;
            MessagingError error;
            string[] values = Messaging.GetDistinctPropertyValues(comboEntityDef, propDef, out error);
            if (error.Status == ResponseStatus.Success)
            {
                PopulateComboItems(raddlOperatingProgram, values);
            }
            else
            {
                errors.Add(error);
            }
        }

        /// <summary>
        /// Rebuilds a drop-down from raw values. Enum-typed values show the translation of
        /// "m_{TypeName}_{value}", and others show the value itself. Items are sorted by shown
        /// text, so a list of "B" and "A" comes out as A, B, and A is selected. A null or empty
        /// array leaves the list empty with nothing selected. Selecting index 0 fires the combo's
        /// selection handler.
        /// </summary>
        private void PopulateComboItems(RadDropDownList dd, string[] vals)
        {
            RadListDataItem item;
            BOPropertyDef propDef = dd.Tag as BOPropertyDef;
            dd.Items.Clear();
            List<RadListDataItem> items = new List<RadListDataItem>();
            if (vals != null)
            {
                foreach (string val in vals)
                {
                    item = new RadListDataItem();
                    item.Value = val;
                    if (propDef.TypeDef.IsEnum)
                    {
                        item.Text = _T(string.Format("m_{0}_{1}", propDef.TypeDef.Name, val));
                    }
                    else
                    {
                        item.Text = val;
                    }
                    items.Add(item);
                }
                items.Sort(delegate(RadListDataItem x, RadListDataItem y)
                    {
                        return string.Compare(x.Text, y.Text);
                    });
                dd.Items.AddRange(items);
            }
            if (vals != null && vals.Length > 0) dd.SelectedIndex = 0;
        }

        /// <summary>
        /// Reloads the projects of the selected operating program into both project combos. The
        /// project radio can be used only when at least one project exists.
        /// </summary>
        private void raddlOperatingProgram_SelectedValueChanged(object sender, EventArgs e)
        {
            string str_OP_ID = string.Empty;
            if (raddlOperatingProgram.Items.Count > 0 && raddlOperatingProgram.SelectedValue != null)
            {
                str_OP_ID = raddlOperatingProgram.SelectedValue.ToString();
            }
            else
            {
                return;
            }
            _VM.GetProjectList(str_OP_ID);
            radddlProjectName.DataSource = _VM.dtProjectList;
            radddlProjectID.DataSource = _VM.dtProjectList;

            radRBProject.Enabled = (radddlProjectName.Items.Count > 0);
        }

        /// <summary>
        /// Reloads the contracts of the selected project. Setting the contract radio's Enabled
        /// fires radRBContract_EnabledChanged, which enables or blanks the contract combos.
        /// </summary>
        private void radddlProjectName_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            string str_OP_ID = string.Empty;
            string project_ID = string.Empty;
            if (raddlOperatingProgram.Items.Count > 0 && raddlOperatingProgram.SelectedValue != null)
            {
                str_OP_ID = raddlOperatingProgram.SelectedValue.ToString();
            }
            else
            {
                return;
            }

            if (radddlProjectName.Items.Count > 0 && radddlProjectName.SelectedValue != null)
            {
                project_ID = radddlProjectName.SelectedValue.ToString();
            }
            else
            {
                return;
            }

            _VM.GetContractList(str_OP_ID, project_ID);
            radddlContractName.DataSource = _VM.dtContractList;
            radddlContractID.DataSource = _VM.dtContractList;

            radRBContract.Enabled = (radddlContractName.Items.Count > 0);

            // Unticking both radios disables the date list through the toggle handlers, and Apply
            // with it, so the user must choose a type again and the dates are reloaded for the new
            // project.
            radRBProject.IsChecked = false;
            radRBContract.IsChecked = false;
        }

        /// <summary>
        /// Runs a history search. The operating program and project must be selected, or the click
        /// does nothing. With the contract radio ticked but no contract selected, a message is
        /// shown. The version stays empty when no date is selected.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            string str_OP_ID = string.Empty;
            string projectID = string.Empty;
            string contractID = string.Empty;
            string version = string.Empty; 
            if (raddlOperatingProgram.Items.Count > 0 && raddlOperatingProgram.SelectedValue != null)
            {
                str_OP_ID = raddlOperatingProgram.SelectedValue.ToString();
            }
            else
            {
                return;
            }

            if (radddlProjectName.Items.Count > 0 && radddlProjectName.SelectedValue != null)
            {
                projectID = radddlProjectName.SelectedValue.ToString();
            }
            else
            {
                return;
            }

            // The contract ID comes from the contract name combo's value, because both contract
            // combos bind the same table with "ID" as value member.
            if (radddlContractName.Items.Count > 0 && radddlContractName.SelectedValue != null)
            {
                contractID = radddlContractName.SelectedValue.ToString();
            }
            else if (radRBContract.CheckState == CheckState.Checked)
            {
                MessageBox.Show(_T("m_NoContractSelect"));
                return;
            }

            if (radddlDate.Items.Count > 0 && radddlDate.SelectedValue != null)
            {
                version = radddlDate.SelectedValue.ToString();
            }

            // The button is disabled with a searching caption during the synchronous query and
            // restored at the end.
            btnApply.Text = _T("m_Searching_His");
            btnApply.Enabled = false;

            int ID;
            if (radRBProject.CheckState == CheckState.Checked)
            {
                // int.Parse needs a numeric project ID; the parsed number keys the entity built by
                // LoadEntity.
                ID = int.Parse(projectID);
                _VM.GetProjectHistory(str_OP_ID, projectID, version);
                // The "*" in ReportsFileFormat is replaced by the entity kind; a format such as
                // "*.xml" would yield "Project.xml" under ReportsPath.
                xmlConfig = System.IO.Path.Combine(ClientSettings.ReportsPath, ClientSettings.ReportsFileFormat.Replace("*", "Project"));
            }
            else
            {
                string StrContractID = string.Empty;
                // A contract ID like "123_2" is cut at the first underscore, so the entity gets
                // 123, while the full "123_2" still goes to the history query.
                if (contractID.Contains("_"))
                {
                    StrContractID = contractID.Split('_')[0];
                }
                ID = int.Parse(contractID.Contains("_") ? StrContractID : contractID);
                _VM.GetContracttHistory(str_OP_ID, projectID, contractID, version);
                xmlConfig = System.IO.Path.Combine(ClientSettings.ReportsPath, ClientSettings.ReportsFileFormat.Replace("*", "Contract"));
            }
            // Must run before the chart and grid loaders, which both read _Entity, and after the
            // history query, which fills dtEntityDataSource.
            LoadEntity(ID);

            LoadRadarChat();
            LoadGridView();

            btnApply.Enabled = true;
            btnApply.Text = strApplyTxt;
        }

        /// <summary>
        /// Builds a Project or Contract entity with the given ID and copies values from the first
        /// row of dtEntityDataSource only. An empty or null table leaves the entity without values,
        /// so the chart and grid show blanks.
        /// </summary>
        private void LoadEntity(int ID)
        {
            if (radRBProject.CheckState == CheckState.Checked)
            {
                _Entity = new BOEntity("Project", ID);
            }
            else
            {
                _Entity = new BOEntity("Contract", ID);
            }

            if (_VM.dtEntityDataSource == null || _VM.dtEntityDataSource.Rows.Count == 0)
                return;

            foreach (System.Data.DataColumn col in _VM.dtEntityDataSource.Columns)
            {
                // Only columns named like a property of the entity type are copied; other columns
                // are logged as warnings and ignored.
                if (_Entity.Type.Properties.ContainsKey(col.ColumnName))
                {
                    object dataobject = _VM.dtEntityDataSource.Rows[0][col];
                    // Null and DBNull cells are stored as null rather than converted.
                    if (dataobject == null || _VM.dtEntityDataSource.Rows[0].IsNull(col))
                    {
                        _Entity.Properties.Add(col.ColumnName, null);
                    }
                    else
                    {
                        BOTypeDef typeDef = _Entity.Type.Properties[col.ColumnName].TypeDef;
                        object convertedVal = null;
                        try
                        {
                            // Converts the cell to the property's base CLR type; for example, a
                            // decimal 3.5 becomes a double 3.5 when that type is double. A failed
                            // conversion is logged and stored as null, so one bad cell does not
                            // stop the load.
                            convertedVal = Convert.ChangeType(dataobject, typeDef.BaseCsType);
                        }
                        catch (Exception e)
                        {
                            TraceLog.Append(Severity.Error, "Failed to convert data column value into type {0} for property {1}", typeDef.Name, col.ColumnName);
                            TraceLog.Append(Severity.Error, e);
                            convertedVal = null;
                        }
                        _Entity.Properties.Add(col.ColumnName, convertedVal);
                    }
                }
                else
                {
                    TraceLog.Append(Severity.Warning, "Data column {0} doesn't match any property", col.ColumnName);
                }
            }
        }

        /// <summary>
        /// Reads the Radar section of the report XML and charts one axis per listed property that
        /// the entity type defines. Each axis value is the entity's "$HH$"-prefixed entry for that
        /// property, or empty when absent or null.
        /// </summary>
        private void LoadRadarChat()
        {
            Dictionary<string, string> radarChart = new Dictionary<string, string>();

            System.Xml.XmlTextReader XmlReader = new System.Xml.XmlTextReader(xmlConfig);
            // A null resolver keeps the reader from fetching external resources referenced by the
            // file.
            XmlReader.XmlResolver = null;
            XmlReader.ReadToFollowing("Radar");
            // An empty <Radar/> element hides the chart and skips the rest.
            if (XmlReader.IsEmptyElement)
            {
                XmlReader.Close();
                ucRadarChart1.Visible = false;
                // no radar chart to display
                return;
            }

            System.Xml.XmlReader xmlAlertGroups = XmlReader.ReadSubtree();
            double max = -1;
            while (xmlAlertGroups.Read())
            {
                if (xmlAlertGroups.NodeType == System.Xml.XmlNodeType.Element && xmlAlertGroups.Name == "property")
                {
                    string name = xmlAlertGroups.GetAttribute("name");

                    if (_Entity.Type.Properties.ContainsKey(name))
                    {
                        BOPropertyDef propDef = _Entity.Type.Properties[name];
                        max =  Math.Max(max, propDef.TypeDef.MaxVal != null ? Convert.ToDouble(propDef.TypeDef.MaxVal) : -1);

                        // Axis labels are the translated property names, wrapped by Limit at
                        // spaces after more than 8 characters; labels must stay unique, since
                        // Dictionary.Add throws on a repeated key.
                        var label = Limit(_T(string.Format("m_property_{0}",name)), 8);

                        string value;
                        string stateKey = string.Format("$HH${0}", name);
                        if (_Entity.ContainsValue(stateKey))
                        {
                            value = _Entity[stateKey] == null ? string.Empty : _Entity[stateKey].ToString();
                        }
                        else
                        {
                            value = string.Empty;
                        }

                        radarChart.Add(label, value);
                    }
                    else
                    {
                        TraceLog.Append(Severity.Warning, "Property {0} not found when building radar chart", name);
                    }
                }
            }
            xmlAlertGroups.Close();
            ucRadarChart1.ShowChart(radarChart);
        }

        /// <summary>
        /// One row of the alert grid. ID and ParentID drive the grid's self-reference hierarchy,
        /// and ParentID -1 marks a top-level group row. PropertyDef holds the "$HH$" definition
        /// used for painting and for the details popup.
        /// </summary>
        private class AlertDesc
        {
            public AlertDesc(int id, int parentId, string name, string desc, object value, BOPropertyDef pdef)
            {
                this.id = id;
                this.parentId = parentId;
                this.name = name;
                this.desc = desc;
                this.value = value;
                this.pdef = pdef;
            }
            int id;
            int parentId;
            string name;
            string desc;
            object value;
            BOPropertyDef pdef;
            public int ID { get { return id; } }
            public int ParentID { get { return parentId; } set { parentId = value; } }
            public string Name { get { return name; } }
            public string Description { get { return desc; } set { desc = value; } }
            public object Value { get { return value; } set { this.value = value; } }
            public BOPropertyDef PropertyDef { get { return pdef; } set { pdef = value; } }
            public override string ToString()
            {
                return string.Format("{0} = {1}", Name, Value);
            }
        }

        /// <summary>
        /// Builds the alert grid rows from the Alerts section of the report XML. An empty
        /// &lt;Alerts/&gt; element hides the grid.
        /// </summary>
        private void LoadGridView()
        {
            System.Xml.XmlTextReader XmlReader = new System.Xml.XmlTextReader(xmlConfig);
            XmlReader.XmlResolver = null;
            XmlReader.ReadToFollowing("Alerts");
            if (XmlReader.IsEmptyElement)
            {
                XmlReader.Close();
                rgvAlerts.Visible = false;
                return;
            }
            System.Xml.XmlReader xmlAlertGroups = XmlReader.ReadSubtree();
            List<AlertDesc> data = new List<AlertDesc>();
            // IDs are assigned as data.Count + 1 in reading order, so group A gets 1, its two
            // children 2 and 3 with parent 1, and group B gets 4.
            int lastId = -1;
            while (xmlAlertGroups.Read())
            {
                if (xmlAlertGroups.NodeType == System.Xml.XmlNodeType.Element && xmlAlertGroups.Name == "AlertGroup")
                {
                    RadTreeNode node = new RadTreeNode();
                    node.Text = xmlAlertGroups.GetAttribute("text");

                    System.Xml.XmlReader xmlProperties = xmlAlertGroups.ReadSubtree();
                    string name = xmlAlertGroups.GetAttribute("name");

                    // A group row is added when the entity type has its property; its value and
                    // definition come from the "$HH$"-prefixed counterpart and may be null.
                    if (_Entity.Type.Properties.ContainsKey(name))
                    {
                        BOPropertyDef propDef = _Entity.Type.Properties[name];
                        BOPropertyDef propDefHH = _Entity.Type.Properties.ContainsKey("$HH$"+name) ? _Entity.Type.Properties["$HH$"+name] : null;

                        string displayName = _T(string.Format("m_property_{0}", propDef.Name));
                        string displayDesc = _T(string.Format("m_propdesc_{0}", propDef.Name));
                        object val = _Entity.ContainsValue("$HH$" + name) ? _Entity["$HH$" + name] : null;

                        AlertDesc aDesc = new AlertDesc(data.Count + 1, -1, displayName, displayDesc, val,
                            propDefHH
                        );
                        lastId = aDesc.ID;
                        data.Add(aDesc);

                        while (xmlProperties.Read())
                        {
                            if (xmlAlertGroups.Name == "property")
                            {
                                string prop = xmlAlertGroups.GetAttribute("name");
                                node.Nodes.Add(prop);
                                // A child row needs both the property and its "$HH$" counterpart
                                // defined; otherwise only a warning is logged.
                                if (_Entity.Type.Properties.ContainsKey(prop) && _Entity.Type.Properties.ContainsKey("$HH$" + prop))
                                {
                                    BOPropertyDef propDefChild = _Entity.Type.Properties[prop];
                                    BOPropertyDef propDefChildHH = _Entity.Type.Properties["$HH$" + prop];
                                    string displayNameChild = _T(string.Format("m_property_{0}", propDefChild.Name));
                                    string displayDescChild = _T(string.Format("m_propdesc_{0}", propDefChild.Name));
                                    object valChild = _Entity.ContainsValue("$HH$" + propDefChild.Name) ? _Entity["$HH$" + propDefChild.Name] : null;
                                    AlertDesc aDescChild = new AlertDesc(data.Count + 1, lastId,
                                        displayNameChild, displayDescChild, valChild, propDefChildHH
                                    );
                                    data.Add(aDescChild);
                                }
                                else
                                {
                                    TraceLog.Append(Severity.Warning, "Missing property {0} found in alert of report", xmlAlertGroups.GetAttribute("name"));
                                }
                            }
                        }
                    }
                    else
                    {
                        // An unknown group is logged and its whole subtree is read past so the
                        // outer loop continues with the next group.
                        TraceLog.Append(Severity.Warning, "Missing property {0} found in AlertGroup element of report", name);
                        while (xmlProperties.Read())
                        {
                        }
                        xmlAlertGroups.ReadEndElement();
                    }
                }
            }
            xmlAlertGroups.Close();
            // After binding the list, the self-reference relation nests rows under the row whose
            // colID equals their colParentID.
            rgvAlerts.DataSource = data;
            rgvAlerts.Relations.Clear();
            rgvAlerts.Relations.AddSelfReference(this.rgvAlerts.MasterTemplate, "colID", "colParentID");
        }

        /// <summary>
        /// Replaces the grid's context menu on Value cells with alert details. A row without a
        /// definition or value only flashes the No cursor for half a second. Otherwise the details
        /// window opens when the entity type has a "{name}_XML" property. For a definition named
        /// "$HH$Cost" that is "$HH$Cost_XML".
        /// </summary>
        private void rgvAlerts_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            if (e.ContextMenuProvider is GridDataCellElement)
            {
                GridDataCellElement elem = e.ContextMenuProvider as GridDataCellElement;
                AlertDesc desc = (elem.RowInfo.DataBoundItem as AlertDesc);
                if (elem.ColumnInfo.Name == "colValue")
                {
                    if (desc.PropertyDef == null || desc.Value == null)
                    {
                        Cursor.Current = Cursors.No;
                        System.Threading.Thread.Sleep(500);
                        Cursor.Current = Cursors.Default;
                    }
                    else
                    {
                        BOEntityDef typeDef = _Entity.Type;
                        string px_key = string.Format("{0}_XML", desc.PropertyDef.Name);
                        if (typeDef.Properties.ContainsKey(px_key))
                        {
                            BOPropertyDef propDef = typeDef.Properties[px_key];
                            ClientComponents.BOColumnTag tag = new ClientComponents.BOColumnTag(BusinessLayer.BusinessObjects.BORole.ReadOnly, propDef, null, ClientComponents.Access.ReadWrite, BusinessLayer.BusinessObjects.Filters.SortDirection.None, System.Drawing.Color.Transparent, false, false);
                            // Licensed alert details are refused with a warning when
                            // limited-access connections are allowed and the connection's access
                            // level is not License_READ.
                            if (ClientSettings.AllowLimitedAccessConnections && MessagingSettings.LicensedAlertDetails(desc.PropertyDef.Name) && Messaging.Descriptor.AccessLevel != BusinessLayer.Security.DataAccessLevel.License_READ)
                            {
                                GETMessageBox.Show(_T("m_LimitedAccessTitle"), _T("m_LimitedAccessMessage"), MessageBoxButtons.OK, MessageBoxIcon.Warning, null);
                            }
                            else
                            {
                                Controls.Dashboard.WndAlertDetails w = new Controls.Dashboard.WndAlertDetails(_Entity, tag);
                                w.AlertDetails = new Controls.Dashboard.AlertDetails(_Entity, desc.PropertyDef);
                                
                                w.Translate();
                                w.Show(MousePosition);
                            }
                        }
                        else
                        {
                            new MessagePanel(MousePosition, _T("m_NoAlertInformationAvailable")) { TopMost = true }.Show();
                        }
                    }
                    // Cancelling stops the standard menu from showing over any Value cell.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Paints a round indicator in each Value cell. Group rows get a 14-pixel circle and child
        /// rows a 10-pixel one, shifted 4 pixels right. It is centred vertically, so in a
        /// 20-pixel-high cell a group circle starts 3 pixels down.
        /// </summary>
        private void rgvAlerts_CellPaint(object sender, GridViewCellPaintEventArgs e)
        {
            if (e.Cell.RowIndex >= 0 && e.Cell.ColumnIndex >= 0 && e.Cell.ColumnInfo.Name == "colValue")
            {
                AlertDesc desc = (e.Cell.RowInfo.DataBoundItem as AlertDesc);
                int dim = 14;
                if (desc.ParentID != -1) dim -= 4;

                Rectangle rect = new Rectangle(e.Cell.Bounds.Location.X+2 + (desc.ParentID != -1 ? 4 : 0), e.Cell.Bounds.Y + (e.Cell.Bounds.Height - dim) / 2, dim, dim);
                if(desc.PropertyDef != null && desc.PropertyDef.TypeDef.IsNormalizable)
                { 
                    object val = desc.Value;
                    Color clr = Color.Silver;
                    if (val != null)
                    {
                        // The normalized value is mapped to a gradient position of 1 - normVal, or
                        // normVal itself when ReverseGradient is set; normVal 0.25 gives 0.75
                        // normally.
                        double normVal = desc.PropertyDef.TypeDef.NormalizeValue(val);
                        clr = gradient.GetColor(desc.PropertyDef.TypeDef.ReverseGradient ? normVal : 1 - normVal);
                    }
                    e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bicubic;
                    e.Graphics.FillEllipse(new System.Drawing.Drawing2D.LinearGradientBrush(rect, Color.White, clr, System.Drawing.Drawing2D.LinearGradientMode.Vertical), rect);
                    e.Graphics.DrawEllipse(Pens.Gray, rect);
                    e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
                }
                else
                {
                    // Non-normalizable or missing definitions get the same circle in plain silver,
                    // as do null values above.
                    Color clr = Color.Silver;
                    e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bicubic;
                    e.Graphics.FillEllipse(new System.Drawing.Drawing2D.LinearGradientBrush(rect, Color.White, clr, System.Drawing.Drawing2D.LinearGradientMode.Vertical), rect);
                    e.Graphics.DrawEllipse(Pens.Gray, rect);
                    e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
                }


            }
        }

        /// <summary>
        /// Wraps text by turning a space into a line break once more than width characters were
        /// counted since the last break; words are never split. With width 8, "Total risk score"
        /// becomes "Total risk" and "score" on two lines, because the count is 5 at the first space
        /// and 10 at the second.
        /// </summary>
        private string Limit(string s, int width)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int w = 0;
            foreach (char c in s)
            {
                if (c == ' ')
                {
                    if (w > width)
                    {
                        sb.Append('\n');
                        w = 0;
                    }
                    else
                    {
                        sb.Append(' ');
                    }
                }
                else
                {
                    sb.Append(c);
                }
                w++;
            }
            return sb.ToString();
        }


        private void radRBContract_CheckStateChanged(object sender, EventArgs e)
        {

        }

        private void radddlContractName_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            radRBProject.IsChecked = false;
            radRBContract.IsChecked = false;
        }

        /// <summary>
        /// A new contract unticks both radios, which disables the date list and Apply until a type
        /// is chosen again and the dates are reloaded.
        /// </summary>
        private void radddlContractID_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            radRBProject.IsChecked = false;
            radRBContract.IsChecked = false;
        }

        /// <summary>
        /// Shows "-" for null or empty values in the Value column, for rows with an index above
        /// zero.
        /// </summary>
        private void rgvAlerts_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.RowIndex > 0 && e.Column.Name == "colValue")
            {
                AlertDesc desc = e.CellElement.RowInfo.DataBoundItem as AlertDesc;
                if (desc != null)
                {
                    if (desc.Value == null || desc.Value is string && ((string)desc.Value).Length == 0)
                    {
                        e.CellElement.Text = "-";
                    }
                }
            }
        }

        /// <summary>
        /// Apply is usable exactly when the date list is enabled, which the radio handlers tie to a
        /// ticked type.
        /// </summary>
        private void radddlDate_EnabledChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = radddlDate.Enabled;
        }


        /// <summary>
        /// Either radio being ticked enables the date list; only the radio that turned on reloads
        /// the dates, so unticking reloads nothing.
        /// </summary>
        private void radRBContract_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            radddlDate.Enabled = radRBProject.IsChecked || radRBContract.IsChecked;
            if (radRBContract.IsChecked)
            {
                radddlDate_UpdateContent();
            }
        }

        private void radRBProject_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            radddlDate.Enabled = radRBProject.IsChecked || radRBContract.IsChecked;
            if (radRBProject.IsChecked)
            {
                radddlDate_UpdateContent();
            }
        }

        private bool AreTablesTheSame(DataTable tbl1, DataTable tbl2)
        {
            if (tbl1.Rows.Count != tbl2.Rows.Count || tbl1.Columns.Count != tbl2.Columns.Count)
                return false;
            for (int i = 0; i < tbl1.Rows.Count; i++)
                if (!object.Equals(tbl1.Rows[i][0], tbl2.Rows[i][0])) return false;
            return true;
        }

        /// <summary>
        /// Fills the date list for the ticked type: project dates for a project, contract dates for
        /// a contract. A disabled list is cleared with an empty table. Without an operating program
        /// or project, or with the contract radio but no contract ID, the current list stays.
        /// </summary>
        private void radddlDate_UpdateContent()
        {
            string str_OP_ID = string.Empty;
            string projectID = string.Empty;
            string contractID = string.Empty; 
            if (!radddlDate.Enabled)
            {
                radddlDate.DataSource = new System.Data.DataTable();
                return;
            }
            if (raddlOperatingProgram.Items.Count > 0 && raddlOperatingProgram.SelectedValue != null)
            {
                str_OP_ID = raddlOperatingProgram.SelectedValue.ToString();
            }
            else
            {
                return;
            }

            if (radddlProjectName.Items.Count > 0 && radddlProjectName.SelectedValue != null)
            {
                projectID = radddlProjectName.SelectedValue.ToString();
            }
            else
            {
                return;
            }

            if (radddlContractName.Items.Count > 0 && radddlContractName.SelectedValue != null)
            {
                // Reads the value from the ID combo, which shares its table and position with the
                // name combo checked above.
                contractID = radddlContractID.SelectedValue.ToString();
            }

            DataTable dt;
          
            if (radRBProject.IsChecked)
            {
               _VM.GetProjectDateList(str_OP_ID, projectID);
                dt = _VM.dtProjectDateList;
            }
            else if (radRBContract.IsChecked && contractID != string.Empty)
            {
                _VM.GetContractDateList(str_OP_ID, projectID, contractID);
                dt = _VM.dtContractDateList;
            }
            else
            {
                dt = null;
                return;
            }
            radddlDate.DataSource = dt;
            radddlDate.Update();
            radddlDate.Refresh();
        }

        /// <summary>
        /// The contract combos follow the contract radio's enabled state. When disabled, both get a
        /// copy of the bound table's schema holding one blank row with ID 0. The bound table must
        /// have at least three columns accepting these values in order.
        /// </summary>
        private void radRBContract_EnabledChanged(object sender, EventArgs e)
        {
            radddlContractName.Enabled = radddlContractID.Enabled = radRBContract.Enabled;
            if (!radRBContract.Enabled)
            {
                DataTable emptyTable = ((DataTable)radddlContractID.DataSource).Clone();
                emptyTable.Rows.Add(0, string.Empty, string.Empty);
                radddlContractID.DataSource = radddlContractName.DataSource = emptyTable;
            }
        }

        /// <summary>
        /// Each list entry's tooltip repeats its text.
        /// </summary>
        private void radDropDown_VisualListItemFormatting(object sender, Telerik.WinControls.UI.VisualItemFormattingEventArgs args)
        {
            args.VisualItem.ToolTipText = args.VisualItem.Text;
        }

        /// <summary>
        /// Widens an opening popup to the longest item text plus 10 pixels, never narrower than the
        /// control. The scroll bar width is added first when items overflow the drop-down height.
        /// For example, a 180-pixel longest item with a 17-pixel scroll bar gives 207.
        /// </summary>
        private void radDropDown_PopupOpening(object sender, CancelEventArgs e)
        {
            RadDropDownListElement element = sender as RadDropDownListElement;
            float longestText = 0;

            for (int i = 0; i < element.Items.Count(); i++)
            {
                longestText = Math.Max(longestText,
                TextRenderer.MeasureText(element.Items[i].Text, element.Font).Width);
            }

            if (element.Items.Count * (element.ItemHeight - 1) > element.DropDownHeight)
            {
                longestText = longestText + element.ListElement.VScrollBar.Size.Width;
            }

            longestText = longestText + 10;

            if (longestText < element.Size.Width)
            {
                longestText = element.Size.Width;
            }

            element.Popup.Width = (int)longestText;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Controls

        /// <summary>
        /// Designer layout. The grid columns' FieldNames match AlertDesc properties, and colID,
        /// colParentID and colValue are the names used by the relation and cell handlers. The date
        /// list, contract combos, contract radio and Apply start disabled and are enabled by the
        /// selection cascade.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn_ID = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn_ParentID = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn_colName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn_colValue = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn_colDescription = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.radSplitContainer1 = new Telerik.WinControls.UI.RadSplitContainer();
            this.splitPanel1 = new Telerik.WinControls.UI.SplitPanel();
            this.ucRadarChart1 = new UcRadarChart();
            this.splitPanel2 = new Telerik.WinControls.UI.SplitPanel();
            this.rgvAlerts = new Telerik.WinControls.UI.RadGridView();
            this.radCollapsiblePanelSearch = new Telerik.WinControls.UI.RadCollapsiblePanel();
            this.radddlContractID = new Telerik.WinControls.UI.RadDropDownList();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.radddlDate = new Telerik.WinControls.UI.RadDropDownList();
            this.radddlProjectID = new Telerik.WinControls.UI.RadDropDownList();
            this.btnApply = new Telerik.WinControls.UI.RadButton();
            this.radGrpBoxEntityTypes = new Telerik.WinControls.UI.RadGroupBox();
            this.radRBProject = new Telerik.WinControls.UI.RadRadioButton();
            this.radRBContract = new Telerik.WinControls.UI.RadRadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.radddlContractName = new Telerik.WinControls.UI.RadDropDownList();
            this.label3 = new System.Windows.Forms.Label();
            this.radddlProjectName = new Telerik.WinControls.UI.RadDropDownList();
            this.label2 = new System.Windows.Forms.Label();
            this.raddlOperatingProgram = new Telerik.WinControls.UI.RadDropDownList();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer1)).BeginInit();
            this.radSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel1)).BeginInit();
            this.splitPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel2)).BeginInit();
            this.splitPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgvAlerts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvAlerts.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCollapsiblePanelSearch)).BeginInit();
            this.radCollapsiblePanelSearch.PanelContainer.SuspendLayout();
            this.radCollapsiblePanelSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radddlContractID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radddlDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radddlProjectID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnApply)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGrpBoxEntityTypes)).BeginInit();
            this.radGrpBoxEntityTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radRBProject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRBContract)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radddlContractName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radddlProjectName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.raddlOperatingProgram)).BeginInit();
            this.SuspendLayout();
            // radSplitContainer1
            this.radSplitContainer1.Controls.Add(this.splitPanel1);
            this.radSplitContainer1.Controls.Add(this.splitPanel2);
            this.radSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer1.Location = new System.Drawing.Point(0, 115);
            this.radSplitContainer1.Name = "radSplitContainer1";
            this.radSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.radSplitContainer1.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.radSplitContainer1.Size = new System.Drawing.Size(964, 817);
            this.radSplitContainer1.TabIndex = 2;
            this.radSplitContainer1.TabStop = false;
            this.radSplitContainer1.Text = "radSplitContainer1";
            // splitPanel1
            this.splitPanel1.Controls.Add(this.ucRadarChart1);
            this.splitPanel1.Location = new System.Drawing.Point(0, 0);
            this.splitPanel1.Name = "splitPanel1";
            this.splitPanel1.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.splitPanel1.Size = new System.Drawing.Size(964, 406);
            this.splitPanel1.TabIndex = 0;
            this.splitPanel1.TabStop = false;
            this.splitPanel1.Text = "splitPanel1";
            // ucRadarChart1
            this.ucRadarChart1.AutoSize = true;
            this.ucRadarChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucRadarChart1.Location = new System.Drawing.Point(0, 0);
            this.ucRadarChart1.Name = "ucRadarChart1";
            this.ucRadarChart1.Size = new System.Drawing.Size(964, 406);
            this.ucRadarChart1.TabIndex = 0;
            // splitPanel2
            this.splitPanel2.Controls.Add(this.rgvAlerts);
            this.splitPanel2.Location = new System.Drawing.Point(0, 410);
            this.splitPanel2.Name = "splitPanel2";
            this.splitPanel2.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.splitPanel2.Size = new System.Drawing.Size(964, 407);
            this.splitPanel2.TabIndex = 1;
            this.splitPanel2.TabStop = false;
            this.splitPanel2.Text = "splitPanel2";
            // rgvAlerts
            this.rgvAlerts.BackColor = System.Drawing.Color.White;
            this.rgvAlerts.Cursor = System.Windows.Forms.Cursors.Default;
            this.rgvAlerts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rgvAlerts.EnableCustomDrawing = true;
            this.rgvAlerts.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.rgvAlerts.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rgvAlerts.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rgvAlerts.Location = new System.Drawing.Point(0, 0);
            this.rgvAlerts.MasterTemplate.AllowAddNewRow = false;
            this.rgvAlerts.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.rgvAlerts.MasterTemplate.AllowColumnReorder = false;
            this.rgvAlerts.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn_ID.EnableExpressionEditor = false;
            gridViewTextBoxColumn_ID.FieldName = "ID";
            gridViewTextBoxColumn_ID.HeaderText = "m_ID";
            gridViewTextBoxColumn_ID.IsVisible = false;
            gridViewTextBoxColumn_ID.Name = "colID";
            gridViewTextBoxColumn_ParentID.AllowFiltering = false;
            gridViewTextBoxColumn_ParentID.AllowGroup = false;
            gridViewTextBoxColumn_ParentID.AllowHide = false;
            gridViewTextBoxColumn_ParentID.AllowReorder = false;
            gridViewTextBoxColumn_ParentID.AllowSort = false;
            gridViewTextBoxColumn_ParentID.EnableExpressionEditor = false;
            gridViewTextBoxColumn_ParentID.FieldName = "ParentID";
            gridViewTextBoxColumn_ParentID.HeaderText = "m_ParentID";
            gridViewTextBoxColumn_ParentID.IsVisible = false;
            gridViewTextBoxColumn_ParentID.Name = "colParentID";
            gridViewTextBoxColumn_colName.AllowFiltering = false;
            gridViewTextBoxColumn_colName.AllowHide = false;
            gridViewTextBoxColumn_colName.AllowReorder = false;
            gridViewTextBoxColumn_colName.AllowSort = false;
            gridViewTextBoxColumn_colName.EnableExpressionEditor = false;
            gridViewTextBoxColumn_colName.FieldName = "Name";
            gridViewTextBoxColumn_colName.HeaderText = "m_Name";
            gridViewTextBoxColumn_colName.Name = "colName";
            gridViewTextBoxColumn_colName.ReadOnly = true;
            gridViewTextBoxColumn_colName.Width = 278;
            gridViewTextBoxColumn_colValue.AllowFiltering = false;
            gridViewTextBoxColumn_colValue.AllowGroup = false;
            gridViewTextBoxColumn_colValue.AllowHide = false;
            gridViewTextBoxColumn_colValue.AllowReorder = false;
            gridViewTextBoxColumn_colValue.AllowSort = false;
            gridViewTextBoxColumn_colValue.EnableExpressionEditor = false;
            gridViewTextBoxColumn_colValue.FieldName = "Value";
            gridViewTextBoxColumn_colValue.HeaderText = "m_Value";
            gridViewTextBoxColumn_colValue.Name = "colValue";
            gridViewTextBoxColumn_colValue.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            gridViewTextBoxColumn_colValue.Width = 267;
            gridViewTextBoxColumn_colDescription.AllowFiltering = false;
            gridViewTextBoxColumn_colDescription.AllowGroup = false;
            gridViewTextBoxColumn_colDescription.AllowHide = false;
            gridViewTextBoxColumn_colDescription.AllowReorder = false;
            gridViewTextBoxColumn_colDescription.AllowSort = false;
            gridViewTextBoxColumn_colDescription.EnableExpressionEditor = false;
            gridViewTextBoxColumn_colDescription.FieldName = "Description";
            gridViewTextBoxColumn_colDescription.HeaderText = "m_Description";
            gridViewTextBoxColumn_colDescription.Name = "colDescription";
            gridViewTextBoxColumn_colDescription.Width = 420;
            this.rgvAlerts.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn_ID,
            gridViewTextBoxColumn_ParentID,
            gridViewTextBoxColumn_colName,
            gridViewTextBoxColumn_colValue,
            gridViewTextBoxColumn_colDescription});
            this.rgvAlerts.MasterTemplate.ShowFilteringRow = false;
            this.rgvAlerts.MasterTemplate.ShowRowHeaderColumn = false;
            this.rgvAlerts.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.rgvAlerts.Name = "rgvAlerts";
            this.rgvAlerts.ReadOnly = true;
            this.rgvAlerts.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rgvAlerts.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 240, 150);
            this.rgvAlerts.ShowGroupPanel = false;
            this.rgvAlerts.Size = new System.Drawing.Size(964, 407);
            this.rgvAlerts.TabIndex = 1;
            this.rgvAlerts.Text = "radGridView";
            this.rgvAlerts.ContextMenuOpening += new Telerik.WinControls.UI.ContextMenuOpeningEventHandler(this.rgvAlerts_ContextMenuOpening);
            this.rgvAlerts.CellPaint += new Telerik.WinControls.UI.GridViewCellPaintEventHandler(this.rgvAlerts_CellPaint);
            this.rgvAlerts.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.rgvAlerts_CellFormatting);
            // radCollapsiblePanelSearch
            this.radCollapsiblePanelSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.radCollapsiblePanelSearch.HeaderText = "m_SearchHistory";
            this.radCollapsiblePanelSearch.Location = new System.Drawing.Point(0, 0);
            this.radCollapsiblePanelSearch.Name = "radCollapsiblePanelSearch";
            this.radCollapsiblePanelSearch.OwnerBoundsCache = new System.Drawing.Rectangle(0, 0, 1290, 115);
            // radCollapsiblePanelSearch.PanelContainer
            this.radCollapsiblePanelSearch.PanelContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.radCollapsiblePanelSearch.PanelContainer.Controls.Add(this.radddlContractID);
            this.radCollapsiblePanelSearch.PanelContainer.Controls.Add(this.label5);
            this.radCollapsiblePanelSearch.PanelContainer.Controls.Add(this.label6);
            this.radCollapsiblePanelSearch.PanelContainer.Controls.Add(this.radddlDate);
            this.radCollapsiblePanelSearch.PanelContainer.Controls.Add(this.radddlProjectID);
            this.radCollapsiblePanelSearch.PanelContainer.Controls.Add(this.btnApply);
            this.radCollapsiblePanelSearch.PanelContainer.Controls.Add(this.radGrpBoxEntityTypes);
            this.radCollapsiblePanelSearch.PanelContainer.Controls.Add(this.label4);
            this.radCollapsiblePanelSearch.PanelContainer.Controls.Add(this.radddlContractName);
            this.radCollapsiblePanelSearch.PanelContainer.Controls.Add(this.label3);
            this.radCollapsiblePanelSearch.PanelContainer.Controls.Add(this.radddlProjectName);
            this.radCollapsiblePanelSearch.PanelContainer.Controls.Add(this.label2);
            this.radCollapsiblePanelSearch.PanelContainer.Controls.Add(this.raddlOperatingProgram);
            this.radCollapsiblePanelSearch.PanelContainer.Controls.Add(this.label1);
            this.radCollapsiblePanelSearch.PanelContainer.Size = new System.Drawing.Size(962, 87);
            this.radCollapsiblePanelSearch.Size = new System.Drawing.Size(964, 115);
            this.radCollapsiblePanelSearch.TabIndex = 0;
            this.radCollapsiblePanelSearch.Text = "radCollapsiblePanel1";
            // radddlContractID
            this.radddlContractID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radddlContractID.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.radddlContractID.DisplayMember = "ContractID";
            this.radddlContractID.DropDownSizingMode = Telerik.WinControls.UI.SizingMode.UpDown;
            this.radddlContractID.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radddlContractID.Enabled = false;
            this.radddlContractID.Location = new System.Drawing.Point(471, 59);
            this.radddlContractID.Name = "radddlContractID";
            this.radddlContractID.Size = new System.Drawing.Size(154, 20);
            this.radddlContractID.SortStyle = Telerik.WinControls.Enumerations.SortStyle.Ascending;
            this.radddlContractID.TabIndex = 43;
            this.radddlContractID.ValueMember = "ID";
            this.radddlContractID.PopupOpening += new System.ComponentModel.CancelEventHandler(this.radDropDown_PopupOpening);
            this.radddlContractID.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radddlContractID_SelectedIndexChanged);
            this.radddlContractID.VisualListItemFormatting += new Telerik.WinControls.UI.VisualListItemFormattingEventHandler(this.radDropDown_VisualListItemFormatting);
            // label5
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(354, 62);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(102, 13);
            this.label5.TabIndex = 46;
            this.label5.Text = "m_ContractID_Risk";
            // label6
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(354, 37);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 13);
            this.label6.TabIndex = 45;
            this.label6.Text = "m_ProjectID";
            // radddlDate
            this.radddlDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radddlDate.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.radddlDate.DisplayMember = "Date";
            this.radddlDate.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radddlDate.Enabled = false;
            this.radddlDate.Location = new System.Drawing.Point(828, 9);
            this.radddlDate.Name = "radddlDate";
            this.radddlDate.Size = new System.Drawing.Size(120, 20);
            this.radddlDate.TabIndex = 44;
            this.radddlDate.ValueMember = "VersionID";
            this.radddlDate.EnabledChanged += new System.EventHandler(this.radddlDate_EnabledChanged);
            // radddlProjectID
            this.radddlProjectID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radddlProjectID.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.radddlProjectID.DisplayMember = "ProjectID";
            this.radddlProjectID.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radddlProjectID.Location = new System.Drawing.Point(471, 34);
            this.radddlProjectID.Name = "radddlProjectID";
            this.radddlProjectID.Size = new System.Drawing.Size(154, 20);
            this.radddlProjectID.SortStyle = Telerik.WinControls.Enumerations.SortStyle.Ascending;
            this.radddlProjectID.TabIndex = 42;
            this.radddlProjectID.ValueMember = "ID";
            this.radddlProjectID.PopupOpening += new System.ComponentModel.CancelEventHandler(this.radDropDown_PopupOpening);
            this.radddlProjectID.VisualListItemFormatting += new Telerik.WinControls.UI.VisualListItemFormattingEventHandler(this.radDropDown_VisualListItemFormatting);
            // btnApply
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.DisplayStyle = Telerik.WinControls.DisplayStyle.Text;
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(777, 40);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(171, 36);
            this.btnApply.TabIndex = 40;
            this.btnApply.TextWrap = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // radGrpBoxEntityTypes
            this.radGrpBoxEntityTypes.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGrpBoxEntityTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radGrpBoxEntityTypes.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radGrpBoxEntityTypes.Controls.Add(this.radRBProject);
            this.radGrpBoxEntityTypes.Controls.Add(this.radRBContract);
            this.radGrpBoxEntityTypes.HeaderText = "m_Type";
            this.radGrpBoxEntityTypes.HeaderTextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.radGrpBoxEntityTypes.Location = new System.Drawing.Point(632, 6);
            this.radGrpBoxEntityTypes.Name = "radGrpBoxEntityTypes";
            this.radGrpBoxEntityTypes.RootElement.ControlBounds = new System.Drawing.Rectangle(632, 6, 200, 100);
            this.radGrpBoxEntityTypes.Size = new System.Drawing.Size(136, 73);
            this.radGrpBoxEntityTypes.TabIndex = 27;
            this.radGrpBoxEntityTypes.Text = "m_Type";
            // radRBProject
            this.radRBProject.Location = new System.Drawing.Point(22, 18);
            this.radRBProject.Name = "radRBProject";
            this.radRBProject.Size = new System.Drawing.Size(69, 18);
            this.radRBProject.TabIndex = 42;
            this.radRBProject.Text = "m_Project";
            this.radRBProject.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRBProject_ToggleStateChanged);
            // radRBContract
            this.radRBContract.Enabled = false;
            this.radRBContract.Location = new System.Drawing.Point(22, 45);
            this.radRBContract.Name = "radRBContract";
            this.radRBContract.Size = new System.Drawing.Size(77, 18);
            this.radRBContract.TabIndex = 41;
            this.radRBContract.Text = "m_Contract";
            this.radRBContract.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radRBContract_ToggleStateChanged);
            this.radRBContract.CheckStateChanged += new System.EventHandler(this.radRBContract_CheckStateChanged);
            this.radRBContract.EnabledChanged += new System.EventHandler(this.radRBContract_EnabledChanged);
            // label4
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(774, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 13);
            this.label4.TabIndex = 38;
            this.label4.Text = "m_Date";
            // radddlContractName
            this.radddlContractName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radddlContractName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.radddlContractName.DisplayMember = "ContractName";
            this.radddlContractName.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radddlContractName.Enabled = false;
            this.radddlContractName.Location = new System.Drawing.Point(157, 56);
            this.radddlContractName.Name = "radddlContractName";
            this.radddlContractName.Size = new System.Drawing.Size(184, 20);
            this.radddlContractName.TabIndex = 5;
            this.radddlContractName.ValueMember = "ID";
            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(94, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "m_ContractName";
            // radddlProjectName
            this.radddlProjectName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radddlProjectName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.radddlProjectName.DisplayMember = "ProjectName";
            this.radddlProjectName.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radddlProjectName.Location = new System.Drawing.Point(157, 33);
            this.radddlProjectName.Name = "radddlProjectName";
            this.radddlProjectName.Size = new System.Drawing.Size(184, 20);
            this.radddlProjectName.TabIndex = 3;
            this.radddlProjectName.ValueMember = "ID";
            this.radddlProjectName.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radddlProjectName_SelectedIndexChanged);
            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "m_ProjectName";
            // raddlOperatingProgram
            this.raddlOperatingProgram.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.raddlOperatingProgram.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.raddlOperatingProgram.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.raddlOperatingProgram.Location = new System.Drawing.Point(157, 8);
            this.raddlOperatingProgram.Name = "raddlOperatingProgram";
            this.raddlOperatingProgram.Size = new System.Drawing.Size(184, 20);
            this.raddlOperatingProgram.TabIndex = 1;
            this.raddlOperatingProgram.SelectedValueChanged += new System.EventHandler(this.raddlOperatingProgram_SelectedValueChanged);
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(117, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "m_OperatingProgram";
            // RiskCalculationResultWindow
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(964, 932);
            this.Controls.Add(this.radSplitContainer1);
            this.Controls.Add(this.radCollapsiblePanelSearch);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(980, 900);
            this.Name = "RiskCalculationResultWindow";
            this.Text = "m_RiskCalculationResult";
            this.Load += new System.EventHandler(this.RiskCalculationResultWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer1)).EndInit();
            this.radSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel1)).EndInit();
            this.splitPanel1.ResumeLayout(false);
            this.splitPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel2)).EndInit();
            this.splitPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgvAlerts.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvAlerts)).EndInit();
            this.radCollapsiblePanelSearch.PanelContainer.ResumeLayout(false);
            this.radCollapsiblePanelSearch.PanelContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radCollapsiblePanelSearch)).EndInit();
            this.radCollapsiblePanelSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radddlContractID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radddlDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radddlProjectID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnApply)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGrpBoxEntityTypes)).EndInit();
            this.radGrpBoxEntityTypes.ResumeLayout(false);
            this.radGrpBoxEntityTypes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radRBProject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRBContract)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radddlContractName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radddlProjectName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.raddlOperatingProgram)).EndInit();
            this.ResumeLayout(false);
        }

        private Telerik.WinControls.UI.RadCollapsiblePanel radCollapsiblePanelSearch;
        private Telerik.WinControls.UI.RadDropDownList radddlContractName;
        private System.Windows.Forms.Label label3;
        private Telerik.WinControls.UI.RadDropDownList radddlProjectName;
        private System.Windows.Forms.Label label2;
        private Telerik.WinControls.UI.RadDropDownList raddlOperatingProgram;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private Telerik.WinControls.UI.RadGroupBox radGrpBoxEntityTypes;
        private Telerik.WinControls.UI.RadButton btnApply;
        private Telerik.WinControls.UI.RadRadioButton radRBProject;
        private Telerik.WinControls.UI.RadRadioButton radRBContract;
        private Telerik.WinControls.UI.RadGridView rgvAlerts;
        private Telerik.WinControls.UI.RadDropDownList radddlContractID;
        private Telerik.WinControls.UI.RadDropDownList radddlProjectID;
        private Telerik.WinControls.UI.RadDropDownList radddlDate;
        private UcRadarChart ucRadarChart1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private Telerik.WinControls.UI.RadSplitContainer radSplitContainer1;
        private Telerik.WinControls.UI.SplitPanel splitPanel1;
        private Telerik.WinControls.UI.SplitPanel splitPanel2;
        #endregion
    }
}
