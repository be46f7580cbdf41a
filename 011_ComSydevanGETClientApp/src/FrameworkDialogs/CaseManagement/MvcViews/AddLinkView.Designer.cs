namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews
{
    partial class AddLinkView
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
            this.panel1 = new Telerik.WinControls.UI.RadPanel();
            this.lblRemainingChars = new System.Windows.Forms.Label();
            this.lblRemCharsTwo = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.uLblLinkTitle = new Com.BelroNex.ULabel(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblLinkDesc = new Telerik.WinControls.UI.RadLabel();
            this.lblLink = new Telerik.WinControls.UI.RadLabel();
            this.txtLinkDesc = new Telerik.WinControls.UI.RadTextBox();
            this.txtLink = new Telerik.WinControls.UI.RadTextBox();
            this.txtLinkErr = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtLinkDescErr = new System.Windows.Forms.ErrorProvider(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblLinkDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLinkDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLinkErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLinkDescErr)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblRemainingChars);
            this.panel1.Controls.Add(this.lblRemCharsTwo);
            this.panel1.Controls.Add(this.btnBrowse);
            this.panel1.Controls.Add(this.uLblLinkTitle);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.lblLinkDesc);
            this.panel1.Controls.Add(this.lblLink);
            this.panel1.Controls.Add(this.txtLinkDesc);
            this.panel1.Controls.Add(this.txtLink);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLinkErr.SetIconAlignment(this.panel1, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.txtLinkDescErr.SetIconAlignment(this.panel1, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(542, 324);
            this.panel1.TabIndex = 0;
            // 
            // lblRemainingChars
            // 
            this.lblRemainingChars.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRemainingChars.BackColor = System.Drawing.Color.Transparent;
            this.lblRemainingChars.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.lblRemainingChars.Location = new System.Drawing.Point(226, 128);
            this.lblRemainingChars.Name = "lblRemainingChars";
            this.lblRemainingChars.Size = new System.Drawing.Size(299, 21);
            this.lblRemainingChars.TabIndex = 33;
            this.lblRemainingChars.Text = "lbl2";
            this.lblRemainingChars.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblRemCharsTwo
            // 
            this.lblRemCharsTwo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRemCharsTwo.BackColor = System.Drawing.Color.Transparent;
            this.lblRemCharsTwo.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.txtLinkDescErr.SetIconAlignment(this.lblRemCharsTwo, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.txtLinkErr.SetIconAlignment(this.lblRemCharsTwo, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.txtLinkDescErr.SetIconPadding(this.lblRemCharsTwo, 2);
            this.txtLinkErr.SetIconPadding(this.lblRemCharsTwo, 2);
            this.lblRemCharsTwo.Location = new System.Drawing.Point(223, 43);
            this.lblRemCharsTwo.Name = "lblRemCharsTwo";
            this.lblRemCharsTwo.Size = new System.Drawing.Size(301, 18);
            this.lblRemCharsTwo.TabIndex = 36;
            this.lblRemCharsTwo.Text = "lbl3";
            this.lblRemCharsTwo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(96, 284);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 10;
            this.btnBrowse.Text = "m_browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // uLblLinkTitle
            // 
            this.uLblLinkTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uLblLinkTitle.ForeColor = System.Drawing.Color.SteelBlue;
            this.uLblLinkTitle.Location = new System.Drawing.Point(15, 10);
            this.uLblLinkTitle.Name = "uLblLinkTitle";
            this.uLblLinkTitle.Size = new System.Drawing.Size(510, 19);
            this.uLblLinkTitle.TabIndex = 9;
            this.uLblLinkTitle.Text = "m_addLinkTitle";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(451, 284);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "m_cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(15, 284);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "m_ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblLinkDesc
            // 
            this.lblLinkDesc.Location = new System.Drawing.Point(15, 131);
            this.lblLinkDesc.Name = "lblLinkDesc";
            this.lblLinkDesc.Size = new System.Drawing.Size(60, 18);
            this.lblLinkDesc.TabIndex = 2;
            this.lblLinkDesc.Text = "mLinkDesc";
            // 
            // lblLink
            // 
            this.lblLink.Location = new System.Drawing.Point(15, 43);
            this.lblLink.Name = "lblLink";
            this.lblLink.Size = new System.Drawing.Size(36, 18);
            this.lblLink.TabIndex = 0;
            this.lblLink.Text = "mLink";
            // 
            // txtLinkDesc
            // 
            this.txtLinkDesc.AcceptsReturn = true;
            this.txtLinkDesc.AcceptsTab = true;
            this.txtLinkDesc.AutoSize = false;
            this.txtLinkDesc.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.txtLinkErr.SetIconAlignment(this.txtLinkDesc, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.txtLinkDescErr.SetIconAlignment(this.txtLinkDesc, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.txtLinkDesc.Location = new System.Drawing.Point(15, 152);
            this.txtLinkDesc.MaxLength = 3000;
            this.txtLinkDesc.Multiline = true;
            this.txtLinkDesc.Name = "txtLinkDesc";
            this.txtLinkDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLinkDesc.Size = new System.Drawing.Size(511, 114);
            this.txtLinkDesc.TabIndex = 3;
            this.txtLinkDesc.TextChanged += new System.EventHandler(this.txtLinkDesc_TextChanged);
            // 
            // txtLink
            // 
            this.txtLink.AcceptsReturn = true;
            this.txtLink.AcceptsTab = true;
            this.txtLink.AutoSize = false;
            this.txtLinkErr.SetIconAlignment(this.txtLink, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.txtLinkDescErr.SetIconAlignment(this.txtLink, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.txtLink.Location = new System.Drawing.Point(15, 64);
            this.txtLink.MaxLength = 300;
            this.txtLink.Multiline = true;
            this.txtLink.Name = "txtLink";
            this.txtLink.RootElement.AutoToolTip = true;
            this.txtLink.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLink.Size = new System.Drawing.Size(511, 58);
            this.txtLink.TabIndex = 1;
            this.txtLink.TextChanged += new System.EventHandler(this.txtLink_TextChanged);
            // 
            // txtLinkErr
            // 
            this.txtLinkErr.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.txtLinkErr.ContainerControl = this;
            // 
            // txtLinkDescErr
            // 
            this.txtLinkDescErr.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.txtLinkDescErr.ContainerControl = this;
            // 
            // AddLinkView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(542, 324);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddLinkView";
            this.Text = "AddLinkView";
            this.Load += new System.EventHandler(this.AddLinkView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblLinkDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLinkDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLinkErr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLinkDescErr)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadPanel panel1;
        private Telerik.WinControls.UI.RadTextBox txtLinkDesc;
        private Telerik.WinControls.UI.RadLabel lblLinkDesc;
        private Telerik.WinControls.UI.RadTextBox txtLink;
        private Telerik.WinControls.UI.RadLabel lblLink;
        private System.Windows.Forms.ErrorProvider txtLinkErr;
        private System.Windows.Forms.ErrorProvider txtLinkDescErr;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private Com.BelroNex.ULabel uLblLinkTitle;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label lblRemainingChars;
        private System.Windows.Forms.Label lblRemCharsTwo;
    }
}
