/*
 * Checks that the program's filter tree control refuses a drag that would drop a group into its
 * own subtree. It builds a root group with one child group through the control's own menu handler,
 * then calls its DragOver handler directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace GET.Tests.ClientControls
{
    [Collection("Resources")]
    public class FilterTreeTests
    {
        [Fact]
        public void TheFilterTreeRefusesToDropAGroupInsideItsOwnBranch()
        {
            using (Form form = new Form())
            {
                // the filter tree is internal to the program: made by reflection
                Control filters = (Control)Activator.CreateInstance(typeof(Com.Sydevan.GET.ClientApp.ECAS.v2.EcasIdentity).Assembly
                    .GetType("Com.Sydevan.GET.ClientApp.Controls.Filters.BOFilterTreeControl"), true);
                filters.Dock = DockStyle.Fill;
                form.Controls.Add(filters);
                // Showing the form creates the window handles, so the tree nodes' Bounds hold real
                // positions when read below.
                form.Show();
                // the context menu's And, twice: the root group, then a group under it
                Reflect.Call(filters, "ctxtAddAnd_Click", null, EventArgs.Empty);
                Reflect.Call(filters, "ctxtAddAnd_Click", null, EventArgs.Empty);
                TreeView tree = (TreeView)filters.GetType().GetField("treeFilter", Reflect.Any).GetValue(filters);
                TreeNode root = tree.Nodes[0];
                Rectangle child = root.Nodes[0].Bounds;

                // the root dragged over its child
                Point over = tree.PointToScreen(new Point(child.X + child.Width / 2, child.Y + child.Height / 2));
                DragEventArgs drag = new DragEventArgs(new DataObject(root), 0, over.X, over.Y, DragDropEffects.Move | DragDropEffects.Copy, DragDropEffects.None);
                Reflect.Call(filters, "treeFilter_DragOver", tree, drag);
                // The args start with None and allow Move and Copy; the handler must leave the
                // effect at None.
                Assert.Equal(DragDropEffects.None, drag.Effect);
            }
        }
    }
}
