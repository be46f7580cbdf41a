using System;
using System.ComponentModel;
using System.Reflection;

namespace Com.Sydevan.GET.BusinessLayer.Helpers
{
    /// <summary>
    /// Reads the attributes set on enumeration members.
    /// </summary>
    public static class HelperEnumeration
    {
        /// <summary>
        /// The text of the [Description] attribute of the value's member, or the member name when
        /// it has none. Other names of the same value are searched too, since the name
        /// ToString gives for a value with several names is any one of them.
        /// </summary>
        public static string GetEnumAttDescription(Enum value)
        {
            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (!value.Equals(field.GetValue(null)))
                    continue;
                DescriptionAttribute attr =
                    (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                if (attr != null)
                    return attr.Description;
            }
            return value.ToString();
        }
    }
}
