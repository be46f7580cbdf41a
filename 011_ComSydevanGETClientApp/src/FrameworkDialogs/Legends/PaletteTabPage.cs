/*
 * A legend tab that lists each colour of a palette colour manager next to the KPI values mapped to
 * it, with a first row for the null colour. Setting ColorManager or KPI raises a private event
 * whose handler calls RedrawLegend. RedrawLegend does nothing until both are set, so the second
 * assignment builds the legend. Clicking a row highlights it and raises KPIValueSelected with the
 * values stored in that row's Tag. GetLegendBitmap draws the same legend into an image in columns
 * of twelve rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Com.BelroNex;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.GoComponents.GoColors;
using Com.Sydevan.GET.ClientApp.Controls;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Legends
{
	/// <summary>
	/// This class represents the "Colors" tab in the LegendDialog. It contains a
	/// legend to help the user figure out what's going on in the drawing and allows
	/// him/her to make customizations.
	/// </summary>
	class PaletteTabPage : TabPage, ILegendTabPage, ILegendPanelBase, ITranslated
	{
		#region Events

		#region ColorManagerChanged

		/// <summary>
		/// Subscribed only in the constructor and raised only by the ColorManager setter.
		/// </summary>
		private event EventHandler ColorManagerChanged;

		#endregion // ColorManagerChanged

		#region KPIChanged

		private event EventHandler KPIChanged;

		#endregion // KPIChanged

		#region KPIValueSelected

		public event EventHandler<KPIValueEventArgs> KPIValueSelected;

		#endregion // KPIValueSelected

		#region OnKPIChanged

		private void OnKPIChanged(object sender, EventArgs e)
		{
			this.RedrawLegend();
		}

		#endregion // OnKPIChanged

		#region OnColorManagerChanged

		private void OnColorManagerChanged(object sender, EventArgs e)
		{
			this.RedrawLegend();
		}

		#endregion // OnColorManagerChanged

		#endregion // Events

		#region Fields

		private GenericGraphWindow graphWnd;
		private PaletteColorManager colMgr;
		private KPIEventArgs args;
		private Label lblTitle;
		private FlowLayoutPanel flowLegend;
		private Label lblKpiDescription;
		/// <summary>
		/// The currently highlighted row; it is reset on each redraw because the old rows are
		/// disposed.
		/// </summary>
		public ColorPicker lastPicker;

		#endregion //Fields

		#region Constructor

		public PaletteTabPage()
			: base()
		{
			this.InitializeComponents();
			// These subscriptions make the ColorManager and KPI setters trigger a redraw.
			this.ColorManagerChanged += new EventHandler(OnColorManagerChanged);
			this.KPIChanged += new EventHandler(OnKPIChanged);
		}

		private void InitializeComponents()
		{
			// FlowLayoutPanel (legend itself)
			this.flowLegend = new FlowLayoutPanel();
			flowLegend.BackColor = Color.White;
			flowLegend.ForeColor = SystemColors.WindowText;
			flowLegend.Dock = DockStyle.Fill;
			flowLegend.FlowDirection = FlowDirection.TopDown;
			flowLegend.WrapContents = true;
			flowLegend.AutoScroll = true;
			// Added first so the Fill panel takes the space left by the two Top-docked labels
			// added after it.
			this.Controls.Add(flowLegend);

			// Label (KPI Property description)
			lblKpiDescription = new Label();
			lblKpiDescription.BackColor = SystemColors.Info;
			lblKpiDescription.Padding = new Padding(3);
			lblKpiDescription.AutoEllipsis = true;
			lblKpiDescription.AutoSize = false;
			lblKpiDescription.Dock = DockStyle.Top;
			lblKpiDescription.Size = new Size(200, 20);
			lblKpiDescription.Visible = false;
			this.Controls.Add(lblKpiDescription);

			// Title of KPI property
			this.lblTitle = new Label();
			lblTitle.Text = "[KPI property name]";
			lblTitle.TextAlign = ContentAlignment.MiddleLeft;
			lblTitle.Dock = DockStyle.Top;
			lblTitle.AutoSize = false;
			lblTitle.Font = new Font(this.Font.FontFamily, 14, FontStyle.Bold);
			lblTitle.BackColor = Color.White;
			lblTitle.ForeColor = Color.SteelBlue;
			lblTitle.Height = 25;
			this.Controls.Add(lblTitle);
		}

		private void RedrawLegend()
		{
			// Returns silently until both the manager and the KPI exist, so the order of
			// assignment does not matter.
			if(this.colMgr == null || this.args == null)
				return;

			this.SuspendLayout();

			// With no translator the raw keys show. For property Speed on entity Car, the title
			// reads "m_property_Speed (m_entity_Car)".
			this.lblTitle.Text = string.Format("{0} ({1})", _T(string.Format("m_property_{0}", this.args.PropertyDefinition.Name)), _T(string.Format("m_{0}_{1}", this.args.IsEntity ? "entity" : "relation", this.args.Definition.Name)));
			LegendDialog.UpdatePropertyDesc(this.lblKpiDescription, this.args.PropertyDefinition);

			// For each color, find all values that have this color and store
			// them in a dictionary: for each color, a list of values.
			Dictionary<Color, List<object>> dictColorValues = new Dictionary<Color, List<object>>();
			// The keys are sorted with the default comparer, so each colour lists its values in
			// ascending order. The keys must be mutually comparable, or Sort throws.
			List<object> keys = new List<object>(colMgr.Keys);
			keys.Sort();
			// Groups values by colour; keys 1, 2, 3 coloured red, red, blue give red: [1, 2] and
			// blue: [3].
			foreach(object o in keys)
			{
				Color c = this.colMgr[o];
				if(!dictColorValues.ContainsKey(c))
					dictColorValues.Add(c, new List<object>());
				dictColorValues[c].Add(o);
			}

			// Create controls

			this.lastPicker = null;
			// Removal runs from the end so the remaining indices stay valid, and each old row is
			// disposed.
			for(int j = this.flowLegend.Controls.Count - 1; j >= 0; j--)
			{
				Control old = this.flowLegend.Controls[j];
				this.flowLegend.Controls.RemoveAt(j);
				old.Dispose();
			}

			// Add the Null control
			ColorPicker ctrl;
			if(this.TryCreateColorControls(out ctrl))
			{
				ctrl.SelectedColor = this.colMgr.NullColor;
				ctrl.LabelText = _T("m_Null");
				// A null Tag makes a click on this row report null values.
				ctrl.Tag = null;
				flowLegend.Controls.Add(ctrl);
			}

			// The previous rows were removed above, so each redraw replaces the rows
			// already shown.
			foreach(Color c in dictColorValues.Keys)
			{
				if(this.TryCreateColorControls(out ctrl))
				{
					ctrl.SelectedColor = c;
					ctrl.LabelText = this.FormatValues(this.args.PropertyDefinition.TypeDef, dictColorValues[c]);
					// The values list stored here is what OnPickerClick passes on in
					// KPIValueEventArgs.
					ctrl.Tag = dictColorValues[c];
					this.flowLegend.Controls.Add(ctrl);
				}
			}

			this.ResumeLayout();
		}

		private string FormatValues(BOTypeDef typeDef, List<object> values)
		{
			List<string> list = new List<string>(values.Count);
			foreach(object o in values)
			{
				// Each value is formatted by its type definition with the program's number format
				// and then translated. Values 1 and 2 join as "1; 2".
				list.Add(this._T(typeDef.FormatValue(o, Program.NumberFormat)));
			}
			return string.Join("; ", list.ToArray());
		}

		/// <summary>
		/// Rows are read-only and only react to clicks. If construction throws, it returns false
		/// with a null picker and the caller skips that row.
		/// </summary>
		private bool TryCreateColorControls(out ColorPicker picker)
		{
			bool retVal = true;
			try
			{
				picker = new ColorPicker();
				picker.AutoSize = true;
				picker.AllowColorChange = false;
				picker.Selectable = false;
				picker.Click += OnPickerClick;
			}
			catch(Exception)
			{
				retVal = false;
				picker = null;
			}

			return retVal;
		}

		private void OnPickerClick(object sender, EventArgs e)
		{
			object values = (sender as ColorPicker).Tag;

			// The previous row is cleared first, so at most one row stays highlighted.
			if(this.lastPicker != null)
				this.lastPicker.Selected = false;

			this.lastPicker = sender as ColorPicker;
			this.lastPicker.Selected = true;

			KPIValueEventArgs ev = new KPIValueEventArgs(this.args, values);

			if(this.KPIValueSelected != null)
				this.KPIValueSelected(this, ev);
		}

		#endregion //Constructor

		#region ILegendTabPage Members

		public TabPage TabPage
		{
			get { return this; }
		}

		/// <summary>
		/// Draws onto a 1000x1000 scratch bitmap and returns a cropped copy. It needs both the
		/// colour manager and the KPI to be set.
		/// </summary>
		public Bitmap GetLegendBitmap()
		{
			Bitmap bitmap = new Bitmap(1000, 1000);

			Graphics g = Graphics.FromImage(bitmap);
			Font titleFont = this.lblTitle.Font;
			Color titleColor = this.lblTitle.ForeColor;
			Font propFont = this.Font;
			Color propColor = this.ForeColor;

			// The rows start 32 px below the top plus the title height. minX keeps the crop at
			// least as wide as the title plus 16 px.
			int startY = 32 + (int)g.MeasureString(this.lblTitle.Text, titleFont).Height,
				minX = (int)g.MeasureString(this.lblTitle.Text, titleFont).Width + 16;
			int startX = 16,
				maxWidth = int.MinValue;
			g.DrawString(this.lblTitle.Text, titleFont, new SolidBrush(titleColor), 16f, 16f);

			// Draw Null-color
			g.FillRectangle(new SolidBrush(this.colMgr.NullColor), startX, startY, 16, 16);
			g.DrawRectangle(Pens.Black, startX, startY, 16, 16);
			g.DrawString(_T("m_Null"), propFont, new SolidBrush(propColor), startX + 24, startY);

			// Counting starts at 1 because row 0 of the first column holds the null colour. Each
			// value sits at row i % 12, 24 px apart.
			int i = 1;
			foreach(object val in this.colMgr.Keys)
			{
				BOPropertyDef propDef = this.KPI.PropertyDefinition;
				string label;

				// Enum values are labelled with the key "m_{type name}_{value}"; other values use
				// ToString. Unlike RedrawLegend, the keys here are not sorted.
				if(propDef.TypeDef.IsEnum)
					label = _T(string.Format("m_{0}_{1}", propDef.TypeDef.Name, val));
				else
					label = val.ToString();

				SizeF size = g.MeasureString(label, propFont);
				maxWidth = (int)size.Width > maxWidth ? (int)size.Width : maxWidth;

				g.FillRectangle(new SolidBrush(this.colMgr[val]), startX, startY + (i%12)*24, 16, 16);
				g.DrawRectangle(Pens.Black, startX, startY + (i % 12) * 24, 16, 16);
				g.DrawString(label, propFont, new SolidBrush(propColor), startX + 24, startY + (i % 12) * 24);

				// Row 11 is the last in a column, so the next column starts after the widest label
				// plus 32 px. With 15 values, values 12 to 15 fill rows 0 to 3 of column two.
				if(i % 12 == 11)
				{
					startX += maxWidth + 32;
					maxWidth = int.MinValue;
				}
				i++;
			}
			// This adds the width of a last column that the loop did not close. With 5 values it
			// adds it; with 11 values the loop already did.
			if(colMgr.Count % 12 < 11)
				startX += maxWidth + 32;

			// crop image
			int height = startY + 312;
			if((colMgr.Count / 12) == 0)
			{
				height = startY + (1 + colMgr.Count) * 24;
			}
			// The crop takes the wider of the column extent and the title width, plus a 16 px
			// bottom margin.
			Rectangle r = new Rectangle(0, 0, (startX) > minX ? startX : minX, height + 16);
			Bitmap newImage = new Bitmap(r.Width, r.Height);
			Rectangle s = new Rectangle(0, 0, r.Width, r.Height);
			Graphics g2 = Graphics.FromImage(newImage);
			g2.DrawImage(bitmap, s, r, GraphicsUnit.Pixel);

			return newImage;
		}

		public GenericGraphWindow GraphWindow
		{
			get { return this.graphWnd; }
			set { this.graphWnd = value; }
		}

		public Com.Sydevan.GET.ClientApp.GoComponents.GoColors.IColorManager ColorManager
		{
			get { return this.colMgr; }
			set
			{
				// Only PaletteColorManager is accepted; anything else, including null, throws
				// ArgumentException before the legend is redrawn.
				if(!(value is PaletteColorManager))
					throw new ArgumentException();
				this.colMgr = value as PaletteColorManager;
				if(this.ColorManagerChanged != null)
					this.ColorManagerChanged(this, new EventArgs());
			}
		}

		public KPIEventArgs KPI
		{
			get { return this.args; }
			set
			{
				this.args = value;

				if(this.KPIChanged != null)
					this.KPIChanged(this, new EventArgs());
			}
		}

		public string _T(string key)
		{
			// Without a translator, keys are returned unchanged and appear as raw keys in the UI.
			if(this.Translator == null)
				return key;
			return this.Translator._T(key);
		}

		private ITranslator translator = null;

		public ITranslator Translator
		{
			get { return this.translator; }
			set { this.translator = value; }
		}
	}

	#endregion
}
