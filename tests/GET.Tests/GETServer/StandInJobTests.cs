using System;
using System.Data;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.Admin;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Helpers;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Properties;
using Com.Sydevan.GET.ClientComponents.CmCaseManagement;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.MessagingLayer.NonGeneric;
using GET.Tests.Windows;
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
        public void TheResourcesNamesReachTheDataTypesBothWays()
        {
            server.SignIn();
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
            SignedIn.LoadWindowSettings();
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
        public void TheTwoGroupsGraphHoldsTheLinksBetweenThem()
        {
            Messaging.Disconnect();
            Assert.True(Messaging.Authenticate("bruno", "bruno-pass", false).Succeeded);
            Messaging.CheckDictionary();
            TwoGroupGraph two = new TwoGroupGraph(new BOEntity(BODictionary.GetEntityDef("Group"), 11), new BOEntity(BODictionary.GetEntityDef("Group"), 12));
            Assert.Equal(ResponseStatus.Success, Messaging.LoadTwoGroupGraph(two).Status);
            Messaging.Disconnect();
            Assert.Equal(new[] { 115 }, two.LegalLinks.Select(l => l.ID));
            Assert.Equal(new[] { 3 }, two.LeftCompanies.Select(c => c.ID));
        }
    }
}
