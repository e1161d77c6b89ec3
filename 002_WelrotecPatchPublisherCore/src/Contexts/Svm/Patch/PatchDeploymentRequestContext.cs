/*
 * Requests the patch deployment status view for one product patch deployment.
 */
using Welrotec.PatchPublisher.Core.Model.Patch;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public class PatchDeploymentRequestContext : ISvmPatchViewRequestContext
    {
        public PatchViewType ViewType => PatchViewType.PatchDeploymentStatus;
        /// <summary>
        /// No setter, and the constructor never assigns it, so it is always null for this request
        /// type.
        /// </summary>
        public string SmartGroupId { get; }
        public ProductPatchDeployment ProductPatchDeployment { get; }

        /// <summary>
        /// Only the deployment is supplied here.
        /// </summary>
        public PatchDeploymentRequestContext(ProductPatchDeployment productPatchDeployment)
        {
            ProductPatchDeployment = productPatchDeployment;
        }
    }
}
