/*
 * Event data that wraps a form and offers typed views of it. Window, ExportableContainer and
 * ExpandoProvider cast the form and return null when it lacks that type. IsGetWindow,
 * IsExportableContainer and IsExpandoProvider run the same type tests as booleans.
 */
using System;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp
{
    public class FormEventArgs : EventArgs
    {
        private readonly Form wnd;

        public FormEventArgs(Form wnd)
        {
            this.wnd = wnd;
        }

        public Form Form
        {
            get { return wnd; }
        }

        public bool IsGetWindow
        {
            get { return wnd is GETWindow; }
        }

        public GETWindow Window
        {
            get { return wnd as GETWindow; }
        }

        public IExportableContainer ExportableContainer
        {
            get { return wnd as IExportableContainer; }
        }

        public bool IsExportableContainer
        {
            get { return wnd is IExportableContainer; }
        }

        public IExpandoProvider ExpandoProvider
        {
            get { return wnd as IExpandoProvider; }
        }

        public bool IsExpandoProvider
        {
            get { return wnd is IExpandoProvider; }
        }

        public override string ToString()
        {
            // Returns the form's caption; if the constructor was given a null form, this throws
            // NullReferenceException.
            return wnd.Text;
        }
    }
}
