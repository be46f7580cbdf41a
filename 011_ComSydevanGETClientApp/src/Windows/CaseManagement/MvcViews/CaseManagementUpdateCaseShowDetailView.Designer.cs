using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    partial class CaseManagementUpdateCaseShowDetailView
    {
        /// <summary>
        /// Builds the window: the case's fields and description at the top, its risk evolution, its history with
        /// the history menu, and the buttons at the bottom. Texts are dictionary keys, translated by Translate.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitleCaseManagementCreateCase = new Com.BelroNex.ULabel(this.components) { Dock = DockStyle.Top, Text = "m_caseDetails" };
            this.uLabel1 = new Com.BelroNex.ULabel(this.components) { Dock = DockStyle.Top, Text = "m_riskEvolution" };
            this.uLabel2 = new Com.BelroNex.ULabel(this.components) { Dock = DockStyle.Top, Text = "m_history" };
            this.panelMiddle = new RadPanel { Dock = DockStyle.Top, Height = 290, Name = "panelMiddle" };
            this.panelRiskEvolution = new RadPanel { Dock = DockStyle.Top, Height = 150, Name = "panelRiskEvolution" };
            this.panelHistory = new RadPanel { Dock = DockStyle.Fill, Name = "panelHistory" };
            this.panelBottom = new RadPanel { Dock = DockStyle.Bottom, Height = 36, Name = "panelBottom" };
            this.lblCaseTitle = new Label { Text = "m_caseTitle" };
            this.txtCaseTitle = new TextBox { Name = "txtCaseTitle", MaxLength = 150 };
            this.lblCaseStatus = new Label { Text = "m_caseStatus" };
            this.txtCaseStatus = new TextBox { ReadOnly = true };
            this.lblEntityType = new Label { Text = "m_entityType" };
            this.textCaseType = new TextBox { ReadOnly = true };
            this.lblTargetName = new Label { Text = "m_targetName" };
            this.txtTargetName = new TextBox { ReadOnly = true };
            this.lblTargetId = new Label { Text = "m_targetId" };
            this.txtTargetId = new TextBox { ReadOnly = true };
            this.lbllCaseAmount = new Label { Text = "m_caseAmount" };
            this.txtCaseAmount = new TextBox { ReadOnly = true };
            this.label2 = new Label { Text = "m_createDate" };
            this.txtCreateDate = new TextBox { ReadOnly = true };
            this.lblCreatedBy = new Label { Text = "m_createdBy" };
            this.txtCreatedBy = new TextBox { ReadOnly = true };
            this.lblUpdateDate = new Label { Text = "m_updateDate" };
            this.txtUpdateDate = new TextBox { ReadOnly = true };
            this.lblUpdatedBy = new Label { Text = "m_updatedBy" };
            this.txtUpdatedBy = new TextBox { ReadOnly = true };
            this.lblAssignedTo = new Label { Text = "m_assignedTo" };
            this.txtAssignedTo = new TextBox { ReadOnly = true };
            this.lblBwInd = new PictureBox { Size = new Size(16, 16) };
            this.lblCaseDescription = new Label { Text = "m_caseDescription" };
            this.txtDescription = new RadTextBox { Name = "txtDescription", Multiline = true, ScrollBars = ScrollBars.Vertical, MaxLength = 3000, Height = 80 };
            this.lblRemainCharacters = new Label { AutoSize = true };
            this.btnSaveCaseDesc = new RadButton { Text = "m_save", Visible = false };
            this.rbCase01 = new RadButton { Visible = false };
            this.rbCase02 = new RadButton { Visible = false };
            this.rgRiskEvolution = new RadGridView { Dock = DockStyle.Fill, Name = "rgRiskEvolution", ReadOnly = true, EnableCustomDrawing = true };
            this.rgHistory = new RadGridView { Dock = DockStyle.Fill, Name = "rgHistory", ReadOnly = true };
            this.btnCancel = new Button { Dock = DockStyle.Right, Text = "m_close", Width = 100 };
            this.btnReport = new Button { Dock = DockStyle.Right, Text = "m_report", Width = 100 };
            this.btnArrowedDetails = new Button { Dock = DockStyle.Right, Text = "m_targetDetails", Width = 120 };
            this.buttonAddComment = new RadButton { Dock = DockStyle.Left, Text = "m_addComment", Width = 120 };
            this.btnAddLink = new Button { Dock = DockStyle.Left, Text = "m_addLink", Width = 120 };
            this.radContextMenuHistory = new RadContextMenu(this.components);
            this.radMenuItemHistoryBrowse = new RadMenuItem("m_browse");
            this.radMenuItemCopy = new RadMenuItem("m_copy");
            this.radMenuItemHistoryEdit = new RadMenuItem("m_edit");
            this.txtDescriptErrProvider = new ErrorProvider(this.components);
            this.SuspendLayout();
            // the case's fields, two pairs a row, then the description and the state actions
            TableLayoutPanel fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4 };
            Control[] cells =
            {
                lblCaseTitle, txtCaseTitle, lblCaseStatus, txtCaseStatus, lblEntityType, textCaseType, lblTargetName, txtTargetName,
                lblTargetId, txtTargetId, lbllCaseAmount, txtCaseAmount, label2, txtCreateDate, lblCreatedBy, txtCreatedBy,
                lblUpdateDate, txtUpdateDate, lblUpdatedBy, txtUpdatedBy, lblAssignedTo, txtAssignedTo, lblBwInd, lblRemainCharacters,
            };
            foreach (Control c in cells)
            {
                c.Dock = c is Label ? DockStyle.None : DockStyle.Fill;
                fields.Controls.Add(c);
            }
            fields.Controls.Add(lblCaseDescription);
            // the description in a panel of its own, which also holds its error icon (Mono's error provider adds the icon
            // to the box's parent, and in the table it became a cell that the table's layout could not place)
            Panel description = new Panel { Dock = DockStyle.Fill, Height = 80, Padding = new Padding(0, 0, 20, 0) };
            description.Controls.Add(txtDescription);
            fields.Controls.Add(description);
            fields.SetColumnSpan(description, 3);
            txtDescription.Dock = DockStyle.Fill;
            FlowLayoutPanel actions = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
            actions.Controls.AddRange(new Control[] { btnSaveCaseDesc, rbCase01, rbCase02 });
            fields.Controls.Add(actions);
            fields.SetColumnSpan(actions, 4);
            this.panelMiddle.Controls.Add(fields);
            this.panelRiskEvolution.Controls.Add(this.rgRiskEvolution);
            this.panelRiskEvolution.Controls.Add(this.uLabel1);
            this.panelHistory.Controls.Add(this.rgHistory);
            this.panelHistory.Controls.Add(this.uLabel2);
            this.panelBottom.Controls.AddRange(new Control[] { btnAddLink, buttonAddComment, btnArrowedDetails, btnReport, btnCancel });
            this.radContextMenuHistory.Items.AddRange(this.radMenuItemHistoryBrowse, this.radMenuItemCopy, this.radMenuItemHistoryEdit);
            // events
            this.txtCaseTitle.Enter += this.txtCaseTitle_Enter;
            this.txtCaseTitle.Leave += this.txtCaseTitle_Leave;
            this.txtDescription.Enter += this.txtDescription_Enter;
            this.txtDescription.TextChanged += this.txtDescription_TextChanged;
            this.txtDescription.Paint += this.txtDescription_Paint;
            this.btnSaveCaseDesc.Click += this.btnSaveCaseDesc_Click;
            this.rgRiskEvolution.CellPaint += this.rgRiskEvolution_CellPaint;
            this.rgHistory.CellClick += this.gridView_CellClick;
            this.radMenuItemCopy.Click += this.radMenuItemHistoryCopy_Click;
            this.btnAddLink.Click += this.btnAddLink_Click;
            this.buttonAddComment.Click += this.buttonAddComment_Click;
            this.btnArrowedDetails.Click += this.btnArrowedDetails_Click;
            this.btnReport.Click += this.btnReport_Click;
            this.btnCancel.Click += this.btnCancel_Click;
            this.Load += this.CaseManagementUpdateCaseShowDetailView_Load;
            this.FormClosing += this.CaseManagementUpdateCaseShowDetailView_FormClosing;
            // window
            this.ClientSize = new Size(900, 720);
            this.Controls.Add(this.panelHistory);
            this.Controls.Add(this.panelRiskEvolution);
            this.Controls.Add(this.panelMiddle);
            this.Controls.Add(this.lblTitleCaseManagementCreateCase);
            this.Controls.Add(this.panelBottom);
            this.Name = "CaseManagementUpdateCaseShowDetailView";
            this.Text = "m_caseDetails";
            this.ResumeLayout(false);
        }
    }
}
