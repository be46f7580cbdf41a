using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.MessagingLayer;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Arachne
{
	public class ArachneAboutDlg : GETWindow
	{
		private IContainer components;

		private PictureBox pbBrandingPicture;

		private Panel panel1;

		private PictureBox pbBrandingLogo;

		private Panel panel2;

		private Label lblBrandingTitle;

		private Label lblBrandingSubtitle;

		private Label lblVersion;

		private Button btnClose;

		private Button btnDetails;

		private PictureBox pbSydevanLogo;

		private PictureBox pbSynovexLogo;

		private Label label3;

		private ListView lvDetails;

		private Label lblCopyright;

		public ArachneAboutDlg()
		{
			InitializeComponent();
			Point point = PointToScreen(lblCopyright.Location);
			point = pbBrandingPicture.PointToClient(point);
			lblCopyright.Parent = pbBrandingPicture;
			lblCopyright.Location = point;
			lblCopyright.BackColor = Color.Transparent;
			lblVersion.Text = string.Format(_T("m_VersionPlaceholder"), Application.ProductVersion);
			if (Messaging.IsInitialized)
			{
				BODataVersion dataVersion = BODictionary.Instance.DataVersion;
				BODataVersion.ElementInfo elementInfo = dataVersion["Arachne"];
				if (elementInfo != null)
				{
					// Adds the element date as year and month, for example " (2015-03)".
					lblVersion.Text += string.Format(" ({0:yyyy-MM})", elementInfo.Date);
				}
			}
			pbBrandingLogo.Image = ClientSettings.BrandingLogo64;
			pbBrandingPicture.Image = ClientSettings.BrandingPicture;
			lblBrandingTitle.Text = ClientSettings.BrandingTitle;
			lblBrandingSubtitle.Text = ClientSettings.BrandingSubTitle;
			// A 1x1 thumbnail gives a single pixel close to the picture's overall colour. For
			// example, R=40, G=60, B=80 averages to 60, which is below 128, so the text turns
			// white.
			using (Bitmap bitmap = (Bitmap)pbBrandingPicture.Image.GetThumbnailImage(1, 1, null, IntPtr.Zero))
			{
				Color pixel = bitmap.GetPixel(0, 0);
				int brightness = (pixel.R + pixel.G + pixel.B) / 3;
				if (brightness < 128)
				{
					lblCopyright.ForeColor = Color.White;
				}
				else
				{
					lblCopyright.ForeColor = Color.Black;
				}
			}
			lvDetails.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			lvDetails.View = View.Details;
			lvDetails.SmallImageList = UIIconProvider.ImageList;
			lvDetails.FullRowSelect = true;
			// Splits the list width, minus 12 pixels, into six units: four for the name and two
			// for the version. The designer width of 244 gives a unit of 38, so the columns are
			// 152 and 76.
			int columnUnit = (lvDetails.Width - 12) / 6;
			lvDetails.Columns.Add("m_Component", columnUnit * 4);
			lvDetails.Columns.Add("m_Version", columnUnit * 2);
			lvDetails.Columns[1].TextAlign = HorizontalAlignment.Right;
			base.Translate();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnDetails_Click(object sender, EventArgs e)
		{
			// Clearing first keeps rows from piling up, because every click rebuilds the list,
			// even a click that hides it.
			lvDetails.Items.Clear();
			string[] files = Directory.GetFiles(ClientSettings.ApplicationPath, "*.dll");
			foreach (string fileName in files)
			{
				FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(fileName);
				ListViewItem listViewItem = new ListViewItem(Path.GetFileName(fileName));
				listViewItem.ImageKey = ":component";
				// A DLL without version info gives a null version, so the empty string still fills
				// the version column.
				listViewItem.SubItems.Add(versionInfo.ProductVersion ?? string.Empty);
				lvDetails.Items.Add(listViewItem);
			}
			lvDetails.Items.Add(AboutDialog.TestWebService(Com.Sydevan.GET.MessagingLayer.Messaging.WebServiceEnum.Dictionary));
			lvDetails.Items.Add(AboutDialog.TestWebService(Com.Sydevan.GET.MessagingLayer.Messaging.WebServiceEnum.Persistence));
			lvDetails.Items.Add(AboutDialog.TestWebService(Com.Sydevan.GET.MessagingLayer.Messaging.WebServiceEnum.MetaData));
			lvDetails.Visible = !lvDetails.Visible;
		}

		private void picSydevanLogo_Click(object sender, EventArgs e)
		{
			Process.Start(new ProcessStartInfo(GeneralResources._sydevan_url));
		}

		private void picSynovexLogo_Click(object sender, EventArgs e)
		{
			Process.Start(new ProcessStartInfo(GeneralResources._synovex_url));
		}

		private void pbBrandingLogo_Click(object sender, EventArgs e)
		{
			string brandingUrl = ClientSettings.BrandingUrl;
			// With no branding URL set, a message is shown and no process is started.
			if (string.IsNullOrEmpty(brandingUrl))
			{
				GETMessageBox.Show(_T("m_NoBrandingUrl"), null, false);
				return;
			}
			Process.Start(new ProcessStartInfo(brandingUrl));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ArachneAboutDlg));
			btnClose = new Button();
			lblCopyright = new Label();
			lvDetails = new ListView();
			pbBrandingPicture = new PictureBox();
			panel2 = new Panel();
			pbSynovexLogo = new PictureBox();
			pbSydevanLogo = new PictureBox();
			btnDetails = new Button();
			label3 = new Label();
			panel1 = new Panel();
			lblVersion = new Label();
			lblBrandingSubtitle = new Label();
			lblBrandingTitle = new Label();
			pbBrandingLogo = new PictureBox();
			((ISupportInitialize)pbBrandingPicture).BeginInit();
			panel2.SuspendLayout();
			((ISupportInitialize)pbSynovexLogo).BeginInit();
			((ISupportInitialize)pbSydevanLogo).BeginInit();
			panel1.SuspendLayout();
			((ISupportInitialize)pbBrandingLogo).BeginInit();
			SuspendLayout();
			btnClose.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			btnClose.DialogResult = DialogResult.OK;
			btnClose.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			btnClose.Location = new Point(452, 34);
			btnClose.Margin = new Padding(2);
			btnClose.Name = "btnClose";
			btnClose.Size = new Size(81, 25);
			btnClose.TabIndex = 1;
			btnClose.Text = "m_Close";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += new EventHandler(btnClose_Click);
			lblCopyright.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			lblCopyright.AutoSize = true;
			lblCopyright.BackColor = Color.Transparent;
			lblCopyright.Font = new Font("Microsoft Sans Serif", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lblCopyright.ForeColor = Color.White;
			lblCopyright.Location = new Point(386, 222);
			lblCopyright.Margin = new Padding(2, 0, 2, 0);
			lblCopyright.Name = "lblCopyright";
			lblCopyright.Size = new Size(145, 12);
			lblCopyright.TabIndex = 4;
			lblCopyright.Text = "(c) copyright Contoso s.a. 2007-2018";
			lvDetails.BackColor = SystemColors.Control;
			lvDetails.Location = new Point(288, 83);
			lvDetails.Margin = new Padding(2);
			lvDetails.Name = "lvDetails";
			lvDetails.Size = new Size(244, 133);
			lvDetails.TabIndex = 3;
			lvDetails.UseCompatibleStateImageBehavior = false;
			lvDetails.Visible = false;
			pbBrandingPicture.BackColor = Color.White;
			pbBrandingPicture.Dock = DockStyle.Fill;
			pbBrandingPicture.Location = new Point(1, 79);
			pbBrandingPicture.Margin = new Padding(2);
			pbBrandingPicture.Name = "pbBrandingPicture";
			pbBrandingPicture.Size = new Size(539, 161);
			pbBrandingPicture.SizeMode = PictureBoxSizeMode.StretchImage;
			pbBrandingPicture.TabIndex = 0;
			pbBrandingPicture.TabStop = false;
			panel2.BackColor = Color.White;
			panel2.Controls.Add(pbSynovexLogo);
			panel2.Controls.Add(pbSydevanLogo);
			panel2.Controls.Add(btnClose);
			panel2.Controls.Add(btnDetails);
			panel2.Controls.Add(label3);
			panel2.Dock = DockStyle.Bottom;
			panel2.Location = new Point(1, 240);
			panel2.Margin = new Padding(2);
			panel2.Name = "panel2";
			panel2.Size = new Size(539, 66);
			panel2.TabIndex = 2;
			pbSynovexLogo.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			pbSynovexLogo.BackgroundImage = GeneralResources.synovex_prileren_logo_long;
			pbSynovexLogo.BackgroundImageLayout = ImageLayout.Zoom;
			pbSynovexLogo.Cursor = Cursors.Hand;
			pbSynovexLogo.Location = new Point(96, 21);
			pbSynovexLogo.Margin = new Padding(2);
			pbSynovexLogo.Name = "pbSynovexLogo";
			pbSynovexLogo.Size = new Size(82, 29);
			pbSynovexLogo.TabIndex = 7;
			pbSynovexLogo.TabStop = false;
			pbSynovexLogo.Click += new EventHandler(picSynovexLogo_Click);
			pbSydevanLogo.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			pbSydevanLogo.BackgroundImage = GeneralResources.sydevan_technologies_w128;
			pbSydevanLogo.BackgroundImageLayout = ImageLayout.Zoom;
			pbSydevanLogo.Cursor = Cursors.Hand;
			pbSydevanLogo.Location = new Point(10, 21);
			pbSydevanLogo.Margin = new Padding(2);
			pbSydevanLogo.Name = "pbSydevanLogo";
			pbSydevanLogo.Size = new Size(82, 29);
			pbSydevanLogo.TabIndex = 6;
			pbSydevanLogo.TabStop = false;
			pbSydevanLogo.Click += new EventHandler(picSydevanLogo_Click);
			btnDetails.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			btnDetails.Location = new Point(452, 5);
			btnDetails.Margin = new Padding(2);
			btnDetails.Name = "btnDetails";
			btnDetails.Size = new Size(81, 25);
			btnDetails.TabIndex = 0;
			btnDetails.Text = "m_Details";
			btnDetails.UseVisualStyleBackColor = true;
			btnDetails.Click += new EventHandler(btnDetails_Click);
			label3.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			label3.Font = new Font("Microsoft Sans Serif", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			label3.ForeColor = Color.DimGray;
			label3.Location = new Point(8, 7);
			label3.Margin = new Padding(2, 0, 2, 0);
			label3.Name = "label3";
			label3.Size = new Size(147, 11);
			label3.TabIndex = 8;
			label3.Text = "m_InPartnershipWith";
			label3.TextAlign = ContentAlignment.MiddleCenter;
			panel1.BackColor = Color.White;
			panel1.Controls.Add(lblVersion);
			panel1.Controls.Add(lblBrandingSubtitle);
			panel1.Controls.Add(lblBrandingTitle);
			panel1.Controls.Add(pbBrandingLogo);
			panel1.Dock = DockStyle.Top;
			panel1.Location = new Point(1, 1);
			panel1.Margin = new Padding(2);
			panel1.Name = "panel1";
			panel1.Size = new Size(539, 78);
			panel1.TabIndex = 1;
			lblVersion.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			lblVersion.Location = new Point(347, 47);
			lblVersion.Margin = new Padding(2, 0, 2, 0);
			lblVersion.Name = "lblVersion";
			lblVersion.Size = new Size(132, 18);
			lblVersion.TabIndex = 3;
			lblVersion.Text = "m_VersionPlaceholder";
			lblVersion.TextAlign = ContentAlignment.TopRight;
			lblBrandingSubtitle.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			lblBrandingSubtitle.Location = new Point(10, 47);
			lblBrandingSubtitle.Margin = new Padding(2, 0, 2, 0);
			lblBrandingSubtitle.Name = "lblBrandingSubtitle";
			lblBrandingSubtitle.Size = new Size(333, 18);
			lblBrandingSubtitle.TabIndex = 2;
			lblBrandingSubtitle.Text = "[AboutSubtitle]";
			lblBrandingTitle.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			lblBrandingTitle.Font = new Font("Microsoft Sans Serif", 32.25f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
			lblBrandingTitle.Location = new Point(3, 3);
			lblBrandingTitle.Margin = new Padding(2, 0, 2, 0);
			lblBrandingTitle.Name = "lblBrandingTitle";
			lblBrandingTitle.Size = new Size(475, 44);
			lblBrandingTitle.TabIndex = 1;
			lblBrandingTitle.Text = "[AboutTitle]";
			pbBrandingLogo.Anchor = AnchorStyles.Right;
			pbBrandingLogo.Location = new Point(483, 14);
			pbBrandingLogo.Margin = new Padding(2);
			pbBrandingLogo.Name = "pbBrandingLogo";
			pbBrandingLogo.Size = new Size(48, 49);
			pbBrandingLogo.TabIndex = 0;
			pbBrandingLogo.TabStop = false;
			pbBrandingLogo.Click += new EventHandler(pbBrandingLogo_Click);
			base.AcceptButton = btnClose;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.Black;
			base.ClientSize = new Size(541, 307);
			base.Controls.Add(lblCopyright);
			base.Controls.Add(lvDetails);
			base.Controls.Add(pbBrandingPicture);
			base.Controls.Add(panel2);
			base.Controls.Add(panel1);
			base.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float;
			Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.Margin = new Padding(2);
			base.Name = "ArachneAboutDlg";
			base.Padding = new Padding(1);
			base.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			Text = "ArachneAboutDlg";
			base.UseWinLister = false;
			((ISupportInitialize)pbBrandingPicture).EndInit();
			panel2.ResumeLayout(false);
			((ISupportInitialize)pbSynovexLogo).EndInit();
			((ISupportInitialize)pbSydevanLogo).EndInit();
			panel1.ResumeLayout(false);
			((ISupportInitialize)pbBrandingLogo).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
