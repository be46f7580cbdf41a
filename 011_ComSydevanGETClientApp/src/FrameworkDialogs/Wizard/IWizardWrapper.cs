/*
 * Contract for the wizard host. It exposes the dialog title, the text and enabled state of the
 * buttons named in WizardButtonEnum, and methods that raise each button's event.
 */
#region Using directives


#endregion
namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Wizard
{
    public enum WizardButtonEnum
    {
        Next,
        Previous,
        Finish,
        Cancel
    }

    public interface IWizardWrapper
    {
        string DialogTitle { get; set; }

        string NextButtonText { get; set; }
        string PreviousButtonText { get; set; }
        string FinishButtonText { get; set; }
      
        bool NextButtonEnabled { get; set; }
        bool PreviousButtonenabled { get; set; }
        bool CancelButtonEnabled { get; set; }
        bool FinishButtonEnabled { get; set; }

        /// <summary>
        /// Raising these lets code trigger a button's event through the wrapper instead of a click.
        /// </summary>
        void RaiseCancelEvent();
        void RaiseFinishedEvent();
        void RaiseNextEvent();
        void RaisePreviousEvent();

    }
}
