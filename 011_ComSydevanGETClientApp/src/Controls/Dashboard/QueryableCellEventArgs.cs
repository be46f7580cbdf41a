using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.ClientApp.Controls.Dashboard
{
    /// <summary>
    /// Represents events that occur when an elements is clicked in a Queryable element
    /// </summary>
    public sealed class QueryableCellEventArgs : EventArgs
    {
        /// <summary>
        /// Filled once in a constructor and exposed through Elements; the list is never replaced
        /// after construction.
        /// </summary>
        private List<BO> content;
        private BOColumn column;
        private Point clickPoint;

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryableCellEventArgs"/> class.
        /// </summary>
        /// <param name="bos">Represents the bos that were affected by the click</param>
        /// <param name="column"> The description of the column of bos</param>
        /// <param name="clickPoint">the point ( in client coordinates) of the click</param>
        public QueryableCellEventArgs(IEnumerable<BO> bos, BOColumn column, Point clickPoint)
        {
            this.column = column;
            // Copies the sequence, so later changes to the source collection do not affect these
            // args; a null sequence throws here.
            this.content = new List<BO>(bos);
            this.clickPoint = clickPoint;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryableCellEventArgs"/> class.
        /// </summary>
        /// <param name="bo">Represents the bo that was affected by the click</param>
        /// <param name="column"> The description of the column of bo</param>
        /// <param name="clickPoint">the point ( in client coordinates) of the click</param>
        public QueryableCellEventArgs(BO bo, BOColumn column, Point clickPoint)
        {
            // Wraps the single element in a one-item list so Elements has the same shape for both
            // constructors; a null bo is stored as a null entry.
            this.content = new List<BO>(1);
            this.content.Add(bo);
            this.column = column;
            this.clickPoint = clickPoint;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="QueryableCellEventArgs"/> class.
        /// </summary>
        ~QueryableCellEventArgs()
        {
            // The list is only let go, not cleared: a handler may still hold Elements.
            this.content = null;
            this.column = null;
        }

        /// <summary>
        /// Gets the elements affected by the click.
        /// </summary>
        public IList<BO> Elements
        {
            get
            {
                return this.content;
            }
        }

        /// <summary>
        /// Gets the column descriptor for the elements.
        /// </summary>
        public BOColumn ColumnDescriptor
        {
            get { return this.column; }
        }

        /// <summary>
        /// Gets the point of the click.
        /// </summary>
        public Point ClickPoint
        {
            get
            {
                return this.clickPoint;
            }
        }

        /// <summary>
        /// Converts an instance of type <see cref="QueryableCellEventArgs"/> to its <see cref="string"/> representation
        /// </summary>
        /// <returns>A string representing the object</returns>
        public override string ToString()
        {
            // Example output: "3 elements on column X at location {X=10,Y=20}", using the column's
            // own ToString.
            return string.Format("{0} elements on column {1} at location {2}",this.content.Count, this.column, this.clickPoint);
        }

        /// <summary>
        /// Converts from an instance of type <see cref="QueryableCellEventArgs"/> to an <see cref="AlertDetails"/> instance
        /// </summary>
        /// <param name="args">The object to convert</param>
        /// <returns>A new <see cref="AlertDetails"/> object</returns>
        public static explicit operator AlertDetails(QueryableCellEventArgs args)
        {
            // Passes the live Elements list, not a copy, together with the column's PropertyDef; a
            // null ColumnDescriptor throws here.
            return new AlertDetails(args.Elements, args.ColumnDescriptor.PropertyDef);
        }
    }
}
