/*
 * Animated busy panel. While a timer exists, each tick moves the middle stop of a three-stop
 * gradient (col1, col2, col1) between 0 and 1, reversing at each end, and then repaints. With no
 * timer the panel paints solid col1, and when disabled it paints the system control colour. In
 * every state, stripes of BackColor are drawn every 10 pixels. StartEffect creates the timer and
 * StopEffect disposes it, so a non-null timer is what IsStarted and OnPaint treat as running.
 * Visible and Enabled only pause and resume that timer.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Com.Sydevan.GET.ClientApp.Controls
{
  /// <summary>
  /// Wait Panel for long opertions
  /// </summary>
  [Description("Panel usefull to indicate that an long operation is in progress")]
  public sealed class WaitPanelEx : UserControl
  {
    // Background WaitPanel
    private bool vertical = false;
    private Timer timer;
    private Color col1 = Color.LightGreen;
    private Color col2 = Color.White;
    /// <summary>
    /// Position of the gradient's middle stop; the tick handler keeps it within 0..1, and it starts
    /// at the centre.
    /// </summary>
    private float evol = 0.5f;
    /// <summary>
    /// Change of evol per tick; its sign flips at each end, so it is negative while the stop moves
    /// back toward 0.
    /// </summary>
    private float delta = .05f;
    /// <summary>
    /// Tick interval in milliseconds; a value of zero or less becomes 100 when the timer is
    /// created.
    /// </summary>
    private int delay = 100;

    public WaitPanelEx()
    {
      // Double buffering, all painting in WM_PAINT and user paint let OnPaint redraw every pixel
      // on each tick without a separate background erase.
      this.DoubleBuffered = true;
      this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
      this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
      this.SetStyle(ControlStyles.UserPaint, true);
    }

    public WaitPanelEx(Color col1, Color col2, bool vertical, int delay, float step, bool start)
      : this()
    {
      this.col1 = col1;
      this.col2 = col2;
      this.vertical = vertical;
      this.delay = delay;
      this.delta = step;
      // When start is true, the animation begins at once from the constructor.
      if (start) StartEffect();
    }

    [
    Category("Aspect"),
    Description("Gets or sets the first color"),
    DefaultValue(typeof(Color), "LightGreen")
    ]
    public Color Color1
    {
      get { return col1; }
      set
      {
        col1 = value;
        Invalidate();
      }
    }

    [
    Description("Gets or sets the second color"),
    Category("Aspect"),
    DefaultValue(typeof(Color), "White")
    ]
    public Color Color2
    {
      get { return col2; }
      set
      {
        col2 = value;
        Invalidate();
      }
    }

    [
    Category("Aspect"),
    DefaultValue(false),
    Description("Indicates that the color gradient must be vertical instead of horizontal")
    ]
    public bool Vertical
    {
      get { return vertical; }
      set
      {
        vertical = value;
        Invalidate();
      }

    }
    [
    Category("Aspect"),
    Description("Gets or sets the refresh timer delay in milliseconds"),
    DefaultValue(100)
    ]
    public int TimerDelay
    {
      get { return delay; }
      set
      {
        // A running timer keeps the interval it was created with, so a new delay takes effect only
        // by stopping the timer and creating a new one.
        if (timer == null)
          delay = value;
        else
        {
          this.StopEffect();
          delay = value;
          this.StartEffect();
        }
      }
    }

    [
    Description("Gets or sets the middle point step (0.0 < value <= 0.5)"),
    Category("Aspect"),
    DefaultValue(100.0f)
    ]
    public float GradientStep
    {
      get { return delta; }
      set
      {
        // Only values strictly between 0 and 0.5 pass. For example, 0.05 takes about 20 ticks to
        // move the stop from 0 to 1. The stored value is positive, so the stop next moves toward 1
        // whatever its previous direction.
        if (value <= 0.0f || value >= 0.5f) throw new ArgumentException();
        if (timer == null)
          delta = value;
        else
        {
          this.StopEffect();
          delta = value;
          this.StartEffect();
        }
      }
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // WaitPanelEx
      // 
      this.Name = "WaitPanelEx";
      this.Size = new System.Drawing.Size(333, 62);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Démarre animation
    /// </summary>
    public void StartEffect()
    {
      // Does nothing when a timer already exists, so repeated calls never add a second timer or
      // handler.
      if (timer == null)
      {
        timer = new Timer();
        timer.Tick += new EventHandler(OnTimerElapsed);
        timer.Interval = delay > 0 ? delay : 100;
        timer.Start();
      }
    }

    /// <summary>
    /// Stoppe animation
    /// </summary>
    public void StopEffect()
    {
      if (timer != null)
      {
        timer.Stop();
        // Disposing and clearing the timer marks the panel as stopped; the Invalidate that follows
        // repaints it in solid col1.
        timer.Dispose();
        timer = null;
      }
      this.Invalidate();
    }

    /// <summary>
    /// Surcharge Visible pour démarrer animation
    /// </summary>
    public new bool Visible
    {
      get { return base.Visible; }
      set 
      {
        // Hiding the panel only pauses the timer, so IsStarted stays true and the gradient branch
        // of OnPaint is still used.
        if (!value)
          if (timer != null) timer.Stop();
        if (value)
          if (timer != null) timer.Start();
        base.Visible = value; 
      }
    }

    /// <summary>
    /// Surcharge Enabled pour démarrer animation
    /// </summary>
    public new bool Enabled
    {
      get { return base.Enabled; }
      set 
      {
        if (value)
          if (timer != null) timer.Start();
        if (!value)
          if (timer != null) timer.Stop();

        base.Enabled = value; 
      }
    }

    /// <summary>
    /// Lecture seule qui indique si le timer est activé
    /// </summary>
    [BrowsableAttribute(false)]
    public bool IsStarted
    {
      get
      {
        return (timer != null);
      }
    }

    /// <summary>
    /// Miseà jour de l'etat du gradient couleur
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnTimerElapsed(object sender, EventArgs e)
    {
      // Starting from 0.5 with a step of 0.05, evol reaches about 1.0 after 10 ticks and is
      // clamped; delta then becomes -0.05, and about 20 ticks later it is clamped at 0 and turns
      // again.
      evol += delta;
      if (evol >= 1.0f)
      {
        evol = 1.0f;
        delta = -delta;
      }
      if (evol <= 0.0f)
      {
        evol = 0.0f;
        delta = -delta;
      }
      Invalidate();
    }

    /// <summary>
    /// Dessin!
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaint(PaintEventArgs e)
    {
      this.SuspendLayout();

      Rectangle r = ClientRectangle;
      if (Enabled)
      {
        if (timer != null)
        {
          // The brush's own start and end colours are replaced by InterpolationColors. An angle of
          // 90 gives a top-to-bottom gradient, and 0 gives left-to-right.
          LinearGradientBrush r1 = new LinearGradientBrush(r, col1, col1, vertical ? 90.0f : 0.0f);
          ColorBlend b = new ColorBlend(3);
          b.Positions[0] = 0.0f;
          b.Positions[1] = evol;
          b.Positions[2] = 1.0f;
          b.Colors[0] = b.Colors[2] = col1;
          b.Colors[1] = col2;
          r1.InterpolationColors = b;
          e.Graphics.FillRectangle(r1, r);
        }
        else
        {
          SolidBrush br = new SolidBrush(col1);
          e.Graphics.FillRectangle(br,r);
        }
      }
      else
        e.Graphics.FillRectangle(SystemBrushes.Control, r);

      // On dessine des lignes
      Pen p = new Pen(BackColor, 2.0f);
      for (int x = 0; x < r.Width; x += 10)
      {
        e.Graphics.DrawLine(p,x,0,x,r.Height);
      }

      this.ResumeLayout();
    }
  }
}
