namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
	partial class MessagePanel
	{
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.lblContent = new System.Windows.Forms.Label();
			this.pbClose = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pbClose)).BeginInit();
			this.SuspendLayout();
			// 
			// lblContent
			// 
			this.lblContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblContent.Location = new System.Drawing.Point(0, 0);
			this.lblContent.Name = "lblContent";
			this.lblContent.Size = new System.Drawing.Size(242, 25);
			this.lblContent.TabIndex = 0;
			this.lblContent.Text = "label1";
			this.lblContent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pbClose
			// 
			this.pbClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pbClose.Image = GeneralResources.button_close;
			this.pbClose.Location = new System.Drawing.Point(223, 3);
			this.pbClose.Name = "pbClose";
			this.pbClose.Size = new System.Drawing.Size(16, 16);
			this.pbClose.TabIndex = 1;
			this.pbClose.TabStop = false;
			// 
			// MessagePanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(242, 25);
			this.Controls.Add(this.pbClose);
			this.Controls.Add(this.lblContent);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "MessagePanel";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "MessagePanel";
			((System.ComponentModel.ISupportInitialize)(this.pbClose)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label lblContent;
		private System.Windows.Forms.PictureBox pbClose;
	}
}
