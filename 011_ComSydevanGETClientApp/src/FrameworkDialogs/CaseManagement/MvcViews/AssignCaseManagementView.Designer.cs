namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews
{
    partial class AssignCaseManagementView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.rdAssignGroup = new Telerik.WinControls.UI.RadGroupBox();
            this.rgvUserList = new Telerik.WinControls.UI.RadGridView();
            this.btnAssign = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.titlePopup = new Com.BelroNex.ULabel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.rdAssignGroup)).BeginInit();
            this.rdAssignGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgvUserList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvUserList.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // rdAssignGroup
            // 
            this.rdAssignGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.rdAssignGroup.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rdAssignGroup.Controls.Add(this.rgvUserList);
            this.rdAssignGroup.HeaderText = "rdAssignGroup";
            this.rdAssignGroup.Location = new System.Drawing.Point(15, 41);
            this.rdAssignGroup.Name = "rdAssignGroup";
            this.rdAssignGroup.RootElement.ControlBounds = new System.Drawing.Rectangle(15, 41, 200, 100);
            this.rdAssignGroup.Size = new System.Drawing.Size(483, 275);
            this.rdAssignGroup.TabIndex = 20;
            this.rdAssignGroup.Text = "rdAssignGroup";
            // 
            // rgvUserList
            // 
            this.rgvUserList.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rgvUserList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rgvUserList.Location = new System.Drawing.Point(2, 18);
            this.rgvUserList.MasterTemplate.AllowAddNewRow = false;
            this.rgvUserList.MasterTemplate.AllowDeleteRow = false;
            this.rgvUserList.MasterTemplate.AllowEditRow = false;
            this.rgvUserList.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.rgvUserList.Name = "rgvUserList";
            this.rgvUserList.ReadOnly = true;
            this.rgvUserList.RootElement.ControlBounds = new System.Drawing.Rectangle(2, 18, 240, 150);
            this.rgvUserList.Size = new System.Drawing.Size(479, 255);
            this.rgvUserList.TabIndex = 0;
            this.rgvUserList.Text = "radGridView1";
            // 
            // btnAssign
            // 
            this.btnAssign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAssign.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAssign.Location = new System.Drawing.Point(423, 344);
            this.btnAssign.Name = "btnAssign";
            this.btnAssign.Size = new System.Drawing.Size(75, 23);
            this.btnAssign.TabIndex = 19;
            this.btnAssign.Text = "m_ok";
            this.btnAssign.UseVisualStyleBackColor = true;
            this.btnAssign.Click += new System.EventHandler(this.btnAssign_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(20, 344);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "m_cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // titlePopup
            // 
            this.titlePopup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titlePopup.ForeColor = System.Drawing.Color.SteelBlue;
            this.titlePopup.Location = new System.Drawing.Point(15, 9);
            this.titlePopup.Name = "titlePopup";
            this.titlePopup.Size = new System.Drawing.Size(483, 18);
            this.titlePopup.TabIndex = 17;
            this.titlePopup.Text = "m_assigncase";
            // 
            // AssignCaseManagementView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(522, 379);
            this.Controls.Add(this.rdAssignGroup);
            this.Controls.Add(this.btnAssign);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.titlePopup);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AssignCaseManagementView";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "m_cmassign";
            ((System.ComponentModel.ISupportInitialize)(this.rdAssignGroup)).EndInit();
            this.rdAssignGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgvUserList.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvUserList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadGroupBox rdAssignGroup;
        private System.Windows.Forms.Button btnAssign;
        private System.Windows.Forms.Button btnCancel;
        private Com.BelroNex.ULabel titlePopup;
        private Telerik.WinControls.UI.RadGridView rgvUserList;
    }
}
