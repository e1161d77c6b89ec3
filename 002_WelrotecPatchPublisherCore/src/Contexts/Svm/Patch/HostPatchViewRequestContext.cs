/*
 * Requests the host patch view for one product host within a smart group and host site group, with
 * paging given by CurrentPage and StartIndex. Every value is fixed at construction.
 */
using Welrotec.PatchPublisher.Core.Model.Patch;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public class HostPatchViewRequestContext : ISvmPatchViewRequestContext
    {
        /// <summary>
        /// Fixed to Host for every instance.
        /// </summary>
        public PatchViewType ViewType => PatchViewType.Host;
        public ProductHost ProductHost { get; }
        public string SmartGroupId { get; }
        public string HostSiteGroupId { get; }
        public int SoftwareInspectorId { get; }
        public int CurrentPage { get; }
        public int StartIndex { get; }

        /// <summary>
        /// productHost comes last in the parameter list but is stored like the rest; none of the
        /// values, paging included, is validated.
        /// </summary>
        public HostPatchViewRequestContext(string smartGroupId, string hostSiteGroupId, int softwareInspectorId,
            int currentPage, int startIndex, ProductHost productHost)
        {
            SmartGroupId = smartGroupId;
            HostSiteGroupId = hostSiteGroupId;
            SoftwareInspectorId = softwareInspectorId;
            CurrentPage = currentPage;
            StartIndex = startIndex;
            ProductHost = productHost;
        }
    }
}
