/*
 * Maps a request context to its URL by switching on the request or view type and calling the
 * matching build method on the given uriBuilder. Each switch returns an empty string for any type
 * it does not handle, so callers get no exception for an unmapped type.
 */
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using System;

namespace Welrotec.PatchPublisher.SvmService.Extensions
{
    public static class SvmClientExtensions
    {
        public static string GetPatchInfoUrlByType(this IPatchInfoRequestContext requestContext, UriBuilder uriBuilder)
        {
            switch (requestContext.PatchInfoRequestType)
            {
                // Package info and file definition paths are the two cases that also branch on
                // PatchViewType: Sps picks the SPS builder, and every other view type goes to the
                // VPM one.
                case Core.Contexts.Svm.Patch.PatchInfoRequestType.PackageInfo:
                    if (requestContext.PatchViewType == Core.Model.Patch.PatchViewType.Sps)
                        return uriBuilder.BuildSpsPackageInfoUri(requestContext);
                    else
                        return uriBuilder.BuildVpmPackageInfoUri(requestContext);
                // Install parameters and scripts go to SPS builders whatever the view type is.
                case Core.Contexts.Svm.Patch.PatchInfoRequestType.InstallParamInfo:
                    return uriBuilder.BuildSpsInstallerParamUri(requestContext);
                case Core.Contexts.Svm.Patch.PatchInfoRequestType.FileDefPath:
                    if (requestContext.PatchViewType == Core.Model.Patch.PatchViewType.Sps)
                        return uriBuilder.BuildSpsFileDefPathsUri(requestContext);
                    else
                        return uriBuilder.BuildVpmFileDefPathsUri(requestContext);
                case Core.Contexts.Svm.Patch.PatchInfoRequestType.SpsScript:
                    return uriBuilder.BuildSpsScriptUri(requestContext);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps nine view types, each to its own list or details builder; both the SPS and VPM
        /// subscription details views are handled here.
        /// </summary>
        public static string GetUrlByType(this ISvmPatchViewRequestContext requestContext, UriBuilder uriBuilder)
        {
            switch (requestContext.ViewType)
            {
                case PatchViewType.Sps:
                    return uriBuilder.BuildGetPatchListUri(requestContext);

                case PatchViewType.Vpm:
                    return uriBuilder.BuildGetVendorPatchListUri(requestContext);

                case PatchViewType.Template:
                    return uriBuilder.BuildGetPatchTemplateListUri(requestContext);

                case PatchViewType.Byop:
                    return uriBuilder.BuildGetByoPatchListUri(requestContext);

                case PatchViewType.PatchDeploymentStatus:
                    return uriBuilder.BuildGetPatchDeploymentStatusListUri(requestContext);

                case PatchViewType.VpmPatchInformation:
                    return uriBuilder.BuildGetVpmPatchSubscriptionDetailsUri(requestContext);

                case PatchViewType.SpsPatchInformation:
                    return uriBuilder.BuildGetSpsPatchSubscriptionDetailsUri(requestContext);

                case PatchViewType.CustomScanRules:
                    return uriBuilder.BuildGetCustomScanRulesDetailsUri(requestContext);

                case PatchViewType.Host:
                    return uriBuilder.BuildGetHostListUri(requestContext);

                // An empty string here, as in the other switches, is the only sign that the view
                // type had no URL.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only Sps and Vpm have a configure view. These builders take no values from the context,
        /// which is used only to choose between them.
        /// </summary>
        public static string GetConfigureViewUrlByType(this ISvmPatchConfigureViewRequestContext requestContext, UriBuilder uriBuilder)
        {
            switch (requestContext.ViewType)
            {
                case PatchViewType.Sps:
                    return uriBuilder.BuildStoreViewUri();

                case PatchViewType.Vpm:
                    return uriBuilder.BuildVpmPackageViewUri();

                default:
                    return String.Empty;
            }
        }
    }
}
