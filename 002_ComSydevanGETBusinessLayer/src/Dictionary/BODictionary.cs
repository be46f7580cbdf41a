using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Com.Sydevan.GET.BusinessLayer.Communication;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary
{
    /// <summary>
    /// The business dictionary: data types, entity and relation definitions and the data versions
    /// of the server it comes from. The server sends it whole (GetBusinessDictionary_v2) with a
    /// status; the client keeps one instance, loaded from the server or from its local copy.
    /// </summary>
    [XmlRoot(xmlElmtRoot, IsNullable = false)]
    public sealed class BODictionary : IXmlSerializable
    {
        #region Constants

        private const string xmlElmtRoot = "BODictionary";
        private const string xmlAttrStatus = "status";
        private const string xmlElmtMessage = "Msg";

        #endregion

        #region Private members

        private static BODictionary _instance;
        private static string _instanceHash;

        private BOTypeDefList _types = new BOTypeDefList();
        private BOEntityDefList _entities = new BOEntityDefList();
        private BORelationDefList _relations = new BORelationDefList();
        private BODataVersion _dataVersion = new BODataVersion();

        private ResponseStatus _status = ResponseStatus.NoError;
        private string _errorMessage;
        private Exception _exception;

        #endregion

        #region Construction

        public BODictionary() { }

        public BODictionary(BOTypeDefList types, BOEntityDefList entities, BORelationDefList relations,
            BODataVersion dataVersion)
        {
            _types = types ?? new BOTypeDefList();
            _entities = entities ?? new BOEntityDefList();
            _relations = relations ?? new BORelationDefList();
            _dataVersion = dataVersion ?? new BODataVersion();
        }

        /// <summary>
        /// A dictionary that carries only a failure status back to the client.
        /// </summary>
        public BODictionary(ResponseStatus status, string errorMessage, Exception ex)
        {
            _status = status;
            _errorMessage = errorMessage;
            _exception = ex;
        }

        #endregion

        #region Instance properties

        public ResponseStatus Status { get { return _status; } }
        public string ErrorMessage { get { return _errorMessage; } }
        public Exception Exception { get { return _exception; } }
        public BODataVersion DataVersion { get { return _dataVersion; } }

        public BOTypeDefList Types { get { return _types; } }
        public BOEntityDefList Entities { get { return _entities; } }
        public BORelationDefList Relations { get { return _relations; } }

        /// <summary>
        /// Sets the localized descriptions of the properties; returns how many were found.
        /// </summary>
        public int MapDescriptions(IEnumerable<DescriptionPair> pairs)
        {
            return FindProperties(pairs).Count();
        }

        /// <summary>
        /// Sets the html descriptions of the alert properties; returns how many were found.
        /// </summary>
        public int MapHtmlDescriptions(IEnumerable<DescriptionPair> pairs)
        {
            return FindProperties(pairs, true).Count();
        }

        private IEnumerable<BOPropertyDef> FindProperties(IEnumerable<DescriptionPair> pairs, bool html = false)
        {
            foreach (DescriptionPair pair in pairs)
            {
                BODef def = Find(pair.BOName);
                BOPropertyDef pdef;
                if (def == null || !def.Properties.TryGetValue(pair.PropertyName, out pdef))
                    continue;
                if (html)
                    pdef.HtmlDescription = pair.Description;
                else
                    pdef.Description = pair.Description;
                yield return pdef;
            }
        }

        private BODef Find(string name)
        {
            if (name == null)
                return null;
            BOEntityDef entity = Lookup(_entities, name);
            if (entity != null)
                return entity;
            return Lookup(_relations, name);
        }

        /// <summary>
        /// The definition of that name; failing one, the one whose name differs only in case (the client asks for
        /// "Company" and "COMPANY", "Membership" and "MEMBERSHIP" alike).
        /// </summary>
        private static T Lookup<T>(Dictionary<string, T> defs, string name) where T : class
        {
            T def;
            if (name == null)
                return null;
            if (defs.TryGetValue(name, out def))
                return def;
            return defs.Where(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Select(p => p.Value).FirstOrDefault();
        }

        #endregion

        #region Static access to the loaded dictionary

        public static BODictionary Instance
        {
            get { return _instance; }
            set
            {
                _instance = value;
                _instanceHash = null;
            }
        }

        public static bool IsInitialized
        {
            get { return _instance != null; }
        }

        /// <summary>
        /// Hash of the loaded dictionary, compared with the server's to know whether the local
        /// copy is current. Null when no dictionary is loaded.
        /// </summary>
        public static string InstanceHash
        {
            get
            {
                if (_instance == null)
                    return null;
                if (_instanceHash == null)
                    _instanceHash = _instance.ComputeHash();
                return _instanceHash;
            }
        }

        public static IEnumerable<BOEntityDef> EntityTypes
        {
            get { return Loaded._entities.Values; }
        }

        public static IEnumerable<BORelationDef> RelationTypes
        {
            get { return Loaded._relations.Values; }
        }

        /// <summary>
        /// Entities, then relations.
        /// </summary>
        public static IEnumerable<BODef> BOTypes
        {
            get { return EntityTypes.Cast<BODef>().Concat(RelationTypes.Cast<BODef>()); }
        }

        public static IEnumerable<BOTypeDef> DataTypes
        {
            get { return Loaded._types.Values; }
        }

        public static BOEntityDef GetEntityDef(string name)
        {
            return Lookup(Loaded._entities, name);
        }

        public static BORelationDef GetRelationDef(string name)
        {
            return Lookup(Loaded._relations, name);
        }

        /// <summary>
        /// The entity or relation of that name, or null.
        /// </summary>
        public static BODef GetBODef(string name)
        {
            return Loaded.Find(name);
        }

        public static BOTypeDef GetTypeDef(string name)
        {
            BOTypeDef def;
            return name != null && Loaded._types.TryGetValue(name, out def) ? def : null;
        }

        /// <summary>
        /// The first property of that name among the entities, then the relations.
        /// </summary>
        public static BOPropertyDef FindAnyProperty(string propName)
        {
            return BOTypes.Select(d => FindIn(d, propName)).FirstOrDefault(p => p != null);
        }

        /// <summary>
        /// The first property of that name among the entities.
        /// </summary>
        public static BOPropertyDef FindAnyInEntities(string propName)
        {
            return EntityTypes.Select(d => FindIn(d, propName)).FirstOrDefault(p => p != null);
        }

        private static BOPropertyDef FindIn(BODef def, string propName)
        {
            BOPropertyDef pdef;
            return propName != null && def.Properties.TryGetValue(propName, out pdef) ? pdef : null;
        }

        private static BODictionary Loaded
        {
            get
            {
                if (_instance == null)
                    throw new InvalidOperationException("The business dictionary is not initialized");
                return _instance;
            }
        }

        /// <summary>
        /// Loads the dictionary from a file written by Save.
        /// </summary>
        public static void Initialize(string fileName)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;
            using (XmlReader reader = XmlReader.Create(fileName, settings))
            {
                reader.MoveToContent();
                BODictionary dict = new BODictionary();
                dict.ReadXml(reader);
                Instance = dict;
            }
        }

        /// <summary>
        /// Writes the loaded dictionary to a file.
        /// </summary>
        public static void Save(string fileName)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                Loaded.WriteDocument(writer);
            }
        }

        #endregion

        #region Xml serialization

        private void WriteDocument(XmlWriter writer)
        {
            writer.WriteStartElement(xmlElmtRoot);
            WriteXml(writer);
            writer.WriteEndElement();
        }

        private string ComputeHash()
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb))
                WriteDocument(writer);
            using (SHA1 sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the dictionary; the reader sits on its element and is left after its end.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            string status = reader.GetAttribute(xmlAttrStatus);
            _status = status == null ? ResponseStatus.NoError
                : (ResponseStatus)Enum.Parse(typeof(ResponseStatus), status);

            bool isEmpty = reader.IsEmptyElement;
            reader.Read();
            reader.MoveToContent();
            if (isEmpty)
                return;

            if (reader.IsStartElement(xmlElmtMessage))
            {
                _errorMessage = reader.ReadElementString();
                reader.MoveToContent();
            }
            if (reader.IsStartElement(BODataVersion.XmlElement))
                _dataVersion = BODataVersion.FromXml(reader);
            if (reader.IsStartElement("Types"))
            {
                _types = BOTypeDefList.FromXml(reader);
                _entities = BOEntityDefList.FromXml(reader, _types);
                _relations = BORelationDefList.FromXml(reader, _types, _entities);
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(xmlAttrStatus, _status.ToString());
            if (_errorMessage != null)
                writer.WriteElementString(xmlElmtMessage, _errorMessage);
            _dataVersion.WriteXml(writer);
            _types.WriteXml(writer);
            _entities.WriteXml(writer);
            _relations.WriteXml(writer);
        }

        #endregion
    }
}
