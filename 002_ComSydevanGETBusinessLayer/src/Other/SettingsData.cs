using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Com.Sydevan.GET.BusinessLayer.Other
{
	/// <summary>
	/// One user setting as the server keeps it: the name of its type (for example "Int32") and its
	/// value written with the invariant culture.
	/// </summary>
	public sealed class SettingsEntry
	{
		public SettingsEntry(string typeName, string value)
		{
			TypeName = typeName;
			Value = value;
		}

		public string TypeName { get; private set; }

		public string Value { get; private set; }

		/// <summary>
		/// The type named by TypeName, a System type; String when there is none of that name.
		/// </summary>
		public Type ValueType
		{
			get
			{
				if (string.IsNullOrEmpty(TypeName))
					return typeof(string);
				return Type.GetType(TypeName, false) ?? Type.GetType("System." + TypeName, false) ?? typeof(string);
			}
		}

		/// <summary>
		/// The value as an instance of ValueType.
		/// </summary>
		public object CastedValue
		{
			get { return SettingsData.Parse(Value, ValueType); }
		}
	}

	/// <summary>
	/// The user settings the server keeps for a user, by "Section.Key" name.
	/// </summary>
	public sealed class SettingsData : IXmlSerializable, ICloneable
	{
		private const string xmlElmtEntry = "Entry";
		private const string xmlAttrKey = "key";
		private const string xmlAttrType = "type";

		private readonly Dictionary<string, SettingsEntry> entries = new Dictionary<string, SettingsEntry>();

		public IEnumerable<string> Keys
		{
			get { return entries.Keys; }
		}

		public SettingsEntry this[string key]
		{
			get { return entries[key]; }
		}

		public bool HasKey(string key)
		{
			return entries.ContainsKey(key);
		}

		/// <summary>
		/// Adds or replaces a setting.
		/// </summary>
		public void Add(string key, string typeName, string value)
		{
			entries[key] = new SettingsEntry(typeName, value);
		}

		public void Clear()
		{
			entries.Clear();
		}

		public T GetValueOrDefault<T>(string key, T defaultValue)
		{
			SettingsEntry entry;
			if (!entries.TryGetValue(key, out entry))
				return defaultValue;
			return (T)Parse(entry.Value, typeof(T));
		}

		public T GetValueOrDefault<T>(string section, string key, T defaultValue)
		{
			return GetValueOrDefault(section + "." + key, defaultValue);
		}

		public void SetValue<T>(string key, T value)
		{
			Add(key, typeof(T).Name, Convert.ToString(value, CultureInfo.InvariantCulture));
		}

		internal static object Parse(string value, Type type)
		{
			if (type == typeof(string) || value == null)
				return value;
			if (type.IsEnum)
				return Enum.Parse(type, value);
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		public object Clone()
		{
			SettingsData copy = new SettingsData();
			foreach (KeyValuePair<string, SettingsEntry> pair in entries)
				copy.entries.Add(pair.Key, pair.Value);
			return copy;
		}

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reads the entries of the element the reader sits on and leaves the reader on its end
		/// tag (after it, when it is empty).
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			entries.Clear();
			bool isEmpty = reader.IsEmptyElement;
			reader.Read();
			reader.MoveToContent();
			if (isEmpty)
				return;

			while (reader.IsStartElement(xmlElmtEntry))
			{
				string key = reader.GetAttribute(xmlAttrKey);
				string type = reader.GetAttribute(xmlAttrType);
				Add(key, type, reader.ReadElementString());
				reader.MoveToContent();
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			foreach (KeyValuePair<string, SettingsEntry> pair in entries)
			{
				writer.WriteStartElement(xmlElmtEntry);
				writer.WriteAttributeString(xmlAttrKey, pair.Key);
				writer.WriteAttributeString(xmlAttrType, pair.Value.TypeName);
				writer.WriteString(pair.Value.Value);
				writer.WriteEndElement();
			}
		}

		#endregion
	}
}
