using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    partial class SortingFields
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbsascdesc = new System.Windows.Forms.Label();
            this.lblSortField1 = new System.Windows.Forms.Label();
            this.ppSortProperty1 = new PropertyPickerControl();
            this.panelsortrb1 = new System.Windows.Forms.Panel();
            this.rbDesc1 = new System.Windows.Forms.RadioButton();
            this.rbAsc1 = new System.Windows.Forms.RadioButton();
            this.lblSortField2 = new System.Windows.Forms.Label();
            this.ppSortProperty2 = new PropertyPickerControl();
            this.panelsortrb2 = new System.Windows.Forms.Panel();
            this.rbDesc2 = new System.Windows.Forms.RadioButton();
            this.rbAsc2 = new System.Windows.Forms.RadioButton();
            this.lblSortField3 = new System.Windows.Forms.Label();
            this.ppSortProperty3 = new PropertyPickerControl();
            this.panelsortrb3 = new System.Windows.Forms.Panel();
            this.rbDesc3 = new System.Windows.Forms.RadioButton();
            this.rbAsc3 = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelsortrb1.SuspendLayout();
            this.panelsortrb2.SuspendLayout();
            this.panelsortrb3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lbsascdesc, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblSortField1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ppSortProperty1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelsortrb1, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSortField2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.ppSortProperty2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.panelsortrb2, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblSortField3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.ppSortProperty3, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.panelsortrb3, 2, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(293, 102);
            this.tableLayoutPanel1.TabIndex = 27;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // lbsascdesc
            // 
            this.lbsascdesc.Location = new System.Drawing.Point(225, 0);
            this.lbsascdesc.Name = "lbsascdesc";
            this.lbsascdesc.Size = new System.Drawing.Size(62, 25);
            this.lbsascdesc.TabIndex = 26;
            this.lbsascdesc.Text = "m_AscDesc";
            this.lbsascdesc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSortField1
            // 
            this.lblSortField1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSortField1.AutoSize = true;
            this.lblSortField1.Location = new System.Drawing.Point(3, 25);
            this.lblSortField1.Name = "lblSortField1";
            this.lblSortField1.Size = new System.Drawing.Size(68, 25);
            this.lblSortField1.TabIndex = 15;
            this.lblSortField1.Text = "m_SortField1";
            this.lblSortField1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ppSortProperty1
            // 
            this.ppSortProperty1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ppSortProperty1.AutoSize = true;
            this.ppSortProperty1.CustomBorder = true;
            this.ppSortProperty1.Definition = null;
            this.ppSortProperty1.ExclusionRegEx = "[A-Za-z0-9_]+_XML\\b";
            this.ppSortProperty1.IndexedPropertiesOnly = false;
            this.ppSortProperty1.Location = new System.Drawing.Point(77, 28);
            this.ppSortProperty1.MaximumSize = new System.Drawing.Size(300, 20);
            this.ppSortProperty1.MinimumSize = new System.Drawing.Size(120, 20);
            this.ppSortProperty1.Name = "ppSortProperty1";
            this.ppSortProperty1.OnlyTheseProperties = null;
            ((System.Windows.Forms.Control)this.ppSortProperty1).Padding = new System.Windows.Forms.Padding(1);
            this.ppSortProperty1.PopUpMinWidth = this.ppSortProperty1.Width;
            this.ppSortProperty1.PropertiesVisibility = VisibilityEnum.All;
            this.ppSortProperty1.SelectedProperty = null;
            this.ppSortProperty1.Size = new System.Drawing.Size(142, 20);
            this.ppSortProperty1.TabIndex = 19;
            this.ppSortProperty1.TypeDefinitionFilter = null;
            this.ppSortProperty1.UseNoneAsDefaultText = false;
            // 
            // panelsortrb1
            // 
            this.panelsortrb1.Controls.Add(this.rbDesc1);
            this.panelsortrb1.Controls.Add(this.rbAsc1);
            this.panelsortrb1.Location = new System.Drawing.Point(225, 28);
            this.panelsortrb1.Name = "panelsortrb1";
            this.panelsortrb1.Size = new System.Drawing.Size(65, 19);
            this.panelsortrb1.TabIndex = 21;
            // 
            // rbDesc1
            // 
            this.rbDesc1.AutoSize = true;
            this.rbDesc1.Location = new System.Drawing.Point(41, 3);
            this.rbDesc1.Name = "rbDesc1";
            this.rbDesc1.Size = new System.Drawing.Size(14, 13);
            this.rbDesc1.TabIndex = 7;
            this.rbDesc1.TabStop = true;
            this.rbDesc1.UseVisualStyleBackColor = true;
            // 
            // rbAsc1
            // 
            this.rbAsc1.AutoSize = true;
            this.rbAsc1.Location = new System.Drawing.Point(12, 3);
            this.rbAsc1.Name = "rbAsc1";
            this.rbAsc1.Size = new System.Drawing.Size(14, 13);
            this.rbAsc1.TabIndex = 6;
            this.rbAsc1.TabStop = true;
            this.rbAsc1.UseVisualStyleBackColor = true;
            // 
            // lblSortField2
            // 
            this.lblSortField2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSortField2.AutoSize = true;
            this.lblSortField2.Location = new System.Drawing.Point(3, 50);
            this.lblSortField2.Name = "lblSortField2";
            this.lblSortField2.Size = new System.Drawing.Size(68, 25);
            this.lblSortField2.TabIndex = 24;
            this.lblSortField2.Text = "m_SortField2";
            this.lblSortField2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ppSortProperty2
            // 
            this.ppSortProperty2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ppSortProperty2.AutoSize = true;
            this.ppSortProperty2.CustomBorder = true;
            this.ppSortProperty2.Definition = null;
            this.ppSortProperty2.ExclusionRegEx = "[A-Za-z0-9_]+_XML\\b";
            this.ppSortProperty2.IndexedPropertiesOnly = false;
            this.ppSortProperty2.Location = new System.Drawing.Point(77, 53);
            this.ppSortProperty2.MaximumSize = new System.Drawing.Size(300, 20);
            this.ppSortProperty2.MinimumSize = new System.Drawing.Size(120, 20);
            this.ppSortProperty2.Name = "ppSortProperty2";
            this.ppSortProperty2.OnlyTheseProperties = null;
            ((System.Windows.Forms.Control)this.ppSortProperty2).Padding = new System.Windows.Forms.Padding(1);
            this.ppSortProperty2.PopUpMinWidth = this.ppSortProperty2.Width;
            this.ppSortProperty2.PropertiesVisibility = VisibilityEnum.All;
            this.ppSortProperty2.SelectedProperty = null;
            this.ppSortProperty2.Size = new System.Drawing.Size(142, 20);
            this.ppSortProperty2.TabIndex = 18;
            this.ppSortProperty2.TypeDefinitionFilter = null;
            this.ppSortProperty2.UseNoneAsDefaultText = false;
            // 
            // panelsortrb2
            // 
            this.panelsortrb2.Controls.Add(this.rbDesc2);
            this.panelsortrb2.Controls.Add(this.rbAsc2);
            this.panelsortrb2.Location = new System.Drawing.Point(225, 53);
            this.panelsortrb2.Name = "panelsortrb2";
            this.panelsortrb2.Size = new System.Drawing.Size(65, 19);
            this.panelsortrb2.TabIndex = 23;
            // 
            // rbDesc2
            // 
            this.rbDesc2.AutoSize = true;
            this.rbDesc2.Location = new System.Drawing.Point(41, 3);
            this.rbDesc2.Name = "rbDesc2";
            this.rbDesc2.Size = new System.Drawing.Size(14, 13);
            this.rbDesc2.TabIndex = 7;
            this.rbDesc2.TabStop = true;
            this.rbDesc2.UseVisualStyleBackColor = true;
            // 
            // rbAsc2
            // 
            this.rbAsc2.AutoSize = true;
            this.rbAsc2.Location = new System.Drawing.Point(12, 3);
            this.rbAsc2.Name = "rbAsc2";
            this.rbAsc2.Size = new System.Drawing.Size(14, 13);
            this.rbAsc2.TabIndex = 6;
            this.rbAsc2.TabStop = true;
            this.rbAsc2.UseVisualStyleBackColor = true;
            // 
            // lblSortField3
            // 
            this.lblSortField3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSortField3.Location = new System.Drawing.Point(3, 75);
            this.lblSortField3.MaximumSize = new System.Drawing.Size(0, 25);
            this.lblSortField3.Name = "lblSortField3";
            this.lblSortField3.Size = new System.Drawing.Size(68, 25);
            this.lblSortField3.TabIndex = 25;
            this.lblSortField3.Text = "m_SortField3";
            this.lblSortField3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ppSortProperty3
            // 
            this.ppSortProperty3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ppSortProperty3.AutoSize = true;
            this.ppSortProperty3.CustomBorder = true;
            this.ppSortProperty3.Definition = null;
            this.ppSortProperty3.ExclusionRegEx = "[A-Za-z0-9_]+_XML\\b";
            this.ppSortProperty3.IndexedPropertiesOnly = false;
            this.ppSortProperty3.Location = new System.Drawing.Point(77, 78);
            this.ppSortProperty3.MaximumSize = new System.Drawing.Size(300, 20);
            this.ppSortProperty3.MinimumSize = new System.Drawing.Size(120, 20);
            this.ppSortProperty3.Name = "ppSortProperty3";
            this.ppSortProperty3.OnlyTheseProperties = null;
            ((System.Windows.Forms.Control)this.ppSortProperty3).Padding = new System.Windows.Forms.Padding(1);
            this.ppSortProperty3.PopUpMinWidth = this.ppSortProperty3.Width;
            this.ppSortProperty3.PropertiesVisibility = VisibilityEnum.All;
            this.ppSortProperty3.SelectedProperty = null;
            this.ppSortProperty3.Size = new System.Drawing.Size(142, 20);
            this.ppSortProperty3.TabIndex = 17;
            this.ppSortProperty3.TypeDefinitionFilter = null;
            this.ppSortProperty3.UseNoneAsDefaultText = false;
            // 
            // panelsortrb3
            // 
            this.panelsortrb3.Controls.Add(this.rbDesc3);
            this.panelsortrb3.Controls.Add(this.rbAsc3);
            this.panelsortrb3.Location = new System.Drawing.Point(225, 78);
            this.panelsortrb3.Name = "panelsortrb3";
            this.panelsortrb3.Size = new System.Drawing.Size(65, 19);
            this.panelsortrb3.TabIndex = 22;
            // 
            // rbDesc3
            // 
            this.rbDesc3.AutoSize = true;
            this.rbDesc3.Location = new System.Drawing.Point(41, 3);
            this.rbDesc3.Name = "rbDesc3";
            this.rbDesc3.Size = new System.Drawing.Size(14, 13);
            this.rbDesc3.TabIndex = 7;
            this.rbDesc3.TabStop = true;
            this.rbDesc3.UseVisualStyleBackColor = true;
            // 
            // rbAsc3
            // 
            this.rbAsc3.AutoSize = true;
            this.rbAsc3.Location = new System.Drawing.Point(12, 3);
            this.rbAsc3.Name = "rbAsc3";
            this.rbAsc3.Size = new System.Drawing.Size(14, 13);
            this.rbAsc3.TabIndex = 6;
            this.rbAsc3.TabStop = true;
            this.rbAsc3.UseVisualStyleBackColor = true;
            // 
            // SortingFields
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SortingFields";
            this.Size = new System.Drawing.Size(293, 102);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelsortrb1.ResumeLayout(false);
            this.panelsortrb1.PerformLayout();
            this.panelsortrb2.ResumeLayout(false);
            this.panelsortrb2.PerformLayout();
            this.panelsortrb3.ResumeLayout(false);
            this.panelsortrb3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbsascdesc;
        private System.Windows.Forms.Label lblSortField3;
        private System.Windows.Forms.Label lblSortField2;
        private System.Windows.Forms.RadioButton rbDesc2;
        private System.Windows.Forms.RadioButton rbAsc2;
        private System.Windows.Forms.RadioButton rbDesc1;
        private System.Windows.Forms.RadioButton rbAsc1;
        private System.Windows.Forms.Label lblSortField1;
        private PropertyPickerControl ppSortProperty3;
        private PropertyPickerControl ppSortProperty2;
        private PropertyPickerControl ppSortProperty1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RadioButton rbAsc3;
        private System.Windows.Forms.RadioButton rbDesc3;
        private System.Windows.Forms.Panel panelsortrb2;
        private System.Windows.Forms.Panel panelsortrb1;
        private System.Windows.Forms.Panel panelsortrb3;
    }
}
