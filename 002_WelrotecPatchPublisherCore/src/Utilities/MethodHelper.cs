/*
 * Argument guards that throw ArgumentNullException at the first failing value, checked in order;
 * with no values they do nothing.
 */
namespace Welrotec.PatchPublisher.Core.Utilities
{
    using System;

    public static class MethodHelper
    {
        /// <summary>
        /// Strings fail when null or empty, and other objects only when null; whitespace such as "
        /// " passes. An empty message selects the default text.
        /// </summary>
        public static void ParamNullOrEmptyCheck(string message, params object[] args)
        {
            foreach (var arg in args)
            {
                if (arg == null || (arg is string && string.IsNullOrEmpty((string)arg)))
                {
                    throw new ArgumentNullException(string.IsNullOrEmpty(message) ?
                        "{0} argument cannot be null or empty" : message);
                }
            }
        }
        /// <summary>
        /// If the first value is a string, C# binds the call to the overload above, which takes
        /// that string as the message and does not check it.
        /// </summary>
        public static void ParamNullOrEmptyCheck(params object[] args)
        {
            ParamNullOrEmptyCheck(string.Empty, args);
        }
        public static void ParamNullCheck(params object[] args)
        {
            ParamNullCheck(string.Empty, args);
        }

        public static void ParamNullCheck(string message, params object[] args)
        {
            foreach (var arg in args)
            {
                if (arg == null)
                {
                    throw new ArgumentNullException(string.IsNullOrEmpty(message) ?
                        "{0} argument cannot be null" : message);
                }
            }

        }
    }
}
