namespace Com.Sydevan.GET.ClientApp.Windows.GenericGraph
{
    partial class ExplorationGraphParametersControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lbSelectedRelations = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "m_AppendNeighbors";
            // 
            // lbSelectedRelations
            // 
            this.lbSelectedRelations.FormattingEnabled = true;
            this.lbSelectedRelations.Location = new System.Drawing.Point(16, 26);
            this.lbSelectedRelations.Name = "lbSelectedRelations";
            this.lbSelectedRelations.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbSelectedRelations.Size = new System.Drawing.Size(186, 121);
            this.lbSelectedRelations.TabIndex = 4;
            this.lbSelectedRelations.SelectedIndexChanged += new System.EventHandler(this.lbSelectedRelations_SelectedIndexChanged);
            // 
            // ExplorationGraphParametersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbSelectedRelations);
            this.Controls.Add(this.label1);
            this.Name = "ExplorationGraphParametersControl";
            this.Size = new System.Drawing.Size(220, 163);
            this.Load += new System.EventHandler(this.ExplorationGraphParametersControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lbSelectedRelations;
    }
}
