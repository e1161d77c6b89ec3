/*
 * Ordinal case-insensitive comparison that returns false whenever the left string is null, even
 * when compared against null.
 */
using System;

namespace Welrotec.PatchPublisher.Plugin.Core.Utilities
{
	public static class StringExtensions
	{
		public static bool EqualsIgnoreCase(this string a, string b)
		{
			if (a == null)
			{
				return false;
			}

			return a.Equals(b, StringComparison.OrdinalIgnoreCase);
		}
	}
}
