/*
 * Turns a network edge into a labelled Go link. The edge weight sets the line width and a
 * percentage label, and directed edges get a filled arrow. Colours, width and font are
 * configurable through properties. Every link shares this converter's current brush and pen, and
 * Dispose releases them.
 */
using System;
using Northwoods.Go;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using System.Drawing;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.GoComponents
{
	public class DefaultGraphEdgeConverter : IGraphEdgeConverter,IDisposable
	{
		private Color textColor = SystemColors.WindowText;

		private Color backColor = SystemColors.Window;

		private SolidBrush arrowBrush = new SolidBrush(SystemColors.ButtonFace);

		private Pen edgePen = new Pen(SystemColors.WindowText);

		/// <summary>
		/// The system default font is shared process-wide, so Dispose only drops the reference to
		/// whatever font is held here.
		/// </summary>
		private Font textFont = SystemFonts.DefaultFont;


		public Color TextColor
		{
			get
			{
				return this.textColor;
			}
			set
			{
				this.textColor = value;
			}
		}

		public Color BackgroundColor
		{
			get
			{
				return this.backColor;
			}
			set
			{
				this.backColor = value;
			}
		}

		public Font TextFont
		{
			get
			{
				return this.textFont;
			}
			set
			{
				this.textFont = value;
			}
		}

		public Color EdgeColor
		{
			get
			{
				return this.edgePen.Color;
			}
			set
			{
				// Setting the colour or width builds a new Pen, so links converted earlier keep
				// the pen they were given.
				this.edgePen = new Pen(value, this.edgePen.Width);
			}
		}

		public float EdgeWidth
		{
			get
			{
				return this.edgePen.Width;
			}
			set
			{
				this.edgePen = new Pen(this.edgePen.Color, value);
			}
		}

		public Color ArrowColor
		{
			get
			{
				return this.arrowBrush.Color;
			}
			set
			{
				this.arrowBrush = new SolidBrush(value);
			}
		}


		public IGoLink Convert(INetEdge edge)
		{
			GoLabeledLink gl = new GoLabeledLink();
			gl.MidLabelCentered = true;
				
			gl.Brush = this.arrowBrush;
			// An edge with a NaN weight is drawn as a 1-pixel red line instead of using the shared
			// pen.
			if (float.IsNaN(edge.Weight))
			{
				gl.Pen = new Pen(Color.Red);
				gl.PenWidth = 1;
			}
			else
			{
				gl.Pen = this.edgePen;
				// The width grows in whole steps with the weight: 0.2 gives 0.3 + round(0.3) =
				// 0.3, 0.4 gives 0.3 + 1 = 1.3, and 1.0 gives 0.3 + round(1.5) = 2.3, because
				// Math.Round rounds halves to even.
				gl.PenWidth = 0.3f + (float)System.Math.Round(edge.Weight * 1.5f);
			}

			GoText lbl = new GoText();
			// Weights are treated as fractions, so 0.4 displays as "40.0 %".
			lbl.Text = string.Format("{0:##0.0} %", edge.Weight * 100);
			lbl.TextColor = textColor;
			lbl.BackgroundColor = backColor;
			lbl.Font = textFont;
			gl.MidLabel = lbl;

			if (edge.IsDirected)
			{
				gl.ToArrow = true;
				gl.ToArrowFilled = true;
				gl.ToArrowWidth = 10;
			}

            // Keeps the source edge and its ID on the link, so a selected link can be traced back
            // to the network edge.
            gl.UserObject = edge;
			gl.UserFlags = edge.ID;
			return gl;
		}

		#region IDisposable Membres

		public void Dispose()
		{
			if (this.arrowBrush != null)
                this.arrowBrush.Dispose();
			if (this.edgePen != null)
				this.edgePen.Dispose();
			if(this.textFont != null)
				this.textFont = null;

		}

		#endregion
	}
}
