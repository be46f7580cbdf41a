using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace PRIRONOR
{
    /// <summary>
    /// A borderless, non-activating overlay that shows a screen snapshot of the area it covers and
    /// later animates away. It is hidden from the taskbar.
    /// </summary>
    public class CurtainForm : Form
    {
        const int SW_SHOWNOACTIVATE = 4;
        const int WM_ACTIVATE = 6;
        const int WA_INACTIVE = 0;
        const int WM_NCHITTEST = 0x84;
        const int HTTRANSPARENT = -1;

        // Screen bitmap
        Bitmap m_screenBmp;
        Graphics m_screenGraphics;

        // Animation related members
        Timer m_timer = new Timer();
        int m_frameDuration = 50; // affects the timer precision
        CurtainAnimation m_animation;
        int m_curAnimationStep;
        int m_totalAnimationSteps;
        int m_animationDuration;

        bool m_clickThrough;
        bool m_isAnimating;
        
        // Control we are bound to
        Control m_bindedControl;

        public CurtainForm()
        {
            InitializeComponent();

            // Set the timer interval to have a quite accurate animation (lower values makes it more reactive)
            m_frameDuration = 50;
            m_timer.Interval = m_frameDuration;

            // Link the timer tick to the form
            m_timer.Tick += timer_Tick;

            // Let the form be created as non focusable
            SetStyle(ControlStyles.Selectable, false);
            // This applies the Selectable change to the window that already exists.
            UpdateStyles();

            // Initial states
            Opacity = 0;
            // AnimationDuration is clamped against m_frameDuration, so m_frameDuration must be set
            // first.
            AnimationDuration = 250;
            ClickThrough = true;
        }

        /// <summary>
        /// Gets or sets the delai (in milliseconds) between two animations steps. 
        /// Note this is also the accuracy of the animations.
        /// </summary>
        public int FrameDuration
        {
            get { return m_frameDuration; }
            set
            {
                // Timer.Interval rejects values below 1, so those are raised to 1.
                if (value <= 0)
                    value = 1;
                m_frameDuration = value;
                m_timer.Interval = value;

                // Just to be sure the change is reflected
                AnimationDuration = AnimationDuration;
            }
        }

        /// <summary>
        /// Gets or sets the default duration for the hide animation.
        /// By default its 250 ms.
        /// </summary>
        public int AnimationDuration
        {
            get { return m_animationDuration; }
            set
            {
                // At least one frame, which makes at least two steps.
                if (value < m_frameDuration)
                    value = m_frameDuration;
                m_animationDuration = value;
            }
        }
        
        /// <summary>
        /// Gets or sets a boolean value that specifies whether clicks on this form are passed to the window below or if they are handled by this form.
        /// </summary>
        public bool ClickThrough
        {
            get { return m_clickThrough; }
            set { m_clickThrough = value; }
        }

        /// <summary>
        /// Gets or sets the opacity level applied to the layer above the window snapshot
        /// </summary>
        public new double Opacity
        {
            get { return base.Opacity; }
            set
            {
                // Our values aren't accurate enough, so hovering .999 value instead of 1 fixes the color issue
                if (value > 0.999)
                    value = 0.999;
                base.Opacity = value;
            }
        }

        public new void Show()
        {
            // Resets opacity, stops any running animation and unbinds before a new snapshot is
            // taken.
            Hide();
            Appear(null);
        }

        public new void Show(IWin32Window owner)
        {
            Hide();

            // Binding moves the form onto the control first, so the snapshot covers the control's
            // area.
            Control ctrl = Control.FromHandle(owner.Handle);
            if (ctrl != null) // may be null for non .net controls
                BindTo(ctrl);

            Appear(owner);
        }

        /// <summary>
        /// Hides the form using the specified animation.
        /// </summary>
        public void Hide(CurtainAnimation animation)
        {
            // A second call while an animation runs is ignored.
            if (m_isAnimating)
                return;

            m_animation = animation;
            animation.Begin(this);
            m_curAnimationStep = 0;
            // For example, 250 / 50 + 1 = 6 steps, with Animate called on steps 0 to 6.
            m_totalAnimationSteps = AnimationDuration / FrameDuration + 1;
            m_isAnimating = true;
            m_timer.Start();
        }

        public new void Hide()
        {
            Opacity = 0;
            m_timer.Stop();
            m_isAnimating = false;
            UnBind();
            base.Hide();
        }

        public void Fade()
        {
            Hide(new FadeCurtain());
        }

        public new void Close()
        {
            // Close may come from another thread, e.g. the AutoCloseCurtain finalizer. BeginInvoke
            // queues it for the UI thread without waiting.
            if (InvokeRequired)
            {
                BeginInvoke(new NoParamDelegate(Close));
                return;
            }

            Hide();
            base.Close();
        }

        /// <summary>
        /// Call before displaying this form to bind it to the control.
        /// When the binded control is moved, the screenshot will be automatically refreshed but
        /// it will not if it is resized.
        /// The form is moved to the same position as the control
        /// </summary>
        /// <param name="control"></param>
        void BindTo(Control control)
        {
            if (m_bindedControl != null)
                UnBind();

            // Bounds are set before m_bindedControl is assigned. The Hide that OnResize triggers
            // therefore cannot unbind the new control.
            var ctrlRect = ComputeControlScreenBounds(control);
            // Initial size
            if (Bounds != ctrlRect)
                Bounds = ctrlRect;

            // The handlers are attached to the top-level form, so only moves of the whole window
            // are followed. Moving the control inside its form is not.
            control.TopLevelControl.LocationChanged += bindedControl_LocationChanged;
            control.TopLevelControl.HandleDestroyed += bindedControl_HandleDestroyed;
            // The owner follows the bound control's form. An owned form stays above its owner.
            if (Owner != (control.TopLevelControl as Form))
            {
                Owner = control.TopLevelControl as Form;

                BringToFront();
            }

            m_bindedControl = control;
        }

        Rectangle ComputeControlScreenBounds(Control control)
        {
            // A top-level control's Bounds are already in screen coordinates.
            if (control.TopLevelControl == control)
                return control.Bounds;

            // This keeps the control's width and height and places the rectangle at the screen
            // position of its client origin.
            Rectangle r = control.Bounds;
            r.X = 0;
            r.Y = 0;
            return control.RectangleToScreen(r);
        }

        void UnBind()
        {
            if (m_bindedControl != null && m_bindedControl.TopLevelControl != null)
            {
                m_bindedControl.TopLevelControl.LocationChanged -= bindedControl_LocationChanged;
                m_bindedControl.TopLevelControl.HandleDestroyed -= bindedControl_HandleDestroyed;
            }
            m_bindedControl = null;
        }

        void bindedControl_LocationChanged(object sender, EventArgs e)
        {
            Rectangle r = ComputeControlScreenBounds(m_bindedControl);
            Left = r.X;
            Top = r.Y;
            // This repaints the stored snapshot at the new position; no new capture is taken.
            Refresh();
        }

        void bindedControl_HandleDestroyed(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnResize(EventArgs e)
        {
            // Any resize ends the animation and replaces the bitmap with one of the new size,
            // discarding the old snapshot.
            Hide();
            CreateCurtainScreenBitmap(Bounds);
            base.OnResize(e);
        }

        void CreateCurtainScreenBitmap(Rectangle bounds)
        {
            Clear(); // dispose our rendering objects

            // Create the form with a layout compatible with the current display depth
            using (var g = CreateGraphics())
            {
                m_screenBmp = new Bitmap(bounds.Width, bounds.Height, g);
                m_screenGraphics = Graphics.FromImage(m_screenBmp);
            }
        }

        /// <summary>
        /// Here we put the core of the displaying process.
        /// </summary>
        void Appear(IWin32Window owner)
        {
            // Take a snapshot
            DisplayStillImage();

            // Displays the form
            Opacity = 0;
            // With opacity 0 and step 0, the first OnPaint raises the opacity once the snapshot
            // can be drawn.
            m_curAnimationStep = 0;

            // Shows the form without activating it (through Windows Forms where user32 has no such entry, as under Mono)
            try
            {
                ShowWindow(Handle, SW_SHOWNOACTIVATE);
            }
            catch (EntryPointNotFoundException)
            {
                Visible = true;
            }
            Refresh();
        }

        void DisplayStillImage()
        {
            try
            {
                TakeScreenSnapshot();
            }
            catch
            {
                // user may have dragged the control to another screen, in which case our bitmap is invalid
                CreateCurtainScreenBitmap(Bounds);
                // A failure on the second attempt propagates to the caller.
                TakeScreenSnapshot();
            }
            // The bitmap belongs to this form and is disposed in Clear.
            BackgroundImage = m_screenBmp;
        }

        void TakeScreenSnapshot()
        {
            // The bitmap must be at least Bounds.Size; the image is drawn at its origin.
            m_screenGraphics.CopyFromScreen(Bounds.Left, Bounds.Top, 0, 0, Bounds.Size);
        }

        /// <summary>
        /// Called for each animation step until the animation has finished.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            // After End and Hide, Animate still runs once with step equal to totalSteps. For the
            // fade this sets opacity 0.
            if (m_curAnimationStep >= m_totalAnimationSteps)
            {
                // Final transition from which we can't turn back
                m_animation.End(this);
                Hide();
            }

            // Display the animation
            m_animation.Animate(this, m_curAnimationStep, m_totalAnimationSteps);
            m_curAnimationStep++;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_screenBmp != null)
            {
                // takes care of the initial delay before the animation starts
                if (Opacity == 0 && m_curAnimationStep == 0)
                    Opacity = 0.999;

                base.OnPaint(e);
            }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_ACTIVATE:
                    // The form has been activated: give the focus back to the previously active window
                    if (((int)m.WParam & 0xFFFF) != WA_INACTIVE && m.LParam != IntPtr.Zero)
                    {
                        Control c = Control.FromHandle(m.LParam);
                        if (c != null)
                            c.Focus();
                    }
                    break;
                case WM_NCHITTEST:
                    // HTTRANSPARENT passes mouse input to the window beneath, but only while
                    // animating. A still curtain takes clicks.
                    if (m_clickThrough && m_isAnimating)
                    {
                        m.Result = new IntPtr(HTTRANSPARENT);
                        return;
                    }
                    break;
            }

            // Default windows processing
            base.WndProc(ref m);
        }

        void Clear()
        {
            if (m_screenGraphics != null)
                m_screenGraphics.Dispose();
            if (m_screenBmp != null)
                m_screenBmp.Dispose();

            m_screenGraphics = null;
            m_screenBmp = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            // Clear also runs when called from the finalizer, not only from Dispose.
            Clear();
            // From the finalizer, Mono's Form would reach its owner's window on the finalizer's thread, and throw.
            if (disposing)
                base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LoadingCurtainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LoadingCurtainForm";
            this.Opacity = 0.99D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "LoadingCurtainForm";
            this.ResumeLayout(false);

        }

        delegate void NoParamDelegate();

        #region Win32 APIs

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);            

        #endregion
    }

    /// <summary>
    /// The finalizer closes the curtain when this wrapper is collected. It runs on the finalizer
    /// thread, so Close marshals to the UI thread.
    /// </summary>
    class AutoCloseCurtain
    {
        // Ceci permet de refermer la fenetre lorsque l'objet est supprimé (utilise dans le cas ou on delegue le Show)
        CurtainForm m_curtain = new CurtainForm();

        public AutoCloseCurtain()
        {
        }

        public CurtainForm Curtain
        {
            get { return m_curtain; }
        }

        ~AutoCloseCurtain()
        {
            m_curtain.Close();
        }
    }
}
