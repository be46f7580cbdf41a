/*
 * Maps the rows of a DataTable onto new objects of type T by copying each column into the property
 * of T with the same name. Only public properties marked DBProperty are mapped, and their type
 * must be string, byte array, a value type or object. That filtered list is built once per type
 * and cached in a static dictionary. A column with no matching property is ignored, and a property
 * with no column keeps its default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data;
using Model.Attributes;

namespace Com.Sydevan.GET.MessagingLayer
{
    public static class DataTableMapper
    {
        /// <summary>
        /// Filled lazily by GetFilteredProperties, one entry per type T, and never cleared.
        /// </summary>
        private static Dictionary<Type, IList<PropertyInfo>> _typeDictionary;

        static DataTableMapper()
        {
            _typeDictionary = new Dictionary<Type, IList<PropertyInfo>>();
        }

        public static IList<T> ToList<T>(this DataTable table) where T : new()
        {
            IEnumerable<PropertyInfo> properties = GetFilteredProperties<T>();
            IList<T> items = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                items.Add(CreateItemFromRow<T>(row, properties));
            }

            return items;
        }

        private static IEnumerable<PropertyInfo> GetFilteredProperties<T>()
        {
            Type key = typeof(T);
            if (!_typeDictionary.ContainsKey(typeof(T)))
            {
                PropertyInfo[] properties = key.GetProperties();

                var filteredProperties = (from x in properties
                                          where (x.PropertyType.Equals(typeof(string)) ||
                                                 x.PropertyType.Equals(typeof(byte[])) ||
                                                 x.PropertyType.IsValueType || 
                                                 x.PropertyType.Equals(typeof(object))) &&
                                                System.Attribute.IsDefined(x, typeof(DBProperty))
                                          select x).ToList();
                _typeDictionary.Add(key, filteredProperties);
            }

            // The cached list is returned as IEnumerable, so ToList walks the same list for every
            // row.
            return _typeDictionary[key];
        }

        private static T CreateItemFromRow<T>(DataRow row, IEnumerable<PropertyInfo> properties) where T : new()
        {
            T  item = typeof(T).IsValueType ? default(T) : Activator.CreateInstance<T>();

            foreach (PropertyInfo property in properties)
            {
                try
                {
                    if (row.Table.Columns.Contains(property.Name))
                    {
                        // A null cell arrives as DBNull.Value. For a property typed object it is
                        // stored as is; for most other types SetValue throws, and the empty catch
                        // leaves that property unset.
                        property.SetValue(item, row[property.Name], null);
                    }
                }
                catch { }
            }
            return item;
        }
    }
}
