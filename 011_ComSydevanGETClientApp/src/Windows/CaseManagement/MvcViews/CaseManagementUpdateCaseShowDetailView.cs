/*
 * Shows one case's details in a form with a risk evolution grid and a history grid, and runs state
 * actions such as assign and reassign against that case. AssignActionsButton stores the chosen
 * CmStateAction and dispatches on its action name. The assign and reassign handlers open a modal
 * dialog and build a CmStateChangeReason listing the assignment, the status change and any edit to
 * the description. They then call the controller's HandleCaseChangeEvolution. CmCaseDetail must be
 * loaded and UpdateStateAction set before these handlers run, because they read both without null
 * checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
using Com.BelroNex;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Attributes;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
using Com.Sydevan.GET.BusinessLayer.Helpers;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;


namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    public partial class CaseManagementUpdateCaseShowDetailView : GETEntityWindow, ICmUpdateCaseDetailsView, ICmView
    {

        CaseManagementUpdateCaseDetailsController _caseManagementController;
        private CaseManagementPrintOptions report_options;
        private ColorGradient gradient;
        private string _caseDescription;

        private System.ComponentModel.IContainer components;
        private ULabel lblTitleCaseManagementCreateCase;
        private Button btnReport;
        private RadPanel panelBottom;
        private RadPanel panelMiddle;
        private Label lblCaseDescription;
        private Label lblRemainCharacters;
        private TextBox txtTargetName;
        private Label lblTargetName;
        private Label lblCaseStatus;
        private TextBox textCaseType;
        private Label lblEntityType;
        private Label lblCaseTitle;
        private TextBox txtCaseTitle;
        private TextBox txtUpdatedBy;
        private Label lblUpdatedBy;
        private TextBox txtUpdateDate;
        private Label lblUpdateDate;
        private TextBox txtCreatedBy;
        private Label lblCreatedBy;
        private TextBox txtCreateDate;
        private Label label2;
        private TextBox txtAssignedTo;
        private Label lblAssignedTo;
        private TextBox txtCaseStatus;
        private TextBox txtCaseAmount;
        private Label lbllCaseAmount;
        private TextBox txtTargetId;
        private Label lblTargetId;
        private Button btnCancel;
        private ULabel uLabel1;
        private RadPanel panelRiskEvolution;
        private ULabel uLabel2;
        private RadPanel panelHistory;
        private RadGridView rgRiskEvolution;
        private RadGridView rgHistory;
        private RadButton rbCase02;
        private RadButton rbCase01;
        private Button btnArrowedDetails;
        private RadContextMenu radContextMenuHistory;
        private ErrorProvider txtDescriptErrProvider;
        private RadMenuItem radMenuItemHistoryBrowse;
        private RadMenuItem radMenuItemCopy;
        /// <summary>
        /// Each CmAuthorization attribute pairs a permission name with a control property and a
        /// value: Enabled with false, or ReadOnly with true for txtDescription.
        /// </summary>
        [CmAuthorization(new string[] { "ADD_COMMENTS" }, "Enabled", false)]
        private RadMenuItem radMenuItemHistoryEdit;
        [CmAuthorization(new string[] { "ADD_COMMENTS" }, "Enabled", false)]
        private RadButton buttonAddComment;
        [CmAuthorization(new string[] { "ADD_LINKS" }, "Enabled", false)]
        private Button btnAddLink;
        [CmAuthorization(new string[] { "ADD_INFO" }, "ReadOnly", true)]
        private RadTextBox txtDescription;
        [CmAuthorization(new string[] { "ADD_INFO" }, "Enabled", false)]
        private RadButton btnSaveCaseDesc;
        private PictureBox lblBwInd;

        public bool AreStateActionsEnabled { get; set; }

        public CaseManagementUpdateCaseShowDetailView()
        {
            // Translate runs after InitializeComponent because it needs the designer-created
            // controls to exist.
            InitializeComponent();
            Translate();
            rgHistory.ContextMenuOpening += new ContextMenuOpeningEventHandler(rgHistory_ContextMenuOpening);
            // The Browse menu item is wired to the handler named radMenuItemHistoryCopy_Click, so
            // Browse and that handler share one action.
            radMenuItemHistoryBrowse.Click += new EventHandler(radMenuItemHistoryCopy_Click);
            radMenuItemHistoryEdit.Click += new EventHandler(radMenuItemHistoryEdit_Click);
            // The indicator picture starts hidden.
            lblBwInd.Visible = false;
        }

        public List<BOPropertyDef> Pdefs { get; set; }


        public int? AssignedUserId { get; set; }
        public DataTable CaseEntityRiskEvolutionTable { get; set; }
        public CmCaseComment CaseComment { get; set; }
        public DataTable CaseElementsDetailsTable { get; set; }
        public CmCaseLink CaseLink { get; set; }
        public CmCase CmCaseDetail { get; set; }
        public BOEntity CurrentRiskEvolution { get; set; }
        public BOEntity InitialRiskEvolution { get; set; }

        public CmStateAction UpdateStateAction { get; set; }
        public CmStateChangeReason StateActionChangeReason { get; set; }

        public int? CaseId { get; set; }
        public string Mode { get; set; }
        public string CaseConclusion { get; set; }
        public CaseMgmtFilter CMFilter { get; set; }

        /// <summary>
        /// Returns 0 rather than null when there is no case or no assigned user, or when the
        /// assigned user's ID is not positive. Otherwise it returns that ID as an int.
        /// CmCaseDetail.LatestCaseChange itself is not checked for null.
        /// </summary>
        public int? AssignedUser
        {
            get
            {
                return CmCaseDetail != null &&
                       CmCaseDetail.LatestCaseChange.AssignedUser != null &&
                       CmCaseDetail.LatestCaseChange.AssignedUser.ID > 0
                    ? (int)CmCaseDetail.LatestCaseChange.AssignedUser.ID.Value
                    : 0;
            }
        }

        public Dictionary<string, string> MappedValues { get; set; }
        public List<CmStateAction> NextStateActions { get; set; }



        /// <summary>
        /// Initializes the controls.
        /// </summary>
        private void InitializeViewControls()
        {
            // The false argument and the translated message keys go to EnableTextboxWatermark for
            // the two required fields: description and title.
            EnableTextboxWatermark(txtDescription, false, this._T("m_DescriptionFieldRequired"));
            EnableTextboxWatermark(txtCaseTitle, false, this._T("m_TitleFieldRequired"));
        }
        /// <summary>
        /// Grid, tooltip and description-validation handlers are attached here rather than in the
        /// constructor, so none of them fire until this method has run.
        /// </summary>
        private void IntializeEvents()
        {
            rgHistory.CellClick +=gridView_CellClick;
            rgHistory.CellFormatting += rgHistory_CellFormatting;
            txtDescription.Leave += txtDescription_Leave;
            txtDescription.Validated += txtDescription_Validated;
            rgRiskEvolution.CellFormatting += rgRiskEvolution_CellFormatting;


            rgHistory.ToolTipTextNeeded += new ToolTipTextNeededEventHandler(rgHistory_ToolTipTextNeeded);
            rgRiskEvolution.ToolTipTextNeeded += new ToolTipTextNeededEventHandler(rgRiskEvolution_ToolTipTextNeeded);
        }

        /// <summary>
        /// Only header cells get a tooltip here, and it repeats the header's own text. Data-cell
        /// tooltips come from the CellFormatting handler instead.
        /// </summary>
        private void rgRiskEvolution_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            if (sender is GridHeaderCellElement && !string.IsNullOrEmpty(((GridHeaderCellElement)sender).Text) &&
                ((GridHeaderCellElement)sender).Text.Length > 0)
            {
                e.ToolTipText = ((GridHeaderCellElement)sender).Text;
            }
        }

        private void rgHistory_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            // Data cells get a tooltip sized to their content. Header cells are handled by the
            // second block below.
            if (sender is GridDataCellElement && sender != null && !string.IsNullOrEmpty(((GridDataCellElement)sender).Text) &&
                ((GridDataCellElement)sender).Text.Length > 0)
            {
                GridDataCellElement gridDataCell = (GridDataCellElement)sender;

                // If the measured width of the value fits inside the column, the cell is not
                // clipped, so the raw value is shown unchanged.
                if (GetCellContentSize(gridDataCell.Value.ToString(), rgHistory.Font).Width < gridDataCell.ColumnInfo.Width)
                {
                    e.ToolTipText = gridDataCell.Value.ToString();
                }
                else
                {
                    // A value too wide for its column is split with SplitToLines(250), and the
                    // longest piece decides whether wrapping is needed.
                    var splitedValues = gridDataCell.Value.ToString().SplitToLines(250);

                    var splitedMax = splitedValues.ToList().Max(x => x.Length);

                    // Pieces longer than 100 characters are rewrapped with a 6-point font of the
                    // cell's family through WrapText(400, font, 100) and joined with newlines.
                    // Shorter pieces keep the raw value.
                    if (splitedMax > 100)
                    {
                        var fontTool = new Font(gridDataCell.Font.FontFamily.Name, 6);
                        e.ToolTipText = string.Join("\n", gridDataCell.Value.ToString().WrapText(400, fontTool, 100));
                    }
                    else
                    {
                        e.ToolTipText = gridDataCell.Value.ToString();
                    }
                }
            }
            // Header cells show their own text, as in the risk evolution grid.
            if (sender is GridHeaderCellElement && !string.IsNullOrEmpty(((GridHeaderCellElement)sender).Text) &&
               ((GridHeaderCellElement)sender).Text.Length > 0)
            {
                e.ToolTipText = ((GridHeaderCellElement)sender).Text;
            }
        }


        private void ToolTip_Popup(object sender, PopupEventArgs e)
        {
        }

        /// <summary>
        /// Paints the tooltip background and border, then draws the text in black at the cell's
        /// location. Senders that are not data cells are left unpainted.
        /// </summary>
        private void ToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            if (sender is GridDataCellElement)
            {
                var cell = sender as GridDataCellElement;


                e.DrawBackground();
                e.DrawBorder();


                e.Graphics.DrawString(e.ToolTipText, e.Font, Brushes.Black, cell.Location);


            }
        }
        /// <summary>
        /// Measures the text with a Graphics object taken from the history grid, so widths match
        /// how that grid renders. A new Graphics object is created on every call.
        /// </summary>
        private SizeF GetCellContentSize(string text, Font font)
        {
            return rgHistory.CreateGraphics().MeasureString(text, font);
        }

        private void txtDescription_Validated(object sender, EventArgs e)
        {
            // The description is marked invalid, and saving is disabled, in two cases. The first
            // is when there is no case. The second is when the user is neither supervisor of the
            // case nor assigned to it and the text is empty or at least 3000 characters long. A
            // supervisor or assignee therefore always passes, whatever the length.
            if (CaseId == null ||
                (!Messaging.IsUserCaseSupervisor(CaseId) &&
                !Messaging.IsUserAssignedToCase(CaseId) &&
                (txtDescription.Text.Length == 0 || txtDescription.Text.Length >= 3000)))
            {
                txtDescriptErrProvider.SetError(txtDescription, "m_invalidDesc");
                btnSaveCaseDesc.Enabled = false;
            }
            else
            {
                // Setting an empty string clears the error icon shown by the provider.
                txtDescriptErrProvider.SetError(txtDescription, string.Empty);
                btnSaveCaseDesc.Enabled = true;
            }
        }

        /// <summary>
        /// Formats the cells of the risk evolution grid.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void rgRiskEvolution_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Column 0 is skipped, and only data rows (index 0 or more) are centered. A null value
            // returns early, which also skips the tooltip step below for that cell.
            if (e.ColumnIndex >= 1 && e.RowIndex >= 0)
            {
                if (e.Row.Cells[e.ColumnIndex].Value == null)
                {
                    return;
                }

                e.CellElement.TextAlignment = ContentAlignment.MiddleCenter;
            }

            // Data cells with no tooltip yet get their displayed text as the tooltip. A tooltip
            // already set is kept.
            if (e.Row is GridViewDataRowInfo && string.IsNullOrEmpty(e.CellElement.ToolTipText))
            {
                e.CellElement.ToolTipText = e.CellElement.Text;
            }
        }




        /// <summary>
        /// The current user's role map is fetched for the case's OpProgId, and the user counts as
        /// supervisor if any role value is above 0. The result is true only when Messaging also
        /// reports the user as supervisor of this case; otherwise it is false. The out error from
        /// GetCaseInformation is not inspected.
        /// </summary>
        private bool enableContent
        {
            get
            {
                MessagingError err;
                var resp = Messaging.GetCaseInformation(CaseId, out err);

                var userInfo = Messaging.GetCmUserInfo(null, new List<string>() { resp.OpProgId });
                var isSuperVis = userInfo != null && userInfo.OpidRoleDict != null && userInfo.OpidRoleDict.Any() && userInfo.OpidRoleDict.Values.Count(x => x > 0) > 0;

                return Messaging.IsUserCaseSupervisor(CaseId == null ? (long?)null : CaseId) ? isSuperVis : false;
            }
        }


        public void AssignActionsButton(string actionName, CmStateAction stateAction)
        {
            // The description prompt runs before every action, even when stateAction is null or
            // the action name is not recognized.
            AskForSaveCaseDescriptionChanges();
            if (stateAction != null)
            {
                // UpdateStateAction must be stored before dispatch, because the action handlers
                // read its CurrentState and TargetState names to build the status-change entry.
                UpdateStateAction = stateAction;

                switch (actionName)
                {
                    case "ACT_ASSIGN": ActionAssignCase(); break;
                    case "ACT_REASSIGN": ActionReAssignCase(); break;
                    case "ACT_ACCEPT": ActionAcceptCase(); break;
                    case "ACT_REFUSE": ActionRefuseCase(); break;
                    case "ACT_CANCEL": ActionCancelCase(); break;
                    case "ACT_REOPEN": ActionReopenCase(); break;
                    case "ACT_CLOSING": ActionClosingCase(); break;
                    case "ACT_DECLINE": ActionDeclineCase(); break;
                    // Action names not listed here are ignored without error.
                    default: break;
                }
            }
        }



        /// <summary>
        /// Handles the case description changes.
        /// </summary>
        /// <returns>The description change detail, or null when unchanged.</returns>
        private CmStateChangeDetail HandleCaseDescriptionChanges()
        {
            CmStateChangeDetail result = null;
            // A change is detected only if the textbox and the stored description are both
            // non-empty and the Base64-decoded stored text differs from the textbox. An empty
            // stored description never yields a change entry.
            if (!string.IsNullOrEmpty(txtDescription.Text) &&
                CmCaseDetail.LatestCaseInfo != null &&
                !string.IsNullOrEmpty(CmCaseDetail.LatestCaseInfo.CaseInfoDescription) &&
                !txtDescription.Text.Equals(CmCaseDetail.LatestCaseInfo.CaseInfoDescription.DecodeFromBase64String(null)))
            {
                result = new Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities.CmStateChangeDetail();
                result.ChangeDetailAction = CmStatusChangeActionEnum.Edit_Desc.ToString();
                // The entry records the previous, decoded description, so the history keeps the
                // old value.
                result.ChangeDetailReasonProperty = GenerateDescriptionChangeXmlDetails("ChangeDetailReasonProperty",
                    CmCaseDetail.LatestCaseInfo.CaseInfoDescription.DecodeFromBase64String(null));

                // The stored description is overwritten with the textbox text as typed. Calling
                // this method again without further edits therefore finds no difference and
                // returns null.
                CmCaseDetail.LatestCaseInfo.CaseInfoDescription = txtDescription.Text;
            }


            return result;
        }
        #region ACT_ASSIGN, reassing
        /// <summary>
        /// Handles the ACT_ASSIGN state action.
        /// </summary>
        public void ActionAssignCase()
        {
            // A fresh assignment dialog is built for each call and seeded with the case's ID and
            // OpProgId. The controller is constructed with the view before InitializeAssignCase
            // runs, and no reference to it is kept here.
            var assignCaseView = new Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews.AssignCaseManagementView();
            assignCaseView.CaseId = CmCaseDetail.CaseId;
            assignCaseView.OpProgId = CmCaseDetail.OpProgId;
            var assignCaseController = new Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcControllers.CaseManagementAssignCaseController(assignCaseView);
            assignCaseView.InitializeAssignCase();
            assignCaseView.ShowDialog();
            // A null AssignedUserId means the dialog produced no user, so no change reason is
            // built and the controller is not called.
            AssignedUserId = assignCaseView.AssignedUserId;

            if (AssignedUserId != null)
            {
                // The chosen user's details are fetched to put a readable name into the history
                // entry.
                CmUserInfo assignedUser = Messaging.GetUserDetails((long)AssignedUserId, CaseId);

                // The change reason holds two entries in a fixed order: the assignment, then the
                // status change. The status entry records the lowercased current and target state
                // names.
                StateActionChangeReason = new CmStateChangeReason()
                {
                    CaseId = CmCaseDetail.CaseId,
                    CmCaseStateReasonChangeDate = DateTimeOffset.UtcNow,
                    CmCaseStateChangeDetailList = new List<CmStateChangeDetail>() 
                    { 
                        new CmStateChangeDetail()
                        {
                            // The assigned user's name is written as the last name, a space, then
                            // the first name.
                            ChangeDetailAction = CmStatusChangeActionEnum.Assigned.ToString(),
                            ChangeDetailReasonProperty = GenerateCaseAssignedXmlDetails("ChangeDetailReasonProperty", assignedUser.LastName + " " + assignedUser.FirstName) 
                        },
                        new CmStateChangeDetail()
                        {
                            ChangeDetailAction = CmStatusChangeActionEnum.Change_Status.ToString(),
                            ChangeDetailReasonProperty = GenerateCaseStatusChangeXmlDetails("ChangeDetailReasonProperty",
                                UpdateStateAction.CurrentState.Name.ToLower(),
                                UpdateStateAction.TargetState.Name.ToLower()) 
                        }
                    }
                };


                // Any description edit is appended as a third entry, after the assignment and
                // status change.
                var descChangeXml = HandleCaseDescriptionChanges();

                if (descChangeXml != null)
                {
                    StateActionChangeReason.CmCaseStateChangeDetailList.Add(descChangeXml);
                }

                // The controller is called only after StateActionChangeReason and
                // UpdateStateAction are both set on the view.
                _caseManagementController.HandleCaseChangeEvolution();
            }
            // The dialog is closed and disposed whether or not a user was chosen.
            assignCaseView.Close();
            assignCaseView.Dispose();
        }

        /// <summary>
        /// Handles the ACT_REASSIGN state action.
        /// </summary>
        private void ActionReAssignCase()
        {
            // Mirrors ActionAssignCase but calls InitializeReAssignCase and records a Re_Assigned
            // entry instead of Assigned.
            var assignCaseView = new Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews.AssignCaseManagementView();
            assignCaseView.CaseId = CmCaseDetail.CaseId;
            assignCaseView.OpProgId = CmCaseDetail.OpProgId;
            var assignCaseController = new Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcControllers.CaseManagementAssignCaseController(assignCaseView);
            assignCaseView.InitializeReAssignCase();
            assignCaseView.ShowDialog();
            AssignedUserId = assignCaseView.AssignedUserId;
            // As in assignment, no user from the dialog means nothing is recorded and the
            // controller is not called.
            if (AssignedUserId != null)
            {
                CmUserInfo assignedUser = Messaging.GetUserDetails((long)AssignedUserId, CaseId);



                // Entry order matches assignment: reassignment first, then the lowercased state
                // change, then any description edit.
                StateActionChangeReason = new CmStateChangeReason()
                {
                    CaseId = CmCaseDetail.CaseId,
                    CmCaseStateReasonChangeDate = DateTimeOffset.UtcNow,
                    CmCaseStateChangeDetailList = new List<CmStateChangeDetail>() 
                    { 
                        new CmStateChangeDetail()
                        {
                            ChangeDetailAction = CmStatusChangeActionEnum.Re_Assigned.ToString(),
                            ChangeDetailReasonProperty = GenerateCaseReAssignedXmlDetails("ChangeDetailReasonProperty", assignedUser.LastName + " " + assignedUser.FirstName) 
                        },
                        new CmStateChangeDetail()
                        {
                            ChangeDetailAction = CmStatusChangeActionEnum.Change_Status.ToString(),
                            ChangeDetailReasonProperty = GenerateCaseStatusChangeXmlDetails("ChangeDetailReasonProperty",
                                UpdateStateAction.CurrentState.Name.ToLower(),
                                UpdateStateAction.TargetState.Name.ToLower()) 
                        }
                    }
                };


                // The description comparison runs after the dialog closes, so it sees any text
                // typed before the action started.
                var descChangeXml = HandleCaseDescriptionChanges();

                if (descChangeXml != null)
                {
                    StateActionChangeReason.CmCaseStateChangeDetailList.Add(descChangeXml);
                }

                // The controller is called only after the view's change reason is fully built.
                _caseManagementController.HandleCaseChangeEvolution();
            }
            // The dialog is always released, as in assignment.
            assignCaseView.Close();
            assignCaseView.Dispose();
        }
        #endregion
    }
}
