using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.GETServer;
using GET.Tests.Windows;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using ListItem = System.Web.UI.WebControls.ListItem;

namespace GET.Tests.CaseManagement
{
    /// <summary>Case management > Welcome, as the frame opens it: a filter saved under a new name and picked back, the
    /// search fields' dates set to none, the refresh asked for on coming back, a new case listed.</summary>
    [Collection("GETServer")]
    public class CaseHomePageTests
    {
        readonly StandIn server;

        public CaseHomePageTests(StandIn server)
        {
            this.server = server;
        }

        internal static void PumpUntil(Func<bool> done, int seconds = 20)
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
                        TextBox name = SignedIn.All(f).OfType<TextBox>().FirstOrDefault();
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

        [Fact]
        public void DatesSetToNoneLeaveTheSearchWithoutDates()
        {
            using (CaseManagementHomepageView view = new CaseManagementHomepageView())
            {
                view.ResetView();
                // as the home page searches again once a case window is closed (ShowCaseDetailWindow)
                view.SetFilterFromSearchFields(true);

                Assert.Null(view.CmFilter.DateFrom);
                Assert.Null(view.CmFilter.DateTo);
            }
        }

        [Fact]
        public void PickingASavedFilterBackRestoresItsStatuses()
        {
            using (CaseManagementHomepageView view = new CaseManagementHomepageView())
            {
                view.StateList = Enum.GetValues(typeof(CaseMgmtStateFilter)).Cast<CaseMgmtStateFilter>().ToList();
                view.FillStatus();
                CheckedListBox statuses = (CheckedListBox)view.Controls.Find("checkedListBoxStatus", true).Single();
                for (int i = 0; i < statuses.Items.Count; i++)
                    statuses.SetItemChecked(i, true);
                CaseMgmtFilter saved = new CaseMgmtFilter { FilterName = "Assigned only", StatusList = new List<int> { (int)CaseMgmtStateFilter.ASSIGNED } };
                view.FilterList = new List<CaseMgmtFilter> { saved };
                view.CmFilter = saved;

                view.ReloadFilters();

                Assert.Equal(new[] { "ASSIGNED" }, statuses.CheckedItems.Cast<ListItem>().Select(i => i.Value));
            }
        }

        [Fact]
        public void ComingBackToTheHomePageAsksToRefreshIt()
        {
            server.SignIn();
            InFrame(panel =>
            {
                CaseManagementHomepageView view = Open(panel);
                new DockContent().Show(panel, DockState.Document);
                bool asked = false;
                Timer answer = new Timer { Interval = 100 };
                answer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "GETMessageBox").ToList())
                    {
                        asked = true;
                        f.Close();
                    }
                };
                answer.Start();

                // the user comes back to the home page's tab
                view.Activate();
                PumpUntil(() => asked, 10);
                answer.Stop();

                Assert.True(asked);
            });
        }

        [Fact]
        public void ACaseCreatedOnAProjectIsListedWhenTheHomePageSearchesAgain()
        {
            server.SignIn();
            InFrame(panel =>
            {
                CaseManagementHomepageView view = Open(panel);
                CmCase created = Messaging.CreateAndGetCase(new BOEntity(BODictionary.GetEntityDef("Project"), 15), "Split tenders", "Split below the threshold", "OP2");
                Func<bool> listed = () => view.CasesTable.Rows.Cast<DataRow>().Any(r => (int)r["m_caseid"] == created.CaseId);

                // as the home page searches again once the case window is closed (ShowCaseDetailWindow)
                view.SetFilterFromSearchFields(true);
                view.SearchView();
                PumpUntil(listed);

                Assert.True(listed());
            });
        }

        [Fact]
        public void MyOutstandingCasesAreTheOpenCasesAssignedToMe()
        {
            server.SignIn();
            InFrame(panel =>
            {
                CaseManagementHomepageView view = Open(panel);
                PumpUntil(() => view.OutstandingCasesTable != null);

                // not the unassigned cases 1 and 2, nor anyone else's
                Assert.All(view.OutstandingCasesTable.Rows.Cast<DataRow>(), r => Assert.Equal("Marchet Alice", r["m_assignedTo"]));
            });
        }

        /// <summary>Runs a test in a frame's dock panel, the workers reporting back through the UI thread's context.</summary>
        static void InFrame(Action<DockPanel> test)
        {
            OnUIThread(() =>
            {
                using (Form frame = new Form())
                {
                    DockPanel panel = new DockPanel { Dock = DockStyle.Fill };
                    frame.Controls.Add(panel);
                    frame.Show();
                    test(panel);
                }
            });
        }

        /// <summary>Runs a test with the workers reporting back through the UI thread's context, as in the program.</summary>
        internal static void OnUIThread(Action test)
        {
            System.Threading.SynchronizationContext context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                test();
            }
            finally
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        /// <summary>Whether a window's loading is over: its wait window closed, its controls enabled again.</summary>
        internal static bool Loaded(Form view)
        {
            return view.Controls.Cast<Control>().All(c => c.Enabled);
        }

        /// <summary>The home page as Case management > Welcome shows it: docked, loaded on its first activation.</summary>
        static CaseManagementHomepageView Open(DockPanel panel)
        {
            CaseManagementHomepageView view = new CaseManagementHomepageView { CmFilter = null, Entity = null };
            new CaseManagementHomePageController(view);
            view.Show(panel, DockState.Document);
            PumpUntil(() => view.CasesTable != null && Loaded(view));
            return view;
        }
    }
}
