/*
 * Builds a collapsible panel: a title label and a clickable arrow picture above a fill-docked
 * TableLayoutPanel exposed as TablePanel. Clicking the arrow flips Collapsed, whose setter raises
 * CollapsedChanged. The constructor wires that event to OnCollapsedChanged, which calls
 * ExpandCollapse to set Height from CollapsedHeight or ExpandedHeight and swap the arrow image.
 * TitleBackgroundColor likewise raises an event that recolors the label and arrow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Com.BelroNex;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    public class ReportTableControl : GETUserControl
    {
        #region Properties
        /// <summary>
        /// Height used while collapsed; changing it does not resize the control until Collapsed is
        /// assigned again.
        /// </summary>
        private int collapsedHeight = 20;
        [DefaultValue(20), Category("Behavior")]
        public int CollapsedHeight
        {
            get => collapsedHeight;
            set => collapsedHeight = value;
        }

        private int expandedHeight = 200;
        [DefaultValue(200), Category("Behavior")]
        public int ExpandedHeight
        {
            get => expandedHeight;
            set 
            {
                this.expandedHeight = value;
                // Resizes the control at once, whether or not it is currently collapsed.
                this.Height = value;
            }
        }

        private Color titleBgColor = Color.LightSteelBlue;
        [DefaultValue(typeof(Color), "LightSteelBlue"), Description("Defines the background color used for the title bar")]
        public Color TitleBackgroundColor
        {
            get => titleBgColor;
            set
            {
                titleBgColor = value;
                this.TitleBackgroundColorChanged?.Invoke(this, new EventArgs());
            }            
        }

        private bool collapsed = false;
        [Browsable(false)]
        public bool Collapsed
        {
            get => collapsed;
            set
            {
                collapsed = value;
                // Raised on every assignment, even when the value is unchanged, so ExpandCollapse
                // reruns each time.
                this.CollapsedChanged?.Invoke(this, new EventArgs());
            }
        }

        public override string Text 
        {
            get => base.Text;
            set
            {
                base.Text = value;
                // Mirrors the text into the title label, which is where it is shown.
                this.ulTitle.Text = value;
            }
        }

        public TableLayoutPanel TablePanel
        {
            get => this.tlpContent;
        }
        
        private Dictionary<string, Point> cellKeys = null;

        #endregion

        #region Events

        public event EventHandler CollapsedChanged;
        public event EventHandler TitleBackgroundColorChanged;

        #endregion
        
        #region Constructors

        public ReportTableControl()
        {
            this.InitializeComponent();
            // Applies the initial color directly, because the change event only fires on later
            // assignments.
            this.ulTitle.BackColor = titleBgColor;
            this.cellKeys = new Dictionary<string, Point>();            
            // Drops the row and column styles added in InitializeComponent, leaving callers to
            // define their own through TablePanel.
            this.tlpContent.RowStyles.Clear();
            this.tlpContent.ColumnStyles.Clear();
            this.CollapsedChanged +=  OnCollapsedChanged;
            this.TitleBackgroundColorChanged += OnTitleBackgroundColorChanged;
        }

        #endregion
        
        private void pbExpandCollapse_Click(object sender, EventArgs e)
        {
            Collapsed = !Collapsed;
        }

        #region Protected Methods

        /// <summary>
        /// A derived override must call the base version, or toggling will no longer resize the
        /// control or swap the arrow.
        /// </summary>
        protected virtual void OnCollapsedChanged(Object sender, EventArgs e)
        {
            ExpandCollapse();
        }
                
        #endregion

        private void OnTitleBackgroundColorChanged(object sender, EventArgs e)
        {
            this.ulTitle.BackColor = this.TitleBackgroundColor;
            this.pbExpandCollapse.BackColor = this.TitleBackgroundColor;
        }

        #region Private Methods

        private void ExpandCollapse()
        {
            this.Height = this.Collapsed ? this.CollapsedHeight : this.ExpandedHeight;
            // popdown12 marks a collapsed panel and popup12 an expanded one; the designer starts
            // with popup12 to match Collapsed being false.
            this.pbExpandCollapse.Image = this.Collapsed ? GeneralResources.popdown12 : GeneralResources.popup12;
        }

        #endregion
        #region Private Resources
        private Com.BelroNex.ULabel ulTitle;
        private System.Windows.Forms.PictureBox pbExpandCollapse;
        private System.Windows.Forms.TableLayoutPanel tlpContent;
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ulTitle = new ULabel(components);
            pbExpandCollapse = new PictureBox();
            tlpContent = new TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)pbExpandCollapse).BeginInit();
            SuspendLayout();
            // 
            // ulTitle
            // 
            ulTitle.Dock = DockStyle.Top;
            ulTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            ulTitle.Location = new System.Drawing.Point(0, 0);
            ulTitle.Name = "ulTitle";
            ulTitle.Size = new System.Drawing.Size(849, 19);
            ulTitle.TabIndex = 0;
            ulTitle.Text = "[Title]";
            ulTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pbExpandCollapse
            // 
            pbExpandCollapse.Image = GeneralResources.popup12;
            pbExpandCollapse.Location = new System.Drawing.Point(834, 3);
            pbExpandCollapse.Name = "pbExpandCollapse";
            pbExpandCollapse.Size = new System.Drawing.Size(12, 12);
            pbExpandCollapse.TabIndex = 1;
            pbExpandCollapse.TabStop = false;
            pbExpandCollapse.Click += pbExpandCollapse_Click;
            // 
            // tlpContent
            // 
            tlpContent.ColumnCount = 1;
            tlpContent.ColumnStyles.Add(new ColumnStyle());
            tlpContent.Dock = DockStyle.Fill;
            tlpContent.Location = new System.Drawing.Point(0, 19);
            tlpContent.Name = "tlpContent";
            tlpContent.RowCount = 1;
            tlpContent.RowStyles.Add(new RowStyle());
            tlpContent.RowStyles.Add(new RowStyle(SizeType.Absolute, 325F));
            tlpContent.Size = new System.Drawing.Size(849, 325);
            tlpContent.TabIndex = 2;
            // 
            // ReportTableControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(tlpContent);
            Controls.Add(pbExpandCollapse);
            Controls.Add(ulTitle);
            Name = "ReportTableControl";
            Size = new System.Drawing.Size(849, 344);
            ((System.ComponentModel.ISupportInitialize)pbExpandCollapse).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
