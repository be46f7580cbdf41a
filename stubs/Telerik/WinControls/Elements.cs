// Stand-in for Telerik UI for WinForms: light visual elements drawn inside a control, the command bar items of
// the grid's paging panel, and menus. Written from the GET client's own calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Paint;
using Telerik.WinControls.UI.Localization;

namespace Telerik.WinControls.UI
{
    public class UIItemBase : RadItem
    {
        public bool DrawFill { get; set; }
    }

    /// <summary>An element that measures, arranges and paints itself and its children inside its control.</summary>
    public class LightVisualElement : UIItemBase
    {
        public ContentAlignment TextAlignment { get; set; }
        public ContentAlignment ImageAlignment { get; set; }
        public Color BorderColor { get; set; }
        public bool DrawText { get; set; } = true;
        public bool CaptureOnMouseDown { get; set; }
        public bool DoubleClickEnabled { get; set; } = true;
        public bool NotifyParentOnMouseInput { get; set; } = true;
        public bool ShouldPaintChildren { get; set; } = true;
        public Image Image { get; set; }
        public TextImageRelation TextImageRelation { get; set; }

        /// <summary>
        /// Measures only the text against MinSize and leaves out the image, padding, border and
        /// child elements, all of which Telerik's own LightVisualElement layout takes into account.
        /// </summary>
        protected virtual SizeF MeasureOverride(SizeF availableSize)
        {
            SizeF s = SizeF.Empty;
            if (DrawText && !string.IsNullOrEmpty(Text))
                s = TextRenderer.MeasureText(Text, Font ?? Control.DefaultFont);
            return new SizeF(Math.Max(s.Width, MinSize.Width), Math.Max(s.Height, MinSize.Height));
        }

        /// <summary>Places the children in the final size; each child fills it unless arranged otherwise.</summary>
        protected virtual SizeF ArrangeOverride(SizeF finalSize)
        {
            foreach (LightVisualElement child in Children.OfType<LightVisualElement>())
                child.Arrange(new RectangleF(PointF.Empty, finalSize));
            return finalSize;
        }

        public void Measure(SizeF availableSize) { DesiredSize = MeasureOverride(availableSize); }

        public void Arrange(RectangleF rect)
        {
            Bounds = Rectangle.Round(rect);
            foreach (LightVisualElement child in Children.OfType<LightVisualElement>())
                child.Measure(rect.Size);
            ArrangeOverride(rect.Size);
        }

        public RectangleF GetClientRectangle(SizeF finalSize)
        {
            return new RectangleF(Padding.Left, Padding.Top, finalSize.Width - Padding.Horizontal, finalSize.Height - Padding.Vertical);
        }

        public RectangleF GetBorderPaintRect(int angle, SizeF scale)
        {
            return new RectangleF(0, 0, Bounds.Width * scale.Width, Bounds.Height * scale.Height);
        }

        /// <summary>Paints the fill, the border and the text, in the element's own coordinates.</summary>
        protected virtual void PaintElement(IGraphics graphics, float angle, SizeF scale)
        {
            Rectangle r = new Rectangle(0, 0, Bounds.Width - 1, Bounds.Height - 1);
            // The fill here is one solid BackColor. Telerik's fill can also blend the further back
            // colours according to its gradient style.
            if (DrawFill && !BackColor.IsEmpty)
                graphics.FillRectangle(r, BackColor);
            if (!BorderColor.IsEmpty)
                graphics.DrawRectangle(r, BorderColor);
        }

        protected virtual void OnMouseEnter(EventArgs e) { }
        protected virtual void OnMouseLeave(EventArgs e) { }
        protected virtual void OnMouseUp(MouseEventArgs e) { }

        internal void RaiseMouseEnter() { OnMouseEnter(EventArgs.Empty); }
        internal void RaiseMouseLeave() { OnMouseLeave(EventArgs.Empty); }
        internal void RaiseMouseUp(MouseEventArgs e) { OnMouseUp(e); }

        /// <summary>Arranges the element in its bounds (in control coordinates) and paints its children.</summary>
        internal void PaintTree(Graphics g)
        {
            Rectangle outer = Bounds;
            Arrange(outer);
            Bounds = outer;
            PaintChildren(g, outer.Location);
        }

