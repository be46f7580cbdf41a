/*
 * Shows an entity graph in a force-directed Go view and lets the user act on its nodes and edges.
 * A caller sets EntityGraph and then calls RenderLayout, which lays the graph out and scales the
 * view to fit the nodes. Node lookups walk the view document's GoNodeF objects and match entities
 * by equality or by ID; a found node can be marked as entry point or have its web shown. Clicks on
 * nodes or edges open a context menu built from their business objects, by right click or single
 * click depending on a client setting. A menu item can ask the host for a new graph through
 * evtRequestNewGraph.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Northwoods.Go;
using GoVisualLib.Classes;
using GoVisualLib;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.Business.Graph;
using NGenerics.DataStructures.General;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;

namespace Com.Sydevan.GET.ClientApp.Controls
{
  internal sealed class GroupGroupViewControl: ViewGraphForce {

      #region Events
      /// <summary>
      /// EventHandler
      /// </summary>
      public event EventHandler<EntityEventArgs> evtRequestNewGraph;

      #endregion Events

      private System.ComponentModel.IContainer components;

      /// <summary>
      /// The two object click handlers are wired here and the background click handler in
      /// InitializeComponent; ClientSettings.UseContextClickForMenus decides which one of the two
      /// object handlers opens a menu.
      /// </summary>
      public GroupGroupViewControl()
      {
          InitializeComponent();

          goView1.ObjectContextClicked += new GoObjectEventHandler(goView1_ObjectContextClicked);
          goView1.ObjectSingleClicked += new GoObjectEventHandler(goView1_ObjectSingleClicked);
      }

      public NGenerics.DataStructures.General.Graph<MEntity> EntityGraph
      {
          get {
              return this.graph;
          }

          set {
              // Assigning the same reference is ignored, and a new graph is not drawn until
              // RenderLayout is called.
              if (this.graph == value)
                  return;
              this.graph = value;
          }
      }

      public Bitmap FullGraphImage
      {
          get {
              // Renders the whole document at scale 1 over its own bounds, so the image size
              // follows the laid-out graph rather than the visible window.
              return goView1.GetBitmapFromCollection(goView1.Document, goView1.Document.Bounds, 1f, true);
          }
      }

      /// <summary>
      /// Lazily yields the GoNodeF objects of the view's document on each enumeration; edges and
      /// other object kinds are skipped.
      /// </summary>
      private IEnumerable<GoNodeF> EntityNodes
      {
          get
          {
              foreach (GoObject item in goView1.Document)
              {
                  if (item is GoNodeF) {
                      yield return item as GoNodeF;
                  }
              }
          }
      }

      /// <summary>
      /// Same filtering as EntityNodes but for GoEdgeF edges; used to make every edge visible
      /// again.
      /// </summary>
      private IEnumerable<GoEdgeF> RelationEdges
      {
          get {
              foreach (GoObject item in goView1.Document) {
                  if (item is GoEdgeF) {
                      yield return item as GoEdgeF;
                  }
              }
          }
      }


      private void goView1_ObjectContextClicked(object sender, GoObjectEventArgs e) {
          if (ClientSettings.UseContextClickForMenus)
              this.ShowContextMenu(e);
      }

      private void goView1_ObjectSingleClicked(object sender, GoObjectEventArgs e) {
          if (!ClientSettings.UseContextClickForMenus)
              this.ShowContextMenu(e);
      }

      /// <summary>
      /// Show context menu for the given go-object
      /// </summary>
      /// <param name="e"></param>
      private void ShowContextMenu(GoObjectEventArgs e) {
          // The node and edge checks are separate ifs. For a node the menu is built from all its
          // entities wrapped in one BOList, and for an edge from its relation object. When no menu
          // is available the user gets a translated information message instead.
          if (e.GoObject.TopLevelObject is GoNodeF) {
              GoNodeF nodeF = (GoNodeF)e.GoObject.TopLevelObject;
              ContextMenuStrip ctxMenu = UIMenuParser.GetContextMenu(new BOList(nodeF.Entities.Elements), false);
              if (ctxMenu != null) {
                  // ViewPoint is in view coordinates, so it is converted to screen coordinates for
                  // the popup.
                  ctxMenu.Show(this.goView1.PointToScreen(e.ViewPoint));
              }
              else {
                  GETMessageBox.Show(UIDictionary.Instance._T("m_NoContextMenuAvailable"),
                     MessageBoxButtons.OK, MessageBoxIcon.Information);
              }
          }
          if (e.GoObject.TopLevelObject is GoEdgeF) {
              GoEdgeF edgeF = (GoEdgeF)e.GoObject.TopLevelObject;
              ContextMenuStrip ctxMenu = UIMenuParser.GetContextMenu(edgeF.oBORelation, false);
              if (ctxMenu != null) {
                  ctxMenu.Show(this.goView1.PointToScreen(e.ViewPoint));
              }
              else {
                  GETMessageBox.Show(UIDictionary.Instance._T("m_NoContextMenuAvailable"),
                     MessageBoxButtons.OK, MessageBoxIcon.Information);
              }
          }
      }

      /// <summary>
      /// Request a new graph for the chosen entity
      /// </summary>
      private void ContextMenuOptionClicked(object sender, EventArgs args) {
          // Expects a ToolStripMenuItem whose Tag holds the BOEntity; the casts throw for any
          // other sender or tag.
          ToolStripMenuItem sentMenu = (ToolStripMenuItem)sender;
          ContextMenuStrip cmenu = sentMenu.Owner as ContextMenuStrip;

          BOEntity sentEntity = (BOEntity)sentMenu.Tag;

          // New graph requested
          if (evtRequestNewGraph != null) {
              evtRequestNewGraph(this, new EntityEventArgs(sentEntity));
          }
      }

      public void RenderLayout() {
          // Returns early without a graph, leaving the view untouched.
          if (this.EntityGraph == null)
              return;
          
          // Layout must finish before FitInWindow, because the fit reads the node positions that
          // the layout produces.
          this.RenderLayout(true);
          this.FitInWindow();
      }

      public void FitInWindow() {
          RectangleF cb = this.ContentBounds;
          float wx = goView1.Width / cb.Width;
          float hy = goView1.Height / cb.Height;
          // Each axis ratio is reduced by 5% for a margin and the result is capped at 1, so small
          // graphs are never enlarged. Example: content of 1000x500 in an 800x600 view gives 0.8
          // and 1.2, which become 0.76 and 1.14 after the margin, so the scale is 0.76.
          this.ContentScale = Math.Min(Math.Min(wx * 0.95f, hy * 0.95f), 1.0f);
          // Scrolls so that the content's top-left corner sits at the view's origin.
          this.ContentLocation = new PointF(cb.X, cb.Y);
      }

      [Browsable(false)]
      public RectangleF ContentBounds
      {
          get
          {
              float minX = float.MaxValue; 
              float minY = float.MaxValue;
              float maxX = float.MinValue;
              float maxY = float.MinValue;
              
              // Builds the union of node rectangles, treating each Location as the top-left corner
              // and adding Width and Height; edges do not widen the bounds.
              foreach (GoNodeF nodeF in EntityNodes)
              {
                 
                  minX = Math.Min(minX, nodeF.Location.X);
                  minY = Math.Min(minY, nodeF.Location.Y);

                  maxX = Math.Max(maxX, nodeF.Location.X + nodeF.Width);
                  maxY = Math.Max(maxY, nodeF.Location.Y + nodeF.Height);

              }
              return new RectangleF(minX, minY, (maxX - minX), (maxY - minY));
          }
      }

      internal void HighlightNode(BOEntity entity) {
          // Only the first node in document order that holds the entity is highlighted; a missing
          // entity is ignored.
          GoNodeF toFocus = this.FindNode(entity);
          if (toFocus != null)
              toFocus.ShowWeb();
      }

      internal void HighlightNode(int intID) {
          GoNodeF toFocus = this.FindNode(intID);
          if (toFocus != null)
              toFocus.ShowWeb();
      }

      

      /// <summary>
      /// Matches with BOEntity.Equals against every entity a node holds, so a node that groups
      /// several entities is found through any of them.
      /// </summary>
      private GoNodeF FindNode(BOEntity entity) {
          GoNodeF found = null;
          foreach (GoNodeF nodeF in this.EntityNodes) {
              foreach (BOEntity ent in nodeF.Entities) {
                  if (ent.Equals(entity)) {
                      found = nodeF;
                      break;
                  }
              }
              // The inner break only ends the entity loop, so this check is needed to stop the
              // node loop as well.
              if (found != null)
                  break;
          }

          return found;
      }

      /// <summary>
      /// Same search as the entity overload, but it compares IDs, for callers that only have an
      /// entity number.
      /// </summary>
      private GoNodeF FindNode(int intID) {
          GoNodeF found = null;
          foreach (GoNodeF nodeF in this.EntityNodes) {
              foreach (BOEntity ent in nodeF.Entities) {
                  if (ent.ID == intID) {
                      found = nodeF;
                      break;
                  }
              }
              if (found != null)
                  break;
          }

          return found;
      }

      /// <summary>
      /// Returns location of node for given company
      /// </summary>
      /// <param name="entity"></param>
      public PointF GetNodeLocation(BOEntity entity) {
          GoNodeF toFind = this.FindNode(entity);
          // A missing node yields PointF.Empty, that is (0,0).
          if (toFind == null)
              return PointF.Empty;
          else {
              return toFind.Location;
          }
      }

      /// <summary>
      /// Searches for node containing given company
      /// </summary>
      /// <param name="entity">Company to search for</param>
      /// <param name="showWeb">Whether to show web of relationships on setting the entry point</param>
      public void SetEntryNode(BOEntity entity, bool showWeb) {
          GoNodeF toFocus = this.FindNode(entity);
          if (toFocus != null) {
              // Marks the node as entry point even when showWeb is false; when no node is found,
              // every node stays unchanged.
              toFocus.IsEntryPoint = true;
              if (showWeb) {
                  toFocus.ShowWeb();
              }
          }
      }

      /// <summary>
      /// Searches for node containing company with id
      /// </summary>
      /// <param name="intID">id of the company to focus</param>
      /// <param name="showWeb">Whether to show web of relationships on setting the entry point</param>
      public void SetEntryNode(int intID, bool showWeb) {
          GoNodeF toFocus = this.FindNode(intID);
          if (toFocus != null) {
              toFocus.IsEntryPoint = true;
              if (showWeb) {
                  toFocus.ShowWeb();
              }
          }

      }

      private void goView1_BackgroundSingleClicked(object sender, GoInputEventArgs e) {
          // Only a Ctrl+click on empty background acts, making every relation edge visible again;
          // a plain background click does nothing here.
          if (e.Control) {
              foreach (GoEdgeF edgeF in RelationEdges)
                  edgeF.Visible = true;
          }
      }


      #region Component Designer generated code

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      protected  override void Dispose(bool disposing)
      {
          if (disposing && (components != null))
          {
              components.Dispose();
          }
          base.Dispose(disposing);
      }

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          this.SuspendLayout();
          // 
          // goView1
          // 
          this.goView1.NoFocusSelectionColor = System.Drawing.Color.Transparent;
          this.goView1.PrimarySelectionColor = System.Drawing.Color.Transparent;
          this.goView1.BackgroundSingleClicked += new Northwoods.Go.GoInputEventHandler(this.goView1_BackgroundSingleClicked);
          // 
          // GroupGroupViewControl
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
          this.Name = "GroupGroupViewControl";
          this.ResumeLayout(false);

      }

      #endregion


  }
}
