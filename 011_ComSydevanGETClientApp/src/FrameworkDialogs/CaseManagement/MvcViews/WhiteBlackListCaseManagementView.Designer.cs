namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews
{
    partial class WhiteBlackListCaseManagementView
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uLabel1 = new Com.BelroNex.ULabel(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnClosingCase = new System.Windows.Forms.Button();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.rdBlackListed = new Telerik.WinControls.UI.RadRadioButton();
            this.rdWhiteListed = new Telerik.WinControls.UI.RadRadioButton();
            this.radGroupBox2 = new Telerik.WinControls.UI.RadGroupBox();
            this.rdClosintACaseDescription = new Telerik.WinControls.UI.RadTextBox();
            this.txtCaseConclusionErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.chkGroupErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdBlackListed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdWhiteListed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox2)).BeginInit();
            this.radGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdClosintACaseDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCaseConclusionErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // uLabel1
            // 
            this.uLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uLabel1.ForeColor = System.Drawing.Color.SteelBlue;
            this.uLabel1.Location = new System.Drawing.Point(15, 9);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(478, 19);
            this.uLabel1.TabIndex = 8;
            this.uLabel1.Text = "m_closingProposal";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(15, 241);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "m_cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnClosingCase
            // 
            this.btnClosingCase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClosingCase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClosingCase.Location = new System.Drawing.Point(418, 241);
            this.btnClosingCase.Name = "btnClosingCase";
            this.btnClosingCase.Size = new System.Drawing.Size(75, 23);
            this.btnClosingCase.TabIndex = 10;
            this.btnClosingCase.Text = "m_ok";
            this.btnClosingCase.UseVisualStyleBackColor = true;
            this.btnClosingCase.Click += new System.EventHandler(this.btnClosingCase_Click);
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radGroupBox1.Controls.Add(this.rdBlackListed);
            this.radGroupBox1.Controls.Add(this.rdWhiteListed);
            this.radGroupBox1.HeaderText = "m_closingMode";
            this.radGroupBox1.Location = new System.Drawing.Point(15, 175);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.RootElement.ControlBounds = new System.Drawing.Rectangle(15, 175, 200, 100);
            this.radGroupBox1.Size = new System.Drawing.Size(478, 53);
            this.radGroupBox1.TabIndex = 11;
            this.radGroupBox1.Text = "m_closingMode";
            // 
            // rdBlackListed
            // 
            this.rdBlackListed.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rdBlackListed.Location = new System.Drawing.Point(225, 21);
            this.rdBlackListed.Name = "rdBlackListed";
            this.rdBlackListed.RootElement.ControlBounds = new System.Drawing.Rectangle(172, 21, 110, 18);
            this.rdBlackListed.RootElement.StretchHorizontally = true;
            this.rdBlackListed.RootElement.StretchVertically = true;
            this.rdBlackListed.Size = new System.Drawing.Size(143, 18);
            this.rdBlackListed.TabIndex = 12;
            this.rdBlackListed.Text = "m_blacklisted";
            // 
            // rdWhiteListed
            // 
            this.rdWhiteListed.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rdWhiteListed.Location = new System.Drawing.Point(14, 21);
            this.rdWhiteListed.Name = "rdWhiteListed";
            this.rdWhiteListed.RootElement.ControlBounds = new System.Drawing.Rectangle(14, 21, 110, 18);
            this.rdWhiteListed.RootElement.StretchHorizontally = true;
            this.rdWhiteListed.RootElement.StretchVertically = true;
            this.rdWhiteListed.Size = new System.Drawing.Size(143, 18);
            this.rdWhiteListed.TabIndex = 0;
            this.rdWhiteListed.Text = "m_whitelisted";
            // 
            // radGroupBox2
            // 
            this.radGroupBox2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radGroupBox2.Controls.Add(this.rdClosintACaseDescription);
            this.radGroupBox2.HeaderText = "m_reason";
            this.chkGroupErrorProvider.SetIconAlignment(this.radGroupBox2, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.chkGroupErrorProvider.SetIconPadding(this.radGroupBox2, 2);
            this.radGroupBox2.Location = new System.Drawing.Point(15, 41);
            this.radGroupBox2.Name = "radGroupBox2";
            this.radGroupBox2.RootElement.ControlBounds = new System.Drawing.Rectangle(15, 41, 200, 100);
            this.radGroupBox2.Size = new System.Drawing.Size(478, 128);
            this.radGroupBox2.TabIndex = 12;
            this.radGroupBox2.Text = "m_reason";
            // 
            // rdClosintACaseDescription
            // 
            this.rdClosintACaseDescription.AcceptsReturn = true;
            this.rdClosintACaseDescription.AcceptsTab = true;
            this.rdClosintACaseDescription.AutoSize = false;
            this.rdClosintACaseDescription.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtCaseConclusionErrorProvider.SetIconAlignment(this.rdClosintACaseDescription, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.txtCaseConclusionErrorProvider.SetIconPadding(this.rdClosintACaseDescription, 2);
            this.rdClosintACaseDescription.Location = new System.Drawing.Point(5, 19);
            this.rdClosintACaseDescription.Multiline = true;
            this.rdClosintACaseDescription.Name = "rdClosintACaseDescription";
            this.rdClosintACaseDescription.RootElement.ControlBounds = new System.Drawing.Rectangle(5, 19, 100, 20);
            this.rdClosintACaseDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.rdClosintACaseDescription.Size = new System.Drawing.Size(473, 107);
            this.rdClosintACaseDescription.TabIndex = 0;
            // 
            // txtCaseConclusionErrorProvider
            // 
            this.txtCaseConclusionErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.txtCaseConclusionErrorProvider.ContainerControl = this;
            // 
            // chkGroupErrorProvider
            // 
            this.chkGroupErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.chkGroupErrorProvider.ContainerControl = this;
            // 
            // WhiteBlackListCaseManagementView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(521, 276);
            this.Controls.Add(this.radGroupBox2);
            this.Controls.Add(this.radGroupBox1);
            this.Controls.Add(this.btnClosingCase);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.uLabel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WhiteBlackListCaseManagementView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "m_cmblackWhiteWindow";
            this.Load += new System.EventHandler(this.WhiteBlackListCaseManagementView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdBlackListed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdWhiteListed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox2)).EndInit();
            this.radGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdClosintACaseDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCaseConclusionErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        private Com.BelroNex.ULabel uLabel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnClosingCase;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        private Telerik.WinControls.UI.RadRadioButton rdBlackListed;
        private Telerik.WinControls.UI.RadRadioButton rdWhiteListed;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox2;
        private Telerik.WinControls.UI.RadTextBox rdClosintACaseDescription;
        private System.Windows.Forms.ErrorProvider txtCaseConclusionErrorProvider;
        private System.Windows.Forms.ErrorProvider chkGroupErrorProvider;
    }
}
