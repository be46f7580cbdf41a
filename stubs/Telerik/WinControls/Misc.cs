// Stand-in for Telerik UI for WinForms: desktop alert, property grid and zip archive (handed on to
// System.IO.Compression). Written from the GET client's own calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Imitates the Telerik alert, property grid and zip types with plain WinForms and
    /// System.IO.Compression. Each Show builds a new topmost form from the alert's settings. The
    /// property grid wraps the selected object in a type descriptor whose properties pass each new
    /// value through the grid's events before setting it. The zip classes wrap a
    /// System.IO.Compression archive and its entries.
    /// </summary>
    public enum FadeAnimationType { None, FadeIn, FadeOut }
    public enum RadDirection { Left, Right, Up, Down }

    /// <summary>A small window that pops up in a screen corner with a caption, an image, a text and a row of its button items
    /// (a click closes it and raises the item's Click), and closes by itself.</summary>
    public class RadDesktopAlert : Component
    {
        public RadDesktopAlert() { }
        public RadDesktopAlert(IContainer container) { container?.Add(this); }

        public string CaptionText { get; set; }
        public string ContentText { get; set; }
        public Image ContentImage { get; set; }
        /// <summary>Seconds before the alert closes; 0 keeps it open.</summary>
        public int AutoCloseDelay { get; set; } = 10;
        public bool CanMove { get; set; } = true;
        public Size FixedSize { get; set; }
        public FadeAnimationType FadeAnimationType { get; set; }
        public RadDirection PopupAnimationDirection { get; set; }
        public int PopupAnimationFrames { get; set; }
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowOptionsButton { get; set; }
        public bool ShowPinButton { get; set; }
        public RadItemCollection ButtonItems { get; } = new RadItemCollection();

        /// <summary>
        /// The animation settings, CanMove, ShowOptionsButton and ShowPinButton are stored but
        /// never read here. So the alert appears at once, without the fade or slide and without the
        /// pin and options buttons that Telerik's alert offers.
        /// </summary>
        public void Show()
        {
            Size size = FixedSize.IsEmpty ? new Size(330, 100) : FixedSize;
            Form f = new Form
            {
                FormBorderStyle = ShowCloseButton ? FormBorderStyle.FixedToolWindow : FormBorderStyle.None,
                Text = CaptionText,
                ShowInTaskbar = false,
                TopMost = true,
                StartPosition = FormStartPosition.Manual,
                Size = size
            };
            Rectangle wa = Screen.PrimaryScreen.WorkingArea;
            f.Location = new Point(wa.Right - size.Width - 8, wa.Bottom - size.Height - 8);
            if (ContentImage != null)
                f.Controls.Add(new PictureBox { Image = ContentImage, SizeMode = PictureBoxSizeMode.Zoom, Dock = DockStyle.Left, Width = 48 });
            // a borderless form shows no title: the caption heads the alert
            if (!ShowCloseButton)
                f.Controls.Add(new Label { Text = CaptionText, Dock = DockStyle.Top, Height = 22, Padding = new Padding(4, 4, 4, 0), Font = new Font(f.Font, FontStyle.Bold) });
            Label text = new Label { Text = ContentText, Dock = DockStyle.Fill, Padding = new Padding(4) };
            f.Controls.Add(text);
            text.BringToFront();
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, WrapContents = false };
            foreach (RadItem item in ButtonItems)
            {
                Button b = new Button { Text = item.Text, Image = (item as LightVisualElement)?.Image, TextImageRelation = TextImageRelation.ImageBeforeText, AutoSize = true, Visible = item.Visibility == ElementVisibility.Visible };
                b.Click += (s, e) => { f.Close(); item.PerformClick(); };
                buttons.Controls.Add(b);
            }
            f.Controls.Add(buttons);
            if (AutoCloseDelay > 0)
            {
                Timer t = new Timer { Interval = AutoCloseDelay * 1000 };
                // closed once it can be: Mono ignores Close() on a form that a modal box has disabled, so it is tried again
                t.Tick += (s, e) => { t.Interval = 200; f.Close(); };
                f.FormClosed += (s, e) => t.Dispose();
                t.Start();
            }
            f.Show();
        }
    }

    #region Property grid

    /// <summary>A property of the selected object as the grid shows it; handlers set its label, description and error.</summary>
    public class PropertyGridItem
    {
        internal PropertyGridItem(PropertyDescriptor property) { Property = property; Label = property.DisplayName; Description = property.Description; }
        internal PropertyDescriptor Property { get; }

        public string Name { get { return Property.Name; } }
        public Type PropertyType { get { return Property.PropertyType; } }
        public string Label { get; set; }
        public string Description { get; set; }
        public string ToolTipText { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class PropertyGridGroupItem { }

    public class RadPropertyGridElement
    {
        private readonly PropertyGrid grid;
        internal RadPropertyGridElement(PropertyGrid grid) { this.grid = grid; }
        public object SelectedObject { get { return (grid.SelectedObject as ItemsView)?.Target ?? grid.SelectedObject; } }
    }

    /// <summary>The text editor of a property.</summary>
    public class PropertyGridTextBoxEditor
    {
        public bool AcceptsReturn { get; set; }
        public bool AcceptsTab { get; set; }
        public int MaxLength { get; set; }
        public bool Multiline { get; set; }
    }

    public class CreatePropertyGridItemElementEventArgs : EventArgs
    {
        internal CreatePropertyGridItemElementEventArgs(PropertyGridItem item) { Item = item; }
        public PropertyGridItem Item { get; }
        public Type ItemElementType { get; set; }
    }

    public delegate void CreatePropertyGridItemElementEventHandler(object sender, CreatePropertyGridItemElementEventArgs e);

    public class PropertyGridItemEditorInitializedEventArgs : EventArgs
    {
        internal PropertyGridItemEditorInitializedEventArgs(PropertyGridItem item, object editor) { Item = item; Editor = editor; }
        public PropertyGridItem Item { get; }
        public object Editor { get; }
    }

    public delegate void PropertyGridItemEditorInitializedEventHandler(object sender, PropertyGridItemEditorInitializedEventArgs e);

    public class PropertyGridItemValueChangingEventArgs : CancelEventArgs
    {
        internal PropertyGridItemValueChangingEventArgs(PropertyGridItem item, object newValue) { Item = item; NewValue = newValue; }
        public PropertyGridItem Item { get; }
        public object NewValue { get; }
    }

    public delegate void PropertyGridItemValueChangingEventHandler(object sender, PropertyGridItemValueChangingEventArgs e);

    public class PropertyValidatingEventArgs : CancelEventArgs
    {
        internal PropertyValidatingEventArgs(PropertyGridItem item, object newValue, RadPropertyGridElement element) { Item = item; NewValue = newValue; PropertyGridElement = element; }
        public PropertyGridItem Item { get; }
        public object NewValue { get; }
        public RadPropertyGridElement PropertyGridElement { get; }
    }

    public delegate void PropertyValidatingEventHandler(object sender, PropertyValidatingEventArgs e);

    /// <summary>Shows the selected object through its items: their labels and descriptions, and the handlers' checks on each new value.</summary>
    internal sealed class ItemsView : ICustomTypeDescriptor
    {
        internal readonly object Target;
        private readonly PropertyDescriptorCollection properties;

        internal ItemsView(object target, RadPropertyGrid grid)
        {
            Target = target;
            properties = new PropertyDescriptorCollection(TypeDescriptor.GetProperties(target).Cast<PropertyDescriptor>()
                .Where(p => p.IsBrowsable).Select(p => (PropertyDescriptor)new ItemDescriptor(grid.CreateItem(p), grid)).ToArray());
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return properties; }
        public PropertyDescriptorCollection GetProperties() { return properties; }
        public object GetPropertyOwner(PropertyDescriptor pd) { return Target; }
        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(Target); }
        public string GetClassName() { return TypeDescriptor.GetClassName(Target); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(Target); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(Target); }
        public EventDescriptor GetDefaultEvent() { return null; }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return null; }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
        public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }

        private sealed class ItemDescriptor : PropertyDescriptor
        {
            private readonly PropertyGridItem item;
            private readonly RadPropertyGrid grid;

            public ItemDescriptor(PropertyGridItem item, RadPropertyGrid grid) : base(item.Property) { this.item = item; this.grid = grid; }

            public override string DisplayName { get { return item.Label ?? item.Name; } }
            public override string Description { get { return item.Description; } }
            public override Type ComponentType { get { return item.Property.ComponentType; } }
            public override bool IsReadOnly { get { return item.Property.IsReadOnly; } }
            public override Type PropertyType { get { return item.Property.PropertyType; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override object GetValue(object component) { return item.Property.GetValue(Unwrap(component)); }

            /// <summary>Sets the value once the handlers let it pass; a refused value is reported with the item's error message.</summary>
            public override void SetValue(object component, object value)
            {
                string refusal = grid.Check(item, value);
                if (refusal != null)
                    throw new ArgumentException(refusal);
                item.Property.SetValue(Unwrap(component), value);
            }

            private static object Unwrap(object component) { return (component as ItemsView)?.Target ?? component; }
        }
    }

    /// <summary>
    /// Unlike Telerik's RadPropertyGrid, which is a control of its own, this stub derives from the
    /// WinForms PropertyGrid. Grouping, sorting, filtering, the context menu and HelpBarHeight are
    /// stored but never applied.
    /// </summary>
    public class RadPropertyGrid : PropertyGrid
    {
        public RadPropertyGrid() { PropertyGridElement = new RadPropertyGridElement(this); }

        public RadPropertyGridElement PropertyGridElement { get; }
        public bool AutoExpandGroups { get; set; }
        public bool EnableCustomGrouping { get; set; }
        public bool EnableFiltering { get; set; }
        public bool EnableGrouping { get; set; }
        public bool EnableSorting { get; set; }
        public RadContextMenu RadContextMenu { get; set; }
        public float HelpBarHeight { get; set; }

        public new object SelectedObject
        {
            get { return PropertyGridElement.SelectedObject; }
            set { base.SelectedObject = value == null ? null : new ItemsView(value, this); }
        }

        public event CreatePropertyGridItemElementEventHandler CreateItemElement;
        public event PropertyGridItemEditorInitializedEventHandler EditorInitialized;
        public event PropertyValidatingEventHandler PropertyValidating;
        public event PropertyGridItemValueChangingEventHandler PropertyValueChanging;

        internal PropertyGridItem CreateItem(PropertyDescriptor p)
        {
            PropertyGridItem item = new PropertyGridItem(p);
            CreateItemElement?.Invoke(this, new CreatePropertyGridItemElementEventArgs(item));
            return item;
        }

        /// <summary>Runs the handlers on a new value; returns why it is refused, or null.</summary>
        internal string Check(PropertyGridItem item, object value)
        {
            // Telerik raises EditorInitialized when an editor opens. Here it runs inside every
            // check, on a fresh editor object that is never shown, and only MaxLength has any
            // effect. A longer string is refused with the label and the limit as the message,
            // rather than the typing being cut off.
            item.ErrorMessage = null;
            PropertyGridTextBoxEditor editor = new PropertyGridTextBoxEditor();
            EditorInitialized?.Invoke(this, new PropertyGridItemEditorInitializedEventArgs(item, editor));
            if (editor.MaxLength > 0 && value is string s && s.Length > editor.MaxLength)
                return item.Label + ": " + editor.MaxLength;
            PropertyGridItemValueChangingEventArgs changing = new PropertyGridItemValueChangingEventArgs(item, value);
            PropertyValueChanging?.Invoke(this, changing);
            PropertyValidatingEventArgs validating = new PropertyValidatingEventArgs(item, value, PropertyGridElement);
            if (!changing.Cancel)
                PropertyValidating?.Invoke(this, validating);
            if (changing.Cancel || validating.Cancel)
                return item.ErrorMessage ?? item.Label;
            return null;
        }
    }

    #endregion

    /// <summary>A form base; the client only names its assembly.</summary>
    public class RadFormControlBase : Form { }
}

