namespace Welrotec.PatchPublisher.Plugin.Core.Utilities
{
	internal static class PluginExtensions
	{
		/// <summary>
		/// With mergeValues a field only takes the new value while it still holds its default; a
		/// value already set is kept. For example a source of "1.0" with a new "2.0" stays "1.0",
		/// and a null source takes "2.0".
		/// </summary>
		public static T ValidateAndSet<T>(this T source, T value, bool mergeValues)
		{
			// When we are importing packages, we often delay when packages are parsed and the UI
			// is updated. Though this is usually the desired behavior, there are some cases
			// where we are reimporting and merging MSI property values that we don't want to
			// overrwrite really existing property values with nulls, which could be the case if
			// the file did not really get parsed.
			if (mergeValues && Equals(source, default(T)))
			{
				source = value;
			}
			else if (!mergeValues)
			{
				source = value;
			}

			return source;
		}
	}
}
