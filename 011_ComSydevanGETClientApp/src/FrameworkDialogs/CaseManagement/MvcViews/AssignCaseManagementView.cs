/*
 * Modal WinForms dialog that lists users a case can be assigned to. A controller attaches through
 * SetController. On Load the form subscribes to grid selection changes and asks the controller to
 * load users, and the controller fills UserForAssignTable and calls back LoadUsers to bind the
 * grid. Selecting exactly one row parses its UserId into AssignedUserId and enables OK. OK closes
 * while keeping that id, and the Cancel button clears it first, so callers read AssignedUserId
 * after the dialog closes.
 */
#region Referenced Assemblies

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Interfaces;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcControllers;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.MessagingLayer;
using Telerik.WinControls.UI;
using System.Data;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

#endregion

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews
{
    public partial class AssignCaseManagementView : GETWindow, ICmCaseAssignView, ICmView
    {
        #region Controllers

        /// <summary>
        /// Set only through SetController, and it must be set before the Load event, because the
        /// Load handler dereferences it.
        /// </summary>
        private CaseManagementAssignCaseController _cmAssignController;

        #endregion

        /// <summary>
        /// True after InitializeAssignCase and false after InitializeReAssignCase.
        /// </summary>
        public bool assigncase;


        #region Constructors and Destructors

        public AssignCaseManagementView()
        {
            InitializeComponent();
            Translate();
            InitializeEvents();
            // OK stays disabled until a row with a UserId is selected or LoadUsers selects the
            // first row.
            btnAssign.Enabled = false;

        }

        /// <summary>
        ///     Application (GET) should be able to initalize all events on a windows load
        /// </summary>

        public void InitializeEvents()
        {
            Load += AssignCaseManagementView_Load;
        }

        void rgvUserList_SelectionChanged(object sender, EventArgs e)
        {

            // Returns null for zero or several selected rows, and it also toggles btnAssign
            // itself.
            int? userId = GetRowSelectedPropertyValue(rgvUserList, "UserId");

            btnAssign.Enabled = userId == null ? false : true;

            // When no id is found, AssignedUserId keeps its previous value rather than being
            // reset.
            if (rgvUserList.SelectedRows.Any() && rgvUserList.SelectedRows[0] != null && userId != null)
            {
                AssignedUserId = userId;
                btnAssign.Enabled = true;

            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Used by the controller only when the controller's own OpProgId is empty.
        /// </summary>
        public string OpProgId { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// The usser selected after clicking at OK button. If no user was selected  on closing window this value should be null
        /// </summary>
        public int? AssignedUserId { get; set; }
        public int? CaseId { get; set; }
        /// <summary>
        /// Filled by the controller just before it calls LoadUsers.
        /// </summary>
        public DataTable UserForAssignTable { get; set; }

        #endregion

        public void LoadUsers()
        {
            rgvUserList.AutoGenerateColumns = true;
            rgvUserList.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            // A null table is replaced by an empty one, and the table name is forced to the same
            // value either way.
            var usersForassignTAble = UserForAssignTable ?? new DataTable("UsersForAssignTable");
            usersForassignTAble.TableName = "UsersForAssignTable";
            // The three visible columns are added by hand with translated headers, and
            // auto-generation adds every other table field once DataSource is set.
            rgvUserList.Columns.Add("m_firstName", _T("m_firstName"), "m_firstName");
            rgvUserList.Columns.Add("m_lastName", _T("m_lastName"), "m_lastName");
            rgvUserList.Columns.Add("m_roleName", _T("m_roleName"), "m_roleName");

            rgvUserList.DataSource = usersForassignTAble;


            var otherColumns = new List<string>
                                   {
                                       "UserId","GroupId","m_company","m_department","m_contact","m_fullname","RoleTypeId","profile_id","login"
                                   };

            // Hiding runs only when the table has columns, which keeps the field lookup away from
            // an empty grid.
            if (usersForassignTAble != null && usersForassignTAble.Columns.Count > 0)
            {
                otherColumns.ForEach(x =>
                                     {
                                         var column = rgvUserList.Columns[x];
                                         column.IsVisible = false;
                                         column.VisibleInColumnChooser = false;
                                         column.WrapText = false;
                                     });
            }

            // Shows the m_noUsers text inside an empty grid and clears it otherwise.
            rgvUserList.TableElement.Text = usersForassignTAble.Rows.Count == 0 ? _T("m_noUsers") : string.Empty;
            if (rgvUserList.Rows.Any())
            {
                // Selecting the first row fires SelectionChanged once the Load handler has
                // subscribed, which is how AssignedUserId gets its first value.
                rgvUserList.Rows[0].IsSelected = true;
                btnAssign.Enabled = true;
            }

            rgvUserList.Invalidate();
        }

        /// <summary>
        ///  Initializes the window to Assign Case
        /// </summary>
        public void InitializeAssignCase()
        {
            titlePopup.Text = _T("m_cmassign");
            rdAssignGroup.HeaderText = _T("m_cmusers");
            rgvUserList.DataSource = new DataTable("UsersForAssignTable");
            rgvUserList.TableElement.Text = _T("m_noUsers");
            btnAssign.Text = _T("m_ok");
            btnCancel.Text = _T("m_cancel");
            Text = _T("m_cmassign");
            this.assigncase = true;
        }


        /// <summary>
        ///     Initializes the window to ReAssign Case
        /// </summary>
        public void InitializeReAssignCase()
        {
            this.Text = _T("m_cmreassign");
            titlePopup.Text = _T("m_cmreassign");
            rdAssignGroup.HeaderText = _T("m_cmusers");
            // Binds an empty table, so users appear only after LoadUsers runs.
            rgvUserList.DataSource = new DataTable("");
            rgvUserList.TableElement.Text = _T("m_noUsers");
            btnAssign.Text = _T("m_ok");
            btnAssign.Enabled = false;
            btnCancel.Text = _T("m_cancel");
            this.assigncase = false;
        }

        public void CloseWindow()
        {
            Close();
        }


        void AssignCaseManagementView_Load(object sender, EventArgs e)
        {
            // Subscribes before LoadUsers so that the first-row selection made during loading
            // already records AssignedUserId.
            rgvUserList.SelectionChanged += rgvUserList_SelectionChanged;
            _cmAssignController.LoadUsers();
            if (rgvUserList.Rows.Count > 0)
            {
                // Selects the first row again after loading, in case binding reset the selection.
                rgvUserList.Rows[0].IsSelected = true;
            }
        }

        void btnAssign_Click(object sender, EventArgs e)
        {
            // OK needs both a remembered user and at least one selected row.
            if (AssignedUserId == null || rgvUserList.SelectedRows.Count == 0)
            {
                SetWarningMessage(string.Empty, _T("m_selectuser"));
                return;
            }

            // With more than one selected row the dialog stays open.
            if (rgvUserList.SelectedRows.Count == 1)
            {
                if (AssignedUserId != null)
                {
                    Close();
                }
            }
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            // Cleared so the caller sees null for a cancelled dialog.
            AssignedUserId = null;
            Close();
        }

        /// <summary>
        /// Formats a warning message and shows it
        /// </summary>
        /// <param name="warningLabel">key for language selection</param>
        /// <param name="formattedWarningMessage"> formatted message to show</param>
        public DialogResult SetWarningMessage(string warningLabel, string formattedWarningMessage)
        {
            DialogResult result = DialogResult.None;
            // Shows a message only when a translation key is given. The translated text is used as
            // a format string with formattedWarningMessage as its argument. Otherwise it returns
            // DialogResult.None.
            if (!string.IsNullOrEmpty(warningLabel))
            {
                result = GETMessageBox.Show(string.Format(TranslationDictionary.TranslateKey(warningLabel), formattedWarningMessage), null, false).Result;


            }

            return result;
        }

        /// <summary>
        /// Closes without clearing AssignedUserId, unlike the Cancel button handler.
        /// </summary>
        public void Cancel()

        {
            Close();
        }

        public void Save()
        {
        }


        public void SetController(IController controller)
        {
            // Any controller other than CaseManagementAssignCaseController makes this cast throw
            // InvalidCastException.
            _cmAssignController = (CaseManagementAssignCaseController)controller;
        }

        int? GetRowSelectedPropertyValue(RadGridView rg, string columnName)
        {

            if (rg.SelectedRows.Count > 1)
            {
                // Several selected rows disable OK and yield no id.
                SetWarningMessage(string.Empty, _T("m_assignedUsersOnlyOneErr"));
                btnAssign.Enabled = false;
                return null;
            }
            if (rg.SelectedRows.Count == 0)
            {
                btnAssign.Enabled = false;
                return null;
            }
            var row = rg.SelectedRows[0];
            btnAssign.Enabled = row == null ? false : true;
            var dataBoundItem = row.DataBoundItem as DataRowView;
            var dataRow = dataBoundItem.Row;
            // The value is read through the row's DataRowView and converted via ToString and
            // int.Parse; for example, 42 becomes "42" and then 42, and text that is not numeric
            // throws FormatException.
            return int.Parse(dataRow[columnName].ToString());


        }
    }
}
