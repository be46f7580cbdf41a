using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Com.Sydevan.GET.BusinessLayer.Admin;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;
using Com.Sydevan.GET.BusinessLayer.Helpers;
using Com.Sydevan.GET.BusinessLayer.Other;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Properties;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ClientComponents.CmCaseManagement;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.MessagingLayer.NonGeneric;
using Xunit;

namespace GET.Tests.GETServer
{
    /// <summary>The jobs that rest on what the stand-in serves, through the client's own Messaging calls and readers.</summary>
    [Collection("GETServer")]
    public class StandInJobTests
    {
        readonly StandIn server;

        public StandInJobTests(StandIn server)
        {
            this.server = server;
        }

        static BOEntity Entity(string type, int id)
        {
            BOEntityDef def = BODictionary.GetEntityDef(type);
            BOEntity e = new BOEntity(def, id);
            MessagingError err;
            Messaging.LoadBO(e, def.Properties.Values.ToList(), out err);
            return e;
        }

        static void UserSettingsLoaded()
        {
            // as the frame at start, for a user without a file: default settings
            if (UserSettings.FileName == null)
            {
                try { UserSettings.Load(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName())); }
                catch (Exception) { UserSettings.SetDefaults(null); }
            }
        }

        [Fact]
        public void UserSettingsComeFromTheServerAndWhatIsSavedComesBack()
        {
            server.SignIn();
            MessagingError err;
            Assert.True(Messaging.GetUserSettings(out err));
            Assert.Equal("en", Messaging.SettingsData["General.LanguageCode"].Value);
            Messaging.SettingsData.SetValue("General.RecordsPerPage", 25);
            Assert.True(Messaging.SaveUserSettings(out err));
            Messaging.SettingsData.SetValue("General.RecordsPerPage", 10);
            Assert.True(Messaging.GetUserSettings(out err));
            Assert.Equal(25, Messaging.SettingsData.GetValueOrDefault("General.RecordsPerPage", 0));
        }

        [Fact]
        public void HistoryHoldsRiskResultsAndDeliveriesButNoXmlSources()
        {
            server.SignIn();
            MessagingError err;
            Assert.True(Messaging.DataContainsInformation(DataInformationType.RiskCalculationResult, out err));
            Assert.True(Messaging.DataContainsInformation(DataInformationType.DataDeliveryStatistics, out err));
            Assert.False(Messaging.DataContainsInformation(DataInformationType.VerticalizedXml, out err));
            Assert.Equal(ResponseStatus.Success, err.Status);
        }

        [Fact]
        public void TheProfileCarriesThePasswordRule()
        {
            server.SignIn();
            Assert.False(Messaging.Descriptor.Profile.PasswordMatchesRule("simple"));
            Assert.True(Messaging.Descriptor.Profile.PasswordMatchesRule("Alice-pass7"));
            Assert.Equal(8, Messaging.Descriptor.Profile.PasswordFormatPolicy.MinimalLength);
        }

        [Fact]
        public void UpdatesOfferTheLatestReleaseItsUpdaterAndItsNotes()
        {
            server.SignIn();
            ReleaseDescriptor latest = Messaging.GetLatestRelease();
            Assert.Equal(new Version(1, 1, 0, 0), latest.Version);
            Assert.Equal(1, latest.PatchNumber);
            Assert.Null(Messaging.GetLatestPatchForRelease(new Version(1, 0, 0, 0)));
            Assert.EndsWith("/Updates/GETClient-1.1.0-patch1.zip", Messaging.GetUpdaterScriptURL(latest.Version, latest.PatchNumber));
            string notes;
            Assert.True(Messaging.GetReleaseNotes(ClientSettings.ReleaseNotesRelativeUrlTemplate, "en", out notes));
            Assert.Contains("<h1>Release notes</h1>", notes);
        }

        [Fact]
        public void ANotificationIsCarriedOnceASession()
        {
            List<string> titles = new List<string>();
            EventHandler<NotificationEventArgs> seen = (s, e) => titles.Add(e.Notification.Title);
            EventResponseBase.NotificationReceivedFromResponse += seen;
            try
            {
                Messaging.Disconnect();
                Assert.True(Messaging.Authenticate("alice", "alice-pass", false).Succeeded);
                MessagingError err;
                Messaging.GetUserSettings(out err);
                Messaging.GetUserSettings(out err);
            }
            finally
            {
                EventResponseBase.NotificationReceivedFromResponse -= seen;
            }
            Assert.Equal(new[] { "Data delivery loaded" }, titles);
        }

