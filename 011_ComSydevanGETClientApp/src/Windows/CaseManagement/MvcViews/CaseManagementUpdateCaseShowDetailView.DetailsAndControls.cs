/*
 * Loads one case into its detail window and handles the window's buttons, grid clicks and text-box
 * focus. FillDetails asks the controller for the case details, then copies CmCaseDetail into the
 * text boxes, shows the black/white indicator, rebuilds the history grid and fills up to two
 * state-action buttons from NextStateActions. LoadHistory turns AddLink rows into underlined cells
 * whose Tag holds the link and its description, and gridView_CellClick reads that Tag back to open
 * the link dialog. The add-link and add-comment handlers store a CaseLink or CaseComment on the
 * view before calling the controller. SetController must run before any fill or refresh, since
 * those methods call through _caseManagementController.
 */
namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
	using Com.Sydevan.GET.ClientApp.Windows.Abstract;
	using System;
	using System.Data;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
	using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
	using Com.Sydevan.GET.BusinessLayer.Helpers;
	using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
	using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Controllers;
	using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.CustomControls;
	using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews;
	using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Common;
	using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
	using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcControllers;
	using Com.Sydevan.GET.ClientComponents.CmCaseManagement;
	using Com.Sydevan.GET.ConfigurationLayer;
	using Telerik.WinControls.UI;

	/// <summary>
	/// Case Management Update Case.
	/// </summary>
	public partial class CaseManagementUpdateCaseShowDetailView : GETEntityWindow, ICmUpdateCaseDetailsView, ICmView
	{
		/// <summary>
		/// Fills Assign Buttons.
		/// </summary>
		public void FillAssignButtons()
		{
			// Reset Controls Visibility
			this.rbCase01.Visible = false;
			// Both buttons are hidden first, so a button whose action no longer exists stays
			// hidden after a refresh.
			this.rbCase02.Visible = false;

			// With state actions disabled, or with a null or empty NextStateActions, both buttons
			// stay hidden.
			if (this.AreStateActionsEnabled)
			{
				if (this.NextStateActions != null && this.NextStateActions.Any())
				{
					if (this.NextStateActions.Count >= 1)
					{
						// The button's text is the translation of "m_" plus the lowercased action
						// name, and the tooltip puts that same text into the m_custActToolTip
						// format.
						this.rbCase01.Visible = true;
						////// Fill Texts
						this.rbCase01.Text = this._T("m_" + this.NextStateActions[0].Action.Name.ToLower());

						////// Fill Tooltips
						this.rbCase01.SetToolTip(string.Format(this._T("m_custActToolTip"), this._T("m_" + this.NextStateActions[0].Action.Name.ToLower())));

						////// Set Tags
						this.rbCase01.Tag = this.NextStateActions[0];

						////// Set Events
						this.rbCase01.Click -= this.rbCase01_Click;
						// The handler is removed before it is added because FillDetails calls this
						// method on every refresh, and a bare += would make one click fire the
						// handler several times.
						this.rbCase01.Click += this.rbCase01_Click;
					}

					// The second button is filled only when there are exactly two actions. With
					// three or more actions only rbCase01 is shown.
					if (this.NextStateActions.Count == 2)
					{
						this.rbCase02.Visible = true;
						////// Fill Texts
						this.rbCase02.Text = this._T("m_" + this.NextStateActions[1].Action.Name.ToLower());

						////// Fill Tooltips
						this.rbCase02.SetToolTip(string.Format(this._T("m_custActToolTip"), this._T("m_" + this.NextStateActions[1].Action.Name.ToLower())));

						////// Set Tags
						this.rbCase02.Tag = this.NextStateActions[1];

						////// Set Events
						this.rbCase02.Click -= this.rbCase02_Click;
						this.rbCase02.Click += this.rbCase02_Click;
					}
				}
			}
		}

		/// <summary>
		/// Refreshes Case Details Information.
		/// </summary>
		public void RefreshDetails()
		{
			// FillDetails already fills the buttons from the raw NextStateActions. The line below
			// then replaces a null or empty list with a new empty list, so later readers of
			// NextStateActions never get null.
			this.FillDetails();
			this.NextStateActions = this.CmCaseDetail != null && this.CmCaseDetail.LatestCaseChange != null && this.CmCaseDetail.LatestCaseChange.NextStateActions != null && this.CmCaseDetail.LatestCaseChange.NextStateActions.Any() ? this.CmCaseDetail.LatestCaseChange.NextStateActions : new List<CmStateAction>();
		}

		/// <summary>
		/// Fills Case Details Information.
		/// </summary>
		public void FillDetails()
		{
			// CmCaseDetail is read only after this call, so the controller's load must come first.
			this._caseManagementController.GetCaseDetails();

			if (this.CmCaseDetail != null)
			{
				// The title and the description are stored Base64-encoded and are decoded before
				// they are displayed.
				this.txtCaseTitle.Text = this.CmCaseDetail.LatestCaseInfo.CaseInfoTitle.DecodeFromBase64String();
				this.textCaseType.Text = this.CmCaseDetail.CaseBoTypeName;

				// CreateSpecificCulture returns a new culture that is not read-only. That is why
				// its NumberFormat can be replaced below without touching any shared culture
				// object.
				System.Globalization.CultureInfo myCI = System.Globalization.CultureInfo.CreateSpecificCulture("fr-FR");

				if (this.CmCaseDetail.TargetBoEntity != null)
				{
					// The target name is written only when the case has a non-empty description.
					// Otherwise txtTargetName keeps its earlier text.
					if (this.CmCaseDetail.LatestCaseInfo != null && !string.IsNullOrEmpty(this.CmCaseDetail.LatestCaseInfo.CaseInfoDescription))
					{
						this.txtTargetName.Text = this.CmCaseDetail.TargetBoEntity.Name;
					}

					// A "Project" target is priced from its ProjectCost property. Any other target
					// type uses ContractAmount.
					string targetBoElement = this.CmCaseDetail.TargetBOType.Equals("Project") ? "ProjectCost" : "ContractAmount";
					decimal targetAmount = 0;
					// A fresh NumberFormatInfo, with comma decimals, dot grouping and a trailing
					// euro sign (positive pattern 3 is number, space, symbol), replaces the fr-FR
					// number format. For example, 1234.5 formats as "1.234,50 €".
					myCI.NumberFormat = new System.Globalization.NumberFormatInfo();
					myCI.NumberFormat.CurrencyDecimalSeparator = ",";
					myCI.NumberFormat.CurrencyGroupSeparator = ".";
					myCI.NumberFormat.NumberGroupSeparator = ".";
					myCI.NumberFormat.NumberDecimalSeparator = ",";
					myCI.NumberFormat.CurrencySymbol = "€";
					myCI.NumberFormat.CurrencyPositivePattern = 3;
					myCI.NumberFormat.CurrencyNegativePattern = 3;
					if (this.CmCaseDetail.TargetBoEntity != null
						&& this.CmCaseDetail.TargetBoEntity.Properties.Any()
						&& this.CmCaseDetail.TargetBoEntity.Properties.ContainsKey(targetBoElement)
						&& this.CmCaseDetail.TargetBoEntity.Properties[targetBoElement] != null)
					{
						// The property value is parsed as a string under the current thread
						// culture. A value that is not a number there throws a FormatException.
						targetAmount = decimal.Parse(this.CmCaseDetail.TargetBoEntity.Properties[targetBoElement].ToString());
						this.txtCaseAmount.Text = targetAmount.ToString("c", myCI);
					}
					else
					{
						// When the amount property is missing or null, a fixed placeholder is
						// shown instead of a formatted zero.
						this.txtCaseAmount.Text = "-,-- €";
					}
				}

				if (this.CmCaseDetail.LatestCaseInfo != null && !string.IsNullOrEmpty(this.CmCaseDetail.LatestCaseInfo.CaseInfoDescription))
				{
					this.txtDescription.Text = this.CmCaseDetail.LatestCaseInfo.CaseInfoDescription.DecodeFromBase64String();
				}

				// The target id is filled only for a saved target (ID above zero) that has
				// properties. The case type, compared without case, picks ProjectID or ContractID;
				// for any other type txtTargetId is left unchanged.
				if (this.CmCaseDetail.TargetBoEntity != null && this.CmCaseDetail.TargetBoEntity.ID > 0 && this.CmCaseDetail.TargetBoEntity.AsEntity.Properties != null && this.CmCaseDetail.TargetBoEntity.AsEntity.Properties.Any())
				{
					if (this.CmCaseDetail.CaseBoTypeName.ToLower().Equals("project") && this.CmCaseDetail.TargetBoEntity.AsEntity.Properties.ContainsKey("ProjectID"))
					{
						this.txtTargetId.Text = this.CmCaseDetail.TargetBoEntity.AsEntity.Properties["ProjectID"].ToString();
					}
					else
					{
						if (this.CmCaseDetail.CaseBoTypeName.ToLower().Equals("contract") && this.CmCaseDetail.TargetBoEntity.AsEntity.Properties.ContainsKey("ContractID"))
						{
							this.txtTargetId.Text = this.CmCaseDetail.TargetBoEntity.AsEntity.Properties["ContractID"].ToString();
						}
					}
				}

				// The status text is the translation key "m_" plus the lowercased name of the
				// current state.
				this.txtCaseStatus.Text = this._T("m_" + this.CmCaseDetail.LatestCaseChange.StateAction.CurrentState.Name.ToLower());

				// The indicator only applies to the Black state, compared without case. It appears
				// only when the latest list mode parses, ignoring case, to a CmStatusEnum other
				// than None. If the state is Black but the mode is empty or does not parse,
				// lblBwInd keeps its previous Tag and visibility.
				if (this.CmCaseDetail.LatestCaseChange.StateAction.CurrentState.Name.ToLower().Equals(CmStatusEnum.Black.ToString().ToLower()))
				{
					//// If Selected State Action is one Black/White state action then Show Black/White
					if (this.CmCaseDetail.LatestCaseChange != null && this.CmCaseDetail.LatestBlackWhiteListedCase != null && !string.IsNullOrEmpty(this.CmCaseDetail.LatestBlackWhiteListedCase.Mode))
					{
						var auxIndicator = new CmStatusEnum();
						if (this.CmCaseDetail.LatestCaseChange.StateAction.CurrentState.Name.ToString().ToLower().Equals(CmStatusEnum.Black.ToString().ToLower()) && Enum.TryParse(this.CmCaseDetail.LatestBlackWhiteListedCase.Mode, true, out auxIndicator))
						{
							if (auxIndicator != CmStatusEnum.None)
							{
								// The indicator label's Tag carries the mode name, which
								// PaintBlackWhiteListIndicator reads when drawing the label.
								this.lblBwInd.Tag = auxIndicator.ToString();
								this.PaintBlackWhiteListIndicator(this.lblBwInd);
								this.lblBwInd.Visible = true;
							}
						}
					}
				}
				else
				{
					// Leaving the Black state clears the Tag and hides the indicator.
					this.lblBwInd.Tag = string.Empty;
					this.lblBwInd.Visible = false;
				}

				// The dates are shown in local time using the fr-FR date pattern. The
				// number-format change above does not affect date output. Value requires both
				// dates to be set, or an InvalidOperationException is thrown.
				this.txtCreateDate.Text = this.CmCaseDetail.CreatedDate.Value.LocalDateTime.ToString(myCI);
				this.txtUpdateDate.Text = this.CmCaseDetail.ModifiedDate.Value.LocalDateTime.ToString(myCI);

				this.txtCreatedBy.Text = this.CmCaseDetail.CreatedByFullName;

				this.txtUpdatedBy.Text = this.CmCaseDetail.ModifiedByFullName;

				// Shows an empty string unless there is a latest change with an assigned user and
				// a non-empty full name.
				this.txtAssignedTo.Text = this.CmCaseDetail.LatestCaseChange != null && this.CmCaseDetail.LatestCaseChange.AssignedUser != null && !string.IsNullOrEmpty(this.CmCaseDetail.LatestCaseChange.AssignedUserFullName) ? this.CmCaseDetail.LatestCaseChange.AssignedUserFullName : string.Empty;

				// This may store null. FillAssignButtons, called below, treats null as "no
				// actions".
				this.NextStateActions = this.CmCaseDetail.LatestCaseChange.NextStateActions;

				// History is rebuilt before the buttons are filled, so each refresh redraws both
				// from the same CmCaseDetail.
				this.LoadHistory();
				this.FillAssignButtons();
			}
		}

		/// <summary>
		/// Sets User Security Matrix Access.
		/// </summary>
		public void SetUserSecurityAccess()
		{
			// Applies the attribute-based security rules to this window for the current case.
			CmControlSecurity.SetSecurityBaseOnAttribute(this, this.CaseId, null, new List<int>());
		}

		/// <summary>
		/// Loads History Information.
		/// </summary>
		public void LoadHistory()
		{
			this.rgHistory.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
			// An empty DataTable is bound rather than null, so the grid always has a source and
			// RowCount becomes 0 when there is no history.
			this.rgHistory.DataSource = this.CaseElementsDetailsTable != null && this.CaseElementsDetailsTable.Rows.Count > 0 ? this.CaseElementsDetailsTable : new DataTable();

			if (this.rgHistory.RowCount == 0)
			{
				////// No data, no history link yet.
				this.rgHistory.TableElement.Text = this._T("m_NoHistoryDetails");
				// Returning here skips all column setup, because a bound empty DataTable has none
				// of the named columns.
				return;
			}

			if (this.CaseElementsDetailsTable != null && this.rgHistory.Columns.Count > 0)
			{
				// The id and reference columns are hidden by their raw names. The visible columns
				// are then looked up by translated header, so the table's column names must match
				// the _T translations.
				this.rgHistory.Columns["m_principal_ref_table_id"].IsVisible = false;
				this.rgHistory.Columns["m_mod_ref_id"].IsVisible = false;
				this.rgHistory.Columns["m_case_id"].IsVisible = false;
				this.rgHistory.Columns["m_user_id"].IsVisible = false;
				this.rgHistory.Columns["m_ref_table"].IsVisible = false;
				this.rgHistory.Columns["m_action_id"].IsVisible = false;

				this.rgHistory.Columns[this._T("m_case_comment_link_state_date")].SetDisplayDateTimeFormat();
				this.rgHistory.Columns[this._T("m_case_comment_link_state_date")].HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
				this.rgHistory.Columns[this._T("m_case_comment_link_state_date")].TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
				this.rgHistory.Columns[this._T("m_user_full_name")].HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
				this.rgHistory.Columns[this._T("m_user_full_name")].TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
				this.rgHistory.Columns[this._T("m_action")].HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
				this.rgHistory.Columns[this._T("m_action")].TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
				this.rgHistory.Columns[this._T("m_details")].HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
				this.rgHistory.Columns[this._T("m_details")].TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			}

			if (this.rgHistory.RowCount > 0 && this.rgHistory.ColumnCount > 0)
			{
				// Redrawing is suspended while the loop restyles cells.
				this.rgHistory.TableElement.BeginUpdate();
				for (int rowIndex = 0; rowIndex < this.rgHistory.RowCount; rowIndex++)
				{
					for (int columnIndex = 0; columnIndex < this.rgHistory.ColumnCount; columnIndex++)
					{
						// Every cell of every row is compared with the translated AddLink
						// description. ToString is called on each value, so every cell is expected
						// to hold a non-null value.
						if (this.rgHistory.Rows[rowIndex].Cells[columnIndex].Value.ToString().Equals(this._T(CmCommon.GetEnumDescription(CmStatusChangeActionEnum.AddLink))))
						{
							// The details text is URL-unescaped first, so an encoded "%7C" also
							// works as the separator.
							string request = Uri.UnescapeDataString(this.rgHistory.Rows[rowIndex].Cells[this._T("m_details")].Value.ToString());
							if (request.Contains("|"))
							{
								string[] detailsArray = request.Split('|');
								// Only a value with exactly one '|' is turned into a link. For
								// example, "text|note" shows "text" while the Tag keeps both
								// parts. Values with no '|' or with more than one are left as
								// plain text.
								if (detailsArray.Length == 2)
								{
									GridViewCellInfo cell = this.rgHistory.Rows[rowIndex].Cells[this._T("m_details")];
									cell.BeginEdit();
									// The Tag keeps the full two-part array, which
									// gridView_CellClick later reads to open the link dialog.
									cell.Tag = detailsArray;
									cell.Value = detailsArray[0];
									cell.Style.Font = new System.Drawing.Font(this.rgHistory.Font, FontStyle.Underline);
									cell.Style.ForeColor = Color.Blue;
									cell.EndEdit();
								}
							}
						}
					}

					this.rgHistory.TableElement.EndUpdate();
				}
				// The user, date and action columns get fixed pixel widths, and the details column
				// is sized from the grid width.
				this.rgHistory.Columns[this._T("m_user_full_name")].Width = 100;
				this.rgHistory.Columns[this._T("m_case_comment_link_state_date")].Width = 105;
				this.rgHistory.Columns[this._T("m_action")].Width = 140;
				this.rgHistory.Columns[this._T("m_details")].Width = this.rgHistory.Width - (this.rgHistory.Columns[this._T("m_case_comment_link_state_date")].Width + this.rgHistory.Columns[this._T("m_case_comment_link_state_date")].Width + this.rgHistory.Columns[this._T("m_details")].Width);
			}

			if (this.rgHistory.Columns != null && this.rgHistory.ColumnCount > 0 && this.rgHistory.RowCount == 0)
			{
				this.rgHistory.Columns[this._T("m_user_full_name")].Width = 100;
				this.rgHistory.Columns[this._T("m_case_comment_link_state_date")].Width = 105;
				this.rgHistory.Columns[this._T("m_action")].Width = 140;
				this.rgHistory.Columns[this._T("m_details")].Width = this.rgHistory.Width - (this.rgHistory.Columns[this._T("m_case_comment_link_state_date")].Width + this.rgHistory.Columns[this._T("m_case_comment_link_state_date")].Width + this.rgHistory.Columns[this._T("m_details")].Width);
			}

			if (this.rgHistory.DataSource != null && this.CaseElementsDetailsTable.Rows.Count > 0)
			{
				// The first row is made current so the grid opens with a selected row.
				this.rgHistory.Rows[0].IsCurrent = true;
			}
		}

		/// <summary>
		/// Initialize RiskEvolutionGridDefaultValues.
		/// </summary>
		private void InitializeDefaultValuesForRiskEvolutionGrid()
		{
			// Each call to Columns.Add takes a name, a translated header and a field name that
			// match the keys. The nine columns give an empty grid its headings when no risk data
			// exists.
			this.rgRiskEvolution.Columns.Add("m_riskEvolution", this._T("m_riskEvolution"), "m_riskEvolution");
			this.rgRiskEvolution.Columns.Add("m_overall", this._T("m_overall"), "m_overall");
			this.rgRiskEvolution.Columns.Add("m_procurement", this._T("m_procurement"), "m_procurement");
			this.rgRiskEvolution.Columns.Add("m_contractMgt", this._T("m_contractMgt"), "m_contractMgt");
			this.rgRiskEvolution.Columns.Add("m_elegibility", this._T("m_elegibility"), "m_elegibility");
			this.rgRiskEvolution.Columns.Add("m_performance", this._T("m_performance"), "m_performance");
			this.rgRiskEvolution.Columns.Add("m_concentration", this._T("m_concentration"), "m_concentration");
			this.rgRiskEvolution.Columns.Add("m_other", this._T("m_other"), "m_other");
			this.rgRiskEvolution.Columns.Add("m_reputationAndFraud", this._T("m_reputationAndFraud"), "m_reputationAndFraud");
			// An empty DataTable is bound so the grid shows the placeholder text rather than
			// having no source.
			this.rgRiskEvolution.DataSource = new DataTable("RiskEvolution");
			this.rgRiskEvolution.TableElement.Text = this._T("m_NoHistoryDetails");
			this.rgRiskEvolution.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
			this.rgRiskEvolution.AutoSizeRows = true;
			// Passes null as the first argument, so only the four content-alignment settings are
			// applied, each set to MiddleCenter.
			this.rgRiskEvolution.SetDataGridViewContentAlignment(
				null,
				System.Drawing.ContentAlignment.MiddleCenter,
				System.Drawing.ContentAlignment.MiddleCenter,
				System.Drawing.ContentAlignment.MiddleCenter,
				System.Drawing.ContentAlignment.MiddleCenter);
		}

		/// <summary>
		/// Loads RiskEvolution Information.
		/// </summary>
		public void LoadRiskEvolution()
		{
			// A null table means no risk data was loaded. The grid is then built with default
			// empty columns and nothing else is done.
			if (this.CaseEntityRiskEvolutionTable == null)
			{
				this.InitializeDefaultValuesForRiskEvolutionGrid();
				return;
			}

			var invisibleColumns = new List<string>() { "boEntityId", "boEntityType", "caseId" };
			this.rgRiskEvolution.DataSource = this.CaseEntityRiskEvolutionTable;
			this.rgRiskEvolution.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
			foreach (var column in this.rgRiskEvolution.Columns)
			{
				// The three key columns are hidden from both the grid and its column chooser, so a
				// user cannot bring them back. Every other column is shown without text wrapping.
				var visible = !invisibleColumns.Contains(column.Name);
				GridViewDataColumn col = this.rgRiskEvolution.Columns[column.Name];
				col.IsVisible = visible;
				col.VisibleInColumnChooser = visible;
				col.WrapText = false;
			}

			// An empty table still keeps its columns but shows m_no_riskEvolution. The placeholder
			// is cleared once rows exist.
			if (this.CaseEntityRiskEvolutionTable.Rows.Count == 0)
			{
				////// No data, no history link yet.
				this.rgRiskEvolution.TableElement.Text = this._T("m_no_riskEvolution");
			}
			else
			{
				this.rgRiskEvolution.TableElement.Text = string.Empty;
			}
		}

		/// <summary>
		/// Refreshes Component Information.
		/// </summary>
		public void RefreshComponent()
		{
			// The state-action security runs first, before the details and buttons are refilled.
			this._caseManagementController.SetStateActionsSecurityAccess();
			this.FillDetails();

			this.LoadHistory();
		}

		/// <summary>
		/// Resets TextBox Values.
		/// </summary>
		public void ResetTextbox()
		{
			// Only these nine boxes are cleared. The target name, amount and assigned-to boxes
			// keep their text.
			this.txtCaseTitle.Text = "";
			this.txtDescription.Text = "";
			this.textCaseType.Text = "";
			this.txtTargetId.Text = "";
			this.txtCaseStatus.Text = "";
			this.txtCreateDate.Text = "";
			this.txtUpdateDate.Text = "";
			this.txtCreatedBy.Text = "";
			this.txtUpdatedBy.Text = "";
		}

		/// <summary>
		/// Sets the controller to be used in this MVC implementation.
		/// </summary>
		/// <param name="caseManagementUpdateCaseDetailsController">The case management update case details controller.</param>
		public void SetController(CaseManagementUpdateCaseDetailsController caseManagementUpdateCaseDetailsController)
		{
			// The view keeps this controller and calls it for every load and save. It must be set
			// before FillDetails, AddLink or AddComment run.
			this._caseManagementController = caseManagementUpdateCaseDetailsController;
		}

		/// <summary>
		/// Handles State Controls Visibility.
		/// </summary>
		public void HandleStateControlsVisibility()
		{
		}

		/// <summary>
		/// Sets a Warning Message.
		/// </summary>
		/// <param name="warningLabel">Warning Label Key.</param>
		/// <param name="formattedWarningMessage">Warning Message to Format.</param>
		/// <returns>The operation result <see cref="DialogResult"/>.</returns>
		public DialogResult SetWarningMessage(string warningLabel, string formattedWarningMessage)
		{
			DialogResult result = DialogResult.None;
			// A null or empty key returns DialogResult.None without showing any message box.
			if (string.IsNullOrEmpty(warningLabel))
			{
				return result;
			}

			// The translated text is used as a format string, with the message in its {0} slot.
			// The message box result is returned to the caller.
			result = GETMessageBox.Show(string.Format(TranslationDictionary.TranslateKey(warningLabel), formattedWarningMessage), null, false).Result;
			return result;
		}
		#region Controls Events

		/// <summary>
		/// Event Fired When Add Link Button is Clicked.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		private void btnAddLink_Click(object sender, EventArgs e)
		{
			// Any pending description edit is offered for saving before the link dialog opens.
			this.AskForSaveCaseDescriptionChanges();

			if (this.CmCaseDetail != null)
			{
				CmPopUpController popUpController = new CmPopUpController();
				AddLinkView linkWindow = new AddLinkView();
				linkWindow.SetController(popUpController);
				var result = linkWindow.ShowDialog(this);
				// Nothing is added unless the dialog returns OK with both a link and a
				// description.
				if (result.Equals(DialogResult.OK) && !string.IsNullOrEmpty(linkWindow.Link) && !string.IsNullOrEmpty(linkWindow.LinkDescription))
				{
					// The link is stored on the view first because AddLink takes no arguments. The
					// title is the enum's name, not its translated description, and the date is in
					// UTC.
					this.CaseLink = new CmCaseLink
					{
						LinkDate = DateTimeOffset.UtcNow,
						CaseId = this.CmCaseDetail.CaseId,
						LinkTitle = CmStatusChangeActionEnum.AddLink.ToString(),
						Link = this.GenerateLinkXmlDetails("ChangeDetailLinkProperty", linkWindow.Link, linkWindow.LinkDescription)
					};

					this._caseManagementController.AddLink();
				}
			}
		}

		/// <summary>
		/// Event Fired When a cell in Case Management Grid is Clicked.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		private void gridView_CellClick(object sender, GridViewCellEventArgs e)
		{
			/////If Clicked row is invalid, return.
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
			{
				// Header clicks and other clicks with negative row or column indexes are ignored.
				return;
			}

			this.rgHistory.TableElement.GetCellElement(e.Row, e.Column);

			// Only AddLink rows react to clicks. In such a row, only the details cell carries the
			// string-array Tag. Clicks on other cells find a null Tag and do nothing.
			if (this.rgHistory.Rows[e.RowIndex].Cells[this._T("m_action")].Value.ToString().Equals(this._T(CmCommon.GetEnumDescription(CmStatusChangeActionEnum.AddLink))))
			{
				try
				{
					// A Tag that is not a string array makes this cast throw. The catch below then
					// shows the m_urlErr warning, as it does for any failure while opening the
					// dialog.
					string[] detailsArray = (string[])e.Row.Cells[e.ColumnIndex].Tag;
					if (e.Row.Cells[e.ColumnIndex].Tag != null && detailsArray != null && detailsArray.Length == 2)
					{
						CmPopUpController popUpController = new CmPopUpController();
						DisplayOpenLinkView linkWindow = new DisplayOpenLinkView(false);
						linkWindow.Link = detailsArray[0];
						linkWindow.LinkDescription = detailsArray[1];
						linkWindow.SetController(popUpController);
						linkWindow.ShowDialog(this);
					}
				}
				catch
				{
					this.SetWarningMessage("m_urlErr", string.Empty);
				}
			}
		}

		/// <summary>
		/// Event Fired When Close Button is Clicked.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Event Fired When Add Comment Button is Clicked.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		private void buttonAddComment_Click(object sender, EventArgs e)
		{
			// Any pending description edit is offered for saving before the comment box opens.
			this.AskForSaveCaseDescriptionChanges();

			if (this.CmCaseDetail != null)
			{
				string userComment;
				// The entered text is returned through userComment. A comment is created only for
				// OK with non-empty text.
				DialogResult result = CmTextInputBox.Show(this, this._T("m_cmaddcomment_title"), this._T("m_cmaddcomment"), null, 3000, false, out userComment, true, false);
				if (result == DialogResult.OK && !string.IsNullOrEmpty(userComment))
				{
					// The comment is stored on the view first because AddComment takes no
					// arguments. Its description is wrapped in comment XML.
					this.CaseComment = new CmCaseComment
					{
						CaseId = this.CmCaseDetail.CaseId,
						CommentTitle = CmStatusChangeActionEnum.AddComment.ToString(),
						CommentDescription = this.GenerateCommentXmlDetails("ChangeDetailCommentProperty", userComment)
					};

					this._caseManagementController.AddComment();
				}
			}
		}

		/// <summary>
		/// With activate true, this clears the box and sets normal text colour for typing. With
		/// activate false, it writes the default text in grey as a placeholder. The Text setter
		/// means the placeholder counts as real text for any code that reads it.
		/// </summary>
		private void EnableTextboxWatermark(Control src, bool activate, string defaulttext)
		{
			if (activate)
			{
				////// activate watermark
				src.Text = "";
				src.ForeColor = System.Drawing.SystemColors.WindowText;
				return;
			}
			else
			{
				////// deactivate watermark
				src.Text = defaulttext;
				src.ForeColor = System.Drawing.SystemColors.GrayText;
			}
		}

		/// <summary>
		/// Event Fired When Assign Case 1 Button is Clicked.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		private void rbCase01_Click(object sender, EventArgs e)
		{
			// The action name is read from CmCaseDetail's first next action, while the action
			// passed on is the one stored in the button's Tag by FillAssignButtons.
			string actionName = this.CmCaseDetail.LatestCaseChange.NextStateActions[0].Action.Name;
			bool result = this.rbCase01.Tag != null;
			if (result)
			{
				this.AssignActionsButton(actionName, this.rbCase01.Tag as CmStateAction);
			}
		}

		/// <summary>
		/// Event Fired When Assign Case 2 Button is Clicked.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		private void rbCase02_Click(object sender, EventArgs e)
		{
			// Same as the first button, using the second next action and rbCase02's Tag.
			string actionName = this.CmCaseDetail.LatestCaseChange.NextStateActions[1].Action.Name;
			bool result = this.rbCase02.Tag != null;
			if (result)
			{
				this.AssignActionsButton(actionName, this.rbCase02.Tag as CmStateAction);
			}
		}

		/// <summary>
		/// Refreshes CharLeftDescription Label.
		/// </summary>
		/// <param name="reset">Determines Reset.</param>
		private void RefreshCharLeftDescription(bool reset)
		{
			if (reset)
			{
				// A reset shows the full MaxLength, because a placeholder written into the box
				// must not count as typed text.
				this.lblRemainCharacters.Text = this._T("m_RemainingCharacteres") + ": " + this.txtDescription.MaxLength;
			}
			else
			{
				// The remaining count is MaxLength minus the current length. For example, a
				// MaxLength of 500 with 120 typed characters shows 380.
				int remainCharacter = this.txtDescription.MaxLength - this.txtDescription.TextLength;
				this.lblRemainCharacters.Text = this._T("m_RemainingCharacteres") + ": " + remainCharacter;
			}
		}

		/// <summary>
		/// Event Fired When txtCaseTitle Enters.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		private void txtCaseTitle_Enter(object sender, EventArgs e)
		{
			// The box is cleared on entry only when it still holds the placeholder text. Text the
			// user typed is kept.
			if (this.txtCaseTitle.Text == this._T("m_TitleFieldRequired"))
			{
				this.EnableTextboxWatermark(this.txtCaseTitle, true, this._T("m_TitleFieldRequired"));
			}
		}

		/// <summary>
		/// Event Fired When txtCaseTitle Leaves.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		private void txtCaseTitle_Leave(object sender, EventArgs e)
		{
			// An empty title gets the grey "required" placeholder back when focus leaves.
			if (this.txtCaseTitle.Text.Length == 0)
			{
				this.EnableTextboxWatermark(this.txtCaseTitle, false, this._T("m_TitleFieldRequired"));
			}
		}

		/// <summary>
		/// Event Fired When txtCaseDescription Enters.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		private void txtDescription_Enter(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Event Fired When txtCaseDescription Leaves.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		private void txtDescription_Leave(object sender, EventArgs e)
		{
			// An empty description gets its placeholder back, and the counter is reset so the
			// placeholder's length is not subtracted.
			if (this.txtDescription.Text.Length == 0)
			{
				this.EnableTextboxWatermark(this.txtDescription, false, this._T("m_DescriptionFieldRequired"));
				this.RefreshCharLeftDescription(true);
			}
		}
		#endregion
	}
}
