namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    partial class NotificationsDialog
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lvEvents = new System.Windows.Forms.ListView();
            this.colDate = new System.Windows.Forms.ColumnHeader();
            this.colTitle = new System.Windows.Forms.ColumnHeader();
            this.ulNotificationTitle = new Com.BelroNex.ULabel(this.components);
            this.lblNotificationText = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnClearQueue = new System.Windows.Forms.Button();
            this.btnRestart = new System.Windows.Forms.Button();
            this.pbNotificationIcon = new System.Windows.Forms.PictureBox();
            this.uLabel1 = new Com.BelroNex.ULabel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pbNotificationIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // lvEvents
            // 
            this.lvEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDate,
            this.colTitle});
            this.lvEvents.FullRowSelect = true;
            this.lvEvents.GridLines = true;
            this.lvEvents.Location = new System.Drawing.Point(12, 37);
            this.lvEvents.MultiSelect = false;
            this.lvEvents.Name = "lvEvents";
            this.lvEvents.Size = new System.Drawing.Size(316, 159);
            this.lvEvents.TabIndex = 0;
            this.lvEvents.UseCompatibleStateImageBehavior = false;
            this.lvEvents.View = System.Windows.Forms.View.Details;
            this.lvEvents.SelectedIndexChanged += new System.EventHandler(this.lvEvents_SelectedIndexChanged);
            // 
            // colDate
            // 
            this.colDate.Text = "m_Date";
            this.colDate.Width = 90;
            // 
            // colTitle
            // 
            this.colTitle.Text = "m_Title";
            this.colTitle.Width = 200;
            // 
            // ulNotificationTitle
            // 
            this.ulNotificationTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ulNotificationTitle.ForeColor = System.Drawing.Color.SteelBlue;
            this.ulNotificationTitle.Location = new System.Drawing.Point(353, 11);
            this.ulNotificationTitle.Name = "ulNotificationTitle";
            this.ulNotificationTitle.Size = new System.Drawing.Size(284, 16);
            this.ulNotificationTitle.TabIndex = 1;
            this.ulNotificationTitle.Text = "[Notification title]";
            // 
            // lblNotificationText
            // 
            this.lblNotificationText.Location = new System.Drawing.Point(334, 37);
            this.lblNotificationText.Name = "lblNotificationText";
            this.lblNotificationText.Size = new System.Drawing.Size(305, 159);
            this.lblNotificationText.TabIndex = 2;
            this.lblNotificationText.Text = "[Notification text]";
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.Location = new System.Drawing.Point(564, 202);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "m_Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnClearQueue
            // 
            this.btnClearQueue.Location = new System.Drawing.Point(12, 202);
            this.btnClearQueue.Name = "btnClearQueue";
            this.btnClearQueue.Size = new System.Drawing.Size(115, 23);
            this.btnClearQueue.TabIndex = 4;
            this.btnClearQueue.Text = "m_ClearQueue";
            this.btnClearQueue.UseVisualStyleBackColor = true;
            this.btnClearQueue.Click += new System.EventHandler(this.btnClearQueue_Click);
            // 
            // btnRestart
            // 
            this.btnRestart.Enabled = false;
            this.btnRestart.ForeColor = System.Drawing.Color.SteelBlue;
            this.btnRestart.Location = new System.Drawing.Point(444, 202);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(114, 23);
            this.btnRestart.TabIndex = 5;
            this.btnRestart.Text = "m_RestartClient";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // pbNotificationIcon
            // 
            this.pbNotificationIcon.Location = new System.Drawing.Point(334, 8);
            this.pbNotificationIcon.Name = "pbNotificationIcon";
            this.pbNotificationIcon.Size = new System.Drawing.Size(32, 32);
            this.pbNotificationIcon.TabIndex = 6;
            this.pbNotificationIcon.TabStop = false;
            // 
            // uLabel1
            // 
            this.uLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uLabel1.ForeColor = System.Drawing.Color.SteelBlue;
            this.uLabel1.Location = new System.Drawing.Point(12, 11);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(316, 16);
            this.uLabel1.TabIndex = 7;
            this.uLabel1.Text = "m_Notifications";
            // 
            // NotificationsDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(649, 233);
            this.Controls.Add(this.lblNotificationText);
            this.Controls.Add(this.ulNotificationTitle);
            this.Controls.Add(this.uLabel1);
            this.Controls.Add(this.pbNotificationIcon);
            this.Controls.Add(this.btnRestart);
            this.Controls.Add(this.btnClearQueue);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lvEvents);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NotificationsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TabText = "m_Notifications";
            this.Text = "m_NotificationsTitle";
            ((System.ComponentModel.ISupportInitialize)(this.pbNotificationIcon)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListView lvEvents;
        private System.Windows.Forms.ColumnHeader colDate;
        private System.Windows.Forms.ColumnHeader colTitle;
        private Com.BelroNex.ULabel ulNotificationTitle;
        private System.Windows.Forms.Label lblNotificationText;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnClearQueue;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.PictureBox pbNotificationIcon;
        private Com.BelroNex.ULabel uLabel1;
    }
}
