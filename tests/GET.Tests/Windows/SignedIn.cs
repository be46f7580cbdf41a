using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Config;
using WeifenLuo.WinFormsUI.Docking;

namespace GET.Tests.Windows
{
    /// <summary>What the frame loads at sign-in for its windows: the program's dictionary, the icons of the flows and,
    /// for a user without a file (or whose file a test before has deleted with its folder), the default user settings.</summary>
    static class SignedIn
    {
        public static void LoadWindowSettings()
        {
            if (UIDictionary.Instance == null)
                UIDictionary.Initialize(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UI", "UI.Dictionary.en.xml"));
            UIIconProvider.LoadIcons(ClientSettings.FlowDefinitionFileName);
            if (UserSettings.FileName == null || !File.Exists(UserSettings.FileName))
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

        /// <summary>
        /// Runs a test with the workers reporting back to its thread, as the program's report back to its UI thread: under
        /// Mono every WindowsFormsSynchronizationContext posts to the thread that first built a control, another test's.
        /// </summary>
        public static void OnUIThread(Action test)
        {
            SynchronizationContext before = SynchronizationContext.Current;
            using (Control here = new Control())
            {
                here.CreateControl();
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(new ToThisThread(here));
                try
                {
                    test();
                }
                finally
                {
                    SynchronizationContext.SetSynchronizationContext(before);
                    WindowsFormsSynchronizationContext.AutoInstall = true;
                }
            }
        }

        sealed class ToThisThread : SynchronizationContext
        {
            readonly Control control;
            public ToThisThread(Control control) { this.control = control; }
            public override void Post(SendOrPostCallback d, object state) { control.BeginInvoke(d, state); }
            public override SynchronizationContext CreateCopy() { return this; }
        }

        /// <summary>Pumps the thread's messages until done, or for so many seconds.</summary>
        public static void PumpUntil(Func<bool> done, int seconds = 20)
        {
            Stopwatch w = Stopwatch.StartNew();
            while (!done() && w.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Shows a dock panel of no frame on a form of its own (the one given or a new one), where its windows load
        /// (StartTests.OnScreen puts a frame itself on screen).</summary>
        public static Form OnScreen(DockPanel panel, Form screen = null)
        {
            screen = screen ?? new Form();
            panel.Dock = DockStyle.Fill;
            screen.Controls.Add(panel);
            screen.Show();
            return screen;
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
