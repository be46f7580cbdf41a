namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Settings
{
    partial class LanguageSettingsPanel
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelSearchPath = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.fpLanguages = new System.Windows.Forms.FlowLayoutPanel();
            BelroNex.ULabel label = new BelroNex.ULabel(components);
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // label
            // 
            label.Dock = System.Windows.Forms.DockStyle.Top;
            label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label.Location = new System.Drawing.Point(0, 0);
            label.Name = "uLabel1";
            label.Size = new System.Drawing.Size(465, 16);
            label.TabIndex = 3;
            label.Text = "m_LanguagesAvailable";
            // 
            // labelSearchPath
            // 
            this.labelSearchPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelSearchPath.AutoSize = true;
            this.labelSearchPath.Location = new System.Drawing.Point(4, 6);
            this.labelSearchPath.Name = "labelSearchPath";
            this.labelSearchPath.Size = new System.Drawing.Size(34, 13);
            this.labelSearchPath.TabIndex = 5;
            this.labelSearchPath.Text = "[path]";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelSearchPath);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 295);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(465, 25);
            this.panel1.TabIndex = 6;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.fpLanguages);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 16);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(6);
            this.panel2.Size = new System.Drawing.Size(465, 279);
            this.panel2.TabIndex = 7;
            // 
            // fpLanguages
            // 
            this.fpLanguages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fpLanguages.AutoScroll = true;
            this.fpLanguages.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.fpLanguages.Location = new System.Drawing.Point(9, 9);
            this.fpLanguages.Name = "fpLanguages";
            this.fpLanguages.Size = new System.Drawing.Size(447, 261);
            this.fpLanguages.TabIndex = 0;
            // 
            // LanguageSettingsPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panel2);
            this.Controls.Add(label);
            this.Controls.Add(this.panel1);
            this.Name = "LanguageSettingsPanel";
            this.Load += new System.EventHandler(this.LanguageSettingsPanel_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelSearchPath;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.FlowLayoutPanel fpLanguages;
    }
}
