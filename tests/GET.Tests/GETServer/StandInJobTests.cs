using System;
using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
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

        [Fact]
        public void TheProfileCarriesThePasswordRule()
        {
            server.SignIn();
            // "simple" has six characters and fails the rule, while "Alice-pass7" passes. The
            // policy's minimum length is 8.
            Assert.False(Messaging.Descriptor.Profile.PasswordMatchesRule("simple"));
            Assert.True(Messaging.Descriptor.Profile.PasswordMatchesRule("Alice-pass7"));
            Assert.Equal(8, Messaging.Descriptor.Profile.PasswordFormatPolicy.MinimalLength);
        }

        [Fact]
        public void TheWholeGroupIsCentredOnItsUltimateOwner()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            BOEntityList companies = new BOEntityList();
            BORelationList links = new BORelationList();
            MessagingError err;
            // Asking for group 11 returns company 3 as the centre. It also fills the caller's
            // lists with companies 1, 3 and 4 and links 101 and 102. Ids are sorted because order
            // is not asserted, and err is not inspected.
            BOEntity centre = Messaging.GetWholeGroup(11, companies, links, out err);
            Assert.Equal(3, centre.ID);
            Assert.Equal(new[] { 1, 3, 4 }, companies.Select(c => c.ID).OrderBy(i => i));
            Assert.Equal(new[] { 101, 102 }, links.Select(l => l.ID).OrderBy(i => i));
        }

        [Fact]
        public void TheTwoGroupsGraphHoldsTheLinksBetweenThem()
        {
            Messaging.Disconnect();
            // Switching users needs a fresh authentication followed by a fresh dictionary load,
            // since BODictionary is read on the next line.
            Assert.True(Messaging.Authenticate("bruno", "bruno-pass", false).Succeeded);
            Messaging.CheckDictionary();
            // Both ends are Group entities, ids 11 and 12. The graph must hold only link 115, with
            // company 3 on the left side.
            TwoGroupGraph two = new TwoGroupGraph(new BOEntity(BODictionary.GetEntityDef("Group"), 11), new BOEntity(BODictionary.GetEntityDef("Group"), 12));
            Assert.Equal(ResponseStatus.Success, Messaging.LoadTwoGroupGraph(two).Status);
            Messaging.Disconnect();
            Assert.Equal(new[] { 115 }, two.LegalLinks.Select(l => l.ID));
            Assert.Equal(new[] { 3 }, two.LeftCompanies.Select(c => c.ID));
        }

        [Fact]
        public void LoadingAListKeepsTheObjectsThatNeededNoLoading()
        {
            server.SignIn();
            BOEntityDef company = BODictionary.GetEntityDef("Company");
            BOPropertyDef[] name = { company.Properties["NAME"] };
            BOEntity loaded = new BOEntity(company, 3);
            MessagingError err;
            // Loads NAME for company 3 alone first, so the list below mixes an unloaded object (1)
            // with one already loaded (3).
            Messaging.LoadBO(loaded, name, out err);
            BOList list = new BOList { new BOEntity(company, 1), loaded };
            Assert.Equal(ResponseStatus.Ok, Messaging.LoadBOs(list, name).Status);
            // Both objects must still be in the list, in their original order, after LoadBOs
            // returns Ok.
            Assert.Equal(new[] { 1, 3 }, list.Select(b => b.ID));
        }
    }
}
