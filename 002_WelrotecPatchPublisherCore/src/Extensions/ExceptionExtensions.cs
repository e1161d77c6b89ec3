/*
 * Adds guard methods that throw when an object is null or when a file or directory path is blank
 * or not on disk. Callers pass the text for the exception, and each method returns normally when
 * the check passes.
 */
using System;
using System.IO;

namespace Welrotec.PatchPublisher.Core.Extensions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Check if the given object is null;
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="message"></param>
        public static void ThrowIfNull(this object entity, string message)
        {
            // A non-nullable value type is boxed into a non-null object, so it never triggers this
            // check.
            if (entity is null)
            {
                // The single-string ArgumentNullException constructor takes the text as the
                // parameter name, so message ends up in ParamName and in the generated message.
                throw new ArgumentNullException(message);
            }
        }

        /// <summary>
        /// Check if the given file exists;
        /// </summary>
        /// <param name="file"></param>
        /// <param name="message"></param>
        public static void ThrowIfFileNotFound(this string file, string message)
        {
            // Null, empty or whitespace paths fail before the disk is checked. A path that names a
            // directory also fails, because File.Exists is false for directories.
            if (string.IsNullOrWhiteSpace(file) || !File.Exists(file))
            {
                throw new FileNotFoundException(message);
            }
        }

        /// <summary>
        /// Check if the given path exists
        /// </summary>
        /// <param name="path"></param>
        /// <param name="message"></param>
        public static void ThrowIfDirectoryNotFound(this string path, string message)
        {
            // Blank paths fail first. A path to an existing file also fails, because
            // Directory.Exists is false for files.
            if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
            {
                throw new DirectoryNotFoundException(message);
            }
        }
    }
}
