/*
 * A Windows Forms control that shows a Graph<MEntity> in a GoView and turns clicks on its nodes
 * into events that carry the node's entities. The node colors and fonts live in one NodeTemplate,
 * and the edge colors in one EdgeTemplate. The public appearance properties pass straight through
 * to these templates, which both render methods hand to VisualOperationForce. RenderLayout clears
 * the document, draws from scratch and creates the VisualOperationForce that RenderLayoutDiff
 * reuses, so RenderLayout has to run first. A single balloon object and the last clicked node are
 * kept as shared state between the click handlers and RenderLayoutDiff.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Northwoods.Go;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.Business.Graph;
using GoVisualLib.Classes;
using NGenerics.DataStructures.General;

namespace GoVisualLib
{
    public class ViewGraphForce : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        protected Northwoods.Go.GoView goView1;
        /// <summary>
        /// Created by RenderLayout and reused by RenderLayoutDiff for incremental updates.
        /// </summary>
        private GoVisualLib.Classes.VisualOperationForce vo;
        protected NodeTemplate template = new NodeTemplate();
        protected EdgeTemplate edgetpl = new EdgeTemplate();
        /// <summary>
        /// The balloon currently placed in the document, or null. Background clicks and
        /// RenderLayoutDiff can remove it.
        /// </summary>
        private GoBalloon balloon;
        /// <summary>
        /// The node most recently single-clicked, set in goView1_ObjectSingleClicked.
        /// </summary>
        private GoNodeF lastClicked;

        public event EventHandler<EntityEventArgs> evtNodeDoubleClicked;
        public event EventHandler<EntityEventArgs> evtNodeClicked;
        public event EventHandler evtContentLocationChanged;
        public event EventHandler evtDeleteKeyPressed;
        public event EventHandler evtContentScaleChanged;

        /// <summary>
        /// Public field that both render methods read. Callers assign it before rendering.
        /// </summary>
        public Graph<MEntity> graph;
        #region Properties
        /// <summary>
        /// Every appearance setter only writes a field of template or edgetpl and does not redraw.
        /// A change shows up once a render method passes the template on again.
        /// </summary>
        [DefaultValue(typeof(Color), "SteelBlue")]
        [Category("Graph Appearance")]
        [Description("Gets or sets the node border color")]
        public Color NodeBorderColor
        {
            get
            {
                return this.template.BorderColor;
            }
            set
            {
                this.template.BorderColor = value;
            }
        }
        [DefaultValue(typeof(SystemColors), "White")]
        [Category("Graph Appearance")]
        [Description("Gets or sets the node background color")]
        public Color NodeBackgroundColor
        {
            get
            {
                return this.template.NodeBackColor;
            }
            set
            {
                this.template.NodeBackColor = value;
            }
        }
        [DefaultValue(null)]
        [Category("Graph Appearance")]
        [Description("Gets or sets the alternate node border color")]
        public Color AlternateNodeBorderColor
        {
            get
            {
                return this.template.AggrNodeLineColor;
            }
            set
            {
                this.template.AggrNodeLineColor = value;
            }
        }
        [DefaultValue(typeof(SystemColors), "LightSteelBlue")]
        [Category("Graph Appearance")]
        [Description("Gets or sets the alternate node background color")]
        public Color AlternateNodeBackgroundColor
        {
            get
            {
                return this.template.AggrNodeBackColor;
            }
            set
            {
                this.template.AggrNodeBackColor = value;
            }
        }
        [DefaultValue(typeof(SystemColors), "Yellow")]
        [Category("Graph Appearance")]
        [Description("Gets or sets the node background color")]
        public Color NodeHighlightColor
        {
            get
            {
                return this.template.NodeHighlightColor;
            }
            set
            {
                this.template.NodeHighlightColor = value;
            }
        }
        [DefaultValue(typeof(Font), "Arial")]
        [Category("Graph Appearance")]
        [Description("Gets or sets the font used inside the nodes")]
        public Font NodeFont
        {
            get
            {
                return this.template.NodeTextFont;
            }
            set
            {
                this.template.NodeTextFont = value;
                
            }
        }
        [DefaultValue(typeof(Color), "Black")]
        [Category("Graph Appearance")]
        [Description("Gets or sets the node text color")]
        public Color NodeTextColor
        {
            get
            {
                return this.template.NodeTextColor;
            }
            set
            {
                this.template.NodeTextColor = value;
            }
        }
        [DefaultValue(typeof(Color), "Red")]
        [Category("Graph Appearance")]
        [Description("Gets or sets the color used to render main text in navigable nodes")]
        public Color NavigableNodeTextColor
        {
            get
            {
                return this.template.NavigableNodeTextColor;
            }
            set
            {
                this.template.NavigableNodeTextColor = value;
            }
        }

        [ DefaultValue(typeof(Font), "Arial")]
        [Category("Graph Appearance")]
        [Description("Gets or sets the font used inside the circular nodes")]
        public Font AlternateNodeFont
        {
            get
            {
                return template.NodeSubTextFont;
            }
            set
            {
                this.template.NodeSubTextFont = value;
                
            }
        }
        [DefaultValue(typeof(Color), "Black")]
        [Category("Graph Appearance")]
        [Description("Gets or sets the node text color used in cicrular nodes")]
        public Color AlternateNodeTextColor
        {
            get
            {
                return this.template.NodeSubTextColor;
            }
            set
            {
                this.template.NodeSubTextColor = value;
            }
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
                // The equality check keeps repeated assignments of the same scale from raising
                // evtContentScaleChanged.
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
        [Category("Graph Appearance")]
        [Description("Gets or sets the graph location point")]
        [DefaultValue(typeof(PointF), "0;0")]
        public PointF ContentLocation
        {
            get
            {
                return goView1.DocPosition;
            }
            set
            {
                // PointF equality compares X and Y. Scrolling to the current position therefore
                // raises no evtContentLocationChanged.
                if (goView1.DocPosition != value)
                {
                    goView1.DocPosition = value;
                    if (evtContentLocationChanged != null)
                    {
                        evtContentLocationChanged(this, new EventArgs());
                    }
                }
            }
        }
        [DefaultValue(typeof(Color), "Silver")]
        [Category("Graph Appearance")]
        [Description("Gets or sets edges default color")]
        public Color EdgeColor
        {
            get
            {
                return this.edgetpl.Color;
            }
            set
            {
                this.edgetpl.Color = value;
            }
        }
        [DefaultValue(typeof(Color), "Red")] 
        [Category("Graph Appearance")]
        [Description("Gets or sets edges highlight color")]
        public Color EdgeHighlightColor
        {
            get
            {
                return this.edgetpl.HighlightColor;
            }
            set
            {
                this.edgetpl.HighlightColor = value;
            }
        }
        #endregion
        /// <summary>
        /// Returns the view's own selection collection, not a snapshot.
        /// </summary>
        public GoSelection Selection
        {
            get
            {
                return goView1.Selection;
            }
        }
        /// <summary>
        /// The designer code runs first so that goView1 and its Document exist before the template
        /// defaults and layers are set.
        /// </summary>
        public ViewGraphForce()
        {
            this.InitializeComponent();
            this.template.BorderColor = Color.SteelBlue;
            this.template.NodeTextColor = Color.Black;
            this.template.NodeBackColor = Color.White;
            this.template.AggrNodeBackColor = Color.Silver;
            // layer0 is created just above the bottom layer and layer1 above layer0. Making layer0
            // the links layer and layer1 the default layer places new links beneath new nodes.
            GoLayer layer0 = this.Document.Layers.CreateNewLayerAfter(this.Document.Layers.Bottom);
            GoLayer layer1 = this.Document.Layers.CreateNewLayerAfter(layer0);
            this.Document.LinksLayer = layer0;
            this.Document.DefaultLayer = layer1;
        }

        public GoDocument Document
        {
            get
            {
                return this.goView1.Document;
            }
        }
        /// <summary>
        /// customRend is forwarded unchanged to VisualOperationForce.RenderLayout. Clearing first
        /// means nothing from the previous drawing stays in the document.
        /// </summary>
        public void RenderLayout(bool customRend)
        {
            vo = new VisualOperationForce();
            this.goView1.Document.Clear();
            vo.RenderLayout(graph, goView1, this.template, this.edgetpl, customRend);
            // Scrolls so the top-left corner of the drawn content sits at the view's top-left
            // corner.
            this.goView1.DocPosition = this.goView1.Document.TopLeft;
        }
        /// <summary>
        /// Updates the existing drawing through RenderLayoutDiff2 without clearing it, using the vo
        /// that the last RenderLayout created.
        /// </summary>
        public void RenderLayoutDiff()
        {
            vo.RenderLayoutDiff2(graph, goView1, this.template, this.edgetpl);
            this.goView1.DocPosition = this.goView1.Document.TopLeft;

            // After the relayout, the balloon follows its anchor node at an offset of 50 on each
            // axis. A node at (100, 40) puts the balloon at (150, 90). If the anchor is no longer
            // a GoNodeF, the balloon is removed and the field is cleared.
            if (this.balloon != null)
            {
                GoNodeF node = balloon.Anchor as GoNodeF;
                if (node != null)
                {
                    this.balloon.Location = new PointF(node.Location.X + 50, node.Location.Y + 50);
                }
                else
                {
                    this.goView1.Document.Remove(balloon);
                    this.balloon = null;
                }
            }
        }

        /// <summary>
        /// Handles double clicks on graph nodes. BO nodes never raise evtNodeDoubleClicked, and CE
        /// nodes raise it only while m.IsSelected is true. Every other node type raises it with its
        /// Entities.
        /// </summary>
        private void goView1_ObjectDoubleClicked(object sender, Northwoods.Go.GoObjectEventArgs e)
        {
            // TopLevelObject lifts a click on any part of a node, such as its label or shape, up
            // to the node itself.
            if ((e.GoObject.TopLevelObject as GoNodeF) != null)
            {
                GoNodeF node = e.GoObject.TopLevelObject as GoNodeF;
                if (node.m.type == BoType.BO) return;
                if (node.m.type == BoType.CE)
                {
                    if (!node.m.IsSelected)
                        return;
                }
                if (evtNodeDoubleClicked != null)
                {
                    evtNodeDoubleClicked(this, new EntityEventArgs(node.Entities));
                }                
            }
        }

        /// <summary>
        /// Any existing balloon is taken out of the document first. CE and CX nodes then call
        /// ShowWeb inside a BeginUpdate/EndUpdate pair so the view repaints once. Every GoNodeF,
        /// whatever its type, is recorded in lastClicked and reported through evtNodeClicked.
        /// </summary>
        private void goView1_ObjectSingleClicked(object sender, Northwoods.Go.GoObjectEventArgs e)
        {
            if (balloon != null) { this.goView1.Document.Remove(balloon); }
            if ((e.GoObject.TopLevelObject as GoNodeF) != null)
            {
                GoNodeF node = e.GoObject.TopLevelObject as GoNodeF;
                this.goView1.BeginUpdate();
                if (node.m.type == BoType.CE || node.m.type == BoType.CX)
                {
                    node.ShowWeb();
                }
                this.goView1.EndUpdate();
                lastClicked = node;
                if (evtNodeClicked != null)
                {
                    evtNodeClicked(this, new EntityEventArgs(node.Entities));
                }
            }
        }

        /// <summary>
        /// Builds a read-only balloon 50 units right of and below the node, listing each entity's
        /// DisplayName on its own line. Each entity is cast to BOEntity during the loop.
        /// </summary>
        private void AttachBalloon(GoNodeF node)
        {
            balloon = new GoBalloon();
            balloon.Location = new PointF(node.Location.X + 50, node.Location.Y + 50);
            balloon.Editable = false;
            balloon.Copyable = false;
            balloon.Deletable = false;            
            StringBuilder sb = new StringBuilder();
            foreach (BOEntity ent in node.Entities)
            {
                sb.Append(ent.DisplayName);
                sb.Append("\n");
            }
            // Drops the trailing newline: entities "A" and "B" give "A\nB\n", which becomes
            // "A\nB". The node must have at least one entity, because trimming an empty builder
            // throws ArgumentOutOfRangeException.
            sb.Remove(sb.Length - 1, 1);
            
            balloon.Text = sb.ToString();
            balloon.Anchor = node;
            this.goView1.Document.Add(balloon);
        }


        /// <summary>
        /// A click on empty space removes the balloon, clears the field, and turns off highlighting
        /// on every GoEdgeF in the document.
        /// </summary>
        private void goView1_BackgroundSingleClicked(object sender, Northwoods.Go.GoInputEventArgs e)
        {
            if (this.balloon != null)
            {
                this.goView1.Document.Remove(this.balloon);
                this.balloon = null;
            }
            foreach (GoObject o in goView1.Document)
            {
                if (o is GoEdgeF)
                {
                    (o as GoEdgeF).Highlight(false);
                }

            }
        }


        /// <summary>
        /// AllowDelete is false, so the view deletes nothing itself. The Delete key is only
        /// forwarded to the host through evtDeleteKeyPressed.
        /// </summary>
        private void goView1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && evtDeleteKeyPressed != null)
            {
                evtDeleteKeyPressed(this, new EventArgs());
            }
        }

        /// <summary>
        /// A middle-button press replaces the view's current tool with a new GoToolPanning and
        /// starts it at once, so the drag pans the diagram.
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
        /// Designer-generated setup. AllowDelete, AllowInsert and AllowLink are off, so users
        /// cannot change the graph's structure in the view. The handlers above are attached to
        /// goView1 here.
        /// </summary>
        private void InitializeComponent()
        {
            this.goView1 = new Northwoods.Go.GoView();
            this.SuspendLayout();
            // 
            // goView1
            // 
            this.goView1.AllowDelete = false;
            this.goView1.AllowInsert = false;
            this.goView1.AllowLink = false;
            this.goView1.ArrowMoveLarge = 10F;
            this.goView1.ArrowMoveSmall = 1F;
            this.goView1.AutoPanRegion = new System.Drawing.Size(8, 8);
            this.goView1.AutoScrollDelay = 500;
            this.goView1.BackColor = System.Drawing.Color.White;
            this.goView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.goView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.goView1.DragsRealtime = true;
            this.goView1.HoverDelay = 800;
            this.goView1.Location = new System.Drawing.Point(0, 0);
            this.goView1.MaximumSelectionCount = 999;
            this.goView1.Name = "goView1";
            this.goView1.PrimarySelectionColor = System.Drawing.Color.SteelBlue;
            this.goView1.SecondarySelectionColor = System.Drawing.Color.LightSalmon;
            this.goView1.Size = new System.Drawing.Size(937, 569);
            this.goView1.TabIndex = 3;
            this.goView1.Text = "goView2";
            this.goView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.goView1_MouseDown);
            this.goView1.ObjectSingleClicked += new Northwoods.Go.GoObjectEventHandler(this.goView1_ObjectSingleClicked);
            this.goView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.goView1_KeyUp);
            this.goView1.BackgroundSingleClicked += new Northwoods.Go.GoInputEventHandler(this.goView1_BackgroundSingleClicked);
            this.goView1.ObjectDoubleClicked += new Northwoods.Go.GoObjectEventHandler(this.goView1_ObjectDoubleClicked);
            // 
            // ViewGraphForce
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.goView1);
            this.Name = "ViewGraphForce";
            this.Size = new System.Drawing.Size(937, 569);
            this.ResumeLayout(false);
        }
        #endregion

        
    }
}
