using System;
using System.Drawing;
using System.Windows.Forms;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.Windows.Abstract;

namespace Com.Sydevan.GET.ClientApp.Windows
{
	/// <summary>
	/// Lists the errors written to the trace log during the session (the frame opens it on each logged error),
	/// newest last, with their time, severity, message and exception.
	/// </summary>
	public class LogWindow : GETWindow
	{
		private readonly ListView _list;

		public LogWindow()
		{
			Name = "LogWindow";
			Text = "m_LogWindow";
			_list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
			_list.Columns.Add("m_Time", 130);
			_list.Columns.Add("m_Severity", 80);
			_list.Columns.Add("m_Message", 420);
			_list.Columns.Add("m_Exception", 300);
			Controls.Add(_list);
			Translate();
			foreach (ColumnHeader column in _list.Columns)
				column.Text = _T(column.Text);
		}

		/// <summary>Number of entries shown.</summary>
		public int EntryCount
		{
			get { return _list.Items.Count; }
		}

		/// <summary>
		/// Adds a log entry; called from the logging thread too.
		/// </summary>
		public void LogEventHappend(object sender, LogEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<LogEventArgs>(LogEventHappend), sender, e);
				return;
			}
			ListViewItem item = new ListViewItem(new string[] {
				e.Timestamp.ToString("yyyy-MM-dd HH:mm:ss"),
				e.Severity.ToString(),
				e.Message ?? string.Empty,
				e.Error != null ? e.Error.GetType().Name + ": " + e.Error.Message : string.Empty });
			if (e.Severity == Severity.ERROR || e.Severity == Severity.CRITICAL || e.Severity == Severity.Exception)
				item.ForeColor = Color.DarkRed;
			_list.Items.Add(item);
			item.EnsureVisible();
		}
	}
}
