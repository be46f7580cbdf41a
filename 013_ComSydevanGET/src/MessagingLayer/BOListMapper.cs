using System;
using System.Collections.Generic;
using System.Data;
using Com.Sydevan.GET.BusinessLayer;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;

namespace Com.Sydevan.GET.MessagingLayer
{
    public static class BOListMapper
    {
		/// <summary>
		/// Rows become entities of the named entity definition; each row must carry an ID column
		/// convertible to int, or the whole call throws.
		/// </summary>
		public static BOList ToBOProjectList(this DataTable table, string pojectEntityName, IList<BOPropertyDef> propDefList = null)
		{
			BOList boList = new BOList(table.Rows.Count);
			BOEntityDef projectDef = BODictionary.GetEntityDef(pojectEntityName);
			if (propDefList != null)
			{
				foreach (var item in propDefList)
				{
					// Extra property definitions are added to the shared definition returned by
					// the dictionary, so they persist for later callers; names already present are
					// kept as they are.
					if (!projectDef.Properties.ContainsKey(item.Name))
						projectDef.Properties.Add(item.Name, item);
				}
			}

			foreach (DataRow row in table.Rows)
			{
				boList.Add(CreateItemFromRow(row, projectDef));
			}
			return boList;
		}
	
		private static BO CreateItemFromRow(DataRow row, BOEntityDef prjDef)
        {
			int id = 1234;
			// The ID is required before the entity can be constructed, since it is passed to the
			// constructor.
			if (!row.Table.Columns.Contains("ID"))
				throw new System.Exception("ID no exists");
			else
			{
				try
				{
					DataColumn dcID = row.Table.Columns["ID"];
					id = Convert.ToInt32(row[dcID]);
				}
				catch (Exception exc)
				{
					throw exc;
				}
			}

			BOEntity entity = new BOEntity(prjDef, id);
			foreach (DataColumn col in row.Table.Columns)
			{
				if (prjDef.Properties.ContainsKey(col.ColumnName))
				{
					BOPropertyDef propertie = prjDef.Properties[col.ColumnName];
					var value = row[col];
					// Numeric properties are left unset when the cell is null or converts to an
					// empty string, since Convert.ChangeType cannot turn "" into a number;
					// other properties are left unset only when the cell is a database null,
					// which converts to no type but string.
					if (propertie.TypeDef.IsNumeric
						? value != null && !string.IsNullOrEmpty(value.ToString())
						: !(value is DBNull) || propertie.TypeDef.BaseCsType == typeof(string))
						entity[col.ColumnName] = Convert.ChangeType(value, propertie.TypeDef.BaseCsType);
				}
			}
			return entity;
		}
    }
}
