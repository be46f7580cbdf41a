using System;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Filter;
using WeifenLuo.WinFormsUI.Docking;

namespace Com.Sydevan.GET.ClientApp
{
    /// <summary>
    /// A task chosen by the user: either a search request (on entities, on relations, or an expert
    /// search on one business object type) or a named task run on a selection of business objects.
    /// Raised by the menus and the windows, handled by FrameworkWindow.CustomTaskSelected.
    /// </summary>
    public class TaskSelectedEventArgs : EventArgs
    {
        #region Fields

        private readonly string _task;
        private readonly TaskTargetTypeEnum _target;
        private readonly string _filterName;
        private readonly BOList _items;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// A task that runs without a selection (it reads its target from TaskParameters).
        /// </summary>
        public TaskSelectedEventArgs(string task)
            : this(task, (BOList)null)
        {
        }

        /// <summary>
        /// A task on a selection; the list may hold entities, relations or both. A task given as
        /// "task\parms", as the menus write it, is split into Task and TaskParameters.
        /// </summary>
        public TaskSelectedEventArgs(string task, BOList items)
        {
            int pos = task == null ? -1 : task.IndexOf('\\');
            _task = pos < 0 ? task : task.Substring(0, pos);
            TaskParameters = pos < 0 ? null : task.Substring(pos + 1);
            _items = items;
            _target = TaskTargetTypeEnum.Custom;
        }

        public TaskSelectedEventArgs(string task, BOEntity entity)
            : this(task, entity == null ? null : new BOList(entity))
        {
        }

        public TaskSelectedEventArgs(string task, BORelation relation)
            : this(task, relation == null ? null : new BOList(relation))
        {
        }

        /// <summary>
        /// A search request: SearchOnEntities and SearchOnRelations name the search filter to open,
        /// ExpertSearch names the entity or relation type to search on.
        /// </summary>
        public TaskSelectedEventArgs(TaskTargetTypeEnum target, string filterName)
        {
            _target = target;
            _filterName = filterName;
        }

        #endregion Constructors

        #region Properties

        public string Task
        {
            get { return _task; }
        }

        public string FilterName
        {
            get { return _filterName; }
        }

        /// <summary>
        /// Free parameters of the task, such as "url=...", "fn=details" or "mode=dynamic".
        /// </summary>
        public string TaskParameters { get; set; }

        /// <summary>
        /// Whether the window that raised the task is closed before the task runs.
        /// </summary>
        public bool CloseSender { get; set; }

        /// <summary>
        /// The dock panel the task's window opens in; null means the main dock panel.
        /// </summary>
        public DockPanel TargetPanel { get; set; }

        public CaseMgmtFilter CmFilter { get; set; }

        public bool IsSearch
        {
            get
            {
                return _target == TaskTargetTypeEnum.SearchOnEntities ||
                       _target == TaskTargetTypeEnum.SearchOnRelations ||
                       _target == TaskTargetTypeEnum.ExpertSearch;
            }
        }

        public bool ExpertSearch
        {
            get { return _target == TaskTargetTypeEnum.ExpertSearch; }
        }

        /// <summary>
        /// True for an entity search, or for a task whose selection holds entities.
        /// </summary>
        public bool OnEntities
        {
            get
            {
                if (IsSearch) return _target == TaskTargetTypeEnum.SearchOnEntities;
                return _items != null && _items.HasEntities;
            }
        }

        /// <summary>
        /// True for a relation search, or for a task whose selection holds relations.
        /// </summary>
        public bool OnRelations
        {
            get
            {
                if (IsSearch) return _target == TaskTargetTypeEnum.SearchOnRelations;
                return _items != null && _items.HasRelations;
            }
        }

        /// <summary>
        /// The entities of the selection, or null when it holds none.
        /// </summary>
        public BOList Entities
        {
            get { return (_items != null && _items.HasEntities) ? new BOList(_items.Entities) : null; }
        }

        /// <summary>
        /// The relations of the selection, or null when it holds none.
        /// </summary>
        public BOList Relations
        {
            get { return (_items != null && _items.HasRelations) ? new BOList(_items.Relations) : null; }
        }

        #endregion Properties

        public override string ToString()
        {
            if (IsSearch)
            {
                return String.Format("{0} '{1}' ({2})", _target, _filterName, TaskParameters);
            }
            return String.Format("{0} on {1} item(s) ({2})", _task, _items == null ? 0 : _items.Count, TaskParameters);
        }
    }
}
