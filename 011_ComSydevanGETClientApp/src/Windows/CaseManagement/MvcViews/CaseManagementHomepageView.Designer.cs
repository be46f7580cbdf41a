namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;
    using Telerik.WinControls.UI.Docking;

    public partial class CaseManagementHomepageView
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            TableViewDefinition tableViewDefinition1 = new TableViewDefinition();
            TableViewDefinition tableViewDefinition2 = new TableViewDefinition();
            TableViewDefinition tableViewDefinition3 = new TableViewDefinition();
            CartesianArea cartesianArea1 = new CartesianArea();
            this.radContextMenuCases = new Telerik.WinControls.UI.RadContextMenu(this.components);
            this.radMenuItem1 = new Telerik.WinControls.UI.RadMenuItem();
            this.radContextMenuManager1 = new Telerik.WinControls.UI.RadContextMenuManager();
            this.toolStripDropDown1 = new System.Windows.Forms.ToolStripDropDown();
            this.cpSearchCases = new Telerik.WinControls.UI.RadCollapsiblePanel();
            this.radSplitContainer3 = new Telerik.WinControls.UI.RadSplitContainer();
            this.splitPanel5 = new Telerik.WinControls.UI.SplitPanel();
            this.radPanelSearchCases = new Telerik.WinControls.UI.RadPanel();
            this.drpUpdatedBy = new Telerik.WinControls.UI.RadDropDownList();
            this.lblUpdatedBy = new System.Windows.Forms.Label();
            this.radDropDownListAssignedTo = new Telerik.WinControls.UI.RadDropDownList();
            this.radDropDownListCreatedBy = new Telerik.WinControls.UI.RadDropDownList();
            this.radDropDownListActions = new Telerik.WinControls.UI.RadDropDownList();
            this.radDropDownListFilter = new Telerik.WinControls.UI.RadDropDownList();
            this.btnEraseItem = new System.Windows.Forms.Button();
            this.btnSaveItem = new System.Windows.Forms.Button();
            this.btnNewItem = new System.Windows.Forms.Button();
            this.radTextBoxCaseName = new Telerik.WinControls.UI.RadTextBox();
            this.radTextBoxCaseID = new Telerik.WinControls.UI.RadTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.radGroupBoxStatus = new Telerik.WinControls.UI.RadGroupBox();
            this.checkedListBoxStatus = new System.Windows.Forms.CheckedListBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.radDateTimePickerTo = new Telerik.WinControls.UI.RadDateTimePicker();
            this.radDateTimePickerFrom = new Telerik.WinControls.UI.RadDateTimePicker();
            this.radButtonApply = new Telerik.WinControls.UI.RadButton();
            this.radButtonReset = new Telerik.WinControls.UI.RadButton();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.radCheckBoxProject = new Telerik.WinControls.UI.RadCheckBox();
            this.radCheckBoxContract = new Telerik.WinControls.UI.RadCheckBox();
            this.opIdSelector = new Com.Sydevan.GET.ClientApp.Windows.Specific.OpIdSelector();
            this.splitPanel6 = new Telerik.WinControls.UI.SplitPanel();
            this.radPanelSearchCasesResult = new Telerik.WinControls.UI.RadPanel();
            this.rgCases = new Telerik.WinControls.UI.RadGridView();
            this.cpUnassignedCases = new Telerik.WinControls.UI.RadCollapsiblePanel();
            this.radSplitContainer1 = new Telerik.WinControls.UI.RadSplitContainer();
            this.splitPanel1 = new Telerik.WinControls.UI.SplitPanel();
            this.rgUnassignedEntries = new Telerik.WinControls.UI.RadGridView();
            this.splitPanel2 = new Telerik.WinControls.UI.SplitPanel();
            this.radPanelGraphUnassignedCases = new Telerik.WinControls.UI.RadPanel();
            this.unassignedCasesChartView = new Telerik.WinControls.UI.RadChartView();
            this.cpMyOutstandingCases = new Telerik.WinControls.UI.RadCollapsiblePanel();
            this.radSplitContainer2 = new Telerik.WinControls.UI.RadSplitContainer();
            this.splitPanel3 = new Telerik.WinControls.UI.SplitPanel();
            this.rgMyOutstandingCases = new Telerik.WinControls.UI.RadGridView();
            this.splitPanel4 = new Telerik.WinControls.UI.SplitPanel();
            this.radPanelGraphMyOutstandingCases = new Telerik.WinControls.UI.RadPanel();
            this.myOutstandingCasesChartView = new Telerik.WinControls.UI.RadChartView();
            this.caseIdErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.caseNameErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.caseFilterErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.caseBoTypeErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.radThemeManager1 = new Telerik.WinControls.RadThemeManager();
            this.tooltipControl = new ToolTip(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tripBtnRefresh = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.cpSearchCases)).BeginInit();
            this.cpSearchCases.PanelContainer.SuspendLayout();
            this.cpSearchCases.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer3)).BeginInit();
            this.radSplitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel5)).BeginInit();
            this.splitPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelSearchCases)).BeginInit();
            this.radPanelSearchCases.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drpUpdatedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownListAssignedTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownListCreatedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownListActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownListFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxCaseName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxCaseID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBoxStatus)).BeginInit();
            this.radGroupBoxStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radDateTimePickerTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDateTimePickerFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonApply)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonReset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxProject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxContract)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel6)).BeginInit();
            this.splitPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelSearchCasesResult)).BeginInit();
            this.radPanelSearchCasesResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgCases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgCases.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpUnassignedCases)).BeginInit();
            this.cpUnassignedCases.PanelContainer.SuspendLayout();
            this.cpUnassignedCases.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer1)).BeginInit();
            this.radSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel1)).BeginInit();
            this.splitPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgUnassignedEntries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgUnassignedEntries.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel2)).BeginInit();
            this.splitPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelGraphUnassignedCases)).BeginInit();
            this.radPanelGraphUnassignedCases.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unassignedCasesChartView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpMyOutstandingCases)).BeginInit();
            this.cpMyOutstandingCases.PanelContainer.SuspendLayout();
            this.cpMyOutstandingCases.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer2)).BeginInit();
            this.radSplitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel3)).BeginInit();
            this.splitPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgMyOutstandingCases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgMyOutstandingCases.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel4)).BeginInit();
            this.splitPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelGraphMyOutstandingCases)).BeginInit();
            this.radPanelGraphMyOutstandingCases.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myOutstandingCasesChartView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseIdErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseNameErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseFilterErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseBoTypeErrorProvider)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();

            // radContextMenuCases
            this.radContextMenuCases.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radMenuItem1});

            // radMenuItem1
            this.radMenuItem1.AccessibleDescription = "Edit";
            this.radMenuItem1.AccessibleName = "Edit";
            this.radMenuItem1.Name = "radMenuItem1";
            this.radMenuItem1.Text = "Edit";

            // toolStripDropDown1
            this.toolStripDropDown1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripDropDown1.Name = "toolStripDropDown1";
            this.toolStripDropDown1.Size = new System.Drawing.Size(2, 4);

            // cpSearchCases
            this.cpSearchCases.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cpSearchCases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cpSearchCases.HeaderText = "m_UnassignedEntries";
            this.cpSearchCases.Location = new System.Drawing.Point(0, 372);
            this.cpSearchCases.Name = "cpSearchCases";
            this.cpSearchCases.OwnerBoundsCache = new Rectangle(0, 372, 1195, 369);

            // cpSearchCases.PanelContainer
            this.cpSearchCases.PanelContainer.Controls.Add(this.radSplitContainer3);
            this.cpSearchCases.PanelContainer.Size = new Size(1193, 259);
            this.cpSearchCases.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 372, 150, 200);
            this.cpSearchCases.Size = new System.Drawing.Size(1195, 287);
            this.cpSearchCases.TabIndex = 2;

            // radSplitContainer3
            this.radSplitContainer3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radSplitContainer3.Controls.Add(this.splitPanel5);
            this.radSplitContainer3.Controls.Add(this.splitPanel6);
            this.radSplitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer3.Location = new System.Drawing.Point(0, 0);
            this.radSplitContainer3.Name = "radSplitContainer3";
            this.radSplitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.radSplitContainer3.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.radSplitContainer3.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.radSplitContainer3.Size = new Size(1193, 259);
            this.radSplitContainer3.SplitterWidth = 0;
            this.radSplitContainer3.TabIndex = 25;
            this.radSplitContainer3.TabStop = false;
            this.radSplitContainer3.Text = "radSplitContainer3";

            // splitPanel5
            this.splitPanel5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitPanel5.Controls.Add(this.radPanelSearchCases);
            this.splitPanel5.Location = new System.Drawing.Point(0, 0);
            this.splitPanel5.Name = "splitPanel5";
            this.splitPanel5.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.splitPanel5.RootElement.MaxSize = new Size(0, 0);
            this.splitPanel5.RootElement.MinSize = new Size(0, 0);
            this.splitPanel5.Size = new Size(1193, 200);
            this.splitPanel5.SizeInfo.AutoSizeScale = new SizeF(0F, 0.08082192F);
            this.splitPanel5.SizeInfo.RelativeRatio = new SizeF(0F, 0.29F);
            this.splitPanel5.TabIndex = 0;
            this.splitPanel5.TabStop = false;
            this.splitPanel5.Text = "splitPanel5";

            // radPanelSearchCases
            this.radPanelSearchCases.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radPanelSearchCases.Controls.Add(this.drpUpdatedBy);
            this.radPanelSearchCases.Controls.Add(this.lblUpdatedBy);
            this.radPanelSearchCases.Controls.Add(this.radDropDownListAssignedTo);
            this.radPanelSearchCases.Controls.Add(this.radDropDownListCreatedBy);
            this.radPanelSearchCases.Controls.Add(this.radDropDownListActions);
            this.radPanelSearchCases.Controls.Add(this.radDropDownListFilter);
            this.radPanelSearchCases.Controls.Add(this.btnEraseItem);
            this.radPanelSearchCases.Controls.Add(this.btnSaveItem);
            this.radPanelSearchCases.Controls.Add(this.btnNewItem);
            this.radPanelSearchCases.Controls.Add(this.radTextBoxCaseName);
            this.radPanelSearchCases.Controls.Add(this.radTextBoxCaseID);
            this.radPanelSearchCases.Controls.Add(this.label11);
            this.radPanelSearchCases.Controls.Add(this.label10);
            this.radPanelSearchCases.Controls.Add(this.label9);
            this.radPanelSearchCases.Controls.Add(this.label8);
            this.radPanelSearchCases.Controls.Add(this.label6);
            this.radPanelSearchCases.Controls.Add(this.radGroupBoxStatus);
            this.radPanelSearchCases.Controls.Add(this.label7);
            this.radPanelSearchCases.Controls.Add(this.label5);
            this.radPanelSearchCases.Controls.Add(this.label4);
            this.radPanelSearchCases.Controls.Add(this.radDateTimePickerTo);
            this.radPanelSearchCases.Controls.Add(this.radDateTimePickerFrom);
            this.radPanelSearchCases.Controls.Add(this.radButtonApply);
            this.radPanelSearchCases.Controls.Add(this.radButtonReset);
            this.radPanelSearchCases.Controls.Add(this.radGroupBox1);
            this.radPanelSearchCases.Controls.Add(this.opIdSelector);
            this.radPanelSearchCases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanelSearchCases.Location = new System.Drawing.Point(0, 0);
            this.radPanelSearchCases.Name = "radPanelSearchCases";
            this.radPanelSearchCases.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 100);
            this.radPanelSearchCases.Size = new Size(1193, 200);
            this.radPanelSearchCases.TabIndex = 24;

            // drpUpdatedBy
            this.drpUpdatedBy.AutoCompleteDisplayMember = null;
            this.drpUpdatedBy.AutoCompleteValueMember = null;
            this.drpUpdatedBy.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.drpUpdatedBy.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.drpUpdatedBy.Location = new System.Drawing.Point(913, 144);
            this.drpUpdatedBy.Name = "drpUpdatedBy";
            this.drpUpdatedBy.RootElement.ControlBounds = new System.Drawing.Rectangle(913, 144, 125, 20);
            this.drpUpdatedBy.RootElement.StretchVertically = true;
            this.drpUpdatedBy.Size = new System.Drawing.Size(269, 20);
            this.drpUpdatedBy.TabIndex = 62;
            this.drpUpdatedBy.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.drpUpdatedBy_SelectedIndexChanged);

            // lblUpdatedBy
            this.lblUpdatedBy.Location = new System.Drawing.Point(790, 146);
            this.lblUpdatedBy.Name = "lblUpdatedBy";
            this.lblUpdatedBy.Size = new System.Drawing.Size(117, 13);
            this.lblUpdatedBy.TabIndex = 61;
            this.lblUpdatedBy.Text = "m_updatedBy";

            // radDropDownListAssignedTo
            this.radDropDownListAssignedTo.AutoCompleteDisplayMember = null;
            this.radDropDownListAssignedTo.AutoCompleteValueMember = null;
            this.radDropDownListAssignedTo.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radDropDownListAssignedTo.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radDropDownListAssignedTo.Location = new System.Drawing.Point(913, 120);
            this.radDropDownListAssignedTo.Name = "radDropDownListAssignedTo";
            this.radDropDownListAssignedTo.RootElement.ControlBounds = new System.Drawing.Rectangle(913, 120, 125, 20);
            this.radDropDownListAssignedTo.RootElement.StretchVertically = true;
            this.radDropDownListAssignedTo.Size = new System.Drawing.Size(269, 20);
            this.radDropDownListAssignedTo.TabIndex = 59;
            this.radDropDownListAssignedTo.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDropDownListAssignedTo_SelectedIndexChanged);

            // radDropDownListCreatedBy
            this.radDropDownListCreatedBy.AutoCompleteDisplayMember = null;
            this.radDropDownListCreatedBy.AutoCompleteValueMember = null;
            this.radDropDownListCreatedBy.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radDropDownListCreatedBy.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radDropDownListCreatedBy.Location = new System.Drawing.Point(913, 95);
            this.radDropDownListCreatedBy.Name = "radDropDownListCreatedBy";
            this.radDropDownListCreatedBy.RootElement.ControlBounds = new System.Drawing.Rectangle(913, 95, 125, 20);
            this.radDropDownListCreatedBy.RootElement.StretchVertically = true;
            this.radDropDownListCreatedBy.Size = new System.Drawing.Size(269, 20);
            this.radDropDownListCreatedBy.TabIndex = 58;
            this.radDropDownListCreatedBy.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDropDownListCreatedBy_SelectedIndexChanged);

            // radDropDownListActions
            this.radDropDownListActions.AutoCompleteDisplayMember = null;
            this.radDropDownListActions.AutoCompleteValueMember = null;
            this.radDropDownListActions.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radDropDownListActions.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radDropDownListActions.Location = new System.Drawing.Point(428, 18);
            this.radDropDownListActions.Name = "radDropDownListActions";
            this.radDropDownListActions.RootElement.ControlBounds = new System.Drawing.Rectangle(428, 18, 125, 20);
            this.radDropDownListActions.RootElement.StretchVertically = true;
            this.radDropDownListActions.Size = new System.Drawing.Size(260, 20);
            this.radDropDownListActions.TabIndex = 54;
            this.radDropDownListActions.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDropDownListActions_SelectedIndexChanged);
            this.radDropDownListActions.SelectedIndexChanging += new Telerik.WinControls.UI.Data.PositionChangingEventHandler(this.radDropDownListActions_SelectedIndexChanging);

            // radDropDownListFilter
            this.radDropDownListFilter.AutoCompleteDisplayMember = null;
            this.radDropDownListFilter.AutoCompleteValueMember = null;
            this.radDropDownListFilter.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radDropDownListFilter.DefaultItemsCountInDropDown = 10;
            this.radDropDownListFilter.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.caseFilterErrorProvider.SetIconAlignment(this.radDropDownListFilter, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.caseFilterErrorProvider.SetIconPadding(this.radDropDownListFilter, 2);
            this.radDropDownListFilter.Location = new System.Drawing.Point(913, 19);
            this.radDropDownListFilter.Name = "radDropDownListFilter";
            this.radDropDownListFilter.RootElement.ControlBounds = new System.Drawing.Rectangle(913, 19, 125, 20);
            this.radDropDownListFilter.RootElement.StretchVertically = true;
            this.radDropDownListFilter.Size = new System.Drawing.Size(187, 20);
            this.radDropDownListFilter.TabIndex = 52;
            this.radDropDownListFilter.Text = "<Create Filter>";

            // btnEraseItem
            this.btnEraseItem.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnEraseItem.Image = ClientApp.GeneralResources.eraser;
            this.btnEraseItem.Location = new System.Drawing.Point(1159, 17);
            this.btnEraseItem.Name = "btnEraseItem";
            this.btnEraseItem.Size = new System.Drawing.Size(23, 23);
            this.btnEraseItem.TabIndex = 51;
            this.tooltipControl.SetToolTip(this.btnEraseItem, "m_TooltipBtnEraseSearchFilter");
            this.btnEraseItem.UseVisualStyleBackColor = true;
            this.btnEraseItem.Click += new System.EventHandler(this.btnEraseItem_Click);

            // btnSaveItem
            this.btnSaveItem.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSaveItem.Image = ClientApp.GeneralResources.disksave;
            this.btnSaveItem.Location = new System.Drawing.Point(1132, 17);
            this.btnSaveItem.Name = "btnSaveItem";
            this.btnSaveItem.Size = new System.Drawing.Size(23, 23);
            this.btnSaveItem.TabIndex = 50;
            this.tooltipControl.SetToolTip(this.btnSaveItem, "m_TooltipBtnSaveSearchFilter");
            this.btnSaveItem.UseVisualStyleBackColor = true;
            this.btnSaveItem.Click += new System.EventHandler(this.btnSaveItem_Click);

            // btnNewItem
            this.btnNewItem.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnNewItem.Image = ClientApp.GeneralResources.newitem;
            this.btnNewItem.Location = new System.Drawing.Point(1106, 17);
            this.btnNewItem.Name = "btnNewItem";
            this.btnNewItem.Size = new System.Drawing.Size(23, 23);
            this.btnNewItem.TabIndex = 49;
            this.btnNewItem.Text = "Create new filter";
            this.tooltipControl.SetToolTip(this.btnNewItem, "m_TooltipBtnCreateSearchFilter");
            this.btnNewItem.UseVisualStyleBackColor = true;
            this.btnNewItem.Click += new System.EventHandler(this.btnNewItem_Click);

            // radTextBoxCaseName
            this.radTextBoxCaseName.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.caseNameErrorProvider.SetIconAlignment(this.radTextBoxCaseName, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.caseNameErrorProvider.SetIconPadding(this.radTextBoxCaseName, 2);
            this.radTextBoxCaseName.Location = new System.Drawing.Point(913, 70);
            this.radTextBoxCaseName.Name = "radTextBoxCaseName";
            this.radTextBoxCaseName.RootElement.ControlBounds = new System.Drawing.Rectangle(913, 70, 100, 20);
            this.radTextBoxCaseName.RootElement.StretchVertically = true;
            this.radTextBoxCaseName.Size = new System.Drawing.Size(269, 20);
            this.radTextBoxCaseName.TabIndex = 46;
            this.radTextBoxCaseName.TextChanged += new System.EventHandler(this.radTextBoxCaseName_TextChanged);
            this.radTextBoxCaseName.Validated += new System.EventHandler(this.radTextBoxCaseName_Validated);

            // radTextBoxCaseID
            this.radTextBoxCaseID.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.caseIdErrorProvider.SetIconAlignment(this.radTextBoxCaseID, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.caseIdErrorProvider.SetIconPadding(this.radTextBoxCaseID, 2);
            this.radTextBoxCaseID.Location = new System.Drawing.Point(913, 44);
            this.radTextBoxCaseID.Name = "radTextBoxCaseID";
            this.radTextBoxCaseID.RootElement.ControlBounds = new System.Drawing.Rectangle(913, 44, 100, 20);
            this.radTextBoxCaseID.RootElement.StretchVertically = true;
            this.radTextBoxCaseID.Size = new System.Drawing.Size(100, 20);
            this.radTextBoxCaseID.TabIndex = 45;
            this.radTextBoxCaseID.TextChanged += new System.EventHandler(this.radTextBoxCaseID_TextChanged);
            this.radTextBoxCaseID.Validated += new System.EventHandler(this.radTextBoxCaseID_Validated);

            // label11
            this.label11.Location = new System.Drawing.Point(790, 123);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(117, 13);
            this.label11.TabIndex = 44;
            this.label11.Text = "m_AssignedTo";

            // label10
            this.label10.Location = new System.Drawing.Point(790, 100);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(117, 13);
            this.label10.TabIndex = 43;
            this.label10.Text = "m_CreatedBy";

            // label9
            this.label9.Location = new System.Drawing.Point(790, 77);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(117, 13);
            this.label9.TabIndex = 42;
            this.label9.Text = "m_CaseName";

            // label8
            this.label8.Location = new System.Drawing.Point(790, 49);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(117, 13);
            this.label8.TabIndex = 41;
            this.label8.Text = "m_CaseID";

            // label6
            this.label6.Location = new System.Drawing.Point(790, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(117, 13);
            this.label6.TabIndex = 39;
            this.label6.Text = "m_Filter";

            // radGroupBoxStatus
            this.radGroupBoxStatus.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBoxStatus.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radGroupBoxStatus.Controls.Add(this.checkedListBoxStatus);
            this.radGroupBoxStatus.HeaderText = "m_caseStatus";
            this.radGroupBoxStatus.Location = new System.Drawing.Point(346, 68);
            this.radGroupBoxStatus.Name = "radGroupBoxStatus";
            this.radGroupBoxStatus.RootElement.ControlBounds = new Rectangle(346, 68, 200, 100);
            this.radGroupBoxStatus.Size = new System.Drawing.Size(419, 96);
            this.radGroupBoxStatus.TabIndex = 38;
            this.radGroupBoxStatus.Text = "m_caseStatus";

            // checkedListBoxStatus
            this.checkedListBoxStatus.BackColor = System.Drawing.Color.White;
            this.checkedListBoxStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.checkedListBoxStatus.CheckOnClick = true;
            this.checkedListBoxStatus.FormattingEnabled = true;
            this.checkedListBoxStatus.Location = new System.Drawing.Point(4, 19);
            this.checkedListBoxStatus.MultiColumn = true;
            this.checkedListBoxStatus.Name = "checkedListBoxStatus";
            this.checkedListBoxStatus.Size = new System.Drawing.Size(406, 68);
            this.checkedListBoxStatus.TabIndex = 0;
            this.checkedListBoxStatus.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxStatus_SelectedIndexChanged);

            // label7
            this.label7.Location = new System.Drawing.Point(356, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 13);
            this.label7.TabIndex = 36;
            this.label7.Text = "m_action";

            // label5
            this.label5.Location = new System.Drawing.Point(529, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.TabIndex = 35;
            this.label5.Text = "m_To";

            // label4
            this.label4.Location = new System.Drawing.Point(356, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 13);
            this.label4.TabIndex = 34;
            this.label4.Text = "m_From";

            // radDateTimePickerTo
            this.radDateTimePickerTo.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radDateTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.radDateTimePickerTo.Location = new System.Drawing.Point(587, 42);
            this.radDateTimePickerTo.Name = "radDateTimePickerTo";
            this.radDateTimePickerTo.RootElement.ControlBounds = new System.Drawing.Rectangle(587, 42, 164, 20);
            this.radDateTimePickerTo.RootElement.StretchVertically = true;
            this.radDateTimePickerTo.Size = new Size(101, 20);
            this.radDateTimePickerTo.TabIndex = 33;
            this.radDateTimePickerTo.TabStop = false;
            this.radDateTimePickerTo.Value = new System.DateTime(((long)(0)));
            this.radDateTimePickerTo.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radDateTimePickerTo_ToggleStateChanged);
            this.radDateTimePickerTo.Click += new System.EventHandler(this.radDateTimePickerTo_Click);
            this.radDateTimePickerTo.Validated += new System.EventHandler(this.radDateTimePickerTo_Validated);

            // radDateTimePickerFrom
            this.radDateTimePickerFrom.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radDateTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.radDateTimePickerFrom.Location = new System.Drawing.Point(428, 42);
            this.radDateTimePickerFrom.MinDate = new System.DateTime(2014, 8, 1, 0, 0, 0, 0);
            this.radDateTimePickerFrom.Name = "radDateTimePickerFrom";
            this.radDateTimePickerFrom.RootElement.ControlBounds = new System.Drawing.Rectangle(428, 42, 164, 20);
            this.radDateTimePickerFrom.RootElement.StretchVertically = true;
            this.radDateTimePickerFrom.Size = new Size(92, 20);
            this.radDateTimePickerFrom.TabIndex = 32;
            this.radDateTimePickerFrom.TabStop = false;
            this.radDateTimePickerFrom.Text = "01-08-14";
            this.radDateTimePickerFrom.Value = new DateTime(2014, 8, 1, 0, 0, 0, 0);
            this.radDateTimePickerFrom.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radDateTimePickerFrom_ToggleStateChanged);
            this.radDateTimePickerFrom.Click += new System.EventHandler(this.radDateTimePickerFrom_Click);
            this.radDateTimePickerFrom.Validated += new System.EventHandler(this.radDateTimePickerFrom_Validated);

            // radButtonApply
            this.radButtonApply.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radButtonApply.Location = new System.Drawing.Point(138, 140);
            this.radButtonApply.Name = "radButtonApply";
            this.radButtonApply.RootElement.ControlBounds = new System.Drawing.Rectangle(138, 140, 110, 24);
            this.radButtonApply.Size = new System.Drawing.Size(110, 24);
            this.radButtonApply.TabIndex = 31;
            this.radButtonApply.Text = "m_Apply";
            this.radButtonApply.Click += new System.EventHandler(this.radButtonApply_Click);

            // radButtonReset
            this.radButtonReset.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radButtonReset.Location = new System.Drawing.Point(10, 140);
            this.radButtonReset.Name = "radButtonReset";
            this.radButtonReset.RootElement.ControlBounds = new System.Drawing.Rectangle(10, 140, 110, 24);
            this.radButtonReset.Size = new System.Drawing.Size(110, 24);
            this.radButtonReset.TabIndex = 30;
            this.radButtonReset.Text = "m_Reset";
            this.radButtonReset.Click += new System.EventHandler(this.radButtonReset_Click);

            // radGroupBox1
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radGroupBox1.Controls.Add(this.radCheckBoxProject);
            this.radGroupBox1.Controls.Add(this.radCheckBoxContract);
            this.radGroupBox1.HeaderText = "m_Type";
            this.radGroupBox1.HeaderTextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.radGroupBox1.Location = new System.Drawing.Point(138, 90);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.RootElement.ControlBounds = new System.Drawing.Rectangle(138, 90, 200, 100);
            this.radGroupBox1.Size = new System.Drawing.Size(202, 39);
            this.radGroupBox1.TabIndex = 26;
            this.radGroupBox1.Text = "m_Type";

            // radCheckBoxProject
            this.radCheckBoxProject.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.caseBoTypeErrorProvider.SetIconAlignment(this.radCheckBoxProject, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.caseBoTypeErrorProvider.SetIconPadding(this.radCheckBoxProject, 2);
            this.radCheckBoxProject.Location = new System.Drawing.Point(104, 16);
            this.radCheckBoxProject.Name = "radCheckBoxProject";
            this.radCheckBoxProject.RootElement.ControlBounds = new System.Drawing.Rectangle(104, 16, 100, 18);
            this.radCheckBoxProject.RootElement.StretchHorizontally = true;
            this.radCheckBoxProject.RootElement.StretchVertically = true;
            this.radCheckBoxProject.Size = new System.Drawing.Size(69, 18);
            this.radCheckBoxProject.TabIndex = 21;
            this.radCheckBoxProject.Text = "m_Project";
            this.radCheckBoxProject.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radCheckBoxProject_ToggleStateChanged);
            this.radCheckBoxProject.CheckStateChanged += new System.EventHandler(this.radCheckBoxProject_CheckStateChanged);

            // radCheckBoxContract
            this.radCheckBoxContract.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radCheckBoxContract.Location = new System.Drawing.Point(5, 16);
            this.radCheckBoxContract.Name = "radCheckBoxContract";
            this.radCheckBoxContract.RootElement.ControlBounds = new System.Drawing.Rectangle(5, 16, 100, 18);
            this.radCheckBoxContract.RootElement.StretchHorizontally = true;
            this.radCheckBoxContract.RootElement.StretchVertically = true;
            this.radCheckBoxContract.Size = new System.Drawing.Size(77, 18);
            this.radCheckBoxContract.TabIndex = 20;
            this.radCheckBoxContract.Text = "m_Contract";
            this.radCheckBoxContract.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radCheckBoxContract_ToggleStateChanged);
            this.radCheckBoxContract.CheckStateChanged += new System.EventHandler(this.radCheckBoxContract_CheckStateChanged);

            // opIdSelector
            this.opIdSelector.ApplyFilterForCaseManagement = true;
            this.opIdSelector.BackColor = System.Drawing.Color.Transparent;
            this.opIdSelector.ConcreteItemMA = null;
            this.opIdSelector.ConcreteItemMS = null;
            this.opIdSelector.FilterNode = null;
            this.opIdSelector.Location = new System.Drawing.Point(3, 12);
            this.opIdSelector.Name = "opIdSelector";
            this.opIdSelector.SelectedManagingAuthorities = null;
            this.opIdSelector.SelectedMemberStates = null;
            this.opIdSelector.SelectedOpIds = null;
            this.opIdSelector.ShowApplyResetButtons = false;
            this.opIdSelector.Size = new System.Drawing.Size(337, 81);
            this.opIdSelector.TabIndex = 60;

            // splitPanel6
            this.splitPanel6.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitPanel6.Controls.Add(this.radPanelSearchCasesResult);
            this.splitPanel6.Location = new System.Drawing.Point(0, 200);
            this.splitPanel6.Name = "splitPanel6";
            this.splitPanel6.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 185, 200, 200);
            this.splitPanel6.RootElement.MinSize = new Size(0, 0);
            this.splitPanel6.Size = new Size(1193, 59);
            this.splitPanel6.SizeInfo.AutoSizeScale = new SizeF(0F, -0.08082192F);
            this.splitPanel6.SizeInfo.RelativeRatio = new SizeF(0F, 0.7F);
            this.splitPanel6.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Fill;
            this.splitPanel6.TabIndex = 1;
            this.splitPanel6.TabStop = false;
            this.splitPanel6.Text = "splitPanel6";

            // radPanelSearchCasesResult
            this.radPanelSearchCasesResult.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radPanelSearchCasesResult.Controls.Add(this.rgCases);
            this.radPanelSearchCasesResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanelSearchCasesResult.Location = new System.Drawing.Point(0, 0);
            this.radPanelSearchCasesResult.Name = "radPanelSearchCasesResult";
            this.radPanelSearchCasesResult.RootElement.ControlBounds = new Rectangle(0, 0, 200, 100);
            this.radPanelSearchCasesResult.Size = new Size(1193, 59);
            this.radPanelSearchCasesResult.TabIndex = 25;
            this.radPanelSearchCasesResult.Text = "radPanelSearchCasesResult";

            // rgCases
            this.rgCases.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rgCases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rgCases.EnableCustomDrawing = true;
            this.rgCases.Location = new System.Drawing.Point(0, 0);

            // 
            // rgCases.MasterTemplate
            // 
            this.rgCases.MasterTemplate.AllowAddNewRow = false;
            this.rgCases.MasterTemplate.AllowDeleteRow = false;
            this.rgCases.MasterTemplate.AllowDragToGroup = false;
            this.rgCases.MasterTemplate.AllowEditRow = false;
            this.rgCases.MasterTemplate.EnablePaging = true;
            this.rgCases.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.rgCases.Name = "rgCases";
            this.rgCases.RootElement.ControlBounds = new Rectangle(0, 0, 240, 150);
            this.rgCases.Size = new Size(1193, 59);
            this.rgCases.TabIndex = 0;
            this.rgCases.Text = "radGridView1";
            this.rgCases.CellPaint += new Telerik.WinControls.UI.GridViewCellPaintEventHandler(this.rgCases_CellPaint);
            this.rgCases.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.rgCases_CellFormatting);
            this.rgCases.GroupSummaryEvaluate += new Telerik.WinControls.UI.GroupSummaryEvaluateEventHandler(this.radGridView1_GroupSummaryEvaluate);
            this.rgCases.ContextMenuOpening += new Telerik.WinControls.UI.ContextMenuOpeningEventHandler(this.rgCases_ContextMenuOpening);
            this.rgCases.SortChanged += new Telerik.WinControls.UI.GridViewCollectionChangedEventHandler(this.rgCases_SortChanged);

            // cpUnassignedCases
            this.cpUnassignedCases.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cpUnassignedCases.Dock = System.Windows.Forms.DockStyle.Top;
            this.cpUnassignedCases.HeaderText = "m_UnassignedEntries";
            this.cpUnassignedCases.Location = new System.Drawing.Point(0, 179);
            this.cpUnassignedCases.Name = "cpUnassignedCases";
            this.cpUnassignedCases.OwnerBoundsCache = new Rectangle(0, 0, 928, 200);

            // cpUnassignedCases.PanelContainer
            this.cpUnassignedCases.PanelContainer.Controls.Add(this.radSplitContainer1);
            this.cpUnassignedCases.PanelContainer.Size = new Size(1193, 165);
            this.cpUnassignedCases.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 179, 150, 200);
            this.cpUnassignedCases.Size = new System.Drawing.Size(1195, 193);
            this.cpUnassignedCases.TabIndex = 1;

            // radSplitContainer1
            this.radSplitContainer1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radSplitContainer1.Controls.Add(this.splitPanel1);
            this.radSplitContainer1.Controls.Add(this.splitPanel2);
            this.radSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.radSplitContainer1.Name = "radSplitContainer1";
            this.radSplitContainer1.RootElement.ControlBounds = new Rectangle(0, 0, 200, 200);
            this.radSplitContainer1.RootElement.MinSize = new Size(0, 0);
            this.radSplitContainer1.Size = new Size(1193, 165);
            this.radSplitContainer1.SplitterWidth = 0;
            this.radSplitContainer1.TabIndex = 10;
            this.radSplitContainer1.TabStop = false;
            this.radSplitContainer1.Text = "radSplitContainer1";

            // splitPanel1
            this.splitPanel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitPanel1.Controls.Add(this.rgUnassignedEntries);
            this.splitPanel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.splitPanel1.Location = new System.Drawing.Point(0, 0);
            this.splitPanel1.Name = "splitPanel1";
            this.splitPanel1.RootElement.ControlBounds = new Rectangle(0, 0, 200, 200);
            this.splitPanel1.RootElement.MinSize = new Size(0, 0);
            this.splitPanel1.Size = new Size(990, 165);
            this.splitPanel1.SizeInfo.AutoSizeScale = new SizeF(0.3301094F, 0F);
            this.splitPanel1.SizeInfo.SplitterCorrection = new System.Drawing.Size(375, 0);
            this.splitPanel1.TabIndex = 0;
            this.splitPanel1.TabStop = false;
            this.splitPanel1.Text = "splitPanel1";

            // rgUnassignedEntries
            this.rgUnassignedEntries.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rgUnassignedEntries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rgUnassignedEntries.Location = new System.Drawing.Point(0, 0);
            this.rgUnassignedEntries.Margin = new System.Windows.Forms.Padding(3, 3, 250, 3);

            // 
            // rgUnassignedEntries.MasterTemplate
            // 
            this.rgUnassignedEntries.MasterTemplate.AllowAddNewRow = false;
            this.rgUnassignedEntries.MasterTemplate.AllowDeleteRow = false;
            this.rgUnassignedEntries.MasterTemplate.AllowEditRow = false;
            this.rgUnassignedEntries.MasterTemplate.ViewDefinition = tableViewDefinition2;
            this.rgUnassignedEntries.Name = "rgUnassignedEntries";
            this.rgUnassignedEntries.RootElement.ControlBounds = new Rectangle(0, 0, 240, 150);
            this.rgUnassignedEntries.Size = new Size(990, 165);
            this.rgUnassignedEntries.TabIndex = 9;
            this.rgUnassignedEntries.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.rgUnassignedEntries_CellFormatting_1);
            this.rgUnassignedEntries.ContextMenuOpening += new Telerik.WinControls.UI.ContextMenuOpeningEventHandler(this.rgUnassignedEntries_ContextMenuOpening);

            // splitPanel2
            this.splitPanel2.BackColor = System.Drawing.Color.White;
            this.splitPanel2.Controls.Add(this.radPanelGraphUnassignedCases);
            this.splitPanel2.Location = new System.Drawing.Point(990, 0);
            this.splitPanel2.Name = "splitPanel2";
            this.splitPanel2.RootElement.ControlBounds = new Rectangle(990, 0, 200, 200);
            this.splitPanel2.RootElement.MinSize = new Size(0, 0);
            this.splitPanel2.Size = new Size(203, 165);
            this.splitPanel2.SizeInfo.AutoSizeScale = new SizeF(-0.3301094F, 0F);
            this.splitPanel2.TabIndex = 1;
            this.splitPanel2.TabStop = false;
            this.splitPanel2.Text = "splitPanel2";

            // radPanelGraphUnassignedCases
            this.radPanelGraphUnassignedCases.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radPanelGraphUnassignedCases.Controls.Add(this.unassignedCasesChartView);
            this.radPanelGraphUnassignedCases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanelGraphUnassignedCases.Location = new System.Drawing.Point(0, 0);
            this.radPanelGraphUnassignedCases.Name = "radPanelGraphUnassignedCases";
            this.radPanelGraphUnassignedCases.RootElement.ControlBounds = new Rectangle(0, 0, 200, 100);
            this.radPanelGraphUnassignedCases.Size = new Size(203, 165);
            this.radPanelGraphUnassignedCases.TabIndex = 10;

            // unassignedCasesChartView
            this.unassignedCasesChartView.AreaType = Telerik.WinControls.UI.ChartAreaType.Pie;
            this.unassignedCasesChartView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.unassignedCasesChartView.Font = new System.Drawing.Font("Segoe UI", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unassignedCasesChartView.Location = new System.Drawing.Point(0, 0);
            this.unassignedCasesChartView.Name = "unassignedCasesChartView";
            this.unassignedCasesChartView.ShowGrid = false;
            this.unassignedCasesChartView.ShowTitle = true;
            this.unassignedCasesChartView.ShowToolTip = true;
            this.unassignedCasesChartView.Size = new Size(203, 165);
            this.unassignedCasesChartView.TabIndex = 0;
            this.unassignedCasesChartView.ContextMenuOpening += new Telerik.WinControls.UI.ChartViewContextMenuOpeningEventHandler(this.unassignedCasesChartView_ContextMenuOpening);
            ((RadChartElement)(this.unassignedCasesChartView.GetChildAt(0))).Font = new System.Drawing.Font("Segoe UI", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unassignedCasesChartView.GetChildAt(0).AutoSize = true;
            this.unassignedCasesChartView.GetChildAt(0).Alignment = System.Drawing.ContentAlignment.TopCenter;
            this.unassignedCasesChartView.GetChildAt(0).AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.Auto;
            this.unassignedCasesChartView.GetChildAt(0).FitToSizeMode = Telerik.WinControls.RadFitToSizeMode.FitToParentContent;

            // cpMyOutstandingCases
            this.cpMyOutstandingCases.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cpMyOutstandingCases.Dock = System.Windows.Forms.DockStyle.Top;
            this.cpMyOutstandingCases.HeaderText = "m_MyOutstandingCases";
            this.cpMyOutstandingCases.Location = new System.Drawing.Point(0, 0);
            this.cpMyOutstandingCases.Name = "cpMyOutstandingCases";
            this.cpMyOutstandingCases.OwnerBoundsCache = new System.Drawing.Rectangle(0, 0, 928, 200);

            // cpMyOutstandingCases.PanelContainer
            this.cpMyOutstandingCases.PanelContainer.Controls.Add(this.radSplitContainer2);
            this.cpMyOutstandingCases.PanelContainer.Size = new Size(1193, 151);
            this.cpMyOutstandingCases.RootElement.ControlBounds = new Rectangle(0, 0, 150, 200);
            this.cpMyOutstandingCases.Size = new System.Drawing.Size(1195, 179);
            this.cpMyOutstandingCases.TabIndex = 0;

            // radSplitContainer2
            this.radSplitContainer2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radSplitContainer2.Controls.Add(this.splitPanel3);
            this.radSplitContainer2.Controls.Add(this.splitPanel4);
            this.radSplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.radSplitContainer2.Name = "radSplitContainer2";
            this.radSplitContainer2.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.radSplitContainer2.RootElement.MinSize = new Size(0, 0);
            this.radSplitContainer2.Size = new Size(1193, 151);
            this.radSplitContainer2.SizeInfo.RelativeRatio = new SizeF(0.66F, 0F);
            this.radSplitContainer2.SplitterWidth = 0;
            this.radSplitContainer2.TabIndex = 4;
            this.radSplitContainer2.TabStop = false;
            this.radSplitContainer2.Text = "radSplitContainer2";

            // splitPanel3
            this.splitPanel3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitPanel3.Controls.Add(this.rgMyOutstandingCases);
            this.splitPanel3.Location = new System.Drawing.Point(0, 0);
            this.splitPanel3.Name = "splitPanel3";
            this.splitPanel3.RootElement.ControlBounds = new Rectangle(0, 0, 200, 200);
            this.splitPanel3.RootElement.MinSize = new Size(0, 0);
            this.splitPanel3.Size = new Size(987, 151);
            this.splitPanel3.SizeInfo.AutoSizeScale = new SizeF(0.3275862F, 0F);
            this.splitPanel3.SizeInfo.RelativeRatio = new SizeF(0.66F, 0F);
            this.splitPanel3.SizeInfo.SplitterCorrection = new System.Drawing.Size(375, 0);
            this.splitPanel3.TabIndex = 0;
            this.splitPanel3.TabStop = false;
            this.splitPanel3.Text = "splitPanel3";

            // rgMyOutstandingCases
            this.rgMyOutstandingCases.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rgMyOutstandingCases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rgMyOutstandingCases.Location = new System.Drawing.Point(0, 0);

            // 
            // rgMyOutstandingCases.MasterTemplate
            // 
            this.rgMyOutstandingCases.MasterTemplate.AllowAddNewRow = false;
            this.rgMyOutstandingCases.MasterTemplate.AllowDeleteRow = false;
            this.rgMyOutstandingCases.MasterTemplate.AllowEditRow = false;
            this.rgMyOutstandingCases.MasterTemplate.ViewDefinition = tableViewDefinition3;
            this.rgMyOutstandingCases.Name = "rgMyOutstandingCases";
            this.rgMyOutstandingCases.RootElement.ControlBounds = new Rectangle(0, 0, 240, 150);
            this.rgMyOutstandingCases.Size = new Size(987, 151);
            this.rgMyOutstandingCases.TabIndex = 1;
            this.rgMyOutstandingCases.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.rgMyOutstandingCases_CellFormatting_1);
            this.rgMyOutstandingCases.ContextMenuOpening += new Telerik.WinControls.UI.ContextMenuOpeningEventHandler(this.rgMyOutstandingCases_ContextMenuOpening);
            this.rgMyOutstandingCases.SortChanged += new Telerik.WinControls.UI.GridViewCollectionChangedEventHandler(this.rgCases_SortChanged);

            // splitPanel4
            this.splitPanel4.BackColor = System.Drawing.Color.White;
            this.splitPanel4.Controls.Add(this.radPanelGraphMyOutstandingCases);
            this.splitPanel4.Location = new System.Drawing.Point(987, 0);
            this.splitPanel4.Name = "splitPanel4";
            this.splitPanel4.RootElement.ControlBounds = new Rectangle(987, 0, 200, 200);
            this.splitPanel4.RootElement.MinSize = new Size(0, 0);
            this.splitPanel4.Size = new Size(206, 151);
            this.splitPanel4.SizeInfo.AutoSizeScale = new SizeF(-0.3275862F, 0F);
            this.splitPanel4.SizeInfo.RelativeRatio = new SizeF(0.33F, 0F);
            this.splitPanel4.TabIndex = 1;
            this.splitPanel4.TabStop = false;
            this.splitPanel4.Text = "splitPanel4";

            // radPanelGraphMyOutstandingCases
            this.radPanelGraphMyOutstandingCases.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radPanelGraphMyOutstandingCases.Controls.Add(this.myOutstandingCasesChartView);
            this.radPanelGraphMyOutstandingCases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanelGraphMyOutstandingCases.Location = new System.Drawing.Point(0, 0);
            this.radPanelGraphMyOutstandingCases.Name = "radPanelGraphMyOutstandingCases";
            this.radPanelGraphMyOutstandingCases.RootElement.ControlBounds = new Rectangle(0, 0, 200, 100);
            this.radPanelGraphMyOutstandingCases.Size = new Size(206, 151);
            this.radPanelGraphMyOutstandingCases.TabIndex = 4;

            // myOutstandingCasesChartView
            cartesianArea1.ShowGrid = true;
            this.myOutstandingCasesChartView.AreaDesign = cartesianArea1;
            this.myOutstandingCasesChartView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myOutstandingCasesChartView.EnableCodedUITests = true;
            this.myOutstandingCasesChartView.Font = new System.Drawing.Font("Segoe UI", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.myOutstandingCasesChartView.Location = new System.Drawing.Point(0, 0);
            this.myOutstandingCasesChartView.Name = "myOutstandingCasesChartView";
            this.myOutstandingCasesChartView.ShowLegend = true;
            this.myOutstandingCasesChartView.ShowPanZoom = true;
            this.myOutstandingCasesChartView.ShowSmartLabels = true;
            this.myOutstandingCasesChartView.ShowTitle = true;
            this.myOutstandingCasesChartView.ShowToolTip = true;
            this.myOutstandingCasesChartView.ShowTrackBall = true;
            this.myOutstandingCasesChartView.Size = new Size(206, 151);
            this.myOutstandingCasesChartView.TabIndex = 0;
            this.myOutstandingCasesChartView.ContextMenuOpening += new Telerik.WinControls.UI.ChartViewContextMenuOpeningEventHandler(this.myOutstandingCasesChartView_ContextMenuOpening);
            ((RadChartElement)(this.myOutstandingCasesChartView.GetChildAt(0))).ImageAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.myOutstandingCasesChartView.GetChildAt(0).Alignment = System.Drawing.ContentAlignment.BottomLeft;
            this.myOutstandingCasesChartView.GetChildAt(0).FitToSizeMode = Telerik.WinControls.RadFitToSizeMode.FitToParentContent;

            // caseIdErrorProvider
            this.caseIdErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.caseIdErrorProvider.ContainerControl = this;

            // caseNameErrorProvider
            this.caseNameErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.caseNameErrorProvider.ContainerControl = this;

            // caseFilterErrorProvider
            this.caseFilterErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.caseFilterErrorProvider.ContainerControl = this;

            // caseBoTypeErrorProvider
            this.caseBoTypeErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.caseBoTypeErrorProvider.ContainerControl = this;

            // timer1
            this.timer1.Interval = 50;

            // toolStrip1
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tripBtnRefresh});
            this.toolStrip1.Location = new System.Drawing.Point(0, 659);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1195, 25);
            this.toolStrip1.TabIndex = 26;
            this.toolStrip1.Text = "toolStrip1";

            // tripBtnRefresh
            this.tripBtnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tripBtnRefresh.Image = ClientApp.GeneralResources.refresh;
            this.tripBtnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tripBtnRefresh.Name = "tripBtnRefresh";
            this.tripBtnRefresh.Size = new System.Drawing.Size(23, 22);
            this.tripBtnRefresh.Text = "m_Refresh";
            this.tripBtnRefresh.Click += new System.EventHandler(this.tripBtnRefresh_Click);

            // CaseManagementHomepageView
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new Size(1195, 684);
            this.Controls.Add(this.cpSearchCases);
            this.Controls.Add(this.cpUnassignedCases);
            this.Controls.Add(this.cpMyOutstandingCases);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HideOnClose = true;
            this.Name = "CaseManagementHomepageView";
            this.Text = "m_CM_Home";
            this.Activated += new System.EventHandler(this.CaseManagementHomepageView_Activated);
            this.Load += new System.EventHandler(this.CaseManagementHomepageWindow_Load);
            this.cpSearchCases.PanelContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cpSearchCases)).EndInit();
            this.cpSearchCases.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer3)).EndInit();
            this.radSplitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel5)).EndInit();
            this.splitPanel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radPanelSearchCases)).EndInit();
            this.radPanelSearchCases.ResumeLayout(false);
            this.radPanelSearchCases.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drpUpdatedBy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownListAssignedTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownListCreatedBy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownListActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownListFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxCaseName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxCaseID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBoxStatus)).EndInit();
            this.radGroupBoxStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radDateTimePickerTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDateTimePickerFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonApply)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonReset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxProject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxContract)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel6)).EndInit();
            this.splitPanel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radPanelSearchCasesResult)).EndInit();
            this.radPanelSearchCasesResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgCases.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgCases)).EndInit();
            this.cpUnassignedCases.PanelContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cpUnassignedCases)).EndInit();
            this.cpUnassignedCases.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer1)).EndInit();
            this.radSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel1)).EndInit();
            this.splitPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgUnassignedEntries.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgUnassignedEntries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel2)).EndInit();
            this.splitPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radPanelGraphUnassignedCases)).EndInit();
            this.radPanelGraphUnassignedCases.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.unassignedCasesChartView)).EndInit();
            this.cpMyOutstandingCases.PanelContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cpMyOutstandingCases)).EndInit();
            this.cpMyOutstandingCases.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer2)).EndInit();
            this.radSplitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel3)).EndInit();
            this.splitPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgMyOutstandingCases.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgMyOutstandingCases)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel4)).EndInit();
            this.splitPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radPanelGraphMyOutstandingCases)).EndInit();
            this.radPanelGraphMyOutstandingCases.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myOutstandingCasesChartView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseIdErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseNameErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseFilterErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseBoTypeErrorProvider)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
