namespace Com.Sydevan.GET.ClientApp.Windows.Specific
{
    partial class EvolutionPanel
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new BelroNex.ULabel(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbClose = new System.Windows.Forms.PictureBox();
            this.botProjects = new Com.Sydevan.GET.ClientApp.Controls.BOTableControlEx();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(784, 18);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "m_ProjectEvolution";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.botProjects);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 18);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.panel1.Size = new System.Drawing.Size(784, 184);
            this.panel1.TabIndex = 1;
            // 
            // pbClose
            // 
            this.pbClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbClose.Image = global::Com.Sydevan.GET.ClientApp.GeneralResources.close_12;
            this.pbClose.Location = new System.Drawing.Point(767, 2);
            this.pbClose.Name = "pbClose";
            this.pbClose.Size = new System.Drawing.Size(12, 12);
            this.pbClose.TabIndex = 1;
            this.pbClose.TabStop = false;
            this.pbClose.Click += new System.EventHandler(this.pbClose_Click);
            // 
            // botProjects
            // 
            this.botProjects.ActiveAlertColumn = null;
            this.botProjects.CurrentPageNumber = 0;
            this.botProjects.DisplayType = null;
            this.botProjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.botProjects.Location = new System.Drawing.Point(0, 3);
            this.botProjects.MonospaceFont = new System.Drawing.Font("Courier New", 9F);
            this.botProjects.Name = "botProjects";
            this.botProjects.QueryChildElementsFunction = null;
            this.botProjects.ShowRowHeaderColumn = false;
            this.botProjects.ShowToolBar = true;
            this.botProjects.ShowToolbarWithPaginationOnly();
            this.botProjects.Size = new System.Drawing.Size(784, 181);
            this.botProjects.TabIndex = 0;
            this.botProjects.MoreDataButtonClicked += new System.EventHandler(this.botProjects_RequestMoreData);
            // 
            // EvolutionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pbClose);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblTitle);
            this.Name = "EvolutionPanel";
            this.Size = new System.Drawing.Size(784, 202);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private BelroNex.ULabel lblTitle;
        private System.Windows.Forms.Panel panel1;
        private Controls.BOTableControlEx botProjects;
        private System.Windows.Forms.PictureBox pbClose;

    }
}
