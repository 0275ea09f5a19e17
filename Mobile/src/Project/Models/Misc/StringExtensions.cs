using System;

namespace Project.Models.Misc
{
    public static class StringExtensions
    {
        /// <summary>
        /// Whether text contains value, ignoring case.
        /// </summary>
        public static bool ContainsInsensitive(this string text, string value)
        {
            return text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
