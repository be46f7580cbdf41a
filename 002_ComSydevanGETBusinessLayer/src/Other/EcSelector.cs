using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.Other
{
	/// <summary>
	/// One combination of member state, managing authority and operational programme found in
	/// the data; any of the three may be missing.
	/// </summary>
	public sealed class EcSelectorItem
	{
		public EcSelectorItem()
		{
		}

		public EcSelectorItem(int? memberState, int? managingAuthority, string operationalProgramId)
		{
			MemberState = memberState;
			ManagingAuthority = managingAuthority;
			OperationalProgramId = operationalProgramId;
		}

		public int? MemberState { get; set; }

		public int? ManagingAuthority { get; set; }

		public string OperationalProgramId { get; set; }
	}

	/// <summary>
	/// The distinct combinations of member state, managing authority and operational programme
	/// the server holds, from which the operational programme selector offers its choices.
	/// </summary>
	public sealed class EcSelector : IXmlSerializable
	{
		private const string xmlElmtItem = "Item";
		private const string xmlAttrMemberState = "ms";
		private const string xmlAttrManagingAuthority = "ma";
		private const string xmlAttrOperationalProgram = "op";

		public EcSelector()
		{
			EcSelectorList = new List<EcSelectorItem>();
		}

		public List<EcSelectorItem> EcSelectorList { get; set; }

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reads the items of the element the reader sits on and leaves the reader on its end tag
		/// (after it, when it is empty).
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			EcSelectorList = new List<EcSelectorItem>();
			bool isEmpty = reader.IsEmptyElement;
			reader.Read();
			reader.MoveToContent();
			if (isEmpty)
				return;

			while (reader.IsStartElement(xmlElmtItem))
			{
				EcSelectorList.Add(new EcSelectorItem(ReadInt(reader, xmlAttrMemberState),
					ReadInt(reader, xmlAttrManagingAuthority), reader.GetAttribute(xmlAttrOperationalProgram)));
				reader.Skip();
				reader.MoveToContent();
			}
		}

		private static int? ReadInt(XmlReader reader, string attr)
		{
			string value = reader.GetAttribute(attr);
			return value == null ? (int?)null : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public void WriteXml(XmlWriter writer)
		{
			foreach (EcSelectorItem item in EcSelectorList)
			{
				writer.WriteStartElement(xmlElmtItem);
				if (item.MemberState != null)
					writer.WriteAttributeString(xmlAttrMemberState, item.MemberState.Value.ToString(CultureInfo.InvariantCulture));
				if (item.ManagingAuthority != null)
					writer.WriteAttributeString(xmlAttrManagingAuthority, item.ManagingAuthority.Value.ToString(CultureInfo.InvariantCulture));
				if (item.OperationalProgramId != null)
					writer.WriteAttributeString(xmlAttrOperationalProgram, item.OperationalProgramId);
				writer.WriteEndElement();
			}
		}

		#endregion
	}
}