namespace Telerik.WinControls.Zip
{
    public enum ZipArchiveMode { Create, Read, Update }
    public enum CompressionLevel { Level0, Level1, Level2, Level3, Level4, Level5, Level6, Level7, Level8, Level9 }
    public enum CompressedStreamHeader { None, ZLib }

    public class DeflateSettings
    {
        public CompressionLevel CompressionLevel { get; set; } = CompressionLevel.Level6;
        public CompressedStreamHeader HeaderType { get; set; }

        /// <summary>
        /// Telerik's deflate has ten levels, and here they fall into three: Level0 stores without
        /// compression, Level1 to Level3 give Fastest, and Level4 to Level9 give Optimal, so the
        /// default Level6 compresses as Optimal. HeaderType is never read.
        /// </summary>
        internal System.IO.Compression.CompressionLevel Level
        {
            get
            {
                return CompressionLevel == CompressionLevel.Level0 ? System.IO.Compression.CompressionLevel.NoCompression
                    : CompressionLevel <= CompressionLevel.Level3 ? System.IO.Compression.CompressionLevel.Fastest
                    : System.IO.Compression.CompressionLevel.Optimal;
            }
        }
    }

    public class ZipArchiveEntry : IDisposable
    {
        private readonly System.IO.Compression.ZipArchiveEntry entry;
        internal ZipArchiveEntry(System.IO.Compression.ZipArchiveEntry entry) { this.entry = entry; }

