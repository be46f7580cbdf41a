using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Controls;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    /// <summary>
    /// Lists relations of one type (a direct list of relations, or the neighbours of an entity
    /// through a relation), with the tree of their entities when asked for.
    /// </summary>
    public class RelationTableWindow : BOTableWindow
    {
        private readonly RelationTreeViewControl _relations;
        private readonly BOEntity _owner;

        public RelationTableWindow(BORelationDef type, BORelationList relations)
            : this(BOEntity.FakeEntity, type, relations, BOTableDisplayElements.All)
        {
        }

        /// <summary>
        /// The relations found around an entity; the columns shown are those of the given elements
        /// (the link, and the side opposite the entity).
        /// </summary>
        public RelationTableWindow(BOEntity owner, BORelationDef type, BORelationList relations, BOTableDisplayElements elements)
        {
            _owner = owner;
            _relations = new RelationTreeViewControl(type, (BOList)relations, elements, false);
            _relations.Dock = DockStyle.Fill;
            _relations.evtRelationDoubleClicked += (s, e) => RunDoubleClickTask(new BOList(e.Relation));
            _relations.evtEntitySelected += (s, e) => SelectionChangedTo(e.Entity == null ? new BOList() : new BOList(e.Entity));
            Controls.Add(_relations);
            Translate();
            string title = _T("m_relation_" + type.Name + "_p");
            Text = TabText = (owner == null || owner == BOEntity.FakeEntity) ? title : string.Format("{0} - {1}", owner.DisplayName, title);
        }

        protected override void OnShowTreeChanged()
        {
            _relations.ShowTree = ShowTree;
        }

        public override BOList GetExportableItems()
        {
            return _relations.Relations == null ? null : (BOList)_relations.Relations;
        }
    }
}
