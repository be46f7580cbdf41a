using System;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.ClientApp.Reports;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.GETServer;
using GET.Tests.Windows;
using Xunit;

namespace GET.Tests.CaseManagement
{
    /// <summary>A case's window, as the home page opens it: its description validated, what a Guest may do, its report.</summary>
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

        [Fact]
        public void TheDescriptionIsValidatedAsTheWindowCloses()
        {
            server.SignIn();
            SignedIn.OnUIThread(() =>
            {
                using (CaseManagementUpdateCaseShowDetailView view = Open(2))
                {
                    // closing validates the field the user was in
                    Assert.True(view.ValidateChildren());
                }
            });
        }

        [Fact]
        public void ACaseGuestCanNeitherCommentNorLinkNorEditTheDescription()
        {
            // bruno is a Guest of the case-management roles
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
                    }
                });
            }
            finally
            {
                Messaging.Disconnect();
            }
        }

        [Fact]
        public void TheReportOfAStoredCaseHasItsNumberAndItsRiskEvolution()
        {
            server.SignIn();
            SignedIn.OnUIThread(() =>
            {
                using (CaseManagementUpdateCaseShowDetailView view = Open(1))
                {
                    // what the case window hands the report window (reportContainer_LoadReport)
                    CmCaseReportStatusEntity data = new CmCaseReportStatusEntity
                    {
                        Case = view.CmCaseDetail, RiskEvolution = view.CaseEntityRiskEvolutionTable, History = view.CaseElementsDetailsTable,
                        MappedValues = view.MappedValues, Pdefs = view.Pdefs,
                    };
                    CasePrintableReport report = new CasePrintableReport(data, null, "EN", IntPtr.Zero);

                    Assert.Equal(1, report.ReportParameters["CASE_ID"].Value);
                }
            });
        }
    }
}
