/*
 * Adds small helpers that append key=value pairs to a URL string and pick the save URL for a patch
 * wizard by publish type.
 */
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using System;

namespace Welrotec.PatchPublisher.SvmService.Extensions
{
    internal static class UriExtensions
    {
        /// <summary>
        /// A null or empty value leaves the URL unchanged; otherwise "base" with key "k" and value
        /// "x" becomes "base&amp;k=x", unescaped.
        /// </summary>
        internal static string AppendUriBasedOnStringValue(this string value, string key, string baseuri)
        {
            return string.IsNullOrEmpty(value) ? baseuri : baseuri + "&" + key + "=" + value;
        }

        internal static string AppendUriBasedOnIntValue(this int value, string key, string baseuri)
        {
            return baseuri + "&" + key + "=" + value;
        }

        /// <summary>
        /// Zero appends false; any other number, negative ones included, appends true.
        /// </summary>
        internal static string AppendUriBasedOnBoolean(this int value, string key, string baseuri)
        {
            var booleanValue = value == 0 ? "false" : "true";
            return baseuri + "&" + key + "=" + booleanValue;
        }

        /// <summary>
        /// Publish types other than Package and Template return an empty string.
        /// </summary>
        internal static string GetUriFromSaveRequestContext<T>(this ISavePatchWizardRequestContext<T> requestContext, UriBuilder uriBuilder)
        {
            switch (requestContext.PublishType)
            {
                case Core.Model.SPS.PublishType.Package:
                    return uriBuilder.BuildSavePatchWizardAsPackageUri();

                case Core.Model.SPS.PublishType.Template:
                    return uriBuilder.BuildSavePatchWizardAsTemplateUri();

                default:
                    return string.Empty;
            }
        }
    }
}
