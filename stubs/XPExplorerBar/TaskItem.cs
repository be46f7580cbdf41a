// Stands in for XPExplorerBar (not served by any registry): the link-like button of an expando and the tree view
// of the task pane, written from the GET client's calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XPExplorerBar
{
    /// <summary>
    /// A flat button drawn as a link: image before text, hand cursor, underlined while the mouse is on it.
    /// </summary>
    public class TaskItem : Button
    {
        public TaskItem()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.MouseOverBackColor = Color.Transparent;
            FlatAppearance.MouseDownBackColor = Color.Transparent;
            ForeColor = SystemColors.HotTrack;
            Cursor = Cursors.Hand;
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Font = new Font(Font, Font.Style | FontStyle.Underline);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Font = new Font(Font, Font.Style & ~FontStyle.Underline);
        }
    }

    /// <summary>
    /// The tree view of a task pane: a TreeView.
    /// </summary>
    public class XPTreeView : TreeView
    {
    }
}
