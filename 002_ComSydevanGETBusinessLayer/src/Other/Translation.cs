/*
 * Holds one key with its text per language, stored in a dictionary keyed by language code;
 * ToString reports the key and how many translations it holds.
 */
using System;
using System.Collections.Generic;

namespace Com.Sydevan.GET.BusinessLayer.Other
{
	public class Translation
	{
		private Dictionary<string,string> translations;

		public Translation()
		{
			translations=new Dictionary<string,string>();
		}

		public Translation(string key): this()
		{
			Key=key;
		}

		public string Key
		{
			get;set;
		}

		public IEnumerable<string> Languages
		{
			get { return translations.Keys; }
		}

		/// <summary>
		/// Throws KeyNotFoundException for a language code that has no translation.
		/// </summary>
		public string Value(string lgCode)
		{
			return translations[lgCode];
		}

		/// <summary>
		/// Adding a language code twice throws ArgumentException.
		/// </summary>
		public void AddTranslation(string lgCode,string translation)
		{
			translations.Add(lgCode,translation);
		}

		public override string ToString()
		{
			return string.Format("{0} ({1} translation{2})",Key,translations.Count,(translations.Count>1)?"s":"");
		}
	}
}
