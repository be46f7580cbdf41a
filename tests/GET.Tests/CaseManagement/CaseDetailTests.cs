using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Com.BelroNex;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.CustomControls;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews;
using Com.Sydevan.GET.ClientApp.Reports;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.GETServer;
using GET.Tests.Windows;
using Telerik.WinControls.UI;
using Xunit;

namespace GET.Tests.CaseManagement
{
    /// <summary>A case's window, as the home page opens it: its description validated, what a Guest may do and sees, its report, its assignment.</summary>
    [Collection("GETServer")]
    public class CaseDetailTests
    {
        readonly StandIn server;

        public CaseDetailTests(StandIn server)
        {
            this.server = server;
        }

        /// <summary>A case's window as the home page shows it (ShowCaseDetailWindow), once loaded.</summary>
        static CaseManagementUpdateCaseShowDetailView Open(int caseId)
        {
            CaseManagementUpdateCaseShowDetailView view = new CaseManagementUpdateCaseShowDetailView { CaseId = caseId };
            new CaseManagementUpdateCaseDetailsController(view);
            view.RefreshComponent();
            view.Show();
            SignedIn.PumpUntil(() => view.CaseEntityRiskEvolutionTable != null && CaseHomePageTests.Loaded(view));
            return view;
        }

        /// <summary>The case lists' colour scale of the scores.</summary>
        internal static readonly ColorGradient Scale = new ColorGradient(Color.Green, Color.Yellow, Color.Red);

        /// <summary>The colour a grid draws in the middle of a cell's bullet (11 px wide, 2 px from the cell's left).</summary>
        internal static int Bullet(RadGridView grid, int column, int row)
        {
            Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            using (Bitmap drawn = new Bitmap(grid.Width, grid.Height))
            {
                grid.DrawToBitmap(drawn, new Rectangle(Point.Empty, drawn.Size));
                return drawn.GetPixel(cell.X + 7, cell.Y + cell.Height / 2).ToArgb();
            }
        }

        [Fact]
        public void AContractsCaseShowsItsRiskEvolutionAndValidatesItsDescriptionAsTheWindowCloses()
        {
            server.SignIn();
            SignedIn.OnUIThread(() =>
            {
                using (CaseManagementUpdateCaseShowDetailView view = Open(2))
                {
                    // Quay wall works' overall alert (50), after the row's name, entity, type and case
                    Assert.Equal("50", view.CaseEntityRiskEvolutionTable.Rows[0][4]);
                    // drawn in its cell as a bullet of the colour of 50 on the scale
                    Assert.Equal(Scale.GetColor(0.5).ToArgb(), Bullet((RadGridView)view.Controls.Find("rgRiskEvolution", true).Single(), 4, 0));
                    // closing validates the field the user was in
                    Assert.True(view.ValidateChildren());
                }
            });
        }

        [Fact]
        public void ACaseGuestCanNeitherCommentNorLinkNorEditTheDescription()
        {
            // bruno is a Guest of the case-management roles
            server.SignIn();
            Messaging.Disconnect();
            Assert.True(Messaging.Authenticate("bruno", "bruno-pass", false).Succeeded);
            try
            {
                SignedIn.OnUIThread(() =>
                {
                    using (CaseManagementUpdateCaseShowDetailView view = Open(1))
                    {
                        Func<string, Control> field = name => (Control)typeof(CaseManagementUpdateCaseShowDetailView).GetField(name, Reflect.Any).GetValue(view);
                        Assert.False(field("buttonAddComment").Enabled);
                        Assert.False(field("btnAddLink").Enabled);
                        Assert.True(((TextBoxBase)field("txtDescription")).ReadOnly);
                        // drawn (txtDescription_Paint) black on the control colour
                        field("txtDescription").Refresh();
                        Assert.Equal(Color.Black, field("txtDescription").ForeColor);
                    }
                });
            }
            finally
            {
                Messaging.Disconnect();
            }
        }

