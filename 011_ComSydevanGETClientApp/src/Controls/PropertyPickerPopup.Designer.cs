namespace Com.Sydevan.GET.ClientApp.Controls
{
    sealed partial class PropertyPickerPopup
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (hook != null)
            {
                hook.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        private PropertyTreeControl treeProperties;
        private System.Windows.Forms.PictureBox picClose;

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.picClose = new System.Windows.Forms.PictureBox();
            this.treeProperties = new PropertyTreeControl();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
            this.SuspendLayout();
            // 
            // picClose
            // 
            this.picClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picClose.Image = Com.Sydevan.GET.ClientApp.GeneralResources.button_close;
            this.picClose.Location = new System.Drawing.Point(201, 2);
            this.picClose.Name = "picClose";
            this.picClose.Size = new System.Drawing.Size(16, 16);
            this.picClose.TabIndex = 0;
            this.picClose.TabStop = false;
            this.picClose.Visible = false;
            this.picClose.Click += new System.EventHandler(this.CloseButtonClicked);
            // 
            // treeProperties
            // 
            this.treeProperties.Definition = null;
            this.treeProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeProperties.Location = new System.Drawing.Point(0, 0);
            this.treeProperties.Name = "treeProperties";
            this.treeProperties.OlnyTheseProperties = null;
            this.treeProperties.SelectedProperty = null;
            this.treeProperties.Size = new System.Drawing.Size(219, 244);
            this.treeProperties.TabIndex = 1;
            this.treeProperties.TypeDefinitionFilter = null;
            this.treeProperties.UseCheckBoxes = false;
            this.treeProperties.evtPropertyChecked += new System.EventHandler<Com.Sydevan.GET.ClientApp.Controls.PropertyTreeControl.PropertyEventArgs>(this.treeProperties_evtPropertyChecked);
            this.treeProperties.evtPropertyDoubleClicked += new System.EventHandler<Com.Sydevan.GET.ClientApp.Controls.PropertyTreeControl.PropertyEventArgs>(this.PropertyDoubleClickedInTree);
            this.treeProperties.evtPropertyUnchecked += new System.EventHandler<Com.Sydevan.GET.ClientApp.Controls.PropertyTreeControl.PropertyEventArgs>(this.treeProperties_evtPropertyChecked);
            // 
            // PropertyPickerPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(219, 244);
            this.ControlBox = false;
            this.Controls.Add(this.picClose);
            this.Controls.Add(this.treeProperties);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PropertyPickerPopup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
