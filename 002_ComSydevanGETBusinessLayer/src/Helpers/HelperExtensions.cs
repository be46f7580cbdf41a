using System;
using System.Text;

namespace Com.Sydevan.GET.BusinessLayer.Helpers
{
    /// <summary>
    /// Base64 form of the free texts of cases (titles, descriptions, comments) as they travel and
    /// are stored.
    /// </summary>
    public static class HelperExtensions
    {
        /// <summary>
        /// The Base64 form of the text's bytes in the given encoding (UTF-8 when null).
        /// </summary>
        public static string EncodeToBase64String(this string value, Encoding encoding = null)
        {
            if (value == null)
                return null;
            return Convert.ToBase64String((encoding ?? Encoding.UTF8).GetBytes(value));
        }

        /// <summary>
        /// The text whose bytes in the given encoding (UTF-8 when null) the Base64 value holds.
        /// </summary>
        public static string DecodeFromBase64String(this string value, Encoding encoding = null)
        {
            if (value == null)
                return null;
            return (encoding ?? Encoding.UTF8).GetString(Convert.FromBase64String(value));
        }
    }
}
