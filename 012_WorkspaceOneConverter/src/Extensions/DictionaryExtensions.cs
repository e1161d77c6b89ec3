/*
 * Looks up a string by key, giving an empty string for a missing key; a null key makes TryGetValue
 * throw, which is caught and also gives an empty string.
 */
using System;
using System.Collections.Generic;

namespace WorkspaceOneConverter.Extensions
{
	internal static class DictionaryExtensions
	{
		internal static string GetValueFromKey<T>(this Dictionary<T, string> dictionary, T key)
		{
			try
			{
				return dictionary.TryGetValue(key, out var value) ? value : string.Empty;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}
	}
}
