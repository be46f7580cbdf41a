/*
 * A Windows Forms control that keeps a gradient colour manager and an orientation. Setting either
 * property invalidates the control so that it is repainted. Painting reads the client rectangle
 * and branches on the orientation.
 */
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.GoComponents.GoColors;
using System.Drawing;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Legends
{
	public class GradientControlEx : Control
	{
		private float[] points = new float[] { 0, .5f, 1 };
		private Color[] colors = new Color[] { Color.Red, Color.Yellow, Color.Green };
		private GradientColorManager mgr;
		private Orientation orient;

		public GradientControlEx()
			: base()
		{ }

		/// <summary>
		/// The setter calls Invalidate, so assigning a manager schedules a repaint instead of
		/// drawing at once.
		/// </summary>
		public GradientColorManager ColorManager
		{
			get { return mgr; }
			set
			{
				mgr = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Like ColorManager, changing the orientation only marks the control for repainting.
		/// </summary>
		public Orientation Orientation
		{
			get { return orient; }
			set
			{
				orient = value;
				this.Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle clientRect = ClientRectangle;
			Graphics g = e.Graphics;

			if(this.Orientation == Orientation.Horizontal)
			{
				for(int i=0; i<clientRect.Height; i++)
				{
				}
			}
		}
	}
}
