/*
 * A Windows Forms control that fills itself with one GoView and draws a Graph<VEntity> into it.
 * The graph and a shared NodeTemplate go to VisualOperation.RenderHLayout, and the call is wrapped
 * in BeginUpdate/EndUpdate under a wait cursor. ContentScale reads and writes the view's DocScale
 * and raises evtContentScaleChanged only when the scale really changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.Business.Graph;
using GoVisualLib.Classes;
using Northwoods.Go;
using NGenerics.DataStructures.General;


namespace GoVisualLib
{ 
    public class ViewGraph2Group : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        protected Northwoods.Go.GoView goView1;
        protected Graph<VEntity> _Graph1;
        protected NodeTemplate oNodeTemplate;
        protected GoLayeredDigraph _layout1;

        public event EventHandler evtContentScaleChanged;

        public ViewGraph2Group()
        {
            // The template is built before InitializeComponent, so it already exists whenever a
            // render runs.
            oNodeTemplate = new NodeTemplate();
            InitializeComponent();
        }

        public void RenderLayout(Graph<VEntity> graph)
        {
            _Graph1 = graph;
            RenderLayout();
        }
        /// <summary>
        /// This overload draws whatever graph the last RenderLayout(graph) call stored in _Graph1.
        /// Each call wraps the shared oNodeTemplate in a new VisualOperation.
        /// </summary>
        public void RenderLayout()
        {

            this.Cursor = Cursors.WaitCursor;

            this.goView1.BeginUpdate();
            VisualOperation vo = new VisualOperation(oNodeTemplate);
            vo.RenderHLayout(_Graph1, goView1);

            this.goView1.EndUpdate();
            this.Cursor = Cursors.Arrow;

        }

        [DefaultValue(1.0f)]
        [Category("Graph Appearance")]
        [Description("Gets or sets the graph scale factor")]
        public float ContentScale
        {
            get
            {
                return goView1.DocScale;
            }
            set
            {
                // Setting the scale the view already has does nothing and raises no event. For
                // example, assigning 1.0 while DocScale is 1.0 is silent.
                if (goView1.DocScale != value)
                {
                    goView1.DocScale = value;
                    if (evtContentScaleChanged != null)
                    {
                        evtContentScaleChanged(this, new EventArgs());
                    }
                }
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
        private void InitializeComponent()
        {
            this.goView1 = new Northwoods.Go.GoView();
            this.SuspendLayout();
            // 
            // goView1
            // 
            this.goView1.ArrowMoveLarge = 10F;
            this.goView1.ArrowMoveSmall = 1F;
            this.goView1.BackColor = System.Drawing.Color.White;
            this.goView1.BoundingHandlePenWidth = 0F;
            this.goView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.goView1.Location = new System.Drawing.Point(0, 0);
            this.goView1.Name = "goView1";
            this.goView1.Size = new System.Drawing.Size(937, 569);
            this.goView1.TabIndex = 1;
            this.goView1.Text = "goView1";
            // 
            // ViewGraph2Group
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.goView1);
            this.Name = "ViewGraph2Group";
            this.Size = new System.Drawing.Size(937, 569);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
