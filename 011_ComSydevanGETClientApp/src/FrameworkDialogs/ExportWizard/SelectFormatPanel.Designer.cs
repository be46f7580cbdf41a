namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.ExportWizard {
    partial class SelectFormatPanel {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.textPath = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.pgPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.comboExportFormats = new System.Windows.Forms.ComboBox();
            this.comboExportTypes = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.uLabel1 = new Com.BelroNex.ULabel(this.components);
            this.uLabel2 = new Com.BelroNex.ULabel(this.components);
            this.uLabel3 = new Com.BelroNex.ULabel(this.components);
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
            panel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(3, 53);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(106, 16);
            label2.TabIndex = 9;
            label2.Text = "m_ReportTypes";
            // 
            // panel2
            // 
            panel2.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(panel2, 3);
            panel2.Controls.Add(this.textPath);
            panel2.Controls.Add(this.btnBrowse);
            panel2.Location = new System.Drawing.Point(3, 111);
            panel2.Name = "panel1";
            panel2.Size = new System.Drawing.Size(429, 26);
            panel2.TabIndex = 7;
            // 
            // textPath
            // 
            this.textPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textPath.AutoEllipsis = true;
            this.textPath.BackColor = System.Drawing.SystemColors.Window;
            this.textPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textPath.Location = new System.Drawing.Point(3, 1);
            this.textPath.Name = "textPath";
            this.textPath.Size = new System.Drawing.Size(392, 23);
            this.textPath.TabIndex = 7;
            this.textPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnBrowse.Image = GeneralResources.kpicat1;
            this.btnBrowse.Location = new System.Drawing.Point(401, 0);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(25, 25);
            this.btnBrowse.TabIndex = 6;
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // pgPanel
            // 
            this.pgPanel.AutoScroll = true;
            this.pgPanel.AutoSize = true;
            this.pgPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pgPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgPanel.Location = new System.Drawing.Point(0, 140);
            this.pgPanel.Name = "pgPanel";
            this.pgPanel.Padding = new System.Windows.Forms.Padding(8);
            this.pgPanel.Size = new System.Drawing.Size(435, 180);
            this.pgPanel.TabIndex = 15;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 16);
            this.label1.TabIndex = 7;
            this.label1.Text = "m_RegisteredExporters";
            // 
            // comboExportFormats
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.comboExportFormats, 2);
            this.comboExportFormats.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboExportFormats.FormattingEnabled = true;
            this.comboExportFormats.ItemHeight = 16;
            this.comboExportFormats.Location = new System.Drawing.Point(159, 19);
            this.comboExportFormats.Name = "comboExportFormats";
            this.comboExportFormats.Size = new System.Drawing.Size(218, 24);
            this.comboExportFormats.Sorted = true;
            this.comboExportFormats.TabIndex = 8;
            this.comboExportFormats.SelectionChangeCommitted += new System.EventHandler(this.comboExportFormats_SelectionChangeCommitted);
            // 
            // comboExportTypes
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.comboExportTypes, 2);
            this.comboExportTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboExportTypes.FormattingEnabled = true;
            this.comboExportTypes.Location = new System.Drawing.Point(159, 49);
            this.comboExportTypes.Name = "comboExportTypes";
            this.comboExportTypes.Size = new System.Drawing.Size(218, 24);
            this.comboExportTypes.TabIndex = 10;
            this.comboExportTypes.SelectionChangeCommitted += new System.EventHandler(this.comboExportTypes_SelectionChangeCommitted);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.uLabel1, 0, 5);
            this.tableLayoutPanel1.Controls.Add(panel2, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.uLabel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.comboExportFormats, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.comboExportTypes, 1, 2);
            this.tableLayoutPanel1.Controls.Add(label2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.uLabel3, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(435, 140);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // uLabel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.uLabel1, 3);
            this.uLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uLabel1.Location = new System.Drawing.Point(3, 92);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(589, 16);
            this.uLabel1.TabIndex = 15;
            this.uLabel1.Text = "m_Parameters";
            // 
            // uLabel2
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.uLabel2, 3);
            this.uLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uLabel2.Location = new System.Drawing.Point(3, 0);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(589, 16);
            this.uLabel2.TabIndex = 2;
            this.uLabel2.Text = "m_ExportDocumentFormat";
            // 
            // uLabel3
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.uLabel3, 3);
            this.uLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uLabel3.Location = new System.Drawing.Point(3, 76);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new System.Drawing.Size(589, 16);
            this.uLabel3.TabIndex = 4;
            this.uLabel3.Text = "m_ExportLocation";
            // 
            // SelectFormatPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.pgPanel);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SelectFormatPanel";
            this.Size = new System.Drawing.Size(435, 320);
            this.Load += new System.EventHandler(this.SelectFormatPanel_Load);
            panel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Com.BelroNex.ULabel uLabel2;
        private Com.BelroNex.ULabel uLabel3;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboExportFormats;
        private System.Windows.Forms.ComboBox comboExportTypes;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Com.BelroNex.ULabel uLabel1;
        private System.Windows.Forms.Panel pgPanel;
        private System.Windows.Forms.Label textPath;
    }
}
