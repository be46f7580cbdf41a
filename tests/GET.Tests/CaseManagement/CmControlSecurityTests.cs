/*
 * Checks that securing a create-case view for the guest role reaches controls nested below its
 * text boxes and disables the add-case button. The view is filled and shown before
 * CmControlSecurity walks it, and the button's Enabled state is read afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews;
using GET.Tests.GETServer;
using Xunit;

namespace GET.Tests.CaseManagement
{
    [Collection("GETServer")]
    public class CmControlSecurityTests
    {
        readonly StandIn server;

        public CmControlSecurityTests(StandIn server)
        {
            this.server = server;
        }

        [Fact]
        public void SecuringAViewGoesPastItsTextBoxesAndDisablesWhatTheRoleMayNotDo()
        {
            // The view is built against a signed-in session on the shared server.
            server.SignIn();
            using (CaseManagementCreateCaseView view = new CaseManagementCreateCaseView())
            {
                // Find with true searches nested children; the description box holds multi-line
                // text before the view is secured.
                view.Controls.Find("textDescription", true).Single().Text = "Three years\nlate";
                view.Show();
                Control create = view.Controls.Find("buttonAddCase", true).Single();

                // as the case views are secured for the user's role, down to each control they hold: a guest may not create
                CmControlSecurity.SetSecurityBaseOnAttribute(view, null, CmRoleTypeEnum.GUEST, new List<int>());

                // The guest role may not create a case, so the add-case button ends up disabled.
                Assert.False(create.Enabled);
            }
        }
    }
}
