// Stand-in for Telerik Reporting (Telerik.Reporting): the report, its sections and items, tables and data
// sources, written from the GET client's own calls. Rendering is in Rendering.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using Telerik.Reporting.Drawing;
using Telerik.Reporting.Drawing.Shapes;

namespace Telerik.Reporting
{
    /// <summary>Any element of a report: the report itself, a section or an item.</summary>
    public abstract class ReportItemBase
    {
        private ReportItemCollection items;

        /// <summary>The element's name; empty until one is given.</summary>
        public string Name { get; set; } = "";
        public bool Visible { get; set; } = true;
        public Style Style { get; } = new Style();
        internal ReportItemBase Parent { get; set; }

        public ReportItemCollection Items { get { return items ?? (items = new ReportItemCollection(this)); } }

        /// <summary>The report this element belongs to.</summary>
        public Report Report
        {
            get
            {
                ReportItemBase e = this;
                while (e != null && !(e is Report))
                    e = e.Parent;
                return (Report)e;
            }
        }
    }

    public class ReportItemCollection : Collection<ReportItemBase>
    {
        private readonly ReportItemBase owner;
        internal ReportItemCollection(ReportItemBase owner) { this.owner = owner; }

        protected override void InsertItem(int index, ReportItemBase item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }

        public void AddRange(ReportItemBase[] items)
        {
            foreach (ReportItemBase item in items)
                Add(item);
        }

