/*
 * Sets DescriptionValue directly, so the inherited Description property returns the given text.
 */
using System.ComponentModel;

namespace Welrotec.PatchPublisher.Plugin.Core.Utilities
{
	public class CustomDescriptionAttribute : DescriptionAttribute
	{
		public CustomDescriptionAttribute(string description)
		{
			DescriptionValue = description;
		}
	}
}
