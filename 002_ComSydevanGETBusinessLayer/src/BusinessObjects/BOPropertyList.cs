/*
 * A string-keyed dictionary of property values that also holds a property definition list. Binary
 * serialization stores that list next to the entries under the "deflist" key. The membership
 * checks match each definition's Name against the keys.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.BusinessLayer.BusinessObjects
{
	[Serializable]
	public sealed class BOPropertyList: Dictionary<String, Object>
	{
		private BOPropertyDefList definitions;

		public BOPropertyList()
			: base()
		{
		}

		/// <summary>
		/// Runtime serialization calls this constructor; the base restores the entries, then the
		/// definitions are read back under the key GetObjectData writes.
		/// </summary>
		private BOPropertyList(SerializationInfo info, StreamingContext context): base(info, context)
		{
			definitions = info.GetValue("deflist", typeof(BOPropertyDefList)) as BOPropertyDefList;
		}
		
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("deflist", definitions);
		}

		/// <summary>
		/// Stops at the first match; an empty list gives false.
		/// </summary>
		public bool ContainsAny(IEnumerable<BOPropertyDef> list)
		{
			foreach (BOPropertyDef def in list)
				if (this.ContainsKey(def.Name))
					return true;
			return false;
		}

		/// <summary>
		/// Checks every definition without stopping early; an empty list gives true.
		/// </summary>
		public bool ContainsAll(IEnumerable<BOPropertyDef> list)
		{
			bool res = true;
			foreach (BOPropertyDef def in list)
				res &= this.ContainsKey(def.Name);
			return res;
		}

		public BOPropertyDefList PropertyDefs
		{
			get { return definitions; }
			set { this.definitions = value; }
		}

		/// <summary>
		/// Gives null when the key is absent.
		/// </summary>
		public Type TypeOf(string key)
		{
			if (this.ContainsKey(key))
				return this[key].GetType();
			else
				return null;
		}

		#region Code to encrypt/decrypt property fields
		/// <summary>
		/// Returns the value unchanged.
		/// </summary>
		[Obsolete("Not impleemnted, pass-through")]
		private Object EncryptValue(Object value)
		{
			return value;
		}

		[Obsolete("Not implemented, pass-through")]
		internal Object DecryptValue(Object value)
		{
			return value;
		}

		#endregion

		#region String methods

		public override string ToString()
		{
			return String.Format("BOPropertyList({0} elements)", Count);
		}

		#endregion

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

	}
}
