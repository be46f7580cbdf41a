namespace Com.Sydevan.GET.ClientApp.Windows.UploadXML
{
    partial class UploadTransferXMLWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UploadTransferXMLWindow));
            this.openFileDialogXml = new System.Windows.Forms.OpenFileDialog();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dgViewTransfer = new System.Windows.Forms.DataGridView();
            this.FileID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OPID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UploadDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TransferStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TransferDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DeleteDetails = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStripTransfer = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelTransfer = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.uLabel1 = new Com.BelroNex.ULabel(this.components);
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewTransfer)).BeginInit();
            this.statusStripTransfer.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dgViewTransfer);
            this.panel2.Controls.Add(this.statusStripTransfer);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(8, 30);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 8, 0, 8);
            this.panel2.Size = new System.Drawing.Size(1079, 401);
            this.panel2.TabIndex = 9;
            // 
            // dgViewTransfer
            // 
            this.dgViewTransfer.AllowUserToAddRows = false;
            this.dgViewTransfer.AllowUserToDeleteRows = false;
            this.dgViewTransfer.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(245, 250, 255);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(186, 206, 232);
            this.dgViewTransfer.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgViewTransfer.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgViewTransfer.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgViewTransfer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgViewTransfer.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgViewTransfer.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dgViewTransfer.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgViewTransfer.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FileID,
            this.FileName,
            this.OPID,
            this.UploadDate,
            this.TransferStatus,
            this.TransferDate,
            this.FileDescription,
            this.UserName,
            this.DeleteDetails});
            this.dgViewTransfer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgViewTransfer.Location = new System.Drawing.Point(0, 8);
            this.dgViewTransfer.MultiSelect = false;
            this.dgViewTransfer.Name = "dgViewTransfer";
            this.dgViewTransfer.ReadOnly = true;
            this.dgViewTransfer.RowHeadersVisible = false;
            this.dgViewTransfer.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightSteelBlue;
            this.dgViewTransfer.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgViewTransfer.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.dgViewTransfer.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgViewTransfer.ShowEditingIcon = false;
            this.dgViewTransfer.Size = new System.Drawing.Size(1079, 363);
            this.dgViewTransfer.TabIndex = 3;
            this.dgViewTransfer.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewTransfer_CellContentClick);
            this.dgViewTransfer.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewTransfer_CellContentDoubleClick);
            this.dgViewTransfer.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgViewTransfer_CellFormatting);
            this.dgViewTransfer.SelectionChanged += new System.EventHandler(this.dgViewTransfer_SelectionChanged);
            this.dgViewTransfer.Sorted += new System.EventHandler(this.dgViewTransfer_Sorted);
            // 
            // FileID
            // 
            this.FileID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.FileID.DataPropertyName = "ID";
            this.FileID.HeaderText = "m_FileID";
            this.FileID.Name = "FileID";
            this.FileID.ReadOnly = true;
            this.FileID.Width = 71;
            // 
            // FileName
            // 
            this.FileName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.FileName.DataPropertyName = "FileName";
            this.FileName.FillWeight = 300F;
            this.FileName.HeaderText = "m_FileName";
            this.FileName.Name = "FileName";
            this.FileName.ReadOnly = true;
            this.FileName.ToolTipText = "m_tt_FileName";
            this.FileName.Width = 200;
            // 
            // OPID
            // 
            this.OPID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.OPID.DataPropertyName = "OpID";
            this.OPID.HeaderText = "m_LinkedOPID";
            this.OPID.Name = "OPID";
            this.OPID.ReadOnly = true;
            this.OPID.Width = 130;
            // 
            // UploadDate
            // 
            this.UploadDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.UploadDate.DataPropertyName = "UploadDate";
            dataGridViewCellStyle3.Format = "yyyy-MM-dd HH:mm";
            dataGridViewCellStyle3.NullValue = "-";
            this.UploadDate.DefaultCellStyle = dataGridViewCellStyle3;
            this.UploadDate.HeaderText = "m_UploadDate";
            this.UploadDate.Name = "UploadDate";
            this.UploadDate.ReadOnly = true;
            this.UploadDate.Width = 120;
            // 
            // TransferStatus
            // 
            this.TransferStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.TransferStatus.DataPropertyName = "Status";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.TransferStatus.DefaultCellStyle = dataGridViewCellStyle4;
            this.TransferStatus.HeaderText = "m_TransferStatus";
            this.TransferStatus.Name = "TransferStatus";
            this.TransferStatus.ReadOnly = true;
            this.TransferStatus.Width = 180;
            // 
            // TransferDate
            // 
            this.TransferDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.TransferDate.DataPropertyName = "TransferDate";
            dataGridViewCellStyle5.Format = "yyyy-MM-dd HH:mm";
            dataGridViewCellStyle5.NullValue = "-";
            this.TransferDate.DefaultCellStyle = dataGridViewCellStyle5;
            this.TransferDate.HeaderText = "m_TransferDate";
            this.TransferDate.Name = "TransferDate";
            this.TransferDate.ReadOnly = true;
            this.TransferDate.Width = 120;
            // 
            // FileDescription
            // 
            this.FileDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.FileDescription.DataPropertyName = "Description";
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.FileDescription.DefaultCellStyle = dataGridViewCellStyle6;
            this.FileDescription.FillWeight = 500F;
            this.FileDescription.HeaderText = "m_Description";
            this.FileDescription.MinimumWidth = 90;
            this.FileDescription.Name = "FileDescription";
            this.FileDescription.ReadOnly = true;
            // 
            // UserName
            // 
            this.UserName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.UserName.DataPropertyName = "UploaderName";
            this.UserName.FillWeight = 150F;
            this.UserName.HeaderText = "m_UploaderName";
            this.UserName.Name = "UserName";
            this.UserName.ReadOnly = true;
            this.UserName.Width = 120;
            // 
            // DeleteDetails
            // 
            this.DeleteDetails.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.DeleteDetails.DefaultCellStyle = dataGridViewCellStyle7;
            this.DeleteDetails.HeaderText = "m_Actions";
            this.DeleteDetails.MinimumWidth = 90;
            this.DeleteDetails.Name = "DeleteDetails";
            this.DeleteDetails.ReadOnly = true;
            this.DeleteDetails.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DeleteDetails.ToolTipText = "m_tt_Actions";
            this.DeleteDetails.Width = 90;
            // 
            // statusStripTransfer
            // 
            this.statusStripTransfer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelTransfer});
            this.statusStripTransfer.Location = new System.Drawing.Point(0, 371);
            this.statusStripTransfer.Name = "statusStripTransfer";
            this.statusStripTransfer.Size = new System.Drawing.Size(1079, 22);
            this.statusStripTransfer.TabIndex = 4;
            // 
            // toolStripStatusLabelTransfer
            // 
            this.toolStripStatusLabelTransfer.Name = "toolStripStatusLabelTransfer";
            this.toolStripStatusLabelTransfer.Size = new System.Drawing.Size(0, 17);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(8, 431);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1079, 35);
            this.panel1.TabIndex = 8;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.Color.Black;
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRefresh.Location = new System.Drawing.Point(991, 3);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(85, 27);
            this.btnRefresh.TabIndex = 5;
            this.btnRefresh.Text = "m_Refresh";
            this.btnRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnCancel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.Enabled = false;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(0, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 27);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "m_Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // uLabel1
            // 
            this.uLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.uLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Bold);
            this.uLabel1.ForeColor = System.Drawing.Color.SteelBlue;
            this.uLabel1.Location = new System.Drawing.Point(8, 8);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(1079, 22);
            this.uLabel1.TabIndex = 7;
            this.uLabel1.Text = "m_FileUpload_Transfer";
            // 
            // UploadTransferXMLWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1095, 474);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.uLabel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HideOnClose = true;
            this.MaximizeBox = false;
            this.Name = "UploadTransferXMLWindow";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "m_FileUpload_Transfer";
            this.Shown += new System.EventHandler(this.UploadTransferXMLWindow_Shown);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewTransfer)).EndInit();
            this.statusStripTransfer.ResumeLayout(false);
            this.statusStripTransfer.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.OpenFileDialog openFileDialogXml;
        private System.Windows.Forms.DataGridView dgViewTransfer;
        private Com.BelroNex.ULabel uLabel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.StatusStrip statusStripTransfer;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelTransfer;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.DataGridViewTextBoxColumn FileID;
        private System.Windows.Forms.DataGridViewTextBoxColumn FileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn OPID;
        private System.Windows.Forms.DataGridViewTextBoxColumn UploadDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn TransferStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn TransferDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn FileDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn UserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn DeleteDetails;
    }
}
