/*
 * Declares shared enums and delegate types for the client components: column flags and content
 * kinds, business-object column markers, access levels, dashboard filter items and load results,
 * and filter control kinds. Many members are aliases that share another member's value.
 */
using System;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientComponents
{
	/// <summary>
	/// Values combine bitwise; Standard is zero, so it means no flag is set, and HasFlag(Standard)
	/// is true for every value.
	/// </summary>
	[Flags()]
	public enum ColumnType: byte
	{
		Standard = 0x00,
		Default = Standard,
		Normal = Standard,
		Alert = 0x01,
		WithXml = 0x02,
		
		/// <summary>
		/// Combined flags, e.g. AlertWithXml is 0x01 | 0x02 = 0x03.
		/// </summary>
		AlertWithXml = Alert | WithXml,

		Trend = 0x04,
		TrendWithXml = Trend | WithXml,

		/// <summary>
		/// Kinds of content a column shows, set alongside the flags above.
		/// </summary>
		Geo = 0x08,
		Normalizable = 0x10,
		Image = 0x20,
		Numeric = 0x40,
	}

	public enum BOColumnMarker: byte
	{
		Property,
		ObjectID,
		DisplayName,
		Icon,
		TagObject,
		NbrCaseAlerts,

		/// <summary>
		/// Each alias equals the member it names, e.g. GEO and BusinessIcon both equal Icon (3).
		/// </summary>
		NONE = Property,
		None = Property,
		Name = ObjectID,
		Label = DisplayName,
		GEO = Icon,
		BusinessIcon = Icon,
		Delegated_Content = TagObject,
	}

	public enum Access: byte
	{
		Public,
		Licensed,

		ReadOnly = Public,
		readonly_ = Public,
		ReadWrite = Public,
	}

	public enum DashboardFilterSpecialItem { None, CaseStatus, clsCompetentCRD };

	/// <summary>
	/// Stored as a byte; NoError is 0, the default value of the type.
	/// </summary>
	public enum DashboardLoadError : byte
	{
		NoError,
		FileNotFound,
		MissingSignature,
		BadSignature,
		XmlError
	};

	public enum FilterControlType
	{
		None,
		TextBox,
		Slider,
		ComboBox,
		ComboBoxDistinct,
		AlarmRange,
		TriStateComboBox,
		Interval,
		MultiSelect,
		OpIdSelector,
		DateInterval,
		NumericUpDown,
		NumericBox,
		IntegerBox,
		AlarmOperator,
		IntegerInterval,
		SubString,
		ComboOrTree,
		MultipleSelection,
		TrackBar,
		BOOLEAN,
		/// <summary>
		/// Alias of ComboBox (3), so both names compare equal and ToString may return either.
		/// </summary>
		Combobox = ComboBox,
	};

	[Obsolete("Used only by the GridView version of dashboard component")]
	public delegate object QueryTagValueDelegate(object tag);
	[Obsolete("Used only by the GridView version of dashboard component")]
	public delegate string QueryTagTooltipDelegate(object tag);
	[Obsolete("Used only by the GridView version of dashboard component")]
	public delegate string QueryTagNameDelegate(object tag);
}
