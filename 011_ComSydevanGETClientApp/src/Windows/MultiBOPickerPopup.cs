/*
 * Lists the given objects in a CheckedListBox, all checked at first, and maps the checked indices
 * back to the objects. This mapping works because the list items are added in the same order as
 * _items. OK and Cancel are the form's accept and cancel buttons, and OK is disabled while nothing
 * is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	/// <summary>
	/// Asks the user which of several business objects a task runs on: a checked list of the objects (all checked at
	/// first); OK gives the checked ones in SelectedElements.
	/// </summary>
	public class MultiBOPickerPopup : Form
	{
		private readonly CheckedListBox _list;
		private readonly List<BO> _items;

		public MultiBOPickerPopup(IEnumerable<BO> items)
		{
			// The input is copied into a list, so indices stay stable and the input sequence is
			// enumerated only once.
			_items = new List<BO>(items);
			Text = TranslationDictionary.TranslateKey("m_SelectElements");
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			MinimizeBox = false;
			MaximizeBox = false;
			Width = 360;
			Height = 320;

			_list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
			foreach (BO bo in _items)
				_list.Items.Add(Label(bo), true);
			// ItemCheck fires before the check state changes, so the OK update is posted with
			// BeginInvoke and runs after the new state is in place.
			_list.ItemCheck += (s, e) => BeginInvoke((Action)UpdateOkButton);

			Button ok = new Button { Text = TranslationDictionary.TranslateKey("m_OK"), DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			Button cancel = new Button { Text = TranslationDictionary.TranslateKey("m_Cancel"), DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.Add(_list);
			Controls.Add(buttons);
		}

		/// <summary>The objects checked by the user.</summary>
		public IEnumerable<BO> SelectedElements
		{
			// Returns a snapshot list, so later checks in the form do not change a result already
			// taken.
			get { return _list.CheckedIndices.Cast<int>().Select(i => _items[i]).ToList(); }
		}

		/// <summary>Checks or unchecks one object of the list.</summary>
		public void SetSelected(BO bo, bool selected)
		{
			// IndexOf finds the first equal object; an object not in the list is ignored.
			int index = _items.IndexOf(bo);
			if (index >= 0)
				_list.SetItemChecked(index, selected);
		}

		private void UpdateOkButton()
		{
			((Button)AcceptButton).Enabled = _list.CheckedIndices.Count > 0;
		}

		private static string Label(BO bo)
		{
			string name = bo.Name;
			string type = TranslationDictionary.TranslateKey("m_entity_" + bo.TypeName);
			// With a name, the label reads "Name (Type)"; without one, it reads as "Type 42",
			// where Type is the translation of "m_entity_" plus TypeName.
			return string.IsNullOrEmpty(name) ? string.Format("{0} {1}", type, bo.ID) : string.Format("{0} ({1})", name, type);
		}
	}
}
