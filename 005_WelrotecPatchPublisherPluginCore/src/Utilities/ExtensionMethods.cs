/*
 * Small null-tolerant helpers: In tests membership with default equality and is false for a null
 * element, e.g. 3.In(1, 2, 3) is true; NotNullAndAny treats null as empty.
 */
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Plugin.Core.Utilities
{
	public static class ExtensionMethods
	{
		public static bool In<T>(this T element, params T[] list)
		{
			return element != null && list.Contains(element);
		}
	}

	public static class LINQExtensions
	{
		public static bool NotNullAndAny<T>(this IEnumerable<T> list)
		{
			return list != null && list.Any();
		}
	}
}
