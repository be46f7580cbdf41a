using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Controllers;
using Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.Views;
using Com.Sydevan.GET.ClientApp.Windows.CaseManagement.Interfaces;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.CaseManagement.MvcViews
{
    /// <summary>
    /// Shows a link of a case's history (one added to the case, or an open link that was sent) with its
    /// description; a click on the link opens it.
    /// </summary>
    public class DisplayOpenLinkView : Form, ICmPopUpView
    {
        private CmPopUpController _controller;
        private readonly Label lblLinkDesc = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 60 };
        private readonly LinkLabel lnkLink = new LinkLabel { Dock = DockStyle.Top, AutoSize = false, Height = 40 };
        private readonly Button btnClose = new Button { Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };

        /// <summary>
        /// Get/set the link
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Get/set the link description
        /// </summary>
        public string LinkDescription { get; set; }

        /// <param name="isOpenLinkSent">True for an open link sent from the case, false for a link added to it.</param>
        public DisplayOpenLinkView(bool isOpenLinkSent)
        {
            Size = new Size(420, 200);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Padding = new Padding(8);
            Controls.AddRange(new Control[] { btnClose, lnkLink, lblLinkDesc });
            CancelButton = btnClose;
            Text = _T(isOpenLinkSent ? "m_openLinkSent" : "m_linkWindow");
            btnClose.Text = _T("m_close");
            lnkLink.LinkClicked += lnkLink_LinkClicked;
            Load += (s, e) =>
            {
                lblLinkDesc.Text = LinkDescription;
                lnkLink.Text = Link;
            };
        }

        private static string _T(string key)
        {
            return TranslationDictionary.TranslateKey(key);
        }

        private void lnkLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(Link);
            }
            catch (Exception)
            {
                ((ICmView)this).SetWarningMessage("m_urlErr", string.Empty);
            }
        }

        DialogResult ICmView.SetWarningMessage(string warningLabel, string formattedWarningMessage)
        {
            if (string.IsNullOrEmpty(warningLabel))
            {
                return DialogResult.None;
            }
            return GETMessageBox.Show(string.Format(_T(warningLabel), formattedWarningMessage), null, false).Result;
        }

        /// <summary>
        /// Set the controller of this view
        /// </summary>
        public void SetController(IController controller)
        {
            _controller = (CmPopUpController)controller;
        }
    }
}
