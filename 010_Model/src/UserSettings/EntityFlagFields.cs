/*
 * Maps field names to flags read from XML, where each Item element holds one Flag and any number
 * of Field elements. The lookup returns the flag of the first item that lists the field.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Model.UserSettings
{
    [Serializable]
    public class EntityFlagFields
    {
        [XmlElement("Item")]
        public FlagItems[] Items { get; set; }

        public string GetFlagByField(string field)
        {
            if (Items != null)
            {
                // Matches the exact field string against each item's Fields array.
                var q = from f in Items
                        where f.Fields.Contains(field)
                        select f;

                // Gives null when Items is null or no item matches; if several items list the
                // field, the earliest in the array wins.
                if (q.Any())
                {
                    return q.First().Flag;
                }
            }

            return null;
        }

        public class FlagItems
        {
            [XmlElement]
            public string Flag { get; set; }

            [XmlElement("Field")]
            public string[] Fields { get; set; }
        }
    }
}
