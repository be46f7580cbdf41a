using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Attributes;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ConfigurationLayer;
using Telerik.WinControls.UI;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using System.Timers;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    /// <summary>
    /// Represent a class that motive the UI logic for the Update Case Details Windows.
    /// Update case details (Status, Case Title, Description and link to Target Modules (or other objects)).
    /// </summary>
    public partial class CaseManagementUpdateCaseShowDetailView : GETEntityWindow, ICmUpdateCaseDetailsView
    {
        /// <summary>
        /// Action names are stored lower-cased, so a lookup only matches if the caller lower-cases
        /// the action name the same way. ReOpen and ForceUpdateCaseAction are the only members, and
        /// the set is static, so it is shared by every instance of the window.
        /// </summary>
        private static HashSet<String> actionsWithEditableComment = new HashSet<String>() { CmStatusChangeActionEnum.ReOpen.ToString().ToLower(), CmStatusChangeActionEnum.ForceUpdateCaseAction.ToString().ToLower() };
    }
}
