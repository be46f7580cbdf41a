using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

        /// <summary>Runs the step while a timer answers each modal form it opens; returns the texts the forms showed.</summary>
        public static List<string> Answering(Action<Form> answer, Action step)
        {
            List<string> texts = new List<string>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList().ForEach(f =>
            {
                texts.Add(string.Join(" ", All(f).Select(c => c.Text).Where(t => t != "")));
                answer(f);
            });
            timer.Start();
            try { step(); }
            finally { timer.Stop(); }
            return texts;
        }
    }
}
