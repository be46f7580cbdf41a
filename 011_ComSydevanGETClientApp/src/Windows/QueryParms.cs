/*
 * Parses a URL query such as "?id=5&mode=edit" into name and value pairs kept in a
 * StringDictionary. Its keys ignore case and come back lowercased, so ToString rebuilds a string
 * such as "?id=5&mode=edit" with lowercase names and in no fixed order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Com.Sydevan.GET.ClientApp.Windows
	{
	public partial class BrowserWindow
		{
		/// <summary>
		/// Query parameter mapper class
		/// </summary>
		public class QueryParms
			{
			private StringDictionary values;

			/// <summary>
			/// Creates a new instance of the query parameter mapper
			/// </summary>
			/// <param name="queryString">The request string</param>
			public QueryParms(string queryString)
				{
				values = new StringDictionary();

				// A null or empty query gives an empty set of parameters instead of an error.
				if (string.IsNullOrEmpty(queryString))
					return;

				if (!queryString.StartsWith("?"))
					throw new ArgumentException("Query string syntax error");

				queryString = queryString.Substring(1);

				// Each part is split at its first '=', so "a=b=c" stores a as "b=c". Parts without
				// '=' are dropped, a repeated name keeps its last value, and no URL decoding is
				// done.
				foreach (string parameter in queryString.Split('&'))
					{
					int split = parameter.IndexOf('=');
					if (split != -1)
						{
						string key = parameter.Substring(0, split);
						string value = parameter.Substring(split + 1);
						values[key] = value;

						}
					}
				}
			/// <summary>
			/// Indexed property for the individual parameters parsed from the URL
			/// </summary>
			/// <param name="key">The parameter to get</param>
			/// <returns>The string value</returns>
			public string this[string key]
				{
				// Returns null for a name that is not present.
				get { return values[key]; }
				}
			/// <summary>
			/// Iterator for the available parameters
			/// </summary>
			public IEnumerable<string> Parameters
				{
				get
					{
					foreach (string key in values.Keys)
						{
						yield return key;
						}
					}
				}
			/// <summary>
			/// Gets the number of parameters that exist in the parsed URL
			/// </summary>
			public int Count
				{
				get { return values.Count; }
				}
			/// <summary>
			/// Returns a string representation of the URL and parameters parsed from it.
			/// </summary>
			/// <returns></returns>
			public override string ToString()
				{
				List<string> rebuilt = new List<string>(values.Count);
				foreach (string key in values.Keys)
					rebuilt.Add(String.Format("{0}={1}", key, values[key]));

				return String.Format("?{0}", String.Join("&", rebuilt.ToArray()));
				}
			}
		}
	}
