/*
 * Stores one number per modality for an aggregate operation on a business-object type and,
 * optionally, one of its properties. Add inserts, Set inserts or overwrites, and the indexer
 * returns NaN for a missing modality. WriteXml emits the type name, property name and operation
 * code as attributes, followed by a Modalities element with one Modality child per entry. ReadXml
 * rebuilds the object from that layout and resolves the names through BODictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects
{
    public sealed class AggregatedValues : IXmlSerializable
    {
        private AggregateOperationCode opCode;
        private BODef bodef;
        private BOPropertyDef pdef;

        /// <summary>
        /// Keys are the modality values themselves; a null modality cannot be stored, because
        /// Dictionary rejects null keys.
        /// </summary>
        private Dictionary<object, double> values;
        
        public AggregatedValues()
        {
            values = new Dictionary<object, double>();
        }

        public AggregatedValues(BODef bodef, BOPropertyDef pdef, AggregateOperationCode opcode)
            : this()
        {
            this.bodef = bodef;
            this.pdef = pdef;
            this.opCode = opcode;
        }

        #region Properties
        public BODef Definition
        {
            get
            {
                return bodef;
            }
        }

        public BOPropertyDef PropertyDefinition
        {
            get
            {
                return pdef;
            }
        }

        public AggregateOperationCode OpCode
        {
            get
            {
                return opCode;
            }
        }
        #endregion

        /// <summary>
        /// Could be used to ADD an indicator as well, so take care
        /// </summary>
        public void Add(object modality, double value)
        {
            // Throws ArgumentException if the modality is already present; Set overwrites instead.
            values.Add(modality, value);
        }

        /// <summary>
        /// May be used to MODIFY an indicator
        /// </summary>
        public void Set(object modality, double value)
        {
            if (values.ContainsKey(modality))
                values[modality] = value;
            else // Add if absent
                Add(modality, value);
        }

        public IEnumerable<object> Modalities
        {
            get
            {
                return values.Keys;
            }
        }

        public double this[object modality]
        {
            get
            {
                // A missing modality gives NaN, so callers cannot tell it apart from a stored NaN.
                if (values.ContainsKey(modality))
                    return values[modality];
                else
                    return double.NaN;
            }
            private set
            {
                if (!values.ContainsKey(modality))
                    values.Add(modality, value);
                else
                    values[modality] = value;
            }
        }
        
        public int Count
        {
            get
            {
                return values.Count;
            }
        }

        

        #region IXmlSerializable Membres

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Throws BusinessLayerException if BODictionary is not initialized, or if the named type
        /// or property is not found; an unknown op name makes Enum.Parse throw. Entries are added
        /// to the existing dictionary, so reading into a used instance throws on a repeated
        /// modality.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            string boname = reader.GetAttribute("bodef");
            string pname = reader.GetAttribute("pdef");
            string opstr = reader.GetAttribute("op");

            if (!BODictionary.IsInitialized)
                throw new Exceptions.BusinessLayerException("Meta-data dictionary is not initialized!");

            bodef = BODictionary.GetBODef(boname);
            if (bodef == null)
                throw new Exceptions.BusinessLayerException(string.Format("{0} type was not found in meta-data dictionary", boname));


            if (string.IsNullOrEmpty(pname))
                pdef = null;
            else
            {
                if(!bodef.Properties.ContainsKey(pname))
                    throw new Exceptions.BusinessLayerException(string.Format("Type {0} doesn't contain any '{1}' property", bodef.Name, pname));
                
                pdef = bodef.Properties[pname];
            }

            opCode = (AggregateOperationCode) Enum.Parse(typeof(AggregateOperationCode),opstr); 
            
            // Extract values now : 
            reader.ReadToDescendant("Modalities");
            int size = int.Parse(reader.GetAttribute("count"));

            reader.ReadToDescendant("Modality");
            while (reader.Name == "Modality")
            {
                string modStr = reader.GetAttribute("key");
                object key = null;
                // A non-empty key is converted to the property's base C# type using the invariant
                // culture, so it needs a property definition; with an Int32 property, "42" becomes
                // 42. An empty key maps to DBNull.Value, which is what WriteXml produces for
                // DBNull, since DBNull formats as an empty string.
                if (!string.IsNullOrEmpty(modStr))
                {
                    key = Convert.ChangeType(modStr, pdef.TypeDef.BaseCsType, System.Globalization.CultureInfo.InvariantCulture);
                } 
                else
                {
                    key = DBNull.Value;
                }
                double v = double.Parse(reader.GetAttribute("value"), System.Globalization.CultureInfo.InvariantCulture);

                values.Add(key, v);

                // MoveToContent skips whitespace, and the loop ends once the reader reaches the
                // closing Modalities tag.
                reader.Read();
                reader.MoveToContent();
            }

            // If the count attribute differs from the number of Modality elements read,
            // ArgumentException is thrown.
            if (size != values.Count)
                throw new ArgumentException();

            // Covers a self-closing Modalities element, which has no end tag to consume.
            if (!reader.IsEmptyElement)
                reader.ReadEndElement(); // </Modalities>
            else
                reader.Read();
        }

        /// <summary>
        /// Keys and values use the invariant culture, matching ReadXml's parsing, so 1.5 is written
        /// as "1.5" and never as "1,5".
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("bodef", Definition.Name);
                writer.WriteAttributeString("pdef", (PropertyDefinition == null)? string.Empty : PropertyDefinition.Name);
            writer.WriteAttributeString("op", OpCode.ToString());

            writer.WriteStartElement("Modalities");
            writer.WriteAttributeString("count", values.Count.ToString());
            foreach (object mod in Modalities)
            {
                writer.WriteStartElement("Modality");
                writer.WriteAttributeString("key", string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}",mod));
                writer.WriteAttributeString("value", this[mod].ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion

        public override string ToString()
        {
            // With type T, no property and three entries, this gives "Applies on T.; 3
            // modalities".
            return string.Format("Applies on {0}.{1}; {2} modalities",Definition.Name,(PropertyDefinition == null)? string.Empty : PropertyDefinition.Name,Count);
        }
    }
}
