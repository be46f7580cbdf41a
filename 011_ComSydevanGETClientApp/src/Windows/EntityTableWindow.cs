/*
 * Shows entities in one table control, passes its selection and double clicks on to the window's
 * selection and default-task handling, and exports the rows it holds. The list constructor takes
 * its display type from its first entity.
 */
using System.Windows.Forms;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientApp.Controls;

namespace Com.Sydevan.GET.ClientApp.Windows
{
    /// <summary>
    /// Lists entities of one type in a table (the DirectList task, the parents or children of a
    /// relation list).
    /// </summary>
    public class EntityTableWindow : BOTableWindow
    {
        private readonly BOTableControl _table;

        public EntityTableWindow(BOEntityDef type)
        {
            _table = new BOTableControl();
            _table.Dock = DockStyle.Fill;
            _table.DisplayType = type;
            _table.SelectionChanged += (s, e) => SelectionChangedTo(new BOList(_table.Selection));
            _table.ElementsDoubleClicked += (s, e) => RunDoubleClickTask(new BOList(e.Content));
            Controls.Add(_table);
            // A null type gives the generic m_Entities title; otherwise the type's plural
            // mnemonic, m_entity_<type>_p.
            Text = TabText = type == null ? _T("m_Entities") : _T("m_entity_" + type.Name + "_p");
        }

        /// <summary>
        /// An empty list passes a null type, so the window keeps the generic title.
        /// </summary>
        public EntityTableWindow(BOEntityList entities)
            : this(entities.Count > 0 ? entities[0].Type : null)
        {
            Add(new BOList(entities));
        }

        public void Add(BOList items)
        {
            _table.Add(items, true);
        }

        protected override void OnShowTreeChanged()
        {
            // An entity list has no tree.
        }

        public override BOList GetExportableItems()
        {
            // Exports every row in the table, not just the selected ones.
            return new BOList(_table.Content);
        }
    }
}
