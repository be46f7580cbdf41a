namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    partial class CaseManagementCreateCaseView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaseManagementCreateCaseView));
            this.panelMiddle = new Telerik.WinControls.UI.RadPanel();
            this.textCaseTitle = new System.Windows.Forms.TextBox();
            this.textDescription = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelRemainCharacters = new System.Windows.Forms.Label();
            this.textTargetName = new System.Windows.Forms.TextBox();
            this.labelTargetName = new System.Windows.Forms.Label();
            this.textCaseStatus = new System.Windows.Forms.TextBox();
            this.labelCaseStatus = new System.Windows.Forms.Label();
            this.textCaseType = new System.Windows.Forms.TextBox();
            this.labelCaseType = new System.Windows.Forms.Label();
            this.labelCaseTitle = new System.Windows.Forms.Label();
            this.panelBottom = new Telerik.WinControls.UI.RadPanel();
            this.buttonAddCase = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.labelTitleCaseManagementCreateCase = new Com.BelroNex.ULabel(this.components);
            this.caseTitleErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.caseDescriptionErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panelMiddle)).BeginInit();
            this.panelMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottom)).BeginInit();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.caseTitleErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseDescriptionErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMiddle
            // 
            this.panelMiddle.Controls.Add(this.textCaseTitle);
            this.panelMiddle.Controls.Add(this.textDescription);
            this.panelMiddle.Controls.Add(this.labelDescription);
            this.panelMiddle.Controls.Add(this.labelRemainCharacters);
            this.panelMiddle.Controls.Add(this.textTargetName);
            this.panelMiddle.Controls.Add(this.labelTargetName);
            this.panelMiddle.Controls.Add(this.textCaseStatus);
            this.panelMiddle.Controls.Add(this.labelCaseStatus);
            this.panelMiddle.Controls.Add(this.textCaseType);
            this.panelMiddle.Controls.Add(this.labelCaseType);
            this.panelMiddle.Controls.Add(this.labelCaseTitle);
            this.panelMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMiddle.Location = new System.Drawing.Point(0, 25);
            this.panelMiddle.Name = "panelMiddle";
            this.panelMiddle.Size = new System.Drawing.Size(647, 345);
            this.panelMiddle.TabIndex = 25;
            // 
            // textCaseTitle
            // 
            this.textCaseTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.caseTitleErrorProvider.SetIconAlignment(this.textCaseTitle, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.caseTitleErrorProvider.SetIconPadding(this.textCaseTitle, 2);
            this.textCaseTitle.Location = new System.Drawing.Point(133, 12);
            this.textCaseTitle.MaxLength = 100;
            this.textCaseTitle.Multiline = true;
            this.textCaseTitle.Name = "textCaseTitle";
            this.textCaseTitle.Size = new System.Drawing.Size(502, 20);
            this.textCaseTitle.TabIndex = 36;
            this.textCaseTitle.Text = "m_TitleFieldRequired";
            // 
            // textDescription
            // 
            this.textDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.caseDescriptionErrorProvider.SetIconAlignment(this.textDescription, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.caseDescriptionErrorProvider.SetIconPadding(this.textDescription, 2);
            this.textDescription.Location = new System.Drawing.Point(133, 153);
            this.textDescription.MaxLength = 3000;
            this.textDescription.Multiline = true;
            this.textDescription.Name = "textDescription";
            this.textDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textDescription.Size = new System.Drawing.Size(502, 151);
            this.textDescription.TabIndex = 33;
            this.textDescription.Text = "m_DescriptionFieldRequired";
            this.textDescription.Validated += new System.EventHandler(this.textDescription_Validated);
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(5, 153);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(80, 13);
            this.labelDescription.TabIndex = 34;
            this.labelDescription.Text = "m_Description";
            // 
            // labelRemainCharacters
            // 
            this.labelRemainCharacters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRemainCharacters.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.labelRemainCharacters.Location = new System.Drawing.Point(-469, 307);
            this.labelRemainCharacters.Name = "labelRemainCharacters";
            this.labelRemainCharacters.Size = new System.Drawing.Size(1104, 13);
            this.labelRemainCharacters.TabIndex = 32;
            this.labelRemainCharacters.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textTargetName
            // 
            this.textTargetName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textTargetName.Location = new System.Drawing.Point(133, 99);
            this.textTargetName.Multiline = true;
            this.textTargetName.Name = "textTargetName";
            this.textTargetName.ReadOnly = true;
            this.textTargetName.Size = new System.Drawing.Size(502, 46);
            this.textTargetName.TabIndex = 31;
            // 
            // labelTargetName
            // 
            this.labelTargetName.AutoSize = true;
            this.labelTargetName.Location = new System.Drawing.Point(5, 99);
            this.labelTargetName.Name = "labelTargetName";
            this.labelTargetName.Size = new System.Drawing.Size(82, 13);
            this.labelTargetName.TabIndex = 30;
            this.labelTargetName.Text = "m_TargetName";
            // 
            // textCaseStatus
            // 
            this.textCaseStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textCaseStatus.Location = new System.Drawing.Point(133, 71);
            this.textCaseStatus.MinimumSize = new System.Drawing.Size(250, 20);
            this.textCaseStatus.Name = "textCaseStatus";
            this.textCaseStatus.ReadOnly = true;
            this.textCaseStatus.Size = new System.Drawing.Size(250, 20);
            this.textCaseStatus.TabIndex = 29;
            // 
            // labelCaseStatus
            // 
            this.labelCaseStatus.AutoSize = true;
            this.labelCaseStatus.Location = new System.Drawing.Point(5, 71);
            this.labelCaseStatus.Name = "labelCaseStatus";
            this.labelCaseStatus.Size = new System.Drawing.Size(77, 13);
            this.labelCaseStatus.TabIndex = 28;
            this.labelCaseStatus.Text = "m_CaseStatus";
            // 
            // textCaseType
            // 
            this.textCaseType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textCaseType.Location = new System.Drawing.Point(133, 43);
            this.textCaseType.MinimumSize = new System.Drawing.Size(250, 20);
            this.textCaseType.Name = "textCaseType";
            this.textCaseType.ReadOnly = true;
            this.textCaseType.Size = new System.Drawing.Size(250, 20);
            this.textCaseType.TabIndex = 27;
            // 
            // labelCaseType
            // 
            this.labelCaseType.AutoSize = true;
            this.labelCaseType.Location = new System.Drawing.Point(5, 43);
            this.labelCaseType.Name = "labelCaseType";
            this.labelCaseType.Size = new System.Drawing.Size(68, 13);
            this.labelCaseType.TabIndex = 26;
            this.labelCaseType.Text = "m_CaseType";
            // 
            // labelCaseTitle
            // 
            this.labelCaseTitle.AutoSize = true;
            this.labelCaseTitle.Location = new System.Drawing.Point(5, 15);
            this.labelCaseTitle.Name = "labelCaseTitle";
            this.labelCaseTitle.Size = new System.Drawing.Size(66, 13);
            this.labelCaseTitle.TabIndex = 24;
            this.labelCaseTitle.Text = "m_CaseTitle";
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.buttonAddCase);
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 370);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(647, 44);
            this.panelBottom.TabIndex = 24;
            // 
            // buttonAddCase
            // 
            this.buttonAddCase.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonAddCase.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonAddCase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonAddCase.ForeColor = System.Drawing.Color.Black;
            this.buttonAddCase.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddCase.Image")));
            this.buttonAddCase.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAddCase.Location = new System.Drawing.Point(8, 9);
            this.buttonAddCase.Name = "buttonAddCase";
            this.buttonAddCase.Size = new System.Drawing.Size(85, 23);
            this.buttonAddCase.TabIndex = 21;
            this.buttonAddCase.Text = "m_AddCase";
            this.buttonAddCase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddCase.UseVisualStyleBackColor = false;
            this.buttonAddCase.Click += new System.EventHandler(this.buttonAddCase_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(560, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "m_Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // labelTitleCaseManagementCreateCase
            // 
            this.labelTitleCaseManagementCreateCase.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTitleCaseManagementCreateCase.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitleCaseManagementCreateCase.ForeColor = System.Drawing.Color.SteelBlue;
            this.labelTitleCaseManagementCreateCase.Location = new System.Drawing.Point(0, 0);
            this.labelTitleCaseManagementCreateCase.Name = "labelTitleCaseManagementCreateCase";
            this.labelTitleCaseManagementCreateCase.Size = new System.Drawing.Size(647, 25);
            this.labelTitleCaseManagementCreateCase.TabIndex = 9;
            this.labelTitleCaseManagementCreateCase.Text = "m_CaseManagement_CreateCase";
            // 
            // caseTitleErrorProvider
            // 
            this.caseTitleErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.caseTitleErrorProvider.ContainerControl = this;
            // 
            // caseDescriptionErrorProvider
            // 
            this.caseDescriptionErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.caseDescriptionErrorProvider.ContainerControl = this;
            // 
            // CaseManagementCreateCaseView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(647, 414);
            this.Controls.Add(this.panelMiddle);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.labelTitleCaseManagementCreateCase);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CaseManagementCreateCaseView";
            this.Text = "m_CaseManagement_CreateCase";
            this.Load += new System.EventHandler(this.CaseManagementCreateCaseView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelMiddle)).EndInit();
            this.panelMiddle.ResumeLayout(false);
            this.panelMiddle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottom)).EndInit();
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.caseTitleErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseDescriptionErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Com.BelroNex.ULabel labelTitleCaseManagementCreateCase;
        private System.Windows.Forms.Button btnCancel;
        [Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Attributes.CmAuthorization(new string[] { "CREATE" }, "Enabled", false)]
        private System.Windows.Forms.Button buttonAddCase;
        private Telerik.WinControls.UI.RadPanel panelBottom;
        private Telerik.WinControls.UI.RadPanel panelMiddle;
        private System.Windows.Forms.TextBox textDescription;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelRemainCharacters;
        private System.Windows.Forms.TextBox textTargetName;
        private System.Windows.Forms.Label labelTargetName;
        private System.Windows.Forms.TextBox textCaseStatus;
        private System.Windows.Forms.Label labelCaseStatus;
        private System.Windows.Forms.TextBox textCaseType;
        private System.Windows.Forms.Label labelCaseType;
        private System.Windows.Forms.Label labelCaseTitle;
        private System.Windows.Forms.TextBox textCaseTitle;
        private System.Windows.Forms.ErrorProvider caseTitleErrorProvider;
        private System.Windows.Forms.ErrorProvider caseDescriptionErrorProvider;
    }
}
