using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.ClientApp.CustomControls
{
	/// <summary>
	/// Statistics of a list of entities of one type, one PropertySummary per property: how many entities have a
	/// value, the share without one, and for numbers their average, minimum, maximum, median and sum.
	/// The values must be loaded (for Properties) before Compute is called.
	/// </summary>
	public sealed class Summary : IEnumerable<PropertySummary>
	{
		private readonly BOEntityList _entities;
		private readonly List<BOPropertyDef> _properties;
		private readonly List<PropertySummary> _results = new List<PropertySummary>();

		public Summary(BOEntityList entities)
			: this(entities, false, false)
		{
		}

		/// <param name="entities">The entities summed up (their first entity gives the type)</param>
		/// <param name="numericOnly">Only the numeric properties</param>
		/// <param name="listedOnly">Only the properties shown in lists</param>
		public Summary(BOEntityList entities, bool numericOnly, bool listedOnly)
		{
			_entities = entities ?? new BOEntityList();
			BOEntityDef type = _entities.Count > 0 ? _entities.First.Type : null;
			_properties = type == null ? new List<BOPropertyDef>() : type.Properties.Values
				.Where(p => (!numericOnly || IsNumeric(p)) && (!listedOnly || p.ShowInList))
				.ToList();
		}

		/// <summary>The properties summed up.</summary>
		public IEnumerable<BOPropertyDef> Properties
		{
			get { return _properties; }
		}

		/// <summary>Computes the statistics from the entities' current values.</summary>
		public void Compute()
		{
			_results.Clear();
			int total = _entities.Count;
			foreach (BOPropertyDef pdef in _properties)
			{
				List<object> values = _entities.Cast<BOEntity>()
					.Where(e => e.HasPropertyValue(pdef.Name) && e[pdef.Name] != null && e[pdef.Name] != DBNull.Value)
					.Select(e => e[pdef.Name]).ToList();
				List<double> numbers = new List<double>();
				foreach (object v in values)
				{
					double d;
					if (v is IConvertible && !(v is string) && !(v is DateTime) && double.TryParse(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture),
						System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
						numbers.Add(d);
				}
				_results.Add(new PropertySummary(pdef.Name, values.Count, total, numbers));
			}
		}

		public IEnumerator<PropertySummary> GetEnumerator()
		{
			return _results.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private static bool IsNumeric(BOPropertyDef pdef)
		{
			switch (pdef.TypeDef.BaseType)
			{
				case BOBaseTypeEnum.Integer:
				case BOBaseTypeEnum.Float:
					return true;
				default:
					return false;
			}
		}
	}

	/// <summary>
	/// The statistics of one property over a list of entities (the numeric ones are null when it has no number).
	/// </summary>
	public sealed class PropertySummary
	{
		public PropertySummary(string propertyName, int countNonNull, int total, IList<double> numbers)
		{
			PropertyName = propertyName;
			CountNonNull = countNonNull;
			PercentageOfNull = total == 0 ? 0 : 100.0 * (total - countNonNull) / total;
			if (numbers.Count > 0)
			{
				List<double> sorted = numbers.OrderBy(n => n).ToList();
				Sum = sorted.Sum();
				Average = Sum / sorted.Count;
				Min = sorted[0];
				Max = sorted[sorted.Count - 1];
				int mid = sorted.Count / 2;
				Median = sorted.Count % 2 == 1 ? sorted[mid] : (sorted[mid - 1] + sorted[mid]) / 2;
			}
		}

		public string PropertyName { get; private set; }
		public int CountNonNull { get; private set; }
		public double PercentageOfNull { get; private set; }
		public double? Average { get; private set; }
		public double? Min { get; private set; }
		public double? Max { get; private set; }
		public double? Median { get; private set; }
		public double? Sum { get; private set; }
	}
}
