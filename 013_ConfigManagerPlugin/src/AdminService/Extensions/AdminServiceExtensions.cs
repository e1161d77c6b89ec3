using System;

namespace ConfigManagerPlugin.AdminService.Extensions
{
    /// <summary>
    /// Extension methods for AdminService operations
    /// </summary>
    public static class AdminServiceExtensions
    {
        /// <summary>
        /// Validates that a string parameter is not null or empty
        /// </summary>
        /// <param name="value">The string value to validate</param>
        /// <param name="paramName">The parameter name used for exception messages</param>
        public static void ThrowIfNullOrEmpty(this string value, string paramName)
        {
            // Empty strings are rejected the same as null, and both raise ArgumentNullException.
            if (string.IsNullOrEmpty(value))
                throw new ArgumentNullException(paramName, $"{paramName} cannot be null or empty");
        }

        /// <summary>
        /// Validates that an object parameter is not null
        /// </summary>
        /// <param name="value">The object to validate</param>
        /// <param name="paramName">The parameter name used for exception messages</param>
        public static void ThrowIfNull(this object value, string paramName)
        {
            // Reference check only, so a value-type argument is boxed and never fails this check.
            if (value == null)
                throw new ArgumentNullException(paramName, $"{paramName} cannot be null");
        }
    }
}
