using System.Linq;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.ClientComponents;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	/// <summary>
	/// Monitoring of a selection (task Monitoring): a dashboard whose grid holds only the selected entities.
	/// </summary>
	public class MonitoringWindow : DashboardWindow2
	{
		private readonly BOList _items;

		public MonitoringWindow(DashboardDescriptor descriptor, BOList items)
			: base(descriptor, null, null)
		{
			_items = items;
			Name = "Monitoring_" + descriptor.Name;
			FixedCondition = new BOAtomicFilterNode(BOPropertyDef.ID, AtomicOperatorEnum.Equal, items.Select(b => (object)b.ID).ToArray());
			EnableDoubleClickDefaultAction = true;
		}

		/// <summary>The monitored entities.</summary>
		public BOList Items
		{
			get { return _items; }
		}
	}
}