        [Fact]
        public void CaseRightsNameTheFunctionsOfTheCaseControls()
        {
            server.SignIn();
            MethodInfo hasAccess = typeof(CmControlSecurity).GetMethod("HasAccess", BindingFlags.Static | BindingFlags.NonPublic);
            Func<CmRoleTypeEnum, string, bool> may = (role, function) => (bool)hasAccess.Invoke(null, new object[] { role, new[] { function } });
            Assert.True(may(CmRoleTypeEnum.CeSuprv, "ADD_COMMENTS"));
            Assert.True(may(CmRoleTypeEnum.Unknown, "CREATE"));
            Assert.False(may(CmRoleTypeEnum.GUEST, "ADD_INFO"));
        }

        [Fact]
        public void ACaseReadsAsTheClientDecodesItAndItsHistoryFillsTheGrid()
        {
            server.SignIn();
            MessagingError err;
            CmCase c = Messaging.GetCaseInformation(1, out err);
            Assert.Equal("Unusual concentration", c.LatestCaseInfo.CaseInfoTitle.DecodeFromBase64String());
            Assert.Equal("UNASSIGNED", c.LatestCaseChange.StateAction.CurrentState.Name);
            DataTable history = CmCommon.ApplyHistoryTransformationDetails(Messaging.GetAllCommentsAndLinksToDate(1));
            string details = Com.Sydevan.GET.ConfigurationLayer.TranslationDictionary.TranslateKey("m_details");
            Assert.Contains(history.Rows.Cast<DataRow>(), r => ((string)r[details]).Contains("Ownership chain checked"));
        }

        [Fact]
        public void CaseStatisticsGiveTotalsAndAverageTimes()
        {
            server.SignIn();
            MessagingError err;
            CaseMgmtFilter all = new CaseMgmtFilter { OpIdList = new List<string> { "OP1", "OP2" }, BoTypeNameList = new List<string> { "Project", "Contract" },
                DateFrom = new DateTimeOffset(2026, 1, 1, 0, 0, 0, TimeSpan.Zero), DateTo = DateTimeOffset.Now };
            DataTable totals = Messaging.GetEvolutionCasesStatsTablePerSinglePeriod("month", string.Empty, all, out err);
            Assert.True((int)totals.Rows[0]["m_newTotalCases"] >= 2);
            DataTable times = Messaging.GetTotalAndAvgStateTimeStats("month", all, out err);
            Assert.True(times.Columns.Contains("m_avglifetimecycle"));
        }

        [Fact]
        public void TheResourcesNamesReachTheDataTypesBothWays()
        {
            server.SignIn();
            Assert.Same(BODictionary.GetEntityDef("COMPANY"), BODictionary.GetEntityDef("Company"));
            MessagingError err;
            BORelationList groups = Messaging.GetNeighbours(BODictionary.GetRelationDef(Resources._relation_MEMBERSHIP), Entity("Company", 1), BORole.Forward, null, null, false, out err);
            Assert.Equal(new[] { 11 }, groups.Select(r => r.DestID));
            BORelationList people = Messaging.GetNeighbours(BODictionary.GetRelationDef(Resources._relation_P2P), Entity("Company", 3), BORole.Backward, null, null, false, out err);
            Assert.Equal(new[] { 9 }, people.Select(r => r.SourceID));
            BORelationList owners = Messaging.GetNeighbours(BODictionary.GetRelationDef(Resources._relation_LEGALLINK), Entity("Company", 1), BORole.Dest, null, null, false, out err);
            Assert.Equal(new[] { 3 }, owners.Select(r => r.SourceID));
        }

