using System.Linq;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ClientApp.Controls;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    /// <summary>
    /// A window listing business objects in a table (the direct lists and the neighbours of the
    /// context tasks). Its items can be exported, and a double click runs the default task of their
    /// type.
    /// </summary>
    public abstract class BOTableWindow : GETWindow, IExportableContainer
    {
        private bool _showTree;

        /// <summary>
        /// Whether the table shows its tree of entities beside the list.
        /// </summary>
        public bool ShowTree
        {
            get { return _showTree; }
            set
            {
                _showTree = value;
                OnShowTreeChanged();
            }
        }

        protected abstract void OnShowTreeChanged();

        public abstract BOList GetExportableItems();

        /// <summary>
        /// Tells the frame which entities are selected, for the details window.
        /// </summary>
        protected void SelectionChangedTo(BOList selection)
        {
            BOEntityList entities = selection.Entities;
            if (entities.Count > 0)
                RaiseEntitiesSelectedEvent(entities);
            else
                RaiseNoEntitySelectedEvent();
        }
    }
}
