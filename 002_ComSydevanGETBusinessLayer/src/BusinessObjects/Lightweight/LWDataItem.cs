namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects.Lightweight
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;
    using Com.Sydevan.GET.BusinessLayer.Dictionary;

    /// <summary>
    /// A representation of a BO to be used in communication with the client
    /// </summary>
    [Serializable, DataContract]
    public class LWDataItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LWDataItem"/> class.
        /// </summary>
        public LWDataItem()
        {
            this.values = new Dictionary<string, string>() ;
            this.from = null;
            this.to = null;
        }

        /// <summary>
        /// Gets or sets the reference of the item's information on the back-end.
        /// </summary>
        /// <value>The database id.</value>
        [DataMember, Newtonsoft.Json.JsonProperty]
        public int dbid { get; set; }

        /// <summary>
        /// Gets or sets the item's display name - available only on Entities.
        /// </summary>
        /// <value>The name of the disp.</value>
        [Newtonsoft.Json.JsonProperty, DataMember]
        public string dispname { get; set; }

        /// <summary>
        /// Gets or sets the from.
        /// </summary>
        /// <value>From.</value>
        [Newtonsoft.Json.JsonProperty, DataMember]
        public LWDataItem from { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is rel.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is rel; otherwise, <c>false</c>.
        /// </value>
        [Newtonsoft.Json.JsonProperty, DataMember]
        public bool isrel { get; set; }

        /// <summary>
        /// Gets or sets the row number.
        /// </summary>
        /// <value>The row number.</value>
        [Newtonsoft.Json.JsonProperty, DataMember]
        public int rownum { get; set; }

        /// <summary>
        /// Gets or sets to.
        /// </summary>
        /// <value>To.</value>
        [Newtonsoft.Json.JsonProperty, DataMember]
        public LWDataItem to { get; set; }

        /// <summary>
        /// Gets or sets the name of the type.
        /// </summary>
        /// <value>The name of the type.</value>
        [Newtonsoft.Json.JsonProperty, DataMember]
        public string typname { get; set; }

        /// <summary>
        /// Gets or sets the values.
        /// </summary>
        /// <value>The values.</value>
        [Newtonsoft.Json.JsonProperty, DataMember]
        public Dictionary<string, string> values { get; set; }

        /// <summary>
        /// Constructs a lightweight object from the given BO.
        /// </summary>
        /// <param name="bo">The BO.</param>
        /// <param name="numberFormat">The number format.</param>
        /// <returns></returns>
        public static LWDataItem From(BO bo, NumberFormatInfo numberFormat)
        {
            // A null BO maps to null, so a relation whose source or destination entity is missing
            // gets a null from or to.
            if (bo == null) return null;

            LWDataItem data = new LWDataItem();
            data.isrel = bo.IsRelation;
            data.dbid = bo.ID;
            data.typname = bo.Type.Name;
            data.rownum = bo.RowNumber;
            // Only entities carry a display name; relations always send null here.
            data.dispname = bo.IsEntity ? bo.AsEntity.DisplayName : null;
            data.values.Clear();

            string str;

            // Each property value is turned into a string with its type definition's formatter,
            // using the caller's number format, so the client sees text formatted for that
            // culture.
            foreach (string psimp in bo.Properties.Keys)
            {
                str = string.Empty;
                if (bo.Properties != null
                    && bo.Properties.Any()
                    && bo.Properties.ContainsKey(psimp)
                    )
                {
                    str = bo.Type.Properties[psimp].TypeDef.FormatValue(
                                                                        bo.Properties[psimp],
                                                                        numberFormat
                        );
                    data.values.Add(psimp, str);
                }
            }

            // Relations also carry their two end entities, converted the same way with the same
            // number format.
            if (bo is BORelation)
            {
                data.from = From(bo.AsRelation.SourceEntity, numberFormat);
                data.to = From(bo.AsRelation.DestEntity, numberFormat);
            }

            return data;
        }

        /// <summary>
        /// Constructs a BO from the given light weight item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public static BO From(LWDataItem item)
        {
            if (item == null) return null;

            // The type is looked up by name in the BO dictionary, so typname must match a
            // registered definition.
            BODef def = BODictionary.GetBODef(item.typname);

            // A relation definition with isrel false is rejected. An entity definition with isrel
            // true is not checked here; the cast below then passes null to the constructor.
            if (def is BORelationDef && !item.isrel)
            {
                throw new ArgumentException("Type mismatch");
            }

            BO bo = null;

            if (item.isrel)
            {
                bo = new BORelation(def as BORelationDef, item.dbid);
            }
            else
            {
                bo = new BOEntity(def as BOEntityDef, item.dbid);
            }

            // The row number is not taken from the client; rebuilt BOs always start at zero.
            bo.RowNumber = 0;

            if (item.isrel)
            {
                bo.AsRelation.SourceEntity = From(item.from) as BOEntity;
                bo.AsRelation.DestEntity = From(item.to) as BOEntity;
            }

            bo.Properties.Clear();

            // Only the property names are restored and each value is set to null, so the formatted
            // strings sent to the client are not read back.
            foreach (string psimp in item.values.Keys)
            {
                bo.Properties.Add(psimp, null);
            }

            return bo;
        }
    }
}