        private void PaintChildren(Graphics g, Point origin)
        {
            if (!ShouldPaintChildren)
                return;
            foreach (LightVisualElement child in Children.OfType<LightVisualElement>().Where(c => c.Visibility == ElementVisibility.Visible))
            {
                Point at = new Point(origin.X + child.Bounds.X, origin.Y + child.Bounds.Y);
                System.Drawing.Drawing2D.GraphicsState state = g.Save();
                g.TranslateTransform(at.X, at.Y);
                child.PaintElement(new GdiGraphics(g), 0, new SizeF(1, 1));
                g.Restore(state);
                child.PaintChildren(g, at);
            }
        }

        /// <summary>The child under a point in control coordinates, given this element's bounds there.</summary>
        internal LightVisualElement ChildAt(Point p)
        {
            foreach (LightVisualElement child in Children.OfType<LightVisualElement>())
            {
                Rectangle r = child.Bounds;
                r.Offset(Bounds.Location);
                if (child.Visibility == ElementVisibility.Visible && r.Contains(p))
                    return child;
            }
            return null;
        }
    }

    #region Command bar items (paging panel)

    /// <summary>An item of a strip, shown by a ToolStrip item that follows the element's text, state and visibility.</summary>
    public class CommandBarItem : LightVisualElement
    {
        internal readonly ToolStripItem Item;

        internal CommandBarItem(ToolStripItem item)
        {
            Item = item;
            item.Click += (s, e) => PerformClick();
        }

        public bool VisibleInStrip { get { return Visibility == ElementVisibility.Visible; } set { Visibility = value ? ElementVisibility.Visible : ElementVisibility.Collapsed; } }

        public override void Invalidate()
        {
            if (Item == null)
                return;
            Item.Text = Text;
            Item.ToolTipText = ToolTipText;
            Item.Enabled = Enabled;
            Item.Visible = Visibility == ElementVisibility.Visible;
            if (Font != null) Item.Font = Font;
            if (!ForeColor.IsEmpty) Item.ForeColor = ForeColor;
        }
    }

    public class CommandBarButton : CommandBarItem
    {
        internal CommandBarButton(string text) : base(new ToolStripButton()) { Text = text; }
    }

    public class CommandBarToggleButton : CommandBarItem
    {
        internal CommandBarToggleButton(string text) : base(new ToolStripButton { CheckOnClick = true }) { Text = text; }
    }

    public class CommandBarLabel : CommandBarItem
    {
        internal CommandBarLabel(string text) : base(new ToolStripLabel()) { Text = text; }
        public override string ToString() { return Text; }
    }

    public class TextChangingEventArgs : CancelEventArgs
    {
        internal TextChangingEventArgs(string newValue) { NewValue = newValue; }
        public string NewValue { get; }
    }

    public delegate void TextChangingEventHandler(object sender, TextChangingEventArgs e);

    /// <summary>The editing part of a text box element: the hosted TextBox's keys, validation and text.</summary>
    public class RadTextBoxItem : RadItem
    {
        internal readonly TextBox Box;

        internal RadTextBoxItem(TextBox box)
        {
            Box = box;
            box.PreviewKeyDown += (s, e) => PreviewKeyDown?.Invoke(this, e);
            box.Validating += (s, e) => Validating?.Invoke(this, e);
            box.Validated += (s, e) => Validated?.Invoke(this, e);
        }

        public new string Text { get { return Box.Text; } set { Box.Text = value; } }
        public new bool Enabled { get { return Box.Enabled; } set { Box.Enabled = value; } }
        public new Color ForeColor { get { return Box.ForeColor; } set { Box.ForeColor = value; } }
        public bool AcceptsReturn { get { return Box.AcceptsReturn; } set { Box.AcceptsReturn = value; } }
        public bool AcceptsTab { get { return Box.AcceptsTab; } set { Box.AcceptsTab = value; } }
        public void Focus() { Box.Focus(); }

        public event PreviewKeyDownEventHandler PreviewKeyDown;
        public event CancelEventHandler Validating;
        public event EventHandler Validated;
    }

    public class RadTextBoxElement : RadItem
    {
        internal RadTextBoxElement(TextBox box) { TextBoxItem = new RadTextBoxItem(box); }

