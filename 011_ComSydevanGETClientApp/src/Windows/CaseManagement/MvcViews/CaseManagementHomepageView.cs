/*
 * A case management home page window. It binds three grids from DataTables held in the ICmHomeView
 * properties: outstanding cases, unassigned cases and search results. It draws an
 * outstanding-cases stack chart and an unassigned-cases pie chart, and loads the actions,
 * statuses, user and saved-filter lists into the search controls. FillData fills every control and
 * then calls InitializeEvents, while ReloadAndFillData refills only the two top panels. LoadView
 * and ReloadView ask the controller to load or reload and then translate the texts. The search
 * grid is paged through the PageNumber, RowsPerPage, TotalPages and TotalRows properties.
 */
namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
  using Com.Sydevan.GET.ClientApp.Windows.Abstract;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Linq;
  using System.Security.Cryptography;
  using System.Threading;
  using System.Web.UI.WebControls;
  using System.Windows.Forms;

  using BusinessLayer.CaseManagement.BusinessEntities.Entities;
  using BusinessLayer.CaseManagement.BusinessEntities.Filter;


  using ClientApp.Windows.CaseManagement.Common;
  using ClientApp.Windows.CaseManagement.Graphs;
  using ClientApp.Windows.CaseManagement.Interfaces;
  using ClientApp.Windows.CaseManagement.MvcControllers;
  using ClientApp.Windows.Specific;

  using ClientComponents.CmCaseManagement;




  using Telerik.Charting;
  using Telerik.WinControls;
  using Telerik.WinControls.Data;
  using Telerik.WinControls.Enumerations;
  using Telerik.WinControls.UI;
  using Telerik.WinControls.UI.Data;

  using BelroNex;
  using Sydevan.Utilities;

  #region class CaseManagementHomepageView
  public partial class CaseManagementHomepageView : GETEntityWindow, ICmHomeView, ICmView
  {
    #region Fields

    protected int bulletWidth = 11;
    protected ColorGradient gradient = new ColorGradient(Color.Green, Color.Yellow, Color.Red);
    protected int maxTextLen = 80;

    public int _currentPageNumber;
    private BackgroundWorker _bwWorker;
    private CaseManagementHomePageController _caseManagementCtrl;
    /// <summary>
    /// Holds the first positive page number given to CurrentPageNumber and stays null until one
    /// arrives.
    /// </summary>
    private int? _latestPageNumber;
    private bool _opidSelectorChanged;

    private SynchronizationContext _syncContext;
    private bool activateRefreshPageNumber = false;
    private CaseManagementUpdateCaseShowDetailView casedetailWnd;
    private bool firstLoad = true;
    private bool isInUseTemporalFilter;

    private IContainer components;
    private RadCollapsiblePanel cpMyOutstandingCases;
    private RadCollapsiblePanel cpUnassignedCases;
    private RadCollapsiblePanel cpSearchCases;
    private RadContextMenu radContextMenuCases;
    private RadMenuItem radMenuItem1;
    private RadContextMenuManager radContextMenuManager1;
    private RadPanel radPanelSearchCasesResult;
    private RadSplitContainer radSplitContainer1;
    private SplitPanel splitPanel1;
    private RadGridView rgUnassignedEntries;
    private SplitPanel splitPanel2;
    private RadPanel radPanelGraphUnassignedCases;
    private RadSplitContainer radSplitContainer2;
    private SplitPanel splitPanel3;
    private RadGridView rgMyOutstandingCases;
    private SplitPanel splitPanel4;
    private RadPanel radPanelGraphMyOutstandingCases;
    private RadSplitContainer radSplitContainer3;
    private SplitPanel splitPanel6;
    private ToolStripDropDown toolStripDropDown1;
    private ErrorProvider caseIdErrorProvider;
    private ErrorProvider caseNameErrorProvider;
    private ErrorProvider caseFilterErrorProvider;
    private ErrorProvider caseBoTypeErrorProvider;
    private RadGridView rgCases;
    private System.Windows.Forms.Timer timer1;
    private SplitPanel splitPanel5;
    private RadPanel radPanelSearchCases;
    private OpIdSelector opIdSelector;
    private RadDropDownList radDropDownListAssignedTo;
    private RadDropDownList radDropDownListCreatedBy;
    private RadDropDownList radDropDownListActions;
    private RadDropDownList radDropDownListFilter;
    private System.Windows.Forms.Button btnEraseItem;
    private System.Windows.Forms.Button btnSaveItem;
    private System.Windows.Forms.Button btnNewItem;
    private RadTextBox radTextBoxCaseName;
    private RadTextBox radTextBoxCaseID;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label6;
    private RadGroupBox radGroupBoxStatus;
    private CheckedListBox checkedListBoxStatus;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label4;
    private RadDateTimePicker radDateTimePickerTo;
    private RadDateTimePicker radDateTimePickerFrom;
    private RadButton radButtonApply;
    private RadButton radButtonReset;
    private RadGroupBox radGroupBox1;
    private RadCheckBox radCheckBoxProject;
    private RadCheckBox radCheckBoxContract;
    private RadChartView myOutstandingCasesChartView;
    private RadChartView unassignedCasesChartView;
    private RadThemeManager radThemeManager1;
    private System.Windows.Forms.ToolTip tooltipControl;
    private RadDropDownList drpUpdatedBy;
    private System.Windows.Forms.Label lblUpdatedBy;
    private ToolStrip toolStrip1;
    private ToolStripButton tripBtnRefresh;
    #endregion Fields
    bool alwaysRefresh;

    #region CaseManagementHomepage, Constructor

    #region Constructor

    /// <summary>
    /// Translate runs after InitializeComponent, because it works on controls that
    /// InitializeComponent creates.
    /// </summary>
    public CaseManagementHomepageView()
    {
      InitializeComponent();
      Translate();
    }

    #endregion Constructor

    #endregion CaseManagementHomepage, Constructor

    #region Properties

    #region Public Properties
    public bool ApplyTemporalFilter { get; set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int CurrentPageNumber
    {
      get
      {
        return _currentPageNumber;
      }

      set
      {
        _currentPageNumber = value;

        // Only the first positive value is latched, so later page changes never overwrite it. For
        // example, setting 0 leaves it null, and setting 5 and then 8 keeps 5.
        if (!_latestPageNumber.HasValue && _currentPageNumber > 0)
        {
          _latestPageNumber = _currentPageNumber;
        }
      }
    }

    /// <summary>
    /// Retrieves default filter for the Outstanding Cases grid
    /// </summary>
    #endregion Public Properties
    private CaseMgmtFilter _defaultOutstandingCasesFilter
    {
      // Each read builds a new filter object and a new dictionary, so a change to a returned
      // instance does not carry over to the next read.
      get
      {
        Dictionary<string, string> orderByTypeDict = new Dictionary<string, string>();
        // Sorts by the m_caseid column in the direction described by OrderDirectionEnum.ASC.
        orderByTypeDict.Add("m_caseid", CaseManagementCommon.GetEnumDescription(OrderDirectionEnum.ASC));

        // Covers Project and Contract business objects in six states (SUBMITTED, WORK_IN_PROGRESS,
        // REJECTED, ASSIGNED, CLOSED and NEW), and the name is the translated m_outstandingcases
        // text.
        return new CaseMgmtFilter
        {
          ApplyDefaultFilter = true,
          OrderByTypeDict = orderByTypeDict,
          FilterName = _T("m_outstandingcases"),
          BoTypeNameList = new List<string> { "Project", "Contract" },
          StatusList = new List<int> { (int)CaseMgmtStateFilter.SUBMITTED, (int)CaseMgmtStateFilter.WORK_IN_PROGRESS, (int)CaseMgmtStateFilter.REJECTED, (int)CaseMgmtStateFilter.ASSIGNED, (int)CaseMgmtStateFilter.CLOSED, (int)CaseMgmtStateFilter.NEW }

        };
      }
    }

    private int _oldPagingNumberValue
    {
      get; set;
    }

    /// <summary>
    /// Looked up on the search grid each time it is read, so it always reflects the grid's current
    /// paging panel.
    /// </summary>
    private PagingPanelElement _rgCasesPagingElement
    {
      get
      {
        return (rgCases.GridViewElement.PagingPanelElement);
      }
    }

    /// <summary>
    /// True only when the paging text box holds an integer from 1 to TotalPages. A null TotalPages
    /// makes it false.
    /// </summary>
    private bool isValidPageNumber
    {
      get
      {
        int enteredValue = 0;
        // With TotalPages 3, the text "2" gives true, while "4", "0", "abc" or an empty box give
        // false.
        return !String.IsNullOrEmpty(_rgCasesPagingElement.PageNumberTextBox.Text) &&
                      Int32.TryParse(_rgCasesPagingElement.PageNumberTextBox.Text, out enteredValue) &&
                      TotalPages != null && enteredValue > 0 && enteredValue <= (int)TotalPages;
      }
    }

    #endregion Properties

    #region Methods

    #region Public Methods

    /// <summary>
    /// Fills Cases Actions DropDown List with Cases Actions(Classify, Assign, Unasign, Close, Abort, New Sub Case, Modify, Protect, Unprotect) action they are 
    /// supposed to be shown in Cases Actions DropDown List accordingly to logged user business moldule role. Some of the actions are specific to some business
    /// modules. e.g admin, program, etc.
    /// </summary>
    public void FillActions()
    {
      // A null or empty ActionList returns before the clear, so the drop-down keeps whatever items
      // it already had.
      if (ActionList == null || !ActionList.Any())
      {
        return;
      }

      // Clearing first stops the actions from piling up when this method runs again.
      radDropDownListActions.Items.Clear();

      foreach (CaseMgmtActionType action in ActionList)
      {
        RadListDataItem item = new RadListDataItem();
        // The shown text is the translated enum description, and the value is the enum itself, so
        // handlers can read the action from the selected item.
        item.Text = _T(CaseManagementCommon.GetEnumDescription(action));
        item.Value = action;
        radDropDownListActions.Items.Add(item);
      }
    }

    /// <summary>
    /// Method called at the beginning of the homepage view setup
    /// </summary>
    public void FillData()
    {
      // The grids and charts are filled first, then the list controls, and InitializeEvents runs
      // only after every control has its data.
      FillOutstandingCasesGrid();
      FillUnassignedCasesGrid();
      FillMainCasesGrid();
      FillActions();
      FillStatus();
      FillCaseAssignedTo();
      FillCaseCreatedBy();
      FillCaseUpdatedBy();
      FillFilters();

      InitializeEvents();
    }

    /// <summary>
    /// Method called when only refreshing Outstanding cases and Unassigned cases panels
    /// </summary>
    public void ReloadAndFillData()
    {
      // Only the two top panels are rebuilt here; the search grid, the lists and the filters are
      // left as they are.
      FillOutstandingCasesGrid();
      FillUnassignedCasesGrid();
      InitializeEvents();
    }

    /// <summary>
    /// Fills Cases grid result of basic/advanced search
    /// </summary>
    public void FillMainCasesGrid()
    {
      rgCases.AutoGenerateColumns = false;
      _rgCasesPagingElement.PageNumberTextBox.VisibleInStrip = true;
      // With no search rows, the page becomes 0 and an empty table is bound so the grid shows the
      // m_NoCases text. HandlePagingElementsValues still runs, so the paging strip is updated in
      // both branches.
      if (CasesTable == null || CasesTable.Rows.Count == 0)
      {
        PageNumber = 0;
        rgCases.DataSource = new DataTable();
        rgCases.TableElement.Text = _T("m_NoCases");
        cpSearchCases.HeaderText = _T("m_SearchCases");
        HandlePagingElementsValues();
      }
      else
      {
        HandlePagingElementsValues();
        // PageChanged and the page-number handlers are detached before the data source is
        // replaced, and this method does not attach them again.
        rgCases.PageChanged -= rgCases_PageChanged;
        HandlePageNumberEvents(false);
        if (rgCases != null && rgCases.Rows.Count() >= 0)
        {
          List<string> decryptColumns = new List<string> { "m_casetitle" };
          // Only the m_casetitle column is passed to CmCommon.DecryptBase64Elements, and the table
          // it returns is bound.
          rgCases.DataSource = CmCommon.DecryptBase64Elements(CasesTable, decryptColumns);
          rgCases.TableElement.Text = string.Empty;
        }
        

        if (CasesTable == null || CasesTable.Rows.Count == 0)
        {
          rgCases.TableElement.Text = _T("m_NoCases");
        }

        // The paging box shows PageNumber, and the page label shows TotalPages, or "0" when
        // TotalPages is null.
        _rgCasesPagingElement.PageNumberTextBox.Text = PageNumber.ToString();
        _rgCasesPagingElement.PageNumberTextBox.VisibleInStrip = true;
        _rgCasesPagingElement.ShowNumericalButtons = true;
        _rgCasesPagingElement.NumberOfPagesLabel.Text = TotalPages == null ? "0" : TotalPages.Value.ToString();
        rgCases.MasterTemplate.EnableSorting = true;
        rgCases.EnableSorting = true;
        rgCases.EnableCustomSorting = true;
        rgCases.EnablePaging = true;
        // Takes the first toggle button in the paging strip and disables it, so it acts only as a
        // label for the record range. First throws if the strip has no toggle button.
        var actionbtn = _rgCasesPagingElement.ButtonsStripElement.Items.ToList().OfType<CommandBarToggleButton>().ToList().First();
        actionbtn.Enabled = false;
        var actionbtnFont = actionbtn.Font;
        if (actionbtn != null && rgCases.Rows.Count > 0)
        {
          // The range starts at (PageNumber-1)*RowsPerPage+1. For example, page 3 with 10 rows per
          // page and 7 rows shown reads 21 to 27 of TotalRows.
          if (PageNumber > 1 && PageNumber != null && rgCases.Rows.Count > 0)
          {
            actionbtn.Text = string.Format(_T("m_currentRecords"), (((PageNumber - 1) * RowsPerPage) + 1),
              (((PageNumber - 1) * RowsPerPage) + rgCases.Rows.Count), TotalRows);
          }
          else
          {
            if (PageNumber == 1 && PageNumber != null)
            {
              // On page 1 the range ends at the number of rows shown, so 10 rows gives 1 to 10 of
              // TotalRows.
              actionbtn.Text = string.Format(_T("m_currentRecords"), 1,
            (PageNumber * rgCases.Rows.Count), TotalRows);
            }
            else
            {
              // Reached when PageNumber is null or below 1, and it shows 0, 0, 0.
              actionbtn.Text = string.Format(_T("m_currentRecords"), 0, 0, 0);
            }
          }
          
          
        }

        _rgCasesPagingElement.NumberOfPagesLabel.Invalidate();


        // CellPaint and CellFormatting are detached before being attached on each fill, so only
        // one subscription is kept.
        rgCases.CellPaint -= rgCases_CellPaint;
        rgCases.CellFormatting -= rgCases_CellFormatting;
        rgCases.CellPaint += rgCases_CellPaint;
        rgCases.CellFormatting += rgCases_CellFormatting;

        rgCases.Invalidate();
      }
    }

    /// <summary>
    /// Fills outstanding cases grid
    /// </summary>
    public void FillOutstandingCasesGrid()
    {
      rgMyOutstandingCases.AutoGenerateColumns = false;

      // A null or empty table binds an empty table and still draws the chart with an empty table,
      // so the chart is cleared instead of keeping old series.
      if (OutstandingCasesTable == null || OutstandingCasesTable.Rows.Count == 0)
      {
        rgMyOutstandingCases.DataSource = new DataTable();
        rgMyOutstandingCases.TableElement.Text = _T("m_NoOutstanding");
        // The null-coalescing guard stops a null table from reaching the chart code.
        CaseManagementGraph.DrawMyOutStandingCasesStackChartSeries(myOutstandingCasesChartView, OutstandingCasesTable ?? new DataTable());
      }
      else
      {
        rgMyOutstandingCases.TableElement.Text = string.Empty;
        List<string> decryptColumns = new List<string> { "m_casetitle" };
        // The grid and the stack chart both use the same table returned for the m_casetitle
        // column.
        DataTable decryptTable = CmCommon.DecryptBase64Elements(OutstandingCasesTable, decryptColumns);
        rgMyOutstandingCases.DataSource = decryptTable ?? new DataTable();
        CaseManagementGraph.DrawMyOutStandingCasesStackChartSeries(myOutstandingCasesChartView, decryptTable ?? new DataTable());
        rgMyOutstandingCases.Refresh();
        rgMyOutstandingCases.Invalidate();
      }
    }

    /// <summary>
    /// Fills Cases Status DropDown List with Cases Status(New, Reopen, Closed, Aborted, All). Cases Status list in Cases tab is different than 
    /// the one in Outstanding Cases tab
    /// </summary>
    public void FillStatus()
    {
      // Clearing before the empty check means a null or empty StateList leaves the status list
      // empty, not stale.
      checkedListBoxStatus.Items.Clear();

      if (StateList == null || !StateList.Any())
      {
        return;
      }

      checkedListBoxStatus.Items.Clear();
      int maxWidth = 0;
      foreach (CaseMgmtStateFilter state in StateList)
      {
        var li = new ListItem(_T(CaseManagementCommon.GetEnumDescription(state)), state.ToString());
        // Each width is measured with the list's own font, and the widest becomes maxWidth,
        // including states that the check below leaves out.
        int len = TextRenderer.MeasureText(_T(CaseManagementCommon.GetEnumDescription(state)), checkedListBoxStatus.Font).Width;
        maxWidth = maxWidth > len ? maxWidth : len;
        // The state name in upper case is compared with the REopened and NEW enum names, and only
        // states that match neither are added.
        if (!state.ToString().ToUpper().Equals(CaseMgmtStateFilter.REopened.ToString()) &&
            !state.ToString().ToUpper().Equals(CaseMgmtStateFilter.NEW.ToString()))
        {
          checkedListBoxStatus.Items.Add(li);
        }
      }

      if (checkedListBoxStatus.Items.Count > 0)
      {
        // The column width is the widest text plus 20, so a widest text of 60 pixels gives 80.
        checkedListBoxStatus.ColumnWidth = maxWidth + 20;
      }

      checkedListBoxStatus.Invalidate();
    }

    /// <summary>
    /// Fills Unassigned Cases grid
    /// </summary>
    public void FillUnassignedCasesGrid()
    {
      rgUnassignedEntries.AutoGenerateColumns = false;
      // An empty unassigned table clears the data source and pie chart and sets the no-data text.
      if (UnassignedCasesTable == null || UnassignedCasesTable.Rows.Count == 0)
      {
        rgUnassignedEntries.DataSource = new DataTable();
        unassignedCasesChartView.Series.Clear();
        rgUnassignedEntries.TableElement.Text = _T("m_NoUnassigned");
      }
      else
      {
        // Clone copies only the schema, and the rows are rebuilt one by one so that the
        // m_new_reopen column can be rewritten.
        var newTable = UnassignedCasesTable.Clone();

        foreach (DataRow rwIt in UnassignedCasesTable.Rows)
        {
          var r = newTable.NewRow();
          foreach (DataColumn col in UnassignedCasesTable.Columns)
          {
            if (col.ColumnName.Equals("m_new_reopen"))
            {
              // The value "m_new" becomes the translated m_new text, and any other value,
              // including DBNull, becomes the translated m_reopen text.
              r[col.ColumnName] = rwIt[col.ColumnName].ToString().Equals("m_new") ? _T("m_new") : _T("m_reopen");
            }
            else
            {
              r[col.ColumnName] = rwIt[col.ColumnName];
            }
          }

          newTable.Rows.Add(r);
        }

        // The property is replaced with the rewritten copy, so later readers of
        // UnassignedCasesTable see the translated labels.
        UnassignedCasesTable = new DataTable();
        UnassignedCasesTable = newTable.Copy();
        List<string> decryptColumns = new List<string> { "m_casetitle" };
        // Only m_casetitle is passed to CmCommon.DecryptBase64Elements, and the grid and pie chart
        // both use the result.
        DataTable decryptTable = CmCommon.DecryptBase64Elements(UnassignedCasesTable, decryptColumns);

        rgUnassignedEntries.DataSource = decryptTable ?? new DataTable();

        rgUnassignedEntries.DataSource = decryptTable ?? new DataTable();

       
        // The pie chart is redrawn only when rows exist. In the empty branch its series are
        // cleared instead.
        if (UnassignedCasesTable != null && UnassignedCasesTable.Rows.Count > 0)
        {
          CaseManagementGraph.DrawUnassignedCasesPieChartSeries(unassignedCasesChartView, decryptTable ?? new DataTable());
        }

        // The unassigned grid shares the search grid's cell-paint handler. It is detached and
        // attached again on every fill.
        rgUnassignedEntries.CellPaint -= rgCases_CellPaint;
        rgUnassignedEntries.CellPaint += rgCases_CellPaint;
      }
    }
    #endregion Public Methods

    #region Private Methods
    /// <summary>
    /// Method that gets the digit of the currently pressed key.
    /// </summary>
    /// <param name="keyValue">key value.</param>
    /// <returns>digit between 0 and 9, or -1 if the key is not a digit key.</returns>
    public int GetKeyValue(int keyValue)
    {
      // Digit keys on the main row map by their offset from D0, so Keys.D7 gives 7.
      if (keyValue >= (int)Keys.D0 && keyValue <= (int)Keys.D9)
      {
        return keyValue - (int)Keys.D0;
      }

      // Numeric keypad keys map the same way, so NumPad3 gives 3.
      if (keyValue >= (int)Keys.NumPad0 && keyValue <= (int)Keys.NumPad9)
      {
        return keyValue - (int)Keys.NumPad0;
      }

      // Any other key, such as Keys.A, gives -1, so callers can tell that no digit was pressed.
      return -1;
    }

    /// <summary>
    /// Calls controller Load method for the homepage view
    /// </summary>
    public void LoadView()
    {
      // The controller loads first, and the texts are translated afterwards.
      _caseManagementCtrl.Load();
      this.Translate();
    }

    /// <summary>
    /// Calls controller Reload method for the homepage view
    /// </summary>
    public void ReloadView()
    {
      _caseManagementCtrl.Reload();
      this.Translate();
    }

    public void RefreshComponents()
    {
      // FillData runs before InitializeHomeComponents, so the controls already have their data
      // when that step runs.
      FillData();
      InitializeHomeComponents();
    }

    /// <summary>
    /// Reset refresh home window to default filter and sorting.
    /// </summary>
    public void RefreshHomePageWindow()
    {
      // After the filter is taken from the search fields, paging goes back to the first page with
      // 10 rows per page.
      SetFilterFromSearchFields(false);
      PageNumber = 1;
      RowsPerPage = 10;
    }

    /// <summary>
    /// Fills Filters DropDown List with Filters
    /// </summary>
    public void ReloadFilters()
    {
      // The handler is detached while items are cleared and selected, so the rebuild does not fire
      // radDropDownListFilter_SelectedIndexChanged. It is attached again at the end.
      radDropDownListFilter.SelectedIndexChanged -= radDropDownListFilter_SelectedIndexChanged;
      radDropDownListFilter.Items.Clear();
      // Populate the drop-down list with the filters fetched from DB
      List<CaseMgmtFilter> filters = FilterList ?? new List<CaseMgmtFilter>();
      // Add a Default filter
      var defaultFilter = new CaseMgmtFilter { ApplyDefaultFilter = true };
      // When FilterList is not null, filters is that same list, so adding the default filter here
      // also appends it to FilterList.
      if (!radDropDownListFilter.Items.Contains(_defaultOutstandingCasesFilter.FilterName))
      {
        filters.Add(_defaultOutstandingCasesFilter);
        radDropDownListFilter.Text = defaultFilter.FilterName;
      }

      // Each filter becomes an item with the filter name as text and the filter object as value.
      foreach (CaseMgmtFilter filter in filters)
      {
        var newItem = new RadListDataItem {Text = filter.FilterName, Value = filter};
        if (!radDropDownListFilter.Items.Contains(filter.FilterName))
        {
          radDropDownListFilter.Items.Add(newItem);
        }
      }
      
      
      // If no filter criteria are provided, set Outstanding Cases filter
      CaseMgmtFilter filterToSet = null;
      // When CmFilter is null or has no name, the default outstanding-cases filter is selected by
      // exact name and applied.
      if (CmFilter == null || string.IsNullOrEmpty(CmFilter.FilterName))
      {
        radDropDownListFilter.SelectedIndex = radDropDownListFilter.DropDownListElement.FindStringExact(_defaultOutstandingCasesFilter.FilterName);
        filterToSet = _defaultOutstandingCasesFilter;
      }
      // If filter criteria are provided, set filter fields from the filter criteria
      else if (CmFilter != null)
      {
        // Otherwise the item whose text exactly matches CmFilter's name is selected.
        // FindStringExact returns -1 if there is no match.
        radDropDownListFilter.SelectedIndex = radDropDownListFilter.DropDownListElement.FindStringExact(CmFilter.FilterName);
        filterToSet = CmFilter;
      }

      // The chosen filter is passed to SetFilterValues while the handler is still detached.
      SetFilterValues(filterToSet);
      radDropDownListFilter.SelectedIndexChanged += radDropDownListFilter_SelectedIndexChanged;
    }
    #endregion Private Methods

    #region ICmHomeView Members
    public bool ApplyDefaultFilter { get; set; }

    public List<CmUserInfo> AssigneesUserList { get; set; }

    public CmCase Case { get; set; }

    public int? Caseid { get; set; }

    public DataTable CasesTable { get; set; }

    public CaseMgmtFilter CmFilter { get; set; }

    public List<CmUserInfo> CreatorsUserList { get; set; }

    public List<CaseMgmtFilter> FilterList { get; set; }

    public DataTable OutstandingCasesTable { get; set; }

    /// <summary>
    /// PageNumber is nullable: FillMainCasesGrid sets it to 0 for an empty result, and
    /// RefreshHomePageWindow resets it to 1.
    /// </summary>
    public int? PageNumber { get; set; }

    public int? RowsPerPage { get; set; }

    public List<CaseMgmtStateFilter> StateList { get; set; }

    public int? TotalPages { get; set; }

    public int? TotalRows { get; set; }

    public DataTable UnassignedCasesTable { get; set; }
    public List<CmUserInfo> UpdatedByUserList { get; set; }
    public List<CaseMgmtActionType> ActionList { get; set; }

    #endregion
    #endregion Methods

  }

  #endregion Class CaseManagementHomepageView
}
