/*
 * Part of the partial homepage view class, which derives from GETEntityWindow and implements
 * ICmHomeView, and declares one nested delegate type.
 */
using System.Runtime;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Telerik.WinControls.UI;

using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    public partial class CaseManagementHomepageView : GETEntityWindow, ICmHomeView
    {
        /// <summary>
        /// Private and nested, so only code inside CaseManagementHomepageView can name it; it
        /// matches any method that takes no arguments and returns nothing.
        /// </summary>
        private delegate void AskForRefreshDelegate();
    }
}
