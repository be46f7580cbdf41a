namespace Com.Sydevan.GET.ClientApp.Controls
{
    sealed partial class EntitySearchControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._csf = new Com.Sydevan.GET.ClientApp.Controls.SortingFields();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.dynamicForm = new Com.Sydevan.GET.ClientApp.Controls.DynamicFormPanel();
            this.panelright = new System.Windows.Forms.Panel();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelSearchFor = new System.Windows.Forms.Label();
            this._fpl = new Com.Sydevan.GET.ClientApp.Controls.FilteringPickList();
            this.tableLayoutPanel2.SuspendLayout();
            this.panelright.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _csf
            // 
            this._csf.Location = new System.Drawing.Point(0, 0);
            this._csf.Name = "_csf";
            this._csf.Size = new System.Drawing.Size(300, 112);
            this._csf.SortDirection1 = Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters.SortDirection.None;
            this._csf.SortDirection2 = Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters.SortDirection.None;
            this._csf.SortDirection3 = Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters.SortDirection.None;
            this._csf.TabIndex = 14;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoScroll = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.dynamicForm, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panelright, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 35);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(993, 510);
            this.tableLayoutPanel2.TabIndex = 7;
            this.tableLayoutPanel2.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel2_Paint);
            // 
            // dynamicForm
            // 
            this.dynamicForm.AutoSize = true;
            this.dynamicForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.dynamicForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dynamicForm.IsAdvanced = false;
            this.dynamicForm.Location = new System.Drawing.Point(3, 3);
            this.dynamicForm.Name = "dynamicForm";
            this.dynamicForm.Size = new System.Drawing.Size(20, 504);
            this.dynamicForm.TabIndex = 0;
            this.dynamicForm.UIFilter = null;
            // 
            // panelright
            // 
            this.panelright.AutoSize = true;
            this.panelright.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelright.Controls.Add(this.btnReset);
            this.panelright.Controls.Add(this.btnSearch);
            this.panelright.Controls.Add(this._csf);
            this.panelright.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelright.Location = new System.Drawing.Point(29, 3);
            this.panelright.Name = "panelright";
            this.panelright.Size = new System.Drawing.Size(961, 504);
            this.panelright.TabIndex = 5;
            // 
            // btnReset
            // 
            this.btnReset.AutoSize = true;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReset.Location = new System.Drawing.Point(100, 118);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(77, 22);
            this.btnReset.TabIndex = 13;
            this.btnReset.Text = "m_Reset";
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new System.EventHandler(btnReset_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.AutoSize = true;
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.Location = new System.Drawing.Point(183, 118);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(77, 22);
            this.btnSearch.TabIndex = 3;
            this.btnSearch.Text = "m_Search";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.SearchButtonClicked);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.labelSearchFor, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._fpl, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(993, 35);
            this.tableLayoutPanel1.TabIndex = 6;
            this.tableLayoutPanel1.TabStop = true;
            // 
            // labelSearchFor
            // 
            this.labelSearchFor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSearchFor.AutoSize = true;
            this.labelSearchFor.BackColor = System.Drawing.Color.White;
            this.labelSearchFor.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSearchFor.ForeColor = System.Drawing.Color.SteelBlue;
            this.labelSearchFor.Location = new System.Drawing.Point(3, 7);
            this.labelSearchFor.Name = "labelSearchFor";
            this.labelSearchFor.Size = new System.Drawing.Size(194, 20);
            this.labelSearchFor.TabIndex = 4;
            this.labelSearchFor.Text = "m_SearchingForEntity";
            this.labelSearchFor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _fpl
            // 
            this._fpl.AutoSize = true;
            this._fpl.Dock = System.Windows.Forms.DockStyle.Right;
            this._fpl.Location = new System.Drawing.Point(698, 3);
            this._fpl.Name = "_fpl";
            this._fpl.Size = new System.Drawing.Size(292, 29);
            this._fpl.TabIndex = 0;
            // 
            // EntitySearchControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "EntitySearchControl";
            this.Size = new System.Drawing.Size(993, 545);
            this.Load += new System.EventHandler(this.FormLoad);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.panelright.ResumeLayout(false);
            this.panelright.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }    

        #endregion

        private System.Windows.Forms.Label labelSearchFor;
        private FilteringPickList _fpl;
        private DynamicFormPanel dynamicForm;
        private Controls.SortingFields _csf;
        public System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panelright;
        public System.Windows.Forms.Button btnReset;
    }
}
