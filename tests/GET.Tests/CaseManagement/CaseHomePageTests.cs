using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Specific;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.GETServer;
using GET.Tests.Windows;
using Telerik.WinControls.UI;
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

        [Fact]
        public void WelcomeSavesAFilterUnderANewName()
        {
            server.SignIn();
            SignedIn.OnUIThread(() =>
            {
                CaseManagementHomepageView view = new CaseManagementHomepageView { CmFilter = null, Entity = null };
                new CaseManagementHomePageController(view);
                // As in the program, an exception on the UI thread goes to the thread-exception handler, not up the loop.
                System.Threading.ThreadExceptionEventHandler record = (s, e) => Console.WriteLine("UI thread: " + e.Exception.Message);
                Application.ThreadException += record;
                try
                {
                    view.Show();

                    // The name box is answered as a user would: a name, then OK; the confirmation is closed.
                    Func<bool> saved = () => Messaging.GetCaseManagementUserFilters(null).Any(f => f.FilterName == "Weekly review");
                    SignedIn.Answering(f =>
                    {
                        TextBox name = SignedIn.All(f).OfType<TextBox>().FirstOrDefault();
                        if (f.GetType().Name == "CmTextInputBox" && name != null)
                        {
                            name.Text = "Weekly review";
                            f.DialogResult = DialogResult.OK;
                        }
                        else
                            f.Close();
                    }, () =>
                    {
                        view.BeginInvoke((Action)((Button)view.Controls.Find("btnNewItem", true).Single()).PerformClick);
                        SignedIn.PumpUntil(saved);
                    });
                    Assert.True(saved());
                }
                finally
                {
                    view.Dispose();
                    Application.ThreadException -= record;
                }
            });
        }

        [Fact]
        public void DatesSetToNoneLeaveTheSearchWithoutDates()
        {
            using (CaseManagementHomepageView view = new CaseManagementHomepageView())
            {
                RadDateTimePicker from = (RadDateTimePicker)view.Controls.Find("radDateTimePickerFrom", true).Single(), to = (RadDateTimePicker)view.Controls.Find("radDateTimePickerTo", true).Single();
                Action enter = () => { from.Value = DateTime.Today.AddDays(-7); to.Value = DateTime.Today; };
                enter(); // the dates of a search before
                view.ResetView();
                // as the home page searches again once a case window is closed (ShowCaseDetailWindow)
                view.SetFilterFromSearchFields(true);

                Assert.Null(view.CmFilter.DateFrom);
                Assert.Null(view.CmFilter.DateTo);

                // the same dates entered again: sent
                enter();
                view.SetFilterFromSearchFields(true);
                Assert.Equal(DateTime.Today, view.CmFilter.DateTo?.Date);
            }
        }

        [Fact]
        public void AValidDateRangeLetsTheFilterBeSavedOrErased()
        {
            using (CaseManagementHomepageView view = new CaseManagementHomepageView())
            {
                RadDateTimePicker from = (RadDateTimePicker)view.Controls.Find("radDateTimePickerFrom", true).Single(), to = (RadDateTimePicker)view.Controls.Find("radDateTimePickerTo", true).Single();
                from.Value = DateTime.Today.AddDays(-7);
                to.Value = DateTime.Today;
                // the user leaves the To picker
                Reflect.Call(view, "radDateTimePickerTo_Validated", null, EventArgs.Empty);

                Assert.True(view.Controls.Find("btnSaveItem", true).Single().Enabled);
                Assert.True(view.Controls.Find("btnEraseItem", true).Single().Enabled);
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
                // the user comes back to the home page's tab
                SignedIn.Answering(f => { asked = true; f.Close(); }, () =>
                {
                    view.Activate();
                    SignedIn.PumpUntil(() => asked, 10);
                });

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
                SignedIn.PumpUntil(listed);

                Assert.True(listed());
            });
        }

        [Fact]
        public void TheSearchByActionOrStatusListsTheCasesCommentedOrListedWithinTheDatesWithTheirScoresAsBullets()
        {
            server.SignIn();
            // two cases closed today, as the case window closes them: the closing proposed with the white (black) list, then accepted
            int[] listed = new[] { "W", "B" }.Select(mode =>
            {
                int? id = Messaging.CreateAndGetCase(new BOEntity(BODictionary.GetEntityDef("Project"), 15), "Checked", "Checked on site", "OP2").CaseId;
                foreach (int move in new[] { 1, 3, 6, 10 }) // assigned to alice, accepted, closing proposed, closing accepted
                    Messaging.UpdateCmCase(id, 1, null, null, move, null, null, null, move == 6 ? mode : null, null, null);
                return id.Value;
            }).ToArray();
            SignedIn.OnUIThread(() =>
            {
                DockPanel panel = new DockPanel();
                using (SignedIn.OnScreen(panel, new Form { Size = new Size(1600, 1000) }))
                {
                    CaseManagementHomepageView view = Open(panel);
                    RadDropDownList action = (RadDropDownList)view.Controls.Find("radDropDownListActions", true).Single();
                    RadDateTimePicker from = (RadDateTimePicker)view.Controls.Find("radDateTimePickerFrom", true).Single(), to = (RadDateTimePicker)view.Controls.Find("radDateTimePickerTo", true).Single();
                    Func<int[]> found = () =>
                    {
                        DataTable before = view.CasesTable;
                        view.SetFilterFromSearchFields(true);
                        view.SearchView();
                        SignedIn.PumpUntil(() => view.CasesTable != before && Loaded(view));
                        return view.CasesTable.Rows.Cast<DataRow>().Select(r => (int)r["m_caseid"]).ToArray();
                    };
                    // "Comment added" in November: case 1 was commented on the 3rd, case 2 never
                    action.SelectedIndex = (int)CaseMgmtActionType.CommentAdded;
                    from.Value = new DateTime(2026, 11, 1);
                    to.Value = new DateTime(2026, 11, 30);

                    Assert.Equal(new[] { 1 }, found());
                    // Valley Rail Link's overall score (71), on its type's reversed scale
                    RadGridView grid = (RadGridView)view.Controls.Find("rgCases", true).Single();
                    Assert.Equal(CaseDetailTests.Scale.GetColor(0.71).ToArgb(), CaseDetailTests.Bullet(grid, grid.Columns["m_overallscore"].Index, 0));

                    // "White listed" today, the day it was closed: the case closed to the white list, not the other
                    action.SelectedIndex = (int)CaseMgmtActionType.CaseWhiteListed;
                    from.Value = to.Value = DateTime.Today;
                    int[] white = found();
                    Assert.Contains(listed[0], white);
                    Assert.DoesNotContain(listed[1], white);
                    // no action, no dates, the status "Closed, black listed" alone: the case closed to the black list, not the other
                    action.SelectedIndex = (int)CaseMgmtActionType.NoAction;
                    from.SetToNullValue();
                    to.SetToNullValue();
                    CheckedListBox statuses = (CheckedListBox)view.Controls.Find("checkedListBoxStatus", true).Single();
                    for (int i = 0; i < statuses.Items.Count; i++)
                        statuses.SetItemChecked(i, ((ListItem)statuses.Items[i]).Value == CaseMgmtStateFilter.BLACKLISTED.ToString());
                    int[] black = found();
                    Assert.Contains(listed[1], black);
                    Assert.DoesNotContain(listed[0], black);
                }
            });
        }

        [Fact]
        public void PreviousOnTheFirstPageOfCasesStaysOnIt()
        {
            server.SignIn();
            InFrame(panel =>
            {
                CaseManagementHomepageView view = Open(panel);
                Assert.Equal(1, view.PageNumber);
                Assert.True(view.TotalPages > 0);

                // the cases grid's Previous button, on page 1
                Reflect.Call(view, "PreviousButton_Click", null, EventArgs.Empty);

                Assert.Equal(1, view.PageNumber);
            });
        }

        [Fact]
        public void DisplayingACaseWithNoRowSelectedOpensNothing()
        {
            server.SignIn();
            InFrame(panel =>
            {
                CaseManagementHomepageView view = Open(panel);
                RadGridView grid = (RadGridView)view.Controls.Find("rgCases", true).Single();
                Assert.NotEmpty(grid.Rows);
                // the user unselects the row, then asks the grid's menu to display the case
                grid.ClearSelection();
                Reflect.Call(view, "customMenuDisplayFromResultCase_Click", null, EventArgs.Empty);

                Assert.Empty(Application.OpenForms.OfType<CaseManagementUpdateCaseShowDetailView>());
            });
        }

        /// <summary>Runs a test in a frame's dock panel, the workers reporting back through the UI thread's context.</summary>
        static void InFrame(Action<DockPanel> test)
        {
            SignedIn.OnUIThread(() =>
            {
                DockPanel panel = new DockPanel();
                using (SignedIn.OnScreen(panel))
                    test(panel);
            });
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
            SignedIn.PumpUntil(() => view.CasesTable != null && Loaded(view));
            return view;
        }

        [Fact]
        public void TheWelcomeWindowsListTheUsersCasesWithTheirTitlesAndNamedColumns()
        {
            Start.StartTests.SignedIn("alice", (fw, file) =>
            {
                // a case of hers, assigned to her as the assign dialog saves it
                CmCase mine = Messaging.CreateAndGetCase(new BOEntity(BODictionary.GetEntityDef("Contract"), 17), "Double invoicing", "Two invoices for one delivery", "OP1");
                Assert.NotNull(Messaging.UpdateCmCase(mine.CaseId, (int)Messaging.UserInfo.ID, null, null, null, null, null, null, null, null, null));

                // Windows > Welcome, and its refresh (the window opened at the sign-in, before the case was assigned)
                Reflect.Call(fw, "menuWindowsWelcome_Click", null, EventArgs.Empty);
                WelcomeWindow welcome = (WelcomeWindow)typeof(FrameworkWindow).GetField("welcomeWnd", Reflect.Any).GetValue(fw);
                welcome.ReloadWelcomeWindow();
                DataRow listed = welcome.Cases.Rows.Cast<DataRow>().Single(r => (int)r["m_caseid"] == mine.CaseId);
                Assert.Equal("Double invoicing", listed["m_casetitle"]);
                // the contract's overall alert and amount, as its case window reads them
                Assert.Equal(77, listed["m_overallscore"]);
                Assert.Equal(1250000.0, listed["m_amount"]);

                Reflect.Call(fw, "menuTEST_ECWW_Click", null, EventArgs.Empty);
                WelcomeWindowEC ec = fw.frameworkDockPanel.Contents.OfType<WelcomeWindowEC>().Single();
                ec.ReloadWelcomeWindowEC();
                DataGridView open = SignedIn.All(ec).OfType<DataGridView>().First();
                Assert.Equal("Double invoicing", open.Rows.Cast<DataGridViewRow>().Single(r => (int)r.Cells["m_caseid"].Value == mine.CaseId).Cells["m_casetitle"].Value);
                Assert.Equal("Case ID", open.Columns["m_caseid"].HeaderText);
                // no list shows a column headed by a raw or untranslated name (the case statistics' included)
                Assert.All(SignedIn.All(ec).Concat(SignedIn.All(welcome)).OfType<DataGridView>().SelectMany(g => g.Columns.Cast<DataGridViewColumn>()).Where(c => c.Visible),
                    c => Assert.False(c.HeaderText == c.DataPropertyName || c.HeaderText.StartsWith("*"), c.HeaderText));
                Reflect.Call(fw, "DisconnectUser");
            });
        }
    }
}
