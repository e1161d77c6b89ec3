/*
 * Typed `GetService` wrappers: `GetService` hard-casts, so a wrong type throws, while
 * `GetServiceAs` returns null instead.
 */
using System;

namespace Welrotec.PatchPublisher.Daemon
{
    public static class UtilityExtensions
    {
        public static T GetService<T>(this IServiceProvider provider)
        {
            return (T) provider.GetService(typeof(T));
        }

        public static T GetServiceAs<T>(this IServiceProvider provider) where T : class
        {
            return provider.GetService(typeof(T)) as T;
        }
    }
}
