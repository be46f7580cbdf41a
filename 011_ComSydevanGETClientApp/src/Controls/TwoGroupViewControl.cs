/*
 * Graph canvas control. Right-clicking a GoNodeHoris node opens the context menu built for that
 * node's entity at the point of the click. The control can also render the whole graph document to
 * a bitmap.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

using Northwoods.Go;
using Northwoods.Go.Layout;

namespace Com.Sydevan.GET.ClientApp.Controls
{
  // Vue canevas
  internal sealed class TwoGroupViewControl : GoVisualLib.ViewGraph2Group
  {
    System.ComponentModel.IContainer components = null;

    public TwoGroupViewControl()
    {
      this.InitializeComponent();

      goView1.ObjectContextClicked += new GoObjectEventHandler(goView1_ObjectContextClicked);
    }

    void goView1_ObjectContextClicked(object sender, GoObjectEventArgs e)
    {
      // Si on clique sur un noeud...
      if (e.GoObject.TopLevelObject is GoVisualLib.Classes.GoNodeHoris)
      {
        // TopLevelObject is used, so a click on any part of a node resolves to the node itself.
        GoVisualLib.Classes.GoNodeHoris nd = (GoVisualLib.Classes.GoNodeHoris)e.GoObject.TopLevelObject;

        // Menu contextuel du noeud
        ContextMenuStrip m = UIMenuParser.GetContextMenu(nd.Entity, false);

        // ViewPoint is in view coordinates, so it is converted to screen coordinates before Show.
        m.Show(this.goView1.PointToScreen(e.ViewPoint));
      }
    }

    public System.Drawing.Bitmap FullGraphImage
    {
      get
      {
        // Renders the document's full bounds at scale 1.0, so the bitmap size follows the graph's
        // extent rather than the visible area.
        return goView1.GetBitmapFromCollection(goView1.Document, goView1.Document.Bounds, 1.0f, true);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // TwoGroupViewControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.Name = "TwoGroupViewControl";
      this.ResumeLayout(false);
    }
    #endregion

  }
}
