/*
 * Case-insensitive ordinal string comparison where a null receiver yields false instead of
 * throwing.
 */
using System;

namespace ConfigManagerExtension.Extensions
{
    public static class StringExtensions
    {
        public static bool EqualsIgnoreCase(this string a, string b)
        {
            return a == null ? false : a.Equals(b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
