using System;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Wizard
{
    /// <summary>
    /// Raised by a wizard panel when it has done the work of one of the wrapper's buttons: the
    /// wrapper then moves on, goes back, or closes.
    /// </summary>
    public class WizardEventArgs : EventArgs
    {
        private readonly WizardButtonEnum button;

        public WizardEventArgs(WizardButtonEnum button)
        {
            this.button = button;
        }

        public WizardButtonEnum Button { get { return button; } }
    }
}
