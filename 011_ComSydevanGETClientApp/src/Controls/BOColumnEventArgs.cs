/*
 * Event data carrying the single BOColumn an event concerns; ToString shows that column's
 * description.
 */
using System;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    public sealed class BOColumnEventArgs : EventArgs
    {
        private readonly BOColumn column;

        public BOColumnEventArgs(BOColumn column)
        {
            this.column = column;
        }

        public BOColumn Column { get { return column; } }

        public override string ToString()
        {
            return column.ToString();
        }
    }
}
