using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.ConfigurationLayer;
using XPExplorerBar;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	/// <summary>
	/// The "details" group of the frame's task pane: the name and type of the business object last selected in a
	/// window, with a link opening its business card.
	/// </summary>
	public class BODetailsExpando : Expando
	{
		private readonly Label _lblName;
		private readonly Label _lblType;
		private readonly LinkLabel _lnkCard;
		private BO _bo;

		public event EventHandler<TaskSelectedEventArgs> CustomTaskSelected;

		public BODetailsExpando()
		{
			// Built before the dictionary is loaded: the texts are keys, as in the designer files, that the frame's
			// ApplyOnForm translates with its own; the items stand one under another.
			AutoLayout = true;
			Text = "m_Details";
			_lblName = new Label { AutoSize = false, Width = 170, Height = 32, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold), Text = "m_NoSelection" };
			_lblType = new Label { AutoSize = true };
			_lnkCard = new LinkLabel { AutoSize = true, Text = "m_BusinessCard", Visible = false };
			_lnkCard.LinkClicked += (s, e) => RaiseTask(FrameworkWindow.Tasks.BusinessCard, "mode=dynamic");
			Items.AddRange(new Control[] { _lblName, _lblType, _lnkCard });
		}

		/// <summary>The business object shown (null: none).</summary>
		public BO BO
		{
			get { return _bo; }
			set
			{
				_bo = value;
				_lblName.Text = value == null ? TranslationDictionary.TranslateKey("m_NoSelection") : value.Name;
				_lblType.Text = value == null ? string.Empty : TranslationDictionary.TranslateKey("m_entity_" + value.TypeName);
				_lnkCard.Visible = value is BOEntity;
			}
		}

		private void RaiseTask(string task, string parameters)
		{
			if (_bo == null || CustomTaskSelected == null)
				return;
			TaskSelectedEventArgs args = new TaskSelectedEventArgs(task, new BOList(new[] { _bo }));
			args.TaskParameters = parameters;
			CustomTaskSelected(this, args);
		}
	}
}
