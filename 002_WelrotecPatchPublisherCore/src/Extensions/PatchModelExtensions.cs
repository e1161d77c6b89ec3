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
    }
}
