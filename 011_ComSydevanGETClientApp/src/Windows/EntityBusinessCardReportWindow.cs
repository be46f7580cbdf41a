using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ClientApp.Reports;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;
using Com.Sydevan.GET.ClientComponents.PrintableReports;
using Telerik.Reporting;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.MessagingLayer;
using Com.Sydevan.GET.ClientApp.Config;

namespace Com.Sydevan.GET.ClientApp.Windows
{
   /// <summary>
   /// Represents the window that shows the all company cards to be printable.
   /// </summary>
   public sealed class EntityBusinessCardReportWindow : GETEntityWindow
   {
      /// <summary>
      /// Type of entity role type.
      /// </summary>
      public enum EntityRoleType
      {
         /// <summary>
         /// Project
         /// </summary>
         Project = 1,
         
         /// <summary>
         /// Contractor
         /// </summary>
         Contractor,
         
         /// <summary>
         /// Beneficiary
         /// </summary>
         Beneficiary,
         
         /// <summary>
         /// Contract
         /// </summary>
         Contract,
         
         /// <summary>
         /// Company
         /// </summary>
         Company,

         /// <summary>
         /// CaseManagement
         /// </summary>
         CaseManagement,
      }

      /// <summary>
      /// Role of the company business card.
      /// </summary>
      public EntityRoleType EntityRole = EntityRoleType.Beneficiary;

      /// <summary>
      /// Work folder where all templates reside.
      /// </summary>
      private string configPath;

      /// <summary>
      /// Is outerNavigation.
      /// </summary>
      private bool _allowOuterNav;

      /// <summary>
      /// if initialized during constructor, we ask to close itself in the event shown.
      /// </summary>
      private bool mustclose;

      /// <summary>
      /// Initializes a new EntityBusinessCardReportWindow class.
      /// </summary>
      /// <param name="entityRole">Type of entity</param>
      private EntityBusinessCardReportWindow(EntityRoleType entityRole)
      {
         //the shown event is managed during constructor step.
         mustclose = false;

         // Viewer labels can only be replaced once InitializeComponent has created reportViewer1.
         InitializeComponent();
         ApplyTelerikReportLocalization();
         
         Icon = FromBitmap(GeneralResources.popup_show);

         //configPath is at the root of client where un subfolder "template" is.
         configPath = ClientSettings.ReportsPath; 

         // Scales the form from a 96 DPI design base, matching the Dpi AutoScaleMode set by the
         // designer.
         FormScaleHelper.ApplyScale(this, new SizeF(96, 96), AutoScaleMode.Dpi);

         EntityRole = entityRole;

         this.TabText = this.Text = _T("m_PrintableReportWnd");
      }

      /// <summary>
      /// Change all labels of the Telerik report view because no multilingual support is available.
      /// </summary>
      private void ApplyTelerikReportLocalization()
      {
         // Toolbar text
         reportViewer1.Resources.BackToolTip = _T("m_Backward");
         reportViewer1.Resources.CurrentPageToolTip = _T("m_CurrentPage");
         reportViewer1.Resources.DocumentMapToolTip = _T("m_DocumentMap");         
         reportViewer1.Resources.ExportToolTip = _T("m_ReportExport");
         reportViewer1.Resources.FirstPageToolTip = _T("m_FirstPage");
         reportViewer1.Resources.ForwardToolTip = _T("m_Forward");
         reportViewer1.Resources.LastPageToolTip = _T("m_LastPage");
         reportViewer1.Resources.NextPageToolTip = _T("m_NextPage");
         reportViewer1.Resources.PageSetupToolTip = _T("m_PageSetup");
         reportViewer1.Resources.ParametersToolTip = _T("m_Parameters");
         reportViewer1.Resources.PreviousPageToolTip = _T("m_PreviousPage");
         reportViewer1.Resources.PrintPreviewToolTip = _T("m_PrintPreview");
         reportViewer1.Resources.PrintToolTip = _T("m_ReportPrint");
         reportViewer1.Resources.RefreshToolTip = _T("m_Refresh");
         reportViewer1.Resources.StopToolTip = _T("m_Stop");
         reportViewer1.Resources.TotalPagesToolTip = _T("m_ReportTotalPages");
         reportViewer1.Resources.ZoomToolTip = _T("m_Zoom");
         reportViewer1.Resources.ZoomToPageWidth = _T("m_PageWidth");
         reportViewer1.Resources.ZoomToWholePage = _T("m_PageWhole");
         reportViewer1.Resources.LabelOf = _T("m_CountOf");
         
         // Dialog boxes text
         reportViewer1.Resources.AllFiles = _T("m_AllFiles");
         reportViewer1.Resources.GenericMessageBoxCaption = _T("m_PrintableReport");
         reportViewer1.Resources.MissingReportSource = _T("m_MissingReportSource");
         reportViewer1.Resources.NoPageToDisplay = _T("m_NoPageToDisplay");
         reportViewer1.Resources.ProcessingReportMessage = _T("m_ProcessingReport");
         reportViewer1.Resources.StopProcessing = _T("m_Stop");

         // Parameters area text
         reportViewer1.Resources.ReportParametersFalseValueLabel = _T("m_False");
         reportViewer1.Resources.ReportParametersInvalidValueText = _T("m_InvalidValue");
         reportViewer1.Resources.ReportParametersNoValueText = _T("n_NoValue");
         reportViewer1.Resources.ReportParametersNullText = _T("m_Null");
         reportViewer1.Resources.ReportParametersPreviewButtonText = _T("m_Preview");
         reportViewer1.Resources.ReportParametersSelectAllText = _T("m_SelectAll");
         reportViewer1.Resources.ReportParametersTrueValueLabel = _T("m_True");
         reportViewer1.Resources.ReportParametersSelectAValueText = _T("m_SelectAValue");
         reportViewer1.Resources.ReportParametersInputDataError = _T("m_InputDataError");

      }

