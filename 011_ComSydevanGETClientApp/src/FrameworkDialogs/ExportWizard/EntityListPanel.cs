/*
 * Wizard page where the user picks which business objects of an export actually get exported.
 * InitializeData takes the shared ExportData and calls RenderList, which fills a checked list with
 * one row per entity or relation in SourceItems and pre-checks those already in SelectedItems. The
 * Next handler writes the checked rows back into SelectedItems and raises OperationDone. NextPanel
 * then supplies a PropertySelectPanel linked back to this one. Cancel empties SelectedItems before
 * notifying.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.Wizard;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.ExportLayer;
using Com.BelroNex.Elements;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.ExportWizard
{
	/// <summary>
	/// The EntityListPanel exposes a list of all exported entities, allowing the user to select which ones (s)he actually intends to export.
	/// </summary>
	internal sealed class EntityListPanel : GETUserControl, IWizardPanel
	{
		#region Events
		/// <summary>
		/// Raised only from the Next handler, when at least one row is checked, or from the Cancel
		/// handler, with the pressed button in the arguments.
		/// </summary>
		public event EventHandler<WizardEventArgs> OperationDone;
		#endregion

		#region Fields
		/// <summary>
		/// Shared export state, set by InitializeData; RenderList reads SourceItems and
		/// SelectedItems, and the Next handler overwrites SelectedItems.
		/// </summary>
		private ExportData data;
		/// <summary>
		/// Only stored and returned here, since ShowPrevious is false for this panel.
		/// </summary>
		private IWizardPanel previous;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Button btnSelectAll;
		private Button btnSelectNone;
		private Button btnInvertSelection;
		private CheckedListBox listSelection;
		private Label lblWarning;
		private FlowLayoutPanel flowLayoutPanel1;
		private Panel panel1;
		#endregion

		#region Constructor
		public EntityListPanel()
		{
			InitializeComponent();
			// Translation
			Translate();
			FormScaleHelper.ApplyScale(this, new SizeF(96, 96), AutoScaleMode.Dpi);
			// Warning label
			lblWarning.Text = string.Empty;
		}
		
		#endregion

		#region Methods
		/// <summary>
		/// Needs data to be set, which InitializeData does first. Null objects are logged and
		/// skipped; any object that is neither BOEntity nor BORelation throws and leaves the list
		/// only partly filled.
		/// </summary>
		private void RenderList()
		{
			#region Rendering warnings
			var warning = string.Empty;
			// MixedMode is tested first, so the hybrid warning appears only for lists that are not
			// mixed mode; otherwise the empty string clears any earlier warning.
			if (data.SourceItems.Status == BOListTypeEnum.MixedMode)
			{
				warning = _T("m_WarnMixedModeList");
			}
			else if (data.SourceItems.IsHybrid)
			{
				warning = _T("m_WarnHybridList");
			}
			lblWarning.Text = warning;
			#endregion

			// Cleared first so a repeated call replaces the rows instead of appending duplicates.
			listSelection.Items.Clear();
			ComboBoxElement item;
			string label;
			foreach (var bo in data.SourceItems)
			{
				if (bo == null)
				{
					TraceLog.Append(Severity.Error, "Trying to export a null object");
					continue;
				}
				if (bo is BOEntity)
				{
					item = new ComboBoxElement((bo as BOEntity).DisplayName, bo);
				}
				else if (bo is BORelation)
				{
					// In the case of relations, some special rendering may be required depending of on which selected item the relation depends.
					if ((bo as BORelation).SourceEntity.ID == -1)
					{
						label = string.Format("{0} {1} {2}", _T(string.Format("m_relation_{0}", bo.TypeName)), _T("m_RelationTo"), (bo as BORelation).DestEntity.DisplayName);
					}
					else if ((bo as BORelation).DestEntity.ID == -1)
					{
						label = string.Format("{0} {1} {2}", _T(string.Format("m_relation_{0}", bo.TypeName)), _T("m_RelationFrom"), (bo as BORelation).SourceEntity.DisplayName);
					}
					else
					{
						// Both ends are known, so both names appear around the "to" text.
						label = string.Format("{0} {1} {2} {3}", _T(string.Format("m_relation_{0}", bo.TypeName)), (bo as BORelation).SourceEntity.DisplayName, _T("m_RelationTo"), (bo as BORelation).DestEntity.DisplayName);
					}
					item = new ComboBoxElement(label, bo);
				}
				else
				{
					throw new Exception("Element is not exportable!");
				}

				// Adding the element and updating whether it is checked.
				listSelection.Items.Add(item, data.SelectedItems.Contains(bo));
			}
		}
		#endregion

		#region IWizardPanel Members
		public void InitializeData(object data)
		{
			// Null or any other type fails the as-cast and throws before anything is rendered.
			this.data = data as ExportData;
			if (this.data == null)
			{
				throw new ArgumentException();
			}
			RenderList();
		}

		public bool ShowNext
		{
			get
			{
				return true;
			}
		}

		public bool ShowPrevious
		{
			get
			{
				return false;
			}
		}

		public bool ShowFinish
		{
			get
			{
				return false;
			}
		}

		public bool ShowCancel
		{
			get
			{
				return true;
			}
		}

		public IWizardPanel NextPanel
		{
			get
			{
				// Each read builds a new PropertySelectPanel and links it back to this panel.
				IWizardPanel d = new PropertySelectPanel();
				d.PreviousPanel = this;
				return d;
			}
		}

		public IWizardPanel PreviousPanel
		{
			get
			{
				return previous;
			}
			set
			{
				previous = value;
			}
		}

		public string CustomTextNext
		{
			get
			{
				return null;
			}
		}

		public string CustomTextPrevious
		{
			get
			{
				return null;
			}
		}

		public string CustomTextFinish
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// With nothing checked, SelectedItems is left untouched and the wizard is not notified.
		/// </summary>
		public void OnNextButtonPessed(object sender, EventArgs e)
		{
			if (listSelection.CheckedIndices.Count == 0)
			{
				// Error: No selection was made, an entity must be selected to proceed to the next stage.
				GETMessageBox.Show(TranslationDictionary.TranslateKey("m_WarnNoSelection"), null, false);
				return;
			}
			// SelectedItems is rebuilt in list order. With four rows and rows 1 and 3 checked, it
			// becomes those two objects.
			this.data.SelectedItems.Clear();
			foreach (int i in listSelection.CheckedIndices)
			{
				this.data.SelectedItems.Add((listSelection.Items[i] as ComboBoxElement).Value as BO);
			}
			if (OperationDone != null)
			{
				OperationDone(this, new WizardEventArgs(WizardButtonEnum.Next));
			}
		}

		public void OnPreviousButtonPressed(object sender, EventArgs e)
		{
		}

		public void OnFinishButtonPressed(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Empties the selection before telling the wizard, so no selected objects stay referenced.
		/// </summary>
		public void OnCancelButtonPressed(object sender, EventArgs e)
		{
			// Clearing additional references to objects (memory release).
			data.SelectedItems.Clear();
			if (OperationDone != null)
			{
				OperationDone(this, new WizardEventArgs(WizardButtonEnum.Cancel));
			}
		}
		#endregion

		#region User Events
		/// <summary>
		/// The three bulk buttons only change check marks; data is updated only when Next is
		/// pressed.
		/// </summary>
		private void btnSelectAll_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < listSelection.Items.Count; i++)
			{
				listSelection.SetItemChecked(i, true);
			}
		}

		private void btnSelectNone_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < listSelection.Items.Count; i++)
			{
				listSelection.SetItemChecked(i, false);
			}
		}

		private void btnInvertSelection_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < listSelection.Items.Count; i++)
			{
				// Flips every row: checked rows 0 and 2 of four become checked rows 1 and 3.
				listSelection.SetItemChecked(i, !listSelection.GetItemChecked(i));
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the panel: a bold title label on top, the checked list filling the middle, and
		/// the bulk buttons with the red warning label along the bottom.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.btnSelectNone = new System.Windows.Forms.Button();
			this.btnInvertSelection = new System.Windows.Forms.Button();
			this.listSelection = new System.Windows.Forms.CheckedListBox();
			this.lblWarning = new System.Windows.Forms.Label();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			var uLabel1 = new Com.BelroNex.ULabel(this.components);
			this.flowLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// uLabel1
			// 
			uLabel1.Dock = System.Windows.Forms.DockStyle.Top;
			uLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			uLabel1.Location = new System.Drawing.Point(0, 0);
			uLabel1.Name = "uLabel1";
			uLabel1.Size = new System.Drawing.Size(435, 16);
			uLabel1.TabIndex = 1;
			uLabel1.Text = "m_EntitiesToExport";
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSelectAll.Image = ClientApp.GeneralResources.select_all;
			this.btnSelectAll.Location = new System.Drawing.Point(3, 3);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Size = new System.Drawing.Size(23, 23);
			this.btnSelectAll.TabIndex = 2;
			this.btnSelectAll.UseVisualStyleBackColor = true;
			this.btnSelectAll.Click += btnSelectAll_Click;
			// 
			// btnSelectNone
			// 
			this.btnSelectNone.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSelectNone.Image = ClientApp.GeneralResources.select_none;
			this.btnSelectNone.Location = new System.Drawing.Point(32, 3);
			this.btnSelectNone.Name = "btnSelectNone";
			this.btnSelectNone.Size = new System.Drawing.Size(23, 23);
			this.btnSelectNone.TabIndex = 3;
			this.btnSelectNone.UseVisualStyleBackColor = true;
			this.btnSelectNone.Click += btnSelectNone_Click;
			// 
			// btnInvertSelection
			// 
			this.btnInvertSelection.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnInvertSelection.Image = ClientApp.GeneralResources.select_invert;
			this.btnInvertSelection.Location = new System.Drawing.Point(61, 3);
			this.btnInvertSelection.Name = "btnInvertSelection";
			this.btnInvertSelection.Size = new System.Drawing.Size(23, 23);
			this.btnInvertSelection.TabIndex = 4;
			this.btnInvertSelection.UseVisualStyleBackColor = true;
			this.btnInvertSelection.Click += btnInvertSelection_Click;
			// 
			// listSelection
			// 
			this.listSelection.CheckOnClick = true;
			this.listSelection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listSelection.FormattingEnabled = true;
			this.listSelection.Location = new System.Drawing.Point(4, 4);
			this.listSelection.Name = "listSelection";
			this.listSelection.Size = new System.Drawing.Size(427, 266);
			this.listSelection.TabIndex = 5;
			// 
			// lblWarning
			// 
			this.lblWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblWarning.ForeColor = System.Drawing.Color.Red;
			this.lblWarning.Location = new System.Drawing.Point(90, 0);
			this.lblWarning.Name = "lblWarning";
			this.lblWarning.Padding = new System.Windows.Forms.Padding(0, 0, 8, 0);
			this.lblWarning.Size = new System.Drawing.Size(339, 33);
			this.lblWarning.TabIndex = 6;
			this.lblWarning.Text = "(warning)";
			this.lblWarning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.btnSelectAll);
			this.flowLayoutPanel1.Controls.Add(this.btnSelectNone);
			this.flowLayoutPanel1.Controls.Add(this.btnInvertSelection);
			this.flowLayoutPanel1.Controls.Add(this.lblWarning);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 290);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(435, 30);
			this.flowLayoutPanel1.TabIndex = 7;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.listSelection);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 16);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(4);
			this.panel1.Size = new System.Drawing.Size(435, 274);
			this.panel1.TabIndex = 8;
			// 
			// EntityListPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(uLabel1);
			this.Name = "EntityListPanel";
			this.Size = new System.Drawing.Size(435, 320);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
