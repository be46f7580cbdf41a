using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;

namespace GET.Tests.Windows
{
    /// <summary>What the frame loads at sign-in for its windows: the program's dictionary, the icons of the flows and,
    /// for a user without a file, the default user settings.</summary>
    static class SignedIn
    {
        public static void LoadWindowSettings()
        {
            if (UIDictionary.Instance == null)
                UIDictionary.Initialize(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UI", "UI.Dictionary.en.xml"));
            UIIconProvider.LoadIcons(ClientSettings.FlowDefinitionFileName);
            if (UserSettings.FileName == null)
            {
                try { UserSettings.Load(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())); }
                catch (Exception) { UserSettings.SetDefaults(null); }
            }
        }

        /// <summary>Runs the action, which shows modal dialogs, with the user answering them: the user's part runs at each idle
        /// moment of their loops.</summary>
        public static void Answering(Action user, Action action)
        {
            EventHandler idle = (s, e) => user();
            Application.Idle += idle;
            try
            {
                action();
            }
            finally
            {
                Application.Idle -= idle;
            }
        }

        /// <summary>The controls within a control, at every depth.</summary>
        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (Control g in All(k))
                    yield return g;
            }
        }
    }
}
