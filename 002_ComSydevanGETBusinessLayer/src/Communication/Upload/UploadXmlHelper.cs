using System;
using System.Globalization;
using System.Xml;

namespace Com.Sydevan.GET.BusinessLayer.Communication.Upload
{
    /// <summary>
    /// Reading and writing of the attributes of the upload objects. Like the other elements of an
    /// ArrayContainer, an object read from an empty element leaves the reader on it, and one read
    /// from any other element leaves it on its end tag.
    /// </summary>
    internal static class UploadXmlHelper
    {
        public static void Write(XmlWriter writer, string name, object value)
        {
            if (value == null)
                return;
            string text;
            if (value is DateTime)
                text = ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            else if (value is byte[])
                text = Convert.ToBase64String((byte[])value);
            else
                text = Convert.ToString(value, CultureInfo.InvariantCulture);
            writer.WriteAttributeString(name, text);
        }

        public static string Text(XmlReader reader, string name)
        {
            return reader.GetAttribute(name);
        }

        public static int Int(XmlReader reader, string name, int dflt)
        {
            string s = reader.GetAttribute(name);
            return s == null ? dflt : int.Parse(s, CultureInfo.InvariantCulture);
        }

        public static long Long(XmlReader reader, string name)
        {
            string s = reader.GetAttribute(name);
            return s == null ? 0 : long.Parse(s, CultureInfo.InvariantCulture);
        }

        public static bool Bool(XmlReader reader, string name)
        {
            string s = reader.GetAttribute(name);
            return s != null && bool.Parse(s);
        }

        public static DateTime? Date(XmlReader reader, string name)
        {
            string s = reader.GetAttribute(name);
            return s == null ? (DateTime?)null : DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        public static byte[] Bytes(XmlReader reader, string name)
        {
            string s = reader.GetAttribute(name);
            return s == null ? null : Convert.FromBase64String(s);
        }

        public static T Enum<T>(XmlReader reader, string name, T dflt)
        {
            string s = reader.GetAttribute(name);
            return s == null ? dflt : (T)System.Enum.Parse(typeof(T), s);
        }

        /// <summary>
        /// Moves a non-empty element's reader onto its end tag.
        /// </summary>
        public static void End(XmlReader reader)
        {
            if (reader.IsEmptyElement)
                return;
            reader.Read();
            while (reader.NodeType != XmlNodeType.EndElement)
                reader.Skip();
        }
    }
}
