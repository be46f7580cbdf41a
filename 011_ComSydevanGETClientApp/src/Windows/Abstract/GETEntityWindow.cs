using System;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using PRIRONOR;

namespace Com.Sydevan.GET.ClientApp.Windows.Abstract
{
    /// <summary>
    /// A window that shows one entity: the business card, the composite page, the reports, the
    /// graph and the case-management windows.
    /// </summary>
    public class GETEntityWindow : GETWindow
    {
        #region Fields

        private BOEntity
            _entity;

        private CurtainForm
            _curtain;

        #endregion Fields

        #region Events

        public event EventHandler
            EntityChanged;

        #endregion Events

        #region Constructor

        /// <summary>
        /// The window subscribes its own virtual handler, so subclasses react by overriding
        /// OnEntityChanged and must not subscribe it again.
        /// </summary>
        public GETEntityWindow()
        {
            _entity = null;
            this.EntityChanged += OnEntityChanged;
        }

        #endregion Constructor

        #region Properties

        public BOEntity Entity
        {
            get
            {
                return _entity;
            }
            set
            {
                if (_entity == value)
                    return;
                _entity = value;
                if (EntityChanged != null)
                    EntityChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// When set, the window's last picture stays over it while a new entity loads
        /// (ShowCurtain) and fades away once the new content is drawn (HideCurtain).
        /// </summary>
        public bool UseCurtain { get; set; }

        #endregion Properties

        protected void ShowCurtain()
        {
            if (!UseCurtain || !this.Visible)
                return;
            if (_curtain == null || _curtain.IsDisposed)
                _curtain = new CurtainForm();
            _curtain.Show(this);
        }

        protected void HideCurtain()
        {
            if (_curtain != null && !_curtain.IsDisposed)
                _curtain.Fade();
        }

        public virtual void OnEntityChanged(object sender, EventArgs args)
        {

        }
    }
}