      /// <summary>
      /// Initializes a new EntityBusinessCardReportWindow class.
      /// </summary>
      /// <param name="entity">Entity.</param>
      /// <param name="entityRole">Entity role type.</param>
      public EntityBusinessCardReportWindow(BOEntity entity, string entityRole, bool forceLoad)
         : this((EntityRoleType)Enum.Parse(typeof(EntityRoleType), entityRole))
      {
         // With forceLoad, the entity is reloaded from the server so that the report reflects
         // current data rather than whatever the caller held.
         if (forceLoad) //2.05: reload entity : ceci permet d'être sûr que le rapport est basé sur les données attendues.
         {
            MessagingError err = null;

            try
            {
               // Requests every property of the entity's type, since the card reports may read any
               // of them.
               Messaging.LoadBO(entity, entity.Type.Properties.Values, out err);
            }
            catch (Exception tex)
            {
               // A form cannot close itself from its constructor. The failure is only flagged
               // here, and the Shown handler closes the window.
               ManageExceptionDialog(tex);
               mustclose = true;
               return;
            }

            // A null error is treated as success; only a non-success status aborts.
            if (err != null && err.Status != ResponseStatus.Success)
            {
               ManageMessagingError(err);
               mustclose = true;
               return;
            }
         }

         // Entity is assigned only after a successful load. On failure it stays unset, which is
         // why LoadReport must never run when mustclose is set.
         Entity = entity;
         TabText = Text = string.Format(_T("m_PrintableReportTitle"), Entity.DisplayName);

         UIDictionary.Instance.ApplyOnMenuStrips(this.stripTabClose.DropDownItems);


      }
      /// <summary>
      /// Initializes a new EntityBusinessCardReportWindow class.
      /// </summary>
      /// <param name="entity">Entity.</param>
      /// <param name="entityRole">Entity role type.</param>
      public EntityBusinessCardReportWindow(BOEntity entity, string entityRole) : this(entity, entityRole, true)
      {
      }

      /// <summary>
      /// Load Report.
      /// </summary>
      private void LoadReport()
      {
         // Reading Handle forces the native window to exist, so the reports receive a valid
         // handle.
         IntPtr handle = this.Handle;

         InstanceReportSource instanceReportSource = new InstanceReportSource();

         // Project and CaseManagement have no case, so for those roles no report document is
         // assigned to the source.
         switch (EntityRole)
         {
            case EntityRoleType.Company:
               // The language code is passed upper-cased to every report; each report also gets
               // the template folder and Program.NumberFormat.
               instanceReportSource.ReportDocument = new CompanyPrintableReport(Entity, configPath, UserSettings.LanguageCode.ToUpper(), handle, Program.NumberFormat);
               break;
            case EntityRoleType.Beneficiary:               
               instanceReportSource.ReportDocument = new BeneficiaryPrintableReport(Entity, configPath, UserSettings.LanguageCode.ToUpper(), handle, Program.NumberFormat);
               break;
            case EntityRoleType.Contractor:
               instanceReportSource.ReportDocument = new ContractorPrintableReport(Entity, configPath, UserSettings.LanguageCode.ToUpper(), handle, Program.NumberFormat);
               break;
            case EntityRoleType.Contract:
               instanceReportSource.ReportDocument = new ContractPrintableReport(Entity, configPath, UserSettings.LanguageCode.ToUpper(), handle, Program.NumberFormat);
               break;
         }

         reportViewer1.ZoomMode = Telerik.ReportViewer.WinForms.ZoomMode.Percent;
         // Opens at a fixed 75 percent zoom in print-preview layout. The zoom mode must be Percent
         // for ZoomPercent to apply.
         reportViewer1.ZoomPercent = 75;
         reportViewer1.ViewMode = Telerik.ReportViewer.WinForms.ViewMode.PrintPreview;

         // The source is assigned after the view settings, and RefreshReport then starts report
         // processing.
         reportViewer1.ReportSource = instanceReportSource;
         reportViewer1.Refresh();
         reportViewer1.RefreshReport();
      }



      /// <summary>
      /// To handle the disposable stuff.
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
      /// Closes the window if loading failed, otherwise loads the report.
      /// </summary>
      private void EntityBusinessCardReportWindow_Shown(object sender, EventArgs e)
      {
         // The failure from the constructor is acted on here because the form can close itself
         // once it is shown. Returning skips LoadReport, which would use an unset Entity.
         if (mustclose)
         {
            this.Close();
            return;
         }

         LoadReport();
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.reportViewer1 = new Telerik.ReportViewer.WinForms.ReportViewer();
         this.SuspendLayout();
         // 
         // reportViewer1
         // 
         this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.reportViewer1.Location = new System.Drawing.Point(0, 0);
         this.reportViewer1.Name = "reportViewer1";
         this.reportViewer1.Size = new System.Drawing.Size(702, 591);
         this.reportViewer1.TabIndex = 0;
         // 
         // EntityBusinessCardReportWindow
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.ClientSize = new System.Drawing.Size(702, 591);
         this.Controls.Add(this.reportViewer1);
         this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
                     | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
                     | WeifenLuo.WinFormsUI.Docking.DockAreas.Document)));
         this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.MinimizeBox = false;
         this.Name = "EntityBusinessCardReportWindow";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.TabText = "m_PrintableReportWnd";
         this.Text = "m_PrintableReportWnd";
         this.Shown += new System.EventHandler(this.EntityBusinessCardReportWindow_Shown);
         this.ResumeLayout(false);

      }
      #endregion
      private Telerik.ReportViewer.WinForms.ReportViewer reportViewer1;
   }
}
