/*
 * Event data carrying the business entity that was double-clicked, stored in the public
 * BusinessObject field.
 */
using System;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    public sealed class ItemDoubleClickedEventArgs : System.EventArgs
    {
        public BOEntity BusinessObject;

        public ItemDoubleClickedEventArgs(BOEntity obj)
            : base()
        {
            BusinessObject = obj;
        }
    }
}
