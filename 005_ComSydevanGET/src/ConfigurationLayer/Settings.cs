using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Xml;
using Com.Sydevan.GET.ConfigurationLayer.Properties;
using Com.Sydevan.GET.Exceptions;

namespace Com.Sydevan.GET.ConfigurationLayer
{
    /// <summary>
    /// A settings file: sections of keyed values, addressed as "Section.Key".
    /// &lt;Settings&gt;&lt;Section name="Connection"&gt;&lt;Value key="ServerURL" type="System.String"&gt;localhost/&lt;/Value&gt;&lt;/Section&gt;&lt;/Settings&gt;
    /// The lookups pass an empty application name: sections and values that name an appname are
    /// left to the application they name.
    /// The root element may be in a namespace, which is then read through the "s" prefix.
    /// </summary>
    public class Settings
    {
        private XmlDocument _doc;
        private XmlNamespaceManager _nsm;
        private string _fileName;

        /// <summary>
        /// Raised after a value has been changed by SetValue.
        /// </summary>
        public event EventHandler<SettingsEventArgs> ValueChanged;

        /// <summary>
        /// Gets the file the settings were loaded from or last saved to (null when there is none)
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
        }

        #region Loading and saving

        /// <summary>
        /// Starts from a document that holds no section
        /// </summary>
        public void CreateEmptyDocument()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            doc.AppendChild(doc.CreateElement("Settings"));
            SetDocument(doc);
        }

        /// <summary>
        /// Loads a settings file
        /// </summary>
        /// <param name="fileName">The file to load; null gives the defaults (no section)</param>
        /// <param name="cloakParseExceptions">true to report invalid XML as a SettingsException</param>
        public void Load(string fileName, bool cloakParseExceptions)
        {
            if (fileName == null)
            {
                CreateEmptyDocument();
                return;
            }
            if (fileName.Length == 0 || !File.Exists(fileName))
                throw new SettingsException(String.Format("{0}: {1}", Resources._ex_FILENF, fileName));

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(fileName);
            }
            catch (XmlException e)
            {
                if (!cloakParseExceptions) throw;
                throw new SettingsException(String.Format("{0}: {1}", Resources._ex_FAILPARSE, fileName), e);
            }
            SetDocument(doc);
            _fileName = fileName;
        }

        /// <summary>
        /// Loads settings from a local file or a web address
        /// </summary>
        public void Load(Uri uri)
        {
            if (uri.IsFile)
            {
                Load(uri.LocalPath, true);
                return;
            }

            string content;
            try
            {
                using (WebClient client = new WebClient())
                {
                    content = client.DownloadString(uri);
                }
            }
            catch (WebException e)
            {
                throw new SettingsException(String.Format("{0}: {1}", Resources._ex_FILENF, uri), e);
            }
            try
            {
                XmlContent = content;
            }
            catch (XmlException e)
            {
                throw new SettingsException(String.Format("{0}: {1}", Resources._ex_FAILPARSE, uri), e);
            }
            _fileName = null;
        }

        /// <summary>
        /// Saves to the file the settings came from; settings that have no file stay in memory.
        /// </summary>
        /// <param name="backupCopy">true to keep the previous file as a .bak copy</param>
        public void Save(bool backupCopy)
        {
            if (_fileName != null)
                SaveAs(_fileName, backupCopy);
        }

        /// <summary>
        /// Saves to the given file, which becomes the settings file.
        /// </summary>
        /// <param name="fileName">The file to write</param>
        /// <param name="backupCopy">true to keep the previous file as a .bak copy, put back if the save fails</param>
        public void SaveAs(string fileName, bool backupCopy)
        {
            CheckLoaded();
            string bak = fileName + ".bak";
            bool backedUp = backupCopy && File.Exists(fileName);
            if (backedUp)
                File.Copy(fileName, bak, true);

            try
            {
                _doc.Save(fileName);
            }
            catch (Exception e)
            {
                if (backedUp)
                {
                    try
                    {
                        File.Copy(bak, fileName, true);
                    }
                    catch (Exception e2)
                    {
                        throw new SettingsException(Resources._ex_CANTRESTORE, e2);
                    }
                }
                throw new SettingsException(String.Format("{0}: {1}", fileName, e.Message), e);
            }
            _fileName = fileName;
        }

        /// <summary>
        /// Gets or sets the whole settings document as XML text
        /// </summary>
        public string XmlContent
        {
            get
            {
                CheckLoaded();
                return _doc.OuterXml;
            }
            set
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(value);
                SetDocument(doc);
            }
        }

        /// <summary>
        /// Replaces these settings by a copy of the other's
        /// </summary>
        public void CopyFrom(Settings other)
        {
            other.CheckLoaded();
            SetDocument((XmlDocument)other._doc.CloneNode(true));
        }

        private void SetDocument(XmlDocument doc)
        {
            _doc = doc;
            _nsm = new XmlNamespaceManager(doc.NameTable);
            if (doc.DocumentElement != null && !String.IsNullOrEmpty(doc.DocumentElement.NamespaceURI))
                _nsm.AddNamespace(Resources.SettingsNSPrefix, doc.DocumentElement.NamespaceURI);
        }

        private void CheckLoaded()
        {
            if (_doc == null)
                throw new SettingsException(Resources._ex_NOTINIT);
        }

        private bool HasNamespace
        {
            get { return _nsm.HasNamespace(Resources.SettingsNSPrefix); }
        }

        #endregion

        #region Values

        private static void SplitKey(string qualifiedKey, out string section, out string key)
        {
            int dot = qualifiedKey.IndexOf('.');
            section = dot < 0 ? String.Empty : qualifiedKey.Substring(0, dot);
            key = qualifiedKey.Substring(dot + 1);
        }

        private XmlElement FindValue(string qualifiedKey)
        {
            CheckLoaded();
            string section, key;
            SplitKey(qualifiedKey, out section, out key);
            string xpath = String.Format(HasNamespace ? Resources._xpath : Resources._xpath_NoNS, section, key, String.Empty, String.Empty, String.Empty);
            return _doc.SelectSingleNode(xpath, _nsm) as XmlElement;
        }

        private XmlElement FindSection(string section)
        {
            string xpath = String.Format(HasNamespace ? Resources._xpath_Section : Resources._xpath_Section_NoNS, section, String.Empty, String.Empty, String.Empty);
            return _doc.SelectSingleNode(xpath, _nsm) as XmlElement;
        }

        /// <summary>
        /// Gets a value, or the given default when the key is absent
        /// </summary>
        /// <exception cref="SettingsException">The value can't be read as T</exception>
        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            XmlElement node = FindValue(key);
            if (node == null) return defaultValue;
            return (T)Parse(key, node.InnerText, typeof(T));
        }

        /// <summary>
        /// Gets a value; false when the key is absent or its value can't be read as T
        /// </summary>
        public bool TryGetValue<T>(string key, out T value)
        {
            value = default(T);
            XmlElement node = FindValue(key);
            if (node == null) return false;
            try
            {
                value = (T)Parse(key, node.InnerText, typeof(T));
                return true;
            }
            catch (SettingsException)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the type a value was stored with (String when the file names none)
        /// </summary>
        public bool TryGetValueType(string key, out Type type)
        {
            type = null;
            XmlElement node = FindValue(key);
            if (node == null) return false;
            string name = node.GetAttribute("type");
            type = String.IsNullOrEmpty(name) ? null : Type.GetType(name, false);
            if (type == null) type = typeof(string);
            return true;
        }

        /// <summary>
        /// Sets a value, creating its section when needed; a null value removes the key.
        /// </summary>
        public void SetValue<T>(string key, T value)
        {
            XmlElement node = FindValue(key);
            object oldvalue = node != null ? node.InnerText : null;
            string text = value == null ? null : Format(value);

            if (text == null)
            {
                if (node == null) return;
                node.ParentNode.RemoveChild(node);
            }
            else
            {
                if (node == null)
                {
                    string section, name;
                    SplitKey(key, out section, out name);
                    XmlElement sectionNode = FindSection(section);
                    string ns = _doc.DocumentElement.NamespaceURI;
                    if (sectionNode == null)
                    {
                        sectionNode = (XmlElement)_doc.DocumentElement.AppendChild(_doc.CreateElement("Section", ns));
                        sectionNode.SetAttribute("name", section);
                    }
                    node = (XmlElement)sectionNode.AppendChild(_doc.CreateElement("Value", ns));
                    node.SetAttribute("key", name);
                }
                else if (text == node.InnerText)
                {
                    return;
                }
                node.InnerText = text;
                Type t = typeof(T) == typeof(object) ? value.GetType() : typeof(T);
                node.SetAttribute("type", t.Assembly == typeof(string).Assembly ? t.FullName : t.FullName + ", " + t.Assembly.GetName().Name);
            }

            if (ValueChanged != null)
                ValueChanged(this, new SettingsEventArgs(key, oldvalue, value));
        }

        /// <summary>
        /// Gets the "Section.Key" names of every value
        /// </summary>
        public IEnumerable<string> PropertyQualifiedNames
        {
            get
            {
                CheckLoaded();
                List<string> names = new List<string>();
                foreach (XmlNode section in _doc.DocumentElement.ChildNodes)
                {
                    if (section.LocalName != "Section" || ((XmlElement)section).GetAttribute("appname") != String.Empty) continue;
                    foreach (XmlNode value in section.ChildNodes)
                    {
                        if (value.LocalName != "Value" || ((XmlElement)value).GetAttribute("appname") != String.Empty) continue;
                        string name = String.Format("{0}.{1}", ((XmlElement)section).GetAttribute("name"), ((XmlElement)value).GetAttribute("key"));
                        if (!names.Contains(name)) names.Add(name);
                    }
                }
                return names;
            }
        }

        private static string Format(object value)
        {
            IFormattable f = value as IFormattable;
            if (f != null && !(value is Enum)) return f.ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }

        private static object Parse(string key, string text, Type type)
        {
            try
            {
                if (type == typeof(string) || type == typeof(object)) return text;
                if (type.IsEnum) return Enum.Parse(type, text.Trim());
                return Convert.ChangeType(text.Trim(), type, CultureInfo.InvariantCulture);
            }
            catch (FormatException e)
            {
                throw new SettingsException(String.Format("{0}: {1}", Resources._ex_FAILPARSE, key), e);
            }
            catch (ArgumentException e)
            {
                throw new SettingsException(String.Format("{0}: {1}", Resources._ex_FAILPARSE, key), e);
            }
            catch (OverflowException e)
            {
                throw new SettingsException(String.Format("{0}: {1}", Resources._ex_FAILPARSE, key), e);
            }
            catch (InvalidCastException e)
            {
                throw new SettingsException(String.Format("{0}: {1}", Resources._ex_FAILTYPE, key), e);
            }
        }

        #endregion

        /// <summary>
        /// Keeps a value within min..max
        /// </summary>
        public static int InRange(int value, int min, int max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }
    }
}