        public RadTextBoxItem TextBoxItem { get; }
        public new Color BackColor { get { return TextBoxItem.Box.BackColor; } set { TextBoxItem.Box.BackColor = value; } }
        public new Color ForeColor { get { return TextBoxItem.Box.ForeColor; } set { TextBoxItem.Box.ForeColor = value; } }
        public new Font Font { get { return TextBoxItem.Box.Font; } set { TextBoxItem.Box.Font = value; } }
    }

    public class CommandBarTextBox : CommandBarItem
    {
        private string lastText = "";

        internal CommandBarTextBox() : this(new ToolStripTextBox { AutoSize = false, Width = 40 }) { }

        private CommandBarTextBox(ToolStripTextBox item) : base(item)
        {
            TextBoxElement = new RadTextBoxElement(item.TextBox);
            // Mono's ToolStripControlHost finalizer disposes its hosted box on the finalizer thread, which lays the strip
            // out there and aborts the program at exit when the grid was not disposed: the box goes with its grid.
            GC.SuppressFinalize(item);
            item.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
            item.KeyPress += (s, e) =>
            {
                KeyPress?.Invoke(this, e);
                if (!e.Handled && !char.IsControl(e.KeyChar) && TextChanging != null)
                {
                    TextChangingEventArgs te = new TextChangingEventArgs(item.Text + e.KeyChar);
                    TextChanging(this, te);
                    e.Handled = te.Cancel;
                }
            };
            item.LostFocus += (s, e) => LostFocus?.Invoke(this, e);
            item.TextChanged += (s, e) =>
            {
                if (item.Text != lastText)
                {
                    lastText = item.Text;
                    Text = item.Text;
                    Changed?.Invoke(this, e);
                }
            };
        }

        public RadTextBoxElement TextBoxElement { get; }

        public Size Size
        {
            get { return Item.Size; }
            set { Item.Size = value; }
        }

        public new string Text
        {
            get { return Item.Text; }
            set { lastText = value ?? ""; base.Text = value; Item.Text = value; }
        }

        public void Focus() { ((ToolStripTextBox)Item).Focus(); }

        public new event EventHandler TextChanged { add { Changed += value; } remove { Changed -= value; } }
        private event EventHandler Changed;
        public event TextChangingEventHandler TextChanging;
        public event KeyEventHandler KeyDown;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler LostFocus;

        public override void Invalidate()
        {
            if (Item == null)
                return;
            Item.ToolTipText = ToolTipText;
            Item.Enabled = Enabled;
            Item.Visible = Visibility == ElementVisibility.Visible;
            if (!ForeColor.IsEmpty) Item.ForeColor = ForeColor;
        }
    }

    public class RadCommandBarBaseItemCollection : Collection<CommandBarItem> { }

    public class CommandBarStripElement : RadItem
    {
        public RadCommandBarBaseItemCollection Items { get; } = new RadCommandBarBaseItemCollection();
    }

    /// <summary>The grid's paging panel: navigation buttons, the page number box and the page count, in a ToolStrip.</summary>
    public class PagingPanelElement : LightVisualElement
    {
        private readonly ToolStrip strip;
        private readonly CommandBarToggleButton pageButton;

        internal PagingPanelElement(ToolStrip strip)
        {
            this.strip = strip;
            Owner = strip;
            RadGridLocalizationProvider texts = RadGridLocalizationProvider.CurrentProvider;
            FirstButton = new CommandBarButton("|<");
            FastBackButton = new CommandBarButton("<<");
            PreviousButton = new CommandBarButton("<");
            pageButton = new CommandBarToggleButton("1") { VisibleInStrip = false };
            PageLabel = new CommandBarLabel(texts.GetLocalizedString("PagingPanelPagesLabel"));
            PageNumberTextBox = new CommandBarTextBox();
            CommandBarLabel of = new CommandBarLabel(texts.GetLocalizedString("PagingPanelOfPagesLabel"));
            NumberOfPagesLabel = new CommandBarLabel("1");
            NextButton = new CommandBarButton(">");
            FastForwardButton = new CommandBarButton(">>");
            LastButton = new CommandBarButton(">|");
            ButtonsStripElement = new CommandBarStripElement();
            foreach (CommandBarItem item in new CommandBarItem[] { FirstButton, FastBackButton, PreviousButton, pageButton, PageLabel, PageNumberTextBox, of,
                NumberOfPagesLabel, NextButton, FastForwardButton, LastButton })
            {
                ButtonsStripElement.Items.Add(item);
                strip.Items.Add(item.Item);
                item.Invalidate();
            }
        }

