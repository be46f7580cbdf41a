/*
 * Orders business objects by one property's value. The constructor validates the property against
 * the type. Compare treats missing or null values as smallest, then compares by the property's
 * base type, negating the result for descending order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;
using Com.Sydevan.GET.BusinessLayer.BusinessObjects.Filters;

namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects.Comparers
{
	#region class BOComparer
	public class BOComparer : IComparer<BO>
	{
		private readonly BODef boType;
		private readonly BOPropertyDef pdef;
		private readonly SortDirection direction;

		/// <summary>
		/// pdef may be null, which makes Compare order by ID; a non-null pdef must be a key of
		/// boType.Properties or a plain Exception is thrown.
		/// </summary>
		public BOComparer(BODef boType, BOPropertyDef pdef, SortDirection direction)
		{
			if(boType == null){
				throw new ArgumentNullException("boType");
			}
			if (pdef != null)
			{ 
				if (!boType.Properties.ContainsKey(pdef.Name))
				{
					throw new Exception(string.Format("Illegal property {0} for BO {1}", pdef.Name, boType.Name));
				}
			}
			
			this.boType = boType;
			this.pdef = pdef;
			this.direction = direction;
		}

		public int Compare(BO x, BO y)
		{
			if (pdef == null)
			{
				// Direction is ignored here: x.ID 3 and y.ID 5 give Sign(2) = 1, so higher IDs
				// sort first.
				return Math.Sign(y.ID - x.ID);
			}

			// A property missing from the object counts as DBNull.
			object xVal = x.ContainsValue(pdef.Name) ? x[pdef] : DBNull.Value;
			object yVal = y.ContainsValue(pdef.Name) ? y[pdef] : DBNull.Value;

			// null and DBNull values are incomparable
			if ((xVal == null || xVal == DBNull.Value) && (yVal == null || yVal == DBNull.Value))
			{
				return 0;
			}

			// null and DBNull values are always smaller
			if ((xVal == null || xVal == DBNull.Value) && yVal != DBNull.Value && yVal != null)
			{
				// These null checks return before the direction factor applies, so missing values
				// come first in either direction.
				return -1;
			}

			// null and DBNull values are always smaller
			if (xVal != DBNull.Value && xVal != null && (yVal == null || yVal == DBNull.Value))
			{
				return 1;
			}

			switch (pdef.TypeDef.BaseType)
			{
				case BOBaseTypeEnum.Boolean:
					return Comparer<bool>.Default.Compare((bool)xVal, (bool)yVal)
						* (direction == SortDirection.Descending ? -1 : 1);
				case BOBaseTypeEnum.DateTime:
					return Comparer<DateTime>.Default.Compare((DateTime)xVal, (DateTime)yVal)
						* (direction == SortDirection.Descending ? -1 : 1);
				case BOBaseTypeEnum.Enum:
				case BOBaseTypeEnum.Integer:
					return Comparer<int>.Default.Compare(Convert.ToInt32(xVal), Convert.ToInt32(yVal))
						* (direction == SortDirection.Descending ? -1 : 1);
				case BOBaseTypeEnum.Float:
				case BOBaseTypeEnum.Money:
					return Comparer<double>.Default.Compare(Convert.ToDouble(xVal), Convert.ToDouble(yVal))
						* (direction == SortDirection.Descending ? -1 : 1);
				case BOBaseTypeEnum.String:
				case BOBaseTypeEnum.XML:
					// Case-insensitive invariant comparison, so "abc" versus "ABC" gives 0.
					return StringComparer.Create(CultureInfo.InvariantCulture, true).Compare((string)xVal, (string)yVal)
						* (direction == SortDirection.Descending ? -1 : 1);
				default:
					// Other base types leave the pair unordered.
					return 0;
			}
		}

	}
	#endregion
}