        [Fact]
        public void TheReportOfAStoredCaseHasItsNumberItsRiskEvolutionAndTheCommentsAddedInTheWindow()
        {
            server.SignIn();
            SignedIn.OnUIThread(() =>
            {
                using (CaseManagementUpdateCaseShowDetailView view = Open(1))
                {
                    // a comment added as the window adds it, its input box filled and confirmed
                    Windows.SignedIn.Answering(box =>
                    {
                        Windows.SignedIn.All(box).OfType<TextBox>().First().Text = "Seen on site";
                        box.DialogResult = DialogResult.OK;
                    }, () => Reflect.Call(view, "buttonAddComment_Click", null, EventArgs.Empty));
                    // what the case window hands the report window (reportContainer_LoadReport), with the comments asked for
                    CaseManagementPrintOptions options = new CaseManagementPrintOptions();
                    options["comm"] = true.ToString();
                    CmCaseReportStatusEntity data = new CmCaseReportStatusEntity
                    {
                        Case = view.CmCaseDetail, RiskEvolution = view.CaseEntityRiskEvolutionTable, History = view.CaseElementsDetailsTable,
                        MappedValues = view.MappedValues, Pdefs = view.Pdefs, Options = options,
                    };
                    CasePrintableReport report = new CasePrintableReport(data, null, "EN", IntPtr.Zero);

                    Assert.Equal(1, report.ReportParameters["CASE_ID"].Value);
                    // Valley Rail Link's overall score (71) lights its led as the business card does, on the scale of its type (a risk: reversed, high is red)
                    IEnumerable<Telerik.Reporting.ReportItemBase> all(Telerik.Reporting.ReportItemBase i) => new[] { i }.Concat(i.Items.SelectMany(all));
                    Bitmap led = (Bitmap)all(report).OfType<Telerik.Reporting.PictureBox>().Single(p => p.Name == "pictureBoxCS_OVERALL").Value;
                    Assert.Equal(new ColorGradient(UserSettings.GradientColorString).GetColor(0.71).ToArgb(), led.GetPixel(led.Width / 2, led.Height / 2).ToArgb());
                    Assert.Contains(view.CaseElementsDetailsTable.Rows.Cast<DataRow>(), r => (string)r["m_action_id"] == "CommentAdded");
                }
            });
        }

        [Fact]
        public void EditingOnesCommentInTheHistoryRefersToThatCommentsRowRatherThanToTheCase()
        {
            server.SignIn();
            SignedIn.OnUIThread(() =>
            {
                using (CaseManagementUpdateCaseShowDetailView view = Open(1))
                {
                    // a step of the window that asks for a text, answered with that text
                    Action<string, string> answer = (step, text) => Windows.SignedIn.Answering(box =>
                    {
                        Windows.SignedIn.All(box).OfType<TextBox>().First().Text = text;
                        box.DialogResult = DialogResult.OK;
                    }, () => Reflect.Call(view, step, null, EventArgs.Empty));
                    answer("buttonAddComment_Click", "Seen on site");
                    // the user's latest comment, selected in the history, edited through its menu
                    RadGridView history = (RadGridView)view.Controls.Find("rgHistory", true).Single();
                    GridViewRowInfo comment = history.Rows.Where(r => (string)r.Cells["m_action_id"].Value == "CommentAdded").OrderBy(r => (long)r.Cells["m_mod_ref_id"].Value).Last();
                    history.ClearSelection();
                    comment.IsSelected = true;
                    int row = Convert.ToInt32(comment.Cells["m_mod_ref_id"].Value);
                    Assert.NotEqual(1, row); // the row is not numbered as the case is
                    answer("radMenuItemHistoryEdit_Click", "Seen on site twice");
                    Assert.Equal(row, view.CaseComment.ModifiedCaseCommentId.Value);
                }
            });
        }

