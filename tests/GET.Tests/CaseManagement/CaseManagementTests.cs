using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Helpers;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Validators;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.GETServer;
using GET.Tests.Windows;
using Telerik.WinControls.UI;
using Xunit;

namespace GET.Tests.CaseManagement
{
    /// <summary>
    /// xUnit gives every class in this collection the same StandIn fixture and runs them one after
    /// another, never in parallel.
    /// </summary>
    [Collection("GETServer")]
    public class CaseManagementTests
    {
        readonly StandIn server;

        public CaseManagementTests(StandIn server)
        {
            this.server = server;
        }

        /// <summary>The create-case view: records the messages the controller shows.</summary>
        class CreateCaseView : ICmCreateCaseView
        {
            /// <summary>
            /// Each entry is "label:message", kept in call order; the tests read entries 0 and 1 by
            /// position.
            /// </summary>
            public readonly List<string> Messages = new List<string>();
            public CaseManagementCreateCaseController Controller;

            public DialogResult SetWarningMessage(string warningLabel, string formattedWarningMessage)
            {
                Messages.Add(warningLabel + ":" + formattedWarningMessage);
                // Every warning is answered with OK, so no call waits on a user.
                return DialogResult.OK;
            }

            public void SetController(CaseManagementCreateCaseController controller)
            {
                Controller = controller;
            }
        }

        [Fact]
        public void CreateCaseSaveSendsTheCaseToTheServerOnce()
        {
            server.SignIn();
            CreateCaseView view = new CreateCaseView();
            ICmCreateCaseController controller = new CaseManagementCreateCaseController(view);
            // The controller's constructor hands itself to the view through SetController; this
            // checks that it did.
            Assert.Same(controller, view.Controller);
            BOEntity target = new BOEntity(BODictionary.GetEntityDef("Company"), 1);
            target.Properties["OPID"] = "OP1";
            controller.BoEntity = target;
            controller.CaseTitle = "Missing accounts";
            controller.CaseDescription = "No accounts since 2024";
            controller.Save();

            string created = Assert.Single(view.Messages);
            Assert.StartsWith("m_newcasecreated:", created);
            // The text after the label is the new case's id, so "m_newcasecreated:42" gives 42.
            int id = int.Parse(created.Split(':')[1]);
            int? rows, pages;
            // An empty filter is sent; the row and page counts are not used here.
            DataTable list = Messaging.GetCasesList(new CaseMgmtFilter(), out rows, out pages);
            // Titles come back Base64-encoded, so they are decoded before they are compared.
            Assert.Contains(list.Rows.Cast<DataRow>(), r => (int)r["m_caseid"] == id && ((string)r["m_casetitle"]).DecodeFromBase64String() == "Missing accounts");

            // a second case for the same entity is refused
            controller.Save();
            // The same controller still holds the same entity, so this second save is refused; its
            // message follows the first one, at index 1.
            Assert.StartsWith("m_caseAlreadyCreated:", view.Messages[1]);
        }

        [Fact]
        public void TheCountryOfAContractsCaseIsTranslatedFromTheContractsMemberState()
        {
            server.SignIn();
            BOEntity contract = new BOEntity(BODictionary.GetEntityDef("Contract"), 16);
            contract.Properties["CCT_MemberStates"] = 2;
            // the member state's value, formatted as its property's type formats it
            Assert.Equal(TranslationDictionary.TranslateKey("2"), CaseManagementCommon.GetCountryTranslatedFromBoEntity(new CmCase { TargetBoEntity = contract }));
        }

        [Fact]
        public void ValidatorPassesEmptySearchInputAndAnEnteredFilterName()
        {
            ICaseManagementValidator validator = new CaseManagementValidator();
            // An empty case-id search counts as valid input.
            Assert.True(validator.IsCaseIdSearchValidInput(""));
            Assert.True(validator.IsFilterNameValidInput("my filter"));
        }

        [Fact]
        public void AStatisticsAverageIsShownWithTheDecimalPlacesAsked()
        {
            // as the case statistics write the server's averages (fr-FR, one decimal place)
            Assert.Equal("32,9", "32.9132690881192".SetCurrencyTextFormat("fr-FR", 1));
        }

        [Fact]
        public void TheStatisticsCountACaseCreatedTodayAmongTheNewOnesAndAverageItsAssignment()
        {
            Start.StartTests.SignedIn("alice", (fw, file) => SignedIn.OnUIThread(() =>
            {
                // The frame is put on screen so the statistics window is laid out as a user would
                // see it.
                Start.StartTests.OnScreen(fw);
                // Case management > Statistics, once loaded: its New total and its average time to assign a case; then closed
                Func<string[]> open = () =>
                {
                    Reflect.Call(fw, "menuCM_CaseList_Click", null, EventArgs.Empty);
                    CaseManagementStatisticsView view = fw.frameworkDockPanel.Contents.OfType<CaseManagementStatisticsView>().Single();
                    // The window has only finished loading once both tables have arrived and all
                    // its controls are enabled again.
                    SignedIn.PumpUntil(() => view.CaseEvolutionPerPeriodStatsTable != null && view.OldestOutStandingCasesTable != null && CaseHomePageTests.Loaded(view));
                    // Both labels are private fields, read by reflection; index 0 is the New
                    // total, index 1 the average time to assign a case.
                    string[] shown = new[] { "radLabelTotalNewCases", "radLabelAverageAssignACase" }.Select(l => ((Control)typeof(CaseManagementStatisticsView).GetField(l, Reflect.Any).GetValue(view)).Text).ToArray();
                    // among the ten oldest cases, case 1's Valley Rail Link: its overall score (71) a bullet on its type's reversed scale
                    RadGridView oldest = (RadGridView)typeof(CaseManagementStatisticsView).GetField("rgTopTenOldest", Reflect.Any).GetValue(view);
                    int row = oldest.Rows.Single(r => (int)r.Cells["m_caseid"].Value == 1).Index;
                    // The grid is laid out first so the bullet is read at its on-screen width.
                    oldest.PerformLayout(); // its columns filled to its width, as on screen
                    Assert.Equal(CaseDetailTests.Scale.GetColor(0.71).ToArgb(), CaseDetailTests.Bullet(oldest, oldest.Columns["m_overallscore"].Index, row));
                    // Closing the window lets the next open() find exactly one statistics view.
                    view.Close();
                    return shown;
                };
                int before = int.Parse(open()[0]);
                // a case created and assigned at once
                Messaging.UpdateCmCase(Messaging.CreateAndGetCase(new BOEntity(BODictionary.GetEntityDef("Project"), 15), "Split tenders", "Split below the threshold", "OP2").CaseId, 1, null, null, 1, null, null, null, null, null, null);

                // counted among the new ones, its assignment taking no time (to a tenth of a day)
                string[] after = open();
                // One new case moves the New total up by exactly one, for example from 5 to 6.
                Assert.Equal(before + 1, int.Parse(after[0]));
                // The average is written in fr-FR with a decimal comma, so it is parsed in that
                // culture; "0,0" gives 0.
                Assert.Equal(0m, decimal.Parse(after[1], CultureInfo.GetCultureInfo("fr-FR")));
            }));
        }
    }
}
