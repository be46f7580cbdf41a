namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.ExportWizard
{
    partial class PropertySelectPanel
    {
        /// <summary>
        /// Variable necesaria del diseñador.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container( );
            Com.BelroNex.ULabel uLabel1 = new Com.BelroNex.ULabel( this.components );
            this.tabPropertyTab = new System.Windows.Forms.TabControl( );
            this.tabPropertyPane = new System.Windows.Forms.TabPage( );
            this.ptedMain = new Com.Sydevan.GET.ClientApp.Controls.PropertyTemplateEditorControl( );
            this.tabSourcePropertyPane = new System.Windows.Forms.TabPage( );
            this.ptedSource = new Com.Sydevan.GET.ClientApp.Controls.PropertyTemplateEditorControl( );
            this.tabDestPropertyPane = new System.Windows.Forms.TabPage( );
            this.ptedDest = new Com.Sydevan.GET.ClientApp.Controls.PropertyTemplateEditorControl( );
            this.tabPropertyTab.SuspendLayout( );
            this.tabPropertyPane.SuspendLayout( );
            this.tabSourcePropertyPane.SuspendLayout( );
            this.tabDestPropertyPane.SuspendLayout( );
            this.SuspendLayout( );
            // 
            // uLabel1
            // 
            uLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            uLabel1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            uLabel1.Location = new System.Drawing.Point( 0, 0 );
            uLabel1.Name = "uLabel1";
            uLabel1.Size = new System.Drawing.Size( 435, 16 );
            uLabel1.TabIndex = 1;
            uLabel1.Text = "m_SelectProperties";
            // 
            // tabPropertyTab
            // 
            this.tabPropertyTab.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabPropertyTab.Controls.Add( this.tabPropertyPane );
            this.tabPropertyTab.Controls.Add( this.tabSourcePropertyPane );
            this.tabPropertyTab.Controls.Add( this.tabDestPropertyPane );
            this.tabPropertyTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPropertyTab.Location = new System.Drawing.Point( 0, 16 );
            this.tabPropertyTab.Margin = new System.Windows.Forms.Padding( 0 );
            this.tabPropertyTab.Multiline = true;
            this.tabPropertyTab.Name = "tabPropertyTab";
            this.tabPropertyTab.SelectedIndex = 0;
            this.tabPropertyTab.Size = new System.Drawing.Size( 435, 304 );
            this.tabPropertyTab.TabIndex = 2;
            // 
            // tabPropertyPane
            // 
            this.tabPropertyPane.Controls.Add( this.ptedMain );
            this.tabPropertyPane.Location = new System.Drawing.Point( 4, 25 );
            this.tabPropertyPane.Margin = new System.Windows.Forms.Padding( 0 );
            this.tabPropertyPane.Name = "tabPropertyPane";
            this.tabPropertyPane.Size = new System.Drawing.Size( 427, 275 );
            this.tabPropertyPane.TabIndex = 0;
            this.tabPropertyPane.Text = "m_Properties";
            this.tabPropertyPane.UseVisualStyleBackColor = true;
            // 
            // ptedMain
            // 
            this.ptedMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ptedMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ptedMain.EnableTypeChanges = false;
            this.ptedMain.Location = new System.Drawing.Point( 0, 0 );
            this.ptedMain.Margin = new System.Windows.Forms.Padding( 0 );
            this.ptedMain.Name = "ptedMain";
            this.ptedMain.PropertiesVisibility = Com.Sydevan.GET.BusinessLayer.Dictionary.VisibilityEnum.Searchable;
            this.ptedMain.Size = new System.Drawing.Size( 427, 275 );
            this.ptedMain.TabIndex = 0;
            this.ptedMain.TemplateFile = null;
            this.ptedMain.Type = null;
            // 
            // tabSourcePropertyPane
            // 
            this.tabSourcePropertyPane.Controls.Add( this.ptedSource );
            this.tabSourcePropertyPane.Location = new System.Drawing.Point( 4, 25 );
            this.tabSourcePropertyPane.Margin = new System.Windows.Forms.Padding( 0 );
            this.tabSourcePropertyPane.Name = "tabSourcePropertyPane";
            this.tabSourcePropertyPane.Size = new System.Drawing.Size( 427, 275 );
            this.tabSourcePropertyPane.TabIndex = 1;
            this.tabSourcePropertyPane.Text = "m_SourceProperties";
            this.tabSourcePropertyPane.UseVisualStyleBackColor = true;
            // 
            // ptedSource
            // 
            this.ptedSource.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ptedSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ptedSource.EnableTypeChanges = false;
            this.ptedSource.Location = new System.Drawing.Point( 0, 0 );
            this.ptedSource.Margin = new System.Windows.Forms.Padding( 0 );
            this.ptedSource.Name = "ptedSource";
            this.ptedSource.PropertiesVisibility = Com.Sydevan.GET.BusinessLayer.Dictionary.VisibilityEnum.Searchable;
            this.ptedSource.Size = new System.Drawing.Size( 427, 275 );
            this.ptedSource.TabIndex = 1;
            this.ptedSource.TemplateFile = null;
            this.ptedSource.Type = null;
            // 
            // tabDestPropertyPane
            // 
            this.tabDestPropertyPane.Controls.Add( this.ptedDest );
            this.tabDestPropertyPane.Location = new System.Drawing.Point( 4, 25 );
            this.tabDestPropertyPane.Margin = new System.Windows.Forms.Padding( 0 );
            this.tabDestPropertyPane.Name = "tabDestPropertyPane";
            this.tabDestPropertyPane.Size = new System.Drawing.Size( 427, 275 );
            this.tabDestPropertyPane.TabIndex = 2;
            this.tabDestPropertyPane.Text = "m_DestProperties";
            this.tabDestPropertyPane.UseVisualStyleBackColor = true;
            // 
            // ptedDest
            // 
            this.ptedDest.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ptedDest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ptedDest.EnableTypeChanges = false;
            this.ptedDest.Location = new System.Drawing.Point( 0, 0 );
            this.ptedDest.Margin = new System.Windows.Forms.Padding( 0 );
            this.ptedDest.Name = "ptedDest";
            this.ptedDest.PropertiesVisibility = Com.Sydevan.GET.BusinessLayer.Dictionary.VisibilityEnum.Searchable;
            this.ptedDest.Size = new System.Drawing.Size( 427, 275 );
            this.ptedDest.TabIndex = 1;
            this.ptedDest.TemplateFile = null;
            this.ptedDest.Type = null;
            // 
            // PropertySelectPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add( this.tabPropertyTab );
            this.Controls.Add( uLabel1 );
            this.Name = "PropertySelectPanel";
            this.Size = new System.Drawing.Size( 435, 320 );
            this.tabPropertyTab.ResumeLayout( false );
            this.tabPropertyPane.ResumeLayout( false );
            this.tabSourcePropertyPane.ResumeLayout( false );
            this.tabDestPropertyPane.ResumeLayout( false );
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.TabControl tabPropertyTab;
        private System.Windows.Forms.TabPage tabPropertyPane;
        private System.Windows.Forms.TabPage tabSourcePropertyPane;
        private System.Windows.Forms.TabPage tabDestPropertyPane;
        private Com.Sydevan.GET.ClientApp.Controls.PropertyTemplateEditorControl ptedMain;
        private Com.Sydevan.GET.ClientApp.Controls.PropertyTemplateEditorControl ptedSource;
        private Com.Sydevan.GET.ClientApp.Controls.PropertyTemplateEditorControl ptedDest;
    }
}
