using System;
using System.Linq;

namespace IntuneMacPlugin.Extensions
{
    public static class StringExtensions
    {
        /// <summary>True when the text holds any of the values (ignoring case when asked).</summary>
        public static bool ContainsAny(this string text, string[] values, bool ignoreCase)
        {
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return text != null && values != null && values.Any(v => !string.IsNullOrEmpty(v) && text.IndexOf(v, comparison) >= 0);
        }
    }
}
