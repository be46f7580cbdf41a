using System;

namespace Com.Sydevan.Utilities
{
    /// <summary>
    /// String helpers for display.
    /// </summary>
    public static class StringExtensions
    {
        private const string EllipsisText = "...";

        /// <summary>
        /// Returns s when it holds at most maxLength characters; otherwise its start, ended by
        /// "...", maxLength characters long in all. A null string stays null.
        /// </summary>
        public static string Ellipsis(this string s, int maxLength)
        {
            if (s == null || s.Length <= maxLength)
                return s;
            if (maxLength <= EllipsisText.Length)
                return EllipsisText.Substring(0, Math.Max(0, maxLength));
            return s.Substring(0, maxLength - EllipsisText.Length) + EllipsisText;
        }
    }
}
