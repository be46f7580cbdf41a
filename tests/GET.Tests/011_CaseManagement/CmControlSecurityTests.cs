using System.Collections.Generic;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Xunit;

namespace GET.Tests.CaseManagement
{
    public class CmControlSecurityTests
    {
        [Fact]
        public void SecuringAViewsTextBoxGoesPastTheFrameworksOwnFields()
        {
            using (Form view = new Form())
            {
                TextBox description = new TextBox { Multiline = true, Text = "Three years\nlate" };
                view.Controls.Add(description);
                view.Show();

                // as the create-case and case-detail views are secured, down to each control they hold
                CmControlSecurity.SetSecurityBaseOnAttribute(description, null, CmRoleTypeEnum.Unknown, new List<int>());
            }
        }
    }
}
