/*
 * A ViewGraphForce subclass that keeps all of the base control's rendering, templates and events.
 * It adjusts the inherited goView1 in its own InitializeComponent, which runs after the base
 * constructor has already built the view and its layers.
 */
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Northwoods.Go;

namespace GoVisualLib
{
    public class ViewGraphGroup : ViewGraphForce
    {
        private System.ComponentModel.IContainer components;

        public ViewGraphGroup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Performs the same middle-button panning as the base class. Both handlers are subscribed
        /// to goView1.MouseDown.
        /// </summary>
        private void goView1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                goView1.Tool = new GoToolPanning(goView1);
                goView1.Tool.DoClick(new GoInputEventArgs());                
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        /// <summary>
        /// The view already exists here, so this code only sets properties on goView1 and adds a
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.goView1.AutoPanRegion = new System.Drawing.Size(8, 8);
            this.goView1.AutoScrollDelay = 500;
            this.goView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.goView1_MouseDown);
            // 
            // ViewGraphGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ViewGraphGroup";
            this.ResumeLayout(false);
        }
        #endregion                          
    }
}
