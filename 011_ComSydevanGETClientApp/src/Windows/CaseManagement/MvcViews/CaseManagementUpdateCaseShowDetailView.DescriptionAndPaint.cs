/*
 * Handles the case description editor and the black/white list indicator in the case detail
 * window. ConfirmCaseDescriptionChanges compares the edited text with the stored Base64
 * description and asks the user to confirm. On OK it sends the new text and a state-change reason
 * through the controller; on Cancel it restores the stored text, and its boolean result tells the
 * caller whether to continue. The Paint handler locks the description box for users who are
 * neither supervisors of the case nor assigned to it. PaintBlackWhiteListIndicator draws a small
 * flag whose colour depends on the label's Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Entities;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Enumerations;
using Com.Sydevan.GET.BusinessLayer.Helpers;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.MessagingLayer;
using Telerik.WinControls.UI;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows.CaseManagement.MvcViews
{
    public partial class CaseManagementUpdateCaseShowDetailView : GETEntityWindow, ICmUpdateCaseDetailsView
    {
        /// <summary>
        /// Returns false only when the user cancels a pending change. It returns true when the box
        /// is empty, no description is stored, the text is unchanged, or the change was saved.
        /// </summary>
        bool ConfirmCaseDescriptionChanges()
        {
            var returnValue = true;
            if(txtDescription.Text.Length>0)
            {
                // The stored description is Base64-encoded, so it is decoded before the
                // comparison. When no description is stored yet, no prompt is shown.
                if((CmCaseDetail!=null) && (CmCaseDetail.LatestCaseInfo != null) && (!string.IsNullOrEmpty(CmCaseDetail.LatestCaseInfo.CaseInfoDescription)) && CmCaseDetail.LatestCaseInfo.CaseInfoDescription != null && (txtDescription.Text != CmCaseDetail.LatestCaseInfo.CaseInfoDescription.DecodeFromBase64String()))
                {
                    var dlgResult = MessageBox.Show(this, String.Format(_T("m_confirmChanges"), _T("m_Description"), _T("m_Case"), _T("m_warning")), _T("m_applyChanges"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (dlgResult.Equals(DialogResult.OK))
                    {
                        // The change detail is wrapped in a reason stamped with the current UTC
                        // time and sent with the new text.
                        var cmStateChangeDetail = HandleCaseDescriptionChanges();
                        var cmReason = new CmStateChangeReason
                                           {
                                               CaseId = CmCaseDetail.CaseId,
                                               CmCaseStateReasonChangeDate = DateTimeOffset.UtcNow,
                                               CmCaseStateChangeDetailList = new List<CmStateChangeDetail> { cmStateChangeDetail }
                                           };
                        _caseManagementController.UpdateCaseDescription(txtDescription.Text, cmReason);
                        GETMessageBox.Show(String.Format(_T("m_changesSuccess"), _T("m_case"), _T("m_description")), MessageBoxButtons.OK);
                        btnSaveCaseDesc.Visible = false;
                    }
                    else
                    {
                        // Detaching the handler keeps txtDescription_TextChanged from running for
                        // this programmatic restore. It is re-attached once the text is reset.
                        txtDescription.TextChanged -= txtDescription_TextChanged;
                        txtDescription.Text = CmCaseDetail.LatestCaseInfo.CaseInfoDescription.DecodeFromBase64String();
                        btnSaveCaseDesc.Visible = false;
                        txtDescription.TextChanged += txtDescription_TextChanged;
                        returnValue = false;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Runs on every repaint. It only ever sets ReadOnly to true and never clears it. The null
        /// check is on CmCaseDetail.CaseId, while the permission calls use the CaseId property.
        /// </summary>
        private void txtDescription_Paint(object sender, PaintEventArgs e)
        {
            var rtb = (RadTextBox)sender;
            if (CmCaseDetail != null)
            {
                if (CmCaseDetail.CaseId != null)
                {
                    if (!Messaging.IsUserCaseSupervisor(CaseId))
                    {
                        if (!Messaging.IsUserAssignedToCase(CaseId))
                        {
                            rtb.ReadOnly = true;
                            rtb.TextBoxElement.ForeColor = Color.Black;
                            rtb.TextBoxElement.Font = new Font(rtb.Font, FontStyle.Regular);
                            rtb.TextBoxElement.BackColor = SystemColors.Control;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws only when the Tag is Intermediary or None; any other value leaves the picture box
        /// image as it was. The bitmap is sized to lblBwInd, not to pb. The triangle
        /// (10,5)-(20,10)-(10,13) is the flag, and the line from (10,13) to (10,17) is its pole.
        /// </summary>
        private void PaintBlackWhiteListIndicator(PictureBox pb)
        {
            if (lblBwInd.Tag.ToString()==BLackWhiteListEnum.Intermediary.ToString()||lblBwInd.Tag.ToString()==BLackWhiteListEnum.None.ToString())
            {
                var  bm = new Bitmap(lblBwInd.Width, lblBwInd.Height);
                Graphics g = Graphics.FromImage(bm);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bicubic;
                var brush = new SolidBrush(Color.Blue);
                System.Drawing.Drawing2D.FillMode fillmode = System.Drawing.Drawing2D.FillMode.Winding;
                System.Drawing.PointF point1 = new System.Drawing.PointF(10.0F, 5.0F);
                System.Drawing.PointF point2 = new System.Drawing.PointF(20.0F, 10.0F);
                System.Drawing.PointF point3 = new System.Drawing.PointF(10.0F, 13.0F);
                System.Drawing.PointF point4 = new System.Drawing.PointF(10.0F, 17.0F);
                System.Drawing.PointF[] curvePoints = { (point1), (point2), (point3) };
                // The blue brush created above is always replaced: Intermediary fills the flag
                // white, and None fills it black.
                if (lblBwInd.Tag.ToString() == BLackWhiteListEnum.Intermediary.ToString())
                {
                    brush = new SolidBrush(Color.White);
                }
                else
                {
                    brush = new SolidBrush(Color.Black);
                }

                g.FillPolygon(brush, curvePoints, fillmode);
                g.DrawLine(Pens.Black, point3, point4);
                g.DrawPolygon(Pens.Black, curvePoints);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
                pb.Image = bm;
            }
        }

        /// <summary>
        /// Disposes the designer's component container before the base window cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
