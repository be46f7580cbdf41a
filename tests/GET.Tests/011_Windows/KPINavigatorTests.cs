using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Windows;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.Windows
{
    [Collection("GETServer")]
    public class KPINavigatorTests
    {
        readonly StandIn server;

        public KPINavigatorTests(StandIn server)
        {
            this.server = server;
        }

        [Fact]
        public void ACompanyHandedToTheNavigatorListsItsPeople()
        {
            server.SignIn();
            SignedIn.LoadWindowSettings();
            // as the Navigator task builds it (group, company, person), on the relations of the stand-in's data
            KPINavigatorWindow navigator = new KPINavigatorWindow(BODictionary.GetEntityDef("Group"), BODictionary.GetEntityDef("Company"),
                BODictionary.GetEntityDef("Person"), BODictionary.GetRelationDef("MEMBERSHIP"), DirectionEnum.Reverse, null, DirectionEnum.Unset,
                BODictionary.GetRelationDef("AFFINITY"), DirectionEnum.Reverse);

            navigator.RefreshTableFromEntity(new BOEntity(BODictionary.GetEntityDef("Company"), 1));

            TreeNode company = navigator.Nodes.Cast<TreeNode>().Single();
            Assert.Equal(new[] { 6 }, company.Nodes.Cast<TreeNode>().Select(n => ((BOEntity)n.Tag).ID));
            navigator.Dispose();
        }
    }
}
