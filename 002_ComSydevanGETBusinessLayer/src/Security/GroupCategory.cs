/*
 * Immutable id-and-name pair for a group category, serialised as two XML attributes and ordered by
 * its numeric ID.
 */
using System;
using System.Xml.Serialization;
using System.Xml;

namespace Com.Sydevan.GET.BusinessLayer.Security
{
    public sealed class GroupCategory : IXmlSerializable, IComparable<GroupCategory>
    {
        private int id;
        private string name;

        public GroupCategory(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int ID
        {
            get { return id; }
            private set { id = value; }
        }

        public string Name
        {
            get { return name; }
            private set { name = value; }
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", ID, Name);
        }

        #region IXmlSerializable Membres

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads only attributes of the current element and does not advance the reader; a missing
        /// id attribute makes int.Parse throw.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            id = int.Parse(reader.GetAttribute("id"));
            name = reader.GetAttribute("name");
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("id", ID.ToString());
            writer.WriteAttributeString("name", Name);
        }

        #endregion

        #region IComparable<GroupCategory> Membres

        /// <summary>
        /// Orders by ID alone, so two categories with equal IDs but different names compare as
        /// equal; any instance sorts after null.
        /// </summary>
        public int CompareTo(GroupCategory other)
        {
            if (other == null)
            { return 1; }
            else
            { return ID.CompareTo(other.ID); }
        }

        #endregion
    }
}
