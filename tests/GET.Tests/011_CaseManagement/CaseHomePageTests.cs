using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.CaseManagement
{
    /// <summary>Case management > Welcome, as the frame opens it: a filter saved under a new name.</summary>
    [Collection("GETServer")]
    public class CaseHomePageTests
    {
        readonly StandIn server;

        public CaseHomePageTests(StandIn server)
        {
            this.server = server;
        }

        static void PumpUntil(Func<bool> done, int seconds = 20)
        {
            Stopwatch w = Stopwatch.StartNew();
            while (!done() && w.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void WelcomeSavesAFilterUnderANewName()
        {
            server.SignIn();
            // The view's workers report back through the UI thread's context, as in the program.
            System.Threading.SynchronizationContext context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            CaseManagementHomepageView view = new CaseManagementHomepageView { CmFilter = null, Entity = null };
            new CaseManagementHomePageController(view);
            // As in the program, an exception on the UI thread goes to the thread-exception handler, not up the loop.
            System.Threading.ThreadExceptionEventHandler record = (s, e) => Console.WriteLine("UI thread: " + e.Exception.Message);
            Application.ThreadException += record;
            try
            {
                view.Show();

                // The name box is answered as a user would: a name, then OK; the confirmation is closed.
                Timer answer = new Timer { Interval = 100 };
                answer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != view && f.Modal).ToList())
                    {
                        TextBox name = All(f).OfType<TextBox>().FirstOrDefault();
                        if (f.GetType().Name == "CmTextInputBox" && name != null)
                        {
                            name.Text = "Weekly review";
                            f.DialogResult = DialogResult.OK;
                        }
                        else
                            f.Close();
                    }
                };
                answer.Start();
                Button newFilter = (Button)view.Controls.Find("btnNewItem", true).Single();
                view.BeginInvoke((Action)newFilter.PerformClick);
                Func<bool> saved = () => Messaging.GetCaseManagementUserFilters(null).Any(f => f.FilterName == "Weekly review");
                PumpUntil(saved);
                answer.Stop();
                Assert.True(saved());
            }
            finally
            {
                view.Dispose();
                Application.ThreadException -= record;
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        static IEnumerable<Control> All(Control c)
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
