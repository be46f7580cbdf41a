/*
 * Keeps the relation a window works on and announces each replacement. Setting Relation to a
 * different value raises RelationChanged, and the constructor subscribes the overridable
 * OnRelationChanged to that event, so subclasses react by overriding it rather than by wiring
 * their own handlers.
 */
using System;
using System.Windows.Forms;
using Com.BelroNex;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ClientApp.Controls;

namespace Com.Sydevan.GET.ClientApp.Windows.Abstract
{
    public class GETRelationWindow : GETWindow
    {
        #region Fields

        private BORelation
            _relation;

        #endregion Fields

        #region Events

        public event EventHandler
            RelationChanged;

        #endregion Events

        #region Constructor

        public GETRelationWindow()
        {
            _relation = null;
            this.RelationChanged += OnRelationChanged;
        }

        #endregion Constructor

        #region Properties

        public BORelation Relation
        {
            get
            {
                return _relation;
            }
            set
            {
                // Assigning an equal relation (by ==) raises nothing, so handlers run only when
                // the value really changes.
                if (_relation == value)
                    return;
                _relation = value;
                if (RelationChanged != null)
                    RelationChanged(this, new EventArgs());
            }
        }

        #endregion Properties

        public virtual void OnRelationChanged(object sender, EventArgs args)
        {

        }
    }
}
