using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using Com.BelroNex.Helpers;

namespace Com.BelroNex
{
	/// <summary>
	/// Component to display an activity progress indicator.
	/// </summary>
	[ToolboxItem(true)]
	public class ActivityTicker : UserControl
	{
		private int nbSteps = 16;
		private int nbBullets = 6;
		private int bulletSize = 8;
		private int timerInterval = 25;
		private Color[] colors;
		private int step;
		private Timer t;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Initializes a new instance of the <see cref="ActivityTicker"/> class.
		/// </summary>
		public ActivityTicker()
		{
			// Double buffering keeps the repaint on every tick from flickering.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.UserPaint, true);
			InitializeComponent();
			// Build the colours here so the first paint has an array before any colour or count
			// changes.
			colors = GradientHelper.CreateColors(this.BackColor, this.ForeColor, nbBullets);
		}

		/// <summary>
		/// Gets or sets the bullet count.
		/// </summary>
		/// <value>The bullet count.</value>
		[DefaultValue(6), Category("Appearance")]
		public int BulletCount
		{
			get
			{
				return this.nbBullets;
			}
			set
			{
				// BulletCount may not exceed Steps, so every bullet lands on a distinct ring
				// position.
				if (value < 1 || value > this.nbSteps)
					throw new ArgumentException();
				this.nbBullets = value;
				// Rebuild the gradient with the new count, since OnPaint reads colors[i] for every
				// bullet.
				this.colors = GradientHelper.CreateColors(this.BackColor, this.ForeColor, this.nbBullets);
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the size of the bullet.
		/// </summary>
		/// <value>The size of the bullet.</value>
		[DefaultValue(8)]
		[Category("Appearance")]
		public int BulletSize
		{
			get
			{
				return this.bulletSize;
			}
			set
			{
				this.bulletSize = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the speed in ms.
		/// </summary>
		/// <value>The speed.</value>
		[DefaultValue(25), Category("Behaviors")]
		public int Speed
		{
			get
			{
				return this.timerInterval;
			}
			set
			{
				this.timerInterval = value;
				// A running timer picks up the new interval now; otherwise Start applies it.
				if (this.t != null)
					this.t.Interval = this.timerInterval;
			}
		}

		/// <summary>
		/// Gets or sets the step.
		/// </summary>
		/// <value>The step.</value>
		[DefaultValue(16), Category("Appearance")]
		public int Steps
		{
			get
			{
				return this.nbSteps;
			}
			set
			{
				// Steps may not drop below BulletCount; at the cap of 180, each step is 2 degrees.
				if (value < this.nbBullets || value > 180)
					throw new ArgumentException();
				this.nbSteps = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Starts this instance.
		/// </summary>
		public void Start()
		{
			// Only create a timer when none exists, so repeated Start calls never attach a second
			// Tick handler.
			if (this.t == null)
			{
				this.t = new Timer();
				this.t.Interval = this.timerInterval;
				this.t.Tick += new EventHandler(OnTimerEvent);
				this.t.Start();
			}
		}

		/// <summary>
		/// Stops this instance.
		/// </summary>
		public void Stop()
		{
			if (this.t != null)
			{
				this.t.Stop();
				// A null timer marks the stopped state that IsStarted reports.
				this.t = null;
			}
		}

		/// <summary>
		/// Gets if the control is currently started.
		/// </summary>
		/// <value><c>true</c> if this instance is started; otherwise, <c>false</c>.</value>
		[Browsable(false)]
		public bool IsStarted
		{
			get
			{
				return this.t != null;
			}
		}

		private void OnTimerEvent(object sender, EventArgs e)
		{
			// Advance one ring position per tick, wrapping at Steps so step stays in 0..Steps-1.
			this.step = ++this.step % this.nbSteps;
			this.Invalidate();
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.ForeColorChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnForeColorChanged(EventArgs e)
		{
			this.colors = GradientHelper.CreateColors(this.BackColor, this.ForeColor, this.nbBullets);
			base.OnForeColorChanged(e);
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.BackColorChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnBackColorChanged(EventArgs e)
		{
			this.colors = GradientHelper.CreateColors(this.BackColor, this.ForeColor, this.nbBullets);

			base.OnBackColorChanged(e);
		}
		
		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Rectangle clientRectangle = this.ClientRectangle;
			// Use the shorter side less one bullet so whole bullets fit; a 40x30 area with size 8
			// gives radius (30-8)/2 = 11.
			int radius = ((clientRectangle.Width < clientRectangle.Height ? clientRectangle.Width : clientRectangle.Height) - this.bulletSize) / 2;
			Point cp = new Point(clientRectangle.X + clientRectangle.Width / 2 - 1, clientRectangle.Y + clientRectangle.Height / 2 - 1);
			
			e.Graphics.InterpolationMode = InterpolationMode.Bicubic;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			for (int i = 0; i < this.nbBullets; i++)
			{
				// Multiplying before dividing keeps precision: with 16 steps, bullet 2 at step 3
				// gives 5*360/16 = 112 degrees. The modulo wraps once i+step reaches Steps.
				int angle = (i + this.step) * 360 / this.nbSteps % 360;
				using (SolidBrush brush = new SolidBrush(this.colors[i]))
				{
					e.Graphics.FillEllipse(
						brush, 
						cp.X + Trigonometric.XCoord(radius, angle) - this.bulletSize/2, 
						cp.Y + Trigonometric.YCoord(radius, angle) - this.bulletSize / 2, 
						this.bulletSize,
						this.bulletSize);
				}
			}
		}
		
		/// <summary>
		/// Gets the default minimum size.
		/// </summary>
		/// <value>The default minimum size.</value>
		protected override Size DefaultMinimumSize
		{
			get
			{
				return new Size(22, 22);
			}
		}

		/// <summary>
		/// Gets the maximum default size of the control.
		/// </summary>
		/// <returns>The default maximum <see cref="T:System.Drawing.Size"/>.</returns>
		protected override Size DefaultMaximumSize
		{
			get
			{
				return new System.Drawing.Size(1024, 1024);
			}
		}

		/// <summary>
		/// Required by the Windows Forms designer
		/// </summary>
		/// <param name="disposing">True if disposing</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required for Windows Forms designer support
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// ActivityTicker
			// 
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
