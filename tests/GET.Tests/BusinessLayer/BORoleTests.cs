using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.MessagingLayer;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.BusinessLayer
{
    [Collection("GETServer")]
    public class BORoleTests
    {
        readonly StandIn server;

        public BORoleTests(StandIn server)
        {
            this.server = server;
        }

        [Fact]
        public void GroupsMapFindsTheGroupOfACompanyWithTheRoleItAsksFor()
        {
            server.SignIn();
            MessagingError error;
            // as GroupsMap asks for a company's memberships, then shows the destination of the first
            BORelationList relations = Messaging.GetNeighbours(BODictionary.GetRelationDef("MEMBERSHIP"),
                new BOEntity(BODictionary.GetEntityDef("Company"), 1), BORole.Undefined, null, null, false, out error);
            Assert.Equal(11, relations[0].DestEntity.ID);
        }
    }
}
