using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Com.Sydevan.GET.ClientComponents;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	/// <summary>
	/// Asks which of the dashboards available for a selection the Monitoring task opens: a checked list of the
	/// dashboards (all checked at first); OK gives the checked ones in SelectedDescriptors.
	/// </summary>
	public class MonitoringDashboardSelectionWindow : Form
	{
		private readonly CheckedListBox _list;
		private readonly List<DashboardDescriptor> _descriptors;

		public MonitoringDashboardSelectionWindow(IEnumerable<DashboardDescriptor> descriptors)
		{
			_descriptors = new List<DashboardDescriptor>(descriptors);
			Text = TranslationDictionary.TranslateKey("m_SelectDashboards");
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			Width = 360;
			Height = 300;

			_list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
			foreach (DashboardDescriptor d in _descriptors)
				_list.Items.Add(TranslationDictionary.TranslateKey(d.TitleMnemonic), true);

			Button ok = new Button { Text = TranslationDictionary.TranslateKey("m_OK"), DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = TranslationDictionary.TranslateKey("m_Cancel"), DialogResult = DialogResult.Cancel };
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.Add(_list);
			Controls.Add(buttons);
		}

		/// <summary>The dashboards checked by the user.</summary>
		public IEnumerable<DashboardDescriptor> SelectedDescriptors
		{
			get { return _list.CheckedIndices.Cast<int>().Select(i => _descriptors[i]).ToList(); }
		}
	}
}
