/*
 * Turns a BOTypeDef's enumeration into display-text and value pairs, optionally sorted and
 * preceded by a null entry. It shows them either as a CheckedListBox or as children of one tree
 * root. Values found in the given selection start checked. OK copies the checked values into
 * CheckedValues and closes with OK; Cancel closes and leaves CheckedValues empty.
 * PopupLocationHelper computes the window's screen position next to the control that opens it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Com.BelroNex.Elements;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// The drop-down of EnumMultipleSelectionControl: the values of an enumeration (its short list
    /// when asked and when it has one), each with a check box, the current selection checked.
    /// A checked value is the enumeration key with useKeys, else its integer value; DBNull stands
    /// for the null choice. With asTree the values hang under one node that checks them all.
    /// </summary>
    internal sealed class EnumMultipleSelectionPopup : Form
    {
        private readonly CheckedListBox list;
        private readonly TreeView tree;
        private readonly List<object> checkedValues = new List<object>();

        public EnumMultipleSelectionPopup(BOTypeDef def, List<object> selection, bool shortlist, bool usekeys, bool shownull, bool sortItems, bool asTree)
        {
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(240, 260);

            BOEnumDef enumeration = def.Enumeration;
            // The short list is used only when it is asked for and the enumeration has one;
            // otherwise all keys are used.
            IEnumerable<string> keys = shortlist && enumeration.HasShortList ? enumeration.ShortList : enumeration.Keys;
            // With usekeys, both the text and the value are the key. Otherwise the text is the
            // translated formatted value and the value is the enumeration value.
            List<ComboBoxElement> items = keys.Select(k => new ComboBoxElement(
                usekeys ? k : TranslationDictionary.TranslateKey(def.FormatValue(enumeration[k].Value, null)),
                usekeys ? (object)k : enumeration[k].Value)).ToList();
            // Sorted by display text in the current culture, before the null entry is inserted, so
            // that entry always stays first.
            if (sortItems)
                items.Sort((a, b) => string.Compare(a.Key, b.Key, StringComparison.CurrentCulture));
            if (shownull)
                items.Insert(0, new ComboBoxElement(string.Format("({0})", TranslationDictionary.TranslateKey("m_operator_IsNull")), DBNull.Value));
            // An item starts checked if the selection holds its value, or holds a BOEnumDefData
            // whose Value equals it. For example, a BOEnumDefData with Value 3 checks the item
            // whose value is 3. A null selection checks nothing.
            Func<object, bool> isSelected = v => selection != null && selection.Any(s => Equals(s, v) || (s is BOEnumDefData && Equals(((BOEnumDefData)s).Value, v)));

            if (asTree)
            {
                tree = new TreeView();
                tree.CheckBoxes = true;
                tree.Dock = DockStyle.Fill;
                TreeNode root = tree.Nodes.Add(TranslationDictionary.TranslateKey("m_typedef_" + def.Name));
                foreach (ComboBoxElement item in items)
                    root.Nodes.Add(new TreeNode(item.Key) { Tag = item.Value, Checked = isSelected(item.Value) });
                root.Expand();
                tree.AfterCheck += (s, e) =>
                {
                    // Only user checks on the root propagate. Setting a child's Checked from code
                    // raises AfterCheck with Unknown, so this does not loop, and checking a child
                    // never changes the root.
                    if (e.Action != TreeViewAction.Unknown && e.Node == root)
                        foreach (TreeNode n in root.Nodes)
                            n.Checked = root.Checked;
                };
                Controls.Add(tree);
            }
            else
            {
                list = new CheckedListBox();
                list.CheckOnClick = true;
                list.Dock = DockStyle.Fill;
                foreach (ComboBoxElement item in items)
                    list.Items.Add(item, isSelected(item.Value));
                Controls.Add(list);
            }

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            Button btnCancel = new Button();
            btnCancel.Text = TranslationDictionary.TranslateKey("m_Cancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            Button btnOk = new Button();
            btnOk.Text = TranslationDictionary.TranslateKey("m_OK");
            // The values are collected before DialogResult is set, because setting it closes a
            // modal form.
            btnOk.Click += (s, e) => { CollectChecked(); DialogResult = DialogResult.OK; };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The checked values, in the order shown.
        /// </summary>
        public List<object> CheckedValues { get { return checkedValues; } }

        private void CollectChecked()
        {
            checkedValues.Clear();
            if (tree != null)
            {
                // Only the children of the single root are read; the root's own check is not
                // collected.
                foreach (TreeNode n in tree.Nodes[0].Nodes)
                    if (n.Checked)
                        checkedValues.Add(n.Tag);
            }
            else
            {
                // CheckedItems follows list order, so values come back in the order shown.
                foreach (ComboBoxElement item in list.CheckedItems)
                    checkedValues.Add(item.Value);
            }
        }
    }

    /// <summary>
    /// Places a drop-down window under the control that opens it, or above it when the screen has
    /// no room below.
    /// </summary>
    internal static class PopupLocationHelper
    {
        public static Point GetLocation(Control owner, Control popup)
        {
            // The owner's bottom-left corner, in screen coordinates.
            Point below = owner.PointToScreen(new Point(0, owner.Height));
            Rectangle area = Screen.FromControl(owner).WorkingArea;
            // x is clamped so the window stays within the working area. For example, with a right
            // edge of 1920, a popup width of 240 and an owner at x 1800, x becomes 1680.
            int x = Math.Max(area.Left, Math.Min(below.X, area.Right - popup.Width));
            // When the window would pass the bottom edge, it goes above the owner: below.Y minus
            // owner.Height is the owner's top. The result is clamped to the top of the working
            // area.
            if (below.Y + popup.Height > area.Bottom)
                return new Point(x, Math.Max(area.Top, below.Y - owner.Height - popup.Height));
            return new Point(x, below.Y);
        }
    }
}
