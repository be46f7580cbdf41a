namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Settings
{
	partial class ColumnDashboardSettingsPanel
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox listActiveProperties;
        private System.Windows.Forms.Button btnMakeActive;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Button btnMoveUp;
        private Com.Sydevan.GET.ClientApp.Controls.PropertyTreeControl treeProperties;
        private System.Windows.Forms.Button btnRemoveProperty;
        private System.Windows.Forms.TableLayoutPanel tlMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Com.BelroNex.ULabel ulCustomize;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cbTargetDashboard;
        private System.Windows.Forms.Button btnSwitchPosition;
        private System.Windows.Forms.Label label1;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ulCustomize = new Com.BelroNex.ULabel( this.components );
            this.listActiveProperties = new System.Windows.Forms.ListBox();
            this.btnMakeActive = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.treeProperties = new Com.Sydevan.GET.ClientApp.Controls.PropertyTreeControl();
            this.btnRemoveProperty = new System.Windows.Forms.Button();
            this.tlMain = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSwitchPosition = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.cbTargetDashboard = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            this.tlMain.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point( 3, 27 );
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size( 91, 13 );
            label2.TabIndex = 2;
            label2.Text = "m_ActiveColumns";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point( 248, 32 );
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size( 99, 13 );
            label3.TabIndex = 7;
            label3.Text = "m_InactiveColumns";
            // 
            // ulCustomize
            // 
            this.tlMain.SetColumnSpan( this.ulCustomize, 3 );
            this.ulCustomize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ulCustomize.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.ulCustomize.Location = new System.Drawing.Point( 3, 0 );
            this.ulCustomize.Name = "ulCustomize";
            this.ulCustomize.Size = new System.Drawing.Size( 459, 16 );
            this.ulCustomize.TabIndex = 4;
            this.ulCustomize.Text = "m_DashboardColumns";
            // 
            // listActiveProperties
            // 
            this.listActiveProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listActiveProperties.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listActiveProperties.FormattingEnabled = true;
            this.listActiveProperties.ItemHeight = 15;
            this.listActiveProperties.Location = new System.Drawing.Point( 3, 43 );
            this.listActiveProperties.Name = "listActiveProperties";
            this.listActiveProperties.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listActiveProperties.Size = new System.Drawing.Size( 214, 229 );
            this.listActiveProperties.TabIndex = 5;
            this.listActiveProperties.DrawItem += new System.Windows.Forms.DrawItemEventHandler( this.listActiveProperties_DrawItem );
            this.listActiveProperties.SelectedIndexChanged += new System.EventHandler( this.listActiveProperties_SelectedIndexChanged );
            // 
            // btnMakeActive
            // 
            this.btnMakeActive.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMakeActive.Image = GeneralResources.item_left;
            this.btnMakeActive.Location = new System.Drawing.Point( 0, 43 );
            this.btnMakeActive.Margin = new System.Windows.Forms.Padding( 3, 10, 3, 3 );
            this.btnMakeActive.Name = "btnMakeActive";
            this.btnMakeActive.Size = new System.Drawing.Size( 25, 25 );
            this.btnMakeActive.TabIndex = 8;
            this.btnMakeActive.UseVisualStyleBackColor = true;
            this.btnMakeActive.Click += new System.EventHandler( this.TransferPropertyToActive );
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMoveUp.Image = GeneralResources.item_up;
            this.btnMoveUp.Location = new System.Drawing.Point( 0, 71 );
            this.btnMoveUp.Margin = new System.Windows.Forms.Padding( 0 );
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size( 25, 38 );
            this.btnMoveUp.TabIndex = 11;
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler( this.btnMoveUp_Click );
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMoveDown.Image = GeneralResources.item_down;
            this.btnMoveDown.Location = new System.Drawing.Point( 0, 112 );
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size( 25, 38 );
            this.btnMoveDown.TabIndex = 10;
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler( this.btnMoveDown_Click );
            // 
            // treeProperties
            // 
            this.treeProperties.Definition = null;
            this.treeProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeProperties.ExclusionRegEx = "[A-Za-z0-9_]+_XML\\b";
            this.treeProperties.Location = new System.Drawing.Point( 248, 48 );
            this.treeProperties.Name = "treeProperties";
            this.treeProperties.OlnyTheseProperties = null;
            this.treeProperties.PropertiesVisibility = Com.Sydevan.GET.BusinessLayer.Dictionary.VisibilityEnum.All;
            this.treeProperties.SelectedProperty = null;
            this.treeProperties.Size = new System.Drawing.Size( 214, 269 );
            this.treeProperties.TabIndex = 12;
            this.treeProperties.TypeDefinitionFilter = null;
            this.treeProperties.UseCheckBoxes = false;
            this.treeProperties.evtPropertyDoubleClicked += new System.EventHandler<Com.Sydevan.GET.ClientApp.Controls.PropertyTreeControl.PropertyEventArgs>( this.treeProperties_evtPropertyDoubleClicked );
            this.treeProperties.evtPropertySelected += new System.EventHandler<Com.Sydevan.GET.ClientApp.Controls.PropertyTreeControl.PropertyEventArgs>( this.treeProperties_evtPropertySelected );
            // 
            // btnRemoveProperty
            // 
            this.btnRemoveProperty.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnRemoveProperty.Image = GeneralResources.delete;
            this.btnRemoveProperty.Location = new System.Drawing.Point( 0, 240 );
            this.btnRemoveProperty.Margin = new System.Windows.Forms.Padding( 3, 3, 3, 10 );
            this.btnRemoveProperty.Name = "btnRemoveProperty";
            this.btnRemoveProperty.Size = new System.Drawing.Size( 25, 25 );
            this.btnRemoveProperty.TabIndex = 13;
            this.btnRemoveProperty.UseVisualStyleBackColor = true;
            this.btnRemoveProperty.Click += new System.EventHandler( this.RemovePropertyFromActiveList );
            // 
            // tlMain
            // 
            this.tlMain.AutoSize = true;
            this.tlMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlMain.ColumnCount = 3;
            this.tlMain.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 50F ) );
            this.tlMain.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 25F ) );
            this.tlMain.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 50F ) );
            this.tlMain.Controls.Add( this.ulCustomize, 0, 0 );
            this.tlMain.Controls.Add( this.panel1, 1, 4 );
            this.tlMain.Controls.Add( label3, 2, 3 );
            this.tlMain.Controls.Add( this.treeProperties, 2, 4 );
            this.tlMain.Controls.Add( this.tableLayoutPanel2, 0, 4 );
            this.tlMain.Controls.Add( this.label1, 0, 3 );
            this.tlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlMain.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tlMain.Location = new System.Drawing.Point( 0, 0 );
            this.tlMain.Name = "tlMain";
            this.tlMain.RowCount = 5;
            this.tlMain.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 16F ) );
            this.tlMain.RowStyles.Add( new System.Windows.Forms.RowStyle() );
            this.tlMain.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 16F ) );
            this.tlMain.RowStyles.Add( new System.Windows.Forms.RowStyle() );
            this.tlMain.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
            this.tlMain.Size = new System.Drawing.Size( 465, 320 );
            this.tlMain.TabIndex = 17;
            // 
            // panel1
            // 
            this.panel1.Controls.Add( this.btnSwitchPosition );
            this.panel1.Controls.Add( this.btnRemoveProperty );
            this.panel1.Controls.Add( this.btnMoveDown );
            this.panel1.Controls.Add( this.btnMoveUp );
            this.panel1.Controls.Add( this.btnMakeActive );
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point( 220, 45 );
            this.panel1.Margin = new System.Windows.Forms.Padding( 0 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size( 25, 275 );
            this.panel1.TabIndex = 14;
            // 
            // btnSwitchPosition
            // 
            this.btnSwitchPosition.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnSwitchPosition.Image = GeneralResources.requery;
            this.btnSwitchPosition.Location = new System.Drawing.Point( 0, 154 );
            this.btnSwitchPosition.Margin = new System.Windows.Forms.Padding( 3, 10, 3, 3 );
            this.btnSwitchPosition.Name = "btnSwitchPosition";
            this.btnSwitchPosition.Size = new System.Drawing.Size( 25, 25 );
            this.btnSwitchPosition.TabIndex = 14;
            this.btnSwitchPosition.UseVisualStyleBackColor = true;
            this.btnSwitchPosition.Click += new System.EventHandler( this.btnSwitchPosition_Click );
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
            this.tableLayoutPanel2.Controls.Add( this.listActiveProperties, 0, 2 );
            this.tableLayoutPanel2.Controls.Add( this.cbTargetDashboard, 0, 0 );
            this.tableLayoutPanel2.Controls.Add( label2, 0, 1 );
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel2.Location = new System.Drawing.Point( 0, 45 );
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding( 0 );
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add( new System.Windows.Forms.RowStyle() );
            this.tableLayoutPanel2.RowStyles.Add( new System.Windows.Forms.RowStyle() );
            this.tableLayoutPanel2.RowStyles.Add( new System.Windows.Forms.RowStyle() );
            this.tableLayoutPanel2.Size = new System.Drawing.Size( 220, 275 );
            this.tableLayoutPanel2.TabIndex = 18;
            // 
            // cbTargetDashboard
            // 
            this.cbTargetDashboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbTargetDashboard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTargetDashboard.FormattingEnabled = true;
            this.cbTargetDashboard.Location = new System.Drawing.Point( 3, 3 );
            this.cbTargetDashboard.Name = "cbTargetDashboard";
            this.cbTargetDashboard.Size = new System.Drawing.Size( 214, 21 );
            this.cbTargetDashboard.TabIndex = 19;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 3, 32 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 103, 13 );
            this.label1.TabIndex = 19;
            this.label1.Text = "m_SelectDashboard";
            // 
            // ColumnDashboardSettingsPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add( this.tlMain );
            this.Name = "ColumnDashboardSettingsPanel";
            this.VisibleChanged += new System.EventHandler( this.ColumnDashboardSettingsPanel_VisibleChanged );
            this.Leave += new System.EventHandler( this.FocusLost );
            this.tlMain.ResumeLayout( false );
            this.tlMain.PerformLayout();
            this.panel1.ResumeLayout( false );
            this.tableLayoutPanel2.ResumeLayout( false );
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();
        }
	}
}
