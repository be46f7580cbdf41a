/*
 * Shows the client's general, graph, search, export and update preferences in one settings panel
 * and writes user edits back to UserSettings. The constructor builds the controls, fills the
 * notifications combo from the NotificationsMode enum, and gates two check boxes on the contact
 * address and on a function right. On Load, RefreshContent copies UserSettings, server settings
 * and ClientSettings into the controls with events disabled, so loading does not write anything
 * back. After that, each change handler checks SkipEvents, stores the new value in UserSettings
 * and calls HasChanged. ClientSettings values appear only as label text or enabled state, and
 * nothing here writes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Com.BelroNex;
using Com.BelroNex.Elements;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.MessagingLayer;
using System.Drawing;
using Com.Sydevan.GET.BusinessLayer.Security;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Settings
{
	public sealed class WindowsSettingsPanel : SettingsPanel
	{
		/// <summary>
		/// Container that owns the tool tip and the ULabel headings created with it; Dispose
		/// releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox cbPreserveWindowPosAndSize;
		private System.Windows.Forms.CheckBox cbShowBasketAtStartup;
		private System.Windows.Forms.CheckBox cbConfirmBeforeExit;
		/// <summary>
		/// A Label despite its prefix: RefreshContent only sets its Enabled state to reflect
		/// ClientSettings.HierarchyGraphAggregationEnabled, and the user cannot change it.
		/// </summary>
		private System.Windows.Forms.Label cbEnableAggregation;
		private System.Windows.Forms.Label cbAggregateAround;
		private System.Windows.Forms.Label comboPasses;
		private System.Windows.Forms.CheckBox sendEmail;
		/// <summary>
		/// Read-only text showing ClientSettings.HierarchyGraphNodesThreshold; the other
		/// ud-prefixed labels show the affinity graph limits the same way.
		/// </summary>
		private System.Windows.Forms.Label udNodesThreshold;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label udPeopleJumps;
		private System.Windows.Forms.Label udLegalJumps;
		private System.Windows.Forms.Label udCompanyNodes;
		private System.Windows.Forms.Label udPeopleNodes;
		private System.Windows.Forms.CheckBox cbExpertSearch;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.CheckBox cbUseExternalBrowser;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.CheckBox cbShowIntroAtStartup;
		private System.Windows.Forms.CheckBox cbUseShellExecute;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		/// <summary>
		/// Label whose TextChanged event runs cbEnableAutoUpdate_CheckedChanged; its Enabled state
		/// mirrors UserSettings.EnableAutoUpdate.
		/// </summary>
		private System.Windows.Forms.Label cbEnableAutoUpdate;
		private System.Windows.Forms.Label lblLastPatch;
		private System.Windows.Forms.Label cbShowExceptionReports;
		private System.Windows.Forms.CheckBox cbShowTaskPaneAtStartup;
		private System.Windows.Forms.CheckBox cbShowCompanyNames;
		private System.Windows.Forms.Label label9;
		/// <summary>
		/// Drop-down list of ComboBoxElement entries whose Value holds a NotificationsMode.
		/// </summary>
		private System.Windows.Forms.ComboBox cbNotificationsMode;

		public WindowsSettingsPanel()
		{
			InitializeComponent();
			
			// Enum.GetNames returns names sorted by underlying value, so index 0 is the
			// lowest-valued mode. Each name is parsed back to its value and labelled through the
			// key m_notif_ plus the name; for example, a mode named X uses the key m_notif_X.
			foreach (string str in Enum.GetNames(typeof(UserSettings.NotificationsMode)))
			{
				UserSettings.NotificationsMode notificationMode = (UserSettings.NotificationsMode)Enum.Parse(typeof(UserSettings.NotificationsMode), str);
				ComboBoxElement comboBoxElement = new ComboBoxElement(GETUserControl._T(string.Format("m_notif_{0}", str)), notificationMode);
				this.cbNotificationsMode.Items.Add(comboBoxElement);
			}
			
			Translate();
			// Scale form  for hi-dpi monitors
			FormScaleHelper.ApplyScale(this, new SizeF(96f, 96f), AutoScaleMode.Dpi);
            // The alert check box starts disabled in the designer and becomes enabled only when
            // the user has a non-empty contact address.
            sendEmail.Enabled = !string.IsNullOrEmpty(Messaging.UserInfo.ContactAddress);
            cbExpertSearch.Enabled = Program.FnRights[EUFunctionsEnum.ExecuteExpertSearch, false];
        }

        private void FormLoad(object sender, EventArgs e)
		{
			// Controls are filled on Load rather than in the constructor, once the panel is about
			// to be shown.
			RefreshContent();
		}

		public override void RefreshContent(bool noEvent = false)
		{
			// Suppresses the change handlers while values are assigned. Without this, every
			// assignment below would write the same value back and call HasChanged. EnableEvents
			// at the end turns the handlers back on.
			DisableEvents();
			
			cbShowBasketAtStartup.Checked = UserSettings.ShowBasketAtStartup;
			cbConfirmBeforeExit.Checked = UserSettings.WarnBeforeExit;
			cbPreserveWindowPosAndSize.Checked = UserSettings.RememberWindowPosition;

            // Display the email registration value from server or local.
            if (Messaging.SupportsUserSettings)
            {
                // When the server keeps user settings, the
                // Notifications/RegisterAlertNotifications entry is shown, falling back to false
                // if it is absent. Otherwise the local value is shown. Edits go to
                // UserSettings.RegisterNotificationAlert in either case.
                var data = Messaging.SettingsData;
                sendEmail.Checked = data.GetValueOrDefault("Notifications", "RegisterAlertNotifications", false);
            }
            else
            {
                sendEmail.Checked = UserSettings.RegisterNotificationAlert;
            }

            if (ClientSettings.HierarchyGraphAggregationEnabled)
			{
				cbEnableAggregation.Enabled = true;
			}
			else
			{
				cbEnableAggregation.Enabled = false;
			}
			if (ClientSettings.HierarchyGraphAggregateAround)
			{
				cbAggregateAround.Enabled = true;
			}
			else
			{
				cbAggregateAround.Enabled = false;
			}
			udNodesThreshold.Text = ClientSettings.HierarchyGraphNodesThreshold.ToString();			
			// Only a value of exactly 1 shows "One pass", because 1-1 is 0. Any other count, such
			// as 0, 2 or 3, shows "Two pass".
			if (ClientSettings.HierarchyGraphNumberOfPasses-1 == 0)
			{
				comboPasses.Text ="One pass";
			}
			else
			{
				comboPasses.Text = "Two pass";
			}
			
			udCompanyNodes.Text = ClientSettings.AffinityGraphMaxCompanyNodes.ToString();
			udPeopleNodes.Text = ClientSettings.AffinityGraphMaxPeopleNodes.ToString();
			udPeopleJumps.Text = ClientSettings.AffinityGraphMaxPeopleJumps.ToString();
			udLegalJumps.Text = ClientSettings.AffinityGraphMaxLegalJumps.ToString();
			cbShowCompanyNames.Checked = UserSettings.ShowCompanyNamesByDefault;
			cbExpertSearch.Checked = UserSettings.ExpertSearch;
			cbUseExternalBrowser.Checked = UserSettings.UseExternalBrowser;
			cbUseShellExecute.Checked = UserSettings.UseShellExecuteAfterExport;

			cbEnableAutoUpdate.Enabled = File.Exists(Path.Combine(ClientSettings.ApplicationPath, "updater.exe"));
			if (UserSettings.EnableAutoUpdate)
			{
				cbEnableAutoUpdate.Enabled = true;
			} 
			else
			{
				cbEnableAutoUpdate.Enabled = false;
			}
			
			if (UserSettings.ShowExceptionReports)
			{
				cbShowExceptionReports.Enabled = true;
			}
			else
			{
				cbShowExceptionReports.Enabled = false;
			}
			cbShowTaskPaneAtStartup.Checked = UserSettings.ShowTaskPaneAtStartup;
			cbShowIntroAtStartup.Checked = UserSettings.ShowIntroductionPageAtStartup;
			// The format "000" pads to at least three digits: 7 shows as 007, 42 as 042, and 1234
			// stays 1234.
			lblLastPatch.Text  = UserSettings.LastPatchNumber.ToString("000");
			
			// display notification mode
			ComboBoxElement comboBoxElement = null;
			// Picks the combo item whose Value equals the stored mode. If none matches, index 0 is
			// chosen, which needs at least one enum name in the list or the assignment throws.
			// Events are still off, so this selection does not write back.
			var mode = UserSettings.ShowNotificationsMode;
			foreach (ComboBoxElement element in this.cbNotificationsMode.Items)
			{
				if ((UserSettings.NotificationsMode)(element.Value) == mode)
				{
					comboBoxElement = element;
					break;
				}
			}
			if (comboBoxElement != null)
			    cbNotificationsMode.SelectedItem = comboBoxElement;
			else cbNotificationsMode.SelectedIndex = 0; // default is the first entry
			EnableEvents();
		}

		/// <summary>
		/// Same pattern as the other check box handlers: ignore changes made by RefreshContent,
		/// otherwise copy Checked into UserSettings and report the edit through HasChanged.
		/// </summary>
		private void cbPreserveWindowPosAndSize_CheckedChanged(object sender, EventArgs e)
		{
			if(SkipEvents)
				return;
			UserSettings.RememberWindowPosition = cbPreserveWindowPosAndSize.Checked;
			HasChanged();
		}

		private void cbConfirmBeforeExit_CheckedChanged(object sender, EventArgs e)
		{
			if(SkipEvents)
				return;
			UserSettings.WarnBeforeExit = cbConfirmBeforeExit.Checked;
			HasChanged();
        }

        private void cbShowBasketAtStartup_CheckedChanged(object sender, EventArgs e)
        {
            if (SkipEvents)
                return;
            UserSettings.ShowBasketAtStartup = cbShowBasketAtStartup.Checked;
            HasChanged();
        }

        private void sendEmail_CheckedChanged(object sender, EventArgs e)
        {
            if (SkipEvents)
                return;
            UserSettings.RegisterNotificationAlert = sendEmail.Checked;
            HasChanged();
        }

        private void cbExpertSearch_CheckedChanged(object sender, EventArgs e)
		{
			if(SkipEvents)
				return;
			UserSettings.ExpertSearch = cbExpertSearch.Checked;
			HasChanged();
		}

		private void cbUseExternalBrowser_CheckedChanged(object sender, EventArgs e)
		{
			if(SkipEvents)
				return;
			UserSettings.UseExternalBrowser = cbUseExternalBrowser.Checked;
			HasChanged();
		}

		private void cbUseShellExecute_CheckedChanged(object sender, EventArgs e)
		{
			if(SkipEvents)
				return;
			UserSettings.UseShellExecuteAfterExport = cbUseShellExecute.Checked;
			HasChanged();
		}

		private void cbShowIntroAtStartup_CheckedChanged(object sender, EventArgs e)
		{
			if(SkipEvents)
				return;
			UserSettings.ShowIntroductionPageAtStartup = cbShowIntroAtStartup.Checked;
			HasChanged();
		}

		/// <summary>
		/// Wired to the label's TextChanged event. It stores no setting; it only resets Enabled
		/// from UserSettings.EnableAutoUpdate and then calls HasChanged.
		/// </summary>
		private void cbEnableAutoUpdate_CheckedChanged(object sender, EventArgs e)
		{
			if(SkipEvents)
				return;
			if (UserSettings.EnableAutoUpdate)
			{
				cbEnableAutoUpdate.Enabled = true;
			} 
			else
			{
				cbEnableAutoUpdate.Enabled = false;
			}			
			HasChanged();
		}

		private void cbShowTaskPaneAtStartup_CheckedChanged(object sender, EventArgs e)
		{
			if(SkipEvents)
				return;
			UserSettings.ShowTaskPaneAtStartup = cbShowTaskPaneAtStartup.Checked;
			HasChanged();
		}

		/// <summary>
		/// Like the auto-update handler: runs on the label's TextChanged event, mirrors
		/// UserSettings.ShowExceptionReports into Enabled, and calls HasChanged.
		/// </summary>
		private void cbShowExceptionReports_CheckedChanged(object sender, EventArgs e)
		{
			if(SkipEvents)
				return;

			if (UserSettings.ShowExceptionReports)
			{
				cbShowExceptionReports.Enabled = true;
			}
			else
			{
				cbShowExceptionReports.Enabled = false;
			}
			HasChanged();
		}

		private void cbShowCompanyNames_CheckedChanged(object sender, EventArgs e)
		{
			if (SkipEvents)
				return;
			UserSettings.ShowCompanyNamesByDefault = cbShowCompanyNames.Checked;
			HasChanged();
		}

		/// <summary>
		/// Reads the item at SelectedIndex and casts its Value back to NotificationsMode.
		/// DropDownList style limits the choices to the entries added in the constructor.
		/// </summary>
		private void cbNotificationsMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (SkipEvents)
				return;
			ComboBoxElement comboBoxElement =
				(ComboBoxElement)cbNotificationsMode.Items[cbNotificationsMode.SelectedIndex];
			UserSettings.ShowNotificationsMode = (UserSettings.NotificationsMode)(comboBoxElement.Value);
			HasChanged();
		}

		protected override void Dispose(bool disposing)
		{
			// Releases the container, which holds the tool tip and heading labels, only during
			// managed disposal.
			if (disposing  && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds a 4-column, 19-row table with percent widths of 31/23/23/23 and places every
		/// control in a cell. It also wires the change handlers and Load, and sets tool tips from
		/// translated keys. Headings span all four columns in fixed 22-pixel rows (0, 5, 8, 12, 14
		/// and 16), and the remaining rows size to their content.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.sendEmail = new System.Windows.Forms.CheckBox();
            this.cbPreserveWindowPosAndSize = new System.Windows.Forms.CheckBox();
            this.cbShowBasketAtStartup = new System.Windows.Forms.CheckBox();
            this.cbConfirmBeforeExit = new System.Windows.Forms.CheckBox();
            this.cbEnableAggregation = new System.Windows.Forms.Label();
            this.cbAggregateAround = new System.Windows.Forms.Label();
            this.comboPasses = new System.Windows.Forms.Label();
            this.udNodesThreshold = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.udPeopleJumps = new System.Windows.Forms.Label();
            this.udLegalJumps = new System.Windows.Forms.Label();
            this.udCompanyNodes = new System.Windows.Forms.Label();
            this.udPeopleNodes = new System.Windows.Forms.Label();
            this.cbExpertSearch = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cbUseExternalBrowser = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.cbUseShellExecute = new System.Windows.Forms.CheckBox();
            this.cbShowIntroAtStartup = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.cbEnableAutoUpdate = new System.Windows.Forms.Label();
            this.lblLastPatch = new System.Windows.Forms.Label();
            this.cbShowTaskPaneAtStartup = new System.Windows.Forms.CheckBox();
            this.cbShowExceptionReports = new System.Windows.Forms.Label();
            this.cbShowCompanyNames = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbNotificationsMode = new System.Windows.Forms.ComboBox();
            Com.BelroNex.ULabel label1 = new Com.BelroNex.ULabel(this.components);
            Com.BelroNex.ULabel label11 = new Com.BelroNex.ULabel(this.components);
            Com.BelroNex.ULabel uLabel4 = new Com.BelroNex.ULabel(this.components);
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            Com.BelroNex.ULabel uLabel5 = new Com.BelroNex.ULabel(this.components);
            Com.BelroNex.ULabel uLabel6 = new Com.BelroNex.ULabel(this.components);
            Com.BelroNex.ULabel uLabel7 = new Com.BelroNex.ULabel(this.components);
            System.Windows.Forms.Label label1Obj = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblLpatch = new System.Windows.Forms.Label();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // uLabel1
            // 
            label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(label1, 4);
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new System.Drawing.Point(3, 3);
            label1.Name = "uLabel1";
            label1.Size = new System.Drawing.Size(459, 16);
            label1.TabIndex = 1;
            label1.Text = "m_GeneralOptions";
            // 
            // uLabel2
            // 
            label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(label11, 4);
            label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label11.Location = new System.Drawing.Point(3, 136);
            label11.Name = "uLabel2";
            label11.Size = new System.Drawing.Size(459, 16);
            label11.TabIndex = 4;
            label11.Text = "m_HierarchicalGraph";
            // 
            // uLabel3
            // 
            uLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(uLabel4, 4);
            uLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            uLabel4.Location = new System.Drawing.Point(3, 200);
            uLabel4.Name = "uLabel3";
            uLabel4.Size = new System.Drawing.Size(459, 16);
            uLabel4.TabIndex = 12;
            uLabel4.Text = "m_AffinityGraph";
            // 
            // label4
            // 
            label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(3, 219);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(84, 13);
            label4.TabIndex = 13;
            label4.Text = "m_PeopleJumps";
            // 
            // label5
            // 
            label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(3, 239);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(95, 13);
            label5.TabIndex = 16;
            label5.Text = "m_CompanyJumps";
            // 
            // label6
            // 
            label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(253, 239);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(96, 13);
            label6.TabIndex = 20;
            label6.Text = "m_CompanyNodes";
            // 
            // label7
            // 
            label7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(253, 219);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(85, 13);
            label7.TabIndex = 17;
            label7.Text = "m_PeopleNodes";
            // 
            // uLabel4
            // 
            uLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(uLabel5, 4);
            uLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            uLabel5.Location = new System.Drawing.Point(3, 278);
            uLabel5.Name = "uLabel4";
            uLabel5.Size = new System.Drawing.Size(459, 16);
            uLabel5.TabIndex = 21;
            uLabel5.Text = "m_SearchOptions";
            // 
            // uLabel5
            // 
            uLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(uLabel6, 4);
            uLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            uLabel6.Location = new System.Drawing.Point(3, 316);
            uLabel6.Name = "uLabel5";
            uLabel6.Size = new System.Drawing.Size(459, 16);
            uLabel6.TabIndex = 24;
            uLabel6.Text = "m_ExportOptions";
            // 
            // uLabel6
            // 
            uLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(uLabel7, 4);
            uLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            uLabel7.Location = new System.Drawing.Point(3, 354);
            uLabel7.Name = "uLabel6";
            uLabel7.Size = new System.Drawing.Size(459, 16);
            uLabel7.TabIndex = 27;
            uLabel7.Text = "m_AutoUpdate";
            // 
            // label1Obj
            // 
            label1Obj.Anchor = System.Windows.Forms.AnchorStyles.Left;
            label1Obj.AutoSize = true;
            label1Obj.Location = new System.Drawing.Point(253, 152);
            label1Obj.Name = "label1";
            label1Obj.Size = new System.Drawing.Size(98, 26);
            label1Obj.TabIndex = 7;
            label1Obj.Text = "m_NumberOfPasses";
            // 
            // label2
            // 
            label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(253, 182);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(99, 13);
            label2.TabIndex = 9;
            label2.Text = "m_NodesThreshold";
            // 
            // lblLpatch
            //  
            lblLpatch.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblLpatch.AutoSize = true;
            lblLpatch.Location = new System.Drawing.Point(253, 446);
            lblLpatch.Name = "label8";
            lblLpatch.Size = new System.Drawing.Size(69, 13);
            lblLpatch.TabIndex = 29;
            lblLpatch.Text = "m_LastPatch";
            // 
            // sendEmail
            // 
            this.sendEmail.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.sendEmail.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.sendEmail, 2);
            this.sendEmail.Enabled = false;
            this.sendEmail.Location = new System.Drawing.Point(3, 117);
            this.sendEmail.Name = "sendEmail";
            this.sendEmail.Size = new System.Drawing.Size(109, 16);
            this.sendEmail.TabIndex = 0;
            this.sendEmail.Text = "m_EnableAlertMe";
            this.toolTip.SetToolTip(this.sendEmail, GETUserControl._T("m_tt_sendEmail"));
            this.sendEmail.UseVisualStyleBackColor = true;
            this.sendEmail.CheckedChanged += sendEmail_CheckedChanged;
            // 
            // cbPreserveWindowPosAndSize
            // 
            this.cbPreserveWindowPosAndSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbPreserveWindowPosAndSize.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbPreserveWindowPosAndSize, 2);
            this.cbPreserveWindowPosAndSize.Location = new System.Drawing.Point(3, 25);
            this.cbPreserveWindowPosAndSize.Name = "cbPreserveWindowPosAndSize";
            this.cbPreserveWindowPosAndSize.Size = new System.Drawing.Size(178, 17);
            this.cbPreserveWindowPosAndSize.TabIndex = 0;
            this.cbPreserveWindowPosAndSize.Text = "m_PreserveWindowPosAndSize";
            this.toolTip.SetToolTip(this.cbPreserveWindowPosAndSize, GETUserControl._T("m_tt_PreserveWindowPosAndSize"));
            this.cbPreserveWindowPosAndSize.UseVisualStyleBackColor = true;
            this.cbPreserveWindowPosAndSize.CheckedChanged += cbPreserveWindowPosAndSize_CheckedChanged;
            // 
            // cbShowBasketAtStartup
            // 
            this.cbShowBasketAtStartup.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbShowBasketAtStartup.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbShowBasketAtStartup, 2);
            this.cbShowBasketAtStartup.Location = new System.Drawing.Point(3, 71);
            this.cbShowBasketAtStartup.Name = "cbShowBasketAtStartup";
            this.cbShowBasketAtStartup.Size = new System.Drawing.Size(144, 17);
            this.cbShowBasketAtStartup.TabIndex = 2;
            this.cbShowBasketAtStartup.Text = "m_ShowBasketAtStartup";
            this.cbShowBasketAtStartup.UseVisualStyleBackColor = true;
            this.cbShowBasketAtStartup.CheckedChanged += cbShowBasketAtStartup_CheckedChanged;
            // 
            // cbConfirmBeforeExit
            // 
            this.cbConfirmBeforeExit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbConfirmBeforeExit.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbConfirmBeforeExit, 2);
            this.cbConfirmBeforeExit.Location = new System.Drawing.Point(3, 48);
            this.cbConfirmBeforeExit.Name = "cbConfirmBeforeExit";
            this.cbConfirmBeforeExit.Size = new System.Drawing.Size(123, 17);
            this.cbConfirmBeforeExit.TabIndex = 3;
            this.cbConfirmBeforeExit.Text = "m_ConfirmBeforeExit";
            this.cbConfirmBeforeExit.UseVisualStyleBackColor = true;
            this.cbConfirmBeforeExit.CheckedChanged += cbConfirmBeforeExit_CheckedChanged;
            // 
            // cbEnableAggregation
            // 
            this.cbEnableAggregation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbEnableAggregation.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbEnableAggregation, 2);
            this.cbEnableAggregation.Enabled = false;
            this.cbEnableAggregation.Location = new System.Drawing.Point(3, 158);
            this.cbEnableAggregation.Name = "cbEnableAggregation";
            this.cbEnableAggregation.Size = new System.Drawing.Size(111, 13);
            this.cbEnableAggregation.TabIndex = 5;
            this.cbEnableAggregation.Text = "m_EnableAggregation";
            // 
            // cbAggregateAround
            // 
            this.cbAggregateAround.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbAggregateAround.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbAggregateAround, 2);
            this.cbAggregateAround.Enabled = false;
            this.cbAggregateAround.Location = new System.Drawing.Point(3, 182);
            this.cbAggregateAround.Name = "cbAggregateAround";
            this.cbAggregateAround.Size = new System.Drawing.Size(104, 13);
            this.cbAggregateAround.TabIndex = 6;
            this.cbAggregateAround.Text = "m_AggregateAround";
            // 
            // comboPasses
            // 
            this.comboPasses.Location = new System.Drawing.Point(359, 152);
            this.comboPasses.Name = "comboPasses";
            this.comboPasses.Size = new System.Drawing.Size(83, 21);
            this.comboPasses.TabIndex = 8;
            // 
            // udNodesThreshold
            // 
            this.udNodesThreshold.Location = new System.Drawing.Point(3, 0);
            this.udNodesThreshold.Name = "udNodesThreshold";
            this.udNodesThreshold.Size = new System.Drawing.Size(43, 20);
            this.udNodesThreshold.TabIndex = 10;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "m_Nodes";
            // 
            // udPeopleJumps
            // 
            this.udPeopleJumps.Enabled = false;
            this.udPeopleJumps.Location = new System.Drawing.Point(147, 216);
            this.udPeopleJumps.Name = "udPeopleJumps";
            this.udPeopleJumps.Size = new System.Drawing.Size(48, 20);
            this.udPeopleJumps.TabIndex = 14;
            // 
            // udLegalJumps
            // 
            this.udLegalJumps.Enabled = false;
            this.udLegalJumps.Location = new System.Drawing.Point(147, 236);
            this.udLegalJumps.Name = "udLegalJumps";
            this.udLegalJumps.Size = new System.Drawing.Size(48, 20);
            this.udLegalJumps.TabIndex = 15;
            // 
            // udCompanyNodes
            // 
            this.udCompanyNodes.Enabled = false;
            this.udCompanyNodes.Location = new System.Drawing.Point(359, 236);
            this.udCompanyNodes.Name = "udCompanyNodes";
            this.udCompanyNodes.Size = new System.Drawing.Size(48, 20);
            this.udCompanyNodes.TabIndex = 19;
            // 
            // udPeopleNodes
            // 
            this.udPeopleNodes.Enabled = false;
            this.udPeopleNodes.Location = new System.Drawing.Point(359, 216);
            this.udPeopleNodes.Name = "udPeopleNodes";
            this.udPeopleNodes.Size = new System.Drawing.Size(48, 20);
            this.udPeopleNodes.TabIndex = 18;
            // 
            // cbExpertSearch
            // 
            this.cbExpertSearch.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbExpertSearch.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbExpertSearch, 2);
            this.cbExpertSearch.Location = new System.Drawing.Point(3, 297);
            this.cbExpertSearch.Name = "cbExpertSearch";
            this.cbExpertSearch.Size = new System.Drawing.Size(131, 16);
            this.cbExpertSearch.TabIndex = 22;
            this.cbExpertSearch.Text = "m_ExpertSearchMode";
            this.cbExpertSearch.UseVisualStyleBackColor = true;
            this.cbExpertSearch.CheckedChanged += cbExpertSearch_CheckedChanged;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.udNodesThreshold);
            this.flowLayoutPanel1.Controls.Add(this.label3);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(359, 181);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(103, 16);
            this.flowLayoutPanel1.TabIndex = 10;
            // 
            // cbUseExternalBrowser
            // 
            this.cbUseExternalBrowser.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbUseExternalBrowser.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbUseExternalBrowser, 2);
            this.cbUseExternalBrowser.Location = new System.Drawing.Point(253, 25);
            this.cbUseExternalBrowser.Name = "cbUseExternalBrowser";
            this.cbUseExternalBrowser.Size = new System.Drawing.Size(135, 17);
            this.cbUseExternalBrowser.TabIndex = 23;
            this.cbUseExternalBrowser.Text = "m_UseExternalBrowser";
            this.toolTip.SetToolTip(this.cbUseExternalBrowser, GETUserControl._T("m_tt_UseExternalBrowser"));
            this.cbUseExternalBrowser.UseVisualStyleBackColor = true;
            this.cbUseExternalBrowser.CheckedChanged += cbUseExternalBrowser_CheckedChanged;
            // 
            // cbUseShellExecute
            // 
            this.cbUseShellExecute.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbUseShellExecute.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbUseShellExecute, 2);
            this.cbUseShellExecute.Location = new System.Drawing.Point(3, 335);
            this.cbUseShellExecute.Name = "cbUseShellExecute";
            this.cbUseShellExecute.Size = new System.Drawing.Size(106, 16);
            this.cbUseShellExecute.TabIndex = 25;
            this.cbUseShellExecute.Text = "m_UseShellExec";
            this.toolTip.SetToolTip(this.cbUseShellExecute, GETUserControl._T("m_tt_UseShellExec"));
            this.cbUseShellExecute.UseVisualStyleBackColor = true;
            this.cbUseShellExecute.CheckedChanged += cbUseShellExecute_CheckedChanged;
            // 
            // cbShowIntroAtStartup
            // 
            this.cbShowIntroAtStartup.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbShowIntroAtStartup.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbShowIntroAtStartup, 2);
            this.cbShowIntroAtStartup.Location = new System.Drawing.Point(3, 94);
            this.cbShowIntroAtStartup.Name = "cbShowIntroAtStartup";
            this.cbShowIntroAtStartup.Size = new System.Drawing.Size(132, 17);
            this.cbShowIntroAtStartup.TabIndex = 26;
            this.cbShowIntroAtStartup.Text = "m_ShowIntroAtStartup";
            this.cbShowIntroAtStartup.UseVisualStyleBackColor = true;
            this.cbShowIntroAtStartup.CheckedChanged += cbShowIntroAtStartup_CheckedChanged;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23F));
            this.tableLayoutPanel2.Controls.Add(this.cbUseShellExecute, 0, 15);
            this.tableLayoutPanel2.Controls.Add(uLabel6, 0, 14);
            this.tableLayoutPanel2.Controls.Add(this.cbExpertSearch, 0, 13);
            this.tableLayoutPanel2.Controls.Add(uLabel5, 0, 12);
            this.tableLayoutPanel2.Controls.Add(this.udPeopleNodes, 3, 9);
            this.tableLayoutPanel2.Controls.Add(label7, 2, 9);
            this.tableLayoutPanel2.Controls.Add(this.udPeopleJumps, 1, 9);
            this.tableLayoutPanel2.Controls.Add(label4, 0, 9);
            this.tableLayoutPanel2.Controls.Add(uLabel4, 0, 8);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 3, 7);
            this.tableLayoutPanel2.Controls.Add(label2, 2, 7);
            this.tableLayoutPanel2.Controls.Add(this.cbAggregateAround, 0, 7);
            this.tableLayoutPanel2.Controls.Add(this.comboPasses, 3, 6);
            this.tableLayoutPanel2.Controls.Add(label1Obj, 2, 6);
            this.tableLayoutPanel2.Controls.Add(this.cbEnableAggregation, 0, 6);
            this.tableLayoutPanel2.Controls.Add(label11, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.cbShowBasketAtStartup, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.cbUseExternalBrowser, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.cbPreserveWindowPosAndSize, 0, 1);
            this.tableLayoutPanel2.Controls.Add(label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(uLabel7, 0, 16);
            this.tableLayoutPanel2.Controls.Add(this.cbEnableAutoUpdate, 0, 17);
            this.tableLayoutPanel2.Controls.Add(lblLpatch, 2, 17);
            this.tableLayoutPanel2.Controls.Add(this.lblLastPatch, 3, 17);
            this.tableLayoutPanel2.Controls.Add(this.cbShowTaskPaneAtStartup, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.cbShowIntroAtStartup, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.cbConfirmBeforeExit, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.cbShowExceptionReports, 2, 3);
            this.tableLayoutPanel2.Controls.Add(label5, 0, 10);
            this.tableLayoutPanel2.Controls.Add(this.udLegalJumps, 1, 10);
            this.tableLayoutPanel2.Controls.Add(label6, 2, 10);
            this.tableLayoutPanel2.Controls.Add(this.udCompanyNodes, 3, 10);
            this.tableLayoutPanel2.Controls.Add(this.cbShowCompanyNames, 0, 11);
            this.tableLayoutPanel2.Controls.Add(this.label9, 2, 4);
            this.tableLayoutPanel2.Controls.Add(this.cbNotificationsMode, 3, 4);
            this.tableLayoutPanel2.Controls.Add(this.sendEmail, 2, 4);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 19;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(465, 536);
            this.tableLayoutPanel2.TabIndex = 24;
            // 
            // cbEnableAutoUpdate
            // 
            this.cbEnableAutoUpdate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbEnableAutoUpdate.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbEnableAutoUpdate, 2);
            this.cbEnableAutoUpdate.Location = new System.Drawing.Point(3, 446);
            this.cbEnableAutoUpdate.Name = "cbEnableAutoUpdate";
            this.cbEnableAutoUpdate.Size = new System.Drawing.Size(111, 13);
            this.cbEnableAutoUpdate.TabIndex = 28;
            this.cbEnableAutoUpdate.Text = "m_EnableAutoUpdate";
            this.cbEnableAutoUpdate.TextChanged += cbEnableAutoUpdate_CheckedChanged;
            // 
            // lblLastPatch
            //  
            this.lblLastPatch.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLastPatch.AutoSize = true;
            this.lblLastPatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastPatch.Location = new System.Drawing.Point(359, 446);
            this.lblLastPatch.Name = "lblLastPatch";
            this.lblLastPatch.Size = new System.Drawing.Size(45, 13);
            this.lblLastPatch.TabIndex = 30;
            this.lblLastPatch.Text = "m_Null";
            // 
            // cbShowTaskPaneAtStartup
            // 
            this.cbShowTaskPaneAtStartup.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbShowTaskPaneAtStartup.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbShowTaskPaneAtStartup, 2);
            this.cbShowTaskPaneAtStartup.Location = new System.Drawing.Point(253, 48);
            this.cbShowTaskPaneAtStartup.Name = "cbShowTaskPaneAtStartup";
            this.cbShowTaskPaneAtStartup.Size = new System.Drawing.Size(160, 17);
            this.cbShowTaskPaneAtStartup.TabIndex = 32;
            this.cbShowTaskPaneAtStartup.Text = "m_ShowTaskPaneAtStartup";
            this.cbShowTaskPaneAtStartup.UseVisualStyleBackColor = true;
            this.cbShowTaskPaneAtStartup.CheckedChanged += cbShowTaskPaneAtStartup_CheckedChanged;
            // 
            // cbShowExceptionReports
            // 
            this.cbShowExceptionReports.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbShowExceptionReports.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbShowExceptionReports, 2);
            this.cbShowExceptionReports.Location = new System.Drawing.Point(253, 73);
            this.cbShowExceptionReports.Name = "cbShowExceptionReports";
            this.cbShowExceptionReports.Size = new System.Drawing.Size(132, 13);
            this.cbShowExceptionReports.TabIndex = 31;
            this.cbShowExceptionReports.Text = "m_ShowExceptionReports";
            this.cbShowExceptionReports.TextChanged += cbShowExceptionReports_CheckedChanged;
            // 
            // cbShowCompanyNames
            // 
            this.cbShowCompanyNames.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbShowCompanyNames.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbShowCompanyNames, 2);
            this.cbShowCompanyNames.Location = new System.Drawing.Point(3, 259);
            this.cbShowCompanyNames.Name = "cbShowCompanyNames";
            this.cbShowCompanyNames.Size = new System.Drawing.Size(134, 16);
            this.cbShowCompanyNames.TabIndex = 33;
            this.cbShowCompanyNames.Text = "m_ShowCpyNamesDflt";
            this.cbShowCompanyNames.UseVisualStyleBackColor = true;
            this.cbShowCompanyNames.CheckedChanged += cbShowCompanyNames_CheckedChanged;
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(253, 96);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(79, 13);
            this.label9.TabIndex = 34;
            this.label9.Text = "m_Notifications";
            // 
            // cbNotificationsMode
            // 
            this.cbNotificationsMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNotificationsMode.Location = new System.Drawing.Point(253, 117);
            this.cbNotificationsMode.Name = "cbNotificationsMode";
            this.cbNotificationsMode.Size = new System.Drawing.Size(83, 21);
            this.cbNotificationsMode.TabIndex = 35;
            this.cbNotificationsMode.SelectedIndexChanged += cbNotificationsMode_SelectedIndexChanged;
            // 
            // WindowsSettingsPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "WindowsSettingsPanel";
            this.Size = new System.Drawing.Size(465, 536);
            this.Load += FormLoad;
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

		}
	}
}
