namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    partial class LegendDlgEx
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
            this.tabLegends = new System.Windows.Forms.TabControl();
            this.stripCtxtTabs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.stripCloseLegend = new System.Windows.Forms.ToolStripMenuItem();
            this.stripCtxtTabs.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabLegends
            // 
            this.tabLegends.ContextMenuStrip = this.stripCtxtTabs;
            this.tabLegends.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabLegends.Location = new System.Drawing.Point(0, 0);
            this.tabLegends.Name = "tabLegends";
            this.tabLegends.SelectedIndex = 0;
            this.tabLegends.ShowToolTips = true;
            this.tabLegends.Size = new System.Drawing.Size(582, 485);
            this.tabLegends.TabIndex = 0;
            this.tabLegends.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabLegends_Selected);
            // 
            // stripCtxtTabs
            // 
            this.stripCtxtTabs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripCloseLegend});
            this.stripCtxtTabs.Name = "stripCtxtTabs";
            this.stripCtxtTabs.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.stripCtxtTabs.Size = new System.Drawing.Size(161, 26);
            // 
            // stripCloseLegend
            // 
            this.stripCloseLegend.Name = "stripCloseLegend";
            this.stripCloseLegend.Size = new System.Drawing.Size(160, 22);
            this.stripCloseLegend.Text = "m_CloseLegend";
            this.stripCloseLegend.Click += new System.EventHandler(this.stripCloseLegend_Click);
            // 
            // LegendDlgEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(582, 485);
            this.Controls.Add(this.tabLegends);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "LegendDlgEx";
            this.TabText = "m_Legend";
            this.Text = "m_Legend";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LegendDlgEx_FormClosing);
            this.stripCtxtTabs.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabLegends;
        private System.Windows.Forms.ContextMenuStrip stripCtxtTabs;
        private System.Windows.Forms.ToolStripMenuItem stripCloseLegend;
    }
}
