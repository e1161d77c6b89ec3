using System.ComponentModel;
using System.Reflection;

namespace Welrotec.PatchPublisher.Core.Extensions
{
    public static class PatchModelExtensions
    {
        /// <summary>
        /// The query name of a request context's property: its [Description], else the property's
        /// own name.
        /// </summary>
        public static string GetDescription<T>(string propertyName)
        {
            var property = typeof(T).GetProperty(propertyName);
            return property?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? propertyName;
        }

        /// <summary>The languages a package can be made applicable to (the VPM wizard's language list).</summary>
        public static System.Collections.Generic.List<string> GetDefaultLanguages() => new System.Collections.Generic.List<string>
        {
            "Arabic", "Chinese (Simplified)", "Chinese (Traditional)", "Czech", "Danish", "Dutch", "English", "Finnish",
            "French", "German", "Greek", "Hebrew", "Hungarian", "Italian", "Japanese", "Korean", "Norwegian", "Polish",
            "Portuguese", "Portuguese (Brazil)", "Russian", "Spanish", "Swedish", "Turkish"
        };
    }
}
