/*
 * Gives a grid column an expanded or collapsed state and shows that state as a small plus/minus
 * box in the column's header cell. For table header rows, GetCellType returns
 * CustomGridHeaderCellElement, which adds a PlusMinusElement and places it in the top-right
 * corner. A mouse-up on the box flips the column's State, and the setter then raises StateChanged
 * with the column name. Painting reads State back from the column and adds the vertical bar only
 * when it is Collapsed. The box reaches its column through its parent header cell, so it expects
 * that parent to be a CustomGridHeaderCellElement with a GridViewAlertColumn.
 */
using System;
using System.Drawing;
using Telerik.WinControls.UI;

namespace Com.Sydevan.GET.ClientApp.Controls.Dashboard 
{
    public class GridViewAlertColumn : GridViewTextBoxColumn
    {
        public event EventHandler<AlertEventArgs> StateChanged;
        /// <summary>
        /// Holds the value behind State and is changed only through the State setter.
        /// </summary>
        private State state;

        #region Constructors

        public GridViewAlertColumn()
        {
        }

        public GridViewAlertColumn(string fieldName) : base(fieldName)
        {

        }

        public GridViewAlertColumn(string uniqueName, string fieldName) : base(uniqueName, fieldName)
        {

        }
        #endregion

        public State State
        {
            get
            {
                return this.state;
            }

            set
            {
                State oldValue = this.state;
                this.state = value;  

                // The event fires only when the value really changes, so setting the current state
                // again is silent. The args carry the column Name but not the new state, so
                // handlers read State from the sender.
                if(StateChanged != null && oldValue != value)
                {
                    StateChanged(this, new AlertEventArgs(this.Name));
                }
            }
        }
       

        public override Type GetCellType(GridViewRowInfo row)
        {
            // Only table header rows get the custom cell; every other row keeps the base cell
            // type.
            if (row is GridViewTableHeaderRowInfo)
            {
                return typeof(CustomGridHeaderCellElement);
            }

            return base.GetCellType(row);
        }

        /// <summary>
        /// Set to true while the pointer is over the plus/minus box and to false when it leaves.
        /// </summary>
        public bool IsInExpandCollapseBox
        {
            get;
            set;
        }
    }

    public class CustomGridHeaderCellElement : GridHeaderCellElement
    {
        private PlusMinusElement element;

        public PlusMinusElement Element
        {
            get
            {
                return this.element;
            }
        }

        public CustomGridHeaderCellElement(GridViewColumn column, GridRowElement row) : base(column, row)
        {
   
        }


        protected override void InitializeFields()
        {
            base.InitializeFields();

        }

        protected override void CreateChildElements()
        {
            
            base.CreateChildElements();

            // Added after the base children, so the box is the last child of the header cell.
            this.element = new PlusMinusElement();
            this.Children.Add(this.element);
        }

        public override bool IsCompatible(GridViewColumn data, object context)
        {

            // This matches the case chosen in GetCellType, so the grid reuses this element only
            // for alert-column header cells in table header rows.
            if (data is GridViewAlertColumn && context is Telerik.WinControls.UI.GridTableHeaderRowElement)
            {
                return true;
            }

            return false;
        }

        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            SizeF size = base.ArrangeOverride(finalSize);
            RectangleF clientRect = this.GetClientRectangle(size);
            // Places the box 2 pixels in from the right and top edges. For example, a client rect
            // that ends at 100 and a desired width of 9 give X = 100 - 9 - 2 = 89.
            RectangleF elementRect = new RectangleF(
                clientRect.Right - element.DesiredSize.Width - 2f,
                clientRect.Y + 2f,
                element.DesiredSize.Width, 
                element.DesiredSize.Height);

            this.element.Arrange(elementRect);
            return size;
        }

        protected override System.Type ThemeEffectiveType
        {
            get
            {
                // Makes the cell take the theme of a standard header cell.
                return typeof(GridHeaderCellElement);
            }
        }
    }

    public class PlusMinusElement : LightVisualElement
    {
        private bool highlight;

        public PlusMinusElement() : base()
        {
            this.ToolTipText = ConfigurationLayer.TranslationDictionary.TranslateKey("m_ExpandCollapse");
            // Mouse capture on mouse-down makes the matching mouse-up reach this element, where
            // the toggle happens. Turning off parent notification keeps this input away from the
            // header cell.
            this.CaptureOnMouseDown = true;
            this.DoubleClickEnabled = false;
            this.NotifyParentOnMouseInput = false;
        }

        protected override void PaintElement(Telerik.WinControls.Paint.IGraphics graphics, float angle, System.Drawing.SizeF scale)
        {
            base.PaintElement(graphics, angle, scale);
           
            CustomGridHeaderCellElement headerCell = this.Parent as CustomGridHeaderCellElement;
            GridViewAlertColumn  col = headerCell.ColumnInfo as GridViewAlertColumn;
            
            System.Drawing.RectangleF absRect = this.GetBorderPaintRect(0, new System.Drawing.SizeF(1, 1));
            // Width and height shrink by one so the border fits inside the paint area. A 9x9 area
            // gives an 8x8 outline.
            System.Drawing.Rectangle fitRect = new System.Drawing.Rectangle((int)absRect.X, (int)absRect.Y, (int)absRect.Width - 1, (int)absRect.Height - 1);

            if (this.highlight)
            {
                // BackColor2 of the header cell fills the box only while the mouse is over it.
                graphics.FillRectangle(fitRect, headerCell.BackColor2);
            }

            graphics.DrawRectangle(fitRect, System.Drawing.Color.Black);
            graphics.DrawLine(System.Drawing.Color.Black, fitRect.X + 2, fitRect.Right / 2, fitRect.Right - 2, fitRect.Bottom / 2);
            // The horizontal bar is always drawn; adding this vertical bar turns the minus into a
            // plus for a collapsed column.
            if (col.State == State.Collapsed)
            {
                graphics.DrawLine(System.Drawing.Color.Black, fitRect.Right / 2, fitRect.Y + 2, fitRect.Right / 2, fitRect.Bottom - 2);
            }

        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            this.highlight = true;
            // Invalidate repaints the box so the highlight fill appears at once.
            this.Invalidate();
            CustomGridHeaderCellElement headerCell = this.Parent as CustomGridHeaderCellElement;
            GridViewAlertColumn col = headerCell.ColumnInfo as GridViewAlertColumn;
            col.IsInExpandCollapseBox = true;

        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            this.highlight = false;
            this.Invalidate();
            CustomGridHeaderCellElement headerCell = this.Parent as CustomGridHeaderCellElement;
            GridViewAlertColumn col = headerCell.ColumnInfo as GridViewAlertColumn;
            col.IsInExpandCollapseBox = false;
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
            CustomGridHeaderCellElement headerCell = this.Parent as CustomGridHeaderCellElement;
            GridViewAlertColumn col = headerCell.ColumnInfo as GridViewAlertColumn;
            // Going through the State setter raises StateChanged, and the next paint shows the new
            // sign.
            col.State = (col.State == State.Expanded) ? State.Collapsed : State.Expanded;
        }

        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            base.MeasureOverride(availableSize);
            // Returns 9x9, or less when less space is available. For example, an available width
            // of 5 gives a width of 5.
            return new SizeF() { Width = Math.Min(availableSize.Width, 9), Height = Math.Min(availableSize.Height, 9) };
        }
    }

    public class AlertEventArgs : EventArgs
    {
        public AlertEventArgs(string colName)
        {
            this.ColumnName = colName;
        }

        public string ColumnName
        {
            get;
            private set;
        }
    }
}
