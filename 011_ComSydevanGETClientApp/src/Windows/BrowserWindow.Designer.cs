	namespace Com.Sydevan.GET.ClientApp.Windows
		{
		partial class BrowserWindow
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
			this.wbMain = new Com.Sydevan.GET.ClientApp.Windows.BrowserWindow.WebBrowser2();
			this.waitActivity = new Com.Sydevan.GET.ClientApp.Controls.WaitPanelEx();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.stripStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// wbMain
			// 
			this.wbMain.AllowWebBrowserDrop = false;
			this.wbMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wbMain.Location = new System.Drawing.Point(0, 0);
			this.wbMain.MinimumSize = new System.Drawing.Size(20, 20);
			this.wbMain.Name = "wbMain";
			this.wbMain.ScriptErrorsSuppressed = true;
			this.wbMain.Size = new System.Drawing.Size(652, 570);
			this.wbMain.TabIndex = 0;
			this.wbMain.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.wbMain_DocumentCompleted);
			this.wbMain.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.wbMain_Navigated);
			this.wbMain.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.wbMain_Navigating);
			this.wbMain.NewWindow += new System.ComponentModel.CancelEventHandler(this.wbMain_NewWindow);
			// 
			// waitActivity
			// 
			this.waitActivity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.waitActivity.BackColor = System.Drawing.Color.White;
			this.waitActivity.Color1 = System.Drawing.Color.LightSteelBlue;
			this.waitActivity.GradientStep = 0.05F;
			this.waitActivity.Location = new System.Drawing.Point(546, 7);
			this.waitActivity.Name = "waitActivity";
			this.waitActivity.Size = new System.Drawing.Size(81, 10);
			this.waitActivity.TabIndex = 1;
			this.waitActivity.TimerDelay = 50;
			this.waitActivity.Visible = false;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripStatus,
            this.statusLabel});
			this.statusStrip1.Location = new System.Drawing.Point(0, 570);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(652, 22);
			this.statusStrip1.TabIndex = 2;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// stripStatus
			// 
			this.stripStatus.Name = "stripStatus";
			this.stripStatus.Size = new System.Drawing.Size(0, 17);
			// 
			// statusLabel
			// 
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(46, 17);
			this.statusLabel.Text = "[status]";
			// 
			// BrowserWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(652, 592);
			this.Controls.Add(this.waitActivity);
			this.Controls.Add(this.wbMain);
			this.Controls.Add(this.statusStrip1);
			this.Name = "BrowserWindow";
			this.TabText = "BrowserWindow";
			this.Text = "BrowserWindow";
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

				}

			#endregion
			private WebBrowser2 wbMain;
			private Com.Sydevan.GET.ClientApp.Controls.WaitPanelEx waitActivity;
			private System.Windows.Forms.StatusStrip statusStrip1;
			private System.Windows.Forms.ToolStripStatusLabel stripStatus;
			private System.Windows.Forms.ToolStripStatusLabel statusLabel;
			}
		}
