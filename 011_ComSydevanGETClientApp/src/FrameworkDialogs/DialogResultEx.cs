/*
 * Pairs a DialogResult with a checked flag. It converts implicitly to DialogResult and, with a
 * cast, to that flag.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    public class DialogResultEx
    {
        private readonly bool ck;
        private readonly DialogResult result = DialogResult.Cancel;
        public DialogResultEx(DialogResult result, Boolean ck = false)
        {
            this.result = result;
            this.ck = ck;
        }

        public DialogResult Result { get { return result; } }
        public Boolean Checked { get { return ck; } }
        /// <summary>
        /// A null instance throws NullReferenceException here.
        /// </summary>
        public static implicit operator DialogResult(DialogResultEx e)
        {
            return e.Result;
        }
        /// <summary>
        /// The bool cast yields Checked, not whether Result is OK.
        /// </summary>
        public static explicit operator bool(DialogResultEx e)
        {
            return e.Checked;
        }
    }
}
