/*
 * Resolves package paths into strings by prefixing each FilePath with the path variable of its
 * first Csidl, or with nothing when it has none, without any separator. If an exception is thrown
 * midway, the paths built so far are returned. The workflow builders call it through the extension
 * syntax.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WorkspaceOneConverter.Helpers;
using WorkspaceOneConverter.Models.SVM_Models;

namespace WorkspaceOneConverter.Extensions
{
    internal static class UtilityExtensions
    {
        internal static IEnumerable<string> GetResolvedPackagePaths(this IList<PackagePath> paths)
        {
            var additionalPaths = new List<string>();
            try
            {
                var pathBuilder = new StringBuilder();
                foreach (var path in paths)
                {
                    var hasCsidl = path.Csidls.Any();
                    pathBuilder.Append(hasCsidl ? WorkSpaceOneHelper.GetPathVariable(path.Csidls.First()) : string.Empty);
                    additionalPaths.Add(pathBuilder + path.FilePath);
                    // Clearing the builder keeps each entry's prefix from carrying into the next
                    // path.
                    pathBuilder.Clear();
                }
                return additionalPaths;
            }
            catch (Exception)
            {
                return additionalPaths;
            }
        }
    }
}
