/*
 * Event data built from a KPIValueEventArgs paired with a graph window. The definition, property
 * definition and value are read once in the constructor and exposed through read-only properties.
 */
using System;
using Com.Sydevan.GET.ClientApp.Windows;
using Com.Sydevan.GET.ClientApp.GoComponents.GoColors;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer;

namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs.Legends
{
	public class LegendSelectionEventArgs : EventArgs
	{
		private GenericGraphWindow graphWnd;
		private BODef def;
		private BOPropertyDef propdef;
		private object value;

		/// <summary>
		/// args must not be null, since its three members are read immediately. Later changes to
		/// args are not seen by the stored fields.
		/// </summary>
		public LegendSelectionEventArgs(KPIValueEventArgs args, GenericGraphWindow graphWnd)
		{
			this.graphWnd = graphWnd;
			this.def = args.Definition;
			this.propdef = args.PropertyDefinition;
			this.value = args.Value;
		}

		public BODef Definition { get { return this.def; } }

		public BOPropertyDef PropertyDefinition { get { return this.propdef; } }

		public object Value { get { return this.value; } }

		public GenericGraphWindow GraphWindow { get { return this.graphWnd; } }
	}
}
