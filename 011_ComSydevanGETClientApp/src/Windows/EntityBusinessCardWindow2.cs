/*
 * Builds an interactive report window for one business entity, laid out by an XML report file
 * whose path is derived from the report type. Load reads the property names the file mentions,
 * loads those values into the entity through Messaging, and records any failure in mustClose,
 * loadError or loadException instead of reporting it. Shown either reports that failure and closes
 * the window, or fills the title, case-management panel, signaletics table, extra groups, alerts
 * grid, radar chart and neighbor tabs in that order, each section reading the same XML file on its
 * own. The collapse buttons switch each panel between its header height and the height saved at
 * the end of Shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Comparers;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Controls.Dashboard;
using Com.Sydevan.GET.ClientApp.Controls.Filters;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Attributes;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.ClientComponents.CmCaseManagement;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.Utilities;
using Telerik.WinControls.UI;
using Com.Sydevan.GET.BusinessLayer.Security;
using Telerik.Charting;
using System.IO;
using Com.BelroNex.Helpers;
using Com.BelroNex;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    /// <summary>
    /// Report window for a single entity. Every section reads the file named by xmlConfig, so that
    /// file must exist and be readable before Load runs.
    /// </summary>
    public sealed class EntityBusinessCardWindow2 : GETEntityWindow
    {
        /// <summary>
        /// Confiture XML name
        /// </summary>
        private string xmlConfig;
        private string reportType = string.Empty;
        private bool _allowOuterNav;
        /// <summary>
        /// Expanded heights of the collapsible panels, captured at the end of Shown and restored
        /// when a collapsed panel is reopened.
        /// </summary>
        private int pnlNeighborsHeight;
        private int pnlSignaleticsHeight;
        private int pnlCMHeight;
        /// <summary>
        /// One tooltip shared by every property-name label; CreatePropertyLabel registers each
        /// label's description text on it.
        /// </summary>
        private ToolTip ttProperties;

        /// <summary>
        /// Color scale that rgvAlerts_CellPaint samples with a normalized alert value to fill the
        /// dot drawn in each value cell.
        /// </summary>
        private ColorGradient gradient = new ColorGradient(Color.Green, Color.Yellow, Color.Red);

        /// <summary>
        /// Set only by the entity constructors; when false, Load does not load or assign anything,
        /// and Shown works with whatever Entity already holds.
        /// </summary>
        private readonly bool forceEntityLoad;
        /// <summary>
        /// Entity handed to the constructor; Load fills its properties and assigns it to Entity
        /// only if the load succeeds.
        /// </summary>
        private readonly BOEntity preEntity;
        /// <summary>
        /// Load records a failure in these three fields instead of showing it; Shown then reports
        /// loadException first, otherwise loadError, and closes the window when mustClose is set.
        /// </summary>
        private bool mustClose;
        private MessagingError loadError;
        private Exception loadException;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel flowAll;
        private System.Windows.Forms.Panel pnlTitle;
        private Com.BelroNex.ULabel lblEntityName;
        private System.Windows.Forms.TableLayoutPanel tblSignaletics;
        private System.Windows.Forms.Panel pnlNeighbors;
        private System.Windows.Forms.Panel pnlAlerts;
        private System.Windows.Forms.Panel pnlSignaletics;
        private Com.BelroNex.ULabel uLabel1;
        private Com.BelroNex.ULabel uLabel3;
        private Telerik.WinControls.UI.CategoricalAxis categoricalAxis1;
        private Telerik.WinControls.UI.LinearAxis linearAxis1;
        private Telerik.WinControls.UI.RadPageView radPageView1;
        private Telerik.WinControls.UI.RadGridView rgvAlerts;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label lblCompleteName;
        private System.Windows.Forms.Panel pnlCaseManagement;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblCaseStatus;
        private System.Windows.Forms.Label lblCaseSubStatus;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.LinkLabel lnkCaseDetails;
        private System.Windows.Forms.LinkLabel lnkCreateCase;
        private System.Windows.Forms.PictureBox pbCollapseCaseMgt;
        private Com.BelroNex.ULabel uLabel4;
        private System.Windows.Forms.PictureBox pbCollapseSignaletics;
        private System.Windows.Forms.PictureBox pbContextMenu;
        private Telerik.WinControls.UI.RadChartView chartTest;
        private System.Windows.Forms.PictureBox pbCollapseNeighborhood;
        private Com.BelroNex.ULabel uLabel2;

        #region Constructors

        /// <summary>
        /// Base constructor that the other two chain to, so xmlConfig and the designer controls are
        /// ready before preEntity and forceEntityLoad are set.
        /// </summary>
        public EntityBusinessCardWindow2(string reportType)
        {
            ttProperties = new ToolTip();
            InitializeComponent();
            (this.radPageView1.ViewElement as RadPageViewStripElement).ShowItemCloseButton = false;
            (this.radPageView1.ViewElement as RadPageViewStripElement).StripButtons = StripViewButtons.Scroll;
            Icon = GETWindow.FromBitmap(GeneralResources.popup_show);
            FormScaleHelper.ApplyScale(this, new SizeF(96, 96), AutoScaleMode.Dpi);
            this.reportType = reportType;
            // Every '*' in the configured file-name pattern is replaced by the report type, and
            // the result is joined to the reports folder; for example the pattern "*.xml" with
            // type "Person" gives ReportsPath\Person.xml.
            xmlConfig = Path.Combine(global::Com.Sydevan.GET.ClientApp.Config.ClientSettings.ReportsPath, global::Com.Sydevan.GET.ClientApp.Config.ClientSettings.ReportsFileFormat.Replace("*", reportType));
            Translate();
        }

        /// <summary>
        /// Entity constructor; with forceLoad false, Load skips both the property fetch and the
        /// assignment to Entity.
        /// </summary>
        public EntityBusinessCardWindow2(BOEntity entity, string reportType, bool forceLoad)
            : this(reportType)
        {
            preEntity = entity;
            forceEntityLoad = forceLoad;
        }

        /// <summary>
        /// Shortcut constructor that always requests loading.
        /// </summary>
        public EntityBusinessCardWindow2(BOEntity entity, string reportType)
            : this(entity, reportType, true)
        {

        }

        #endregion

        /// <summary>
        /// Runs before Shown. It loads only the properties that the report file uses, so values the
        /// report never displays are not fetched from the server.
        /// </summary>
        private void EntityBusinessCardWindow2_Load(object sender, EventArgs e)
        {
            if (forceEntityLoad)
            {
                List<BOPropertyDef> allProps;
                try
                {
                    // Throws when the XML file cannot be loaded; the exception is kept for Shown,
                    // and Entity is cleared so Shown takes its failure path.
                    allProps = FetchAllReportProperties(preEntity.Type, xmlConfig);
                }
                catch (Exception ex)
                {
                    loadException = ex;
                    mustClose = true;
                    Entity = null;
                    return;
                }
                if (allProps == null)
                {
                    allProps = new List<BOPropertyDef>(preEntity.Type.Properties.Values);
                    // here we use all known properties of the business object (by design for specialized dashboards)
                    // we could also opt to use only properties coming from the source config file; 
                    // decision may depend on specialized dashboard design
                }

                MessagingError err = null;
                try
                {
                    // Fills preEntity with values for exactly the properties listed in allProps
                    // and reports the server result through err.
                    Messaging.LoadBO(preEntity, allProps, out err);
                }
                catch (Exception ex)
                {
                    loadException = ex;
                    mustClose = true;
                    Entity = null;
                    return;
                }

                // A status other than Ok keeps the error for Shown and leaves Entity null; only an
                // Ok status publishes preEntity as Entity.
                if (err.Status != ResponseStatus.Ok)
                {
                    loadError = err;
                    mustClose = true;
                    Entity = null;
                }
                else
                {
                    Entity = preEntity;
                }
                // Runs after either branch above, using whatever value Entity has just received.
                var userRole = Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common.CaseManagementCommon.GetCmRoleFromUsrAndEntity(this.Entity);

                // The create-case link keeps its text only when the role dictionary is non-empty,
                // holds at least one value above -1, and its first value in enumeration order is
                // the administrator or read-only role; in every other case the link text is
                // blanked below.
                if (userRole != null && userRole.OpidRoleDict != null
                && userRole.OpidRoleDict.Any() && userRole.OpidRoleDict.Values.Count(x => x > -1) > 0)
                {
                    if(userRole.OpidRoleDict.Any() && (userRole.OpidRoleDict.Values.First().Equals((int)CmRoleTypeEnum.CaseAdministratorRole) || userRole.OpidRoleDict.Values.First().Equals((int)CmRoleTypeEnum.CaseReadOnlyRole)))
                    {
                        return;
                    }
                }
                // Only the text is cleared here; LoadCaseManagementInfos later decides whether the
                // link is visible.
                this.lnkCreateCase.Text = string.Empty;
            }
            return;
        }

        /// <summary>
        /// Fetches all properties benefitting to the given BO definition as defined by the specified XML file
        /// </summary>
        /// <param name="type"></param>
        /// <param name="xmlFile"></param>
        /// <returns></returns>
        private List<BOPropertyDef> FetchAllReportProperties(BODef type, string xmlFile)
        {
            // Gathers the property names from five places in the file (signaletics, extra groups,
            // the AlertGroup elements themselves, the properties inside each alert group, and the
            // radar), then keeps only those defined on the type. The result keeps first-occurrence
            // order and holds each definition once.
            List<BOPropertyDef> res = new List<BOPropertyDef>();

            XmlDocument xmlDoc = new XmlDocument();
            // Without a resolver, the document does not fetch any external DTD or entity that the
            // file refers to.
            xmlDoc.XmlResolver = null;
            try
            {
               
                xmlDoc.Load(xmlFile);
            }
            catch (Exception e)
            {
                // The error is logged and rethrown unchanged, so Load's catch still receives it
                // and closes the window.
                TraceLog.Append(Severity.Error, e);
                throw;
            }

            List<string> propNames = new List<string>();

            foreach (XmlNode signaleticsNode in xmlDoc.SelectNodes("/DetailScreen/Signaletics/property"))
            {
                // Every node matched by these queries must carry a name attribute; a node without
                // one makes Attributes["name"] null and the loop throws.
                propNames.Add(signaleticsNode.Attributes["name"].Value);
            }
            foreach (XmlNode groupNode in xmlDoc.SelectNodes("/DetailScreen/ExtraGroups/Group/property"))
            {
                propNames.Add(groupNode.Attributes["name"].Value);
            }

            // The AlertGroup element's own name is also a property, the one shown as the group's
            // parent row in the alerts grid.
            foreach (XmlNode alert in xmlDoc.SelectNodes("/DetailScreen/Alerts/AlertGroup"))
            {
                propNames.Add(alert.Attributes["name"].Value);
            }

            foreach (XmlNode alertProp in xmlDoc.SelectNodes("/DetailScreen/Alerts/AlertGroup/property"))
            {
                propNames.Add(alertProp.Attributes["name"].Value);
            }

            foreach (XmlNode radarProp in xmlDoc.SelectNodes("/DetailScreen/Radar/property"))
            {
                propNames.Add(radarProp.Attributes["name"].Value);
            }

            // Empty names and names unknown to the type are dropped silently. A name listed in
            // several sections is added once, so signaletics "A" plus radar "A" gives a single
            // entry.
            foreach (string propName in propNames)
            {
                if (!String.IsNullOrEmpty(propName) && type.Properties.HasProperty(propName))
                {
                    BOPropertyDef pdef = type.Properties[propName];
                    if (!res.Contains(pdef))
                    {
                        res.Add(pdef);
                    }
                }
            }
            propNames.Clear();


            return res;
        }

        /// <summary>
        /// Fills the case-management panel and returns the error to report, or null. Types that are
        /// not case-managed only get the panel hidden. The returned error is collected by Shown and
        /// displayed after the layout is built.
        /// </summary>
        private MessagingError LoadCaseManagementInfos()
        {
            MessagingError error = null;
            if (Entity.Type.CaseManaged)
            {
                CmCase caseObj = null;
                try
                {
                    // A case is looked up only when the entity carries a case id; without one,
                    // caseObj stays null and the panel takes the "no case" branch below.
                    if (Entity.CaseID.HasValue)
                    {
                        caseObj = Messaging.GetCaseInformation(Entity.CaseID.Value, out error);
                    }
                }
                catch (Exception ex)
                {
                    // A thrown exception becomes a ConnectionRefused error, so the caller only
                    // ever receives an error object and never an exception from this lookup.
                    error = new MessagingError(ResponseStatus.ConnectionRefused, ex, ex.Message);
                }
                finally
                {
                    // Reset in finally so the cursor is restored even when the lookup throws.
                    this.Cursor = Cursors.Default;
                }

                // An id that yields no case object replaces any earlier error with an InvalidQuery
                // error carrying the id.
                if (Entity.CaseID.HasValue && caseObj == null)
                {
                    TraceLog.Append(Severity.Error, "Unable to load case information for case id {0}", Entity.CaseID);
                    error = new MessagingError(ResponseStatus.InvalidQuery, null, "Failed to find matching case information", Entity.CaseID.Value);

                }

                // The status view needs a status, an id and a loaded case object; if any one is
                // missing, the else branch shows m_Null and offers case creation.
                if (Entity.CaseStatus != null && Entity.CaseID != null && caseObj != null)
                {
                    // The status text key is "m_" followed by the status, for example m_Open for a
                    // status of Open.
                    lblCaseStatus.Text = _T(string.Format("m_{0}", Entity.CaseStatus.ToString()));
                    // A sub-status is shown only for the BlackWhite status when the indicator is
                    // WhiteList or BlackList. It comes from the Mode of the latest listed case,
                    // and when that Mode does not parse as CmStatusEnum the sub-status label stays
                    // hidden.
                    if (caseObj != null && Entity.CaseStatus.Equals(CmStatusEnum.BlackWhite.ToString())
                        && (Entity.CaseBlackWhiteListedIndicator.Equals(CmStatusEnum.WhiteList.ToString())
                         || Entity.CaseBlackWhiteListedIndicator.Equals(CmStatusEnum.BlackList.ToString())))
                    {
                        CmStatusEnum statusEnum = CmStatusEnum.All;
                        bool isParsed = Enum.TryParse<CmStatusEnum>(caseObj.LatestBlackWhiteListedCase.Mode, out statusEnum);
                        if (isParsed == true)
                        {
                            string SubStatusText = _T(CmCommon.GetEnumDescription(statusEnum).ToString());
                            lblCaseSubStatus.Visible = true;
                            lblCaseSubStatus.Text = SubStatusText;
                        }
                    }
                    lnkCaseDetails.Visible = true;
                    // TypeDescriptor.AddAttributes attaches the authorization attribute to the
                    // LinkLabel type rather than to this one control; CmControlSecurity then
                    // applies it to this link for the current case id.
                    TypeDescriptor.AddAttributes(lnkCaseDetails.GetType(),
           new CmAuthorizationAttribute(new string[] { "VIEW", "PRINT" }, "Enabled", false));
                    CmControlSecurity.SetSecurityBaseOnAttribute(lnkCaseDetails, Entity.CaseID, null, new List<int>());
                    lnkCreateCase.Visible = false;
                }
                else
                {
                    // No case: both labels show m_Null, the details link is hidden, and the create
                    // link is shown, subject to its own CREATE authorization.
                    lblCaseStatus.Text = _T("m_Null");
                    lblCaseSubStatus.Text = _T("m_Null");
                    lnkCaseDetails.Visible = false;
                    lnkCreateCase.Visible = true;
                    TypeDescriptor.AddAttributes(lnkCreateCase.GetType(),
           new CmAuthorizationAttribute(new string[] { "CREATE" }, "Enabled", false));
                    CmControlSecurity.SetSecurityBaseOnAttribute(lnkCreateCase, Entity.CaseID, null, new List<int>());
                }
            }
            else
            {
                // Case management does not apply to this type, so the whole section is removed
                // from the flow layout.
                pnlCaseManagement.Visible = false;
            }
            return error;
        }

        /// <summary>
        /// Gets bold variant of base font
        /// </summary>
        private Font BoldFont
        {
            // Created on first use from the window's current Font and shared by every value label;
            // Dispose releases it, so labels must not outlive the window.
            get
            {
                if (boldFont == null)
                {
                    boldFont = new Font(Font, FontStyle.Bold);
                }
                return boldFont;
            }
        }

        private Font boldFont;
        /// <summary>
        /// Tooltip for radar point values, created the first time a point is selected and reused
        /// after that.
        /// </summary>
        private ToolTip tt;
        

        /// <summary>
        /// Builds extra groups based on xml order
        /// </summary>
        private void LoadExtraBlocks()
        {
            // Builds one titled four-column table per Group element in ExtraGroups and inserts the
            // tables into flowAll in file order. count tracks the label/value pairs placed in the
            // current group.
            int count = 0;

            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.Load(xmlConfig);
            // Returns early when the section is absent or has no children, leaving the flow layout
            // unchanged.
            if (xDoc.SelectSingleNode("/DetailScreen/ExtraGroups") == null || !xDoc.SelectSingleNode("/DetailScreen/ExtraGroups").HasChildNodes)
            {
                return;
            }

            int extraCnt = 0;
            foreach (XmlNode node in xDoc.SelectNodes("/DetailScreen/ExtraGroups/Group"))
            {
                // Each Group must have a label attribute. A collapsed attribute must parse as a
                // boolean ("true" or "false", in any case); any other value makes bool.Parse
                // throw.
                string name = node.Attributes["label"].Value;
                bool collapsed = false;
                if (node.Attributes["collapsed"] != null)
                {
                    collapsed = bool.Parse(node.Attributes["collapsed"].Value);
                }

                ReportTableControl extraGp = new ReportTableControl();
                extraGp.Text = _T(name);
                extraGp.TitleBackgroundColor = Color.White;
                // Columns are 20/30/20/30 percent, which holds two label/value pairs per row, the
                // same as the signaletics table.
                extraGp.TablePanel.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
                extraGp.TablePanel.ColumnStyles.Clear();
                extraGp.TablePanel.RowStyles.Clear();
                extraGp.TablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20f));
                extraGp.TablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30f));
                extraGp.TablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20f));
                extraGp.TablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30f));
                extraGp.TablePanel.ColumnCount = 4;
                System.Windows.Forms.Label label = null;
                System.Windows.Forms.Label value = null;

                // Reset for each group, so every group starts its layout at row one.
                count = 0;
                foreach (XmlNode node2 in node.ChildNodes)
                {
                    // Only element children count; comments and whitespace never take a cell.
                    if (node2.NodeType == XmlNodeType.Element)
                    {
                        string propName;
                        switch (node2.Name)
                        {
                            case "property":
                                propName = node2.Attributes["name"].Value;
                                // A property the type does not define still gets a red label. With
                                // Advanced access the value reads as not available and a warning
                                // is logged; otherwise it reads as restricted and only a notice is
                                // logged.
                                if (Entity.Type.Properties.ContainsKey(propName))
                                {
                                    BOPropertyDef pdef = Entity.Type.Properties[propName];
                                    label = CreatePropertyLabel(pdef.Name);
                                    value = CreateValueLabel(pdef, Entity);
                                }
                                else
                                {
                                    label = CreatePropertyLabel(propName, true);
                                    if (Messaging.Descriptor.AccessLevel == DataAccessLevel.Advanced)
                                    {
                                        value = CreateValueErrorLabel(_T("m_PropertyNotAvailable"));
                                        TraceLog.Append(Severity.Warning, "Property {0} not found in {1}", propName, Entity.Type.Name);
                                    }
                                    else
                                    {
                                        value = CreateValueErrorLabel(_T("m_RestrictedProperty"));
										TraceLog.Append(Severity.Notice, "Restricted access to property {0} in {1}", propName, Entity.Type.Name);
                                    }
                                }
                                break;
                            // A placeholder fills one pair of cells with empty labels, which keeps
                            // later properties in their intended columns.
                            case "placeholder":
                                label = new System.Windows.Forms.Label();
                                value = new System.Windows.Forms.Label();
                                break;
                            default:
                                // Any other element name is ignored and does not advance count.
                                label = null;
                                value = null;
                                break;
                        }

                        if (label != null && value != null)
                        {
                            // Even counts open a new row in columns 0 and 1, odd counts fill
                            // columns 2 and 3 of that row. Counts 0 and 1 share row 0, and count 2
                            // raises RowCount to 2.
                            if (count % 2 == 0)
                            {
                                extraGp.TablePanel.RowCount = count / 2 + 1;
                                RowStyle row = new RowStyle(SizeType.AutoSize, 22f);
                                extraGp.TablePanel.RowStyles.Add(row);
                                extraGp.TablePanel.Controls.Add(label, 0, extraGp.TablePanel.RowCount - 1);
                                extraGp.TablePanel.Controls.Add(value, 1, extraGp.TablePanel.RowCount - 1);
                            }
                            else
                            {
                                extraGp.TablePanel.Controls.Add(label, 2, extraGp.TablePanel.RowCount - 1);
                                extraGp.TablePanel.Controls.Add(value, 3, extraGp.TablePanel.RowCount - 1);
                            }
                            count++;
                        }
                    }
                }
                // The expanded height is a 30 px header plus 25 px per row, a half-filled row
                // included. With 5 items, (5 + 1) / 2 = 3, so the height is 30 + 75 = 105.
                extraGp.ExpandedHeight = 30 + (count + 1) / 2 * 25;
                extraGp.Collapsed = collapsed;
                flowAll.Controls.Add(extraGp);
                // The designer adds five panels to flowAll, so index 3 is just after signaletics.
                // The first group lands there, the second at 4, and so on, each one pushing the
                // neighbors and alerts panels down.
                flowAll.Controls.SetChildIndex(extraGp, 3 + extraCnt);
                extraCnt++;
            }
        }

        private void LoadAlertsGridView()
        {
           

            // Reads forward to the first Alerts element. A self-closing Alerts element hides the
            // whole alerts panel, radar chart included.
            XmlTextReader reader = new XmlTextReader(this.xmlConfig);
            reader.XmlResolver = null;
            reader.ReadToFollowing("Alerts");

            if (reader.IsEmptyElement)
            {
                reader.Close();
                pnlAlerts.Visible = false;
                return;
            }

            XmlReader subTreereader = reader.ReadSubtree();
            List<AlertDesc> alertDescs = new List<AlertDesc>();
            // ID of the most recent group row; child alert rows point to it through ParentID.
            int lastParentTherapeuticAreaId = -1;
            while (subTreereader.Read())
            {
                if (subTreereader.NodeType == XmlNodeType.Element)
                {
                    // Each AlertGroup adds a parent row for its own named property (ParentID -1),
                    // followed by one row per child property. IDs are 1-based and sequential
                    // across the list, so a group with two children gives IDs 1, 2, 3, where 2 and
                    // 3 have parent 1, and the next group starts at 4.
                    if (subTreereader.Name == "AlertGroup")
                    {
                        var groupTopNode = new RadTreeNode();
                        groupTopNode.Text = subTreereader.GetAttribute("text");
                        XmlReader therapeuticAreaReader = subTreereader.ReadSubtree();
                        string propertyNameToCheck = subTreereader.GetAttribute("name");
                        if (Entity.Type.Properties.ContainsKey(propertyNameToCheck))
                        {
                            var pdef = Entity.Type.Properties[propertyNameToCheck];
                            // Row name and description come from the keys m_property_{name} and
                            // m_propdesc_{name}, the same keys the property labels use.
                            var s = _T(string.Format("m_property_{0}", pdef.Name));
                            var desc = _T(string.Format("m_propdesc_{0}", pdef.Name));
                            var obj = Entity[pdef];
                            var alert_prop = new AlertDesc(alertDescs.Count + 1, -1, s, desc, obj, pdef);
                            lastParentTherapeuticAreaId = alert_prop.ID;
                            alertDescs.Add(alert_prop);
                            while (therapeuticAreaReader.Read())
                            {
                                if (subTreereader.Name == "property")
                                {

                                    groupTopNode.Nodes.Add(subTreereader.GetAttribute("name"));
                                    //read that node with definition of alert
                                    if (Entity.Type.Properties.ContainsKey(subTreereader.GetAttribute("name")))
                                    {
                                        var subpdef = Entity.Type.Properties[subTreereader.GetAttribute("name")];
                                        s = _T(string.Format("m_property_{0}", subpdef.Name));
                                        desc = _T(string.Format("m_propdesc_{0}", subpdef.Name));
                                        obj = Entity[subpdef];
                                        var alert = new AlertDesc(alertDescs.Count + 1, lastParentTherapeuticAreaId, s, desc, obj, subpdef);
                                        alertDescs.Add(alert);
                                    }
                                    else
                                    {
                                        // An unknown child property is logged and skipped, and its
                                        // group keeps its other rows.
                                        TraceLog.Append(Severity.Warning, "Missing property {0} found in alert of report", subTreereader.GetAttribute("name"));
                                    }

                                }
                            }
                        }

                        else
                        {
                            TraceLog.Append(Severity.Warning, "Missing property {0} found in AlertGroup element of report", propertyNameToCheck);
                            while (therapeuticAreaReader.Read()) { } // Skip this entire AlertGroup so we dont get XML ReadEndElement validation exceptions
                            subTreereader.ReadEndElement();
                        }
                    }
                }
            }
            subTreereader.Close();
            // The flat list is bound first, and the self-reference then nests rows whose
            // colParentID matches another row's colID, so children display under their group row.
            rgvAlerts.DataSource = alertDescs;
            rgvAlerts.Relations.AddSelfReference(rgvAlerts.MasterTemplate, "colID", "colParentID");

        }

        private void LoadRadarChart()
        {
            // Reads forward to the first Radar element, then plots one point per known property
            // listed under it.
            XmlTextReader reader = new XmlTextReader(this.xmlConfig);
            reader.XmlResolver = null;
            reader.ReadToFollowing("Radar");

            if (reader.IsEmptyElement)
            {
                reader.Close();
                pnlAlerts.Visible = false;
                return;
            }

            // Removes the placeholder series created in the designer before adding the real one.
            chartTest.Series.Clear();
            RadarLineSeries radarLineSeries = new RadarLineSeries();
#pragma warning disable 618
            XmlReader subTreereader = reader.ReadSubtree();
#pragma warning restore 618

            double maxValue = -1;

            while (subTreereader.Read())
            {
                if (subTreereader.NodeType == XmlNodeType.Element)
                {
                    if (subTreereader.Name == "property")
                    {
                        //read that node with definition of alert
                        string prop = subTreereader.GetAttribute("name");
                        if (Entity.Type.Properties.ContainsKey(prop))
                        {
                            var subpdef = Entity.Type.Properties[prop];
                            // The category label is broken into lines by Limit at spaces once a
                            // line passes 8 characters, which keeps the labels around the radar
                            // short.
                            string s = Limit(_T(string.Format("m_property_{0}", prop)), 8); //pale solution pour les tests
                            // A property without a value is plotted as 0.
                            var zobj = Entity.ContainsValue(prop) ? Entity[prop] : null;

                            // The axis maximum becomes the largest MaxVal among the plotted
                            // properties; -1 marks "none seen yet".
                            if (subpdef.TypeDef.MaxVal != null)
                            {
                                maxValue = Math.Max(maxValue, Convert.ToDouble(subpdef.TypeDef.MaxVal));
                            }

                            CategoricalDataPoint dp = new CategoricalDataPoint();
                            dp.Category = s;
                            dp.Value = zobj == null ? 0 : Convert.ToDouble(zobj);
                            dp.Label = dp.Value;
                            radarLineSeries.DataPoints.Add(dp);
                        }
                        else
                        {
                            TraceLog.Append(Severity.Warning, "Property {0} not found when building radar chart", prop);
                        }

                    }
                }
            }
            subTreereader.Close();

            // With no MaxVal on any property, the scale falls back to 50, the designer's default
            // maximum.
            if (maxValue == -1)
            {
                maxValue = 50;
            }
            foreach (var axis in chartTest.Axes.Get<PolarAxis>())
            {
                axis.Minimum = 0;
                axis.Maximum = maxValue;
                // Five equal rings: for a maximum of 100 the step is 20.
                axis.MajorStep = maxValue / 5;
            }


            radarLineSeries.ForeColor = Color.SteelBlue;
            radarLineSeries.ShowLabels = true;
            chartTest.Series.AddRange(new[] {
            radarLineSeries
        });

            rgvAlerts.SelectionChanged += rgvAlerts_SelectionChanged;
        }
        /// <summary>
        /// Prend les propriètes dans le fichier .XML de configuration et génère les signalitiques dans le panel en haut
        /// </summary>
        private void LoadSignaletics()
        {
            // Fills tblSignaletics with label/value pairs from the Signaletics section, two pairs
            // per row. index counts the pairs placed and drives both the layout and the final
            // height.
            int index = 0;
            using (XmlTextReader reader = new XmlTextReader(this.xmlConfig))
            {
                reader.XmlResolver = null;
                reader.ReadToFollowing("Signaletics");
                using (XmlReader subTreereader = reader.ReadSubtree())
                {
                    System.Windows.Forms.Label label = null;
                    System.Windows.Forms.Label value = null;
                    string propName;
                    while (subTreereader.Read())
                    {
                        if (subTreereader.NodeType == XmlNodeType.Element)
                        {
                            if (subTreereader.Name == "property")
                            {
                                propName = subTreereader.GetAttribute("name"); // Nom de la propriete dans le fichier de configuration XML
                                // Names beginning with "__" are skipped entirely, whether or not
                                // the type defines them, and take no cell.
                                if (Entity.Type.Properties.ContainsKey(propName) && !propName.StartsWith("__"))
                                {
                                    BOPropertyDef pdef = Entity.Type.Properties[propName];
                                    label = CreatePropertyLabel(pdef.Name);
                                    // Properties of the URI type become clickable links; all
                                    // others show a plain bold value.
                                    if (pdef.TypeDef.Name == MessagingSettings.DefaultUriTypeName)
                                    {
                                        value = CreateClickableLinkLabel(pdef, Entity);
                                    }
                                    else
                                    {
                                        value = CreateValueLabel(pdef, Entity);
                                    }
                                }
                                else if (!propName.StartsWith("__"))
                                {
                                    // Unknown names are shown in red and always logged as
                                    // warnings. The value text depends on access level: missing
                                    // for Advanced, restricted otherwise.
                                    label = CreatePropertyLabel(propName, true);
                                    TraceLog.Append(Severity.Warning, "Property {0} not found in {1}", propName, this.Entity.Type.Name);
                                    if (Messaging.Descriptor.AccessLevel == DataAccessLevel.Advanced)
                                    {
                                        value = CreateValueErrorLabel(_T("m_MissingProperty"));
                                    }
                                    else
                                    {
                                        value = CreateValueErrorLabel(_T("m_RestrictedProperty"));
                                    }
                                }
                                else
                                {
                                    label = null;
                                    value = null;
                                }
                            }
                            else if (subTreereader.Name == "placeholder")
                            {
                               

                                label = new System.Windows.Forms.Label();
                                value = new System.Windows.Forms.Label();
                            }
                            else
                            {
                                value = null;
                                label = null;
                            }

                            if (label != null && value != null)
                            {
                                
                                // Same two-pairs-per-row rule as the extra groups: even index
                                // opens a row at columns 0 and 1, odd index fills columns 2 and 3.
                                if (index % 2 == 0)
                                {
                                    tblSignaletics.RowCount = index / 2 + 1;
                                    RowStyle row = new RowStyle(SizeType.AutoSize, 22f);
                                    tblSignaletics.RowStyles.Add(row);
                                    tblSignaletics.Controls.Add(label, 0, tblSignaletics.RowCount - 1);
                                    tblSignaletics.Controls.Add(value, 1, tblSignaletics.RowCount - 1);
                                }
                                else
                                {

                                    tblSignaletics.Controls.Add(label, 2, tblSignaletics.RowCount - 1);
                                    tblSignaletics.Controls.Add(value, 3, tblSignaletics.RowCount - 1);
                                }
                                index++;
                            }
                        }
                    }
                }
            }
            // 25 px per filled row plus 25 px for the header. With 3 pairs, 25 * (1 + 1) = 50;
            // with 4 pairs, 25 * (1 + 2) = 75.
            int calcHeight = 25 * (1 + index / 2);
            pnlSignaletics.Height = calcHeight;
            pnlSignaleticsHeight = calcHeight;

        }

        /// <summary>
        /// Create a label and show the translated properties of the entity from the list in the Signaletics part of the window
        /// </summary>
        /// <param name="pdefName">Property definition name</param>
        /// <remarks>The entity name need to be the same as in the translation list</remarks>
        /// <returns>Label control</returns>
        private System.Windows.Forms.Label CreatePropertyLabel(string pdefName, bool missing = false)
        {
            // Label text and tooltip come from the keys m_property_{name} and m_propdesc_{name}.
            // For a missing property the raw name from the file is used and the text is colored
            // Firebrick.
            System.Windows.Forms.Label lblPropertyName = new System.Windows.Forms.Label();
            lblPropertyName.AutoSize = true;
            lblPropertyName.Dock = DockStyle.Fill;
            lblPropertyName.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            lblPropertyName.AutoEllipsis = false;
            lblPropertyName.TextAlign = ContentAlignment.MiddleLeft;
            if (missing)
            {
                lblPropertyName.ForeColor = Color.Firebrick;
            }
            lblPropertyName.Text = _T(string.Format("m_property_{0}", pdefName));
            ttProperties.SetToolTip(lblPropertyName, _T(string.Format("m_propdesc_{0}", pdefName)));

            return lblPropertyName;
        }

        /// <summary>
        /// Create a label and show the value of the property (if is wrote)
        /// </summary>
        /// <param name="pdef">Property definition</param>
        /// <param name="bo">Business Object</param>
        /// <returns>Label control</returns>
        private System.Windows.Forms.Label CreateValueLabel(BOPropertyDef pdef, BO bo)
        {
            // Three outcomes. If the entity holds no entry for the property, the label shows the
            // property name in red. If the entry is null, it shows m_Null. Otherwise it shows the
            // value formatted with Program.NumberFormat, passed through _T for enum and string
            // types and shown as-is for others.
            System.Windows.Forms.Label lblValue = new System.Windows.Forms.Label();
            lblValue.AutoSize = true;
            lblValue.Dock = DockStyle.Fill;
            lblValue.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            lblValue.Font = BoldFont;
            lblValue.AutoEllipsis = false;
            lblValue.TextAlign = ContentAlignment.MiddleLeft;
            if (bo.Properties.ContainsKey(pdef.Name))
            {
                if (bo.Properties[pdef.Name] != null)
                {
                    string value = pdef.TypeDef.FormatValue(bo.Properties[pdef.Name], Program.NumberFormat);
                    if (pdef.TypeDef.IsEnum || pdef.TypeDef.BaseType == BOBaseTypeEnum.String)
                    {
                        lblValue.Text = _T(value);
                    }
                    else
                    {
                        lblValue.Text = value;
                    }
                }
                else
                {
                    lblValue.Text = _T("m_Null");
                }
            }
            else
            {
                lblValue.ForeColor = Color.Red;
                lblValue.Text = pdef.Name;
            }
            return lblValue;
        }

        private System.Windows.Forms.Label CreateValueErrorLabel(string content)
        {
                // Fixed-size label with ellipsis, so a long message is cut to fit its cell and
                // does not widen the table column.
                return new System.Windows.Forms.Label()
                {
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    Font = BoldFont,
                    AutoEllipsis = true,
                    TextAlign = ContentAlignment.MiddleLeft,
                    ForeColor = Color.Firebrick,
                    Text = content
                };
        }

        /// <summary>
        /// Access all neighbors based on the structure defined in the configuration file and create tabpages on the fly :)
        /// Also treat errors generated
        /// </summary>
        private void GetNeighbors()
        {
            // Builds one tab per Relation element in the Neighbors section and gathers their
            // errors, keeping the first error object for each distinct status. If the section has
            // no Relation elements, the panel is hidden.
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.Load(this.xmlConfig);

            var dictionaryCountsListNotEmpty = new Dictionary<ResponseStatus, global::Com.Sydevan.GET.ClientComponents.MessagingErrorData>();
            MessagingErrorData errorData;

            var nodes = xml.SelectNodes("/DetailScreen/Neighbors/Relation");

            if (nodes.Count > 0)
            {
                foreach (XmlElement node in nodes)
                {
                    var page = this.CreateRelationPage(node, out errorData);
                    // Pages are added even when their fetch failed, so each configured relation
                    // keeps its tab.
                    if (errorData.Error.Status != ResponseStatus.Ok)
                    {
                        // Only the first error per status is kept, so the user sees at most one
                        // message per kind of failure.
                        if (!dictionaryCountsListNotEmpty.ContainsKey(errorData.Error.Status))
                            dictionaryCountsListNotEmpty.Add(errorData.Error.Status, errorData);
                    }

                    this.radPageView1.Pages.Add(page);
                }
            }
            else
            {
                this.pnlNeighbors.Visible = false;
            }
            if (dictionaryCountsListNotEmpty.Count > 0)
            {
                foreach (MessagingErrorData errData in dictionaryCountsListNotEmpty.Values)
                {
                    // An error is shown only when it passes every filter. No-records is skipped
                    // when the setting allows it, too-many-records is skipped when that setting
                    // allows it, a status equal to the load error's is skipped, and the innermost
                    // test requires a non-negative ExtraValue and again excludes DbNoRecordsFound.
                    if (errData.Error.Status != ResponseStatus.DbNoRecordsFound || !global::Com.Sydevan.GET.ClientApp.Config.ClientSettings.SkipReportNeighborhoodNoRecordErrors)
                    {
                        if (errData.Error.Status != ResponseStatus.WarningTooManyRecords || !global::Com.Sydevan.GET.ClientApp.Config.ClientSettings.SkipReportNeighborhoodMaxReachedErrors)
                        {
                            if (loadError == null || (errData.Error != null && loadError != null && errData.Error.Status != loadError.Status))
                            {
                                if (errData.Error != null && errData.Error.Status != ResponseStatus.DbNoRecordsFound && errData.ExtraValue >= 0)
                                {
                                    ManageMessagingError(errData.Error, errData.ExtraValue);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create a label corresponding to entity and sset a control linked to show websites or Mail client from the report
        /// </summary>
        /// <param name="pdef">Entity descriptor</param>
        /// <param name="bo">Business Object</param>
        /// <returns>Label linked to WEB site</returns>
        private System.Windows.Forms.Label CreateClickableLinkLabel(BOPropertyDef pdef, BOEntity bo)
        {

            // The whole text is one link whose LinkData is the formatted value. The click handler
            // is attached only when a value exists, so null or missing values render as inert
            // text.
            System.Windows.Forms.LinkLabel lblValue = new System.Windows.Forms.LinkLabel();
            lblValue.AutoSize = false;
            lblValue.Dock = DockStyle.Fill;
            lblValue.AutoEllipsis = true;
            lblValue.TextAlign = ContentAlignment.MiddleLeft;
            if (bo.Properties.ContainsKey(pdef.Name))
            {
                if (bo.Properties[pdef.Name] != null)
                {
                    var value = pdef.TypeDef.FormatValue(bo.Properties[pdef.Name], Program.NumberFormat);
                    lblValue.Text = value;
                    lblValue.Links.Add(0, value.Length, value);
                    lblValue.LinkClicked += OnLinkLabelClicked;
                }
                else
                {
                    lblValue.Text = _T("m_Null");
                    lblValue.Links.Clear();
                }
            }
            else
            {
                lblValue.ForeColor = Color.Red;
                lblValue.Text = pdef.Name;
                lblValue.Links.Clear();
            }

            return lblValue;
        }
        /// <summary>
        /// function which manages the click event on web site links
        /// </summary> 
        private void OnLinkLabelClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string linkToOpen = (string)e.Link.LinkData;

            string urlToOpen = null;
            if (linkToOpen.StartsWith("mailto:"))
            {
                urlToOpen = linkToOpen;
            }
            else if (linkToOpen.StartsWith("http://") || linkToOpen.StartsWith("https://"))
            {
                urlToOpen = linkToOpen;
            }
            else if (Util.IsEmailAddress(linkToOpen))
            {
                urlToOpen = string.Format(@"mailto:{0}", linkToOpen);
            }
            else
            {
                urlToOpen = string.Format("http://{0}", linkToOpen);
            }
            // The address is handed to the framework's OpenWebBrowser task as "url=..." rather
            // than opened here; CloseSender is set to false.
            TaskSelectedEventArgs e2 = new TaskSelectedEventArgs(FrameworkWindow.Tasks.OpenWebBrowser);
            e2.CloseSender = false;
            e2.TaskParameters = string.Format("url={0}", urlToOpen);
            this.RaiseCustomTaskSelected(e2);
        }

        /// <summary>
        /// Method used when the text of a specified label is too long for the height of the label,
        /// we measure the text length and return it formatted into multilines.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        private string Limit(string s, int width)
        {
            // Replaces a space with a line break once more than width characters have passed since
            // the last break; words are never split, so a line can run past width. With width 8,
            // "Total amount due" becomes "Total amount\ndue": at the first space cnt is 5, at the
            // second it is 12.
            StringBuilder sb = new StringBuilder();
            int cnt = 0;
            foreach (char car in s)
            {
                if (car == ' ')
                {
                    if (cnt > width)
                    {
                        sb.Append('\n');
                        cnt = 0;
                    }
                    else
                    {
                        sb.Append(' ');
                    }
                }
                else
                {
                    sb.Append(car);
                }
                // Counts every character, spaces included; after a break the count restarts at 1
                // because of this increment.
                cnt++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Turns one Relation element into a tab page holding a neighbor table. It reads the type,
        /// role, alttitle, top, order, direction and filterparams attributes, then runs the fetch
        /// and returns that fetch's error through err.
        /// </summary>
        private RadPageViewPage CreateRelationPage(XmlElement relationElmt, out MessagingErrorData err)
        {
            // Define the tab page control
            RadPageViewPage page = new RadPageViewPage();

            // Fetch relationship configuration for this page
            string relationName    = relationElmt.Attributes["type"].Value;
            BODef  relDef          = BODictionary.GetBODef(relationName);
            // The role must be a BORole member name, since Enum.Parse throws otherwise. The page
            // lists entities on the opposite side of that role.
            BORole role            = (BORole) Enum.Parse(typeof (BORole), relationElmt.Attributes["role"].Value); // Hardcoded BORole enum (Source, Dest, Alternate)
            BORole otherSide       = role == BORole.Source ? BORole.Dest : BORole.Source;
            string filterParamsStr = null;
            if (relationElmt.Attributes["filterparams"] != null)
            {
                filterParamsStr = relationElmt.Attributes["filterparams"].Value;
            }


            // Basic labelling (page title and table title)
            if (relationElmt.Attributes["alttitle"] != null)
            {
                // An alttitle attribute overrides the title; otherwise the key m_role_{role
                // name}_p is built for the other side, and "<NULL>" is used when the type is not a
                // relation.
                page.Title = page.Text = _T(relationElmt.Attributes["alttitle"].Value);
            }
            else
            {
                BORelationDef rdef = relDef as BORelationDef;
                page.Title = page.Text = rdef == null
                    ? "<NULL>"
                    : _T(string.Format("m_role_{0}_p", rdef.GetRoleName(otherSide)));
            }

            // Fetch neighbors
            var table = CreateDashboardMiniTable(relDef, role, relationElmt);

            // Fetch max count for this relationship
            int top = -1;
            if (relationElmt.Attributes["top"] != null)
            {
                // Cap on rows shown after sorting; -1, the default, shows all. A non-numeric value
                // makes int.Parse throw.
                top = int.Parse(relationElmt.Attributes["top"].Value);
            }

            // Attempt to parse sorting information
            BOPropertyDef sortPDef = null;
            var sortDirection = SortDirection.Ascending;
            BODef sortTarget = relDef;
            string order = relationElmt.HasAttribute("order") ? relationElmt.GetAttribute("order") : null;

            // An order value may start with "Source." or "Dest." to sort on that end's entity, for
            // example "Dest.Name" sorts by Name on the destination. Without a prefix it sorts on
            // the relation's own property. An unknown property disables sorting and causes
            // direction to be ignored.
            if (!string.IsNullOrEmpty(order))
            {
                // Parse optional prefix fields
                if (order.StartsWith("Source."))
                {
                    sortTarget = (relDef as BORelationDef).GetEntityDef(BORole.Source);
                    order = order.Replace("Source.", "");
                }
                if (order.StartsWith("Dest."))
                {
                    sortTarget = (relDef as BORelationDef).GetEntityDef(BORole.Dest);
                    order = order.Replace("Dest.", "");
                }

                // Check that the property is indeed sortable in the target entity
                if (sortTarget.Properties.ContainsKey(order))
                {
                    sortPDef = sortTarget.Properties[order];
                }

                // If we have a sort property, parse optional direction field
                if (sortPDef != null && relationElmt.Attributes["direction"] != null)
                {
                    sortDirection = (SortDirection)Enum.Parse(typeof(SortDirection), relationElmt.Attributes["direction"].Value);
                }
            }
            else
            {
                // No order attribute: sortTarget is null, and sortPDef stays null, so FetchDataFor
                // does not sort.
                sortTarget = null;
            }

            BOFilter filter = null;
            if (relationElmt.Attributes["filterparams"] != null)
            {
                filterParamsStr = relationElmt.Attributes["filterparams"].Value;
                // The relation filter is built from the raw filterparams text and applied by the
                // server query.
                filter = BOFilter.GenerateRelationFilter(relDef, filterParamsStr);
            }

            // Fetch records
            err = FetchDataFor(table, role, top, sortTarget, sortPDef, sortDirection, filter);
            // The table fills the page so it resizes with the tab.
            table.Dock = DockStyle.Fill;
            page.Controls.Add(table);
            return page;
        }

        /// <summary>
        /// Trigerr neighborhood to find for a specified relation and display it in the grid
        /// </summary>
        /// <param name="table">Control</param>
        /// <param name="role">Role requested</param>
        /// <param name="top">Most neighbours shown, after sorting; -1 shows them all</param>
        /// <param name="sortTarget">Sorting on x value</param>
        /// <param name="sortPDef">On y value</param>
        /// <param name="sortDirection">ASC or DESC</param>
        /// <param name="filter">All filters made to apply before association</param>
        private MessagingErrorData FetchDataFor(BOTableControlEx table, BORole role, int top, BODef sortTarget, BOPropertyDef sortPDef, SortDirection sortDirection, BOFilter filter)
        {
            // Only plain columns (no marker) request values. Alternate-role columns carry the
            // relation's own properties, other-side columns carry the neighbor's, and columns on
            // this entity's side request nothing.
            var propertiesSource = new List<BOPropertyDef>();
            var propertiesDest = new List<BOPropertyDef>();
            BORole otherSide = role == BORole.Source ? BORole.Dest : BORole.Source;
            foreach (var desc in table.Descriptors)
            {
                if (desc.Marker == BOColumnMarker.None)
                {
                    if (desc.Role == BORole.Alternate)
                    {
                        propertiesSource.Add(desc.PropertyDef);
                    }
                    else if (desc.Role == otherSide)
                    {
                        propertiesDest.Add(desc.PropertyDef);
                    }
                }
            }

            MessagingError err = null;
            BORelationList result = null;
            BOEntityList list = new BOEntityList();
            // The query takes a list, so the single current entity is wrapped in a one-element
            // list.
            list.Add(this.Entity);

          
            result = Messaging.GetNeighbours(table.DisplayType as BORelationDef, list, role, propertiesSource, propertiesDest, false, filter, out err);
            if (result != null && result.Count > 0)
            {
                // Sorting happens before Take, so top keeps the first N in sort order and not in
                // server order.
                if (sortPDef != null)
                {
                    List<BORelation> rels = result;
                    rels.Sort(new BORelationComparer(table.DisplayType as BORelationDef, sortTarget, sortPDef, sortDirection));
                }
                table.AddRange(top < 0 ? result.Elements : result.Elements.Take(top));
            }
            // The result is returned along with the relation name and the row count, which is 0
            // when no list came back.
            return new MessagingErrorData(err, (table.DisplayType as BORelationDef).Name, result != null ? result.Count : 0);
        }

        /// <summary>
        /// Creation of tables that contain the results
        /// </summary>
        /// <param name="relDef"></param>
        /// <param name="role"></param>
        /// <param name="relationElmt"></param>
        private BOTableControlEx CreateDashboardMiniTable(BODef relDef, BORole role, XmlElement relationElmt)
        {
            // Source role shows link and destination; any other role shows source and link. The
            // first column is the label of the opposite side, followed by one column per property
            // element.
            BOTableControlEx table = new BOTableControlEx();
            table.DisplayElements = role == BORole.Source ? BOTableDisplayElements.LinkAndDestination : BOTableDisplayElements.SourceAndLink;
            table.DisplayType = relDef;
            table.ShowToolBar = false; // Dont show top toolbar (no reportable options)
            table.EnableExpandCollapseColumns = false;
            List<BOColumn> columns = new List<BOColumn>();
            BORole source = role == BORole.Dest ? BORole.Source : BORole.Dest;

            columns.Add(new BOColumn(source, BOColumnMarker.Label));
            foreach (XmlElement propNode in relationElmt.SelectNodes("property"))
            {
                // Properties unknown to their type give null and are left out of the table.
                BOColumn col = CreateDescriptorFromElement(relDef as BORelationDef, propNode);
                if (col != null)
                {
                    if (propNode.Attributes["access"] != null)
                    {
                        // ReadWrite only legal for PropertyDef of role BOAlternateType ... dont know why
                        Access accessValue = (Access)Enum.Parse(typeof(Access), propNode.Attributes["access"].Value);
                    }

                    // A type attribute must name a ColumnType member and replaces the column type
                    // chosen in CreateDescriptorFromElement; without the attribute the column is
                    // Normal.
                    if (propNode.Attributes["type"] != null)
                    {
                        col.ColumnType = (ColumnType)Enum.Parse(typeof(ColumnType), propNode.Attributes["type"].Value);
                    }
                    else
                    {
                        col.ColumnType = ColumnType.Normal;
                    }

                    columns.Add(col);
                }
            }
            
            table.SetCustomColumns(columns);

            return table;
        }

        /// <summary>
        /// Create a BOColumn from an XML element by reading its descriptor
        /// </summary>
        /// <param name="def"></param>
        /// <param name="propElmt"></param>
        private BOColumn CreateDescriptorFromElement(BORelationDef def, XmlElement propElmt)
        {
            // The elmt attribute selects which end's entity owns the property; without it the
            // property belongs to the relation itself (Alternate).
            BORole role = BORole.Alternate;
            if (propElmt.Attributes["elmt"] != null)
            {
                role = (BORole)Enum.Parse(typeof(BORole), propElmt.Attributes["elmt"].Value);
            }
            BODef type = def;
            if (role != BORole.Alternate)
            {
                type = def.GetEntityDef(role);
            }
            // Access defaults to ReadOnly when the attribute is absent or empty.
            Access acceptedAccess = Access.ReadOnly;
            if (!string.IsNullOrEmpty(propElmt.GetAttribute("access")))
            {
                acceptedAccess = (Access)Enum.Parse(typeof(Access), propElmt.GetAttribute("access"));
            }
            string propName = propElmt.Attributes["name"].Value;
            if (!type.Properties.ContainsKey(propName))
            {
                TraceLog.Append(Severity.Warning, "Property {0} not found in type {1}", propName, type.Name);
                // A property unknown to the chosen type is logged and returns null so the caller
                // skips the column.
                return null;
            }
            // Set ColumnType as Alert, which is used to decide whether the alert gauge is displayed
            ColumnType eColumnType = ColumnType.Normal;
            if (propElmt.Attributes["type"] != null)
            {
                if (propElmt.Attributes["type"].Value == "Alert")
                {
                    eColumnType = ColumnType.Alert;
                }
            }
            BOPropertyDef pdef = type.Properties[propName];
            return new BOColumn(role, pdef, acceptedAccess, SortDirection.None, 2, true, false, false, eColumnType);
        }

        private void rgvAlerts_ToolTipTextNeeded(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs e)
        {
        }

        private void rgvAlerts_CellPaint(object sender, GridViewCellPaintEventArgs e)
        {
            // Header cells, with negative indexes, are left alone; only value cells of
            // normalizable properties get a dot.
            if (e.Cell.RowIndex >= 0 && e.Cell.ColumnIndex >= 0)
            {
                if (e.Cell.ColumnInfo.Name == "colValue") {
                    AlertDesc alert = e.Cell.RowInfo.DataBoundItem as AlertDesc;
                    if (alert.PropertyDef.TypeDef.IsNormalizable)
                    { 
                        // Group rows get a 14 px dot, child rows a 10 px dot shifted 4 px right.
                        // The dot is centered vertically, so a 22 px cell with a 14 px dot starts
                        // 4 px down.
                        int width = 14;
					    if (alert.ParentID != -1) 
                        {
						    width -= 4;
					    }
					    Rectangle rect = new Rectangle(e.Cell.Bounds.X + 2 + (alert.ParentID != -1 ? 4 : 0), e.Cell.Bounds.Y + (e.Cell.Bounds.Height - width) / 2, width, width);
					    object obj = alert.Value;
					    Color gColor = Color.Silver;
					    if (obj != null) 
                        {
						    // The normalized value, or its complement when ReverseGradient is set,
						    // picks the color. A null value keeps the dot silver.
						    double d = alert.PropertyDef.TypeDef.NormalizeValue(obj);
						    gColor = gradient.GetColor(alert.PropertyDef.TypeDef.ReverseGradient ? d : 1 - d);
					    }
					    e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bicubic;
					    // A vertical white-to-color gradient fills the ellipse before the gray
					    // outline is drawn over it.
					    e.Graphics.FillEllipse(new System.Drawing.Drawing2D.LinearGradientBrush(rect, Color.White, gColor,System.Drawing.Drawing2D.LinearGradientMode.Vertical), rect);
					    e.Graphics.DrawEllipse(Pens.Gray, rect);
					    e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
                    }
                }
            }
        }

        private void rgvAlerts_ContextMenuOpening(object sender, Telerik.WinControls.UI.ContextMenuOpeningEventArgs e)
        {
            // Handles right-clicks on value cells only, and cancels the grid's own menu for that
            // column in every case.
            if (e.ContextMenuProvider is Telerik.WinControls.UI.GridDataCellElement)
            {
                Telerik.WinControls.UI.GridDataCellElement cell = e.ContextMenuProvider as Telerik.WinControls.UI.GridDataCellElement;
                AlertDesc alert = cell.RowInfo.DataBoundItem as AlertDesc;
                if (cell.ColumnInfo.Name == "colValue")
                {
                    // An empty value gets only a blinking "no" cursor and a beep.
                    if (cell.Value == null) 
                    {
                        // No alert value, skip the menu and alert user.
                        FormHelper.BlinkCursor(this, System.Windows.Forms.Cursors.No, 3, 350);
                        Util.Beep(MessageBeepType.SimpleExclamation);
                    } 
                    else 
                    {
                        BODef entityDef = Entity.Type;
                        // Details exist only if the entity type defines a companion property named
                        // after the alert plus "_XML", for example "Score_XML" for "Score".
                        string desc = string.Format("{0}_XML", alert.PropertyDef.Name);
                        if (entityDef.Properties.ContainsKey(desc))
                        {
                            BOPropertyDef pdef = entityDef.Properties[desc];
                            BOColumnTag tag = new BOColumnTag(BORole.Alternate, pdef, null, default(Access), SortDirection.None, Color.Transparent, false, false);

                            // Details are refused with a message when limited-access connections
                            // are allowed, the alert's details are licensed, and the session does
                            // not have Advanced access.
                            if (global::Com.Sydevan.GET.ClientApp.Config.ClientSettings.AllowLimitedAccessConnections
                                && MessagingSettings.LicensedAlertDetails(alert.PropertyDef.Name)     // Dont verify license settings for non-mapped alerts
                                && Messaging.Descriptor.AccessLevel != DataAccessLevel.Advanced)
                            {
                                GETMessageBox.Show(_T("m_LimitedAccessTitle"), _T("m_LimitedAccessMessage"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, null, false);
                            }
                            else
                            {
                                WndAlertDetails wndAlertDetails = new WndAlertDetails(Entity, tag);
                                wndAlertDetails.AlertDetails = new AlertDetails(Entity, alert.PropertyDef);
                                // The details window opens at the mouse position for the current
                                // entity and alert property.
                                wndAlertDetails.Show(Control.MousePosition);
                            }
                        }
                        else
                        {
                            MessagePanel messagePanel = new MessagePanel(Control.MousePosition, _T("m_NoAlertInformationAvailable"));
                            messagePanel.TopMost = true;
                            messagePanel.Show();
                        }
                    }
                    e.Cancel = true;
                }
            }
        }

        private void pbCollapseNeighborhood_Click(object sender, EventArgs e)
        {
            // A panel counts as collapsed when its height equals its header label's height plus 1.
            // Clicking restores the height saved in Shown; otherwise the panel shrinks to that
            // header height, and the icon is swapped to match.
            if (pnlNeighbors.Height == (uLabel2.Height + 1))
            {
                pnlNeighbors.Height = this.pnlNeighborsHeight;
                this.pbCollapseNeighborhood.Image = GeneralResources.popup12;
            }
            else
            {
                pnlNeighbors.Height = uLabel2.Height + 1;
                this.pbCollapseNeighborhood.Image = GeneralResources.popdown12;
            }
        }

        private void pbCollapseCaseMgt_Click(object sender, EventArgs e)
        {
            if (pnlCaseManagement.Height == (uLabel4.Height + 1))
            {
                pnlCaseManagement.Height = this.pnlCMHeight;
                this.pbCollapseCaseMgt.Image = GeneralResources.popup12;
            }
            else
            {
                pnlCaseManagement.Height = uLabel4.Height + 1;
                this.pbCollapseCaseMgt.Image = GeneralResources.popdown12;
            }
        }

        private void pbCollapseSignaletics_Click(object sender, EventArgs e)
        {
            if (pnlSignaletics.Height == (uLabel1.Height + 1))
            {
                pnlSignaletics.Height = this.pnlSignaleticsHeight;
                this.pbCollapseSignaletics.Image = GeneralResources.popup12;
            }
            else
            {
                pnlSignaletics.Height = uLabel1.Height + 1;
                this.pbCollapseSignaletics.Image = GeneralResources.popdown12;
            }
        }

        private void rgvAlerts_SelectionChanged(object sender, EventArgs e)
        {
            GridViewRowInfo last = this.rgvAlerts.SelectedRows[0];
            AlertDesc alert = last.DataBoundItem as AlertDesc;
        }


        private void lnkCreateCase_Click(object sender, EventArgs e)
        {
            // Case creation is handed to the framework's case-management task with "fn=create" for
            // the current entity.
            TaskSelectedEventArgs e2 = new TaskSelectedEventArgs(FrameworkWindow.Tasks.SendToCaseManagement, this.Entity);
            e2.TaskParameters = "fn=create";

            this.RaiseCustomTaskSelected(e2);
        }


        private void lnkCaseDetails_Click(object sender, EventArgs e)
        {
            // Same task as case creation, with "fn=details".
            TaskSelectedEventArgs e2 = new TaskSelectedEventArgs(FrameworkWindow.Tasks.SendToCaseManagement, this.Entity);
            e2.TaskParameters = "fn=details";

            this.RaiseCustomTaskSelected(e2);
        }

        #region menus

        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {
            // UseContextClickForMenus decides the button: right-click opens the menu when it is
            // true, left-click when it is false, and the other button does nothing. The menu opens
            // 12 px right and down from the icon's corner.
            if (e.Button == System.Windows.Forms.MouseButtons.Right && global::Com.Sydevan.GET.ClientApp.Config.ClientSettings.UseContextClickForMenus)
            {
                ContextMenuStrip menuStrip;
                menuStrip = UIMenuParser.GetContextMenu(this.Entity, false);
                menuStrip.Show(this.pbContextMenu, new System.Drawing.Point(12, 12));
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Left && !global::Com.Sydevan.GET.ClientApp.Config.ClientSettings.UseContextClickForMenus)
            {
                ContextMenuStrip menuStrip;
                menuStrip = UIMenuParser.GetContextMenu(this.Entity, false);
                menuStrip.Show(this.pbContextMenu, new System.Drawing.Point(12, 12));
            }
        }
        #endregion menus


        private void radChartRadar_SelectedPointChanged(object sender, Telerik.WinControls.UI.ChartViewSelectedPointChangedEventArgs e)
        {
            CategoricalDataPoint dp = e.NewSelectedPoint as CategoricalDataPoint;
            var value = dp.Value;
            if (value != null)
            {

                if (tt == null)
                {
                    tt = new ToolTip();
                }
                // The value is shown rounded to a whole number in parentheses, so 12.6 displays as
                // "(13)", next to the cursor.
                tt.Show(string.Format("({0:#0})",value), this, PointToClient(Cursor.Position)); // pale solution en attendant le nouveau system de normalisation des valeurs
            }
        }

        private void radPageView1_SelectedPageChanged(object sender, EventArgs e)
        {
            // When a tab is selected, the neighbor table on it has its columns refitted to the
            // current width.
            var page = radPageView1.SelectedPage;
            var ctl = FindControlInPage<BOTableControlEx>(page);
            if (ctl != null) 
            {
                ctl.FitColumns();
            }
        }
        /// <summary>
        /// Looks only at the page's direct children and matches the exact type, so subclasses of T
        /// are not found; a null page returns null.
        /// </summary>
        private static T FindControlInPage<T>(RadPageViewPage page) where T : Control
        {
            if (page == null)
            {
                return null;
            }

            foreach (Control c in page.Controls)
            {
                if (c.GetType() == typeof(T))
                {
                    return (T) c;
                }
            }

            return null;
        }

        private void EntityBusinessCardWindow2_Shown(object sender, EventArgs e)
        {
            // Failure path: a stored exception is shown in preference to a messaging error. If
            // Close throws, the window is hidden instead.
            if (Entity == null || mustClose)
            {
                if (loadException != null)
                {
                    ManageExceptionDialog(loadException);
                }
                else if (loadError != null)
                {
                    ManageMessagingError(loadError, 0);
                }

                if (mustClose)
                {
                    try
                    {
                        Close();
                    }
                    catch (Exception)
                    {
                        Hide();
                    }
                }
                return;
            }

            // The full name is broken into lines by AddLineFeeds, then measured within the label
            // width minus its horizontal padding. The measured height plus vertical padding is
            // added to the title panel, and the docked name label grows with it.
            string s = Util.AddLineFeeds(Entity.Name, 120);
			using (Graphics gfx = lblCompleteName.CreateGraphics())
			{
				SizeF size = gfx.MeasureString(s, lblCompleteName.Font, lblCompleteName.Width - (lblCompleteName.Padding.Left + lblCompleteName.Padding.Right));
				int textHeight = (int)size.Height + lblCompleteName.Padding.Top + lblCompleteName.Padding.Bottom;
                
				pnlTitle.Height += textHeight;
				lblCompleteName.Text = s;
			}

            // Window text, tab text and header all use the m_InteractiveReport format filled with
            // the entity's display name.
            Text = TabText = lblEntityName.Text = String.Format(_T("m_InteractiveReport"), Entity.DisplayName);

            List<MessagingError> errors = new List<MessagingError>();

            MessagingError caseMgtError = null;

            // Sections are built in the order they appear in the flow layout. Extra groups need
            // the first three panels present to insert at the right index.
            caseMgtError = LoadCaseManagementInfos();
            if (caseMgtError != null)
            {
                errors.Add(caseMgtError);
            }
            LoadSignaletics();

            LoadExtraBlocks();

            LoadAlertsGridView();

            LoadRadarChart();

            GetNeighbors();

            // Heights are captured only after every section is built, so the collapse handlers
            // restore the final sizes, including the title growth and signaletics height set
            // above.
            pnlNeighborsHeight = pnlNeighbors.Height;
            pnlSignaleticsHeight = pnlSignaletics.Height;
            pnlCMHeight = pnlCaseManagement.Height;

            this.flowAll.ScrollControlIntoView(this.lblEntityName);
            this.flowAll.Refresh();


            // Only the case-management error reaches this list. Null entries and repeats are
            // removed, and errors are shown after the layout is complete.
            foreach (MessagingError error in errors.Where(x => x != null).Distinct())
            {
                ManageMessagingError(error, error.ExtraValue);
            }
        }

        /// <summary>
        /// The shared bold font is released after the base disposal, once the labels that use it
        /// have been disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing && boldFont != null)
            {
                boldFont.Dispose();
                boldFont = null;
            }
        }

        /// <summary>
        /// Designer layout. flowAll stacks the title, case-management, signaletics, neighbors and
        /// alerts panels from top to bottom, and the alerts panel splits a radar chart above a
        /// grid. The grid's hidden colID and colParentID columns exist only to support the
        /// self-reference set up in LoadAlertsGridView.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            Telerik.WinControls.UI.PolarAxis polarAxis1 = new Telerik.WinControls.UI.PolarAxis();
            Telerik.WinControls.UI.CategoricalRadialAxis categoricalRadialAxis1 = new Telerik.WinControls.UI.CategoricalRadialAxis();
            Telerik.WinControls.UI.RadarLineSeries radarLineSeries1 = new Telerik.WinControls.UI.RadarLineSeries();
            Telerik.Charting.CategoricalDataPoint categoricalDataPoint1 = new Telerik.Charting.CategoricalDataPoint();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.flowAll = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.pbContextMenu = new System.Windows.Forms.PictureBox();
            this.lblCompleteName = new System.Windows.Forms.Label();
            this.lblEntityName = new Com.BelroNex.ULabel(this.components);
            this.pnlCaseManagement = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblCaseStatus = new System.Windows.Forms.Label();
            this.lblCaseSubStatus = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lnkCaseDetails = new System.Windows.Forms.LinkLabel();
            this.lnkCreateCase = new System.Windows.Forms.LinkLabel();
            this.pbCollapseCaseMgt = new System.Windows.Forms.PictureBox();
            this.uLabel4 = new Com.BelroNex.ULabel(this.components);
            this.pnlSignaletics = new System.Windows.Forms.Panel();
            this.pbCollapseSignaletics = new System.Windows.Forms.PictureBox();
            this.tblSignaletics = new System.Windows.Forms.TableLayoutPanel();
            this.uLabel1 = new Com.BelroNex.ULabel(this.components);
            this.pnlNeighbors = new System.Windows.Forms.Panel();
            this.pbCollapseNeighborhood = new System.Windows.Forms.PictureBox();
            this.radPageView1 = new Telerik.WinControls.UI.RadPageView();
            this.uLabel2 = new Com.BelroNex.ULabel(this.components);
            this.pnlAlerts = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.chartTest = new Telerik.WinControls.UI.RadChartView();
            this.rgvAlerts = new Telerik.WinControls.UI.RadGridView();
            this.uLabel3 = new Com.BelroNex.ULabel(this.components);
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            this.flowAll.SuspendLayout();
            this.pnlTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbContextMenu)).BeginInit();
            this.pnlCaseManagement.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCollapseCaseMgt)).BeginInit();
            this.pnlSignaletics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCollapseSignaletics)).BeginInit();
            this.pnlNeighbors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCollapseNeighborhood)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPageView1)).BeginInit();
            this.pnlAlerts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartTest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvAlerts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvAlerts.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Dock = System.Windows.Forms.DockStyle.Fill;
            label1.Location = new System.Drawing.Point(243, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(114, 30);
            label1.TabIndex = 0;
            label1.Text = "m_CaseSubStatus";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label1.Visible = false;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Dock = System.Windows.Forms.DockStyle.Fill;
            label2.Location = new System.Drawing.Point(3, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(114, 30);
            label2.TabIndex = 1;
            label2.Text = "m_CaseStatus";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flowAll
            // 
            this.flowAll.AutoScroll = true;
            this.flowAll.BackColor = System.Drawing.Color.White;
            this.flowAll.Controls.Add(this.pnlTitle);
            this.flowAll.Controls.Add(this.pnlCaseManagement);
            this.flowAll.Controls.Add(this.pnlSignaletics);
            this.flowAll.Controls.Add(this.pnlNeighbors);
            this.flowAll.Controls.Add(this.pnlAlerts);
            this.flowAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowAll.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowAll.Location = new System.Drawing.Point(0, 0);
            this.flowAll.Name = "flowAll";
            this.flowAll.Size = new System.Drawing.Size(998, 742);
            this.flowAll.TabIndex = 0;
            this.flowAll.WrapContents = false;
            // 
            // pnlTitle
            // 
            this.pnlTitle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pnlTitle.Controls.Add(this.pbContextMenu);
            this.pnlTitle.Controls.Add(this.lblCompleteName);
            this.pnlTitle.Controls.Add(this.lblEntityName);
            this.pnlTitle.Location = new System.Drawing.Point(3, 3);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(800, 50);
            this.pnlTitle.TabIndex = 0;
            // 
            // pbContextMenu
            // 
            this.pbContextMenu.Image = GeneralResources.context;
            this.pbContextMenu.Location = new System.Drawing.Point(4, 5);
            this.pbContextMenu.Name = "pbContextMenu";
            this.pbContextMenu.Size = new System.Drawing.Size(16, 16);
            this.pbContextMenu.TabIndex = 2;
            this.pbContextMenu.TabStop = false;
            this.pbContextMenu.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseClick);
            // 
            // lblCompleteName
            // 
            this.lblCompleteName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCompleteName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompleteName.Location = new System.Drawing.Point(0, 25);
            this.lblCompleteName.Name = "lblCompleteName";
            this.lblCompleteName.Padding = new System.Windows.Forms.Padding(3);
            this.lblCompleteName.Size = new System.Drawing.Size(800, 25);
            this.lblCompleteName.TabIndex = 1;
            this.lblCompleteName.Text = "[Complete entity name]\r\ntrtrtrtr";
            // 
            // lblEntityName
            // 
            this.lblEntityName.AutoEllipsis = true;
            this.lblEntityName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblEntityName.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEntityName.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblEntityName.Location = new System.Drawing.Point(0, 0);
            this.lblEntityName.Name = "lblEntityName";
            this.lblEntityName.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.lblEntityName.Size = new System.Drawing.Size(800, 25);
            this.lblEntityName.TabIndex = 0;
            this.lblEntityName.Text = "[Title]";
            this.lblEntityName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlCaseManagement
            // 
            this.pnlCaseManagement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCaseManagement.Controls.Add(this.tableLayoutPanel1);
            this.pnlCaseManagement.Controls.Add(this.pbCollapseCaseMgt);
            this.pnlCaseManagement.Controls.Add(this.uLabel4);
            this.pnlCaseManagement.Location = new System.Drawing.Point(3, 59);
            this.pnlCaseManagement.Name = "pnlCaseManagement";
            this.pnlCaseManagement.Size = new System.Drawing.Size(800, 46);
            this.pnlCaseManagement.TabIndex = 9;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(label1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblCaseStatus, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblCaseSubStatus, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 4, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(800, 30);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // lblCaseStatus
            // 
            this.lblCaseStatus.AutoSize = true;
            this.lblCaseStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCaseStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaseStatus.Location = new System.Drawing.Point(123, 0);
            this.lblCaseStatus.Name = "lblCaseStatus";
            this.lblCaseStatus.Size = new System.Drawing.Size(114, 30);
            this.lblCaseStatus.TabIndex = 2;
            this.lblCaseStatus.Text = "[Status]";
            this.lblCaseStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCaseSubStatus
            // 
            this.lblCaseSubStatus.AutoSize = true;
            this.lblCaseSubStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCaseSubStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaseSubStatus.Location = new System.Drawing.Point(363, 0);
            this.lblCaseSubStatus.Name = "lblCaseSubStatus";
            this.lblCaseSubStatus.Size = new System.Drawing.Size(114, 30);
            this.lblCaseSubStatus.TabIndex = 3;
            this.lblCaseSubStatus.Text = "[SubStatus]";
            this.lblCaseSubStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCaseSubStatus.Visible = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.lnkCaseDetails);
            this.flowLayoutPanel1.Controls.Add(this.lnkCreateCase);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(480, 10);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(320, 20);
            this.flowLayoutPanel1.TabIndex = 4;
            // 
            // lnkCaseDetails
            // 
            this.lnkCaseDetails.AutoSize = true;
            this.lnkCaseDetails.Location = new System.Drawing.Point(240, 0);
            this.lnkCaseDetails.Name = "lnkCaseDetails";
            this.lnkCaseDetails.Size = new System.Drawing.Size(77, 13);
            this.lnkCaseDetails.TabIndex = 4;
            this.lnkCaseDetails.TabStop = true;
            this.lnkCaseDetails.Text = "m_CaseDetails";
            this.lnkCaseDetails.Click += new System.EventHandler(this.lnkCaseDetails_Click);
            // 
            // lnkCreateCase
            // 
            this.lnkCreateCase.AutoSize = true;
            this.lnkCreateCase.Location = new System.Drawing.Point(158, 0);
            this.lnkCreateCase.Name = "lnkCreateCase";
            this.lnkCreateCase.Size = new System.Drawing.Size(76, 13);
            this.lnkCreateCase.TabIndex = 5;
            this.lnkCreateCase.TabStop = true;
            this.lnkCreateCase.Text = "m_CreateCase";
            this.lnkCreateCase.Click += new System.EventHandler(this.lnkCreateCase_Click);
            // 
            // pbCollapseCaseMgt
            // 
            this.pbCollapseCaseMgt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbCollapseCaseMgt.Image = GeneralResources.popup12;
            this.pbCollapseCaseMgt.Location = new System.Drawing.Point(785, 0);
            this.pbCollapseCaseMgt.Name = "pbCollapseCaseMgt";
            this.pbCollapseCaseMgt.Size = new System.Drawing.Size(12, 12);
            this.pbCollapseCaseMgt.TabIndex = 3;
            this.pbCollapseCaseMgt.TabStop = false;
            this.pbCollapseCaseMgt.Click += new System.EventHandler(this.pbCollapseCaseMgt_Click);
            // 
            // uLabel4
            // 
            this.uLabel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.uLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uLabel4.Location = new System.Drawing.Point(0, 0);
            this.uLabel4.Name = "uLabel4";
            this.uLabel4.Size = new System.Drawing.Size(800, 16);
            this.uLabel4.TabIndex = 0;
            this.uLabel4.Text = "m_CaseManagement";
            // 
            // pnlSignaletics
            // 
            this.pnlSignaletics.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSignaletics.Controls.Add(this.pbCollapseSignaletics);
            this.pnlSignaletics.Controls.Add(this.tblSignaletics);
            this.pnlSignaletics.Controls.Add(this.uLabel1);
            this.pnlSignaletics.Location = new System.Drawing.Point(3, 111);
            this.pnlSignaletics.Name = "pnlSignaletics";
            this.pnlSignaletics.Size = new System.Drawing.Size(800, 22);
            this.pnlSignaletics.TabIndex = 0;
            // 
            // pbCollapseSignaletics
            // 
            this.pbCollapseSignaletics.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbCollapseSignaletics.Image = GeneralResources.popup12;
            this.pbCollapseSignaletics.Location = new System.Drawing.Point(785, 0);
            this.pbCollapseSignaletics.Name = "pbCollapseSignaletics";
            this.pbCollapseSignaletics.Size = new System.Drawing.Size(12, 12);
            this.pbCollapseSignaletics.TabIndex = 5;
            this.pbCollapseSignaletics.TabStop = false;
            this.pbCollapseSignaletics.Click += new System.EventHandler(this.pbCollapseSignaletics_Click);
            // 
            // tblSignaletics
            // 
            this.tblSignaletics.AutoSize = true;
            this.tblSignaletics.ColumnCount = 4;
            this.tblSignaletics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblSignaletics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tblSignaletics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblSignaletics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tblSignaletics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblSignaletics.Location = new System.Drawing.Point(0, 16);
            this.tblSignaletics.Name = "tblSignaletics";
            this.tblSignaletics.Padding = new System.Windows.Forms.Padding(3);
            this.tblSignaletics.RowCount = 1;
            this.tblSignaletics.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblSignaletics.Size = new System.Drawing.Size(800, 6);
            this.tblSignaletics.TabIndex = 1;
            // 
            // uLabel1
            // 
            this.uLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.uLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uLabel1.Location = new System.Drawing.Point(0, 0);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(800, 16);
            this.uLabel1.TabIndex = 2;
            this.uLabel1.Text = "m_Signaletics";
            // 
            // pnlNeighbors
            // 
            this.pnlNeighbors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlNeighbors.Controls.Add(this.pbCollapseNeighborhood);
            this.pnlNeighbors.Controls.Add(this.radPageView1);
            this.pnlNeighbors.Controls.Add(this.uLabel2);
            this.pnlNeighbors.Location = new System.Drawing.Point(3, 139);
            this.pnlNeighbors.Name = "pnlNeighbors";
            this.pnlNeighbors.Size = new System.Drawing.Size(800, 300);
            this.pnlNeighbors.TabIndex = 2;
            // 
            // pbCollapseNeighborhood
            // 
            this.pbCollapseNeighborhood.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbCollapseNeighborhood.Image = GeneralResources.popup12;
            this.pbCollapseNeighborhood.Location = new System.Drawing.Point(785, -2);
            this.pbCollapseNeighborhood.Name = "pbCollapseNeighborhood";
            this.pbCollapseNeighborhood.Size = new System.Drawing.Size(12, 12);
            this.pbCollapseNeighborhood.TabIndex = 2;
            this.pbCollapseNeighborhood.TabStop = false;
            this.pbCollapseNeighborhood.Click += new System.EventHandler(this.pbCollapseNeighborhood_Click);
            // 
            // radPageView1
            // 
            this.radPageView1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radPageView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPageView1.EnableAnalytics = false;
            this.radPageView1.EnableGestures = false;
            this.radPageView1.EnableKeyMap = true;
            this.radPageView1.Location = new System.Drawing.Point(0, 16);
            this.radPageView1.Name = "radPageView1";
            this.radPageView1.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 16, 400, 300);
            this.radPageView1.Size = new System.Drawing.Size(800, 284);
            this.radPageView1.TabIndex = 1;
            this.radPageView1.Text = "(no text)";
            this.radPageView1.SelectedPageChanged += new System.EventHandler(this.radPageView1_SelectedPageChanged);
            // 
            // uLabel2
            // 
            this.uLabel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.uLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uLabel2.Location = new System.Drawing.Point(0, 0);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(800, 16);
            this.uLabel2.TabIndex = 0;
            this.uLabel2.Text = "m_Neighborhood";
            // 
            // pnlAlerts
            // 
            this.pnlAlerts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAlerts.Controls.Add(this.splitContainer1);
            this.pnlAlerts.Controls.Add(this.uLabel3);
            this.pnlAlerts.Location = new System.Drawing.Point(3, 445);
            this.pnlAlerts.MinimumSize = new System.Drawing.Size(800, 500);
            this.pnlAlerts.Name = "pnlAlerts";
            this.pnlAlerts.Size = new System.Drawing.Size(800, 700);
            this.pnlAlerts.TabIndex = 8;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 16);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.chartTest);
            this.splitContainer1.Panel1MinSize = 150;
            this.splitContainer1.Panel2.Controls.Add(this.rgvAlerts);
            this.splitContainer1.Panel2MinSize = 150;
            this.splitContainer1.Size = new System.Drawing.Size(800, 684);
            this.splitContainer1.SplitterDistance = 375;
            this.splitContainer1.TabIndex = 1;
            // 
            // chartTest
            // 
            this.chartTest.AreaType = Telerik.WinControls.UI.ChartAreaType.Polar;
            this.chartTest.AutoScroll = true;
            this.chartTest.AutoScrollMinSize = new System.Drawing.Size(800, 470);
            polarAxis1.IsPrimary = true;
            polarAxis1.LabelRotationAngle = 1D;
            polarAxis1.MajorStep = 10D;
            polarAxis1.Maximum = 50D;
            polarAxis1.Minimum = 0D;
            polarAxis1.Title = "";
            categoricalRadialAxis1.AxisType = Telerik.Charting.AxisType.Second;
            categoricalRadialAxis1.Font = new System.Drawing.Font("Segoe UI", 7F);
            categoricalRadialAxis1.IsPrimary = true;
            categoricalRadialAxis1.LabelFitMode = Telerik.Charting.AxisLabelFitMode.MultiLine;
            categoricalRadialAxis1.LabelRotationAngle = 300D;
            categoricalRadialAxis1.Title = "";
            this.chartTest.Axes.AddRange(new Telerik.WinControls.UI.Axis[] {
            polarAxis1,
            categoricalRadialAxis1});
            this.chartTest.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.chartTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartTest.ImageScalingSize = new System.Drawing.Size(0, 0);
            this.chartTest.Location = new System.Drawing.Point(0, 0);
            this.chartTest.Margin = new System.Windows.Forms.Padding(0);
            this.chartTest.MinimumSize = new System.Drawing.Size(800, 470);
            this.chartTest.Name = "chartTest";
            this.chartTest.RootElement.AutoSize = true;
            this.chartTest.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.Auto;
            this.chartTest.RootElement.AutoToolTip = true;
            this.chartTest.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 800, 470);
            this.chartTest.RootElement.MinSize = new System.Drawing.Size(800, 470);
            categoricalDataPoint1.Category = "-";
            categoricalDataPoint1.Label = "-";
            categoricalDataPoint1.Value = 0D;
            radarLineSeries1.DataPoints.AddRange(new Telerik.Charting.DataPoint[] {
            categoricalDataPoint1});
            radarLineSeries1.LabelAngle = 90D;
            radarLineSeries1.LabelDistanceToPoint = 7D;
            radarLineSeries1.LegendTitle = "Legend 1";
            radarLineSeries1.PolarAxis = polarAxis1;
            radarLineSeries1.RadialAxis = categoricalRadialAxis1;
            radarLineSeries1.ShowLabels = true;
            this.chartTest.Series.AddRange(new Telerik.WinControls.UI.ChartSeries[] {
            radarLineSeries1});
            this.chartTest.Size = new System.Drawing.Size(800, 470);
            this.chartTest.TabIndex = 1;
            this.chartTest.Text = "chartTest";
            // 
            // rgvAlerts
            // 
            this.rgvAlerts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rgvAlerts.BackColor = System.Drawing.Color.White;
            this.rgvAlerts.Cursor = System.Windows.Forms.Cursors.Default;
            this.rgvAlerts.EnableCustomDrawing = true;
            this.rgvAlerts.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.rgvAlerts.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rgvAlerts.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rgvAlerts.Location = new System.Drawing.Point(0, 65);
            // 
            // 
            // 
            this.rgvAlerts.MasterTemplate.AllowAddNewRow = false;
            this.rgvAlerts.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.rgvAlerts.MasterTemplate.AllowColumnReorder = false;
            this.rgvAlerts.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn1.EnableExpressionEditor = false;
            gridViewTextBoxColumn1.FieldName = "ID";
            gridViewTextBoxColumn1.HeaderText = "m_ID";
            gridViewTextBoxColumn1.IsVisible = false;
            gridViewTextBoxColumn1.Name = "colID";
            gridViewTextBoxColumn2.AllowFiltering = false;
            gridViewTextBoxColumn2.AllowGroup = false;
            gridViewTextBoxColumn2.AllowHide = false;
            gridViewTextBoxColumn2.AllowReorder = false;
            gridViewTextBoxColumn2.AllowSort = false;
            gridViewTextBoxColumn2.EnableExpressionEditor = false;
            gridViewTextBoxColumn2.FieldName = "ParentID";
            gridViewTextBoxColumn2.HeaderText = "m_ParentID";
            gridViewTextBoxColumn2.IsVisible = false;
            gridViewTextBoxColumn2.Name = "colParentID";
            gridViewTextBoxColumn3.AllowFiltering = false;
            gridViewTextBoxColumn3.AllowHide = false;
            gridViewTextBoxColumn3.AllowReorder = false;
            gridViewTextBoxColumn3.AllowSort = false;
            gridViewTextBoxColumn3.EnableExpressionEditor = false;
            gridViewTextBoxColumn3.FieldName = "Name";
            gridViewTextBoxColumn3.HeaderText = "m_Name";
            gridViewTextBoxColumn3.Name = "colName";
            gridViewTextBoxColumn3.ReadOnly = true;
            gridViewTextBoxColumn3.Width = 231;
            gridViewTextBoxColumn4.AllowFiltering = false;
            gridViewTextBoxColumn4.AllowGroup = false;
            gridViewTextBoxColumn4.AllowHide = false;
            gridViewTextBoxColumn4.AllowReorder = false;
            gridViewTextBoxColumn4.AllowSort = false;
            gridViewTextBoxColumn4.EnableExpressionEditor = false;
            gridViewTextBoxColumn4.FieldName = "Value";
            gridViewTextBoxColumn4.HeaderText = "m_Value";
            gridViewTextBoxColumn4.Name = "colValue";
            gridViewTextBoxColumn4.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            gridViewTextBoxColumn4.Width = 222;
            gridViewTextBoxColumn5.AllowFiltering = false;
            gridViewTextBoxColumn5.AllowGroup = false;
            gridViewTextBoxColumn5.AllowHide = false;
            gridViewTextBoxColumn5.AllowReorder = false;
            gridViewTextBoxColumn5.AllowSort = false;
            gridViewTextBoxColumn5.EnableExpressionEditor = false;
            gridViewTextBoxColumn5.FieldName = "Description";
            gridViewTextBoxColumn5.HeaderText = "m_Description";
            gridViewTextBoxColumn5.Name = "colDescription";
            gridViewTextBoxColumn5.Width = 348;
            this.rgvAlerts.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2,
            gridViewTextBoxColumn3,
            gridViewTextBoxColumn4,
            gridViewTextBoxColumn5});
            this.rgvAlerts.MasterTemplate.ShowFilteringRow = false;
            this.rgvAlerts.MasterTemplate.ShowRowHeaderColumn = false;
            this.rgvAlerts.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.rgvAlerts.Name = "rgvAlerts";
            this.rgvAlerts.ReadOnly = true;
            this.rgvAlerts.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rgvAlerts.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 65, 240, 150);
            this.rgvAlerts.ShowGroupPanel = false;
            this.rgvAlerts.Size = new System.Drawing.Size(800, 240);
            this.rgvAlerts.TabIndex = 0;
            this.rgvAlerts.Text = "radGridView1";
            this.rgvAlerts.CellPaint += new Telerik.WinControls.UI.GridViewCellPaintEventHandler(this.rgvAlerts_CellPaint);
            this.rgvAlerts.ContextMenuOpening += new Telerik.WinControls.UI.ContextMenuOpeningEventHandler(this.rgvAlerts_ContextMenuOpening);
            this.rgvAlerts.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.rgvAlerts_ToolTipTextNeeded);
            // 
            // uLabel3
            // 
            this.uLabel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.uLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uLabel3.Location = new System.Drawing.Point(0, 0);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new System.Drawing.Size(800, 16);
            this.uLabel3.TabIndex = 0;
            this.uLabel3.Text = "m_Alerts";
            // 
            // EntityBusinessCardWindow2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(998, 742);
            this.Controls.Add(this.flowAll);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimizeBox = false;
            this.Name = "EntityBusinessCardWindow2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TabText = "m_IneractiveReport";
            this.Text = "m_InteractiveReport";
            this.Load += new System.EventHandler(this.EntityBusinessCardWindow2_Load);
            this.Shown += new System.EventHandler(this.EntityBusinessCardWindow2_Shown);
            this.flowAll.ResumeLayout(false);
            this.pnlTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbContextMenu)).EndInit();
            this.pnlCaseManagement.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCollapseCaseMgt)).EndInit();
            this.pnlSignaletics.ResumeLayout(false);
            this.pnlSignaletics.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCollapseSignaletics)).EndInit();
            this.pnlNeighbors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbCollapseNeighborhood)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPageView1)).EndInit();
            this.pnlAlerts.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartTest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvAlerts.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvAlerts)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One row of the alerts grid. The grid columns bind to ID, ParentID, Name, Value and
        /// Description by field name, so renaming these properties breaks the binding. A ParentID
        /// of -1 marks a group row.
        /// </summary>
        private class AlertDesc
        {
            private int id;
            private int parentId;
            private string name;
            private string desc;
            private object value;
            private BOPropertyDef pdef;

            public AlertDesc(int id, int parentId, string name, string desc, object value, BOPropertyDef pdef)
            {
                this.id = id;
                this.parentId = parentId;
                this.name = name;
                this.desc = desc;
                this.value = value;
                this.pdef = pdef;
            }

            public int ID { get { return id; } }
            public int ParentID { get { return parentId; } set { parentId = value; } }
            public string Name { get { return name; } }
            public string Description { get { return desc; } set { desc = value; } }
            public object Value { get { return value; } set { this.value = value; } }
            public BOPropertyDef PropertyDef { get { return pdef; } set { pdef = value; } }

            /// <summary>
            /// Debug text of the form "Name = Value".
            /// </summary>
            public override string ToString()
            {
                return String.Format("{0} = {1}", Name, Value);
            }
        }
    }
}
