namespace Com.Sydevan.GET.ClientApp.Windows.GenericGraph
{
    partial class LocalViewParametersControl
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
            this.cbGraphDepth = new System.Windows.Forms.ComboBox();
            this.udMaxNodes = new System.Windows.Forms.NumericUpDown();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            ( (System.ComponentModel.ISupportInitialize)( this.udMaxNodes ) ).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point( 9, 11 );
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size( 79, 13 );
            label1.TabIndex = 0;
            label1.Text = "m_GraphDepth";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point( 9, 37 );
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size( 96, 13 );
            label2.TabIndex = 2;
            label2.Text = "m_MaximumNodes";
            // 
            // cbGraphDepth
            // 
            this.cbGraphDepth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGraphDepth.FormattingEnabled = true;
            this.cbGraphDepth.Items.AddRange( new object[] {
            "2",
            "3",
            "4"} );
            this.cbGraphDepth.Location = new System.Drawing.Point( 125, 8 );
            this.cbGraphDepth.Name = "cbGraphDepth";
            this.cbGraphDepth.Size = new System.Drawing.Size( 63, 21 );
            this.cbGraphDepth.Sorted = true;
            this.cbGraphDepth.TabIndex = 1;
            this.cbGraphDepth.SelectedIndexChanged += new System.EventHandler( this.cbGraphDepth_SelectedIndexChanged );
            // 
            // udMaxNodes
            // 
            this.udMaxNodes.Increment = new decimal( new int[] {
            10,
            0,
            0,
            0} );
            this.udMaxNodes.Location = new System.Drawing.Point( 125, 35 );
            this.udMaxNodes.Maximum = new decimal( new int[] {
            1000,
            0,
            0,
            0} );
            this.udMaxNodes.Minimum = new decimal( new int[] {
            10,
            0,
            0,
            0} );
            this.udMaxNodes.Name = "udMaxNodes";
            this.udMaxNodes.Size = new System.Drawing.Size( 63, 20 );
            this.udMaxNodes.TabIndex = 3;
            this.udMaxNodes.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.udMaxNodes.Value = new decimal( new int[] {
            100,
            0,
            0,
            0} );
            this.udMaxNodes.ValueChanged += new System.EventHandler( this.udMaxNodes_ValueChanged );
            // 
            // LocalViewParametersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.Controls.Add( this.udMaxNodes );
            this.Controls.Add( label2 );
            this.Controls.Add( this.cbGraphDepth );
            this.Controls.Add( label1 );
            this.Name = "LocalViewParametersControl";
            this.Size = new System.Drawing.Size( 200, 64 );
            ( (System.ComponentModel.ISupportInitialize)( this.udMaxNodes ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox cbGraphDepth;
        private System.Windows.Forms.NumericUpDown udMaxNodes;
    }
}
