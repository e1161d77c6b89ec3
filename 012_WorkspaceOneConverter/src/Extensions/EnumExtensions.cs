/*
 * Returns the text of an enum value's Description attribute, or the value's ToString name when the
 * attribute is absent.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace WorkspaceOneConverter.Extensions
{
	internal static class EnumExtensions
	{
		internal static string GetDescription(this Enum source)
		{
			try
			{
				var attribute = (DescriptionAttribute[])source.GetType().GetField(source.ToString())
																		.GetCustomAttributes(typeof(DescriptionAttribute), false);
				return attribute.Any() ? attribute[0].Description : source.ToString();
			}
			catch (Exception)
			{
				// Reached for a combined flags value such as "A, B", which has no matching field,
				// so GetField returns null.
				return source.ToString();
			}
		}
	}
}
