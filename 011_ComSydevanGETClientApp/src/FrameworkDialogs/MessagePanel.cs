/*
 * A borderless popup form that shows a message. Each change to Text is copied into the label and
 * the form is resized to fit. A global mouse hook closes the form with DialogResult.Cancel when a
 * button is pressed outside it, and the close picture also closes it. The hook is stopped when the
 * form closes and disposed in Dispose.
 */
using System;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
	public partial class MessagePanel : Form
	{
		private UserActivityHook hook;

		public MessagePanel()
		{
			InitializeComponent();
			this.TextChanged += new EventHandler(OnWindowTextChanged);
			this.pbClose.Click += new EventHandler(OnClosePicClicked);
			// If the hook throws Win32Exception, the error is swallowed and the panel can then
			// only close through the picture or code.
			try
			{
				hook = new UserActivityHook(true, false);
				hook.OnMouseActivity += new MouseEventHandler(hook_OnMouseActivity);
				hook.Start();
			}
			catch (System.ComponentModel.Win32Exception)
			{}
			this.FormClosing += new FormClosingEventHandler(MessagePanel_FormClosing);
		}

		void MessagePanel_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (hook != null)
				hook.Stop();
		}

		void hook_OnMouseActivity(object sender, MouseEventArgs e)
		{
			// The hook's location is treated as screen coordinates and converted into the form's
			// client space.
			System.Drawing.Point relativePoint = this.PointToClient(e.Location);
			// Requiring a pressed button means that mouse moves outside the panel do not close it.
			if (!this.ClientRectangle.Contains(relativePoint) && e.Button != MouseButtons.None)
			{
				this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this.Close();
			}
		}

		void OnClosePicClicked(object sender, EventArgs e)
		{
			this.Close();
		}

		public MessagePanel(System.Drawing.Point location, string message) : this()
		{
			this.Location = location;
			// Setting Text raises TextChanged, so the label update and the resize happen here.
			this.Text = message;
		}

		private void OnWindowTextChanged(object sender, EventArgs e)
		{
			this.lblContent.Text = this.Text;
			this.AutoScale();
		}

		private void AutoScale()
		{
			System.Drawing.Graphics g = this.CreateGraphics();
			System.Drawing.SizeF size = g.MeasureString(this.lblContent.Text, lblContent.Font, 400);
			// The text is measured with a 400 px wrap width; a 200x13 text gives a 240x45 form.
			this.Size = new System.Drawing.Size(32 + 8 + (int)size.Width, 32 + (int)size.Height);
		}
		protected override void Dispose(bool disposing)
		{
			if (this.hook != null)
				hook.Dispose();
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
