namespace Com.Sydevan.GET.ClientApp.Windows.GenericGraph
{
    partial class ShortestPathParametersControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lbSelectedRelations = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 7, 6 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 106, 13 );
            this.label1.TabIndex = 0;
            this.label1.Text = "m_AppendNeighbors";
            // 
            // lbSelectedRelations
            // 
            this.lbSelectedRelations.FormattingEnabled = true;
            this.lbSelectedRelations.Location = new System.Drawing.Point( 10, 22 );
            this.lbSelectedRelations.Name = "lbSelectedRelations";
            this.lbSelectedRelations.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbSelectedRelations.Size = new System.Drawing.Size( 186, 121 );
            this.lbSelectedRelations.TabIndex = 5;
            this.lbSelectedRelations.SelectedIndexChanged += new System.EventHandler( this.lbSelectedRelations_SelectedIndexChanged );
            // 
            // ShortestPathParametersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.lbSelectedRelations );
            this.Controls.Add( this.label1 );
            this.Name = "ShortestPathParametersControl";
            this.Size = new System.Drawing.Size( 209, 155 );
            this.Load += new System.EventHandler( this.ShortestPathParametersControl_Load );
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lbSelectedRelations;
    }
}