        [Fact]
        public void UpdatingOnesCommentChangesItRatherThanAddingAnother()
        {
            server.SignIn();
            Messaging.CreateCmCaseComment(1, "Visit", "Seen on site");
            MessagingError err;
            int comments = Messaging.GetCaseInformation(1, out err).CaseCommentList.Count;
            SignedIn.OnUIThread(() =>
            {
                using (CaseManagementUpdateCaseShowDetailView view = Open(1))
                {
                    view.CaseComment = new CmCaseComment { CaseId = 1, CommentTitle = "Visit", CommentDescription = "Seen on site twice" };
                    ((CaseManagementUpdateCaseDetailsController)typeof(CaseManagementUpdateCaseShowDetailView).GetField("_caseManagementController", Reflect.Any).GetValue(view)).UpdateCaseComment();
                }
            });

            CmCase updated = Messaging.GetCaseInformation(1, out err);
            Assert.Equal(comments, updated.CaseCommentList.Count);
            Assert.Equal("Seen on site twice", updated.CaseCommentList.Last().CommentDescription);
        }

        [Fact]
        public void TheAssignActionAssignsTheCaseToTheUserPickedInTheAssignDialog()
        {
            server.SignIn();
            CmCase created = Messaging.CreateAndGetCase(new BOEntity(BODictionary.GetEntityDef("Project"), 15), "Split tender", "Lots under the threshold", "OP2");
            SignedIn.OnUIThread(() =>
            {
                using (CaseManagementUpdateCaseShowDetailView view = Open(created.CaseId.Value))
                {
                    // the user confirms the dialog's first user, picked as its list loads
                    Windows.SignedIn.Answering(dialog =>
                    {
                        if (((AssignCaseManagementView)dialog).AssignedUserId != null)
                            ((Button)dialog.Controls.Find("btnAssign", true)[0]).PerformClick();
                    }, () => Reflect.Call(view, "rbCase01_Click", null, EventArgs.Empty)); // the case's first action, Assign
                    Assert.Equal("Alice", view.CmCaseDetail.LatestCaseChange.AssignedUser.FirstName);
                }
            });
        }

        [Fact]
        public void TheClosingActionOfAnOpenCaseProposesItsClosingOnTheWhiteListWithTheReasonTyped()
        {
            server.SignIn();
            CmCase created = Messaging.CreateAndGetCase(new BOEntity(BODictionary.GetEntityDef("Project"), 15), "Split tender", "Lots under the threshold", "OP2");
            Messaging.UpdateCmCase(created.CaseId, 1, null, null, 1, null, null, null, null, null, null); // assigned to alice
            Messaging.UpdateCmCase(created.CaseId, null, null, null, 3, null, null, null, null, null, null); // accepted: open
            SignedIn.OnUIThread(() =>
            {
                using (CaseManagementUpdateCaseShowDetailView view = Open(created.CaseId.Value))
                {
                    List<string> shown = Windows.SignedIn.Answering(dialog =>
                    {
                        WhiteBlackListCaseManagementView wb = dialog as WhiteBlackListCaseManagementView;
                        if (wb == null) { dialog.Close(); return; }
                        ((RadRadioButton)wb.Controls.Find("rdWhiteListed", true)[0]).IsChecked = true;
                        wb.Controls.Find("rdClosintACaseDescription", true)[0].Text = "Checked on site";
                        ((Button)wb.Controls.Find("btnClosingCase", true)[0]).PerformClick();
                    }, () => Reflect.Call(view, "rbCase01_Click", null, EventArgs.Empty)); // the open case's first action, Closing
                    Assert.Equal(1, shown.Count);
                    Assert.Equal("CLOSING", view.CmCaseDetail.LatestCaseChange.StateAction.TargetState.Name);
                    Assert.Equal("W", view.CmCaseDetail.LatestBlackWhiteListedCase.Mode);
                }
            });
        }

        [Fact]
        public void WithTheServerUnreachableTheCaseIsReportedAsNotFetchedInsteadOfThrowing()
        {
            server.SignIn();
            AuthServiceProxy proxy = (AuthServiceProxy)typeof(Messaging).GetField("_authProxy", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
            string url = proxy.Url;
            proxy.Url = "http://127.0.0.1:1/AuthService.asmx"; // nothing listens there
            try
            {
                MessagingError err;
                Assert.Null(Messaging.GetCaseInformation(1, out err));
                Assert.Equal(ResponseStatus.FailApplication, err.Status);
                Assert.False(Messaging.IsUserAssignedToCase(1));
            }
            finally
            {
                proxy.Url = url;
            }
        }
    }
}
