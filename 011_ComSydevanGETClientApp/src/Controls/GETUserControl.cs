/*
 * Base user control that translates its contents once through UIDictionary and can draw a
 * one-pixel border in OnPaint, with the padding matched to the border.
 */
using System;

namespace Com.Sydevan.GET.ClientApp.Controls {
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class GETUserControl: UserControl {
		bool _translated;
		bool custborder = false;


		public GETUserControl()
			: base() {
			_translated = false;
		}

		/// <summary>
		/// Later calls do nothing once translation has succeeded; if no dictionary instance exists
		/// yet, the flag stays false so a later call can still translate.
		/// </summary>
		public void Translate() {
			if (!_translated && UIDictionary.Instance != null) {
				UIDictionary.Instance.ApplyOnControl(this);
				_translated = true;
			}
		}

		/// <summary>
		/// Returns the key itself when no UIDictionary instance exists.
		/// </summary>
		public static string _T(string key) {
			if (UIDictionary.Instance != null) {
				return Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey(key);
			} else {
				return key;
			}
		}


		[Description("Gets the translation state of the control")]
		[Category("GET Behaviors")]
		public bool IsTranslated {
			get { return _translated; }
		}

		[DefaultValue(false)]
		public bool CustomBorder {
			get { return custborder; }
			set {
				custborder = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Hidden from the designer because OnPaint sets the padding on every paint.
		/// </summary>
		[Browsable(false)]
		protected new Padding Padding {
			get {
				return base.Padding;
			}
			set {
				base.Padding = value;
			}
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// GETUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "GETUserControl";
			this.Padding = new System.Windows.Forms.Padding(1);
			this.Load += new EventHandler(GETUserControl_Load);
			this.ResumeLayout(false);

		}

		void GETUserControl_Load(object sender, EventArgs e) {
			Translate();
		}



		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			if (custborder) {
				// DrawRectangle covers width+1 by height+1 pixels, so without the shrink the right
				// and bottom edges would fall outside the client area.
				Rectangle rext = this.ClientRectangle;
				rext.Width -= 1;
				rext.Height -= 1;
				e.Graphics.DrawRectangle(System.Drawing.SystemPens.ControlDark, rext);
				// The one-pixel padding keeps child controls from covering the border.
				this.Padding = new Padding(1);
			} else {
				this.Padding = new Padding(0);
			}
		}
	}
}