        public string Name { get { return entry.Name; } }
        public Stream Open() { return entry.Open(); }
        public void Dispose() { }
    }

    /// <summary>A zip archive, handed on to System.IO.Compression.</summary>
    public class ZipArchive : IDisposable
    {
        private readonly System.IO.Compression.ZipArchive archive;
        private readonly DeflateSettings settings;

        public ZipArchive(Stream stream, ZipArchiveMode mode, bool leaveOpen, Encoding entryNameEncoding)
            : this(stream, mode, leaveOpen, entryNameEncoding, null) { }

        public ZipArchive(Stream stream, ZipArchiveMode mode, bool leaveOpen, Encoding entryNameEncoding, DeflateSettings settings)
        {
            archive = new System.IO.Compression.ZipArchive(stream, mode == ZipArchiveMode.Create ? System.IO.Compression.ZipArchiveMode.Create
                : mode == ZipArchiveMode.Read ? System.IO.Compression.ZipArchiveMode.Read : System.IO.Compression.ZipArchiveMode.Update, leaveOpen, entryNameEncoding);
            this.settings = settings ?? new DeflateSettings();
        }

        public IEnumerable<ZipArchiveEntry> Entries { get { return archive.Entries.Select(e => new ZipArchiveEntry(e)).ToList(); } }

        public ZipArchiveEntry CreateEntry(string name) { return new ZipArchiveEntry(archive.CreateEntry(name, settings.Level)); }

        public void Dispose() { archive.Dispose(); }
    }
}
