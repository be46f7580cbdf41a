using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.Other
{
	/// <summary>
	/// A language the user interface can be shown in: its code (for example "en" or "fr-BE") and
	/// its name, which may be a dictionary key starting with "m_".
	/// </summary>
	public sealed class Language : IXmlSerializable
	{
		private const string xmlAttrCode = "code";
		private const string xmlAttrName = "name";

		public Language()
		{
		}

		public Language(string code, string name)
		{
			Code = code;
			Name = name;
		}

		public string Code { get; private set; }

		public string Name { get; private set; }

		public override string ToString()
		{
			return string.Format("[{0}] {1}", Code, Name);
		}

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			Code = reader.GetAttribute(xmlAttrCode);
			Name = reader.GetAttribute(xmlAttrName);
			// Like the other elements of an ArrayContainer, an empty element is left where it is
			// and any other one on its end tag.
			if (!reader.IsEmptyElement)
			{
				reader.Read();
				while (reader.NodeType != XmlNodeType.EndElement)
					reader.Skip();
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(xmlAttrCode, Code);
			writer.WriteAttributeString(xmlAttrName, Name);
		}

		#endregion
	}
}
