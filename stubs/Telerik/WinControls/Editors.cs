// Stand-in for Telerik UI for WinForms: text box, drop-down list, date picker, buttons, check and radio buttons,
// label and track bar on the matching System.Windows.Forms controls. Written from the GET client's own calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI.Data
{
    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int position) { Position = position; }
        public int Position { get; }
    }

    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    public class PositionChangingCancelEventArgs : CancelEventArgs
    {
        public PositionChangingCancelEventArgs(int position) { Position = position; }
        public int Position { get; }
    }

    public delegate void PositionChangingEventHandler(object sender, PositionChangingCancelEventArgs e);
}

namespace Telerik.WinControls.UI
{
    public enum SizingMode { None, RightBottom, UpDown, UpDownAndRightBottom }

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(ToggleState state) { ToggleState = state; }
        public ToggleState ToggleState { get; }
    }

    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

    #region Text box

    public class RadTextBox : TextBox, ISupportInitialize
    {
        private string nullText;

        public RadTextBox()
        {
            RootElement = new RootRadElement(this);
            TextBoxElement = new RadTextBoxElement(this);
        }

        public RootRadElement RootElement { get; }
        public RadTextBoxElement TextBoxElement { get; }

        /// <summary>Raised as the box draws itself (Mono's TextBoxBase declares a Paint of its own that nothing raises).</summary>
        public new event PaintEventHandler Paint { add { ((Control)this).Paint += value; } remove { ((Control)this).Paint -= value; } }

        /// <summary>An equal font changes nothing (as in WinForms; Mono would lay out and draw the box again).</summary>
        public override Font Font
        {
            get { return base.Font; }
            set { if (!Equals(value, base.Font)) base.Font = value; }
        }

        public TextBoxScroll VerticalScroll { get { return new TextBoxScroll(this); } }

        /// <summary>A multiline box scrolls vertically when its text is longer than it.</summary>
        public bool AutoScroll
        {
            get { return ScrollBars != ScrollBars.None; }
            set { ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None; }
        }

        /// <summary>The hint shown while the box is empty.</summary>
        public string NullText
        {
            get { return nullText; }
            set { nullText = value; Invalidate(); }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg != 0xF)
                return;
            // WM_PAINT: the box raises Paint as it draws itself (a text box of WinForms raises none), and draws the hint
            // over an empty box.
            using (Graphics g = CreateGraphics())
            {
                OnPaint(new PaintEventArgs(g, ClientRectangle));
                if (TextLength == 0 && !string.IsNullOrEmpty(nullText) && !Focused)
                    TextRenderer.DrawText(g, nullText, Font, ClientRectangle, SystemColors.GrayText, TextFormatFlags.Left);
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The vertical scroll bar of a text box.</summary>
    public class TextBoxScroll
    {
        private readonly TextBox box;
        internal TextBoxScroll(TextBox box) { this.box = box; }

        public bool Enabled
        {
            get { return (box.ScrollBars & ScrollBars.Vertical) != 0; }
            set { box.ScrollBars = value ? box.ScrollBars | ScrollBars.Vertical : box.ScrollBars & ~ScrollBars.Vertical; }
        }
    }

    /// <summary>A masked edit box: a text box that takes the mask's characters.</summary>
    public class RadMaskedEditBox : MaskedTextBox { }

    /// <summary>A text box control drawn by its element.</summary>
    public class RadTextBoxControl : TextBox { }

    /// <summary>The hosted text box of an element, as reached from its parent element.</summary>
    public class HostedTextBoxBase : TextBox { }

    #endregion

    #region Lists

    public class RadListDataItem
    {
        public RadListDataItem() { }
        public RadListDataItem(string text) { Text = text; }
        public RadListDataItem(string text, object value) { Text = text; Value = value; }

        public string Text { get; set; }
        public object Value { get; set; }
        public object Tag { get; set; }
        public object DataBoundItem { get; internal set; }
        public Image Image { get; set; }
        public ContentAlignment ImageAlignment { get; set; }
        public TextImageRelation TextImageRelation { get; set; }
        public object DisplayValue { get { return Text; } }

        public override string ToString() { return Text ?? ""; }
    }

    /// <summary>The items of a drop-down list, held by the ComboBox itself.</summary>
    public class RadListDataItemCollection : IList<RadListDataItem>
    {
        private readonly ComboBox.ObjectCollection items;
        internal RadListDataItemCollection(ComboBox.ObjectCollection items) { this.items = items; }

        public int Count { get { return items.Count; } }
        public bool IsReadOnly { get { return false; } }
        public RadListDataItem this[int index] { get { return (RadListDataItem)items[index]; } set { items[index] = value; } }

        public void Add(RadListDataItem item) { items.Add(item); }
        public void AddRange(IEnumerable<RadListDataItem> range) { items.AddRange(range.Cast<object>().ToArray()); }
        public void Insert(int index, RadListDataItem item) { items.Insert(index, item); }
        public bool Remove(RadListDataItem item) { bool had = items.Contains(item); items.Remove(item); return had; }
        public void RemoveAt(int index) { items.RemoveAt(index); }
        public void Clear() { items.Clear(); }
        public bool Contains(RadListDataItem item) { return items.Contains(item); }

        /// <summary>Whether an item has the given value or text.</summary>
        public bool Contains(string value) { return this.Any(i => Equals(i.Value, value) || i.Text == value); }
        public int IndexOf(RadListDataItem item) { return items.IndexOf(item); }

        /// <summary>The index of the first item with the given text, or -1.</summary>
        public int IndexOf(string text)
        {
            for (int i = 0; i < items.Count; i++)
                if (((RadListDataItem)items[i]).Text == text)
                    return i;
            return -1;
        }

        public void CopyTo(RadListDataItem[] array, int index) { items.CopyTo(array, index); }
        public IEnumerator<RadListDataItem> GetEnumerator() { return items.Cast<RadListDataItem>().ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>An item as shown in the open list.</summary>
    public class RadListVisualItem : LightVisualElement
    {
        internal RadListVisualItem(RadListDataItem data, Font font) { Data = data; Text = data.Text; Font = font; }
        internal RadListDataItem Data { get; }

        public SizeF GetTextSize(TextParams p)
        {
            return TextRenderer.MeasureText(p.text ?? "", p.font ?? Font ?? Control.DefaultFont);
        }
    }

    public class DefaultListControlStackContainer : RadElement { }

    public class RadScrollBarElement : RadElement
    {
        public Size Size { get; internal set; }
    }

    public class RadListElement : RadElement
    {
        public RadScrollBarElement VScrollBar { get; } = new RadScrollBarElement { Size = new Size(SystemInformation.VerticalScrollBarWidth, 0) };
    }

    /// <summary>The open part of a drop-down list.</summary>
    public class RadDropDownListPopupForm
    {
        private readonly ComboBox box;
        internal RadDropDownListPopupForm(ComboBox box) { this.box = box; }

        public int Width { get { return box.DropDownWidth; } set { box.DropDownWidth = Math.Max(1, value); } }

        public Size MinimumSize
        {
            get { return new Size(box.DropDownWidth, 0); }
            set { box.DropDownWidth = Math.Max(box.DropDownWidth, value.Width); }
        }
    }

    public class RadDropDownListElement : RadItem
    {
        private readonly RadDropDownList list;
        internal RadDropDownListElement(RadDropDownList list) { this.list = list; Popup = new RadDropDownListPopupForm(list); }

        public RadDropDownListPopupForm Popup { get; }
        public RadListDataItemCollection Items { get { return list.Items; } }
        public int DropDownHeight { get { return list.DropDownHeight; } }
        public int ItemHeight { get { return list.ItemHeight; } }
        public Size Size { get { return list.Size; } }
        public new Font Font { get { return list.Font; } }

        public int FindStringExact(string text) { return list.FindStringExact(text); }

        /// <summary>The open list: a stack container holding a visual item per item.</summary>
        public RadListElement ListElement
        {
            get
            {
                RadListElement element = new RadListElement();
                DefaultListControlStackContainer container = new DefaultListControlStackContainer();
                foreach (RadListDataItem item in list.Items)
                    container.Children.Add(new RadListVisualItem(item, list.Font));
                element.Children.Add(container);
                return element;
            }
        }
    }

    public class ListBindingCompleteEventArgs : EventArgs { }
    public delegate void ListBindingCompleteEventHandler(object sender, ListBindingCompleteEventArgs e);

    public class ListItemDataBoundEventArgs : EventArgs
    {
        internal ListItemDataBoundEventArgs(RadListDataItem item) { NewItem = item; }
        public RadListDataItem NewItem { get; }
    }

    public delegate void ListItemDataBoundEventHandler(object sender, ListItemDataBoundEventArgs args);

    public class VisualItemFormattingEventArgs : EventArgs
    {
        internal VisualItemFormattingEventArgs(RadListVisualItem item) { VisualItem = item; }
        public RadListVisualItem VisualItem { get; }
    }

    public delegate void VisualListItemFormattingEventHandler(object sender, VisualItemFormattingEventArgs args);

    /// <summary>A drop-down list on ComboBox: items are RadListDataItems, built from DataSource by DisplayMember and ValueMember.</summary>
    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        private object dataSource;
        private CurrencyManager manager;
        private string displayMember, valueMember;
        private int lastIndex = -1;
        private bool reverting;
        private string freeText;
        private readonly ToolTip itemTip = new ToolTip();

        public RadDropDownList()
        {
            RootElement = new RootRadElement(this);
            Items = new RadListDataItemCollection(base.Items);
            DropDownListElement = new RadDropDownListElement(this);
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public RootRadElement RootElement { get; }
        public RadDropDownListElement DropDownListElement { get; }
        public new RadListDataItemCollection Items { get; }
        public RadDropDownListPopupForm Popup { get { return DropDownListElement.Popup; } }
        public string AutoCompleteDisplayMember { get; set; }
        public string AutoCompleteValueMember { get; set; }
        public SizingMode DropDownSizingMode { get; set; }
        public bool AllowShowFocusCues { get; set; }
        public int DefaultItemsCountInDropDown { get { return MaxDropDownItems; } set { MaxDropDownItems = Math.Max(1, value); } }

        public new RadDropDownStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown; }
            set { base.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public SortStyle SortStyle
        {
            get { return Sorted ? SortStyle.Ascending : SortStyle.None; }
            set { Sorted = value == SortStyle.Ascending; }
        }

        public new RadListDataItem SelectedItem
        {
            get { return base.SelectedItem as RadListDataItem; }
            set { base.SelectedItem = value; }
        }

        /// <summary>The shown text: an item's text selects that item; any other text is kept and shown with no item selected.</summary>
        public override string Text
        {
            get { return SelectedIndex < 0 && freeText != null ? freeText : base.Text; }
            set
            {
                freeText = null;
                if (string.IsNullOrEmpty(value) || FindStringExact(value) >= 0 || base.DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    base.Text = value;
                    return;
                }
                SelectedIndex = -1;
                freeText = value;
                OnTextChanged(EventArgs.Empty);
                Invalidate();
            }
        }

        /// <summary>The selected position; one outside the list (such as 0 on an empty list) selects nothing.</summary>
        public override int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set { base.SelectedIndex = value >= 0 && value < base.Items.Count ? value : -1; }
        }

        public new object SelectedValue
        {
            get { return SelectedItem?.Value; }
            set
            {
                int i = Items.ToList().FindIndex(x => Equals(x.Value, value));
                SelectedIndex = i;
            }
        }

        public new string DisplayMember { get { return displayMember; } set { displayMember = value; Rebind(); } }
        public new string ValueMember { get { return valueMember; } set { valueMember = value; Rebind(); } }

        public new object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; Rebind(); }
        }

        public new event PositionChangedEventHandler SelectedIndexChanged;
        public event PositionChangingEventHandler SelectedIndexChanging;
        public new event EventHandler SelectedValueChanged;
        public event ListBindingCompleteEventHandler DataBindingComplete;
        public event ListItemDataBoundEventHandler ItemDataBound;
        public event VisualListItemFormattingEventHandler VisualListItemFormatting;
        public event EventHandler PopupOpened;
        public event CancelEventHandler PopupOpening;

        public void SuspendUpdate() { BeginUpdate(); }
        public void ResumeUpdate() { EndUpdate(); }

        /// <summary>Builds the items from the data source, one per record. A list or table is bound through the form's
        /// BindingContext, so the lists bound to one source share its current record, as WinForms lists do.</summary>
        private void Rebind()
        {
            if (manager != null)
                manager.PositionChanged -= ManagerPositionChanged;
            manager = dataSource is IList || dataSource is IListSource ? BindingContext?[dataSource] as CurrencyManager : null;
            if (manager != null)
                manager.PositionChanged += ManagerPositionChanged;
            if (dataSource == null)
                return;
            IEnumerable records = manager != null ? manager.List : dataSource is IListSource ls ? ls.GetList() : dataSource as IEnumerable;
            BeginUpdate();
            base.Items.Clear();
            if (records != null)
            {
                foreach (object record in records)
                {
                    RadListDataItem item = new RadListDataItem(Convert.ToString(Member(record, displayMember), CultureInfo.CurrentCulture), Member(record, valueMember))
                    { DataBoundItem = record };
                    base.Items.Add(item);
                    ItemDataBound?.Invoke(this, new ListItemDataBoundEventArgs(item));
                }
            }
            EndUpdate();
            SelectedIndex = manager != null && manager.Position >= 0 ? IndexOfRecord(manager.Current) : base.Items.Count > 0 ? 0 : -1;
            DataBindingComplete?.Invoke(this, new ListBindingCompleteEventArgs());
        }

        private int IndexOfRecord(object record) { return Items.ToList().FindIndex(x => x.DataBoundItem == record); }

        private void ManagerPositionChanged(object sender, EventArgs e)
        {
            if (manager.Position >= 0)
                SelectedIndex = IndexOfRecord(manager.Current);
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            Rebind();
        }

        private static object Member(object record, string member)
        {
            if (string.IsNullOrEmpty(member))
                return record;
            PropertyDescriptor pd = TypeDescriptor.GetProperties(record)[member];
            return pd == null ? record : pd.GetValue(record);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (reverting)
                return;
            if (SelectedIndexChanging != null)
            {
                PositionChangingCancelEventArgs ce = new PositionChangingCancelEventArgs(SelectedIndex);
                SelectedIndexChanging(this, ce);
                if (ce.Cancel)
                {
                    reverting = true;
                    SelectedIndex = lastIndex;
                    reverting = false;
                    return;
                }
            }
            lastIndex = SelectedIndex;
            if (SelectedIndex >= 0)
                freeText = null;
            base.OnSelectedIndexChanged(e);
            SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(SelectedIndex));
            SelectedValueChanged?.Invoke(this, EventArgs.Empty);
            if (manager != null && SelectedItem != null)
                manager.Position = manager.List.IndexOf(SelectedItem.DataBoundItem);
        }

        protected override void OnDropDown(EventArgs e)
        {
            CancelEventArgs ce = new CancelEventArgs();
            PopupOpening?.Invoke(this, ce);
            if (ce.Cancel)
            {
                BeginInvoke((Action)(() => DroppedDown = false));
                return;
            }
            base.OnDropDown(e);
            PopupOpened?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Draws an item after the formatting handlers set its text; its tooltip shows while it is hovered.</summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0 && freeText != null)
                TextRenderer.DrawText(e.Graphics, freeText, e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            else if (e.Index >= 0 && e.Index < base.Items.Count)
            {
                RadListVisualItem visual = new RadListVisualItem((RadListDataItem)base.Items[e.Index], Font);
                VisualListItemFormatting?.Invoke(this, new VisualItemFormattingEventArgs(visual));
                TextRenderer.DrawText(e.Graphics, visual.Text, e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                if ((e.State & DrawItemState.Selected) != 0 && DroppedDown && !string.IsNullOrEmpty(visual.ToolTipText))
                    itemTip.Show(visual.ToolTipText, this, e.Bounds.Right, e.Bounds.Bottom, 1500);
            }
            e.DrawFocusRectangle();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadTreeNodeCollection : Collection<RadTreeNode>
    {
        public RadTreeNode Add(string text)
        {
            RadTreeNode n = new RadTreeNode { Text = text };
            Add(n);
            return n;
        }
    }

    public class RadTreeNode
    {
        public string Text { get; set; }
        public RadTreeNodeCollection Nodes { get; } = new RadTreeNodeCollection();
    }

    #endregion

    #region Date picker

    public class RadDateTimePickerElement : RadItem
    {
        private readonly RadDateTimePicker picker;
        internal RadDateTimePickerElement(RadDateTimePicker picker) { this.picker = picker; }
        /// <summary>The picker's date, null while it is set to none.</summary>
        public DateTime? Value { get { return picker.NullableValue; } set { picker.NullableValue = value; } }
    }

    /// <summary>A date picker whose value may be null; the null value shows the null text.</summary>
    public class RadDateTimePicker : DateTimePicker, ISupportInitialize
    {
        private bool isNull;
        private string nullText;

        public RadDateTimePicker()
        {
            RootElement = new RootRadElement(this);
            DateTimePickerElement = new RadDateTimePickerElement(this);
        }

        public RootRadElement RootElement { get; }
        public RadDateTimePickerElement DateTimePickerElement { get; }
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;

        public string NullText
        {
            get { return nullText; }
            set { nullText = value; ShowNull(); }
        }

        public DateTime? NullableValue
        {
            get { return isNull ? (DateTime?)null : Value; }
            set
            {
                if (value == null)
                    SetToNullValue();
                else
                    Value = value.Value;
            }
        }

        public event EventHandler NullableValueChanged;
        public event StateChangedEventHandler ToggleStateChanged;

        /// <summary>The shown date; a text that is a date in the picker's culture sets it, any other text is ignored.</summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                DateTime date;
                if (DateTime.TryParse(value, Culture, DateTimeStyles.None, out date))
                    Value = date;
            }
        }

        public void SetToNullValue()
        {
            if (isNull)
                return;
            isNull = true;
            outside = null;
            ShowNull();
            NullableValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void ShowNull()
        {
            if (isNull)
            {
                base.Format = DateTimePickerFormat.Custom;
                base.CustomFormat = "'" + (nullText ?? "").Replace("'", "") + "'";
            }
        }

        private DateTimePickerFormat format = DateTimePickerFormat.Long;
        private string customFormat;
        private DateTime? outside;
        private bool raising;

        /// <summary>The date; one the inner picker cannot show (such as year 1, set before a date is chosen) is kept as it is.
        /// Any date set leaves the null state, the one held before too (the inner picker raises no change for it).
        /// While set to none it is year 1 (DateTime.MinValue), the control's default NullDate.</summary>
        public new DateTime Value
        {
            get { return isNull ? DateTime.MinValue : outside ?? base.Value; }
            set
            {
                if (value >= MinDate && value <= MaxDate)
                {
                    outside = null;
                    if (isNull && base.Value == value)
                        OnValueChanged(EventArgs.Empty);
                    base.Value = value;
                }
                else if (outside != value)
                {
                    outside = value;
                    raising = true;
                    OnValueChanged(EventArgs.Empty);
                    raising = false;
                }
            }
        }

        public new DateTimePickerFormat Format
        {
            get { return format; }
            set { format = value; if (!isNull) base.Format = value; }
        }

        public new string CustomFormat
        {
            get { return customFormat; }
            set { customFormat = value; if (!isNull) base.CustomFormat = value; }
        }

        protected override void OnValueChanged(EventArgs e)
        {
            if (!raising)
                outside = null;
            bool wasNull = isNull;
            if (isNull)
            {
                isNull = false;
                base.Format = format;
                base.CustomFormat = customFormat;
            }
            base.OnValueChanged(e);
            NullableValueChanged?.Invoke(this, e);
            if (ShowCheckBox)
                ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(Checked ? ToggleState.On : ToggleState.Off));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    #endregion

    #region Buttons, check boxes, labels

    public class RadButton : Button, ISupportInitialize
    {
        public RadButton() { RootElement = new RootRadElement(this); }

        public RootRadElement RootElement { get; }
        public string ThemeName { get; set; }

        public DisplayStyle DisplayStyle
        {
            get { return TextImageRelation == TextImageRelation.Overlay && string.IsNullOrEmpty(Text) ? DisplayStyle.Image : DisplayStyle.ImageAndText; }
            set { if (value == DisplayStyle.Image) Text = ""; }
        }

        public bool TextWrap { get; set; }
        public ContentAlignment ImageAlignment { get { return ImageAlign; } set { ImageAlign = value; } }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A button element; shown as a button of the strip or panel that holds it.</summary>
    public class RadButtonElement : LightVisualElement
    {
        public DisplayStyle DisplayStyle { get; set; } = DisplayStyle.ImageAndText;
        public ElementShape Shape { get; set; }
    }

    public class RadCheckBox : CheckBox, ISupportInitialize
    {
        public RadCheckBox() { RootElement = new RootRadElement(this); }

        public RootRadElement RootElement { get; }
        public event StateChangedEventHandler ToggleStateChanged;

        protected override void OnCheckStateChanged(EventArgs e)
        {
            base.OnCheckStateChanged(e);
            ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(Checked ? ToggleState.On : ToggleState.Off));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadRadioButton : RadioButton, ISupportInitialize
    {
        public RadRadioButton() { RootElement = new RootRadElement(this); }

        public RootRadElement RootElement { get; }
        public bool IsChecked { get { return Checked; } set { Checked = value; } }
        public CheckState CheckState { get { return Checked ? CheckState.Checked : CheckState.Unchecked; } set { Checked = value == CheckState.Checked; } }
        public ToggleState ToggleState { get { return Checked ? ToggleState.On : ToggleState.Off; } set { Checked = value == ToggleState.On; } }
        public event StateChangedEventHandler ToggleStateChanged;
        public event EventHandler CheckStateChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            CheckStateChanged?.Invoke(this, e);
            ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(ToggleState));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadLabel : Label, ISupportInitialize
    {
        public RadLabel()
        {
            RootElement = new RootRadElement(this);
            AutoSize = true;
        }

        public RootRadElement RootElement { get; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadSeparator : Label
    {
        public RadSeparator()
        {
            AutoSize = false;
            Height = 2;
            BorderStyle = BorderStyle.Fixed3D;
        }
    }

    public class RadTrackBarElement : RadItem
    {
        private readonly RadTrackBar bar;
        internal RadTrackBarElement(RadTrackBar bar) { this.bar = bar; }
        public float Minimum { get { return bar.Minimum; } }
        public float Maximum { get { return bar.Maximum; } }
        public float Value { get { return bar.Value; } }
    }

    public class TrackBarThumb : RadItem
    {
        internal TrackBarThumb(RadTrackBarElement parent) { ParentTrackBarElement = parent; }
        public RadTrackBarElement ParentTrackBarElement { get; }
    }

    public class RadTrackBar : TrackBar
    {
        public new float Minimum { get { return base.Minimum; } set { base.Minimum = (int)value; } }
        public new float Maximum { get { return base.Maximum; } set { base.Maximum = (int)value; } }
        public new float Value { get { return base.Value; } set { base.Value = (int)Math.Max(base.Minimum, Math.Min(base.Maximum, value)); } }
    }

    #endregion
}
