using System;
using Com.Sydevan.GET.ClientApp.Controls;

namespace Com.Sydevan.GET.ClientApp.Config
{
    /// <summary>
    /// A page of the settings dialog. The page writes each change straight into UserSettings and
    /// then calls HasChanged; the dialog keeps or undoes the changes of all its pages at once.
    /// </summary>
    public class SettingsPanel : GETUserControl
    {
        private int disabledEvents;

        /// <summary>
        /// True once the page has changed a setting: the hosting dialog then has something to save.
        /// </summary>
        public bool SettingsChanged { get; protected set; }

        /// <summary>
        /// True between DisableEvents and EnableEvents: the change handlers then return at once, so
        /// loading the page's values neither writes them back nor marks the page as changed.
        /// </summary>
        protected bool SkipEvents { get { return disabledEvents > 0; } }

        protected void DisableEvents()
        {
            disabledEvents++;
        }

        protected void EnableEvents()
        {
            if (disabledEvents > 0)
                disabledEvents--;
        }

        /// <summary>
        /// Shows the current settings again (after they were changed elsewhere or restored).
        /// </summary>
        public virtual void RefreshContent(bool noEvent = false)
        {
        }

        protected void HasChanged()
        {
            SettingsChanged = true;
        }
    }
}
