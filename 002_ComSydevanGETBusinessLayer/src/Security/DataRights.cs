/*
 * Maps data objects, each an entity or relation definition with an optional property, to flags of
 * permitted operations. The map is built from a rights string or from XML, and edited with Append,
 * Change and Remove. Rights convert to and from letter codes. Clone copies each key through
 * DataObject.Clone.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.BusinessLayer.Security
{
    public class DataRights : ICloneable, IXmlSerializable
    {
        /// <summary>
        /// Letter codes for each right, emitted by RightsEnumToString; RightsStringToEnum checks
        /// the same letters as literals.
        /// </summary>
        private const string _List = "L";
        private const string _Details = "D";
        private const string _Create = "C";
        private const string _Delete = "R";
        private const string _Update = "U";
        private const string _Backup = "K";

        /// <summary>
        /// Each object appears at most once: Append refuses an existing key and Add throws on one.
        /// </summary>
        private Dictionary<DataObject, DataRightsEnum> list;

        public DataRights()
        {
            list = new Dictionary<DataObject, DataRightsEnum>();
        }

        /// <summary>
        /// Entries are separated by ';' and take the form "Object=letters" or
        /// "Object.Property=letters", so "Order=LD;Order.Total=U" gives Order with List|Detail and
        /// its Total property with Update. An unknown object or property throws Exception, and a
        /// repeated entry throws from list.Add.
        /// </summary>
        public DataRights(string rights) : this()
        {
            string sRights = rights;

            foreach (string sEntry in sRights.Split(';'))
            {

                string[] sEntryDef = sEntry.Split('=');

                string objName;
                string propName;
                BODef def;
                BOPropertyDef prop;

                // Only the first '.' splits the name; everything after it becomes the property
                // name.
                if (sEntryDef[0].IndexOf('.') != -1)
                {
                    objName = sEntryDef[0].Substring(0, sEntryDef[0].IndexOf('.'));
                    propName = sEntryDef[0].Substring(sEntryDef[0].IndexOf('.') + 1);

                    def = BODictionary.GetEntityDef(objName);
                    // Entity definitions are searched first, then relation definitions.
                    if (def == null) def = BODictionary.GetRelationDef(objName);

                    if (def == null)
                        throw new Exception(string.Format("Object cannot be found: {0}", objName));

                    if (!def.Properties.ContainsKey(propName))
                        throw new Exception(string.Format("Property {0} cannot be found in object {1}", propName, objName));

                    prop = def.Properties[propName];

                }
                else
                {
                    objName = sEntryDef[0];
                    propName = null;

                    def = BODictionary.GetEntityDef(objName);
                    if (def == null) def = BODictionary.GetRelationDef(objName);

                    if (def == null)
                        throw new Exception(string.Format("Object cannot be found: {0}", objName));

                    prop = null;
                }

                // An entry without '=' has no second element, so this indexing throws.
                String strDef = sEntryDef[1];
                list.Add(new DataObject(def, prop), RightsStringToEnum(strDef));
            }
        }

        /// <summary>
        /// Returns false and keeps the existing rights when the object is already present; Change
        /// and Remove instead require the object to exist.
        /// </summary>
        public bool Append(DataObject obj, DataRightsEnum rights)
        {
            if (list.ContainsKey(obj)) return false;
            list.Add(obj, rights);
            return true;
        }

        public bool Change(DataObject obj, DataRightsEnum rights)
        {
            if (!list.ContainsKey(obj)) return false;
            list[obj] = rights;
            return true;
        }

        public bool Remove(DataObject obj)
        {
            if (!list.ContainsKey(obj)) return false;
            list.Remove(obj);
            return true;
        }

        public static DataRightsEnum RightsStringToEnum(string value)
        {
            // Matching ignores case, order and repeats, and other characters are skipped, so "dlx"
            // gives List|Detail.
            value = value.ToUpper();
            DataRightsEnum result = DataRightsEnum.None;
            if (value.Contains("L")) result |= DataRightsEnum.List;
            if (value.Contains("D")) result |= DataRightsEnum.Detail;
            if (value.Contains("C")) result |= DataRightsEnum.Create;
            if (value.Contains("R")) result |= DataRightsEnum.Delete;
            if (value.Contains("U")) result |= DataRightsEnum.Update;
            if (value.Contains("K")) result |= DataRightsEnum.Backup;
            return result;
        }

        /// <summary>
        /// Letters always come out in the fixed order L, D, C, R, U, K, so "dl" read in becomes
        /// "LD"; None gives an empty string.
        /// </summary>
        public static string RightsEnumToString(DataRightsEnum rights)
        {
            StringBuilder sb = new StringBuilder();
            if ((rights & DataRightsEnum.List) != 0) sb.Append(_List);
            if ((rights & DataRightsEnum.Detail) != 0) sb.Append(_Details);
            if ((rights & DataRightsEnum.Create) != 0) sb.Append(_Create);
            if ((rights & DataRightsEnum.Delete) != 0) sb.Append(_Delete);
            if ((rights & DataRightsEnum.Update) != 0) sb.Append(_Update);
            if ((rights & DataRightsEnum.Backup) != 0) sb.Append(_Backup);

            return sb.ToString();
        }

        #region ICloneable Members

        public object Clone()
        {
            DataRights result = new DataRights();
            DataObject oDo;
            DataRightsEnum oDr;
            foreach (DataObject oDoSrc in list.Keys)
            {
                oDo = (DataObject)oDoSrc.Clone();
                oDr = list[oDoSrc];
                result.Append(oDo, oDr);
            }
            return result;
        }

        #endregion

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects &lt;DataRights count="n"&gt; holding n &lt;Entry value="..."&gt; elements, each
        /// wrapping one DataObject's XML.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            //Вначале должен быть элемент данных. Если нет, выдаем исключение
            if (!reader.IsStartElement("DataRights")) throw new ArgumentException();

            // A missing count attribute makes int.Parse throw.
            int count = int.Parse(reader.GetAttribute("count"));
            // Read before ReadStartElement moves the reader on; an empty element has no end tag to
            // consume.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement("DataRights");

            if (count > 0)
            {
                DataObject obj;
                for (int i = 0; i < count; i++)
                {
                    // The attribute is read before ReadStartElement because it belongs to the
                    // Entry start tag; Enum.Parse accepts the text that the enum's ToString
                    // produced in WriteXml.
                    DataRightsEnum values = (DataRightsEnum)Enum.Parse(typeof(DataRightsEnum), reader.GetAttribute("value"));
                    reader.ReadStartElement("Entry");
                    obj = new DataObject();
                    obj.ReadXml(reader);
                    // Entries are added to whatever the map already holds; an object already
                    // present throws.
                    list.Add(obj, values);
                    reader.ReadEndElement();
                }
            }
            if (!isEmpty) reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("DataRights");
            // Written so ReadXml knows how many Entry elements to loop over.
            writer.WriteAttributeString("count", list.Count.ToString());
            foreach (DataObject key in list.Keys)
            {
                writer.WriteStartElement("Entry");
                // Rights are stored as the enum's ToString text, not as the letter codes.
                writer.WriteAttributeString("value", list[key].ToString());
                key.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion
    }
}