        public CommandBarButton FirstButton { get; }
        public CommandBarButton FastBackButton { get; }
        public CommandBarButton PreviousButton { get; }
        public CommandBarButton NextButton { get; }
        public CommandBarButton FastForwardButton { get; }
        public CommandBarButton LastButton { get; }
        public CommandBarLabel PageLabel { get; }
        public CommandBarLabel NumberOfPagesLabel { get; }
        public CommandBarTextBox PageNumberTextBox { get; }
        public CommandBarStripElement ButtonsStripElement { get; }
        /// <summary>Shows the numerical button of the page the grid holds.</summary>
        public bool ShowNumericalButtons { get { return pageButton.VisibleInStrip; } set { pageButton.VisibleInStrip = value; } }
        public bool ShowButtonsStripElement { get { return strip.Visible; } set { strip.Visible = value; } }
        public bool ShowFastBackButton { get { return FastBackButton.VisibleInStrip; } set { FastBackButton.VisibleInStrip = value; } }
        public bool ShowFastForwardButton { get { return FastForwardButton.VisibleInStrip; } set { FastForwardButton.VisibleInStrip = value; } }

        public override void Invalidate()
        {
            strip.Visible = strip.Visible && Visibility == ElementVisibility.Visible;
            strip.Invalidate();
        }
    }

    #endregion

    #region Menus

    /// <summary>
    /// This menu item has no Items collection of its own, so submenus cannot be built. In Telerik,
    /// a RadMenuItem holds child items that it shows as a submenu.
    /// </summary>
    public class RadMenuItem : LightVisualElement
    {
        public RadMenuItem() { }
        public RadMenuItem(string text) { Text = text; }
    }

    public class RadMenuSeparatorItem : RadItem { }

    public class RadItemOwnerCollection : Collection<RadItem>
    {
        public void AddRange(params RadItem[] items)
        {
            foreach (RadItem i in items)
                Add(i);
        }
    }

    public class RadItemCollection : RadItemOwnerCollection { }

    /// <summary>A drop-down menu of items, shown as a ContextMenuStrip.</summary>
    public class RadDropDownMenu : IDisposable
    {
        public RadItemOwnerCollection Items { get; } = new RadItemOwnerCollection();
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Only empties the item list and frees nothing else. Telerik's RadDropDownMenu is a popup
        /// window, and its Dispose also releases that window.
        /// </summary>
        public void Dispose() { Items.Clear(); }

        internal void Show(Control control, Point location)
        {
            ContextMenuStrip menu = new ContextMenuStrip { Enabled = Enabled };
            foreach (RadItem item in Items)
            {
                if (item is RadMenuSeparatorItem)
                {
                    menu.Items.Add(new ToolStripSeparator());
                    continue;
                }
                RadItem source = item;
                ToolStripMenuItem mi = new ToolStripMenuItem(item.Text) { Enabled = item.Enabled, Name = item.Name, ToolTipText = item.ToolTipText };
                mi.Visible = item.Visibility == ElementVisibility.Visible;
                mi.Click += (s, e) => source.PerformClick();
                menu.Items.Add(mi);
            }
            menu.Closed += (s, e) => control.BeginInvoke((Action)menu.Dispose);
            menu.Show(control, location);
        }
    }

    /// <summary>A context menu: its drop-down holds the items.</summary>
    public class RadContextMenu : Component
    {
        public RadContextMenu() { }
        public RadContextMenu(IContainer container) { container?.Add(this); }

        public RadDropDownMenu DropDown { get; } = new RadDropDownMenu();
        public RadItemOwnerCollection Items { get { return DropDown.Items; } }

        public void Show(Control control, Point location) { DropDown.Show(control, location); }
    }

    /// <summary>Shows the context menus set on controls; the stand-in's controls show theirs themselves.</summary>
    public class RadContextMenuManager : Component { }

    #endregion
}
