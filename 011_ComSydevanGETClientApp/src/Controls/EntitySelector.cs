using System;
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.MessagingLayer;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// Search-form control that selects one entity of EntityDef by its ID: the typed ID is
    /// loaded from the server with the entity's display fields, its display name is shown
    /// beside the box, and evtEntitySelectionChanged is raised.
    /// </summary>
    public class EntitySelector : UserControl
    {
        private readonly TextBox txtId;
        private readonly Label lblName;
        private BOEntity selected;

        public event EventHandler evtEntitySelectionChanged;

        public EntitySelector()
        {
            txtId = new TextBox();
            txtId.Dock = DockStyle.Left;
            txtId.Width = 60;
            txtId.Validated += new EventHandler(txtId_Validated);
            lblName = new Label();
            lblName.Dock = DockStyle.Fill;
            lblName.AutoEllipsis = true;
            lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            Controls.Add(lblName);
            Controls.Add(txtId);
            Height = txtId.Height;
        }

        public BOEntityDef EntityDef { get; set; }

        /// <summary>
        /// The selected entity, null while none is.
        /// </summary>
        public BOEntity SelectedEntity
        {
            get { return selected; }
        }

        public void Reset()
        {
            txtId.Text = string.Empty;
            Select(null);
        }

        private void txtId_Validated(object sender, EventArgs e)
        {
            int id;
            BOEntity entity = null;
            if (EntityDef != null && int.TryParse(txtId.Text.Trim(), out id))
            {
                entity = new BOEntity(EntityDef, id);
                MessagingError err;
                Messaging.LoadBO(entity, EntityDef.DisplayFields, out err);
                if (err.Status != ResponseStatus.SUCCESS)
                    entity = null;
            }
            Select(entity);
        }

        private void Select(BOEntity entity)
        {
            if (entity == selected)
                return;
            selected = entity;
            lblName.Text = entity == null ? string.Empty : entity.DisplayName;
            if (evtEntitySelectionChanged != null)
                evtEntitySelectionChanged(this, EventArgs.Empty);
        }
    }
}