        /// <summary>The first element of the given type, searched through the whole tree.</summary>
        public ReportItemBase FindItem(Type type)
        {
            foreach (ReportItemBase item in this)
            {
                if (type.IsInstanceOfType(item))
                    return item;
                ReportItemBase found = item.Items.FindItem(type);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    /// <summary>A section: a horizontal band of the page.</summary>
    public abstract class SectionBase : ReportItemBase
    {
        public Unit Height { get; set; } = Unit.Cm(2.5);
    }

    public class PageHeaderSection : SectionBase
    {
        public bool PrintOnFirstPage { get; set; } = true;
    }

    public class PageFooterSection : SectionBase { }
    public class DetailSection : SectionBase { }
    public class GroupHeaderSection : SectionBase { }
    public class GroupFooterSection : SectionBase { }

    /// <summary>An item placed inside a section or a container.</summary>
    public abstract class ReportItem : ReportItemBase
    {
        public PointU Location { get; set; } = new PointU(Unit.Cm(0), Unit.Cm(0));
        public SizeU Size { get; set; } = new SizeU(Unit.Cm(3), Unit.Cm(0.5));
        public string StyleName { get; set; }
        public BindingCollection Bindings { get; } = new BindingCollection();

        public Unit Left { get { return Location.X; } set { Location = new PointU(value, Location.Y); } }
        public Unit Top { get { return Location.Y; } set { Location = new PointU(Location.X, value); } }
        public Unit Width { get { return Size.Width; } set { Size = new SizeU(value, Size.Height); } }
        public Unit Height { get { return Size.Height; } set { Size = new SizeU(Size.Width, value); } }
    }

    public class Panel : ReportItem { }

    public class TextBox : ReportItem
    {
        public string Value { get; set; } = "";
        public double Angle { get; set; }
        public bool CanShrink { get; set; }
        public bool Multiline { get; set; } = true;
        public string Format { get; set; }
    }

    public class HtmlTextBox : ReportItem
    {
        public string Value { get; set; } = "";
    }

    public class PictureBox : ReportItem
    {
        /// <summary>An image, or a path or expression naming one.</summary>
        public object Value { get; set; }
        public string MimeType { get; set; }
        public ImageSizeMode Sizing { get; set; }
    }

    public class Shape : ReportItem
    {
        public ShapeBase ShapeType { get; set; } = new EllipseShape(0);
    }

    /// <summary>A chart item; it is placed and sized like any item and draws its frame.</summary>
    public class Chart : ReportItem { }

    /// <summary>Sets a property of an item, given by its path ("Style.BackgroundColor"), from an expression.</summary>
    public class Binding
    {
        public Binding(string propertyPath, string expression)
        {
            PropertyPath = propertyPath;
            Expression = expression;
        }

        public string PropertyPath { get; }
        public string Expression { get; }
    }

    public class BindingCollection : Collection<Binding> { }

    /// <summary>Hands any data (DataTable, DataView, list) to a data item.</summary>
    public class ObjectDataSource
    {
        public string Name { get; set; }
        public object DataSource { get; set; }
    }

    public class Grouping
    {
        public Grouping(string expression) { Expression = expression; }
        public string Expression { get; }
    }

    public class GroupingCollection : Collection<Grouping> { }

    public class TableGroup
    {
        public string Name { get; set; }
        /// <summary>The header item of the group.</summary>
        public ReportItem ReportItem { get; set; }
        public TableGroupCollection ChildGroups { get; } = new TableGroupCollection();
        public GroupingCollection Groupings { get; } = new GroupingCollection();
    }

    public class TableGroupCollection : Collection<TableGroup> { }

    public class TableBodyColumn
    {
        public TableBodyColumn(Unit width) { Width = width; }
        public Unit Width { get; }
    }

    public class TableBodyRow
    {
        public TableBodyRow(Unit height) { Height = height; }
        public Unit Height { get; }
    }

    public class TableBodyColumnCollection : Collection<TableBodyColumn> { }
    public class TableBodyRowCollection : Collection<TableBodyRow> { }

    public class TableCell
    {
        internal TableCell(int row, int column, ReportItem item, int rowSpan, int columnSpan)
        {
            Row = row; Column = column; Item = item; RowSpan = rowSpan; ColumnSpan = columnSpan;
        }
        public int Row { get; }
        public int Column { get; }
        public ReportItem Item { get; }
        public int RowSpan { get; }
        public int ColumnSpan { get; }
    }

    public class TableBody
    {
        internal readonly List<TableCell> Cells = new List<TableCell>();
        public TableBodyColumnCollection Columns { get; } = new TableBodyColumnCollection();
        public TableBodyRowCollection Rows { get; } = new TableBodyRowCollection();

        public void SetCellContent(int rowIndex, int columnIndex, ReportItem item)
        {
            SetCellContent(rowIndex, columnIndex, item, 1, 1);
        }

        public void SetCellContent(int rowIndex, int columnIndex, ReportItem item, int rowSpan, int columnSpan)
        {
            Cells.RemoveAll(c => c.Row == rowIndex && c.Column == columnIndex);
            Cells.Add(new TableCell(rowIndex, columnIndex, item, rowSpan, columnSpan));
        }
    }

    /// <summary>A grid of cells: a header row from the column groups, then the body once per data record.</summary>
    public class Table : ReportItem
    {
        public TableBody Body { get; } = new TableBody();
        public TableGroupCollection ColumnGroups { get; } = new TableGroupCollection();
        public TableGroupCollection RowGroups { get; } = new TableGroupCollection();
        public object DataSource { get; set; }
    }

    public class ReportParameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
        /// <summary>The parameter's label, read by "= Parameters.X.Text".</summary>
        public string Text { get; set; }
    }

    /// <summary>The report's parameters by name; a parameter is defined by its first use.</summary>
    public class ReportParameterCollection : Collection<ReportParameter>
    {
        public ReportParameter this[string name]
        {
            get
            {
                ReportParameter p = this.FirstOrDefault(x => x.Name == name);
                if (p == null)
                    Add(p = new ReportParameter { Name = name });
                return p;
            }
        }
    }

    public class PageSettings
    {
        public bool Landscape { get; set; }
        public PaperKind PaperKind { get; set; } = PaperKind.A4;
        public MarginsU Margins { get; set; } = new MarginsU(Unit.Inch(1), Unit.Inch(1), Unit.Inch(1), Unit.Inch(1));

        /// <summary>The paper size in inches, turned by Landscape.</summary>
        public SizeU PaperSize
        {
            get
            {
                double w = 8.27, h = 11.69;
                if (PaperKind == PaperKind.Letter) { w = 8.5; h = 11; }
                else if (PaperKind == PaperKind.A3) { w = 11.69; h = 16.54; }
                return Landscape ? new SizeU(Unit.Inch(h), Unit.Inch(w)) : new SizeU(Unit.Inch(w), Unit.Inch(h));
            }
        }
    }

    /// <summary>A report: its sections in Items, from top to bottom.</summary>
    public partial class Report : ReportItemBase, ISupportInitialize
    {
        public PageSettings PageSettings { get; } = new PageSettings();
        public ReportParameterCollection ReportParameters { get; } = new ReportParameterCollection();
        public UnitType UnitOfMeasure { get; set; } = UnitType.Cm;
        public Unit Width { get; set; } = Unit.Cm(15);

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>Hands a report instance to a viewer.</summary>
    public class InstanceReportSource
    {
        public Report ReportDocument { get; set; }
    }
}

namespace Telerik.Reporting.Processing
{
    /// <summary>The processed form of an item, as handed to item event handlers.</summary>
    public abstract class ReportItemBase { }
}
