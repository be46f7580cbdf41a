/*
 * Contract for one wizard page. It takes data through InitializeData and states which buttons to
 * show and their custom texts. It links to neighbouring pages, handles each button press and
 * raises OperationDone.
 */
#region Using directives


#endregion

using System;
using System.Windows.Forms;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Wizard
{
    public interface IWizardPanel
    {
        event EventHandler<WizardEventArgs> OperationDone;

        void InitializeData(object data);

        bool ShowNext { get; }
        bool ShowPrevious { get; }
        bool ShowFinish { get; }
        bool ShowCancel { get; }

        IWizardPanel NextPanel { get; }
        /// <summary>
        /// PreviousPanel can be set while NextPanel is read-only, so the back link can be assigned
        /// from outside the panel.
        /// </summary>
        IWizardPanel PreviousPanel { get; set; }

        string CustomTextNext { get; }
        string CustomTextPrevious { get; }
        string CustomTextFinish { get; }

        void OnNextButtonPessed(object sender, EventArgs e);
        void OnPreviousButtonPressed(object sender, EventArgs e);
        void OnFinishButtonPressed(object sender, EventArgs e);
        void OnCancelButtonPressed(object sender, EventArgs e);
    }
}