        [Fact]
        public void TheWholeGroupIsCentredOnItsUltimateOwner()
        {
            server.SignIn();
            UserSettingsLoaded();
            BOEntityList companies = new BOEntityList();
            BORelationList links = new BORelationList();
            MessagingError err;
            BOEntity centre = Messaging.GetWholeGroup(11, companies, links, out err);
            Assert.Equal(3, centre.ID);
            Assert.Equal(new[] { 1, 3, 4 }, companies.Select(c => c.ID).OrderBy(i => i));
            Assert.Equal(new[] { 101, 102 }, links.Select(l => l.ID).OrderBy(i => i));
        }

        [Fact]
        public void TheAffinityGraphReachesThePersonsCompaniesAndTheirLegalLinks()
        {
            server.SignIn();
            AffinityGraph g = new AffinityGraph(2, 1, 10, 10);
            MessagingError err;
            BOEntity person = Messaging.LoadAffinityGraph(6, g, out err);
            Assert.Equal(ResponseStatus.Success, err.Status);
            Assert.False((bool)person["ISCOMPANY"]);
            Assert.Equal(1, g.NofAffinityJumps);
            Assert.Equal(new[] { 108 }, g.ManagementLinks.Select(l => l.ID));
            Assert.Equal(new[] { 101, 102 }, g.LegalLinks.Select(l => l.ID).OrderBy(i => i));
        }

        [Fact]
        public void TheGroupToGroupGraphsHoldTheLinksBetweenGroups()
        {
            server.SignIn();
            GroupGroupGraph gg = new GroupGroupGraph(11, 0, 2, 10);
            Assert.Equal(ResponseStatus.Success, Messaging.LoadGroupGroupGraph(gg).Status);
            Assert.Equal(new[] { 112 }, gg.GroupLegalLinks.Select(l => l.ID));

            Messaging.Disconnect();
            Assert.True(Messaging.Authenticate("bruno", "bruno-pass", false).Succeeded);
            Messaging.CheckDictionary();
            TwoGroupGraph two = new TwoGroupGraph(new BOEntity(BODictionary.GetEntityDef("Group"), 11), new BOEntity(BODictionary.GetEntityDef("Group"), 12));
            Assert.Equal(ResponseStatus.Success, Messaging.LoadTwoGroupGraph(two).Status);
            Messaging.Disconnect();
            Assert.Equal(new[] { 115 }, two.LegalLinks.Select(l => l.ID));
            Assert.Equal(new[] { 3 }, two.LeftCompanies.Select(c => c.ID));
        }

        [Fact]
        public void RelationSearchesTakeOnlyTheLinksOrOnlyASidesCriterion()
        {
            server.SignIn();
            BOPropertyDef[] none = new BOPropertyDef[0];
            BORelationDef legal = BODictionary.GetRelationDef("LEGALLINK");
            BOFilter share = new BOFilter(legal, new BOAtomicFilterNode(legal.Properties["SHARE"], AtomicOperatorEnum.Greater, new object[] { 0.5 }));
            MessagingError err;
            BORelationList found = Messaging.GetRelationsMatching(new BORelationFilter(share, new BOFilter(legal.SrcType), new BOFilter(legal.DestType)), none, none, none, out err);
            Assert.Equal(new[] { 101, 102 }, found.Select(r => r.ID).OrderBy(i => i));

            BORelationDef affinity = BODictionary.GetRelationDef("AFFINITY");
            BOFilter ilsa = new BOFilter(affinity.SrcType, new BOAtomicFilterNode(affinity.SrcType.Properties["NAME"], AtomicOperatorEnum.Contains, new object[] { "Ilsa" }));
            found = Messaging.GetRelationsMatching(new BORelationFilter(new BOFilter(affinity), ilsa, new BOFilter(affinity.DestType)), none, none, none, out err);
            Assert.Equal(new[] { 108 }, found.Select(r => r.ID));
        }

        [Fact]
        public void AnEqualOnSeveralIdsSelectsEachOfThem()
        {
            server.SignIn();
            BOEntityDef company = BODictionary.GetEntityDef("Company");
            MessagingError err;
            BOList found = Messaging.GetBOsMatchingEx(new BOFilter(company, new BOAtomicFilterNode(BOPropertyDef.ID, AtomicOperatorEnum.Equal, new object[] { 1, 2, 3 })),
                company.Properties.Values, false, out err);
            Assert.Equal(new[] { 1, 2, 3 }, found.Cast<BO>().Select(b => b.ID).OrderBy(i => i));
        }
    }
}
