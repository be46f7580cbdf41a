using System;
using System.Threading;
using System.Windows.Forms;

namespace Com.BelroNex.Helpers
{
    /// <summary>
    /// Small effects on forms.
    /// </summary>
    public static class FormHelper
    {
        /// <summary>
        /// Shows cursor on the form times times, one showing every intervalMs (each lasts half of
        /// it), then puts the default cursor back. The calling thread is blocked meanwhile; times
        /// of zero or less does nothing.
        /// </summary>
        public static void BlinkCursor(Form form, Cursor cursor, int times, int intervalMs)
        {
            if (form == null) throw new ArgumentNullException("form");
            int shown = Math.Max(0, intervalMs / 2);
            while (times > 0)
            {
                form.Cursor = cursor;
                Thread.Sleep(shown);
                form.Cursor = Cursors.Default;
                if (--times > 0)
                    Thread.Sleep(Math.Max(0, intervalMs - shown));
            }
        }
    }
}
