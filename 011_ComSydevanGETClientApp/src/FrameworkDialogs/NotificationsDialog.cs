/*
 * Shows the main window's pending notifications in a list, with a detail pane for the selected
 * one. The list is filled in the constructor, and OnLoad selects the top row, which fills the
 * detail pane through the selection handler. The restart button closes with Abort, the OK button
 * closes with Cancel, and clearing empties the main window's queue and rebuilds the list.
 */
using System;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    public partial class NotificationsDialog : GETWindow
    {
        public NotificationsDialog()
        {
            InitializeComponent();

            FormScaleHelper.ApplyScale(this, new System.Drawing.SizeF(96, 96),
                System.Windows.Forms.AutoScaleMode.Dpi);

            Icon = System.Drawing.Icon.FromHandle(GeneralResources.notification_normal.GetHicon());

            Translate();

            RefreshList();
        }

        private void RefreshList()
        {
            lvEvents.Items.Clear();

            ListViewItem item;

            // Locked as the main window locks it to queue a notification from another thread.
            lock (Program.MainWindow.PendingNotifications)
            {
                foreach (Notification not in Program.MainWindow.PendingNotifications)
                {
                    // Tag keeps the Notification itself, which the selection handler reads back to
                    // fill the detail pane.
                    item = new ListViewItem(new string[] { not.When.ToString("yyyyMMdd HH:mm"), _T(not.Title) });
                    item.Tag = not;

                    // Inserting at index 0 reverses the enumeration order: if the queue yields A
                    // then B, the list shows B above A.
                    lvEvents.Items.Insert(0, item);
                }
            }

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (lvEvents.Items.Count > 0)
            {
                // Selecting the first row raises SelectedIndexChanged, which fills the title,
                // text, icon and restart button state.
                lvEvents.SelectedIndices.Add(0);
            }
            else
            {
                ulNotificationTitle.ForeColor = System.Drawing.Color.Silver;
                ulNotificationTitle.Text = lblNotificationText.Text = _T("m_NoNotification");
                pbNotificationIcon.Image = GeneralResources.default_icon;
            }
        }

        private void lvEvents_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires when a selection is removed, leaving no selected items; the
            // detail pane then keeps its previous content.
            if (lvEvents.SelectedItems.Count > 0)
            {
                Notification notification = lvEvents.SelectedItems[0].Tag as Notification;

                ulNotificationTitle.Text = _T(notification.Title);
                ulNotificationTitle.ForeColor = FrameworkWindow.NotificationColor(notification.NotificationType);

                lblNotificationText.Text = _T(notification.Text);

                pbNotificationIcon.Image = FrameworkWindow.NotificationImage(notification.NotificationType);

                btnRestart.Enabled = notification.NotificationType ==
                    NotificationType.ClientRestartNeeded;
            }
        }

        private void btnRestart_Click(object sender, EventArgs e)
        {
            // Abort lets the caller tell a restart request apart from the Cancel that OK returns.
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }

        private void btnClearQueue_Click(object sender, EventArgs e)
        {
            Program.MainWindow.ClearNotifications();

            // The handler ignores an empty selection, so the detail pane still shows the last
            // notification after the list is emptied.
            RefreshList();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
