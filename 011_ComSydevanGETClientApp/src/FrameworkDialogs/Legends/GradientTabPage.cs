/*
 * A legend tab page for continuous colour managers. It shows a hidden description label and a
 * gradient bar that fills the rest of the page. Assigning ColorManager checks that the manager
 * type is continuous and then copies the manager's first and last points into the bar as its
 * bounds. It also sets three colours sampled from the manager. The translator and the graph window
 * are only stored here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.GoComponents.GoColors;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using System.Drawing;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.BelroNex;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Legends
{
	public class GradientTabPage : TabPage, ILegendTabPage, ILegendPanelBase, ITranslated
	{
		#region Fields

		private GenericGraphWindow wndGraph;
		private IColorManager mgr;
		private KPIEventArgs args;
		private Label lblKpiDescription;
		private ITranslator translator = null;

		#endregion // Fields

		#region Constructor

		public GradientTabPage() : base()
		{
			// This must run before anything touches GradientControl, because that property finds
			// the bar by name among the child controls.
			this.InitializeComponents();
		}

		/// <summary>
		/// Bounds go to the bar before the colour manager is set; the manager setter then gives
		/// the bar the manager's own bounds and colours.
		/// </summary>
		public GradientTabPage(IColorManager mgr, float minVal, float maxVal) : this()
		{
			GradientControl.LowerValue = minVal;
			GradientControl.UpperValue = maxVal;
			this.ColorManager = mgr;
		}

		private void InitializeComponents()
		{
			lblKpiDescription = new Label();
			lblKpiDescription.BackColor = SystemColors.Info;
			lblKpiDescription.Padding = new Padding(3);
			lblKpiDescription.AutoEllipsis = true;
			lblKpiDescription.AutoSize = false;
			lblKpiDescription.Dock = DockStyle.Top;
			lblKpiDescription.Size = new Size(200, 20);
			lblKpiDescription.Visible = false;
			this.Controls.Add(lblKpiDescription);

			GradientLegendControl gradientBar = new GradientLegendControl();
			gradientBar.BarWidth = 16;
			gradientBar.Dock = DockStyle.Fill;
			// GradientControl looks the bar up by this exact name, so renaming it here makes that
			// property return null.
			gradientBar.Name = "GradientBar";
			this.Controls.Add(gradientBar);
		}

		private GradientLegendControl GradientControl
		{
			// The lookup uses `as`, so it yields null when no control has that name or the control
			// is another type.
			get { return this.Controls["GradientBar"] as GradientLegendControl; }
		}

		#endregion Constructor

		#region Methods

		private void UpdateElements()
		{
			// The setter only checks ManagerType, so this cast assumes every continuous manager is
			// a GradientColorManager. Indexing points[0] needs at least one point; an empty list
			// throws here. For points {0, 50, 100}, the bar gets bounds 0 to 100.
			List<float> points = new List<float>(((GradientColorManager)mgr).Points);
			GradientControl.LowerValue = points[0];
			GradientControl.UpperValue = points[points.Count - 1];
			GradientControl.StartColor = mgr[points[0]];
			// The middle colour is sampled at the midpoint of the first and last points, not at a
			// stored middle point. For points {0, 10, 100}, it reads mgr[50].
			GradientControl.MiddleColor = mgr[(points[0] + points[points.Count - 1]) / 2];
			GradientControl.EndColor = mgr[points[points.Count - 1]];
		}
		#endregion // Methods

		#region ILegendTabPage Members

		public TabPage TabPage
		{
			get { return this; }
		}

		public event EventHandler<KPIValueEventArgs> KPIValueSelected;

		public System.Drawing.Bitmap GetLegendBitmap()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public GenericGraphWindow GraphWindow
		{
			get { return wndGraph; }
			set { wndGraph = value; }
		}

		public Com.Sydevan.GET.ClientApp.GoComponents.GoColors.IColorManager ColorManager
		{
			get { return mgr; }
			set
			{
                // A null value throws NullReferenceException here, before the continuity check.
                if (value.ManagerType != ColorManagerType.Continuous)
					throw new ArgumentException("Color manager must be continuous");
				mgr = value;
				// This overwrites any LowerValue and UpperValue set earlier, such as those from
				// the three-argument constructor.
				UpdateElements();
			}
		}

		public KPIEventArgs KPI
		{
			get { return args; }
			set { args = value; }
		}


		public ITranslator Translator
		{
			get { return translator; }
			set { translator = value; }
		}

		private string _T(string s)
		{
			if(Translator != null)
				return Translator._T(s);
			return s;
		}
		#endregion
	}
}
