using System.Data.Objects.DataClasses;
using System.Runtime;
using ClientComponents;
using ClientComponents.Automation.Model.GoJS.Diagram.Interface;
using ClientComponents.StateMachine.Graph;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.Analytics;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.Abstract;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Composite.Filter;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Composite.Remarks;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Composite.Workflow;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.Enums.Composite.Search;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.Enums.OperationalPhaseSM;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.Enums.Repository.SearchWorkflow;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.Enums.SM_CaseType;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Entities;
using Com.Sydevan.GET.BusinessLayer.Entities.Admin;
using Com.Sydevan.GET.BusinessLayer.Metadata.BusinessEntities.Filter;
using Com.Sydevan.GET.BusinessLayer.Representation;
using Com.Sydevan.GET.BusinessLayer.Workflow.BusinessEntities;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.DataSets;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Controllers;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews;
using Com.Sydevan.GET.ClientApp.Windows.Common;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.DataExportLayer;
using Com.Sydevan.GET.DataGraphLayer;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.Model.Common;
using Com.Sydevan.GET.Model.Constants;
using Com.Sydevan.GET.Utilities;
using Com.Sydevan.GET.Utilities.FileManager;
using Com.Sydevan.GET.WorldCompliance.BusinessEntities.Criteria;
using Com.Sydevan.GET.WorldCompliance.BusinessEntities.Search;
using Com.Sydevan.GET.WorldCompliance.Rules;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Telerik.Windows.Data;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.UI;
using BelroNex;
using BelroNex.Calendar;
using BelroNex.Grid;
using BelroNex.Grouping;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.Rules.Repository.Case;

using Com.Sydevan.GET.BusinessLayer.CaseManagement.Enums.Repository;
using Com.Sydevan.GET.ClientApp.Windows.Clientelling;
using Com.Sydevan.GET.ClientApp.Windows.Clientelling.MVCControllers;
using Com.Sydevan.GET.ClientApp.Windows.EntityRepresentation.Controllers;
using Com.Sydevan.GET.ClientApp.Windows.ItemsNeedAttention.MVC_Controllers;
using Com.Sydevan.GET.ClientApp.Windows.WorkFlow.MVC_Controller;
using Com.Sydevan.GET.ClientApp.Windows.WorkFlow.MVC_View;
using GO;
using Sydevan.ClientApp.Windows.Clientelling.Clientelling.MvcControllers;
using Sydevan.ClientApp.Windows.Clientelling.MvcControllers;
using BelroNex.Misc;
using Com.Sydevan.GET.DataGraphLayer.Implementation;
using Com.Sydevan.GET.ClientApp.Windows.DataExportLayer;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Composite.Representation;
using Com.Sydevan.GET.MessagingLayer.Communication;
using Com.Sydevan.GET.MessagingLayer.MessageAttributes;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.MessageAttributes.Filter;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Exceptions;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Helpers;
using Com.Sydevan.GET.Analytics;
using Com.Sydevan.GET.ClientApp.Windows.EntityRepresentation.Views;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Logic;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    public partial class CaseManagementHomepageView : GETEntityWindow, ICmHomeView
    {
        /// <summary>
        /// Parameterless callback signature for requesting a refresh of the homepage; a delegate
        /// type like this is what Control.Invoke needs to marshal the call onto the UI thread when
        /// the request starts on a worker thread. It takes no arguments, so any state the refresh
        /// uses must already be on the view when it runs.
        /// </summary>
        private delegate void AskForRefreshDelegate();
    }
}
